using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using JALRANIX.DALTATRO.ModelChecker.API.DataModel.PrebuiltChecks;

namespace JALRANIX.DALTATRO.ModelChecker.API.DataModel
{
    /// <summary>
    /// One check: what it looks for (type, filters, prebuilt options), how its outcome is judged
    /// (result condition) and its result once run.
    /// </summary>
    public class Check : StructureItem
    {
        private CheckSet _checkSet;
        private Section _parentSection;
        private Enums.CheckTypes _checkType;
        private Enums.ResultConditions _resultCondition;
        private string _failureMessage;
        private bool _isRequired;
        private IPrebuiltOptions _prebuiltOptions;
        private CheckResult _checkResult;

        public Check(CheckSet set, string id) : base(id)
        {
            _checkSet = set;
            Tags = new List<string>();
            Filters = new ObservableCollection<Filter>();
            Filters.CollectionChanged += (s, e) => { IsDirty = true; OnPropertyChanged(nameof(FilterGroupings)); };
        }

        public override CheckSet CheckSet => _checkSet;

        public Section ParentSection { get => _parentSection; set { _parentSection = value; OnPropertyChanged(); } }

        public override string HeaderValue { get => string.IsNullOrEmpty(base.HeaderValue) ? Name : base.HeaderValue; set => base.HeaderValue = value; }

        public Enums.CheckTypes CheckType { get => _checkType; set => SetDefinition(ref _checkType, value); }

        public Enums.ResultConditions ResultCondition
        {
            get => _resultCondition;
            set { SetDefinition(ref _resultCondition, value); OnPropertyChanged(nameof(IsReporting)); }
        }

        public string FailureMessage { get => _failureMessage; set => SetDefinition(ref _failureMessage, value); }

        public bool IsRequired { get => _isRequired; set => SetDefinition(ref _isRequired, value); }

        public IPrebuiltOptions PrebuiltOptions { get => _prebuiltOptions; set => SetDefinition(ref _prebuiltOptions, value); }

        public List<string> Tags { get; }

        public ObservableCollection<Filter> Filters { get; }

        /// <summary>
        /// Reporting checks list or count what they find; the others pass or fail on it.
        /// </summary>
        public bool IsReporting => ResultCondition is not (Enums.ResultConditions.FailNoElements
            or Enums.ResultConditions.FailMatchingElements or Enums.ResultConditions.PassMatchingElements
            or Enums.ResultConditions.Compliance);

        public bool RunCheck => IsChecked;

        /// <summary>
        /// Made on first use.
        /// </summary>
        public CheckResult CheckResult => _checkResult ??= new CheckResult(this);

        public override bool IsChecked
        {
            get => base.IsChecked;
            set
            {
                if (base.IsChecked == value) return;
                base.IsChecked = value;
                if (value) CheckSet?.OnCheckActivated(this);
            }
        }

        protected override IEnumerable<StructureItem> Children => Enumerable.Empty<StructureItem>();

        /// <summary>
        /// The filters in groups: an Or filter starts a new group (groups are joined by Or), and
        /// inside a group a Not or Exclude filter starts a new sub-group with that operator, which
        /// the following And filters join.
        /// </summary>
        public IEnumerable<FilterGrouping> FilterGroupings
        {
            get
            {
                var groups = new List<FilterGrouping>();
                FilterGrouping group = null;
                FilterGrouping sub = null;
                foreach (var filter in Filters)
                {
                    if (group == null || filter.Operator == Enums.Operators.Or)
                    {
                        group = new FilterGrouping(groups.Count == 0 ? Enums.Operators.And : Enums.Operators.Or);
                        groups.Add(group);
                        sub = null;
                    }

                    if (sub == null || filter.Operator is Enums.Operators.Not or Enums.Operators.Exclude)
                    {
                        sub = new FilterGrouping(filter.Operator == Enums.Operators.Or ? Enums.Operators.And : filter.Operator);
                        group.SubGroups.Add(sub);
                    }

                    sub.Filters.Add(filter);
                }

                return groups;
            }
        }

        /// <summary>
        /// A copy under the given set with new ids; with copyResult the result is copied too.
        /// </summary>
        public Check Clone(CheckSet set, bool copyResult) => Copy(set, null, copyResult);

        /// <summary>
        /// A copy under the given set; a null id gives a new one.
        /// </summary>
        internal Check Copy(CheckSet set, string id, bool copyResult)
        {
            var copy = new Check(set, id)
            {
                Name = Name,
                Description = Description,
                CheckType = CheckType,
                ResultCondition = ResultCondition,
                FailureMessage = FailureMessage,
                IsRequired = IsRequired,
                IsCheckedDefault = IsCheckedDefault,
                IsChecked = IsChecked,
                PrebuiltOptions = PrebuiltOptions?.Clone()
            };
            copy.Tags.AddRange(Tags);
            foreach (var filter in Filters) copy.Filters.Add(filter.Clone(copy));
            if (copyResult && _checkResult != null) copy._checkResult = _checkResult.Clone(copy);
            return copy;
        }

        public void SetNewCheckSet(CheckSet set)
        {
            _checkSet = set;
            OnPropertyChanged(nameof(CheckSet));
        }
    }
}
