/*
 * Pairs a parameter type's Id with its name. The Id is required, and the name may be null.
 */
using System;
using JALRANIX.DALTATRO.Common.API.Localization;

namespace JALRANIX.DALTATRO.Common.API.DataModel
{
    public class RevitParameterTypeData
    {
        public string Name { get; }
        public string Id { get; }
        public RevitParameterTypeData(string id, string name)
        {
            Name = name;
            Id   = id ?? throw new ArgumentNullException(nameof(id));
        }
    }
}
