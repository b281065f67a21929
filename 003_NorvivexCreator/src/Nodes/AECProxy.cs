/*
 * Stands in for a variable number of channels of a shared echo-cancellation stream. A context-menu
 * dialog drives channel count changes: OnChangeChannelCount asks for a new count, then AddChannels
 * or RemoveChannels resize the per-channel properties and the left and right ports, and the stream
 * manager is told the same delta. The stream's resulting channel list is pushed onto an undo/redo
 * stack, which GetChannelsOnUndo and GetChannelsOnRedo walk through a shared index.
 * ProcessMeterBundle replaces the meter arrays, SetChannelCount resizes them, and the view model
 * is asked to redraw. Net-list serialization maps each proxied property, by base name and channel,
 * onto the matching property of the owning DSP's first EchoCancellation module.
 */
using Norvivex.Creator.Config;
using Norvivex.Creator.Forms;
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Norvivex.Creator.Properties;
using Northwoods.Go;
using Norvivex.Creator.ExpansionCards;
using Norvivex.Creator.Nodes.Shared;
using Norvivex.Creator.Nodes.SPModules.Views;
using IDE.Menus;
using Label = System.Windows.Controls.Label;

namespace Norvivex.Creator.Nodes
{
    public sealed class AECProxy : SPModuleNode
    {
        /// <summary>
        /// Port label prefixes use this base name, so the label of channel n is the property with n
        /// appended to it.
        /// </summary>
        public const string PropChannelLabel = "label";
        public const string PropInternalMute = "internalMute";
        /// <summary>
        /// Base names of the per-channel properties; channel n owns one property per name with n
        /// appended, such as "micSendLevel3". CreateMatchingProperties clones from this list and
        /// SerializeNetList builds its name regex from it, so a new per-channel property has to be
        /// listed here for both to handle it.
        /// </summary>
        private readonly string[] propNames = { "label", "directReturnLevel", "directReturnMute", "micSendLevel", "micSendMute", "internalMute", "aecEnable", "nlpControl", "cnEnable", "nrLevel", "referenceSelect" };
        /// <summary>
        /// Length of the reference meter array, which SetChannelCount keeps at this size whatever
        /// the channel count.
        /// </summary>
        private const int ReferenceCount = 4;
        /// <summary>
        /// Snapshots of the stream's channel list, one per channel count change, used for undo and
        /// redo.
        /// </summary>
        private List<List<int>> channelListStack = new List<List<int>>();
        /// <summary>
        /// Index of the current snapshot in channelListStack; -1 means before the first snapshot.
        /// </summary>
        private int stackCounter = -1;
        /// <summary>
        /// Starts at 1 because the properties suffixed 1 are the templates that new channels are
        /// cloned from.
        /// </summary>
        private int channelCount = 1;

        public AECProxy()
        {
            LeftPropNamePrefix = PropChannelLabel;
            RightPropNamePrefix = PropChannelLabel;
            Deletable = false;
            Copyable = false;
            AllowCopyParameter = false;
            AllowPasteParameter = false;
        }

        public bool FormIsVisible()
        {
            return (NodeForm != null && !NodeForm.IsDisposed);
        }


        public override void UpdatePortShape()
        {
            UpdatePortColors();
        }

        /// <summary>
        /// Right port i takes its mute appearance from property internalMute(i+1); ports whose
        /// property is missing keep their current look.
        /// </summary>
        private void UpdatePortColors()
        {
            for (int i = 0; i < NodeInfo.RightPortInfo.Count; ++i)
            {
                CreatorProperty property;
                if (TryGetProperty(PropInternalMute + (i + 1), out property))
                {
                    ChangePortMute(PortAlign.RIGHT, i, Convert.ToBoolean(property.Value));
                }
            }
        }

        public void ProcessMeterBundle(double[] erlValues, double[] erleValues, double[] inputValues, double[] refValue)
        {
            // ERL readings are stored negated, so an incoming 12.5 is kept as -12.5; the other
            // three arrays are kept as passed.
            ErlMeterValues = erlValues.Select(v => -v).ToArray();
            ErleMeterValues = erleValues;
            InputMeterValues = inputValues;
            RefMeterValue = refValue;

            // The view model exists only after CreateNodeWindow has run, so meters are stored but
            // not redrawn while no window has been built.
            if (NodeViewModel != null)
            {
                NodeViewModel.UpdateLevelMeters();
            }
        }

