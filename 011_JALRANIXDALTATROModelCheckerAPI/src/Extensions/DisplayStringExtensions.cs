/*
 * Translates between the fixed strings used in check definitions and their localized display text
 * in both directions, using one shared dictionary; strings with no entry pass through unchanged,
 * and null returns null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JALRANIX.DALTATRO.ModelChecker.API.Localization;
using CommonResources = JALRANIX.DALTATRO.Common.API.Localization.CommonResources;

namespace JALRANIX.DALTATRO.ModelChecker.API.Extensions
{
    public static class DisplayStringExtensions
    {
        #region Constants and Fields

        /// <summary>
        /// Keys are the definition strings; values are resource strings read once, when the static
        /// field is first initialized, and are not reread afterwards.
        /// </summary>
        private static readonly Dictionary<string, string> _valueDictionary = new Dictionary<string, string>
        {
            // Element Properties

            {"Name", CommonResources.Label_Name},
            {"Number", CommonResources.Label_Number},

            {"Is Defined", MCResources.Label_Defined},
            {"Is In Place", MCResources.Label_InPlace},
            {"Is Element Type", MCResources.Label_ElementType},
            {"Elevation", MCResources.Label_Elevation},
            {"Value", CommonResources.Label_Value},

            // Advanced Properties

            {"Full Class Name", MCResources.Label_ClassName},
            {"Location", MCResources.Label_Location},
            {"Type", CommonResources.Label_Type},

            {"True", MCResources.Label_True},
            {"False", MCResources.Label_False},

            // Phases

            {"Existing", MCResources.Label_PhaseExisting},
            {"New", MCResources.Label_New},
            {"Demolished", MCResources.Label_PhaseDemolished},
            {"Temporary", MCResources.Label_PhaseTemporary},
            {"Future", MCResources.Label_PhaseFuture}
        };

        #endregion Constants and Fields

        #region Public Methods

        /// <summary>
        /// Gets a user-visible string which is mapped to the string used in Check definitions
        /// </summary>
        /// <param name="coreValue"></param>
        /// <returns></returns>
        public static string GetDisplayValue(this string coreValue)
        {
            if (coreValue is null)
            {
                return null;
            }

            // For example, "Existing" returns the localized phase label, while an unmapped "Width"
            // comes back as "Width".
            return _valueDictionary.TryGetValue(coreValue, out var displayValue) ? displayValue : coreValue;
        }

        /// <summary>
        /// Gets a string value used in Check definition which is mapped to the user-visible string
        /// </summary>
        /// <param name="displayValue"></param>
        /// <returns></returns>
        public static string GetCoreValue(this string displayValue)
        {
            if (displayValue is null)
            {
                return null;
            }

            // The reverse lookup scans the values; if two keys share the same display text, the
            // first key in enumeration order is returned, and unknown text passes through
            // unchanged.
            return !_valueDictionary.ContainsValue(displayValue) ? displayValue : _valueDictionary.First(x => x.Value == displayValue).Key;
        }

        #endregion Public Methods
    }
}
