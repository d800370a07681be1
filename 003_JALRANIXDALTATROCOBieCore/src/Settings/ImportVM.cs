/*
 * View model for Dlg_ImportOptions. The Has flags say what the import file contains, and the
 * Import flags say what the user wants applied; all of them start true. Each setter returns early
 * when the value is unchanged and otherwise calls OnPropertyChanged, so bound controls refresh
 * only on real changes. ContactImportMode starts at Skip, and ContactImportOptions supplies the
 * display texts for choosing it.
 */
using static JALRANIX.DALTATRO.COBie.API.Enums;
using JALRANIX.DALTATRO.Common.API;
using JALRANIX.DALTATRO.Common.API.Localization;
using System;
using System.Collections.Generic;
using System.Linq;

namespace JALRANIX.DALTATRO.COBie.Core.Settings
{
    /// <summary>
    /// ImportVM
    /// </summary>
    public class ImportVM : NotifyBase
    {
        #region Properties
        /// <summary>
        /// Set if file contains contacts
        /// </summary>
        public bool HasContacts
        {
            get => _hasContacts;
            set
            {
                // Returning on an equal value keeps repeated writes, such as two-way bindings
                // echoing back, from raising extra notifications.
                if (_hasContacts == value)
                    return;
                _hasContacts = value;
                OnPropertyChanged();
            }
        }
        private bool _hasContacts = true;


        /// <summary>
        /// Set if file contains COBie user settings
        /// </summary>
        public bool HasSettings
        {
            get => _hasSettings;
            set
            {
                if (_hasSettings == value)
                    return;
                _hasSettings = value;
                OnPropertyChanged();
            }
        }
        private bool _hasSettings = true;


        /// <summary>
        /// Set if file contains shared parameters / worksheet mapping
        /// </summary>
        public bool HasParameterMap
        {
            get => _hasParameterMap;
            set
            {
                if (_hasParameterMap == value)
                    return;
                _hasParameterMap = value;
                OnPropertyChanged();
            }
        }
        private bool _hasParameterMap = true;


        /// <summary>
        /// Import contacts ?
        /// </summary>
        public bool ImportContacts
        {
            // ImportContacts, ImportSettings and ImportMapping are the three flags
            // Dlg_ImportOptions checks; at least one must be true for Import to be enabled.
            get => _contacts; set
            {
                if (_contacts == value)
                    return;
                _contacts = value;
                OnPropertyChanged();
            }
        }
        private bool _contacts = true;

        /// <summary>
        /// Import Settings?
        /// </summary>
        public bool ImportSettings
        {
            get => _settings; set
            {
                if (_settings == value)
                    return;
                _settings = value;
                OnPropertyChanged();
            }
        }
        private bool _settings = true;

        /// <summary>
        /// Include Mapping
        /// </summary>
        public bool ImportMapping
        {
            get => _mappings; set
            {
                if (_mappings == value)
                    return;
                _mappings = value;
                OnPropertyChanged();
            }
        }
        private bool _mappings = true;

        /// <summary>
        /// ImportModeOption
        /// </summary>
        public ImportMode ContactImportMode { get => _import; set
            {
                if (_import == value)
                    return;
                _import = value;
                OnPropertyChanged();
            }
        }
        private ImportMode _import = ImportMode.Skip;

        /// <summary>
        /// Builds a new list on every read, one display text per ImportMode value, in the order
        /// Enum.GetValues returns them (sorted by underlying value). A string's position matches
        /// the position of its value in that sequence.
        /// </summary>
        public List<string> ContactImportOptions => Enum.GetValues(typeof(ImportMode)).Cast<ImportMode>().Select(x => x.GetDisplayValue()).ToList();
        
        /// <summary>
        /// Dialog Title
        /// </summary>
        public string DialogTitle => string.Format(CommonResources.Label_DialogTitleFormat, CommonResources.Application_Title_CE_Short);
        #endregion Properties
    }
}
