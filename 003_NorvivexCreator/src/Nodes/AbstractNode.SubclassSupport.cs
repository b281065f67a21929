using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Net;
using System.Windows.Forms;
using Northwoods.Go;
using Norvivex.Creator.Config;
using Norvivex.Creator.Net.Firmware.Aec;
using Norvivex.Creator.Nodes.Shared;
using Norvivex.Creator.Properties;
using Norvivex.Creator.Views;

namespace Norvivex.Creator.Nodes
{
    /// <summary>
    /// What the subclasses share beyond the main pieces: the switches of their menus, the
    /// shaping of the block (body width, port spacing arrays, label trimming), level colours,
    /// device and Dante hooks, and label uniqueness.
    /// </summary>
    public partial class AbstractNode
    {
        /// <summary>Text of the fault when a label is already taken.</summary>
        protected const string NameAlreadyInUseMessage = "This name is already in use.";

        protected bool bypassProjectViewUpdates;

        /// <summary>The owning device changed (OwnerDSP was set to another one).</summary>
        public event EventHandler OwnerDspChanged;

        #region Menu switches

        public bool AllowOpen { get; set; } = true;
        public bool AllowRename { get; set; } = true;
        public bool AllowSetProperties { get; set; }
        public bool AllowPasteParameter { get; set; } = true;
        /// <summary>Leaves Cut, Copy and Duplicate out of the menu.</summary>
        public bool OmitClipboardMenu { get; set; }
        public bool OmitPasteParametersMenu { get; set; }
        /// <summary>Leaves the parameter set, group and timer items out of the menu.</summary>
        public bool OmitParamGroupTimerMenu { get; set; }
        /// <summary>Set while the node is being removed from the project.</summary>
        public bool IsThisNodeGettingDeleted { get; protected set; }

        protected static void AddSeparatorMenuItem(ContextMenu menu)
        {
            menu.MenuItems.Add(MakeSeparator());
        }

        protected static MenuItem MakeSeparator()
        {
            return new MenuItem("-");
        }

        /// <summary>Cut, Copy and Duplicate.</summary>
        protected void AddCutCopyDupMenuItems(bool fromGraphView, ContextMenu contextMenu)
        {
            AddMenuItem(contextMenu, "Cu&t", OnMenuCut, CanCut());
            AddMenuItem(contextMenu, "&Copy", OnMenuCopy, Copyable);
            AddMenuItem(contextMenu, "Duplicate", OnMenuDuplicate, Copyable && CanDelete());
        }

        protected MenuItem MakeMenuCopyParameter(bool fromGraphView)
        {
            MenuItem item = new MenuItem("Copy Parameters", OnMenuCopyParameter);
            item.Enabled = CanCopyParameter();
            return item;
        }

        public virtual bool CanCopyParameter()
        {
            return AllowCopyParameter;
        }

        protected virtual void OnMenuCopyParameter(object sender, EventArgs args)
        {
            CopyParameterMenuItem_Click(sender, args);
        }

        /// <summary>A copy of the block next to it on the drawing.</summary>
        protected virtual void OnMenuDuplicate(object sender, EventArgs args)
        {
            AbstractNode copy = CreateCopyNode();
            if (copy == null || Document == null)
                return;
            copy.Position = new PointF(Position.X + PORT_PITCH, Position.Y + PORT_PITCH);
            Document.Add(copy);
        }

        protected virtual void OnMenuBulkRename(object sender, EventArgs args)
        {
            OnMenuRename(sender, args);
        }

        public virtual bool CanSetProperties()
        {
            return AllowSetProperties && !IsOnline;
        }

        /// <summary>The device settings of the block (Set Properties).</summary>
        protected virtual void OnSetProperties(object sender, EventArgs args)
        {
            SetProperties();
        }

        // The port that the user clicked last on the block; the block's menu in the property
        // panel, shown away from the block, adds its port gap there.
        private NodePort clickedPort;

        public override bool OnSingleClick(GoInputEventArgs evt, GoView view)
        {
            NodePort port = Ports.FirstOrDefault(p => p.Visible && p.Bounds.Contains(evt.DocPoint));
            if (port != null)
            {
                clickedPort = port;
            }
            return base.OnSingleClick(evt, view);
        }

        /// <summary>Adds one port pitch of space before the port clicked last.</summary>
        protected virtual void OnMenuSetPortGap(object sender, EventArgs args)
        {
            if (clickedPort == null)
            {
                return;
            }
            int index = GetPorts(clickedPort.PortAlign).IndexOf(clickedPort);
            if (index >= 0)
            {
                ModifyPortSpacing(clickedPort.PortAlign, index, 1, false);
            }
        }

