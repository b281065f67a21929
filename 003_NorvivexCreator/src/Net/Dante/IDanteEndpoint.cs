using Norvivex.Creator.ExpansionCards;
using System.Windows;
using Norvivex.Creator.Properties;
using Norvivex.LegoLib.Util;

namespace Norvivex.Creator.Net.Dante
{
    /// <summary>
    /// Implementations are driven by two separate timers: OnGpioTimerTick and OnQueryTimerTick are
    /// each called on their own tick.
    /// </summary>
    public interface IDanteEndpoint
    {
        /// <summary>
        /// Creates the association between the device and the DanteAEC device
        /// </summary>
        /// <param name="device">The dante device.</param>
        void CreateAssociation(ExpansionCard device);

        /// <summary>
        /// Deserializes the signal query.
        /// </summary>
        /// <param name="netlist">The netlist.</param>
        void DeserializeSignalQuery(string netlist);

        /// <summary>
        /// Queries the endpoints signal level.
        /// </summary>
        EndpointSignalInfo QueryEndpointsSignalLevel();

        // Timer driven functions
        /// <summary>
        /// Called when [GPIO timer tick].
        /// </summary>
        void OnGpioTimerTick();

        /// <summary>
        /// Called when [query timer tick].
        /// </summary>
        void OnQueryTimerTick();
    }
}
