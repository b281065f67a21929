/*
 * A serial output block gives each channel a label, on/off strings, a protocol, an IP address and
 * a port. It extends the inherited snapshot list with the network settings and writes a channel's
 * Property elements only when one of its non-protocol values is set. Before going online or
 * saving, it checks each non-serial channel's IP and port, and the first bad value triggers either
 * a prompt on the form or an error box. Netlist output is a quoted, escaped string, followed for
 * TCP/UDP channels by protocol, IP and port. Linking wires this block's on/off strings into a
 * serial input's or a control's trigger properties and mirrors the source port's indicator.
 */
using Norvivex.Creator.Forms;
using Norvivex.Creator.General;
using Norvivex.Creator.Nodes.Logic;
using Norvivex.Creator.Nodes.Shared;
using Norvivex.Creator.PanelObjects.ParameterSets.Views;
using Norvivex.Creator.Properties;
using Norvivex.LegoLib.Util;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Xml;

namespace Norvivex.Creator.Nodes
{
    public class Serialout : SerialNode
    {
        public const string PropItemLabel = "label";
        public const string PropProtocol = "protocol";
        public const string PropIp = "ip";
        public const string PropPort = "port";

        public const string PropOutputOn = "output";
        public const string PropOutputOff = "outputOff";
        // The names the older Redline serial output form uses; it has CONTROL_COUNT rows.
        public const string PROP_OUTPUT = PropOutputOn;
        public const string PROP_ITEM_LABEL = PropItemLabel;
        public const int CONTROL_COUNT = 32;

        /// <summary>
        /// Serial has the value 0. ResetProperties and the settings load without protocol data use
        /// this value as the default, and GoOnlinePreCheck skips channels set to it.
        /// </summary>
        public enum ProtocolType
        {
            Serial,
            TCP,
            UDP
        }

        /// <summary>
        /// Per channel, the six property names in a fixed order, built next to snapshotPropNames;
        /// SerializeSettings uses the grouping to write or skip whole channels.
        /// </summary>
        private List<List<string>> serialOutPropNames;

        protected override string ControlCountBasisProperty
        {
            get
            {
                // ControlCount therefore counts the "output" plus digits properties, one per
                // channel.
                return PropOutputOn;
            }
        }

        public Serialout()
        {
            this.AllowAddToTimer = false;
        }

        /// <summary>
        /// Called when project file is saving.
        /// </summary>
        public bool CanProjectFileSaving()
        {
            return GoOnlinePreCheck();
        }

        protected override void InitializeSubNode()
        {
            base.InitializeSubNode();

            // On a DSP for which IsESP00 is true, the per-channel protocol, ip and port properties
            // are hidden from both the grid and the tree. The anchored patterns keep other names
            // that merely contain these words visible.
            if (OwnerDSP != null && OwnerDSP.IsESP00())
            {
                foreach (NodeProperty prop in GetProperties())
                {
                    if (Regex.IsMatch(prop.Name, @"^protocol[0-9]+$") ||
                        Regex.IsMatch(prop.Name, @"^ip[0-9]+$") ||
                        Regex.IsMatch(prop.Name, @"^port[0-9]+$"))
                    {
                        prop.Browsable = prop.BrowsableTree = false;
                    }
                }
            }
        }

        public override void OnOnlineStateChange(bool online)
        {
            base.OnOnlineStateChange(online);

            // While online, the protocol, ip, port and on/off strings of every channel become
            // read-only; labels stay editable.
            for (var i = 1; i <= this.ControlCount; i++)
            {
                CreatorProperty prop;

                if (TryGetProperty(PropProtocol + i, out prop))
                {
                    prop.ReadOnly = online;
                }

                if (TryGetProperty(PropIp + i, out prop))
                {
                    prop.ReadOnly = online;
                }

                if (TryGetProperty(PropPort + i, out prop))
                {
                    prop.ReadOnly = online;
                }

                if (TryGetProperty(PropOutputOn + i, out prop))
                {
                    prop.ReadOnly = online;
                }

                if (TryGetProperty(PropOutputOff + i, out prop))
                {
                    prop.ReadOnly = online;
                }
            }
        }