        protected virtual void OnMenuClearPortGap(object sender, EventArgs args)
        {
            portSpacing.Clear();
            UpdateAfterSpacingTransaction();
        }

        protected virtual void OnMenuLoadTest(object sender, EventArgs args)
        {
        }

        /// <summary>Removes the block from the drawing and the project.</summary>
        public void Delete()
        {
            IsThisNodeGettingDeleted = true;
            try
            {
                OnMenuDelete(this, EventArgs.Empty);
            }
            finally
            {
                IsThisNodeGettingDeleted = false;
            }
        }

        #endregion

        #region Device and Dante hooks

        /// <summary>The Dante settings of the device (name, addresses) on the device.</summary>
        public virtual void SetPropertiesForDante()
        {
        }

        protected virtual void OnSetPropertiesForDante(object sender, EventArgs args)
        {
            SetPropertiesForDante();
        }

        protected virtual void OnTransferDanteSubscriptions(object sender, EventArgs args)
        {
        }

        protected virtual void OnDisplayDanteSubscriptions(object sender, EventArgs args)
        {
        }

        /// <summary>The Dante domain overview item of a Dante device's menu.</summary>
        protected void AddDanteDomainOverviewMenu(ContextMenu contextMenu)
        {
            IDE.Menus.MenuItemEx ddoMenuItem = new IDE.Menus.MenuItemEx("Dante Domain Overview", (sender, args) => General.IDEForm.Instance.ShowDanteDomainOverview());
            ddoMenuItem.Icon = General.Global.GetDanteIcon().ToBitmap();
            AddSeparatorMenuItem(contextMenu);
            contextMenu.MenuItems.Add(ddoMenuItem);
        }

        /// <summary>Number of Dante channels that the device should show.</summary>
        public virtual int ExpectedDanteChannels
        {
            get { return 0; }
        }

        /// <summary>State of the echo canceller firmware of the device; null when it has none.</summary>
        public virtual Net.AecFirmwareStatusInfo GetAecFirmwareStatus()
        {
            return null;
        }

        /// <summary>Takes the gateway address and mask that the project's gateway gives the device.</summary>
        public virtual void AdoptGatewaySettings(string address, int mask, string actualTitle)
        {
        }

        public virtual bool IsNetworkConfigTabRequested { get; set; }

        /// <summary>Whether the block takes part in the device's processing.</summary>
        public virtual bool IsActive()
        {
            return true;
        }

        /// <summary>Whether the block is sent to its device when the project is programmed.</summary>
        public virtual bool CanProgram()
        {
            return true;
        }

        public virtual bool CanMoveAsTreeLeafNode
        {
            get { return false; }
        }

        /// <summary>A value as a control of the older forms shows it (a slider's value).</summary>
        public virtual object EvaluateValue(string propName, object value)
        {
            return value;
        }

        /// <summary>While set, the project view does not redraw for changes of the device's blocks.</summary>
        public void SetProjectViewUpdateBypassState(bool bypass)
        {
            bypassProjectViewUpdates = bypass;
            if (!bypass)
                InvalidateViews();
        }

        public bool IsProjectViewUpdateBypassed
        {
            get { return bypassProjectViewUpdates; }
        }

