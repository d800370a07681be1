/*
 * Top node of a check-set tree. It owns its sections, reports the set given at construction, and
 * marks itself dirty on any add, removal or replacement in Sections.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace JALRANIX.DALTATRO.ModelChecker.API.DataModel
{
    /// <summary>
    /// Top level of a check set, holding sections.
    /// </summary>
    public class Heading : StructureItem
    {
        private readonly CheckSet _checkSet;

        public Heading(string headerValue, CheckSet set, string description, string id) : base(id)
        {
            _checkSet = set;
            Sections = new ObservableCollection<Section>();
            Sections.CollectionChanged += (s, e) => IsDirty = true;
            HeaderValue = headerValue;
            Description = description;
        }

        public override CheckSet CheckSet => _checkSet;

        public ObservableCollection<Section> Sections { get; }

        protected override IEnumerable<StructureItem> Children => Sections;

        public void AddSection(Section section)
        {
            // A section directly under a heading has no parent section, so Section.IsChildOf stops
            // climbing here.
            section.Heading = this;
            section.Parent = null;
            Sections.Add(section);
        }
    }
}
