// Runtime stand-in for WPF's PresentationFramework (Mono has no WPF): the helper the designer makes
// to give its WPF dialogs the main window as owner. Nothing here draws: WPF windows do not run on
// this machine.

namespace System.Windows.Interop
{
    public sealed class WindowInteropHelper
    {
        public WindowInteropHelper(Window window)
        {
        }

        /// <summary>The handle of the window that owns this one.</summary>
        public IntPtr Owner { get; set; }
    }
}
