using JALRANIX.DALTATRO.EquipmentData.Core.ViewModel.Execute;
using System;

namespace JALRANIX.DALTATRO.EquipmentData.Core.UI.Execute
{
    /// <summary>
    /// Logique d'interaction pour Wnd_Setup.xaml
    /// </summary>
    public partial class Wnd_Setup
    {
        public Wnd_Setup(FamilySetupVM vm)
        {
            // Check existence of input variables
            if (vm == null)
                throw new ArgumentNullException(nameof(vm));

            // The view model is required because the window binds to it and closes through its
            // event.
            InitializeComponent();
            DataContext = vm;

            // Assign dialog closing to event
            vm.CloseDialog += result => DialogResult = result;
        }
    }
}