        public void SetChannelCount(int value)
        {
            // Unchanged counts return early, so the meter arrays and properties are left
            // untouched.
            if (channelCount == value)
            {
                return;
            }

            int previousChannelCount = channelCount;
            channelCount = value;

            // Every meter array is replaced by a zero-filled one of the new size, discarding
            // readings taken at the old size.
            ErleMeterValues = new double[channelCount];
            ErlMeterValues = new double[channelCount];
            InputMeterValues = new double[channelCount];
            RefMeterValue = new double[ReferenceCount];

            CreateMatchingProperties(previousChannelCount, channelCount);
        }

        /// <summary>
        /// Properties are created first through SetChannelCount, so the label properties exist
        /// before ports are built and labelled. Ports are created for indexes oldCount to
        /// newCount-1; growing from 2 to 5 channels creates ports 2, 3 and 4 on each side.
        /// </summary>
        public void AddChannels(int value)
        {
            var oldCount = GetChannelCount();
            var newCount = oldCount + value;
            SetChannelCount(newCount);

            NodeInfo.LeftPortInfo.Count = newCount;
            NodeInfo.RightPortInfo.Count = newCount;

            if (NodeInfo.LeftPortInfo != null)
            {
                var leftPortInfo = NodeInfo.LeftPortInfo;
                for (int i = oldCount; i < newCount; ++i)
                {
                    NodePort leftPort = CreatePort(leftPortInfo, i);
                    if (leftPort != null)
                    {
                        LeftPorts.Add(leftPort);
                        Add(leftPort);

                        //Must come after Add, so we can change selectable.
                        if (leftPort.Label != null)
                        {
                            // The left label is placed 2 units to the right of and below the
                            // port's top, on the inner side of the node.
                            leftPort.Label.Bounds = new RectangleF(leftPort.Right + 2, leftPort.Top + 2, leftPort.Label.Width, leftPort.Label.Height);
                            Add(leftPort.Label);
                        }
                    }
                }
            }

            if (NodeInfo.RightPortInfo != null)
            {
                var rightPortInfo = NodeInfo.RightPortInfo;
                for (int i = oldCount; i < newCount; ++i)
                {
                    NodePort rightPort = CreatePort(rightPortInfo, i);
                    if (rightPort != null)
                    {
                        RightPorts.Add(rightPort);
                        Add(rightPort);

                        //Must come after Add, so we can change selectable.
                        if (rightPort.Label != null)
                        {
                            // The right label is right-aligned 2 units to the left of the port, so
                            // x = Left - 2 - label width, and sits 2 units above the port's top.
                            var x = rightPort.Left - 2 - rightPort.Label.Width;
                            var y = rightPort.Top - 2;
                            rightPort.Label.Bounds = new RectangleF(x, y, rightPort.Label.Width, rightPort.Label.Height);
                            Add(rightPort.Label);
                        }
                    }
                }
            }

            InitializePortLabelsFromProperties();

            // The default label map is refreshed only when no label propagation is already
            // running.
            var esp = OwnerDSP as ESP;
            if (esp != null && esp.LabelPropagationManager != null && !esp.LabelPropagationManager.IsPropagating)
            {
                esp.LabelPropagationManager.UpdateDefaultLabelMap(this);
            }
        }

        /// <summary>
        /// Ports are removed from the highest index down, so removing list entries never shifts an
        /// index still to be visited; shrinking from 5 to 2 channels removes indexes 4, 3 and 2.
        /// Each label is removed before its port.
        /// </summary>
        public void RemoveChannels(int value)
        {
            var oldCount = GetChannelCount();
            var newCount = oldCount - value;
            SetChannelCount(newCount);

            NodeInfo.LeftPortInfo.Count = newCount;
            NodeInfo.RightPortInfo.Count = newCount;


            if (NodeInfo.LeftPortInfo != null)
            {
                for (int i = oldCount - 1; i >= newCount; --i)
                {
                    NodePort leftPort = LeftPorts[i];
                    if (leftPort != null)
                    {
                        if (leftPort.Label != null)
                        {
                            Remove(leftPort.Label);
                        }

                        Remove(leftPort);
                    }

                    LeftPorts.Remove(leftPort);
                }
            }

            if (NodeInfo.RightPortInfo != null)
            {
                for (int i = oldCount - 1; i >= newCount; --i)
                {
                    NodePort rightPort = RightPorts[i];
                    if (rightPort != null)
                    {

                        if (rightPort.Label != null)
                        {
                            Remove(rightPort.Label);
                        }

                        Remove(rightPort);
                    }

                    RightPorts.Remove(rightPort);
                }
            }


            var esp = OwnerDSP as ESP;
            if (esp != null && esp.LabelPropagationManager != null && !esp.LabelPropagationManager.IsPropagating)
            {
                esp.LabelPropagationManager.UpdateDefaultLabelMap(this);
            }
        }