        /// <summary>
        /// Called when DSP go online
        /// </summary>
        public bool GoOnlinePreCheck()
        {
            // Precheck only network type
            bool check = true;

            // Only properties named "protocol" plus digits start a check. Channels set to Serial
            // are skipped, as is index 0.
            foreach (NodeProperty prop in GetProperties())
            {
                if (Regex.IsMatch(prop.Name, @"^protocol[0-9]+$"))
                {
                    // Unboxes the value directly, so the property must hold a ProtocolType.
                    ProtocolType type = (ProtocolType)prop.GetValue();
                    int index;
                    if (type != ProtocolType.Serial && int.TryParse(prop.Name.Replace(PropProtocol, ""), out index) && index > 0)
                    {
                        // A null form means no node form exists, and the error dialog path is used
                        // instead of a re-entry prompt.
                        RedlineSerialOutForm form = (RedlineSerialOutForm)this.NodeForm;
                        // Check ip address
                        IPAddress ip;
                        string address = this[PropIp + index].ToString();
                        // The address must be non-empty and pass both the utility format check and
                        // IPAddress.TryParse.
                        if (string.IsNullOrEmpty(address) || !Utility.IsValidIpAddressFormat(address) || !IPAddress.TryParse(address, out ip))
                        {
                            if (form != null)
                            {
                                form.PromptForReEntering(PropIp + index);
                            }
                            else
                            {
                                this.ShowInvalidSettingDialog(PropIp, index);
                            }
                            check = false;
                            // Stops at the first bad value, so each call reports one problem at
                            // most.
                            break;
                        }
                        // Check port
                        string port = this[PropPort + index].ToString();
                        if (string.IsNullOrEmpty(port))
                        {
                            if (form != null)
                            {
                                form.PromptForReEntering(PropPort + index);
                            }
                            else
                            {
                                this.ShowInvalidSettingDialog(PropPort, index);
                            }
                            check = false;
                            break;
                        }
                        else
                        {
                            int numPort;
                            if (int.TryParse(port, out numPort))
                            {
                                // Ports 1 to 65535 pass: "8080" is accepted, while "0" and "70000"
                                // are rejected, as is a non-numeric value in the branch below.
                                if (numPort < 1 || 65535 < numPort)
                                {
                                    if (form != null)
                                    {
                                        form.PromptForReEntering(PropPort + index);
                                    }
                                    else
                                    {
                                        this.ShowInvalidSettingDialog(PropPort, index);
                                    }
                                    check = false;
                                    break;
                                }
                            }
                            else
                            {
                                if (form != null)
                                {
                                    form.PromptForReEntering(PropPort + index);
                                }
                                else
                                {
                                    this.ShowInvalidSettingDialog(PropPort, index);
                                }
                                check = false;
                                break;
                            }
                        }
                    }
                }
            }

            return check;
        }

        /// <summary>
        /// Space between the LED and the lower-right corner of the body.
        /// </summary>
        private static readonly SizeF LedMargin = new SizeF(8, 6);

        protected override PointF GetLedLocation()
        {
            // Lower right
            return new PointF(
                this.Body.Right - SerialNode.LedSize.Width - LedMargin.Width,
                this.Body.Bottom - SerialNode.LedSize.Height - LedMargin.Height);
        }

        protected override AbstractForm CreateNodeForm()
        {
            return new RedlineSerialOutForm(this);
        }

        protected override string GetPropOnName()
        {
            return PropOutputOn;
        }

        protected override string GetPropOffName()
        {
            return PropOutputOff;
        }

        public override string GetNetListNodeName()
        {
            return "SERIALOUT";
        }

        public override string GetNetListParamNodeName()
        {
            return "SERIALOUT";
        }

        public override string SerializeNetList(CreatorProperty property, object val)
        {
            // Only on/off string properties produce output, as "SERIALOUT=" followed by the value
            // from SerializePropertyValueToNetList; other properties give "".
            if (null == property)
            {
                return "";
            }

            string command = "";
            if (Regex.IsMatch(property.Name, @"^output[0-9]+$") ||
                Regex.IsMatch(property.Name, @"^outputOff[0-9]+$"))
            {
                command = this.GetNetListNodeName();
                command = command + "=" + SerializePropertyValueToNetList(property, val);
            }
            return command;
        }

