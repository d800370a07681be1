/*
 * Represents one exportable parameter with fixed identity values and a check flag. Any real change
 * of IsChecked also sets IsDirty, which stays set until a caller clears it.
 */
using JALRANIX.DALTATRO.Common.API;

namespace JALRANIX.DALTATRO.COBie.API.DataModel
{
    /// <summary>
    /// A parameter that can be exported as an attribute.
    /// </summary>
    public class ParameterData : NotifyBase
    {
        private bool _checked;

        public string ParamName { get; }
        /// <summary>
        /// Gives the same Name member that CategoryParameterData exposes.
        /// </summary>
        public string Name => ParamName;
        public bool IsInstance { get; }
        public string SpecTypeId { get; }
        public long BipId { get; }
        public bool IsDirty { get; set; }

        public bool IsChecked
        {
            get => _checked;
            set
            {
                if (_checked == value)
                    return;
                _checked = value;
                IsDirty = true;
                OnPropertyChanged();
            }
        }

        public ParameterData(string name, bool isInstance, string specTypeId, long bipId)
        {
            ParamName = name;
            IsInstance = isInstance;
            SpecTypeId = specTypeId;
            BipId = bipId;
        }
    }
}
