using JALRANIX.DALTATRO.EquipmentData.Core.ViewModel.Configure;
using System;

namespace JALRANIX.DALTATRO.EquipmentData.Core.UI.Configure
{
    /// <summary>
    /// The window start.
    /// </summary>
    public partial class Wnd_Configure
    {
        /// <summary>
        ///  Initializes a new instance of the <see cref="Wnd_Configure"/> class.
        /// </summary>
        /// <param name="vm">ViewModel for the dialog.</param>
        /// <exception cref="ArgumentNullException">Configuration view model is null.</exception>
        public Wnd_Configure(ConfigureVM vm)
        {
            // Check existence of input variables
            if (vm == null)
                throw new ArgumentNullException(nameof(vm));

            // The null check stands before initialization so no window is built without a view
            // model.
            InitializeComponent();
            DataContext = vm;

            // Assign dialog closing to event
            vm.CloseDialog += result => DialogResult = result;
        }
    }
}