        /// <summary>
        /// net list‚ðÌ®‚·‚é.
        /// ‚½‚¾‚µ, ƒpƒ‰ƒ[ƒ^ƒZƒbƒg‚É‚©‚©‚í‚éÀ‘•‚È‚Ì‚Åpublicmethod‚ðŽg—p
        /// @param property  net list ‚ðÌ®‚·‚é Creator Property ‚Ì“á‘Ì
        /// @param val       ÝÏ’l
        /// @return net list ‚Ì•¶Žš—ñ
        /// </summary>
        public string SerializeNetListForTimer(CreatorProperty property, object val)
        {
            // Same property filter as SerializeNetList but returns only the value part, without
            // the "SERIALOUT=" prefix.
            if (null == property)
            {
                return "";
            }

            string command = "";
            if (Regex.IsMatch(property.Name, @"^output[0-9]+$") ||
                Regex.IsMatch(property.Name, @"^outputOff[0-9]+$"))
            {
                command += SerializePropertyValueToNetList(property, val);
            }
            return command;
        }

        public override string SerializePropertyValueToNetList(CreatorProperty property, object val)
        {
            if (null == property)
            {
                return "";
            }

            string command = "";
            if (Regex.IsMatch(property.Name, @"^output[0-9]+$") ||
                Regex.IsMatch(property.Name, @"^outputOff[0-9]+$"))
            {
                int index;
                // "output3" parses as 3 on the first try. For "outputOff3", the first replace
                // leaves "Off3" and fails, and the second leaves "3".
                if (int.TryParse(property.Name.Replace(PropOutputOn, ""), out index) ||
                    int.TryParse(property.Name.Replace(PropOutputOff, ""), out index))
                {
                    if (index > 0)
                    {
                        command = "\"" + StringUtil.EscapeDoubleQuote(StringUtil.AsciiToNetlist(val.ToString()), true) + "\"";
                        ProtocolType type = (ProtocolType)this[PropProtocol + index];
                        if (type == ProtocolType.TCP || type == ProtocolType.UDP)
                        {
                            command = command + ",\"" + this[PropProtocol + index].ToString() + "\"";
                            command = command + ",\"" + this[PropIp + index].ToString() + "\"";
                            command = command + "," + this[PropPort + index].ToString();
                        }
                    }
                }
            }

            return command;
        }

        protected override string GetNetListTitle()
        {
            return "SERIALOUT";
        }

        /// <summary>
        /// Replaces the inherited list: six names per channel, with the item label in place of the
        /// trigger label plus protocol, ip and port. Each channel's names are also grouped in
        /// serialOutPropNames.
        /// </summary>
        protected override void InitSnapshots()
        {
            this.snapshotPropNames = new List<string>();
            this.serialOutPropNames = new List<List<string>>();
            for (var i = 1; i <= this.ControlCount; i++)
            {
                snapshotPropNames.Add(PropItemLabel + i);
                snapshotPropNames.Add(GetPropOnName() + i);
                snapshotPropNames.Add(GetPropOffName() + i);
                snapshotPropNames.Add(PropProtocol + i);
                snapshotPropNames.Add(PropIp + i);
                snapshotPropNames.Add(PropPort + i);
                List<string> list = new List<string>();
                list.Add(PropItemLabel + i);
                list.Add(GetPropOnName() + i);
                list.Add(GetPropOffName() + i);
                list.Add(PropProtocol + i);
                list.Add(PropIp + i);
                list.Add(PropPort + i);
                this.serialOutPropNames.Add(list);
            }
        }

        public override void SerializeSettings(XmlTextWriter writer)
        {
            writer.WriteStartElement(this.GetType().Name);
            writer.WriteAttributeString("typeNumber", TypeNumber.ToString());

            StringBuilder sb = new StringBuilder();
            // For each channel, the non-protocol values are concatenated first to test whether
            // anything is set.
            foreach (var list in this.serialOutPropNames)
            {
                foreach (var name in list)
                {
                    CreatorProperty prop;
                    if (TryGetProperty(name, out prop))
                    {
                        string et = prop.Name;
                        string value = prop.GetValueString();
                        if (!et.StartsWith(PropProtocol))
                        {
                            sb.Append(value);
                        }
                    }
                }

                // A channel whose label, strings, ip and port are all empty is left out entirely.
                // A channel set to TCP with nothing else filled in is not written, so its protocol
                // is lost.
                if (!string.IsNullOrEmpty(sb.ToString()))
                {
                    foreach (var name in list)
                    {
                        CreatorProperty prop;
                        if (TryGetProperty(name, out prop))
                        {
                            writer.WriteStartElement("Property");
                            writer.WriteAttributeString("name", prop.Name);
                            writer.WriteAttributeString("value", prop.GetValueString());
                            writer.WriteEndElement();
                        }
                    }
                }

                // The builder is reused for the next channel, so it is cleared after each one.
                sb.Clear();
            }
            writer.WriteEndElement();
        }

