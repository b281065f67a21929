// Runtime stand-in for WPF's WindowsFormsIntegration (Mono has no WPF): the call the designer makes
// before it shows a WPF window from a WinForms window. WPF windows do not open on this machine, so
// there is no keyboard input to pass to them.
[assembly: System.Reflection.AssemblyVersion("4.0.0.0")]

namespace System.Windows.Forms.Integration
{
    public class ElementHost
    {
        /// <summary>A window that is never shown takes no keyboard input: nothing to join.</summary>
        public static void EnableModelessKeyboardInterop(System.Windows.Window window)
        {
        }
    }
}
