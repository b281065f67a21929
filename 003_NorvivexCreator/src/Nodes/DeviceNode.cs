using Norvivex.Creator.Config;
using Northwoods.Go;

namespace Norvivex.Creator.Nodes
{
    /// <summary>
    /// A device block of the project view that is defined by the device list of the
    /// configuration (a DeviceInfo): input and output boxes, fixed I/O of a frame and generic
    /// devices. Its type number is one of Type.
    /// </summary>
    public class DeviceNode : AbstractNode
    {
        /// <summary>
        /// The device types. Projects of before 3.5 numbered them differently; DeviceNodeInfo
        /// maps the old numbers to these.
        /// </summary>
        public enum Type
        {
            C_In992,
            C_In994,
            C_In908,
            C_In932,
            C_In934,
            C_In1808,
            C_In1804,
            C_In482,
            C_In486,
            C_In416,
            C_In412,
            C_In832,
            C_In834,
            C_OUT992,
            C_OUT994,
            C_OUT908,
            C_OUT932,
            C_OUT934,
            C_OUT1808,
            C_OUT1804,
            C_OUT488,
            C_OUT482,
            C_Out866,
            F_Logic,
            F_Analog,
            F_AES,
            F_Dante_In,
            F_Dante_Out,
            F_Internal_Analog_In,
            F_Internal_Analog_Out,
            F_Internal_Digital_In,
            C_Generic_Input,
            C_Generic_Output,
            C_EXT0808,
            C_EXT0404_INPUT,
            C_EXT0404_OUTPUT,
            F_AES3_Out,
            F_Aux_Out,
        }

        /// <summary>A device of the drawing has no form: its label is edited in place.</summary>
        public DeviceNode() : base()
        {
            AllowOpen = false;
        }

        /// <summary>Whether port is one of the device's AmpLink inputs (by its device definition).</summary>
        public static bool DeviceOwnsAmpLinkPort(DeviceNode node, IGoPort port)
        {
            DeviceInfo info = node != null ? node.NodeInfo as DeviceInfo : null;
            return info != null && info.IsAmpLinkPort(node, port);
        }
    }
}