        /// <summary>
        /// When growing, each new channel i gets a clone of every channel-1 property. The clone is
        /// named with i, has each "1" in its display name and category replaced by i, and, for the
        /// label, takes i as its value. A name is skipped when its channel-1 template is missing or
        /// the target already exists. When shrinking, every property suffixed with a channel above
        /// the new count is removed; going from 4 to 2 removes suffixes 3 and 4.
        /// </summary>
        private void CreateMatchingProperties(int oldChannelCount, int newChannelCount)
        {
            //Add
            if (newChannelCount > oldChannelCount)
            {
                for (int i = oldChannelCount + 1; i <= newChannelCount; ++i)
                {
                    var channelSuffix = i.ToString();

                    foreach (var name in propNames.Where(name => name != null))
                    {
                        var oldPropertyName = name + 1;
                        CreatorProperty oldProperty = GetProperty(name + 1);
                        if (oldProperty == null)
                        {
                            Console.WriteLine("CreateMatchingProperties: Premature call. No properties yet to clone.");
                            continue;
                        }

                        var newPropertyName = name + i;
                        if (GetProperty(newPropertyName) != null)
                        {
                            Console.WriteLine("CreateMatchingProperties: Attempt to clone " + newPropertyName + " failed.");
                            continue;
                        }

                        CreatorPropertyInfo info = oldProperty.Info.Clone(oldPropertyName, newPropertyName);

                        info.DisplayName = oldProperty.DisplayName.Replace("1", channelSuffix);

                        if (oldProperty.Category != null)
                        {
                            info.Category = oldProperty.Category.Replace("1", channelSuffix);
                        }

                        if (string.Equals(name, PropChannelLabel))
                        {
                            info.Value = channelSuffix;
                        }

                        CreatorProperty newProperty = NodeProperty.CreateInstance(this, info);
                        if (newProperty == null)
                        {
                            Console.WriteLine("CreateMatchingProperties: Attempt to CreateInstance of " + newPropertyName + " failed.");
                            continue;
                        }

                        PropertiesList.Add(newProperty);
                        RebindPropertyEvents((NodeProperty)newProperty);

                        // Runs for each added property, so the port labels reflect each new label
                        // property as soon as it is in the list.
                        InitializePortLabelsFromProperties();
                        UpdatePortLabelFromPropertyChange(newProperty);
                    }
                }
            }
            //Remove
            else
            {
                for (int i = newChannelCount + 1; i <= oldChannelCount; ++i)
                {
                    foreach (string name in propNames.Where(name => name != null))
                    {
                        var propName = name + i;
                        CreatorProperty property = GetProperty(propName);
                        if (property != null)
                        {
                            Properties.Remove(property);
                        }
                    }
                }
            }
        }

        public int GetChannelCount()
        {
            return channelCount;
        }

        /// <summary>
        /// Any redo entries above the current index are discarded before appending, and the index
        /// then points at the new top. With three entries and the index at 0, entries 1 and 2 are
        /// dropped and the new list becomes entry 1.
        /// </summary>
        public void Push(List<int> channelList)
        {
            if (stackCounter + 1 < channelListStack.Count)
            {
                channelListStack.RemoveRange(stackCounter + 1, channelListStack.Count - stackCounter - 1);
            }
            channelListStack.Add(channelList);
            stackCounter = channelListStack.Count - 1;
        }

        /// <summary>
        /// Advances the index and returns null once it is past the last snapshot.
        /// </summary>
        public List<int> GetChannelsOnRedo()
        {
            Console.WriteLine("Redo AECProxy Channel Count");
            ++stackCounter;
            return channelListStack.Count <= stackCounter ? null : channelListStack[stackCounter];
        }

        public List<int> GetChannelsOnUndo()
        {
            Console.WriteLine("Undo AECProxy Channel Count");
            // Steps back, clamped at -1; with the index at 1, this returns entry 0.
            stackCounter = Math.Max(-1, stackCounter - 1);
            // Moving below zero leaves the index at -1, which gives null.
            return stackCounter < 0 || channelListStack.Count <= stackCounter ? null : channelListStack[stackCounter];
        }


