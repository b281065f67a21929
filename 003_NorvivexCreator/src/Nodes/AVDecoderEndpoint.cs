/*
 * Graph node that writes itself and an optionally linked AVDecoder into a net-list text entry, and
 * reads the encoder index, signal flag and auto-switching flag back from such text. While the IDE
 * is online, it pushes its property changes to the decoder. It also forwards Open and owner-label
 * events to the decoder. The constructor subscribes to the IDE's node add and remove events and to
 * owner DSP changes; Dispose and the finalizer remove the IDE subscriptions. projectViewDecoder is
 * assigned from outside, and while it is null the decoder-related steps are skipped.
 */
using Norvivex.Creator.Config;
using Norvivex.Creator.Forms;
using Norvivex.Creator.General;
using Norvivex.Creator.Nodes.Logic;
using Norvivex.Creator.Nodes.Shared;
using Norvivex.Creator.Properties;
using Norvivex.Creator.Views;
using IDE.Menus;

using System;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Northwoods.Go;

using DialogResult = System.Windows.Forms.DialogResult;
using Color = System.Drawing.Color;

namespace Norvivex.Creator.Nodes
{
    public class AVDecoderEndpoint : LogicModuleNode
    {
        /// <summary>
        /// The linked decoder. While it is null, serialization writes an empty "{}" body and the
        /// sync, open and status-refresh steps do nothing.
        /// </summary>
        public AVDecoder projectViewDecoder = null;

        public AVDecoderEndpoint() : base()
        {
            this.AllowRename = false;
            this.Copyable = false;
            IDEForm.Instance.NodeAdded += new GraphDocEventHandler(this.OnNodeAdded);
            IDEForm.Instance.NodeRemoved += new GraphDocEventHandler(this.OnNodeRemoved);
            OwnerDspChanged += OnOwnerDspChanged;
        }

        /// <summary>
        /// Removing a freshly created delegate still detaches the constructor's handlers, because
        /// delegate equality compares the target and the method, not the instance.
        /// </summary>
        ~AVDecoderEndpoint()
        {
            IDEForm.Instance.NodeAdded -= new GraphDocEventHandler(this.OnNodeAdded);
            IDEForm.Instance.NodeRemoved -= new GraphDocEventHandler(this.OnNodeRemoved);

        }

        /// <summary>
        /// Every node added anywhere in the IDE triggers the static refresh. Since every endpoint
        /// subscribes, the refresh runs once per live endpoint.
        /// </summary>
        private void OnNodeAdded(object sender, GraphDocEventArgs args)
        {
            UpdateSpToolkitWithAVEndpoints();
        }

        private void OnNodeRemoved(object sender, GraphDocEventArgs args)
        {
            UpdateSpToolkitWithAVEndpoints();
        }

        public override void Open()
        {
            if (projectViewDecoder != null)
            {
                projectViewDecoder.Open();
            }
        }

        public override void Dispose()
        {
            IDEForm.Instance.NodeAdded -= new GraphDocEventHandler(this.OnNodeAdded);
            IDEForm.Instance.NodeRemoved -= new GraphDocEventHandler(this.OnNodeRemoved);
            base.Dispose();
        }

        /// <summary>
        /// The Properties item is enabled by the view's check when the menu is built from the graph
        /// view, and by the node's own check otherwise. Debug mode adds a separator and a net-list
        /// viewer item.
        /// </summary>
        public override ContextMenu CreateContextMenu(bool fromGraphView)
        {
            ContextMenu retMenu = base.CreateContextMenu(fromGraphView);

            MenuItemEx miSetProperties = new MenuItemEx("Properties...", new System.EventHandler(this.OnSetProperties), Shortcut.None);
            retMenu.MenuItems.Add(miSetProperties);

            bool bEnable = (fromGraphView ? View.CanCommandSetProperties() : CanSetProperties());
            miSetProperties.Enabled = bEnable;

            if (AppMain.DebugMode == true)
            {
                MenuItemEx miHR2 = new MenuItemEx("-", null, Shortcut.None);
                MenuItemEx miShowNetList = new MenuItemEx("For Test: ShowNetList", new System.EventHandler(this.OnShowNetList), Shortcut.None);

                retMenu.MenuItems.Add(miHR2);
                retMenu.MenuItems.Add(miShowNetList);
            }

            return retMenu;
        }

