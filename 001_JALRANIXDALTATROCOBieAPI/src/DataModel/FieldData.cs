/*
 * Describes one COBie field the model can fill, fixed by sheet, column and root parameter. Its
 * three-way fill setting is exposed both as an enum and as three boolean radio flags. Changing
 * FieldSetting raises notifications for all three flags, so a bound radio group stays in step.
 */
using JALRANIX.DALTATRO.Common.API;
using static JALRANIX.DALTATRO.COBie.API.Enums;

namespace JALRANIX.DALTATRO.COBie.API.DataModel
{
    /// <summary>
    /// A COBie field that can be filled in the model, and whether to fill it where blank, always,
    /// or not at all.
    /// </summary>
    public class FieldData : NotifyBase
    {
        /// <summary>
        /// Starts at the enum's default value, since the constructor does not set it.
        /// </summary>
        private FieldSettings _setting;

        public string RootParameterName { get; }
        public CobieSheets SheetType { get; }
        public ColumnTypes FieldType { get; }
        public string SheetName => SheetType.GetDisplayValue();
        public string FieldName => FieldType.GetDisplayValue();
        /// <summary>
        /// Defaults to true and raises no change notification.
        /// </summary>
        public bool IsEnabled { get; set; } = true;

        public FieldSettings FieldSetting
        {
            get => _setting;
            set
            {
                if (_setting == value)
                    return;
                _setting = value;
                OnPropertyChanged();
                OnPropertyChanged(nameof(SetBlank));
                OnPropertyChanged(nameof(SetAll));
                OnPropertyChanged(nameof(SetNone));
            }
        }

        // Radio flags: only checking one changes the setting.
        public bool SetBlank
        {
            get => _setting == FieldSettings.Blank;
            // Example: with the setting at All, writing false to SetBlank leaves it at All.
            // Writing true switches it to Blank, and SetAll then reads false.
            set { if (value) FieldSetting = FieldSettings.Blank; }
        }

        public bool SetAll
        {
            get => _setting == FieldSettings.All;
            set { if (value) FieldSetting = FieldSettings.All; }
        }

        public bool SetNone
        {
            get => _setting == FieldSettings.None;
            set { if (value) FieldSetting = FieldSettings.None; }
        }

        public FieldData(CobieSheets sheetType, ColumnTypes fieldType, string rootParameterName)
        {
            SheetType = sheetType;
            FieldType = fieldType;
            RootParameterName = rootParameterName;
        }
    }
}
