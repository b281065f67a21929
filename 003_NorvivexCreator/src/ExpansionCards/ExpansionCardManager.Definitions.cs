/*
 * Holds static lookup data and one enum for the ExpansionCardManager partial class: a shared
 * spacing constant, a fixed set of IO card types, a table from device type to analog IO card type,
 * and a four-way choice of which card IO nodes to show. Nothing here runs on its own; the class's
 * other code reads these values.
 */
using System.Collections.Generic;
using Northwoods.Go;
using Norvivex.Creator.Config;
using Norvivex.Creator.General;
using Norvivex.Creator.Nodes;
using Norvivex.Creator.Nodes.Shared;
using IDE.Menus;

using Norvivex.Creator.Nodes.Devices;
using System.Windows.Forms;
using Norvivex.Creator.Properties;
using Norvivex.Creator.Nodes.Devices.Views;
using Norvivex.Creator.Net.Define;

namespace Norvivex.Creator.ExpansionCards
{
    public partial class ExpansionCardManager
    {
        /// <summary>
        /// Shared spacing value of 16. Because it is protected, subclasses of the manager read the
        /// same number.
        /// </summary>
        protected static readonly int CARD_SPACING = 16;
        /// <summary>
        /// A fixed set of fourteen card types that mixes input-only and output-only kinds with the
        /// two IN4OUT4 forms. Being static readonly only stops the array reference from being
        /// reassigned; its elements could still be written.
        /// </summary>
        private static readonly NetworkNode.IOCardType[] VariableAnalogChannels = new NetworkNode.IOCardType[]
        {
            NetworkNode.IOCardType.OUT4,
            NetworkNode.IOCardType.OUT4_ADAT,
            NetworkNode.IOCardType.OUT4_STD,
            NetworkNode.IOCardType.OUT8,
            NetworkNode.IOCardType.OUT8_ADAT,
            NetworkNode.IOCardType.STD4OUTS2,
            NetworkNode.IOCardType.IN4,
            NetworkNode.IOCardType.IN4_ADAT,
            NetworkNode.IOCardType.IN4_STD,
            NetworkNode.IOCardType.IN4OUT4,
            NetworkNode.IOCardType.IN4OUT4_NEW,
            NetworkNode.IOCardType.IN8,
            NetworkNode.IOCardType.IN8_ADAT,
            NetworkNode.IOCardType.STD4INS2
        };

        /// <summary>
        /// Maps each listed device type to one analog card type. Several device types share a
        /// result: INF128 and IN1280 both give ANALOG12_8, and IN440C and IN12AE both give
        /// ANALOG4_4. Device types that are not listed have no entry.
        /// </summary>
        private static readonly System.Collections.Generic.Dictionary<Net.Define.DeviceTypes, Nodes.NetworkNode.IOCardType> DeviceTypeAnalogInputs = new System.Collections.Generic.Dictionary<Net.Define.DeviceTypes, Nodes.NetworkNode.IOCardType>()
        {
            { Net.Define.DeviceTypes.INF128, Nodes.NetworkNode.IOCardType.ANALOG12_8 },
            { Net.Define.DeviceTypes.IN440C, Nodes.NetworkNode.IOCardType.ANALOG4_4 },
            { Net.Define.DeviceTypes.IN12AE, Nodes.NetworkNode.IOCardType.ANALOG4_4 },
            { Net.Define.DeviceTypes.IN1280, Nodes.NetworkNode.IOCardType.ANALOG12_8 },
            { Net.Define.DeviceTypes.ESP124, Nodes.NetworkNode.IOCardType.ANALOG12_4 },
            { Net.Define.DeviceTypes.ESP160, Nodes.NetworkNode.IOCardType.ANALOG16_0 },
            { Net.Define.DeviceTypes.ESP412, Nodes.NetworkNode.IOCardType.ANALOG4_12 },
            { Net.Define.DeviceTypes.ESP88F, Nodes.NetworkNode.IOCardType.ANALOG8_8 }
        };

        #region Enums

        /// <summary>
        /// Chooses which IO nodes of a card are visible: only inputs, only outputs, both, or none.
        /// </summary>
        public enum CardIONodeVisiblity
        {
            Inputs,
            Outputs,
            Both,
            None
        }


        #endregion
    }
}
