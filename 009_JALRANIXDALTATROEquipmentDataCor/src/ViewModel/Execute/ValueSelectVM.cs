/*
 * Wraps a single classification system view model for value selection and notifies bound views
 * whenever a different instance is assigned to System.
 */
using JALRANIX.DALTATRO.Common.API;
using JALRANIX.DALTATRO.StandardizedData.Core.ViewModel;

namespace JALRANIX.DALTATRO.EquipmentData.Core.ViewModel.Execute
{
    // ----- ValueSelectVM -----
    public class ValueSelectVM : NotifyBase
    {
        #region Fields

        private ClassificationSystemVM _system;
        public ClassificationSystemVM System
        {
            get => _system;
            set
            {
                // The (object) cast makes this a reference check, so reassigning the same instance
                // raises no notification.
                if ((object)_system == value) return;
                _system = value;
                OnPropertyChanged(nameof(System));
            }
        }
        #endregion

        #region Constructor
        public ValueSelectVM()
        {
        }
        #endregion
    }
}
