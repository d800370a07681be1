using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using JALRANIX.DALTATRO.Common.API;

namespace JALRANIX.DALTATRO.ModelChecker.API.DataModel
{
    /// <summary>
    /// Base of the check-set tree (Heading, Section, Check): identity, texts, tree state and the
    /// result counts of the checks below it.
    /// </summary>
    public abstract class StructureItem : NotifyBase
    {
        private string _name;
        private string _description;
        private string _headerValue;
        private bool _isChecked;
        private bool _isCheckedDefault;
        private bool _isExpanded;
        private bool _isSelected;
        private bool _isDirty;

        /// <summary>
        /// A blank or unreadable id (older files) gets a new one.
        /// </summary>
        protected StructureItem(string id)
        {
            Id = Guid.TryParse(id, out var guid) && guid != Guid.Empty ? guid : Guid.NewGuid();
        }

        public Guid Id { get; }

        public abstract CheckSet CheckSet { get; }

        public string Name { get => _name; set => SetDefinition(ref _name, value); }

        public string Description { get => _description; set => SetDefinition(ref _description, value); }

        public virtual string HeaderValue { get => _headerValue; set => SetDefinition(ref _headerValue, value); }

        /// <summary>
        /// Carries the state to everything below, as SetBranchCheckState does.
        /// </summary>
        public virtual bool IsChecked
        {
            get => _isChecked;
            set { if (_isChecked != value) { _isChecked = value; OnPropertyChanged(); } foreach (var child in Children) child.IsChecked = value; }
        }

        public bool IsCheckedDefault { get => _isCheckedDefault; set => SetDefinition(ref _isCheckedDefault, value); }

        public bool IsExpanded
        {
            get => _isExpanded;
            set { if (_isExpanded == value) return; _isExpanded = value; OnPropertyChanged(); }
        }

        public bool IsSelected
        {
            get => _isSelected;
            set
            {
                if (_isSelected == value) return;
                _isSelected = value;
                OnPropertyChanged();
                if (value && CheckSet != null) CheckSet.SelectedObject = this;
            }
        }

        public bool IsDirty
        {
            get => _isDirty;
            set { if (_isDirty == value) return; _isDirty = value; OnPropertyChanged(); }
        }

        public void Clean() => IsDirty = false;

        /// <summary>
        /// The direct children in the tree.
        /// </summary>
        protected abstract IEnumerable<StructureItem> Children { get; }

        internal IEnumerable<Check> GetChecks() => this is Check check ? new[] { check } : Children.SelectMany(x => x.GetChecks());

        public int TotalChecks => GetChecks().Count();
        public int PassChecks => CountResults(Enums.CheckResults.Pass);
        public int FailChecks => CountResults(Enums.CheckResults.Fail);
        public int CountChecks => CountResults(Enums.CheckResults.Report);
        public int SkippedChecks => CountResults(Enums.CheckResults.NotRun);
        public int ErrorChecks => CountResults(Enums.CheckResults.Error);

        private int CountResults(Enums.CheckResults result) => GetChecks().Count(x => x.CheckResult.Result == result);

        public void SetBranchExpandState(bool expanded)
        {
            IsExpanded = expanded;
            foreach (var child in Children) child.SetBranchExpandState(expanded);
        }

        /// <summary>
        /// Checks or unchecks this item and everything below it; with setDefault the stored default
        /// follows.
        /// </summary>
        public void SetBranchCheckState(bool isChecked, bool setDefault)
        {
            IsChecked = isChecked;
            if (setDefault) IsCheckedDefault = isChecked;
            foreach (var child in Children) child.SetBranchCheckState(isChecked, setDefault);
        }

        internal IEnumerable<StructureItem> GetBranch() => new[] { this }.Concat(Children.SelectMany(x => x.GetBranch()));

        /// <summary>
        /// Sets a value that belongs to the saved definition and marks the item dirty.
        /// </summary>
        protected void SetDefinition<T>(ref T field, T value, [CallerMemberName] string propName = null)
        {
            if (EqualityComparer<T>.Default.Equals(field, value)) return;
            field = value;
            IsDirty = true;
            OnPropertyChanged(propName);
            if (propName == nameof(Name)) OnPropertyChanged(nameof(HeaderValue));
        }
    }
}
