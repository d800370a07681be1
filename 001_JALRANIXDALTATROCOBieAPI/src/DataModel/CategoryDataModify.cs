/*
 * Groups the types of one category for a tree view. IsExpanded notifies only on a real change.
 * SetBranchExpansion applies one expand state to the category and to each of its types. The Types
 * list starts empty, so HasTypes is false until the caller fills it.
 */
using System.Collections.Generic;
using JALRANIX.DALTATRO.Common.API;

namespace JALRANIX.DALTATRO.COBie.API.DataModel
{
    /// <summary>
    /// A category with the types whose export flags can be chosen.
    /// </summary>
    public class CategoryDataModify : NotifyBase
    {
        private bool _expanded;

        public string CategoryName { get; }
        public long BicId { get; }
        public string BicName { get; }
        public IList<TypeData> Types { get; } = new List<TypeData>();
        /// <summary>
        /// Recomputed on each read, but no change notification is raised for it when Types changes.
        /// </summary>
        public bool HasTypes => Types.Count > 0;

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

        public CategoryDataModify(string categoryName, long bicId, string bicName)
        {
            CategoryName = categoryName;
            BicId = bicId;
            BicName = bicName;
        }

        public void SetBranchExpansion(bool expand)
        {
            IsExpanded = expand;
            foreach (var t in Types)
                t.IsExpanded = expand;
        }
    }
}
