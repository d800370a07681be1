/*
 * Describes a run as a list of structure items, each with a checked flag, an expanded flag and its
 * own filter list. Both list properties are get-only but hand out the live List, so callers add
 * items in place after construction.
 */
using System;
using System.Collections.Generic;

namespace JALRANIX.DALTATRO.ModelChecker.API.DataModel
{
    public class RunState
    {
        public List<RunStateStructureItem> StructureItems { get; }

        public RunState()
        {
            StructureItems = new List<RunStateStructureItem>();
        }
    }

    public class RunStateFilter
    {
        public Guid ID { get; }

        public string Value { get; }

        public RunStateFilter(Guid id, string value)
        {
            // An empty Guid throws InvalidOperationException rather than an ArgumentException, as
            // it also does in RunStateStructureItem.
            if (id == Guid.Empty)
            {
                throw new InvalidOperationException("ID can not be empty");
            }
            ID = id;
            Value = value ?? throw new ArgumentNullException(nameof(value));
        }
    }

    public class RunStateStructureItem
    {
        public Guid ID { get;}

        public bool IsChecked { get; set; }

        public bool IsExpanded { get; set; }

        public List<RunStateFilter> Filters { get; }

        public RunStateStructureItem(Guid id)
        {
            if (id == Guid.Empty) {throw new InvalidOperationException("ID can not be empty");}
            ID = id;
            Filters = new List<RunStateFilter>();
        }
    }
}
