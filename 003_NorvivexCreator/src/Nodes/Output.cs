/*
 * Represents one output channel node of a DSP device in the graph. Its mute, polarity and link
 * state set the shape of its right port, and it paints a level circle. Level edits reset
 * calibration on DynamicEQ and SmartBass nodes linked into its left ports. Property values move to
 * and from a comma-separated netlist string in a fixed level, mute, polarity order, while the
 * routing string depends on the card type. With a Gonzo owner it adds load and alarm menus, reads
 * its channel limiter's meters and mirrors that limiter's hidden properties.
 */
using System.Windows.Forms;
using System.Collections.Generic;
using System.Linq;
using Northwoods.Go;
using static Norvivex.Creator.Net.GatewayManager;
using IDE.Menus;
using Norvivex.Creator.Properties;
using System.Drawing;
using System;
using Norvivex.Creator.Nodes.Shared;
using Norvivex.Creator.Nodes.IO.Views;
using Norvivex.Creator.Views;
using Norvivex.Creator.Util;
using Norvivex.Creator.General;
using IOCardType = Norvivex.Creator.Nodes.NetworkNode.IOCardType;

namespace Norvivex.Creator.Nodes
{
    public class Output : IONode, ISoIPAddressible, ISoIPObject, IOwnable
    {
        public const string PROP_LEVEL = "level";
        public const string PROP_MUTE = "mute";
        public const string PROP_POLARITY = "polarity";
        public const string PROP_LEVEL_METER = "levelMeter";
        public const string PROP_MODE = "outputConfig";
        public const string PROP_FAULT_STATE = "faultState";
        public const string PROP_IN_LABEL = "inName";

        /// <summary>
        /// Starts as an independent output metered in dBu, with its LED thresholds taken from
        /// dBuThresholds.
        /// </summary>
        public Output()
            : base()
        {
            Dependent = false;
            usesDbu = true;
            RedLedThreshold = dBuThresholds.Red;
            YellowLedThreshold = dBuThresholds.Yellow;
            GreenLedThreshold = dBuThresholds.Green;
            LeftPropNamePrefix = PROP_IN_LABEL; ;
        }

        /// <summary>
        /// Returns null when a composite form is shown instead. That is always the case for a Gonzo
        /// owner, and for an ESP with an expansion card manager only when ShowCompositeOutputForm
        /// reports true. Any other case, including having no owner, opens a per-node OutputForm.
        /// </summary>
        protected override Forms.AbstractForm CreateNodeForm()
        {
            if (OwnerDSP is Gonzo)
            {
                (OwnerDSP as Gonzo).ShowCompositeOutputForm();
                return null;
            }
            else if (OwnerDSP is ESP)
            {
                ESP esp = OwnerDSP as ESP;
                if (esp.expansionCardManager != null)
                {
                    if (esp.ShowCompositeOutputForm(this))
                        return null;
                }
                return new OutputForm(this);
            }
            else
                return new OutputForm(this);
        }
        
        /// <summary>
        /// True only when the owner is a Gonzo that reports this output through
        /// IsSecondaryBridgedOutput; IsSecondaryBridged gives the same answer.
        /// </summary>
        public bool IsSecondaryBridgedOutput
        {
            get
            {
                Gonzo gonzo = OwnerDSP as Gonzo;
                return gonzo != null ? gonzo.IsSecondaryBridgedOutput(this) : false;
            }
        }

        /// <summary>
        /// Only Redline or Inferno owners get a gold banner with black text; for any other owner
        /// this override changes nothing.
        /// </summary>
        public override void SetTitleBannerColor()
        {
            if (OwnerDSP.IsRedline() || OwnerDSP.IsInferno())
            {
                SetTitleBackgroundColor(Color.Gold);
                SetTitleTextColor(Color.Black);
            }
        }

        /// <summary>
        /// Dependent outputs get no parameter set items, and a missing main ESP suppresses them as
        /// well.
        /// </summary>
        protected override bool CanAddParamSetMenuItems(Gonzo gnz, NetworkNode mainESP)
        {
            return !Dependent && mainESP != null;
        }

