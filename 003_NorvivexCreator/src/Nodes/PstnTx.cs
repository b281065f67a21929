/*
 * Models the PSTN transmit node, whose net list carries only level and mute. It keeps a settable
 * active flag that toggles a Peru background color and raises PSTNActiveChanged. Its node window
 * is built on demand and owned by the IDE form, and opening it first asks the owning device to
 * pump its PSTN active state. Single-property updates use the same SLOT path format as PstnRx.
 */
using System;
using System.Drawing;
using System.Windows;
using System.Windows.Interop;
using Norvivex.Creator.General;
using Norvivex.Creator.Nodes.Devices;
using Norvivex.Creator.Nodes.PSTN.ViewModels;
using Norvivex.Creator.Nodes.PSTN.Views;
using Norvivex.Creator.Nodes.Shared;
using Norvivex.Creator.Properties;

namespace Norvivex.Creator.Nodes
{
    public class PstnTx : Output
    {
        private BackgroundColorChangeManager _colorManager;
        public event EventHandler PSTNActiveChanged;
        /// <summary>
        /// Starts true, so the node counts as active until something sets it otherwise.
        /// </summary>
        private bool _pstnActive = true;
        public const string PropInLabel = "inName";
        /// <summary>
        /// Last position of each three-pin group: PinIndex 1 gives 5, next to the 3 and 4 that
        /// PstnRx matches.
        /// </summary>
        public int AdjustedPinIndex => PinIndex * 3 + 2;

        public new bool PSTNActive
        {
            get => _pstnActive;
            // Each set stores the flag, toggles the color manager (built on first use) and raises
            // PSTNActiveChanged, even when the value has not changed.
            set
            {
                _pstnActive = value;
                _colorManager ??= new(this, Color.Peru);
                _colorManager.Toggle(value);
                PSTNActiveChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        public PstnTx()
        {
            usesDbu = false;
            // Input labels come from properties whose names start with inName.
            LeftPropNamePrefix = PropInLabel;
        }

        public PstnTxViewModel NodeViewModel
        {
            get => nodeViewModel as PstnTxViewModel;
            set => nodeViewModel = value;
        }

        /// <summary>
        /// Same lazy build as PstnRx: the window is owned by the IDE form and keyboard input is
        /// enabled while it is shown modeless.
        /// </summary>
        protected override NodeWindow CreateNodeWindow()
        {
            if (NodeGui != null) return NodeGui;

            NodeViewModel = new PstnTxViewModel(this);

            var node = new PstnTxWindow(NodeViewModel);
            node.Closed += nodeGui_Closed;

            var helper = new WindowInteropHelper(node);
            helper.Owner = IDEForm.Instance.Handle;
            System.Windows.Forms.Integration.ElementHost.EnableModelessKeyboardInterop(node);

            return node;
        }

        public override Color LevelColor
        {
            get
            {
                if (!PSTNActive)
                    return Color.DarkGray;
                return base.LevelColor;
            }
        }

        public override void Open()
        {
            // An InfernoEsp owner is asked to pump its PSTN active state before the window opens;
            // other device types skip this step.
            var device = OwnerDSP as InfernoEsp;
            device?.PumpPSTNActive();
            base.Open();
            OwnerDSP.expansionCardManager.RegisterCompositeForm(NodeGui);
        }

        /// <summary>
        /// Writes level then mute, separated by a comma and without braces.
        /// </summary>
        public override string SerializeNetList(CreatorPropertyCollection properties)
        {
            return ""
                   + SerializePropertyValueToNetList(FindProperty(properties, PROP_LEVEL)) + ","
                   + SerializePropertyValueToNetList(FindProperty(properties, PROP_MUTE));
        }

        new public static string DefaultNetList()
        {
            return "{0.0,F}";
        }

        /// <summary>
        /// Strips the braces and splits on commas, so "{0.0,F}" gives level "0.0" and mute "F".
        /// Null text leaves both properties unchanged.
        /// </summary>
        public override void DeserializeNetList(CreatorPropertyCollection properties, string propValuesNetList)
        {
            if (propValuesNetList == null) return;

            propValuesNetList = propValuesNetList.Replace("{", string.Empty);
            propValuesNetList = propValuesNetList.Replace("}", string.Empty);
            var newProps = propValuesNetList.Split(',');

            var prop = FindProperty(properties, PROP_LEVEL);
            prop.SetValue(DeserializePropertyValueFromNetList(prop, newProps[0]));

            prop = FindProperty(properties, PROP_MUTE);
            prop.SetValue(DeserializePropertyValueFromNetList(prop, newProps[1]));
        }

        /// <summary>
        /// SlotIndex 0 gives SLOT1, the same prefix PstnRx builds.
        /// </summary>
        public override string SerializeNetList()
        {
            return "SLOT" + (SlotIndex + 1);
        }

        /// <summary>
        /// Builds the same SLOT&gt;index=value path format as PstnRx.
        /// </summary>
        public override string SerializeNetList(CreatorProperty property, object val)
        {
            if (property == null)
                return "";

            if (property.NetListIndex1 == null)
                return ""; // no index, then don't use this property, not a unique thing

            var netListString = SerializeNetList();

            if (property.NetListIndex1 != null)
                netListString += ">" + property.NetListIndex1;
            if (property.NetListIndex2 != null)
                netListString += ">" + property.NetListIndex2;
            if (property.NetListIndex3 != null)
                netListString += ">" + property.NetListIndex3;

            if (val != null)
                netListString += "=" + SerializePropertyValueToNetList(property, val);

            return netListString;
        }


        /// <summary>
        /// A single white meter color is used.
        /// </summary>
        protected override void InitializeSubNode()
        {
            base.InitializeSubNode();
            MeterLevelColors = new Color[1];
            MeterLevelColors[0] = Color.White;
        }

        public override string CreateTitleText()
        {
            return "PSTN Out";
        }
    }
}
