// Runtime stand-in for WPF's message box (Mono has no WPF), written from the designer's callers
// (the reboot question of the hardware manager's address update, the confirmations of the
// control panels): the question is asked in a Windows Forms message box, whose buttons, icons and
// results have the same numbers as WPF's.
namespace System.Windows
{
    public enum MessageBoxButton
    {
        OK = 0,
        OKCancel = 1,
        YesNoCancel = 3,
        YesNo = 4,
    }

    public enum MessageBoxImage
    {
        None = 0,
        Hand = 16,
        Stop = 16,
        Error = 16,
        Question = 32,
        Exclamation = 48,
        Warning = 48,
        Asterisk = 64,
        Information = 64,
    }

    public enum MessageBoxResult
    {
        None = 0,
        OK = 1,
        Cancel = 2,
        Yes = 6,
        No = 7,
    }

    public static class MessageBox
    {
        public static MessageBoxResult Show(string messageBoxText)
        {
            return Show(messageBoxText, string.Empty);
        }

        public static MessageBoxResult Show(string messageBoxText, string caption)
        {
            return Show(messageBoxText, caption, MessageBoxButton.OK);
        }

        public static MessageBoxResult Show(string messageBoxText, string caption, MessageBoxButton button)
        {
            return Show(messageBoxText, caption, button, MessageBoxImage.None);
        }

        public static MessageBoxResult Show(string messageBoxText, string caption, MessageBoxButton button, MessageBoxImage icon)
        {
            return (MessageBoxResult)System.Windows.Forms.MessageBox.Show(messageBoxText, caption,
                (System.Windows.Forms.MessageBoxButtons)button, (System.Windows.Forms.MessageBoxIcon)icon);
        }

        /// <summary>The default result is the button that has the focus first.</summary>
        public static MessageBoxResult Show(string messageBoxText, string caption, MessageBoxButton button, MessageBoxImage icon, MessageBoxResult defaultResult)
        {
            var defaultButton = System.Windows.Forms.MessageBoxDefaultButton.Button1;
            if ((button == MessageBoxButton.OKCancel || button == MessageBoxButton.YesNo) && (defaultResult == MessageBoxResult.Cancel || defaultResult == MessageBoxResult.No)
                || button == MessageBoxButton.YesNoCancel && defaultResult == MessageBoxResult.No)
                defaultButton = System.Windows.Forms.MessageBoxDefaultButton.Button2;
            else if (button == MessageBoxButton.YesNoCancel && defaultResult == MessageBoxResult.Cancel)
                defaultButton = System.Windows.Forms.MessageBoxDefaultButton.Button3;
            return (MessageBoxResult)System.Windows.Forms.MessageBox.Show(messageBoxText, caption,
                (System.Windows.Forms.MessageBoxButtons)button, (System.Windows.Forms.MessageBoxIcon)icon, defaultButton);
        }
    }
}