        /// <summary>
        /// A secondary bridged output cannot be renamed, whatever the base allows.
        /// </summary>
        public override bool CanRename()
        {
            return (!(IsSecondaryBridgedOutput) && (base.CanRename()));
        }
        /// <summary>
        /// Measure Load needs a Gonzo that is not Summit D and an output that is not dependent;
        /// Alarm / Fault Panel also needs PowerShareX. The copy parameter item is added in every
        /// case, including when there is no Gonzo.
        /// </summary>
        protected override void AddBasicCopyCutMenuItems(bool fromGraphView, ContextMenu contextMenu, Gonzo gnz)
        {
            if (gnz != null && !gnz.IsSummitD && !Dependent)
            {
                MenuItemEx loadTest = new MenuItemEx("Measure Load",
                    new System.EventHandler(OnMenuLoadTest), Shortcut.None);
                contextMenu.MenuItems.Add(loadTest);
                AddSeparatorMenuItem(contextMenu);
                if (gnz.IsPowerShareX)
                {
                    MenuItemEx alarmFault = new MenuItemEx("Alarm / Fault Panel",
                        new System.EventHandler(OnMenuAlarmFault), Shortcut.None);
                    contextMenu.MenuItems.Add(alarmFault);
                    AddSeparatorMenuItem(contextMenu);
                }
            }
            contextMenu.MenuItems.Add(MakeMenuCopyParameter(fromGraphView));
        }
        /// <summary>
        /// OmitClipboardMenu drops both the cut/copy/duplicate items and the separator that follows
        /// them.
        /// </summary>
        protected override void AddClipboardMenuItems(bool fromGraphView, ContextMenu contextMenu)
        {
            if (!OmitClipboardMenu)
            {
                AddCutCopyDupMenuItems(fromGraphView, contextMenu);
                AddSeparatorMenuItem(contextMenu);
            }
        }
        /// <summary>
        /// Opens the owner's load monitor at this output's chain index, the same index
        /// ChannelLimiter makes zero-based by subtracting 1. Nothing happens without a view, a
        /// MenuItemEx sender or a Gonzo owner.
        /// </summary>
        protected override void OnMenuLoadTest(object sender, EventArgs args)
        {
            MenuItemEx item = sender as MenuItemEx;
            if (View == null || item == null)
                return;

            Gonzo gonzo = null;

            if (OwnerDSP != null)
            {
                gonzo = OwnerDSP as Gonzo;
            }

            if (gonzo != null)
            {
                gonzo.ShowLoadMonitorForm(gonzo.getOutputChainIndex(this));
            }
        }
        /// <summary>
        /// PowerShareX is checked again at click time, not only when the menu was built.
        /// </summary>
        protected void OnMenuAlarmFault(object sender, EventArgs args)
        {
            MenuItemEx item = sender as MenuItemEx;
            if (View == null || item == null)
                return;

            Gonzo gonzo = null;

            if (OwnerDSP != null)
            {
                gonzo = OwnerDSP as Gonzo;
            }
            if (gonzo != null && gonzo.IsPowerShareX)
            {
                gonzo.ShowPSXAlarmSetupDetailForm();
            }
        }

        /// <summary>
        /// A 4x4 card is identified by the raw slot index, so SlotIndex 2 gives "SLOT2"; every
        /// other card uses the base ID.
        /// </summary>
        public override string GetNetListID()
        {
            if (this.IoCardType == IOCardType.IN4OUT4 ||
                this.IoCardType == IOCardType.IN4OUT4_NEW)
            {
                return "SLOT" + SlotIndex;
            }
            else
                return base.GetNetListID();
        }

        /// <summary>
        /// A hidden output that has an audio stream lets the stream write the value for it.
        /// </summary>
        public override string SerializeNetList(CreatorProperty property, object val)
        {
            if (!this.Visible && AudioStream != null)
            {
                return AudioStream.SerializeNetList(property, val, this);
            }
            return base.SerializeNetList(property, val);
        }
        
        /// <summary>
        /// Writes level, mute and polarity in that order, each followed by a comma. The trailing
        /// comma is therefore always present and always removed, so "a,b,c," becomes "a,b,c".
        /// DeserializeNetList reads the fields back in this same order.
        /// </summary>
        public override string SerializeNetList(CreatorPropertyCollection properties)
        {
            string propValuesNetList = "";
            propValuesNetList += this.SerializePropertyValueToNetList(AbstractNode.FindProperty(properties, Output.PROP_LEVEL)) + ",";
            propValuesNetList += this.SerializePropertyValueToNetList(AbstractNode.FindProperty(properties, Output.PROP_MUTE)) + ",";
            propValuesNetList += this.SerializePropertyValueToNetList(AbstractNode.FindProperty(properties, Output.PROP_POLARITY)) + ",";

            if (propValuesNetList.EndsWith(","))
                propValuesNetList = propValuesNetList.Remove(propValuesNetList.Length - 1, 1);

            return propValuesNetList;
        }