        public override void DeserializeSettings(XmlNode xmlNode, DeserializeMode mode)
        {
            // An element without any protocol Property has no network settings, so only protocol,
            // ip and port are reset (to Serial and empty) and other values are left for the XML to
            // overwrite. Otherwise everything is reset first, so channels skipped by
            // SerializeSettings load as empty.
            if (!xmlNode.InnerXml.Contains("Property name=\"protocol"))
            {
                foreach (var name in this.snapshotPropNames.Where(pn => pn.StartsWith(PropProtocol) || pn.StartsWith(PropIp) || pn.StartsWith(PropPort)))
                {
                    CreatorProperty prop;
                    if (TryGetProperty(name, out prop))
                    {
                        if (name.StartsWith(PropProtocol))
                        {
                            prop.SetValue(Enum.ToObject(typeof(ProtocolType), 0));
                        }
                        else
                        {
                            prop.SetValue(String.Empty);
                        }
                    }
                }
            }
            else
            {
                ResetProperties();
            }
            base.DeserializeSettings(xmlNode, mode);
        }

        protected override void AddSelfActionToOtherTrigger(LogicModuleNode otherTx, int indexTxOther, int indexRxSelf)
        {
            CreatorProperty prop;
            CreatorProperty selfActionProp = GetActionStateProperty(indexRxSelf);
            if (selfActionProp == null)
            {
                return;
            }

            // A serial input gets this channel's action state on its input property and the off
            // string on its inputOff property, at the source's channel number.
            if (otherTx is Serialin)
            {
                //This is a serial input node so add both the onTrue and offString properties from this node to its ON and OFF property.
                otherTx.TryGetProperty("input" + indexTxOther, out prop);
                if (prop == null)
                {
                    return;
                }
                prop.AddRemoteObject(selfActionProp);

                otherTx.TryGetProperty("inputOff" + indexTxOther, out prop);
                if (prop == null)
                {
                    return;
                }
                CreatorProperty offProp = GetOffStringProperty(indexRxSelf);
                prop.AddRemoteObject(offProp);
            }
            else //this is a control so add to its Activate and Deactivate property
            {
                // Any other source must expose a TriggerControlProperty; otherwise nothing is
                // linked.
                otherTx.TryGetProperty(PropDigital + indexTxOther, out prop);
                TriggerControlProperty controlProp = prop as TriggerControlProperty;
                if (controlProp == null)
                {
                    return;
                }
                CreatorProperty tempProp;
                // Each link is added only if the source's on (or off) property does not already
                // refer to this property, so repeated calls do not duplicate links.
                if ((otherTx.TryGetProperty(PropDigitalOn + indexTxOther, out tempProp)) &&
                    (!tempProp.HasRemoteProperty(selfActionProp.OwnerObject, selfActionProp.Name)))
                {
                    controlProp.AddRemoteObject(selfActionProp, LinkType.SNAPSHOT_ON);
                }

                CreatorProperty offProp = GetOffStringProperty(indexRxSelf);
                if ((otherTx.TryGetProperty(PropDigitalOff + indexTxOther, out tempProp)) &&
                    (!tempProp.HasRemoteProperty(offProp.OwnerObject, offProp.Name)))
                {
                    controlProp.AddRemoteObject(offProp, LinkType.SNAPSHOT_OFF);
                }
            }
            // Channel numbers are 1-based while ports are 0-based, hence the -1 on both sides; the
            // top port mirrors the source's indicator.
            var otherPort = otherTx.GetBottomPort(indexTxOther - 1);
            if (otherPort != null)
            {
                SetLogicPortActivity(indexRxSelf - 1, otherPort.IndicatorActive);
            }
        }

        protected override void RemoveSelfActionFromOtherTrigger(LogicModuleNode otherTx, int indexTxOther, int indexRxSelf)
        {
            CreatorProperty prop;
            CreatorProperty offProp;
            if (otherTx is Serialin)
            {
                prop = otherTx.GetProperty("input" + indexTxOther);
                offProp = otherTx.GetProperty("inputOff" + indexTxOther);
            }
            else //this is a control so remove from its Activate and Deactivate property
            {
                prop = otherTx.GetProperty(PropDigitalOn + indexTxOther);
                offProp = otherTx.GetProperty(PropDigitalOff + indexTxOther);
            }
            CreatorProperty refProp = GetActionStateProperty(indexRxSelf);
            CreatorProperty offRefProp = GetOffStringProperty(indexRxSelf);
            // Both references are removed from both the on and the off properties of the source,
            // so no link remains whichever side it had been added to.
            if (refProp != null)
            {
                prop.RemoveRemoteObject(refProp);
                offProp.RemoveRemoteObject(refProp);
            }

            if (offRefProp != null)
            {
                prop.RemoveRemoteObject(offRefProp);
                offProp.RemoveRemoteObject(offRefProp);
            }

            // After unlinking, the channel's top port indicator is always turned off.
            SetLogicPortActivity(indexRxSelf - 1, false);
        }

