/*
 * Holds one element's export flag as a three-state value that starts as null. The setter is
 * virtual and notifies only on a real change.
 */
using JALRANIX.DALTATRO.Common.API;

namespace JALRANIX.DALTATRO.COBie.API.DataModel
{
    /// <summary>
    /// An element whose export flag can be chosen.
    /// </summary>
    public class InstanceData : NotifyBase
    {
        private bool? _checked;

        public long ElemID { get; }
        public string Name { get; }

        public virtual bool? IsChecked
        {
            get => _checked;
            set
            {
                if (_checked == value)
                    return;
                _checked = value;
                OnPropertyChanged();
            }
        }

        public InstanceData(long elemId, string name)
        {
            ElemID = elemId;
            Name = name;
        }
    }
}
