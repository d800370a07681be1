/*
 * Asks the user whether to save a check set that has unsaved changes before the caller goes on.
 * The return value says whether to continue, and needsSave says whether the caller should save
 * first. The method itself never saves anything.
 */
using System.Collections.Generic;
using JALRANIX.DALTATRO.Common.API;
using JALRANIX.DALTATRO.Common.API.Localization;
using JALRANIX.DALTATRO.Common.Core;
using JALRANIX.DALTATRO.ModelChecker.API;
using JALRANIX.DALTATRO.ModelChecker.API.DataModel;
using JALRANIX.DALTATRO.ModelChecker.API.Localization;

namespace JALRANIX.DALTATRO.ModelChecker.Configurator
{
    internal static class ConfiguratorShared
    {
        /// <summary>
        /// Returns true to proceed and false to stop. needsSave is true only when the set is dirty
        /// and the user picks Yes; for example, a dirty set and the No button give true with
        /// needsSave false.
        /// </summary>
        public static bool CheckConfigDirty(CheckSet checkSet, out bool needsSave)
        {
            if (checkSet == null)
            {
                throw new System.ArgumentNullException(nameof(checkSet));
            }

            // The out parameter must be assigned on every path, including the early clean-set
            // return.
            needsSave = false;

            if (!checkSet.AreAnyDirty())
            {
                return true; // Nothing is dirty, so no need to save.
            }

            string text = MCResources.Warning_UnsavedChangesText;

            var messageResult = AutodeskMessagebox.Show(CommonResources.Application_Title_MC_Short,
                CommonResources.Label_SaveChangesTitle, text, AutodeskMessagebox.AutodeskMessageboxImages.Question,
                new List<AutodeskMessagebox.AutodeskMessageboxResults>
                    {AutodeskMessagebox.AutodeskMessageboxResults.Yes, AutodeskMessagebox.AutodeskMessageboxResults.No, AutodeskMessagebox.AutodeskMessageboxResults.Cancel}, AutodeskMessagebox.AutodeskMessageboxResults.None, AutodeskMessagebox.AutodeskMessageboxResults.None);

            // Only the three offered buttons map to a decision.
            switch (messageResult)
            {
                case AutodeskMessagebox.AutodeskMessageboxResults.Yes:
                    needsSave = true;
                    return true;
                case AutodeskMessagebox.AutodeskMessageboxResults.No:
                    return true;
                case AutodeskMessagebox.AutodeskMessageboxResults.Cancel:
                    return false;
                // Any other result is treated the same as Cancel, so the caller stops.
                default:
                    return false;
            }
        }
    }
}