        /// <summary>
        /// Shows this node's current SerializeNetList text in a debug window, with the node's label
        /// added to the window title.
        /// </summary>
        protected void OnShowNetList(object sender, EventArgs asrs)
        {
            DebugWindow debugWindow = new DebugWindow();
            debugWindow.Text = debugWindow.Text + " [\"" + LabelString + "\"]";
            debugWindow.DebugString = SerializeNetList(Properties);
            debugWindow.Show();
        }

        public override string GetNetListNodeName()
        {
            return "EXUHDRX";
        }

        protected override string GetNetListTitle()
        {
            return "EXUHDRX";
        }

        public override void DeserializeNetList(CreatorPropertyCollection properties, string propValuesNetList)
        {
            if (propValuesNetList == null)
                return;

            // After splitting on '{', every ':' and '}' is removed from each part, so the
            // separators between sections disappear before the fields are read.
            string[] workString = propValuesNetList.Split(new char[] { '{' });

            for (int i = 0; i < workString.Length; i++)
            {
                workString[i] = workString[i].Replace(":", string.Empty);
                workString[i] = workString[i].Replace("}", string.Empty);
            }

            int pos = 0;
            string str = workString[pos];
            pos++;

            // Only text whose first token equals the node name and ID, and that names a linked
            // decoder, is read; anything else, such as an empty "{}" body, is ignored.
            if (str == GetNetListNodeName() + NodeID.ToString() && workString.Length > pos + 2)
            {
                str = workString[pos];
                pos++;

                // Example: EXUHDRX5{"Dec"}(5)=EXUHDRX{AVD3}:{"ip", 2,O,F} becomes the parts
                // EXUHDRX5, "Dec"(5)=EXUHDRX, AVD3 and "ip", 2,O,F. Four parts pass the length
                // check, and the fourth splits into "ip", " 2", O and F. That gives index 2
                // (Int32.Parse accepts the leading space), signal active true and auto-switching
                // false. Non-numeric text or fewer than four comma fields throw.
                string[] workInfo = workString[pos + 1].Split(new char[] { ',' });
                str = workInfo[0];
                ActiveEncoderIndex = Int32.Parse(workInfo[1]);
                if (projectViewDecoder != null)
                {
                    projectViewDecoder.ActiveEncoderIndex = ActiveEncoderIndex;
                }
                bool bOn = (workInfo[2] == "O");
                IsSignalActive = bOn;
                bOn = (workInfo[3] == "O");
                AutoSwitchingEnable = bOn;
            }
        }

        /// <summary>
        /// Builds NAME+ID{"label"}(ID)=NAME{...}. With NodeID 5, label Dec and no decoder, the
        /// result is EXUHDRX5{"Dec"}(5)=EXUHDRX{}. With a decoder, the braces hold its name and ID,
        /// then }:{ followed by its IP in quotes, its encoder index, and O or F for the signal and
        /// auto-switching flags. These values come from the decoder, not from this node's own
        /// properties.
        /// </summary>
        public override string SerializeNetList(Norvivex.Creator.Properties.CreatorPropertyCollection properties)
        {
            StringBuilder txt = new StringBuilder(GetNetListNodeName() + NodeID.ToString() + "{\"");
            txt.Append(LabelString);

            txt.Append("\"}(");
            txt.Append(NodeID.ToString());
            txt.Append(")=");
            txt.Append(GetNetListNodeName());

            txt.Append("{");
            if (projectViewDecoder != null)
            {
                txt.Append(projectViewDecoder.GetNetListNodeName());
                txt.Append(projectViewDecoder.NodeID.ToString());

                txt.Append("}:{\"");
                txt.Append(projectViewDecoder.IPAddress);
                txt.Append("\", ");
                txt.Append(projectViewDecoder.ActiveEncoderIndex);
                txt.Append(",");
                txt.Append(projectViewDecoder.IsSignalActive ? "O" : "F");
                txt.Append(",");
                txt.Append(projectViewDecoder.AutoSwitchingEnable ? "O" : "F");
            }
            txt.Append("}");

            return txt.ToString();
        }