        /// <summary>
        /// A null string leaves the properties untouched. Fields are read by position (level, mute,
        /// polarity), so the string needs at least three comma-separated fields; fewer make the
        /// array index throw IndexOutOfRangeException, and any extra fields are ignored.
        /// </summary>
        public override void DeserializeNetList(CreatorPropertyCollection properties, String propValuesNetList)
        {
            if (propValuesNetList == null)
                return;

            string[] parsedArgsList = propValuesNetList.Split(',');
            int j = 0;
            CreatorProperty p = null;
            
            p = AbstractNode.FindProperty(properties, Output.PROP_LEVEL);
            p.SetValue(this.DeserializePropertyValueFromNetList(p, parsedArgsList[j]));
            j++;

            p = AbstractNode.FindProperty(properties, Output.PROP_MUTE);
            p.SetValue(this.DeserializePropertyValueFromNetList(p, parsedArgsList[j]));
            j++;

            p = AbstractNode.FindProperty(properties, Output.PROP_POLARITY);
            p.SetValue(this.DeserializePropertyValueFromNetList(p, parsedArgsList[j]));
            j++;
        }

        /// <summary>
        /// A 4x4 card keeps the slot index and adds 5 to the pin, so slot 2 pin 0 gives
        /// "SLOT2&gt;5". Other cards add 1 to both, so slot 0 pin 3 gives "SLOT1&gt;4". The
        /// additions are numeric because the right side of += is evaluated before it is appended to
        /// the string.
        /// </summary>
        public override string SerializeNetList()
        {
            string result;
            if (IoCardType == IOCardType.IN4OUT4 || IoCardType == IOCardType.IN4OUT4_NEW)
            {
                result = "SLOT" + this.SlotIndex;	    //destination slot index
                result += ">";
                result += this.PinIndex + 5;			//destination pin index shifted by 5
            }
            else
            {
                result = "SLOT" + (this.SlotIndex + 1);	//destination slot index shifted by 1
                result += ">";
                result += this.PinIndex + 1;			//destination pin index shifted by 1
            }
            return result;
        }
        /// <summary>
        /// Left ports redraw the port shape whenever a link is added or removed, since Linked reads
        /// the first left port. Right ports start as not linked.
        /// </summary>
        public override NodePort CreatePort(Config.PortInfo info, int index)
        {
            NodePort port = base.CreatePort(info, index);

            if (port == null)
                return null;

            if (port.PortAlign == PortAlign.LEFT)
            {
                port.SourceLinkAdded += new NodePortEventHandler(OnLeftPortLinkChanged);
                port.SourceLinkRemoved += new NodePortEventHandler(OnLeftPortLinkChanged);
            }
            else if (port.PortAlign == PortAlign.RIGHT)
            {
                port.Linked = false;
            }

            return port;
        }


        /// <summary>
        /// Runs before a level change is applied. Contains matches any name holding "level", which
        /// includes PROP_LEVEL_METER. For each calibrated DynamicEQ, then each calibrated
        /// SmartBass, feeding a left port, the user chooses: OK clears that node's calibration,
        /// while Cancel sets NewValue back to OldValue. The base handler runs afterwards and sees
        /// the result.
        /// </summary>
        protected override void OnBeforePropertyValueChange(object sender, CreatorPropertyEventArgs args)
        {
            if (args.Property.Name.Contains(PROP_LEVEL))
            {
                List<DynamicEQ> dynamicEQs = new List<DynamicEQ>();
                foreach (NodePort port in LeftPorts)
                {
                    dynamicEQs.AddRange(port.Links.OfType<GraphLink>()
                        .Where(link => link.FromAbstractNode is DynamicEQ)
                        .Select(link => link.FromAbstractNode as DynamicEQ)
                        .ToList());
                }
                foreach (DynamicEQ dynamicEQ in dynamicEQs)
                {
                    CreatorProperty calibrationDone = dynamicEQ.GetProperty("calibrationDone");
                    if (calibrationDone != null && (bool)calibrationDone.GetValue())
                    {
                        if (MessageBox.Show("You are about to change the configuration of the output side of " + dynamicEQ.LabelString + ". \n\nChanging the configuration of the output side will delete current calibration data.\n\nDo you wish to continue?",
                            "WARNING", MessageBoxButtons.OKCancel, MessageBoxIcon.Exclamation) == DialogResult.OK)
                        {
                            dynamicEQ.SetCalibrationDone(false);
                        }
                        else
                        {
                            // Later calibrated nodes are still asked after a Cancel, and
                            // calibration cleared by an earlier OK stays cleared.
                            args.NewValue = args.OldValue;
                        }
                    }
                }

                List<SmartBass> smartBassNodes = new List<SmartBass>();
                foreach (NodePort port in LeftPorts)
                {
                    smartBassNodes.AddRange(port.Links.OfType<GraphLink>()
                        .Where(link => link.FromAbstractNode is SmartBass)
                        .Select(link => link.FromAbstractNode as SmartBass)
                        .ToList());
                }
                foreach (SmartBass smartBass in smartBassNodes)
                {
                    CreatorProperty calibrationDone = smartBass.GetProperty("calibrationDone");
                    if (calibrationDone != null && (bool)calibrationDone.GetValue())
                    {
                        if (MessageBox.Show("You are about to change the configuration of the output side of " + smartBass.LabelString + ". \n\nChanging the configuration of the output side will delete current calibration data.\n\nDo you wish to continue?",
                            "WARNING", MessageBoxButtons.OKCancel, MessageBoxIcon.Exclamation) == DialogResult.OK)
                        {
                            smartBass.SetCalibrationDone(false);
                        }
                        else
                        {
                            args.NewValue = args.OldValue;
                        }
                    }
                }
            }
            base.OnBeforePropertyValueChange(sender, args);
        }