        public override ContextMenu CreateContextMenu(bool fromGraphView)
        {
            ContextMenu contextMenu = base.CreateContextMenu(fromGraphView);
            int streamChannelsAvailable = OwnerDSP.expansionCardManager.aecStreamManager.NumChannelsAvailable();

            var separator = new MenuItemEx("-", null, Shortcut.None);
            var menuChangeChannelCount = new MenuItemEx("Change Channel Count...", OnChangeChannelCount, Shortcut.None);
            contextMenu.MenuItems.Add(separator);
            contextMenu.MenuItems.Add(menuChangeChannelCount);

            // Shrinking needs more than one channel and growing needs free stream channels, so the
            // item is offered when either is possible.
            bool channelsAvailableOrMoreThanOneExist = streamChannelsAvailable > 0 || channelCount > 1;
            // The item is also enabled only while the IDE is offline and exactly one item is
            // selected.
            menuChangeChannelCount.Enabled = channelsAvailableOrMoreThanOneExist && !Norvivex.Creator.General.IDEForm.Instance.IsOnline && View.Selection.Count == 1;

            return contextMenu;
        }

        /// <summary>
        /// Node and stream manager are changed inside one undo transaction, the node first, and
        /// then the stream's new channel list is pushed for redo and undo.
        /// </summary>
        public void OnChangeChannelCount(object sender, EventArgs args)
        {
            MenuItemEx menuItem = sender as MenuItemEx;
            if (View == null || menuItem == null)
            {
                return;
            }

            int newValue = -1;
            var currentValue = GetChannelCount();
            try
            {
                // A cancelled dialog throws inside GetNewChannelCount, and this catch leaves
                // newValue at -1.
                newValue = GetNewChannelCount();
            }
            catch
            {
            }

            // Values below 1, which includes a cancelled dialog, and unchanged counts end here
            // before any transaction starts.
            if (newValue < 1 || newValue == currentValue)
            {
                return;
            }

            if (View.GraphDoc.UndoManager != null)
            {
                View.GraphDoc.UndoManager.StartTransaction();
            }

            if (newValue > currentValue)
            {
                int chDelta = newValue - currentValue;
                AddChannels(chDelta);
                OwnerDSP.expansionCardManager.aecStreamManager.AddChannels(chDelta, this);
            }
            else
            {
                int chDelta = currentValue - newValue;
                RemoveChannels(chDelta);
                OwnerDSP.expansionCardManager.aecStreamManager.RemoveChannels(chDelta, this);
            }

            var channelList = OwnerDSP.expansionCardManager.aecStreamManager.GetChannelsOfStream(this);
            Push(channelList);

            if (View.GraphDoc.UndoManager != null)
            {
                View.GraphDoc.UndoManager.FinishTransaction("Change Channel Count " + NodeID);
            }
        }

        public void UpdateWidgetAfterRemoveChannels()
        {
            UpdateBoxObjectsBounds();
        }

        /// <summary>
        /// The spinner runs from 1 to the current count plus the stream's free channels, starting
        /// at the current count; with 2 channels and 3 free, the range is 1 to 5. Cancelling throws
        /// instead of returning.
        /// </summary>
        private int GetNewChannelCount()
        {
            int newChannelCount = -1;
            var currentChannelCount = GetChannelCount();

            using (var form = new VariableCountRequest())
            {

                int newChannelCountLimit = currentChannelCount + OwnerDSP.expansionCardManager.aecStreamManager.NumChannelsAvailable();
                form.Text = @"AEC";
                form.SetLabelLocation(14, 32);
                form.SetSpinnerLocation(135, 28);
                form.SetSpinnerNumeric(1, newChannelCountLimit, currentChannelCount);
                form.SetMessage("Channels");
                if (form.ShowDialog() == DialogResult.OK)
                {
                    newChannelCount = form.GetCount;
                }
                else
                {
                    throw new Exception("Invalid Channel Number");
                }
            }
            return newChannelCount;
        }


        public SPModules.ViewModels.AecProxyViewModel NodeViewModel
        {
            // Yields null while the base field is unset or holds another view model type.
            get { return nodeViewModel as SPModules.ViewModels.AecProxyViewModel; }
            set { nodeViewModel = value; }
        }

        public override void Close()
        {
            base.Close();
            // The level-monitor entry is keyed by NodeID read as an integer; int.Parse throws if
            // NodeID is not numeric.
            NetworkNode.RemoveLevelMonitorModule((int.Parse(NodeID)));
        }

        public override void Open()
        {
            base.Open();

            OwnerDSP.expansionCardManager.RegisterCompositeForm(NodeGui);
        }