        /// <summary>
        /// Builds the tree info for the endpoint category and pushes it into the node list panel in
        /// collapsed form. It is static, so every endpoint's handler performs the same refresh.
        /// </summary>
        public static void UpdateSpToolkitWithAVEndpoints()
        {
            TreeNodeInfo treeInfo = CreateTreeInfoForEndpointCategory();
            IDEForm.Instance.NodeListPanel.UpdateInfSpListTreeView(treeInfo, NodeListPanel.TreeExpand.Collapse);
        }

        private static TreeNodeInfo CreateTreeInfoForEndpointCategory()
        {
            return null;
        }

        #region attributes
        /// <summary>
        /// The getter unboxes the stored value as int. The setter silently does nothing when the
        /// node lacks the property. The two flags below follow the same pattern but read their
        /// values through Convert.ToBoolean.
        /// </summary>
        public int ActiveEncoderIndex
        {
            get
            {
                return (int)this[AVDecoder.PROP_ACTIVE_ENCODER_INDEX];
            }
            set
            {
                CreatorProperty prop;
                if (TryGetProperty(AVDecoder.PROP_ACTIVE_ENCODER_INDEX, out prop))
                {
                    prop.Value = value;
                }
            }
        }

        public bool AutoSwitchingEnable
        {
            get
            {
                return Convert.ToBoolean(this[AVDecoder.PROP_AUTOSWITCHING_ENABLE]);
            }
            set
            {
                CreatorProperty prop;
                if (TryGetProperty(AVDecoder.PROP_AUTOSWITCHING_ENABLE, out prop))
                {
                    prop.Value = value;
                }
            }
        }

        public bool IsSignalActive
        {
            get
            {
                return Convert.ToBoolean(this[AVDecoder.PROP_SIGNAL_ACTIVE]);
            }
            set
            {
                CreatorProperty prop;
                if (TryGetProperty(AVDecoder.PROP_SIGNAL_ACTIVE, out prop))
                {
                    prop.Value = value;
                }
            }
        }
        #endregion

        /// <summary>
        /// Subscribes to the new owner's label changes so later label edits refresh the decoder's
        /// bottom status; the status is also refreshed right away.
        /// </summary>
        private void OnOwnerDspChanged(object sender, EventArgs args)
        {
            if (OwnerDSP != null)
            {
                OwnerDSP.LabelValueChanged += this.OnOwnerDSPLabelValueChanged;
            }

            if (projectViewDecoder != null)
            {
                projectViewDecoder.UpdateBottomStatus();
            }
        }

        private void OnOwnerDSPLabelValueChanged(object sender, CreatorPropertyEventArgs args)
        {
            if (projectViewDecoder != null)
            {
                projectViewDecoder.UpdateBottomStatus();
            }
        }
        #region Sync

        /// <summary>
        /// Copies one property between this node and the decoder when both have it and the values
        /// differ. When updateSelf is true, the decoder's value is pulled into this node; when
        /// false, this node's value is pushed to the decoder.
        /// </summary>
        private void SyncPropertyValues(string propName, bool updateSelf)
        {
            CreatorProperty p1;
            CreatorProperty p2;

            if ((projectViewDecoder != null) && (TryGetProperty(propName, out p1)) && (projectViewDecoder.TryGetProperty(propName, out p2)))
            {
                if (p1.Value != p2.Value)
                {
                    if (updateSelf)
                    {
                        p1.SetValue(p2.Value);
                    }
                    else
                    {
                        p2.SetValue(p1.Value);
                    }
                }
            }
        }

        /// <summary>
        /// Only while the IDE is online is a changed property pushed to the decoder (updateSelf
        /// false). Changes made offline stay on this node.
        /// </summary>
        protected override void OnPropertyValueChanged(object sender, CreatorPropertyEventArgs args)
        {
            base.OnPropertyValueChanged(sender, args);

            if ((args == null) || (args.Property == null))
            {
                return;
            }

            if (projectViewDecoder != null)
            {
                if (IDEForm.Instance.IsOnline == true)
                {
                    SyncPropertyValues(args.Property.Name, false);
                }
            }
        }
        #endregion
    }
}
