/*
 * Holds the settings for one Equipment Data run: the shared parameter file, how and where the
 * subcategory parameter is written, a classification database with its selected system, and
 * further parameter settings. The constructor records an optional file path and starts with an
 * empty list of other parameters.
 */
namespace JALRANIX.DALTATRO.EquipmentData.API.DataModel {
    using JALRANIX.DALTATRO.StandardizedData.API.DataModel;
    using JALRANIX.DALTATRO.Common.API.DataModel;
    using JALRANIX.DALTATRO.Common.API.Enums;
    using System.Collections.Generic;

    public class EquipmentDataConfig : ConfigurationBase {
        public override string ApplicationCode { get { return "ED"; } }

        public SharedParameterFileData SharedParameterFile { get; set; }

        /// <summary>
        /// The parameter to use for setting the subcategory.
        /// </summary>
        public SharedParameterData SubcategoryParameter { get; set; }

        public bool SubCategoryParameterIsInstance { get; set; }

        public ClassificationValueUseTypes SubcategoryUseType { get; set; }

        public string ConcatenationString { get; set; }

        /// <summary>
        /// The parameter group to use for the subcategory parameter.
        /// </summary>
        public RevitParameterGroupData SubcategoryGroup { get; set; }

        public ClassificationDatabase ClassificationDatabase { get; set; }

        public ClassificationSystem SelectedSystem { get; set; }

        public List<ParameterSetting> OtherParameters { get; set; }

        public EquipmentDataConfig(string filePath = null) {
            // FilePath comes from ConfigurationBase and stays null when no path is given.
            FilePath = filePath;
            // Starts as an empty list rather than null, so callers can add settings right after
            // construction.
            OtherParameters = new List<ParameterSetting>();
        }
    }
}
