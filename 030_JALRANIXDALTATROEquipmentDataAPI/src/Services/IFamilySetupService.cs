using System;
using System.Collections.Generic;
using JALRANIX.DALTATRO.StandardizedData.API.DataModel;
using JALRANIX.DALTATRO.EquipmentData.API.DataModel;
using JALRANIX.DALTATRO.Common.API.DataModel;
using JALRANIX.DALTATRO.StandardizedData.API.Services;

namespace JALRANIX.DALTATRO.EquipmentData.API.Services {
    /// <summary>
    /// Performs Equipment Data Family Setup logic.
    /// </summary>
    public interface IFamilySetupService {
        /// <summary>
        /// Fires when a the status of the service changes.
        /// </summary>
        event ProgressChangedDelegate ProgressChanged;

        /// <summary>
        /// Processes families to obtain parameter assignments for the type and, if defined in the
        /// configuration, set the subcategory.
        /// </summary>
        /// <param name="families">
        /// The families to process.
        /// </param>
        /// <param name="config">
        /// The equipment data configuration.
        /// </param>
        /// <param name="subcategoryValue">
        /// An optional value to use for the subcategory.
        /// </param>
        /// <param name="otherParameters">
        /// Any other parameters to process, even if not defined in the configuration.
        /// </param>
        /// <param name="errors">
        /// Output dictionary describing families and exceptions encountered while processing those families.
        /// </param>
        void ProcessFamilies(
            IEnumerable<FamilyData> families,
            EquipmentDataConfig config,
            ValueEntry subcategoryValue, 
            IEnumerable<FamilyParameterSetting> otherParameters,
            out Dictionary<FamilyData, Exception> errors);
    }
}
