using System;

namespace Autodesk.BIT.Common.DataModel.V1.Model
{
    /// <summary>
    /// Supported versions of Revit
    /// </summary>
    public enum RevitVersion
    {
        /// <summary>
        /// Revit version should be determined by the file being processed
        /// </summary>
        Auto,

        /// <summary>
        /// Revit 2018
        /// </summary>
        [Obsolete("Unsupported version")]
        V2018,

        /// <summary>
        /// Revit 2019
        /// </summary>
        V2019,

        /// <summary>
        /// Revit 2020
        /// </summary>
        V2020,

        /// <summary>
        /// Revit 2021
        /// </summary>
        V2021,

        /// <summary>
        /// Revit 2022
        /// </summary>
        V2022,

        /// <summary>
        /// Revit 2023
        /// </summary>
        V2023,

        /// <summary>
        /// Revit 2024
        /// </summary>
        V2024,

        /// <summary>
        /// Latest version of Revit that BIT supportes.
        /// </summary>
        Latest = V2024,
    }
}