        public int StreamIndex
        {
            get
            {
                CreatorProperty creatorProperty;
                // Gives -1 when the node has no streamIndex property; the setter likewise does
                // nothing in that case.
                return TryGetProperty(PropStreamIndex, out creatorProperty) ? Convert.ToInt32(creatorProperty.Value) : -1;
            }
            set
            {
                CreatorProperty creatorProperty;
                if (TryGetProperty(PropStreamIndex, out creatorProperty))
                {
                    creatorProperty.SetValue(value);
                }
            }
        }

        public List<int> GetChannels()
        {
            // A node without a stream index reports an empty channel list instead of asking the
            // stream manager.
            return StreamIndex > -1 
                ? OwnerDSP.expansionCardManager.aecStreamManager.GetChannelsOfStreamIndex(StreamIndex) 
                : new List<int>();
        }

        /// <summary>
        /// Returns the existing window when there is one; otherwise it builds the view model and a
        /// WPF window owned by the IDE's main window handle, with keyboard interop enabled so the
        /// modeless window gets keystrokes while hosted from Windows Forms.
        /// </summary>
        protected override NodeWindow CreateNodeWindow()
        {
            if (NodeGui != null)
            {
                return NodeGui;
            }

            NodeViewModel = new SPModules.ViewModels.AecProxyViewModel(this);

            var form = new EchoCancellationWindow(NodeViewModel);
            form.Closed += nodeGui_Closed;

            var helper = new System.Windows.Interop.WindowInteropHelper(form);
            helper.Owner = Norvivex.Creator.General.IDEForm.Instance.Handle;

            System.Windows.Forms.Integration.ElementHost.EnableModelessKeyboardInterop(form);

            return form;
        }

        public double[] ErleMeterValues { get; private set; }
        public double[] ErlMeterValues { get; private set; }
        public double[] InputMeterValues { get; private set; }
        public double[] RefMeterValue { get; private set; }

        public const string PropStreamIndex = "streamIndex";
        public const string PropCnEnable = "cnEnable";

        protected override void OnPropertyValueChanged(object sender, CreatorPropertyEventArgs args)
        {
            base.OnPropertyValueChanged(sender, args);

            // Changing channel 1's comfort-noise flag copies the value to every channel; any
            // internalMute change recolors the ports.
            if (args.Property.Name.Equals("cnEnable1"))
            {
                UpdateCnValues(Convert.ToBoolean(args.Property.Value));
            }
            else if (args.Property.Name.StartsWith(PropInternalMute))
            {
                UpdatePortColors();
            }
        }

        private void UpdateCnValues(bool newValue)
        {
            for (var i = 1; i <= channelCount; ++i)
            {
                CreatorProperty creatorProperty;
                if (TryGetProperty(PropCnEnable + i, out creatorProperty))
                {
                    creatorProperty.SetValue(newValue);
                }
            }
        }

        /// <summary>
        /// The property name is split by regex into base name and channel, so "micSendLevel3" gives
        /// "micSendLevel" and 3. The stream manager maps this stream index and channel to a master
        /// channel, and serialization is delegated to that channel's property on the
        /// EchoCancellation module. An empty string results when there is no module, the name does
        /// not match, or the master property is missing.
        /// </summary>
        public override string SerializeNetList(CreatorProperty property, object val)
        {
            AECStreamManager aecStreamManager = OwnerDSP.expansionCardManager.aecStreamManager;

            EchoCancellation echoCancellation = GetEchoCancellationModule();
            if (echoCancellation == null)
            {
                return string.Empty;
            }

            int streamIndex = (int)GetPropertyValue(PropStreamIndex);

            var regex = new System.Text.RegularExpressions.Regex("^(" + string.Join("|", propNames) + ")([0-9]+)$");
            System.Text.RegularExpressions.Match match = regex.Match(property.Name);
            if (!match.Success)
            {
                return string.Empty;
            }

            string requestedPropName = match.Groups[1].Captures[0].Value;
            int requestedChannel;
            if (!Int32.TryParse(match.Groups[2].Captures[0].Value, out requestedChannel))
            {
                return string.Empty;
            }

            int masterChannel = aecStreamManager.MapStreamAndChannelToMaster(streamIndex, requestedChannel);

            CreatorProperty masterChannelProperty = echoCancellation.GetProperty(requestedPropName + masterChannel);
            if (masterChannelProperty == null)
            {
                return string.Empty;
            }

            return echoCancellation.SerializeNetList(masterChannelProperty, val);
        }

        private EchoCancellation GetEchoCancellationModule()
        {
            return OwnerDSP.GetSpModuleNodes().OfType<EchoCancellation>().FirstOrDefault();
        }
    }
}
