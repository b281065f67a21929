/*
 * Node for a two-channel USB input. Mute state comes from the mute1 and mute2 properties and is
 * shown on the right-side ports. Paint draws one meter LED per channel. The node's values go to
 * and from a net-list of the form {level1,mute1}:{level2,mute2}. Opening the node builds a WPF
 * window owned by the IDE form. A property change on one channel is synced to the other, with a
 * guard flag to stop the sync from feeding back on itself.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using Northwoods.Go;
using Norvivex.Creator.ExpansionCards;
using Norvivex.Creator.Nodes.Shared;
using Norvivex.Creator.Properties;
using Norvivex.Creator.Nodes.USB.ViewModels;
using Norvivex.Creator.Nodes.USB.Views;

namespace Norvivex.Creator.Nodes
{
    public class UsbRx : Input
    {
        private const string PropMute = "mute";
        public const string PropRightChannelLabelPrefix = "outName";

        /// <summary>
        /// Set while SyncValues runs. Changing the other channel's property raises
        /// OnPropertyValueChanged again, and this flag stops that nested call from syncing back.
        /// </summary>
        bool StillSynching = false;

        /// <summary>
        /// The node covers two consecutive pins starting at AdjustedPinIndex. For example, PinIndex
        /// 2 matches pins 5 and 6.
        /// </summary>
        public bool MatchesAdjustedIndex(int pinIndex)
        {
            return pinIndex == AdjustedPinIndex || pinIndex == AdjustedPinIndex + 1;
        }

        public int AdjustedPinIndex
        {
            get
            {
                /*
                 * PinIndex
                 *   
                 *   0 => AdjustedPinIndex => 1
                 *   1 => AdjustedPinIndex => 3
                 *   2 => AdjustedPinIndex => 5
                 *   3 => AdjustedPinIndex => 7
                 *   4 => AdjustedPinIndex => 9
                 *   5 => AdjustedPinIndex => 11
                 *   6 => AdjustedPinIndex => 13
                 *   7 => AdjustedPinIndex => 15
                */
                return (PinIndex*2) + 1;
            }
        }

        /// <summary>
        /// Reads mute1 and falls back to false when the property does not exist, so a node without
        /// mute properties is shown unmuted.
        /// </summary>
        public bool Mute1
        {
            get
            {
                CreatorProperty mute1Property;
                if (TryGetProperty(PropMute + 1, out mute1Property))
                {
                    return Convert.ToBoolean(mute1Property.Value);
                }

                return false;
            }
        }

        public bool Mute2
        {
            get
            {
                CreatorProperty mute2Property;
                if (TryGetProperty(PropMute + 2, out mute2Property))
                {
                    return Convert.ToBoolean(mute2Property.Value);
                }

                return false;
            }
        }

        public UsbRx()
            : base()
        {
            // Right-side channel labels are taken from properties named with the outName prefix.
            RightPropNamePrefix = PropRightChannelLabelPrefix;
        }

        /// <summary>
        /// Applies Mute1 and Mute2 to right ports 0 and 1. The owning network node then refreshes
        /// its own port shapes, if the node is attached to one.
        /// </summary>
        public override void UpdatePortShape()
        {
            ChangePortMute(PortAlign.RIGHT, 0, Mute1);
            ChangePortMute(PortAlign.RIGHT, 1, Mute2);

            if (NetworkNode != null)
            {
                NetworkNode.UpdatePortShape();
            }
        }

        /// <summary>
        /// Draws two LEDs below the port base bounds. Each is a 13px white circle with a 9px
        /// meter-colour circle inset by 2px. The rows are 16px apart.
        /// </summary>
        public override void Paint(Graphics g, GoView view)
        {
            base.Paint(g, view);

            var bounds = GetPortBaseBounds();
            float top = bounds.Top;
            float left = bounds.Left + 4;
            int ledSize = 13;
            int ledCircleSize = 9;

            var spacingArray = GetPortSpacingArray(PortAlign.RIGHT);
            if (spacingArray != null)
            {
                // Spacing entries up to the current LED are added to its row number, so gaps
                // between ports also push the LEDs down. For example, spacing {1,0} puts LED 0 at
                // top+16 and LED 1 at top+32.
                int extraSpace = 0;
                for (int i = 0; i < 2; i++)
                {
                    if (spacingArray.Length > i)
                    {
                        extraSpace += spacingArray[i];
                    }

                    Brush brush = new SolidBrush(Color.White);
                    SizeF ledSizeF = new SizeF(ledSize, ledSize);
                    PointF offset = new PointF(left, top + (16 * (i + extraSpace)));
                    g.FillEllipse(brush, new RectangleF(offset, ledSizeF));

                    // LEDs beyond the length of MeterLevelColors keep only their white ring.
                    if (MeterLevelColors.Length > i)
                    {
                        brush = new SolidBrush(MeterLevelColors[i]);
                        ledSizeF = new SizeF(ledCircleSize, ledCircleSize);
                        var ledOffset = new Point((int)(offset.X + 2), (int)(offset.Y + 2));
                        g.FillEllipse(brush, new RectangleF(ledOffset, ledSizeF));
                    }
                }
            }
            else
            {
                for (int i = 0; i < 2; i++)
                {
                    Brush brush = new SolidBrush(Color.White);
                    SizeF ledSizeF = new SizeF(ledSize, ledSize);
                    PointF offset = new PointF(left, top + (16 * i));
                    g.FillEllipse(brush, new RectangleF(offset, ledSizeF));

                    if (MeterLevelColors.Length > i)
                    {
                        brush = new SolidBrush(MeterLevelColors[i]);
                        ledSizeF = new SizeF(ledCircleSize, ledCircleSize);
                        var ledOffset = new Point((int)(offset.X + 2), (int)(offset.Y + 2));
                        g.FillEllipse(brush, new RectangleF(ledOffset, ledSizeF));
                    }
                }
            }
        }

        /// <summary>
        /// The setter stores into the base view model field. The getter returns null if that field
        /// holds a view model of another type.
        /// </summary>
        public UsbRxViewModel NodeViewModel // Expose node's view model as a UsbRxViewModel
        {
            set { nodeViewModel = value; }
            get { return nodeViewModel as UsbRxViewModel; }
        }

        /// <summary>
        /// Returns the existing window if one is open. Otherwise it builds the view model and
        /// window and hooks Closed. It makes the IDE form the window's owner, so the window stays
        /// above that form. It enables modeless keyboard interop so the WPF window receives
        /// keyboard input inside the WinForms host.
        /// </summary>
        protected override NodeWindow CreateNodeWindow()
        {
            if (NodeGui != null)
            {
                return NodeGui;
            }
            NodeViewModel = new UsbRxViewModel(this);
            UsbRxWindow usbRxWindow = new UsbRxWindow(NodeViewModel);
            usbRxWindow.Closed += nodeGui_Closed;

            System.Windows.Interop.WindowInteropHelper helper = new System.Windows.Interop.WindowInteropHelper(usbRxWindow);
            helper.Owner = Norvivex.Creator.General.IDEForm.Instance.Handle;
            System.Windows.Forms.Integration.ElementHost.EnableModelessKeyboardInterop(usbRxWindow);
            return usbRxWindow;
        }

        public override void Open()
        {
            base.Open();
            // Registers the window with the owning DSP's expansion card manager after base.Open
            // has run.
            OwnerDSP.expansionCardManager.RegisterCompositeForm(NodeGui);
        }

        public override string SerializeNetList()
        {
            // Slot numbers in the net-list are 1-based: SlotIndex 0 gives SLOT1.
            return "SLOT" + (SlotIndex + 1);
        }

        /// <summary>
        /// Writes each channel as {level,mute} and joins the two channels with a colon.
        /// </summary>
        public override string SerializeNetList(CreatorPropertyCollection properties)
        {
            string result = "{";
            result += SerializePropertyValueToNetList(FindProperty(properties, "level1")) + ",";
            result += SerializePropertyValueToNetList(FindProperty(properties, PropMute + 1)) + "}";

            result += ":";

            result += "{";
            result += SerializePropertyValueToNetList(FindProperty(properties, "level2")) + ",";
            result += SerializePropertyValueToNetList(FindProperty(properties, PropMute + 2)) + "}";

            if (result.EndsWith(","))
            {
                result = result.Remove(result.Length - 1, 1);
            }

            return result;
        }

        /// <summary>
        /// Both channels at level 0.0 and not muted, in the same layout SerializeNetList writes.
        /// </summary>
        public static string DefaultNetList()
        {
            return "{0.0,F}:{0.0,F}";
        }

        /// <summary>
        /// Each colon-separated part fills channel i+1. Any text before its brace is dropped, then
        /// the braces are removed. The first comma field becomes the level and the second becomes
        /// the mute. For example, {-3.0,T}:{0.0,F} sets level1 to -3.0 and mute1 to T. A part with
        /// no comma makes propValues[1] throw.
        /// </summary>
        public override void DeserializeNetList(CreatorPropertyCollection properties, string propValuesNetList)
        {
            //{0.0,F}:{0.0,F}

            string[] channelValueArray = propValuesNetList.Split(new char[] { ':' });

            for (int i = 0; i < channelValueArray.Length; i++)
            {
                int startOffset = channelValueArray[i].IndexOf("{");
                if (startOffset > 0)
                {
                    channelValueArray[i] = channelValueArray[i].Remove(0, startOffset);
                }

                channelValueArray[i] = channelValueArray[i].Replace("{", string.Empty);
                channelValueArray[i] = channelValueArray[i].Replace("}", string.Empty);

                var propValues = channelValueArray[i].Split(new char[] { ',' });

                var prop = FindProperty(properties, PROP_LEVEL + (i + 1));
                prop.SetValue(DeserializePropertyValueFromNetList(prop, propValues[0]));

                prop = FindProperty(properties, PropMute + (i + 1));
                prop.SetValue(DeserializePropertyValueFromNetList(prop, propValues[1]));
            }
        }

        protected override void InitializeSubNode()
        {
            base.InitializeSubNode();

            // Starts both meters white, so Paint draws a filled LED for each channel before any
            // meter data arrives.
            MeterLevelColors = new Color[] { Color.White, Color.White };
        }

        public override string CreateTitleText()
        {
            return "USB In";
        }

        /// <summary>
        /// The base handler always runs first. A change with no property is ignored, and the guard
        /// is cleared after every call, including the nested one.
        /// </summary>
        protected override void OnPropertyValueChanged(object sender, CreatorPropertyEventArgs args)
        {
            base.OnPropertyValueChanged(sender, args);
            if (args.Property == null)
            {
                return;
            }
            // Connect the values between the two channels
            if (!StillSynching)
            {
                StillSynching = true;
                SyncValues(args);
            }
            StillSynching = false;
        }
   }
}
