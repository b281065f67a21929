/*
 * Models a VoIP output slot node whose level and mute properties are keyed to netlist indices
 * derived from its pin index. Setting PinIndex recomputes those indices with the same formula that
 * AdjustedPinIndex exposes. The node's netlist text is its slot name, and its property values
 * travel as a "level,mute" pair. A WPF editor window is created lazily and parented to the
 * WinForms IDE form.
 */
using System;
using System.Drawing;
using Norvivex.Creator.Nodes.Shared;
using Norvivex.Creator.Nodes.VOIP.ViewModels;
using Norvivex.Creator.Nodes.VOIP.Views;
using Norvivex.Creator.Properties;
using Northwoods.Go;

namespace Norvivex.Creator.Nodes
{
    public class VoipTx : Output
    {
        public const string PropLevel = "level";
        private const string PropMute = "mute";
        public const string PropInLabel = "inName";

        public override int PinIndex
        {
            get { return base.PinIndex;}
            set
            {
                base.PinIndex = value;
                // Level and mute both get the index PinIndex*3+3; for example, pin 2 gives "9".
                UpdateMuteLevelPropertyNetlistIndices(PinIndex * 3 + 3);
            }
        }

        /// <summary>
        /// Replaces the index function for port array generator.
        /// </summary>
        public int AdjustedPinIndex
        {
            // Same formula as the setter, so pin 0 maps to 3 and pin 1 to 6.
            get { return base.PinIndex * 3 + 3; }
        }

        public VoipTxViewModel NodeViewModel
        {
            get { return nodeViewModel as VoipTxViewModel; }
            set { nodeViewModel = value; }
        }

        public VoipTx()  
        {
            LeftPropNamePrefix = PropInLabel;  
        }

        /// <summary>
        /// Handles updating the mute/level property indices based on the new pin index value.
        /// </summary>
        private void UpdateMuteLevelPropertyNetlistIndices(int newIndex)
        {
            CreatorProperty prop;
            // Missing properties are skipped, so this can run before the properties exist.
            if (TryGetProperty(PropLevel, out prop))
                prop.NetListIndex1 = newIndex.ToString();
            if (TryGetProperty(PropMute, out prop))
                prop.NetListIndex1 = newIndex.ToString();
        }

        /// <inheritdoc />
        public override void UpdatePortShape()
        {
            // Port 0 on the right side is redrawn for both the linked and mute states, and then
            // the owning network node is refreshed when there is one.
            ChangePortLinked(PortAlign.RIGHT, 0, Linked);
            ChangePortMute(PortAlign.RIGHT, 0, Mute);
            if (NetworkNode != null)
                NetworkNode.UpdatePortShape();
        }

		/// <inheritdoc />
        protected override NodeWindow CreateNodeWindow()
        {
            // An already open window is reused, so each node has only one editor.
            if (NodeGui != null)
                return NodeGui;
            NodeViewModel = new VoipTxViewModel(this);
            VoipTxWindow guiView = new VoipTxWindow(NodeViewModel)
            {
                Title = TitleString
            };
            guiView.Closed += nodeGui_Closed;
            // Making the IDE form the owner keeps the WPF window tied to the WinForms main window.
            System.Windows.Interop.WindowInteropHelper wih = new System.Windows.Interop.WindowInteropHelper(guiView);
            wih.Owner = General.IDEForm.Instance.Handle;
            // Lets keyboard input reach the modeless WPF window hosted from a WinForms
            // application.
            System.Windows.Forms.Integration.ElementHost.EnableModelessKeyboardInterop(guiView);
            return guiView;
        }

        /// <inheritdoc />
        public override void Open()
        {
            base.Open();
            // NodeGui is registered only after base.Open has run.
            OwnerDSP.expansionCardManager.RegisterCompositeForm(NodeGui);
        }
        
        #region Sub-Networks
        #region Serialization Methods
        
        /// <inheritdoc />
        public override string SerializeNetList()
        {
            // Slot numbers are 1-based in the netlist: SlotIndex 0 gives "SLOT1".
            return "SLOT" + (SlotIndex + 1);
        }

        /// <inheritdoc />
        public override string SerializeNetList(CreatorPropertyCollection properties)
        {
            // Produces level then mute, comma-separated, in the same order DeserializeNetList
            // reads them.
            return String.Empty
                + SerializePropertyValueToNetList(FindProperty(properties, PropLevel)) + ","
                + SerializePropertyValueToNetList(FindProperty(properties, PropMute));
        }

        public static string DefaultNetList()
        {
            // Default pair with level 0.0 and mute F, in braces.
            return "{0.0,F}";
        }
        #endregion Serialization Methods

        #region Deserialization Methods

        /// <inheritdoc />
        public override void DeserializeNetList(CreatorPropertyCollection properties, string propValuesNetList)
        {
            if (propValuesNetList == null) return;

            // Braces are stripped before splitting, so "{0.0,F}" becomes the parts "0.0" and "F".
            propValuesNetList = propValuesNetList.Replace("{", String.Empty);
            propValuesNetList = propValuesNetList.Replace("}", String.Empty);
            var netListParts = propValuesNetList.Split (',');

            //Level
            CreatorProperty prop = FindProperty(properties, PropLevel);
            // Part 0 is the level and part 1 the mute, so the text needs at least two
            // comma-separated parts.
            prop.SetValue(DeserializePropertyValueFromNetList(prop, netListParts[0]));

            //Mute
            prop = FindProperty(properties, PropMute);
            prop.SetValue(DeserializePropertyValueFromNetList(prop, netListParts[1]));
        }

        #endregion Deserialization Methods
        #endregion Sub-Networks
        
        #region Properties

        /// <inheritdoc />
        protected override void InitializeSubNode()
        { 
            base.InitializeSubNode();
            // Set after the base initialization so this single white meter color replaces whatever
            // the base assigned.
            MeterLevelColors = new []{Color.White};
        }

        public override string CreateTitleText()
        {
            return "VoIP Out";
        }
        #endregion
    }
}
