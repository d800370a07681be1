/*
 * Backs a dialog that lists shared parameters and collects the user's picks; its two commands
 * close the dialog through SendDialogClose, reporting true for OK and false for Cancel.
 */
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using JALRANIX.DALTATRO.Common.API;
using JALRANIX.DALTATRO.Common.API.DataModel;
using JALRANIX.DALTATRO.Common.Core;

namespace JALRANIX.DALTATRO.EquipmentData.Core.ViewModel.Configure
{
    // ----- AddParameterVM -----
    public class AddParameterVM : DialogCloser
    {
        #region Properties

        /// <summary>
        /// Parameters available in the Shared Parameter File.
        /// </summary>
        public ObservableCollection<SharedParameterData> Parameters { get; }

        /// <summary>
        /// Selected parameters.
        /// </summary>
        public ObservableCollection<SharedParameterData> SelectedParameters { get; }

        /// <summary>
        /// Triggers ok.
        /// </summary>
        public ICommand CmdOk { get; }

        /// <summary>
        /// Triggers cancel.
        /// </summary>
        public ICommand CmdCancel { get; }

        #endregion

        // ----- Methods -----

        #region Constructor

        public AddParameterVM()
        {
            // Both collections are created once here and exposed without setters, so views bind to
            // these instances and fill or clear them rather than replacing them.
            Parameters = new ObservableCollection<SharedParameterData>();
            SelectedParameters = new ObservableCollection<SharedParameterData>();
            // OK can only execute while at least one parameter is selected, so the dialog cannot
            // be confirmed with an empty selection.
            CmdOk = new RelayCommand(parameter =>
                {
                    SendDialogClose(true);
                },
                parameter => SelectedParameters.Any());
            CmdCancel = new RelayCommand(parameter =>
            {
                SendDialogClose(false);
            });
        }

        #endregion
    }
}
