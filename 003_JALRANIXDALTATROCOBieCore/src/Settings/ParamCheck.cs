/*
 * One selectable entry holding a Name and an IsSelected flag. Dlg_ParamSelection enables OK while
 * any entry is selected; only IsSelected raises change notification.
 */
using JALRANIX.DALTATRO.Common.API;

namespace JALRANIX.DALTATRO.COBie.Core.Settings
{
    public class ParamCheck : NotifyBase
    {
        #region Fields
        private bool _isSelected = false;
        #endregion Fields


        #region Properties
        /// <summary>
        /// Lable property
        /// </summary>
        public string Name { get; set; }
        
        /// <summary>
        /// Flag indicating user selection
        /// </summary>
        public bool IsSelected
        {
            get => _isSelected; set
            {
                if (_isSelected == value)
                    return;
                _isSelected = value;
                OnPropertyChanged();
            }
        }
        #endregion Properties
    }
}
