/*
 * Models a category node over its parameter lists. Checking the category, or setting its dirty
 * flag, pushes the same value down to every parameter. Dirtiness is read upward: the category
 * counts as dirty when its own flag or any child's flag is set. Clone builds fresh ParamList and
 * ParameterData objects, so the copy can be edited without touching the original.
 */
using System.Collections.Generic;
using System.Linq;
using JALRANIX.DALTATRO.Common.API;

namespace JALRANIX.DALTATRO.COBie.API.DataModel
{
    /// <summary>
    /// A category with the parameters that can be exported as attributes; checking the category
    /// checks all of them.
    /// </summary>
    public class CategoryParameterData : NotifyBase
    {
        private bool _checked;
        private bool _expanded;
        private bool _dirty;

        public long BicId { get; }
        public string BicName { get; }
        public string CatName { get; set; }
        public string Name => CatName ?? BicName;
        public IList<ParamList> ParamLists { get; } = new List<ParamList>();
        public IEnumerable<ParameterData> Children => ParamLists.SelectMany(x => x.Params);

        public bool IsDirty
        {
            // Example: after a single child is checked, that child's IsDirty is true, so the
            // category reports dirty even while _dirty is false.
            get => _dirty || Children.Any(x => x.IsDirty);
            set
            {
                _dirty = value;
                foreach (var p in Children)
                    p.IsDirty = value;
            }
        }

        public bool IsChecked
        {
            get => _checked;
            set
            {
                if (_checked == value)
                    return;
                _checked = value;
                // Set here even though the children also become dirty, so the category stays dirty
                // when Children is empty.
                _dirty = true;
                foreach (var p in Children)
                    p.IsChecked = value;
                OnPropertyChanged();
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

        public CategoryParameterData(long bicId, string bicName)
        {
            BicId = bicId;
            BicName = bicName;
        }

        public void ExpandBranch(bool expand)
        {
            IsExpanded = expand;
        }

        public CategoryParameterData Clone()
        {
            var clone = new CategoryParameterData(BicId, BicName) { CatName = CatName, _checked = _checked, _dirty = _dirty };
            foreach (var pl in ParamLists)
            {
                var list = new ParamList(pl.ParamType);
                foreach (var p in pl.Params)
                    list.Params.Add(new ParameterData(p.ParamName, p.IsInstance, p.SpecTypeId, p.BipId) { IsChecked = p.IsChecked, IsDirty = p.IsDirty });
                clone.ParamLists.Add(list);
            }
            return clone;
        }
    }
}
