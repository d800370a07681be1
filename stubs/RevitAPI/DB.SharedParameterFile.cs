// Stand-in for the Revit API (the host can't be had): DefinitionFile/DefinitionGroups/Definitions of Autodesk.Revit.DB, reading and writing the host's tab-separated shared-parameter text file.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace Autodesk.Revit.DB
{
    /// <summary>A shared-parameter file; every change is written straight back to the file, as the host does.</summary>
    public partial class DefinitionFile
    {
        internal DefinitionFile(string filename)
        {
            Filename = filename;
            Groups = new DefinitionGroups(this);
        }

        public string Filename { get; }
        public DefinitionGroups Groups { get; }
        public bool IsValidObject => true;

        /// <summary>Reads the file; null when it is missing or not in the shared-parameter format. An empty file is a new, empty one.</summary>
        internal static DefinitionFile Open(string filename)
        {
            if (string.IsNullOrWhiteSpace(filename) || !File.Exists(filename)) return null;
            var file = new DefinitionFile(filename);
            try
            {
                var headers = new Dictionary<string, string[]>();
                var groupsById = new Dictionary<string, DefinitionGroup>();
                foreach (var line in File.ReadAllLines(filename))
                {
                    if (line.Length == 0 || line.StartsWith("#")) continue;
                    var cells = line.Split('\t');
                    if (cells[0].StartsWith("*")) { headers[cells[0].Substring(1)] = cells; continue; }
                    if (!headers.TryGetValue(cells[0], out var head)) return null;
                    string Cell(string name) { var i = Array.IndexOf(head, name); return i >= 0 && i < cells.Length ? cells[i] : string.Empty; }
                    switch (cells[0])
                    {
                        case "META": break;
                        case "GROUP":
                            groupsById[Cell("ID")] = file.Groups.Add(Cell("NAME"));
                            break;
                        case "PARAM":
                            if (!groupsById.TryGetValue(Cell("GROUP"), out var group)) return null;
                            var options = new ExternalDefinitionCreationOptions(Cell("NAME"), SpecFromFile(Cell("DATATYPE")))
                            {
                                GUID = Guid.Parse(Cell("GUID")),
                                Visible = Cell("VISIBLE") != "0",
                                Description = Cell("DESCRIPTION"),
                                UserModifiable = Cell("USERMODIFIABLE") != "0",
                                HideWhenNoValue = Cell("HIDEWHENNOVALUE") == "1",
                            };
                            group.Definitions.Add(options);
                            break;
                        default: return null;
                    }
                }
            }
            catch (FormatException) { return null; }
            return file;
        }

        private static ForgeTypeId SpecFromFile(string dataType) =>
            SpecTypeId.FileNames.FirstOrDefault(x => x.Name == dataType).Spec ?? new ForgeTypeId(dataType);

        private static string SpecToFile(ForgeTypeId spec) =>
            SpecTypeId.FileNames.FirstOrDefault(x => x.Spec == spec).Name ?? spec.TypeId;

        internal void Write()
        {
            static string B(bool b) => b ? "1" : "0";
            static string Clean(string s) => (s ?? string.Empty).Replace('\t', ' ').Replace('\r', ' ').Replace('\n', ' ');
            var sb = new StringBuilder();
            sb.Append("# This is a Revit shared parameter file.\r\n# Do not edit manually.\r\n");
            sb.Append("*META\tVERSION\tMINVERSION\r\nMETA\t2\t1\r\n");
            sb.Append("*GROUP\tID\tNAME\r\n");
            var groups = Groups.ToList();
            for (var i = 0; i < groups.Count; i++) sb.Append($"GROUP\t{i + 1}\t{Clean(groups[i].Name)}\r\n");
            sb.Append("*PARAM\tGUID\tNAME\tDATATYPE\tDATACATEGORY\tGROUP\tVISIBLE\tDESCRIPTION\tUSERMODIFIABLE\tHIDEWHENNOVALUE\r\n");
            for (var i = 0; i < groups.Count; i++)
                foreach (ExternalDefinition d in groups[i].Definitions)
                    sb.Append($"PARAM\t{d.GUID:D}\t{Clean(d.Name)}\t{SpecToFile(d.GetDataType())}\t\t{i + 1}\t{B(d.Visible)}\t{Clean(d.Description)}\t{B(d.UserModifiable)}\t{B(d.HideWhenNoValue)}\r\n");
            File.WriteAllText(Filename, sb.ToString(), Encoding.Unicode);
        }
    }

    public partial class DefinitionGroups : IEnumerable<DefinitionGroup>
    {
        private readonly DefinitionFile _file;
        private readonly List<DefinitionGroup> _items = new();
        internal DefinitionGroups(DefinitionFile file) { _file = file; }

        internal DefinitionGroup Add(string name)
        {
            var group = new DefinitionGroup(_file, name);
            _items.Add(group);
            return group;
        }

        public DefinitionGroup Create(string name)
        {
            if (string.IsNullOrWhiteSpace(name)) throw new Exceptions.ArgumentException("The group name is empty.");
            var group = Add(name);
            _file.Write();
            return group;
        }

        public int Size => _items.Count;
        public bool IsEmpty => _items.Count == 0;
        public DefinitionGroup get_Item(string name) => _items.FirstOrDefault(x => x.Name == name);
        [System.Runtime.CompilerServices.IndexerName("Item2")]
        public DefinitionGroup this[string name] => get_Item(name);
        public bool Contains(DefinitionGroup item) => _items.Contains(item);
        public IEnumerator<DefinitionGroup> GetEnumerator() => _items.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public partial class DefinitionGroup
    {
        internal DefinitionGroup(DefinitionFile file, string name)
        {
            Name = name;
            Definitions = new Definitions(file, this);
        }
        public string Name { get; }
        public Definitions Definitions { get; }
        public override string ToString() => Name;
    }

    public partial class Definitions : IEnumerable<Definition>
    {
        private readonly DefinitionFile _file;
        private readonly DefinitionGroup _group;
        private readonly List<Definition> _items = new();
        internal Definitions(DefinitionFile file, DefinitionGroup group) { _file = file; _group = group; }

        internal ExternalDefinition Add(ExternalDefinitionCreationOptions options)
        {
            var def = new ExternalDefinition(options, _group);
            _items.Add(def);
            return def;
        }

        public Definition Create(ExternalDefinitionCreationOptions options)
        {
            if (string.IsNullOrWhiteSpace(options?.Name)) throw new Exceptions.ArgumentException("The definition name is empty.");
            var def = Add(options);
            _file.Write();
            return def;
        }

        public int Size => _items.Count;
        public bool IsEmpty => _items.Count == 0;
        public Definition get_Item(string name) => _items.FirstOrDefault(x => x.Name == name);
        [System.Runtime.CompilerServices.IndexerName("Item2")]
        public Definition this[string name] => get_Item(name);
        public bool Contains(Definition definition) => _items.Contains(definition);
        public IEnumerator<Definition> GetEnumerator() => _items.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }
}
