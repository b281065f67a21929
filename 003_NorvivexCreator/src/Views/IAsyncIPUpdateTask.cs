/*
 * Declares a task taking an IP address, a DHCP flag and two callbacks.
 */
namespace Norvivex.Creator.Views
{
    public interface IAsyncIPUpdateTask
    {
        void Do(string ipAddress, bool isDHCP, StatusUpdateDelegate updateCallback,
                StatusUpdateDelegate doneCallback);
    }
}
