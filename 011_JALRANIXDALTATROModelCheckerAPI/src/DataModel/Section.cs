using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace JALRANIX.DALTATRO.ModelChecker.API.DataModel
{
    /// <summary>
    /// A section of a heading, holding sub-sections and checks.
    /// </summary>
    public class Section : StructureItem
    {
        private string _title;
        private Heading _heading;
        private Section _parent;
        private CheckSet _checkSet;

        public Section(Heading heading, string id) : base(id)
        {
            _heading = heading;
            SubSections = new ObservableCollection<Section>();
            Checks = new ObservableCollection<Check>();
            SubSections.CollectionChanged += (s, e) => { IsDirty = true; OnPropertyChanged(nameof(SubItems)); };
            Checks.CollectionChanged += (s, e) => { IsDirty = true; OnPropertyChanged(nameof(SubItems)); };
        }

        /// <summary>
        /// A section with no heading (the unused checks of a set) names its set here.
        /// </summary>
        internal Section(CheckSet checkSet) : this((Heading)null, null)
        {
            _checkSet = checkSet;
        }

        public string Title
        {
            get => _title;
            set { SetDefinition(ref _title, value); OnPropertyChanged(nameof(HeaderValue)); }
        }

        public override string HeaderValue
        {
            get => string.IsNullOrEmpty(Title) ? Name : string.IsNullOrEmpty(Name) ? Title : $"{Name} - {Title}";
            set { }
        }

        public Heading Heading { get => _heading; set { _heading = value; OnPropertyChanged(); } }

        public Section Parent { get => _parent; set { _parent = value; OnPropertyChanged(); } }

        public override CheckSet CheckSet => _checkSet ?? Heading?.CheckSet;

        public ObservableCollection<Section> SubSections { get; }

        public ObservableCollection<Check> Checks { get; }

        /// <summary>
        /// Sub-sections first, then checks, the order the files are written in.
        /// </summary>
        public IEnumerable<StructureItem> SubItems => SubSections.Cast<StructureItem>().Concat(Checks);

        protected override IEnumerable<StructureItem> Children => SubItems;

        public void AddSection(Section section)
        {
            section.Heading = Heading;
            section.Parent = this;
            SubSections.Add(section);
        }

        public void AddCheck(Check check)
        {
            check.ParentSection = this;
            Checks.Add(check);
        }

        /// <summary>
        /// True when this section lies anywhere below the given one.
        /// </summary>
        public bool IsChildOf(Section section)
        {
            for (var p = Parent; p != null; p = p.Parent)
                if (p == section) return true;
            return false;
        }
    }
}
