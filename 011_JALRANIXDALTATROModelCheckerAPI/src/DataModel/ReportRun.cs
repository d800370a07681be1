/*
 * Groups the file reports of one run of a set under its date, keeping one report active for
 * display.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using JALRANIX.DALTATRO.Common.API;

namespace JALRANIX.DALTATRO.ModelChecker.API.DataModel
{
    /// <summary>
    /// One run of a check set: a report per checked model file.
    /// </summary>
    public class ReportRun : NotifyBase
    {
        private FileReport _activeResult;

        public ReportRun(CheckSet checkSet, DateTime reportDate)
        {
            CheckSet = checkSet;
            RunDate = reportDate;
            FileResults = new ObservableCollection<FileReport>();
            // After any change the active report is kept if it is still listed. Otherwise the
            // first report takes over, or null once the list is empty, so removing the active file
            // moves the view on.
            FileResults.CollectionChanged += (s, e) => { if (ActiveResult == null || !FileResults.Contains(ActiveResult)) ActiveResult = FileResults.FirstOrDefault(); };
        }

        public CheckSet CheckSet { get; }

        public DateTime RunDate { get; }

        public ObservableCollection<FileReport> FileResults { get; }

        public FileReport ActiveResult
        {
            get => _activeResult;
            set { _activeResult = value; OnPropertyChanged(); }
        }
    }
}