        public void SetLogicPortActivity(int index, bool active)
        {
            //reload changes to the topPort
            if (TopPorts.Count > index)
            {
                TopPorts[index].IndicatorActive = active;
            }
        }

        public NodeProperty GetOffStringProperty(int index)
        {
            CreatorProperty prop;
            // Null when the property is missing or is not a NodeProperty.
            TryGetProperty(PropOutputOff + index, out prop);
            return prop as NodeProperty;
        }

        public List<CreatorProperty> SelectSubsetOfHiddenChannels()
        {
            int itemCount = this.ControlCount;
            string[] items = new string[itemCount];
            for(int i = 1; i <= itemCount; i++)
            {
                // Empty labels are shown as "Channel N"; others are trimmed with a limit of 250.
                string itemName = (string)this.GetProperty(PropItemLabel + i).GetValue();
                if (!itemName.Equals(""))
                {
                    itemName = TrimLabel(itemName, 250);
                    items[i - 1] = itemName;
                }
                else
                {
                    items[i - 1] = "Channel " + i;
                }
            }
           
            var dlg = new SelectPSetItemsDialog(items);
            dlg.Text = "Select channels from " + LabelString;
            // Only Cancel returns null; any other dialog result continues.
            if (dlg.ShowDialog(IDEForm.Instance) == DialogResult.Cancel)
            {
                return null;
            }

            int[] selectedItemsIndexList = dlg.GetPSetItemsIndexList(true);
            List<CreatorProperty> properties = new List<CreatorProperty>();
            foreach (int index in selectedItemsIndexList)
            {
                CreatorProperty prop;
                // Each returned index is appended to "output", so the dialog's indices are used as
                // channel numbers; indices with no matching property are dropped.
                if (TryGetProperty(PropOutputOn + index, out prop))
                {
                    properties.Add(prop);
                }
            }

            return properties;
        }

        public override void ResetProperties()
        {
            // Unlike the inherited version, protocol properties go back to Serial (enum 0) instead
            // of an empty string; every other snapshot property becomes empty.
            foreach (var name in this.snapshotPropNames)
            {
                CreatorProperty prop;
                if (TryGetProperty(name, out prop))
                {
                    if (name.StartsWith(PropProtocol))
                    {
                        prop.SetValue(Enum.ToObject(typeof(ProtocolType), 0));
                    }
                    else
                    {
                        prop.SetValue(String.Empty);
                    }
                }
            }
        }

        public bool IsDarty()
        {
            // Returns true at the first protocol other than Serial or the first non-empty string
            // value; properties of any other type are ignored.
            foreach (var name in this.snapshotPropNames)
            {
                CreatorProperty prop;
                if (TryGetProperty(name, out prop))
                {
                    if (prop.PropertyType == typeof(ProtocolType))
                    {
                        if ((ProtocolType)prop.GetValue() == ProtocolType.Serial)
                        {
                            continue;
                        }
                        return true;
                    }
                    else if (prop.PropertyType == typeof(string))
                    {
                        if (!string.IsNullOrEmpty(prop.GetValue().ToString()))
                        {
                            return true;
                        }
                    }
                }
            }

            return false;
        }

        private void ShowInvalidSettingDialog(string propName, int index)
        {
            StringBuilder sb = null;

            // Only ip and port have messages; any other name returns without showing anything.
            if (propName.Equals(PropIp))
            {
                sb = new StringBuilder(ErrorMessageFactory.Instance.GetMessage("SerialoutInvalidIpAddress"));
            }
            else if (propName.Equals(PropPort))
            {
                sb = new StringBuilder(ErrorMessageFactory.Instance.GetMessage("SerialoutInvalidPort"));
            }
            else
            {
                return;
            }

            // The owning DSP's label is appended so the user can tell which block to fix.
            sb.Append(string.Format("\nCheck the setting of \"Serial Out\" block of \"{0}\".", this.OwnerDSP.LabelString));
            MessageBox.Show(sb.ToString(), "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
    }
}
