namespace Norvivex.Creator.Views
{
    /// <summary>
    /// The panels of the status bar set from texts that the main window makes: the online
    /// state, the device information and the zoom.
    /// </summary>
    public partial class StatusBarEx
    {
        public void SetConnectState(string text)
        {
            this.statusConnect.Text = text;
        }

        public void SetEspInformationState(string text)
        {
            this.statusESPInfo.Text = text;
        }

        public void SetZoomState(string text)
        {
            this.statusBarZoom.Text = text;
        }
    }
}
