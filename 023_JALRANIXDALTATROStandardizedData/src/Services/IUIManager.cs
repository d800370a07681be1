/*
 * Shows and hides the manager window, optionally under a given owner handle, and reports whether
 * the window exists or is visible.
 */
using System;

namespace JALRANIX.DALTATRO.StandardizedData.Core.Services
{
    public interface IUIManager
    {
        bool IsUIOpen { get; }

        bool IsUIAvailable { get; }

        void ShowUI(nint? mainWindowHandle = null);

        void HideUI();
    }
}
