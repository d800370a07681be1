/*
 * Holds a set's descriptive fields, its heading tree and a section for unplaced checks, and tracks
 * unsaved changes. Descriptive setters go through Set, which marks the set dirty only when a value
 * really changes. AreAnyDirty and CleanAll extend that tracking to every item under the headings
 * and the unused section. Checks call back into OnCheckActivated when they are ticked, which
 * raises LongRunningCheckActivated for check types listed in SharedData.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Runtime.CompilerServices;
using JALRANIX.DALTATRO.Common.API;

namespace JALRANIX.DALTATRO.ModelChecker.API.DataModel
{
    /// <summary>
    /// A set of checks: its description, its headings and the checks not placed in any section.
    /// </summary>
    public class CheckSet : NotifyBase
    {
        private string _title;
        private string _author;
        private string _description;
        private string _imagePath;
        private string _filePath;
        private DateTime _lastUpdate;
        private bool _allowRequired;
        private bool _hasRead;
        private bool _dirty;
        private object _selectedObject;

        public CheckSet()
        {
            Headings = new ObservableCollection<Heading>();
            // Any add, remove or move among the headings marks the set dirty.
            Headings.CollectionChanged += (s, e) => Dirty = true;
            UnusedSection = new Section(this);
        }

        /// <summary>
        /// Raised when a long-running check (SharedData.LongRunningChecks) is switched on.
        /// </summary>
        public event Action<Check> LongRunningCheckActivated;

        public string Title { get => _title; set => Set(ref _title, value); }
        public string Author { get => _author; set => Set(ref _author, value); }
        public string Description { get => _description; set => Set(ref _description, value); }
        public string ImagePath { get => _imagePath; set => Set(ref _imagePath, value); }
        /// <summary>
        /// FilePath, HasRead and Dirty bypass Set, so changing them never marks the set dirty.
        /// </summary>
        public string FilePath { get => _filePath; set { _filePath = value; OnPropertyChanged(); } }

        public DateTime LastUpdate
        {
            get => _lastUpdate;
            set { Set(ref _lastUpdate, value); OnPropertyChanged(nameof(IsDefaultDate)); }
        }

        /// <summary>
        /// DateTime.MinValue counts as an unset date, and LastUpdate's setter re-notifies this
        /// property.
        /// </summary>
        public bool IsDefaultDate => LastUpdate == DateTime.MinValue;

        public bool AllowRequired { get => _allowRequired; set => Set(ref _allowRequired, value); }

        public bool HasRead { get => _hasRead; set { _hasRead = value; OnPropertyChanged(); } }

        public bool FileFormatIsCurrent { get; set; }

        public bool Dirty { get => _dirty; set { _dirty = value; OnPropertyChanged(); } }

        public ObservableCollection<Heading> Headings { get; }

        public Section UnusedSection { get; }

        public object SelectedObject
        {
            get => _selectedObject;
            set { _selectedObject = value; OnPropertyChanged(); }
        }

        /// <summary>
        /// Tests the set's own flag first, then every item in each heading's branch and in the
        /// unused section's branch.
        /// </summary>
        public bool AreAnyDirty() => Dirty || Headings.SelectMany(x => x.GetBranch()).Concat(UnusedSection.GetBranch()).Any(x => x.IsDirty);

        public void CleanAll()
        {
            foreach (var item in Headings.SelectMany(x => x.GetBranch()).Concat(UnusedSection.GetBranch())) item.Clean();
            Dirty = false;
        }

        /// <summary>
        /// A new check (in no section yet) is ticked by default, so the set is saved with it ticked.
        /// </summary>
        public void AddCheckToUnused(Check check)
        {
            // Only a check not yet under any section gets the default tick; one moved from a
            // section keeps its IsCheckedDefault.
            if (check.ParentSection == null) check.IsCheckedDefault = true;
            // The check is re-pointed at this set before it is added, so its CheckSet reference
            // matches its new owner.
            check.SetNewCheckSet(this);
            UnusedSection.AddCheck(check);
        }

        public void NotifySelectionChanged() => OnPropertyChanged(nameof(SelectedObject));

        public void SetGlobalExpansion(bool expanded)
        {
            foreach (var heading in Headings) heading.SetBranchExpandState(expanded);
        }

        internal void OnCheckActivated(Check check)
        {
            // A null LongRunningChecks list makes the comparison false, so nothing is raised.
            if (SharedData.LongRunningChecks?.Contains(check.CheckType) == true) LongRunningCheckActivated?.Invoke(check);
        }

        private void Set<T>(ref T field, T value, [CallerMemberName] string propName = null)
        {
            // Equal values return early, so assigning the same title again does not flag the set
            // as changed.
            if (Equals(field, value)) return;
            field = value;
            Dirty = true;
            OnPropertyChanged(propName);
        }
    }
}
