/*
 * Abstract base for report tree nodes. It supplies an Id that only subclasses can set and a
 * PassPercent that GetPassPercent derives from the abstract counts, which each subclass computes
 * from its own contents.
 */
using System;
using JetBrains.Annotations;

namespace Autodesk.ValidationTool.DataModel.V1.Model.Reports
{
    [PublicAPI]
    public abstract class ReportStructureItem : IReportStructureItem
    {
        public Guid Id
        {
            get;
            protected set;
        }

        public abstract int TotalChecks
        {
            get;
        }
        public abstract int PassChecks
        {
            get;
        }

        /// <summary>
        /// Computed on every read from the subclass's counts; it is not stored.
        /// </summary>
        public double PassPercent => this.GetPassPercent();

        public abstract int FailChecks
        {
            get;
        }

        public abstract int CountChecks
        {
            get;
        }

        public abstract int SkippedChecks
        {
            get;
        }

        public abstract int ErrorChecks
        {
            get;
        }

        public abstract string HeaderValue
        {
            get;
        }

        public abstract string Description
        {
            get;
        }
    }
}
