using System;
using System.Collections.Generic;
using System.Linq;
using static JALRANIX.DALTATRO.COBie.API.Enums;

namespace JALRANIX.DALTATRO.COBie.API.DataModel
{
    /// <summary>
    /// All parameter mappings of a document, and the parameter system they come from.
    /// </summary>
    public class ParameterMap
    {
        /// <summary>
        /// Raised by BrowseParameters; the host shows the parameter picker for the field.
        /// </summary>
        public event Action<ParameterMappingField> BrowseParametersRequested;

        public IList<ParameterMapping> Mappings { get; } = new List<ParameterMapping>();
        public ParameterSystems System { get; set; }

        /// <summary>
        /// The name of the first parameter field mapped to the root, or the root itself when it is
        /// not mapped.
        /// </summary>
        public string GetSingleParamName(string root)
        {
            return Mappings.FirstOrDefault(x => x.RootParameterName == root)?.Fields.FirstOrDefault(x => x.IsParameter)?.Text ?? root;
        }

        public bool ParameterHasCustomMapping(string root)
        {
            return Mappings.FirstOrDefault(x => x.RootParameterName == root)?.HasCustomMapping ?? false;
        }

        public void BrowseParameters(ParameterMappingField field)
        {
            BrowseParametersRequested?.Invoke(field);
        }
    }
}
