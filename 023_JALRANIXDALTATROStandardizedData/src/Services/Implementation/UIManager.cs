/*
 * Keeps at most one manager window alive and builds it on the first ShowUI from the manager
 * service's view model. The window's owner is the handle passed in, or the current process's main
 * window handle when none is given. Closing the window clears the field, so the next ShowUI builds
 * a new one. HideUI only hides the window, leaving IsUIAvailable true and IsUIOpen false.
 */
using JALRANIX.DALTATRO.StandardizedData.Core.ViewModel;
using JALRANIX.DALTATRO.StandardizedData.Core.Services;
using System;
using System.Diagnostics;
using System.Windows;
using System.Windows.Interop;
using JALRANIX.DALTATRO.StandardizedData.Core.UI;

namespace JALRANIX.DALTATRO.StandardizedData.Core.Services.Implementation
{
    public class UIManager : IUIManager
    {
        private Wnd_Manager? _currentWindow;

        private readonly IManagerService _managerService;

        public UIManager(IManagerService managerService)
        {
            _managerService = managerService ?? throw new ArgumentNullException(nameof(managerService));
        }

        public bool IsUIOpen => _currentWindow != null && _currentWindow.Visibility == Visibility.Visible;

        public bool IsUIAvailable => _currentWindow != null;

        public void ShowUI(IntPtr? mainWindowHandle = null)
        {
            if (_currentWindow == null)
            {
                // With ManagerService, GetManager returns its cached view model, so a window
                // rebuilt after a close shows the same databases and state.
                _currentWindow = new Wnd_Manager(_managerService.GetManager());
                var helper = new WindowInteropHelper(_currentWindow);
                helper.Owner = mainWindowHandle ?? Process.GetCurrentProcess().MainWindowHandle;
                _currentWindow.Closed += (sender, e) => _currentWindow = null;
            }

            if (_currentWindow == null)
                throw new InvalidOperationException("Current window was null after construction");

            _currentWindow.Show();
        }

        public void HideUI()
        {
            _currentWindow?.Hide();
        }
    }
}
