using JALRANIX.DALTATRO.Common.API.DataModel;
using System;
using System.Collections.Generic;
using System.Linq;

namespace JALRANIX.DALTATRO.Common.API.Services.Implementation
{
    public class RevitParameterTypeService : IRevitParameterTypeService
    {
        /// <summary>
        /// Keyed by version 2021 to 2026; every lookup below indexes this directly, so a version
        /// outside that range throws KeyNotFoundException.
        /// </summary>
        readonly Dictionary<int, List<RevitParameterTypeData>> _types; //versions 2021 - 2026 supported
        readonly Dictionary<string, ForgeIdData> _parameterTypeMapEnumToForge; //Reverse order lookup for any types not defined in Allowed_Values.txt, but still in the ParameterTypeMap.csv resource file

        public RevitParameterTypeService()
        {
            _types = new Dictionary<int, List<RevitParameterTypeData>>();
            // Upper bound is exclusive; supporting a new version means raising it and embedding a
            // matching ParameterTypes_<version>.csv resource.
            for( int version = 2021; version < 2027; version++ )
            {
                var values = CommonUtility.GetValuesFromEmbeddedTxt(
                    typeof(RevitParameterTypeService).Assembly,
                    $"{typeof(CommonUtility).Namespace}.Resources.ParameterTypes_{version}.csv");

                var parsedValues = new List<RevitParameterTypeData>();
                foreach( var input in values )
                {
                    var elements = input.Split(',').Select(x => x.Trim()).ToList();
                    // First column is the id, the optional second column the name; extra columns
                    // are ignored.
                    parsedValues.Add(new RevitParameterTypeData(elements[0], elements.Count > 1 ? elements[1] : null));
                }
                _types[version] = parsedValues;
            }

            _parameterTypeMapEnumToForge = new Dictionary<string, ForgeIdData>();
            var mapEntries = CommonUtility.GetValuesFromEmbeddedTxt(typeof(CommonUtility).Assembly, typeof(CommonUtility).Namespace + ".Resources.ParameterTypeMap.csv")
                            .Where(x => !string.IsNullOrWhiteSpace(x));
            //2 part value, first is enum identifier, second is forge ID value
            foreach( string singleEntry in mapEntries )
            {
                string[] parts = singleEntry.Split(',');
                // Add throws on a duplicate enum key, and a line without a comma throws on
                // parts[1], so the map file must be one unique pair per line.
                _parameterTypeMapEnumToForge.Add(parts[0].Trim(), ForgeIdData.FromTypeId(parts[1].Trim()));
            }
        }

        public string GetStorageValue(string revitVersionValue)
        {
            if( string.IsNullOrWhiteSpace(revitVersionValue) ) //empty type
                return string.Empty;

            //Easy case, enum value matches exactly, 2024 is the version where Forge ID was released
            RevitParameterTypeData parameterType = _types[2024].FirstOrDefault(x => x.Id == revitVersionValue);
            // An id already present in the 2024 list is stored unchanged.
            if( parameterType != null )
                return parameterType.Id;

            //Second step is walking the version list and finding an actual match in the oldest version we have
            RevitParameterTypeData anyMatch = GetInAnyGroup(revitVersionValue);
            if( anyMatch != null )
            {
                // Anything found only in another version is translated into its 2024 equivalent,
                // so storage values always come from the 2024 list or are empty.
                RevitParameterTypeData match2024 = GetCorrespondingType(_types[2024], anyMatch);
                return match2024?.Id ?? string.Empty;
            }
            return string.Empty;
        }

        /// <summary>
        /// Returns null for empty or unknown input and for types with no equivalent in the target
        /// version; revitVersion must be 2021 to 2026.
        /// </summary>
        public string GetRevitValue(string storageValue, int revitVersion)
        {
            if( string.IsNullOrWhiteSpace(storageValue) )
                return null;

            RevitParameterTypeData anyMatch = GetInAnyGroup(storageValue);
            if( anyMatch == null )
                return null;

            //Easy case, regardless of revit version it's still the same
            var corrType = GetCorrespondingType(_types[revitVersion], anyMatch);
            return corrType?.Id;
        }