        /// <summary>
        /// The base handler runs first. Mute names are matched with Contains but polarity only by
        /// exact name, and the port shape is redrawn only when the event asks for it.
        /// </summary>
        protected override void OnPropertyValueChanged(object sender, CreatorPropertyEventArgs args)
        {
            base.OnPropertyValueChanged(sender, args);

            if (args == null || args.Property == null) return;
            if (args.Property.Name.Contains(PROP_MUTE) || args.Property.Name == PROP_POLARITY)
            {
                if (args.RefreshPortShape)
                {
                    UpdatePortShape();
                }
            }
            else if (args.Property.Name.Contains(PROP_LEVEL))
            {
                // Linked DynamicEQ and SmartBass nodes lose their calibration here without a
                // further prompt; the user was already asked in OnBeforePropertyValueChange.
                if (args.OldValue != args.NewValue)
                {
                    List<DynamicEQ> dynamicEQs = new List<DynamicEQ>();
                    foreach (NodePort port in LeftPorts)
                    {
                        dynamicEQs.AddRange(port.Links.OfType<GraphLink>()
                            .Where(link => link.FromAbstractNode is DynamicEQ)
                            .Select(link => link.FromAbstractNode as DynamicEQ)
                            .ToList());
                    }
                    foreach (DynamicEQ dynamicEQ in dynamicEQs)
                    {
                        dynamicEQ.SetCalibrationDone(false);
                    }

                    List<SmartBass> smartBassNodes = new List<SmartBass>();
                    foreach (NodePort port in LeftPorts)
                    {
                        smartBassNodes.AddRange(port.Links.OfType<GraphLink>()
                            .Where(link => link.FromAbstractNode is SmartBass)
                            .Select(link => link.FromAbstractNode as SmartBass)
                            .ToList());
                    }
                    foreach (SmartBass smartBass in smartBassNodes)
                    {
                        smartBass.SetCalibrationDone(false);
                    }
                }
            }
            // Raised for every property change that passes the null check, after the local
            // handling, with new event args built from this node and the property.
            if (GonzoOutputPropertyChanged != null)
            {
                GonzoOutputPropertyChanged(this, new CreatorPropertyEventArgs(this, args.Property));
            }
        }

        public event CreatorPropertyEventHandler GonzoOutputPropertyChanged;


        /// <summary>
        /// Only left ports subscribe to this handler, and the check ignores any other sender.
        /// </summary>
        private void OnLeftPortLinkChanged(object sender, NodePortEventArgs args)
        {
            NodePort port = sender as NodePort;

            if (port == null || port.PortAlign != PortAlign.LEFT)
                return;

            UpdatePortShape();
        }

        /// <summary>
        /// Copies linked, mute and polarity state onto the first right port, then lets the owning
        /// network node redraw its own ports.
        /// </summary>
        public override void UpdatePortShape()
        {

            ChangePortLinked(PortAlign.RIGHT, 0, this.Linked);
            ChangePortMute(PortAlign.RIGHT, 0, this.Mute);
            ChangePortPolarity(PortAlign.RIGHT, 0, this.Polarity);
            if (this.NetworkNode != null)
            {
                this.NetworkNode.UpdatePortShape();
            }
        }