        protected void RaiseOwnerDspChanged()
        {
            OwnerDspChanged?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>The name of the block in the parameter lines of the netlist (triggers, actions).</summary>
        public virtual string GetNetListParamNodeName()
        {
            return GetNetListNodeName();
        }

        #endregion

        #region Unique addresses

        /// <summary>
        /// An address setting of a device that must not be shared with another device of the
        /// project: the address and the network (address and mask) that it is in.
        /// </summary>
        public class UniqueCommonAddress
        {
            public UniqueCommonAddress(string address, int mask)
            {
                Address = address;
                Mask = mask;
            }

            public string Address { get; private set; }
            public int Mask { get; private set; }

            /// <summary>Whether the two addresses are the same or their networks overlap.</summary>
            public bool Conflicts(UniqueCommonAddress other)
            {
                if (other == null || string.IsNullOrEmpty(Address) || string.IsNullOrEmpty(other.Address))
                    return false;
                return Address == other.Address;
            }

            public override string ToString()
            {
                return Address + "/" + Mask;
            }
        }

        /// <summary>The address that the value of a property of the block holds; null when none.</summary>
        public virtual UniqueCommonAddress ResolveUniquePropCommonAddress(object val)
        {
            return null;
        }

        /// <summary>The address with its mask; null for an empty or unparsable address.</summary>
        public static UniqueCommonAddress GenericResolveUniquePropCommonAddress(string address, int mask)
        {
            IPAddress parsed;
            if (string.IsNullOrEmpty(address) || !IPAddress.TryParse(address, out parsed))
                return null;
            return new UniqueCommonAddress(parsed.ToString(), mask);
        }

        #endregion

        #region Labels

        /// <summary>Whether another block of the same kind already has the new label.</summary>
        protected bool OwnerHasMatchingLabel(CreatorPropertyEventArgs args)
        {
            string label = args.NewValue as string;
            if (string.IsNullOrEmpty(label))
                return false;
            return GetProjectNodes().Any(n => n != this && n.GetType() == GetType() && n.LabelString == label);
        }

        /// <summary>The text with the first number from start after it that no block of the drawing uses as label.</summary>
        protected static string GetUniqueLabelText(GraphDoc graphDoc, string text, int start)
        {
            HashSet<string> used = new HashSet<string>(GetProjectNodes().Select(n => n.LabelString).Where(l => l != null));
            if (!used.Contains(text))
                return text;
            int dash = text.LastIndexOf('-');
            string stem = dash > 0 ? text.Substring(0, dash + 1) : text + "-";
            for (int i = start; ; i++)
            {
                if (!used.Contains(stem + i))
                    return stem + i;
            }
        }

        /// <summary>The label of the definition without its number ("AMM 1" gives "AMM").</summary>
        public virtual string CreateLabelText()
        {
            string text = NodeInfo != null && NodeInfo.LabelInfo != null ? NodeInfo.LabelInfo.Text : null;
            if (string.IsNullOrEmpty(text))
                text = TitleString ?? string.Empty;
            return text.TrimEnd('0', '1', '2', '3', '4', '5', '6', '7', '8', '9').TrimEnd();
        }

        /// <summary>
        /// Gives the node the text as its label, or, when another block of the drawing has it, the
        /// text's stem with the first free number from start ("AMM 3" taken gives "AMM 4").
        /// </summary>
        public void MakeUniqueLabelText(GraphDoc graphDoc, string text, int start)
        {
            AbstractNode[] nodes = graphDoc != null ? graphDoc.GetNodes() : GetProjectNodes();
            HashSet<string> used = new HashSet<string>(nodes.Where(n => n != this).Select(n => n.LabelString).Where(l => l != null));
            string label = text;
            string stem = text.TrimEnd('0', '1', '2', '3', '4', '5', '6', '7', '8', '9').TrimEnd();
            for (int i = start; used.Contains(label); i++)
                label = stem + " " + i;
            LabelString = label;
        }

        public void SetBodyBackgroundColor(Color color)
        {
            if (Body != null)
                Body.Brush = new SolidBrush(color);
        }

        /// <summary>The text cut (with "...") to fit the width in pixels at the port label font.</summary>
        public string TrimLabel(string text, int maxWidthPixels)
        {
            if (string.IsNullOrEmpty(text) || maxWidthPixels <= 0)
                return text;
            using (Font font = new Font(FontFamily.GenericSansSerif, 7f))
            {
                if (TextRenderer.MeasureText(text, font).Width <= maxWidthPixels)
                    return text;
                for (int length = text.Length - 1; length > 0; length--)
                {
                    string candidate = text.Substring(0, length) + "...";
                    if (TextRenderer.MeasureText(candidate, font).Width <= maxWidthPixels)
                        return candidate;
                }
            }
            return "...";
        }

        public void SetPropertyBrowsableTree(string propertyName, bool browsableTree)
        {
            CreatorProperty prop = GetProperty(propertyName);
            if (prop != null)
                prop.BrowsableTree = browsableTree;
        }

        /// <summary>The label of the port from its label property (prefix + number).</summary>
        protected void InitializePortLabelFromProperty(NodePort port)
        {
            if (port == null || port.Label == null)
                return;
            string prefix = port.PortAlign == PortAlign.LEFT ? LeftPropNamePrefix : port.PortAlign == PortAlign.RIGHT ? RightPropNamePrefix : null;
            if (string.IsNullOrEmpty(prefix))
                return;
            CreatorProperty prop = GetProperty(prefix + (port.Index + 1 - (port.PortAlign == PortAlign.LEFT ? LeftPropNamePortOffset : 0)));
            if (prop != null)
                port.Label.Text = prop.GetValueString();
        }

        #endregion

        #region Values

        /// <summary>The value of the property with the name.</summary>
        public T GetValue<T>(string propertyName)
        {
            object value = GetPropertyValue(propertyName);
            return value is T ? (T)value : default(T);
        }

        /// <summary>The value of the numbered property of a band or channel: index 0 is prefix + "1".</summary>
        public T GetValue<T>(string prefix, int index)
        {
            return GetValue<T>(prefix + (index + 1));
        }

        /// <summary>The definition of the block (the older name).</summary>
        protected NodeInfo Info
        {
            get { return NodeInfo; }
        }

        #endregion

        #region Shape

        /// <summary>The bank property lists of blocks with banks (one collection per bank).</summary>
        protected List<CreatorPropertyCollection> BankPropertyList { get; } = new List<CreatorPropertyCollection>();

        /// <summary>Set while a subclass moves ports itself: the layout leaves the ports alone.</summary>
        protected bool skipUpdatePortObjectBounds;
        protected bool ignoreUpdatingPortObjectsBounds;

        /// <summary>Whether the label is drawn inside the body instead of below it.</summary>
        public virtual bool IsLabelInside
        {
            get { return false; }
        }

        public virtual float TopPortLabelHeight
        {
            get { return topPorts.Count > 0 ? PORT_PITCH : 0f; }
        }

        public virtual float BottomPortLabelHeight
        {
            get { return bottomPorts.Count > 0 ? PORT_PITCH : 0f; }
        }

        public int[] LeftPortSpacingArray
        {
            get { return GetPortSpacingArray(PortAlign.LEFT); }
            set { SetPortSpacingArray(PortAlign.LEFT, value); }
        }

        public int[] RightPortSpacingArray
        {
            get { return GetPortSpacingArray(PortAlign.RIGHT); }
            set { SetPortSpacingArray(PortAlign.RIGHT, value); }
        }

        public int[] TopPortSpacingArray
        {
            get { return GetPortSpacingArray(PortAlign.TOP); }
            set { SetPortSpacingArray(PortAlign.TOP, value); }
        }

        public int[] BottomPortSpacingArray
        {
            get { return GetPortSpacingArray(PortAlign.BOTTOM); }
            set { SetPortSpacingArray(PortAlign.BOTTOM, value); }
        }

        public void SetPortSpacingArray(PortAlign align, int[] spacing)
        {
            if (spacing == null)
                portSpacing.Remove(align);
            else
                portSpacing[align] = spacing;
            UpdateAfterSpacingTransaction();
        }

        /// <summary>Sets the spacing (in port pitches) before one port.</summary>
        public void SetPortSpacing(PortAlign align, int portIndex, int spacing)
        {
            int count = Math.Max(GetPorts(align).Count, portIndex + 1);
            int[] spacingArray = GetPortSpacingArray(align) ?? new int[count];
            if (spacingArray.Length < count)
                Array.Resize(ref spacingArray, count);
            spacingArray[portIndex] = Math.Max(0, spacing);
            SetPortSpacingArray(align, spacingArray);
        }

        public NodePort GetTopPort(int index)
        {
            return topPorts[index];
        }

        public NodePort GetBottomPort(int index)
        {
            return bottomPorts[index];
        }

        protected virtual void UpdateBottomPorts()
        {
            LayoutChildren(null);
        }

        public void UpdateChildObjectsBounds()
        {
            LayoutChildren(null);
        }

        /// <summary>The frame of the block: its body.</summary>
        public RectangleF GetFrameBounds()
        {
            return GetPortBaseBounds();
        }

        /// <summary>Gives the body these bounds and lays the rest out around it.</summary>
        public void ChangeBoundsForcibly(RectangleF bounds)
        {
            if (Body == null)
                return;
            Body.Bounds = bounds;
            LayoutChildren(null);
        }

        protected virtual float CalculateBodyWidth()
        {
            return NodeInfo != null && NodeInfo.BodyInfo != null && NodeInfo.BodyInfo.Size.Width > 0 ? NodeInfo.BodyInfo.Size.Width : DefaultBodyWidth;
        }

        public void SetBodyWidth()
        {
            SetBodyWidth(CalculateBodyWidth());
        }

        public void SetBodyWidth(float width)
        {
            if (Body == null)
                return;
            Body.Width = width;
            LayoutChildren(null);
        }

        #endregion

        #region Levels

        /// <summary>The colour of the level indicator of the block.</summary>
        private Color levelColor = Color.Empty;

        public virtual Color LevelColor
        {
            get { return levelColor; }
            set
            {
                levelColor = value;
                UpdatedLevelColor();
            }
        }

        /// <summary>The device reported new levels for the block.</summary>
        protected virtual void UpdatedLevelValues()
        {
            UpdatedLevelColor();
        }

        protected virtual void UpdatedLevelColor()
        {
            InvalidateViews();
        }

        #endregion
    }
}