        /// <summary>
        /// Tries, in order: exact id, forge group and type, unique name, enum-to-forge map, then
        /// group and type against the 2021 list; it throws when the input is not forge formatted
        /// and no earlier step matched.
        /// </summary>
        RevitParameterTypeData GetCorrespondingType(List<RevitParameterTypeData> typeList, RevitParameterTypeData translationType)
        {
            if( typeList.Contains(translationType) || typeList.Any(x => x.Id == translationType.Id) )
                return translationType;

            //Probably not the right control to use, but the idea is the upgrader will pick up anything it needs to and send it downrev
            if( ForgeIdData.IsForgeIdFormatted(translationType.Id) && ForgeIdData.IsForgeIdFormatted(typeList.First().Id) )
            {
                ForgeIdData id = ForgeIdData.FromTypeId(translationType.Id);
                return GetVersionAgnosticForgeValueFromList(typeList, id);
            }
            //older version than 2022, only pay attention to version string, i.e TEXT value is TEXT value, first match wins
            List<RevitParameterTypeData> matches = typeList.Where(x => x.Name == translationType.Name).ToList();
            // Two or more entries with the same name are ambiguous and fall through to the later
            // steps.
            if( matches.Count == 1 )
                return matches[0];

            //3rd case, if value is in map of enum to forge id, using that to figure out downrev version.
            //This doesn't work too well, since mapping to forge ID value will be cross version agnostic and is only used on read of enum
            //kept it as a pretty fallback
            //NOTE: not the right control to use, but the idea is the upgrader will pick up anything it needs to and send it downrev
            if(_parameterTypeMapEnumToForge.Any(x=>string.Equals(x.Key, translationType.Id, StringComparison.InvariantCultureIgnoreCase)))
            {
                ForgeIdData id = _parameterTypeMapEnumToForge.First(x => string.Equals(x.Key, translationType.Id, StringComparison.InvariantCultureIgnoreCase)).Value;
                return GetVersionAgnosticForgeValueFromList(typeList, id);
            }
            //4th case, try to find a type in the same group, like if there is only autoCAD fonts, we want a match
            if( !ForgeIdData.IsForgeIdFormatted(translationType.Id) )
                throw new InvalidOperationException(translationType.Id + " is not a recognized parameter type");

            // Only forge formatted ids reach this point because of the throw above.
            ForgeIdData forgeId = ForgeIdData.FromTypeId(translationType.Id);
            //More removed fuzziness, only accept matching group and type
            if( _parameterTypeMapEnumToForge.Any(x => string.Equals(x.Value.Group, forgeId.Group, StringComparison.InvariantCultureIgnoreCase) && string.Equals(x.Value.Type, forgeId.Type, StringComparison.InvariantCultureIgnoreCase)) )
            {
                var matchingEnum = _parameterTypeMapEnumToForge.First(x=> string.Equals(x.Value.Group, forgeId.Group, StringComparison.InvariantCultureIgnoreCase) && string.Equals(x.Value.Type, forgeId.Type, StringComparison.InvariantCultureIgnoreCase)).Key;
                // The answer always comes from the 2021 list, whatever version typeList belongs
                // to.
                return _types[2021].FirstOrDefault(x=>string.Equals(x.Id, matchingEnum, StringComparison.InvariantCultureIgnoreCase));
            }
            return null;
        }

        RevitParameterTypeData GetInAnyGroup(string storageValue)
        {
            if( storageValue is null )
                throw new ArgumentNullException("storageValue");

            // Searches versions in dictionary insertion order, 2021 first, so the oldest matching
            // entry wins.
            return _types.SelectMany(x => x.Value)
                         .FirstOrDefault(x =>
                                         {
                                             // Forge ids compare by group and type only, so two
                                             // ids that differ in any other part of the value
                                             // still match.
                                             if( ForgeIdData.IsForgeIdFormatted(storageValue) && ForgeIdData.IsForgeIdFormatted(x.Id) )
                                             {
                                                 ForgeIdData incomingType = ForgeIdData.FromTypeId(storageValue);
                                                 ForgeIdData optionType = ForgeIdData.FromTypeId(x.Id);
                                                 return string.Equals(incomingType.Group, optionType.Group, StringComparison.InvariantCultureIgnoreCase) &&
                                                        string.Equals(incomingType.Type, optionType.Type, StringComparison.InvariantCultureIgnoreCase);
                                             }
                                             else
                                                 return string.Equals(x.Id, storageValue, StringComparison.InvariantCultureIgnoreCase);
                                         });
        }

        private RevitParameterTypeData GetVersionAgnosticForgeValueFromList(List<RevitParameterTypeData> typeList, ForgeIdData id)
        {
            return typeList.FirstOrDefault(x =>
            {
                // Every id in typeList is parsed as a forge id, so callers must pass only forge
                // formatted lists.
                ForgeIdData typeId = ForgeIdData.FromTypeId(x.Id);
                return string.Equals(typeId.Group, id.Group, StringComparison.InvariantCultureIgnoreCase) &&
                       string.Equals(typeId.Type, id.Type, StringComparison.InvariantCultureIgnoreCase);
            });
        }
    }
}
