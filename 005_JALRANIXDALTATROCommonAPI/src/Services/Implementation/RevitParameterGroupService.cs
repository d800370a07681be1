using JALRANIX.DALTATRO.Common.API.DataModel;
using JALRANIX.DALTATRO.Common.API.Localization;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace JALRANIX.DALTATRO.Common.API.Services.Implementation
{
    /// <summary>
    /// Translates parameter group ids between the 2021 enum names, per-year forge ids and display
    /// names, keeping one stored form.
    /// </summary>
    public class RevitParameterGroupService : IRevitParameterGroupService
    {
        private readonly Dictionary<int, List<RevitParameterGroupData>> _groups;
        private readonly Dictionary<string, string> _enumToForgeMap;

        /// <summary>
        /// Forge ids renamed between years, with the years that still use the old id.
        /// </summary>
        private readonly List<OldForgeIdData> _oldForgeValueMap = new List<OldForgeIdData>
        {
            new OldForgeIdData("autodesk.parameter.group:geometry-1.0.0", "autodesk.parameter.group:dimensions-1.0.0", 2022)
        };

        public RevitParameterGroupService(IListValueLocalizer localizer)
        {
            if (localizer == null) { throw new ArgumentNullException("localizer"); }

            _groups = new Dictionary<int, List<RevitParameterGroupData>>();
            // Loads one embedded CSV per year from 2021 to 2026; a missing resource or a line with
            // fewer than two columns fails construction.
            for (var i = 2021; i < 2027; i++)
            {
                var lines = CommonUtility.GetValuesFromEmbeddedTxt(typeof(RevitParameterGroupService).Assembly, $"{typeof(CommonUtility).Namespace}.Resources.DisplayGroups_{i}.csv");
                var revitGroups = new List<RevitParameterGroupData>(); 
                foreach (var line in lines)
                {
                    var values = line.Split(',').Select(x => x.Trim()).ToList();
                    revitGroups.Add(new RevitParameterGroupData(values[0], values[1], values.Count > 2 && !string.IsNullOrWhiteSpace(values[2])));
                }
                // 2021 gets no added Other group, so the enum table stays as in its CSV.
                if (i > 2021) { revitGroups.Add(RevitParameterGroupData.GetOtherGroup()); }

                revitGroups.ForEach(localizer.LocalizeParameterGroup);
                _groups[i] = revitGroups;
            }

            //map the 2021 group enum values to the ids used for 2024
            _enumToForgeMap = new Dictionary<string, string>();
            // Links each 2021 enum to the 2024 id with the same display name; a display name
            // repeated in 2021 makes Add throw.
            foreach (var group in _groups[2021])
            {
                var matchedGroup = _groups[2024].FirstOrDefault(x => x.DisplayName == group.DisplayName);
                if (matchedGroup != null) { _enumToForgeMap.Add(group.Id, matchedGroup.Id); }
            }

            //go through all groups and make sure supported revit versions are set everywhere
            foreach (var group in _groups.SelectMany(x => x.Value))
            {
                // A group counts as supported in a year when a group with the same display name
                // exists there, not the same id.
                for (var i = 2021; i < 2027; i++)
                {
                    if (_groups[i].Any(x => x.DisplayName == group.DisplayName)) { group.SupportedRevitVersions.Add(i); }
                }
            }
        }

        /// <summary>
        /// The newest loaded year, 2026, defines the full list of groups.
        /// </summary>
        public List<RevitParameterGroupData> GetAllGroups() => _groups[_groups.Select(x => x.Key).Max()];
        public List<RevitParameterGroupData> GetAllUserVisibleGroups() => _groups[_groups.Select(x => x.Key).Max()].Where(x => x.UiVisible).ToList();

        public List<RevitParameterGroupData> GetRevitVersionGroups(int revitVersion)
        {
            if (!_groups.ContainsKey(revitVersion)) { throw new InvalidOperationException(string.Format(CommonResources.Error_RevitVersionNotSupported, revitVersion)); }
            return _groups[revitVersion];
        }

        public string GetStorageValue(string revitVersionValue)
        {
            // Empty input maps to an empty string so an empty value can be stored.
            if (string.IsNullOrWhiteSpace(revitVersionValue)) { return string.Empty; } // Allow us to sync up empty values from Revit to the Graph

            //check if its an old forge id whos value got changed
            var revitOldForgeIdUsage = _oldForgeValueMap.FirstOrDefault(x => x.OldForgeValue == revitVersionValue);
            if (revitOldForgeIdUsage != null) { return revitOldForgeIdUsage.NewForgeValue; }
            // Forge ids are checked against every list after 2021; other values fall
            // through to the display name lookup.
            if (IsForgeValue(revitVersionValue)) { return revitVersionValue; }

            //check if its the 2021 enum value, if thats the case, we convert it to the forge id
            if (_enumToForgeMap.TryGetValue(revitVersionValue, out string forgeValue)) { return forgeValue; }

            //its not either of the cases above, we search among the group display names for BI
            var id = GetAllGroups().FirstOrDefault(x => x.DisplayName == revitVersionValue)?.Id;
            if (id == null) { throw new InvalidDataException($"The value {revitVersionValue} was not a recognized ForgeTypeId or BuiltInParameterGroup"); }
            return id;
        }

        /// <summary>
        /// Turns a stored id into what the given year expects: the enum name for 2021, an old forge
        /// id where that year still uses one, otherwise the id itself.
        /// </summary>
        public string GetRevitValue(string storageValue, int revitVersion)
        {
            string searchValue;

            if (!_groups.ContainsKey(revitVersion)) { throw new InvalidOperationException(string.Format(CommonResources.Error_RevitVersionNotSupported, revitVersion)); }

            //check if its 2021 (empty and ENUM or ForgeId)
            if (string.IsNullOrEmpty(storageValue))
            {
                // 2021 cannot take an empty group, so it gets "INVALID"; later years get null.
                if (revitVersion != 2021) { return null; } // null value allows to set it empty in Revit by the way
                return "INVALID";
            }
            var latestStorageValue = CheckForgeIdUpdate(storageValue);
            if (_enumToForgeMap.TryGetValue(latestStorageValue, out string revitVersionValue)) { latestStorageValue = revitVersionValue; } //if its enum, change it into forgeId (May be old one)

            //find the proper value for this revit version
            var groups = _groups[revitVersion];
            if (revitVersion == 2021)
            {
                //already forge-id or enum naturally,
                searchValue = IsForgeValue(latestStorageValue) ? _enumToForgeMap.FirstOrDefault(x => x.Value == latestStorageValue).Key : latestStorageValue;
            }
            else //is not 2021, may need to check an old forge value
            {
                // For example the dimensions id becomes the geometry id when the year is 2022.
                var oldForgeIdMatch = _oldForgeValueMap.FirstOrDefault(x => x.RevitVersionsUsingOldValue.Contains(revitVersion) && x.NewForgeValue == latestStorageValue);
                searchValue = oldForgeIdMatch == null ? latestStorageValue : oldForgeIdMatch.OldForgeValue;
            }

            var revitGroup = groups.FirstOrDefault(x => x.Id == searchValue);
            if (revitGroup != null) { return revitGroup.Id; }

            throw new InvalidDataException($"The value {searchValue} was not a recognized parameter group");
        }

        public string GetLatestId(string storageValue)
        {
            if (String.IsNullOrWhiteSpace(storageValue)) { return null; }

            // Unlike GetStorageValue, blank input gives null here, and unknown values throw.
            return GetStorageValue(storageValue); // the forge id naturally
        }

        /// <summary>
        /// Lists the years from 2021 to 2026 in which the stored value maps to a group; blank
        /// values fit every year.
        /// </summary>
        public List<int> GetRevitVersionsSupported(string storageValue)
        {
            if (String.IsNullOrWhiteSpace(storageValue)) { return new List<int> { 2021, 2022, 2023, 2024, 2025, 2026 }; } //always

            var latest = CheckForgeIdUpdate(storageValue);
            if (_enumToForgeMap.TryGetValue(latest, out string revitVersionValue)) { latest = revitVersionValue; } //convert the ENUM into ForgeId

            var list = new List<int>();
            for (var i = 2021; i < 2027; i++)
            {
                if (i == 2021) //enums
                {
                    if (_enumToForgeMap.ContainsValue(latest)) { list.Add(i); }
                    continue;
                }
                else //is not 2021, may need to check an old forge value
                {
                    var oldForgeIdMatch = _oldForgeValueMap.FirstOrDefault(x => x.RevitVersionsUsingOldValue.Contains(i) && x.NewForgeValue == latest);
                    // A year still using an old id is supported without checking its CSV for the
                    // new id.
                    if (oldForgeIdMatch != null) { list.Add(i); continue; }
                }

                //check a forge id
                if (_groups[i].Any(x => x.Id == latest)) { list.Add(i); }
            }
            return list;
        }

        /// <summary>
        /// An id counts as forge when it is a known old id or appears in any list after 2021.
        /// </summary>
        private bool IsForgeValue(string value) => _oldForgeValueMap.Any(x => x.OldForgeValue == value) || _groups.Where(g => g.Key > 2021).Any(g => g.Value.Any(x => x.Id == value));

        /// <summary>
        /// Replaces a renamed old id with its new one; any other value passes through unchanged.
        /// </summary>
        private string CheckForgeIdUpdate(string value) => _oldForgeValueMap.FirstOrDefault(x => x.OldForgeValue == value)?.NewForgeValue ?? value;

        private class OldForgeIdData
        {
            public OldForgeIdData(string oldForgeValue, string newForgeValue, params int[] revitVersionsUsingOldValue)
            {
                OldForgeValue = oldForgeValue;
                NewForgeValue = newForgeValue;
                RevitVersionsUsingOldValue = new List<int>(revitVersionsUsingOldValue);
            }

            public string OldForgeValue { get; }
            public string NewForgeValue { get; }
            public List<int> RevitVersionsUsingOldValue { get; }
        }
    }
}
