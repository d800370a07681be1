/*
 * Builds the report for one model file. The first two constructors copy the set's heading, section
 * and check tree with each item's Id, so a run can write results onto the copy without touching
 * the set. The stored-report constructor instead reloads the set from its configuration file and
 * leaves Headings empty. Every count is recomputed on each read by walking the copied tree through
 * GetAllChecks, and OverallResult ranks those counts. SetCachedCheckSet swaps in a set built only
 * from stored header values.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using JALRANIX.DALTATRO.Common.API;
using JALRANIX.DALTATRO.ModelChecker.API.Services.Implementation;

namespace JALRANIX.DALTATRO.ModelChecker.API.DataModel
{
    /// <summary>
    /// The report for one model file: a copy of the set's headings, sections and checks whose
    /// results are written by the run.
    /// </summary>
    public class FileReport : NotifyBase
    {
        public FileReport(CheckSet checkSet, string revitFile) : this(checkSet, revitFile, null)
        {
        }

        public FileReport(CheckSet checkSet, string revitFile, DateTime? runDate)
        {
            CheckSet = checkSet;
            RevitFile = revitFile;
            CheckSetFile = checkSet?.FilePath;
            // A null runDate takes the current time. Either way the text is fixed here, in the
            // current culture's format, and never changes afterwards.
            DateDisplay = (runDate ?? DateTime.Now).ToString(CultureInfo.CurrentCulture);
            Headings = new ObservableCollection<Heading>();
            // With no set, CheckSetFile stays null and the report has no headings, so every count
            // is zero and OverallResult is NotRun.
            if (checkSet == null) return;
            foreach (var heading in checkSet.Headings)
            {
                // Passing the Id as text lets StructureItem parse it back to the same Guid.
                // IsChecked is set while the copy has no sections yet, so its cascade to children
                // reaches nothing and the section states copied below survive. Setting it after
                // AddSection would overwrite them.
                var copy = new Heading(heading.HeaderValue, checkSet, heading.Description, heading.Id.ToString())
                {
                    IsChecked = heading.IsChecked,
                    IsCheckedDefault = heading.IsCheckedDefault
                };
                foreach (var section in heading.Sections) copy.AddSection(CopySection(section, copy, checkSet));
                Headings.Add(copy);
            }
        }

        /// <summary>
        /// For a stored report: loads the set from its file; when that fails CheckSet stays null.
        /// </summary>
        public FileReport(string revitFile, string runDateText, string configFile)
        {
            RevitFile = revitFile;
            DateDisplay = runDateText;
            CheckSetFile = configFile;
            Headings = new ObservableCollection<Heading>();
            // Any failure while loading leaves CheckSet null rather than failing the whole report.
            try
            {
                CheckSet = new CheckSetProviderService(new PreBuiltOptionsService()).GetCheckSet(configFile);
            }
            catch (Exception)
            {
                CheckSet = null;
            }
        }

        public CheckSet CheckSet { get; private set; }
        public string RevitFile { get; }
        public string CheckSetFile { get; private set; }
        public string DateDisplay { get; }
        public ObservableCollection<Heading> Headings { get; }

        /// <summary>
        /// GetChecks recurses through sections and sub-sections, so this yields every check under
        /// every heading.
        /// </summary>
        public IEnumerable<Check> GetAllChecks() => Headings.SelectMany(x => x.GetChecks());

        public int TotalCount => GetAllChecks().Count();
        public int PassCount => Count(Enums.CheckResults.Pass);
        public int FailCount => Count(Enums.CheckResults.Fail);
        public int ReportCount => Count(Enums.CheckResults.Report);
        public int NotRunCount => Count(Enums.CheckResults.NotRun);
        public int ErrorCount => Count(Enums.CheckResults.Error);

        /// <summary>
        /// Passed checks as a percentage (0-100) of those that passed or failed.
        /// </summary>
        public double PassPercent => PassCount + FailCount == 0 ? 0 : 100d * PassCount / (PassCount + FailCount);

        public bool HasPassFail => PassCount + FailCount > 0;

        /// <summary>
        /// Fail outranks Error, Error outranks Pass, and Pass outranks Report. One Fail and three
        /// Errors give Fail, and only Report results give Report. No checks, or only NotRun ones,
        /// give NotRun.
        /// </summary>
        public Enums.CheckResults OverallResult
        {
            get
            {
                if (FailCount > 0) return Enums.CheckResults.Fail;
                if (ErrorCount > 0) return Enums.CheckResults.Error;
                if (PassCount > 0) return Enums.CheckResults.Pass;
                return ReportCount > 0 ? Enums.CheckResults.Report : Enums.CheckResults.NotRun;
            }
        }

        public void SetGlobalExpansion(bool expanded)
        {
            foreach (var heading in Headings) heading.SetBranchExpandState(expanded);
        }

        /// <summary>
        /// Headings are left as they are; only the set and its file change, and a change is raised
        /// for CheckSet alone. CleanAll runs after the initializer has set every value.
        /// </summary>
        public void SetCachedCheckSet(string title, DateTime lastUpdate, string author, string description, string imagePath, string configFile)
        {
            CheckSet = new CheckSet
            {
                Title = title, LastUpdate = lastUpdate, Author = author, Description = description, ImagePath = imagePath,
                FilePath = configFile, HasRead = true
            };
            CheckSet.CleanAll();
            CheckSetFile = configFile;
            OnPropertyChanged(nameof(CheckSet));
        }

        private int Count(Enums.CheckResults result) => GetAllChecks().Count(x => x.CheckResult.Result == result);

        /// <summary>
        /// Every sub-section, however deep, is given the same top heading, and each check is copied
        /// with its own Id text.
        /// </summary>
        private static Section CopySection(Section section, Heading heading, CheckSet checkSet)
        {
            // IsChecked is copied before any children are added, so its cascade does not overwrite
            // the children's own copied states.
            var copy = new Section(heading, section.Id.ToString())
            {
                Name = section.Name, Title = section.Title, Description = section.Description,
                IsChecked = section.IsChecked, IsCheckedDefault = section.IsCheckedDefault
            };
            foreach (var sub in section.SubSections) copy.AddSection(CopySection(sub, heading, checkSet));
            foreach (var check in section.Checks) copy.AddCheck(check.Copy(checkSet, check.Id.ToString(), false));
            return copy;
        }
    }
}
