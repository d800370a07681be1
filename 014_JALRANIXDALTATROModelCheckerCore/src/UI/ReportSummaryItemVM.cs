/*
 * Wraps one report summary DTO for display and adds an IsLoading flag that the view can bind to.
 */
using JALRANIX.DALTATRO.Common.API;
using Autodesk.ValidationTool.DataModel.V1.Dto.Reports;
using System;

namespace JALRANIX.DALTATRO.ModelChecker.Core.UI
{
    public class ReportSummaryItemVM : NotifyBase
    {
        public AvtV1ItemReportSummaryDto ApiSummary { get; }

        private bool _loading = false;
        /// <summary>
        /// The change notification is raised only when the value actually changes. Setting the same
        /// value does nothing.
        /// </summary>
        public bool IsLoading { get => _loading; set { if (_loading == value) return; _loading = value; OnPropertyChanged(nameof(IsLoading)); } }

        public ReportSummaryItemVM(AvtV1ItemReportSummaryDto apiSummary)
        {
            ApiSummary = apiSummary ?? throw new ArgumentNullException(nameof(apiSummary));
        }
    }
}
