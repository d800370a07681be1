/*
 * Models an element type with its instances, where a definite checked state set on the type is
 * copied to each instance in Instances, and IsExpanded notifies only on a real change.
 */
using System.Collections.Generic;

namespace JALRANIX.DALTATRO.COBie.API.DataModel
{
    /// <summary>
    /// A type whose export flag can be chosen, with its instances; checking the type checks them.
    /// </summary>
    public class TypeData : InstanceData
    {
        private bool _expanded;

        public List<InstanceData> Instances { get; } = new List<InstanceData>();

        public override bool? IsChecked
        {
            get => base.IsChecked;
            set
            {
                base.IsChecked = value;
                // A null state stays on the type alone, leaving each instance's own state as it
                // was.
                if (value == null)
                    return;
                foreach (var inst in Instances)
                    inst.IsChecked = value;
            }
        }

        public bool IsExpanded
        {
            get => _expanded;
            set
            {
                if (_expanded == value)
                    return;
                _expanded = value;
                OnPropertyChanged();
            }
        }

        public TypeData(long elemId, string name) : base(elemId, name)
        {
        }
    }
}