        /// <summary>
        /// Draws a level indicator near the right edge of the port area: a white 13 px circle with
        /// a 9 px circle of LevelColor centred in it, offset by (13 - 9) / 2 = 2 px. On a Gonzo the
        /// top is lowered by 9 px. The first left spacing entry moves it down by that many
        /// PORT_PITCH steps, so an entry of 2 gives top + 2 * PORT_PITCH. UsbTx nodes draw no
        /// indicator.
        /// </summary>
        public override void Paint(System.Drawing.Graphics g, GoView view)
        {
            base.Paint(g, view);

            if (this is UsbTx)
                return;

            RectangleF b = this.GetPortBaseBounds();
            float top = b.Top + (OwnerDSP is Gonzo ? 9f : 0.0f), left = b.Right - 17f;
            int diameter = 13, innerRadius = 9;
            Brush brush = new SolidBrush(System.Drawing.Color.White);
            SizeF size = new SizeF(diameter, diameter);
            int spacing = 0;
            int[] spacingArray = GetPortSpacingArray(PortAlign.LEFT);
            if (spacingArray != null && spacingArray.Length != 0)
                spacing += spacingArray[0];
            PointF point = new PointF(left, top + spacing * PORT_PITCH);
            g.FillEllipse(brush, new RectangleF(point, size));
            brush = new SolidBrush(LevelColor);
            size = new SizeF(innerRadius, innerRadius);
            point = new Point((int)(point.X + (diameter - innerRadius) / 2), (int)(point.Y + (diameter - innerRadius) / 2));
            g.FillEllipse(brush, new RectangleF(point, size));
        }

        /// <summary>
        /// False when the node has no mute property; otherwise the value goes through
        /// Convert.ToBoolean.
        /// </summary>
        public bool Mute
        {
            get
            {
                CreatorProperty p;

                if (TryGetProperty(PROP_MUTE, out p))
                {
                    return Convert.ToBoolean(p.GetValue());
                }
                return false;
            }
        }

        public bool Polarity
        {
            get
            {
                CreatorProperty p;

                if (TryGetProperty(PROP_POLARITY, out p))
                {
                    return Convert.ToBoolean(p.GetValue());
                }
                return false;
            }
        }

        /// <summary>
        /// Only the first left port counts, and a node with no left ports reports unlinked.
        /// </summary>
        public bool Linked
        {
            get
            {
                if (LeftPorts.Count == 0)
                    return false;
                return LeftPorts[0].LinksCount > 0;
            }
        }

        /// <summary>
        /// Depends on the current view's selection, not only on this node. The flag ends true only
        /// when at least one Output is selected and every selected Output is dependent, and then
        /// programming is refused. With one dependent and one independent output selected, or with
        /// none selected, the result is just AllowAddToParameterSet.
        /// </summary>
        public override bool CanProgram()
        {

            Output[] selectionList = General.IDEForm.Instance.CurrentView.Selection.OfType<Output>().ToArray();
            bool canprogram = selectionList.Length != 0 ? true : false;
            foreach (Output o in selectionList)
            {
                if (!o.Dependent)
                {
                    canprogram = false;
                }
            }
            return AllowAddToParameterSet && !canprogram;
        }
        
        /// <summary>
        /// Dependent outputs are removed only for drops onto ParameterSet, Timer or Group;
        /// non-Output objects and independent outputs keep their order. Any other target gets the
        /// same array back.
        /// </summary>
        public ICreatorObject[] FilterDependentOutputsFromDragDropObjects(ICreatorObject[] srcObjects, string typeName)
        {
            if (typeName == "ParameterSet" || typeName == "Timer" || typeName == "Group")
            {
                if (srcObjects.Any(x => x is Output))
                {
                    return srcObjects.Where(x => !(x is Output) || (x is Output && !((Output)x).Dependent)).ToArray();
                }
            }
            return srcObjects;
        }

        public bool IsSecondaryBridged()
        {
            Gonzo gonzo = OwnerDSP as Gonzo;
            return gonzo != null ? gonzo.IsSecondaryBridgedOutput(this) : false;
        }

        /// <summary>
        /// Secondary bridged outputs get no SoIP address, whatever the base reports.
        /// </summary>
        public override bool IsSoIPAddressable
        {
            get
            {
                return !IsSecondaryBridged() && base.IsSoIPAddressable;
            }
        }

