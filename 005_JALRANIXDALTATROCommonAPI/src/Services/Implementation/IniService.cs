/*
 * Parses INI-style text into a flat list of (section, key, value) entries and writes such a list
 * back. Reading walks the lines once, carrying the most recent section header forward to each key
 * line. Writing groups the entries by section and overwrites the whole file.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using JALRANIX.DALTATRO.Common.API.DataModel;

namespace JALRANIX.DALTATRO.Common.API.Services.Implementation
{
    /// <summary>
    /// Reads and writes plain "[Section]" / "key=value" files; keys may repeat.
    /// </summary>
    public class IniService : IIniService
    {
        public List<IniEntry> GetAllEntries(string filePath)
        {
            var entries = new List<IniEntry>();
            // A missing file yields an empty list rather than an exception.
            if (!File.Exists(filePath)) { return entries; }
            // Keys that appear before any header get an empty section name.
            var section = string.Empty;
            foreach (var rawLine in File.ReadAllLines(filePath))
            {
                var line = rawLine.Trim();
                // Only whole-line comments are skipped, so in "a=1 ;x" the value is "1 ;x".
                if (line.Length == 0 || line.StartsWith(";") || line.StartsWith("#")) { continue; }
                if (line.StartsWith("[") && line.EndsWith("]")) { section = line.Substring(1, line.Length - 2).Trim(); continue; }
                var index = line.IndexOf('=');
                // The first '=' splits the line, so "Name = A=B" gives key "Name" and value "A=B".
                // Lines without '=' or with an empty key are skipped.
                if (index <= 0) { continue; }
                entries.Add(new IniEntry(section, line.Substring(0, index).Trim(), line.Substring(index + 1).Trim()));
            }
            return entries;
        }

        public void WriteAllSettings(string filePath, IEnumerable<IniEntry> entries)
        {
            var directory = Path.GetDirectoryName(filePath);
            if (!string.IsNullOrEmpty(directory)) { Directory.CreateDirectory(directory); }
            var lines = new List<string>();
            // GroupBy keeps the order in which sections first appear, and entries within a section
            // keep their order. Entries of the same section that are spread apart are written
            // under one header. The empty section is written as "[]", which reads back as the
            // empty section.
            foreach (var section in entries.GroupBy(x => x.Section))
            {
                lines.Add($"[{section.Key}]");
                lines.AddRange(section.Select(x => $"{x.Parameter}={x.Value}"));
                lines.Add(string.Empty);
            }
            File.WriteAllLines(filePath, lines);
        }
    }
}