        /// <summary>
        /// Once registered, the limiter's hidden mute, level and polarity changes are copied into
        /// this output by DriverProtectOutputChanged.
        /// </summary>
        public void RegisterForLimiterUpdates(DriverProtection node)
        {
            node.OutputPropertyChanged += new CreatorPropertyEventHandler(DriverProtectOutputChanged);
        }

        /// <summary>
        /// Maps hiddenMute, hiddenLevel and hiddenPolarity onto mute, level and polarity, and
        /// ignores other names. The unboxing casts need the value to be exactly a bool or a double,
        /// otherwise they throw InvalidCastException.
        /// </summary>
        private void DriverProtectOutputChanged(object sender, CreatorPropertyEventArgs args)
        {
            if(null == args)
            {
                return;
            }

            var propName = args.Property.Name;

            if (propName.Equals("hiddenMute"))
            {
                bool value = (bool)args.Property.GetValue();
                this.GetProperty(PROP_MUTE).SetValue(value);
            }
            else if (propName.Equals("hiddenLevel"))
            {
                double value = (double)args.Property.GetValue();
                this.GetProperty(PROP_LEVEL).SetValue(value);
            }
            else if (propName.Equals("hiddenPolarity"))
            {
                bool value = (bool)args.Property.GetValue();
                this.GetProperty(PROP_POLARITY).SetValue(value);
            }
        }

        #region ISoIPAddressible Members
        /// <summary>
        /// With no owner device, the static NetworkNode defaults compute the channel from the same
        /// card type, slot, port and pin.
        /// </summary>
        int ISoIPAddressible.SoIPChannelIndex
        {
            get
            {
                if (OwnerDSP != null)
                {
                    return OwnerDSP.ComputeOutputChannel(IoCardType, SlotIndex, PortIndex, PinIndex);
                }
                else
                {
                    return Nodes.NetworkNode.ComputeDefaultOutputChannel(IoCardType, SlotIndex, PortIndex, PinIndex);
                }
            }
        }

        int ISoIPAddressible.SoIPSlotIndex
        {
            get
            {
                if (OwnerDSP != null)
                {
                    return OwnerDSP.ComputeSlotIndex(true, IoCardType, SlotIndex, PortIndex, PinIndex);
                }
                return Nodes.NetworkNode.ComputeDefaultSlotIndex(true, IoCardType, SlotIndex, PortIndex, PinIndex);
            }
        }

        #endregion

        /// <summary>
        /// Whether the output follows another one of its Gonzo (a bridged or grouped sub-output)
        /// instead of being set on its own.
        /// </summary>
        public bool Dependent { get; set; }

        /// <summary>The limiter (driver protection) of this output's channel on its Gonzo amplifier, or null.</summary>
        private DriverProtection ChannelLimiter
        {
            get
            {
                Gonzo gonzo = OwnerDSP as Gonzo;
                if (gonzo == null)
                    return null;
                // The chain index is treated as counting from 1: index 1 picks
                // gonzoDriverProtect[0], while 0 or an index past the array gives null.
                int index = gonzo.getOutputChainIndex(this) - 1;
                return index >= 0 && index < gonzo.gonzoDriverProtect.Length ? gonzo.gonzoDriverProtect[index] : null;
            }
        }

        /// <summary>
        /// The output level the amplifier reported last with the channel's limiter meters (peak,
        /// RMS, total, output level); -100, below the meter, before any report.
        /// </summary>
        public float LevelValue
        {
            get
            {
                DriverProtection limiter = ChannelLimiter;
                // With no limiter, or a meter array of three or fewer entries, the result is -100.
                return limiter != null && limiter.MeterValues.Length > 3 ? limiter.MeterValues[3] : -100f;
            }
        }

        /// <summary>Whether the channel's limiter reported a total reduction other than 0 dB.</summary>
        public bool IsLimiting
        {
            get
            {
                DriverProtection limiter = ChannelLimiter;
                // The reduction is compared exactly with 0, so any nonzero reading counts as
                // limiting; fewer than three meter entries counts as not limiting.
                return limiter != null && limiter.MeterValues.Length > 2 && limiter.MeterValues[2] != 0f;
            }
        }

        /// <summary>Shows the alarm log of the amplifier that owns the output.</summary>
        public void ViewAlarms()
        {
            (OwnerDSP as Gonzo)?.ShowAlarmLogForm();
        }

        /// <summary>Clears the amplifier's alarms, on the device and in the indicators (as its Clear Alarms item).</summary>
        public void ClearAlarms()
        {
            (OwnerDSP as Gonzo)?.ClearAlarms(true, true);
        }

    }
}
