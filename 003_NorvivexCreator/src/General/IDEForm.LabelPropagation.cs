/*
 * Scans a saved project's XML for CRR nodes whose room layout cannot be rebuilt from its
 * rectangles, and keeps the label propagation controls in step with one another. Those controls
 * are the direction combo box, the direction menu items and the parent menu item. The parent item
 * counts as on when it carries a check icon, not when its Checked flag is set;
 * IndicateLabelPropagationIcon sets that icon. Combo box positions 0 to 5 map to direction command
 * types in SelectDirectionMenu and back in SelectDirectionCombo, so both switches and
 * _directionValList must keep one order. Further handlers toggle mass propagation, realtime EQ and
 * label visibility on single-channel blocks.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;
using System.Xml;
using Norvivex.Creator.Config;
using Norvivex.Creator.Controls;
using Norvivex.Creator.General;
using Norvivex.Creator.General.ProjectFile;
using Norvivex.Creator.Nodes;
using Norvivex.Creator.Nodes.IO;
using Norvivex.Creator.Nodes.Shared;
using Norvivex.Creator.Properties;
using IDE.Menus;
using Newtonsoft.Json;
using Northwoods.Go;
using Serilog;

using MenuItemEx = IDE.Menus.MenuItemEx;
using MessageBoxIcon = System.Windows.Forms.MessageBoxIcon;
using MessageBox = System.Windows.Forms.MessageBox;
using ToolTip = System.Windows.Forms.ToolTip;
using KeyEventArgs = System.Windows.Forms.KeyEventArgs;
using Point = System.Drawing.Point;
using Path = System.Windows.Shapes.Path;
using Brushes = System.Windows.Media.Brushes;
using File = System.IO.File;
using static Norvivex.Creator.General.ProjectFile.ProjectFileDeserializer;
using System.Xml.Linq;
using IDE.WinControls;

namespace Norvivex.Creator.General
{
    public partial class IDEForm : Form
    {
        /// <summary>
        /// Returns true at the first CRR whose saved room path is a combined geometry that
        /// CanRestoreLayout rejects once it is rebuilt from its large rectangles; otherwise returns
        /// false. The flag stays true while nodes are created and properties are set during the
        /// scan.
        /// </summary>
        private bool IncludesNonRectangle(XmlNode xmlNode)
        {
            // The flag is reset before every return, whether or not the scan finds a node.
            ProjectFileDeserializer.IsDeserializing = true;

            // Only the direct children of the "Nodes" element are scanned; with no such element
            // the method returns false at once.
            if (xmlNode["Nodes"] != null)
            {
                foreach (XmlNode subNode in xmlNode["Nodes"])
                {
                    XmlAttribute attr = subNode.Attributes["className"];
                    // A missing className attribute gives an empty string, which matches no class
                    // name, so that element is skipped.
                    string qualifiedName = (attr == null || attr.Value == null ? string.Empty : attr.Value);

                    AbstractNode newNode = null;

                    // Elements of any other class fall through with no work done.
                    if (qualifiedName.Equals("Norvivex.Creator.Nodes.CRR"))
                    {
                        NodeInfo clonedInfo;
                        int crrType, crrLeftPortCount, crrRightPortCount;

                        // The three out values are the CRR type and its left and right port
                        // counts; a count of -1 means none was given and is handled below.
                        ProjectFileDeserializer.GetTypeAndPortCount(subNode,
                            out crrType, out crrLeftPortCount, out crrRightPortCount);

                        // Fetches the registered node info and clones it first, so the property
                        // values set below change only the clone.
                        clonedInfo = ProjectConfiguration.NodesInfo.GetNodeInfo(qualifiedName, 0);
                        // The clone keeps the registered port counts so the port infos exist
                        // before labels are written into them.
                        clonedInfo = clonedInfo.Clone(clonedInfo.LeftPortInfo != null ? clonedInfo.LeftPortInfo.Count : 0
                            , clonedInfo.RightPortInfo != null ? clonedInfo.RightPortInfo.Count : 0
                            , clonedInfo.TopPortInfo != null ? clonedInfo.TopPortInfo.Count : 0
                            , clonedInfo.BottomPortInfo != null ? clonedInfo.BottomPortInfo.Count : 0);
                        // The property infos are cloned one by one, so the values assigned in the
                        // loop below stay out of the registered list.
                        clonedInfo.NodePropertyInfoList = clonedInfo.NodePropertyInfoList.Select(item => item.Clone()).ToList();

                        if (subNode["Properties"] != null)
                        {
                            // First pass: copies selected saved properties into the cloned info,
                            // so CreateInstance builds the node with them. Each value is parsed to
                            // its property type; for example "true" goes through Boolean.Parse and
                            // "4" goes through Int32.Parse.
                            foreach (XmlNode childNode in subNode["Properties"].Cast<XmlNode>().Where(childNode => childNode.Name == "Property"))
                            {
                                string name = childNode.Attributes["name"].Value;
                                string value = childNode.Attributes["value"].Value;

                                if (name.Equals("telSrcList"))
                                {
                                    clonedInfo.NodePropertyInfoList.Find(item => item.Name.Equals("telSrcList")).Value = value;
                                }
                                if (name.Equals("rmNonMicSrc"))
                                {
                                    clonedInfo.NodePropertyInfoList.Find(item => item.Name.Equals("rmNonMicSrc")).Value = Boolean.Parse(value);
                                }
                                if (name.Equals("auxSrcList"))
                                {
                                    clonedInfo.NodePropertyInfoList.Find(item => item.Name.Equals("auxSrcList")).Value = value;
                                }
                                if (name.Equals("teleconInputs"))
                                {
                                    clonedInfo.NodePropertyInfoList.Find(item => item.Name.Equals("teleconInputs")).Value = Int32.Parse(value);
                                }
                                if (name.Equals("micInputs"))
                                {
                                    clonedInfo.NodePropertyInfoList.Find(item => item.Name.Equals("micInputs")).Value = Int32.Parse(value);
                                }
                                if (name.Equals("voiceLift"))
                                {
                                    clonedInfo.NodePropertyInfoList.Find(item => item.Name.Equals("voiceLift")).Value = Int32.Parse(value);
                                }
                                if (name.Equals("rmCount"))
                                {
                                    clonedInfo.NodePropertyInfoList.Find(item => item.Name.Equals("rmCount")).Value = Int32.Parse(value);
                                }
                                if (name.Equals("auxCount"))
                                {
                                    clonedInfo.NodePropertyInfoList.Find(item => item.Name.Equals("auxCount")).Value = Int32.Parse(value);
                                }
                                if (name.Equals("leftLabelList"))
                                {
                                    // Label lists split on commas, so "Mic 1,Mic 2" gives two
                                    // labels, and an empty value gives one empty label.
                                    clonedInfo.LeftPortInfo.LabelList = value.Split(',');
                                }
                                if (name.Equals("rightLabelList"))
                                {
                                    clonedInfo.RightPortInfo.LabelList = value.Split(',');
                                }
                                if (name.Equals("frontEnable"))
                                {
                                    clonedInfo.NodePropertyInfoList.Find(item => item.Name.Equals("frontEnable")).Value = Boolean.Parse(value);
                                }
                                if (name.Equals("frontSrc"))
                                {
                                    clonedInfo.NodePropertyInfoList.Find(item => item.Name.Equals("frontSrc")).Value = Boolean.Parse(value);
                                }
                                if (name.Equals("prgEnable"))
                                {
                                    clonedInfo.NodePropertyInfoList.Find(item => item.Name.Equals("prgEnable")).Value = Boolean.Parse(value);
                                }
                                if (name.Equals("prgSrc"))
                                {
                                    clonedInfo.NodePropertyInfoList.Find(item => item.Name.Equals("prgSrc")).Value = Boolean.Parse(value);
                                }
                                if (name.Equals("aecRefSpkrZone"))
                                {
                                    clonedInfo.NodePropertyInfoList.Find(item => item.Name.Equals("aecRefSpkrZone")).Value = Boolean.Parse(value);
                                }
                            }
                        }

                        // After the property pass the info is cloned again from its current port
                        // counts. Only after that do the saved counts overwrite them.
                        clonedInfo = clonedInfo.Clone(clonedInfo.LeftPortInfo != null ? clonedInfo.LeftPortInfo.Count : 0
                            , clonedInfo.RightPortInfo != null ? clonedInfo.RightPortInfo.Count : 0
                            , clonedInfo.TopPortInfo != null ? clonedInfo.TopPortInfo.Count : 0
                            , clonedInfo.BottomPortInfo != null ? clonedInfo.BottomPortInfo.Count : 0);

                        // A count of -1 keeps the registered count; for example, a saved left
                        // count of 6 replaces whatever the clone held.
                        if (crrLeftPortCount != -1 && clonedInfo.LeftPortInfo != null)
                        {
                            clonedInfo.LeftPortInfo.Count = crrLeftPortCount;
                        }

                        if (crrRightPortCount != -1 && clonedInfo.RightPortInfo != null)
                        {
                            clonedInfo.RightPortInfo.Count = crrRightPortCount;
                        }

                        newNode = AbstractNode.CreateInstance(clonedInfo, null);

                        // A CRR node gets a second pass over every saved property and then the
                        // layout test; any other node type just moves on to the next element.
                        if (newNode is CRR crrNode)
                        {
                            // Set properties for the deserialized object
                            if (subNode["Properties"] != null)
                            {
                                // Get the unserializable property attribute before setting values
                                //   This value is used in deserializing but does not exist in the
                                //   object until now.
                                UnserializablePropertyAttribute.Get(newNode);

                                foreach (XmlNode childNode in subNode["Properties"].Cast<XmlNode>().Where(sub => sub.Name == "Property"))
                                {
                                    if (childNode.Attributes != null)
                                    {
                                        // The guard above means a name is always read here;
                                        // GetName falls back to an empty string only when an
                                        // element has no attributes.
                                        string propertyName = GetName(childNode);
                                        string propertyValue = childNode.Attributes["value"].Value;

                                        CreatorProperty CRRProperty = crrNode.Properties[propertyName];
                                        // A property the node does not expose looks up as null and
                                        // is skipped.
                                        if (CRRProperty != null)
                                        {
                                            if (propertyName.Equals("label"))
                                            {
                                                // A label is cut at its first CRLF, so "Room
                                                // A\r\nFloor 2" is stored as "Room A".
                                                var line = propertyValue.IndexOf("\r\n");
                                                if (line >= 0)
                                                {
                                                    propertyValue = propertyValue.Remove(line, propertyValue.Length - line);
                                                }
                                            }
                                            CRRProperty.SetValue(propertyValue);
                                        }
                                    }
                                }
                            }

                            // Test if room layout contains non-rectangle shape
                            var resultPath = crrNode.GetPropertyValue("roomPath").ToString();
                            // The string stored in "roomPath" is turned back into a Path. Only a
                            // CombinedGeometry is tested below; a null path or a single geometry
                            // lets the scan go on.
                            var oldPath = (Path)crrNode.DeserializeRoomState(resultPath);

                            if (oldPath?.Data is CombinedGeometry gList)
                            {
                                // The dictionary is emptied before SetOriginalRectangleDictionary
                                // fills it from the combined geometry, so only this layout's
                                // rectangles are in it.
                                crrNode.originalRectangleDic.Clear();
                                crrNode.SetOriginalRectangleDictionary(gList);

                                var reboundList = new List<Path>();
                                foreach (var rectangle in crrNode.originalRectangleDic.Values)
                                {
                                    // Rectangles under 30 on either side are dropped. For example,
                                    // 40 by 20 is left out, while 30 by 30 is kept and wrapped in
                                    // a white Path for CanRestoreLayout.
                                    if (rectangle.Bounds.Width >= 30 && rectangle.Bounds.Height >= 30)
                                    {
                                        var path = new Path();
                                        path.Fill = Brushes.White;
                                        path.Stroke = Brushes.White;
                                        path.StrokeThickness = 0.5;
                                        path.Data = rectangle;
                                        reboundList.Add(path);
                                    }
                                }
                                // The first CRR that fails ends the scan; the flag is cleared
                                // before returning true.
                                if (!crrNode.CanRestoreLayout(reboundList))
                                {
                                    ProjectFileDeserializer.IsDeserializing = false;
                                    return true;
                                }
                            }

                            // A CRR that passes moves the scan to the next element.
                            continue;
                        }
                    }
                }
            }
            // Reached when no CRR failed the test or there was nothing to scan.
            ProjectFileDeserializer.IsDeserializing = false;
            return false;
        }

        /// <summary>
        /// Reads the "name" attribute, or returns an empty string when the element has no attribute
        /// collection.
        /// </summary>
        private static string GetName(XmlNode xmlNode)
        {
            if (xmlNode.Attributes != null) { return xmlNode.Attributes["name"].Value; }
            return String.Empty;
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            // Brings the form to the front once it is first shown.
            Activate();
        }

        /// <summary>
        /// Caches the parent menu item and rebuilds the list of direction items that every
        /// checked-item lookup in this file searches. The parent is replaced only when it is found,
        /// so an earlier value survives a failed lookup. Child items are added in the order of
        /// LabelPropagationCommandTypes, and any command with no menu item is skipped.
        /// </summary>
        public void InitializeLabelPropagationItemList()
        {
            MenuItemEx parentItem = FindMenuItem(CommandType.TOOLS_LABEL_PROPAGATION);
            if (parentItem != null)
            {
                LabelPropagationParentItem = parentItem;
            }

            LabelPropagationChildItems.Clear();
            foreach (var commandType in LabelPropagationCommandTypes)
            {
                MenuItemEx item = Instance.FindMenuItem(commandType);
                if (item != null)
                {
                    LabelPropagationChildItems.Add(item);
                }
            }
        }

        public void InitializeShowLabelsMenu()
        {
        }

        public void InitializeMassPropagation()
        {
            // Mass propagation starts off; OnMassPropagation toggles it and DoMassPropagation is
            // reached only while it is on.
            EnableMassPropagation = false;
        }


        /// <summary>
        /// Builds the direction combo box from _directionValList, selects the off entry and wires
        /// its handlers. DropDownStyle is assigned twice; the later DropDownList value wins, so
        /// only list entries can be chosen. The tooltip used by the mouse handlers is created here,
        /// so those handlers need this call first.
        /// </summary>
        private IDE.WinControls.TextComboBox CreateDirectionBox()
        {
            var comboBoxDirection = new TextComboBox(true);
            comboBoxDirection.Items.AddRange(_directionValList.ToArray());
            comboBoxDirection.SelectedItem = COMBO_LABEL_PROPAGATION_OFF;
            comboBoxDirection.SelectedIndexChanged += OnDirectionSelectedIndexChanged;
            comboBoxDirection.KeyUp += OnDirectionKeyUp;
            comboBoxDirection.LostFocus += OnDirectionLostFocus;
            comboBoxDirection.DropDownStyle = ComboBoxStyle.DropDown;
            comboBoxDirection.MouseEnter += OnDisplayTooltipMouseEnter;
            comboBoxDirection.MouseLeave += OnDisplayTooltipMouseLeave;
            comboBoxDirection.DropDownStyle = ComboBoxStyle.DropDownList;

            DirectionToolTip = new ToolTip();
            DirectionToolTip.UseFading = true;
            return comboBoxDirection;
        }

        private void OnDisplayTooltipMouseEnter(object sender, EventArgs args)
        {
            DirectionToolTip.Hide(this);
            // The tooltip is hidden first so that entering again restarts it. It is then shown 50
            // right and 80 below the combo box's location, for 3000 ms.
            var p = new Point(_comboBoxDirection.Location.X + 50, _comboBoxDirection.Location.Y + 80);
            DirectionToolTip.Show(TEXT_LABEL_PROPAGATION, this, p, 3000);
        }

        private void OnDisplayTooltipMouseLeave(object sender, EventArgs args)
        {
            DirectionToolTip.Hide(this);
        }

        /// <summary>
        /// Losing focus commits the typed text as the selected item, the same as pressing Return in
        /// OnDirectionKeyUp.
        /// </summary>
        private void OnDirectionLostFocus(object sender, EventArgs args)
        {
            UpdateDirection();
        }

        private void OnDirectionKeyUp(object sender, KeyEventArgs args)
        {
            Keys k = args.KeyData;

            if (k == Keys.Return)
            {
                UpdateDirection();
            }
        }

        private void OnDirectionSelectedIndexChanged(object sender, EventArgs args)
        {
            // Setting SelectedItem below raises this event again; the flag makes that nested call
            // return at once.
            if (_isDirectionChanging) return;

            // The selection is taken before it is updated, so the mass propagation test below sees
            // the old value.
            var prevSelItem = _previousDirectionSelection;

            _isDirectionChanging = true;
            _comboBoxDirection.SelectedItem = _comboBoxDirection.Text;
            _previousDirectionSelection = _comboBoxDirection.SelectedItem;
            // Mirrors the new index onto the menu items and the parent icon, then sends focus back
            // to the diagram view.
            SelectDirectionMenu(_comboBoxDirection.SelectedIndex);
            DirectionToolTip.Hide(this);
            CurrentView.Focus();
            _isDirectionChanging = false;

            // Mass propagation runs only offline with the feature on, and only when the choice
            // moves from off to all downstream or to all upstream signals; moving from another
            // direction does not trigger it.
            if (!IsOnline && EnableMassPropagation
                && prevSelItem.Equals(COMBO_LABEL_PROPAGATION_OFF))
            {
                if (_comboBoxDirection.SelectedItem.Equals(COMBO_ALL_DOWNSTREAM_SIGNALS)
                    || _comboBoxDirection.SelectedItem.Equals(COMBO_ALL_UPSTREAM_SIGNALS))
                {
                    DoMassPropagation();
                }
            }
        }

        private void UpdateDirection()
        {
            // Makes the typed text the selected item, the same way OnDirectionSelectedIndexChanged
            // does.
            _comboBoxDirection.SelectedItem = _comboBoxDirection.Text;
            _comboBoxDirection.EndUpdate();
        }

        /// <summary>
        /// Synchronize a combo box setting with the menu item check state
        /// </summary>
        private void SelectDirectionCombo(CommandType type)
        {
            // Called before the combo box exists, this does nothing.
            if (this._comboBoxDirection == null)
            {
                return;
            }

            // Each case picks the _directionValList entry at the same position SelectDirectionMenu
            // uses; for example, first upstream signals selects entry 5. Other command types leave
            // the selection as it is.
            switch (type)
            {
                case CommandType.TOOLS_LABEL_PROPAGATION_OFF:
                    _comboBoxDirection.SelectedItem = _directionValList[0];
                    break;
                case CommandType.TOOLS_ALL_DOWNSTREAM_SIGNALS:
                    _comboBoxDirection.SelectedItem = _directionValList[1];
                    break;
                case CommandType.TOOLS_ALL_UPSTREAM_SIGNALS:
                    _comboBoxDirection.SelectedItem = _directionValList[2];
                    break;
                case CommandType.TOOLS_ALL_UPSTREAM_AND_DOWNSTREAM_SIGNALS:
                    _comboBoxDirection.SelectedItem = _directionValList[3];
                    break;
                case CommandType.TOOLS_FIRST_DOWNSTREAM_SIGNALS:
                    _comboBoxDirection.SelectedItem = _directionValList[4];
                    break;
                case CommandType.TOOLS_FIRST_UPSTREAM_SIGNALS:
                    _comboBoxDirection.SelectedItem = _directionValList[5];
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Synchronize a index selected by combo box with the command type
        /// </summary>
        public void SelectDirectionMenu(int index)
        {
            CommandType type = CommandType.UNKNOWN;
            // An index outside 0 to 5 leaves UNKNOWN. That is not the off type, so the parent icon
            // is still set.
            switch (index)
            {
                case 0:
                    type = CommandType.TOOLS_LABEL_PROPAGATION_OFF;
                    break;
                case 1:
                    type = CommandType.TOOLS_ALL_DOWNSTREAM_SIGNALS;
                    break;
                case 2:
                    type = CommandType.TOOLS_ALL_UPSTREAM_SIGNALS;
                    break;
                case 3:
                    type = CommandType.TOOLS_ALL_UPSTREAM_AND_DOWNSTREAM_SIGNALS;
                    break;
                case 4:
                    type = CommandType.TOOLS_FIRST_DOWNSTREAM_SIGNALS;
                    break;
                case 5:
                    type = CommandType.TOOLS_FIRST_UPSTREAM_SIGNALS;
                    break;
                default: break;
            }

            // Only the first checked child is cleared, before the new type is checked.
            UncheckedChildMenuItems();

            ChangeCommandCheckedState(type, true);
            if (type != CommandType.TOOLS_LABEL_PROPAGATION_OFF)
            {
                // The notice appears only while the icon is absent, that is when propagation goes
                // from off to on; the icon is set right after.
                if (!GetCurrentCheckedParentItem())
                {
                    MessageBox.Show("Enabling label propagation will not affect labels that were changed while label propagation was disabled."
                        , TEXT_LABEL_PROPAGATION, MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                IndicateLabelPropagationIcon(enable: true);
            }
            else
            {
                IndicateLabelPropagationIcon(enable: false);
            }
        }

        /// <summary>
        /// Steps the direction one place with wrap-around. With six entries, incrementing from 5
        /// gives 0 and decrementing from 0 gives 5.
        /// </summary>
        public void SelectDirectionCycle(bool increment)
        {
            var selectedIndex = _comboBoxDirection.SelectedIndex;
            var lastIndex = _comboBoxDirection.Items.Count - 1;
            int menuIndex = 0;
            int firstIndex = 0;

            if (increment)
            {
                selectedIndex = selectedIndex == lastIndex ? firstIndex : selectedIndex + 1;
                menuIndex = selectedIndex;
            }
            else
            {
                selectedIndex = selectedIndex == firstIndex ? lastIndex : selectedIndex - 1;
                menuIndex = selectedIndex;
            }

            SelectDirectionMenu(menuIndex);

            // The combo box is updated from the menu item that ended up checked. If none is
            // checked, or its caption maps to no command, the combo box keeps its old selection.
            MenuItemEx menuItem = GetCurrentCheckedChildItem();
            if (menuItem == null)
            {
                return;
            }

            CommandType type = GetCommandType(menuItem);
            if (type == CommandType.UNKNOWN)
            {
                return;
            }

            SelectDirectionCombo(type);
        }

        /// <summary>
        /// Maps a menu item to its command by caption, accepting both the main menu text and the
        /// context menu text of each direction. A caption matching neither gives UNKNOWN, so
        /// captions and these constants must agree.
        /// </summary>
        public CommandType GetCommandType(MenuItemEx menuItem)
        {
            if (menuItem.Text.Equals(TEXT_LABEL_PROPAGATION))
            {
                return CommandType.TOOLS_LABEL_PROPAGATION;
            }
            if (menuItem.Text.Equals(TEXT_LABEL_PROPAGATION_OFF))
            {
                return CommandType.TOOLS_LABEL_PROPAGATION_OFF;
            }
            if (menuItem.Text.Equals(TEXT_ALL_DOWNSTREAM_SIGNALS) ||
                 menuItem.Text.Equals(CONTEXT_ALL_DOWNSTREAM_SIGNALS))
            {
                return CommandType.TOOLS_ALL_DOWNSTREAM_SIGNALS;
            }
            if (menuItem.Text.Equals(TEXT_ALL_UPSTREAM_SIGNALS) ||
                menuItem.Text.Equals(CONTEXT_ALL_UPSTREAM_SIGNALS))
            {
                return CommandType.TOOLS_ALL_UPSTREAM_SIGNALS;
            }
            if (menuItem.Text.Equals(TEXT_ALL_UPSTREAM_AND_DOWNSTREAM_SIGNALS) ||
                menuItem.Text.Equals(CONTEXT_ALL_UPSTREAM_AND_DOWNSTREAM_SIGNALS))
            {
                return CommandType.TOOLS_ALL_UPSTREAM_AND_DOWNSTREAM_SIGNALS;
            }
            if (menuItem.Text.Equals(TEXT_FIRST_DOWNSTREAM_SIGNALS) ||
                menuItem.Text.Equals(CONTEXT_FIRST_DOWNSTREAM_SIGNALS))
            {
                return CommandType.TOOLS_FIRST_DOWNSTREAM_SIGNALS;
            }
            if (menuItem.Text.Equals(TEXT_FIRST_UPSTREAM_SIGNALS) ||
                menuItem.Text.Equals(CONTEXT_FIRST_UPSTREAM_SIGNALS))
            {
                return CommandType.TOOLS_FIRST_UPSTREAM_SIGNALS;
            }
            return CommandType.UNKNOWN;
        }

        /// <summary>
        /// Builds a snapshot in which the on state comes from the parent icon and the direction
        /// from the first checked child, or UNKNOWN when none is checked.
        /// </summary>
        public LabelPropagationInfo GetCurrentLabelPropagationState()
        {
            bool enable = GetCurrentCheckedParentItem();

            CommandType direction = CommandType.UNKNOWN;
            MenuItemEx menu = GetCurrentCheckedChildItem();
            if (menu != null)
            {
                direction = GetCommandType(menu);
            }

            return new LabelPropagationInfo() { PropagationEnable = enable, Direction = direction };
        }

        /// <summary>
        /// The on state is whether the parent item carries an icon; with no cached parent it reads
        /// as off.
        /// </summary>
        public bool GetCurrentCheckedParentItem()
        {
            if (LabelPropagationParentItem == null)
            {
                return false;
            }
            return LabelPropagationParentItem.Icon != null;
        }

        /// <summary>
        /// Returns the first checked direction item in list order, or null when none is checked or
        /// the list is empty.
        /// </summary>
        public MenuItemEx GetCurrentCheckedChildItem()
        {
            MenuItemEx item = LabelPropagationChildItems.FirstOrDefault(item =>
            {
                return item.Checked == true ? true : false;
            });

            if (item != null)
            {
                return item;
            }
            return null;
        }

        /// <summary>
        /// Clears the parent's Checked flag and one checked child. The parent icon, which
        /// GetCurrentCheckedParentItem reads, is not touched here.
        /// </summary>
        public void UncheckedAllLabelPropagationMenu()
        {
            MenuItemEx parentItem = FindMenuItem(CommandType.TOOLS_LABEL_PROPAGATION);
            if (parentItem != null)
            {
                parentItem.Checked = false;
            }

            UncheckedChildMenuItems();
        }

        /// <summary>
        /// initial label propagation setting
        /// </summary>
        public void InitLabelPropagationMenu()
        {
            UncheckedChildMenuItems();
            SelectDirectionMenu(0);
            SelectDirectionCombo(CommandType.TOOLS_LABEL_PROPAGATION_OFF);
        }

        /// <summary>
        /// Clears only the first checked item, so this keeps the one-checked rule only while at
        /// most one is checked.
        /// </summary>
        public void UncheckedChildMenuItems()
        {
            MenuItemEx item = GetCurrentCheckedChildItem();
            if (item != null)
            {
                item.Checked = false;
            }
        }

        /// <summary>
        /// Toggles the parent item's check from its state before the click, and shows the notice
        /// only on enabling.
        /// </summary>
        public void onLabelPropagation(object sender, EventArgs args)
        {
            MenuItemEx item = sender as MenuItemEx;
            if (item == null)
            {
                return;
            }

            if (item.Checked == false)
            {
                ChangeCommandCheckedState(CommandType.TOOLS_LABEL_PROPAGATION, true);

                MessageBox.Show("Enabling label propagation will not affect labels that were changed while label propagation was disabled."
                                , TEXT_LABEL_PROPAGATION, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            else
            {
                ChangeCommandCheckedState(CommandType.TOOLS_LABEL_PROPAGATION, false);
            }
        }

        /// <summary>
        /// cycle through the options
        /// </summary>
        public void OnLabelsNextMode(object sender, EventArgs ignored)
        {
            // Advances with wrap-around; with six entries, 5 becomes 0. Setting the index raises
            // OnDirectionSelectedIndexChanged, which updates the menus.
            _comboBoxDirection.SelectedIndex = (_comboBoxDirection.SelectedIndex + 1) % _comboBoxDirection.Items.Count;
        }

        /// <summary>
        /// Checks the clicked direction, updates the parent icon and moves the combo box to match.
        /// The check state is read after the clear, so when the clicked item was itself the checked
        /// one, it is cleared and then checked again.
        /// </summary>
        public void onLabelPropagationDirection(object sender, EventArgs args)
        {
            MenuItemEx item = sender as MenuItemEx;
            if (item == null)
            {
                return;
            }

            var type = GetCommandType(item);
            UncheckedChildMenuItems();
            if (!item.Checked)
            {
                ChangeCommandCheckedState(type, true);
            }
            else
            {
                ChangeCommandCheckedState(type, false);
            }

            if (type != CommandType.TOOLS_LABEL_PROPAGATION_OFF)
            {
                if (!GetCurrentCheckedParentItem())
                {
                    MessageBox.Show("Enabling label propagation will not affect labels that were changed while label propagation was disabled."
                        , TEXT_LABEL_PROPAGATION, MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                IndicateLabelPropagationIcon(enable: true);
            }
            else
            {
                IndicateLabelPropagationIcon(enable: false);
            }
            SelectDirectionCombo(type);
        }

        /// <summary>
        /// The icon set or removed here is the on state that GetCurrentCheckedParentItem reads
        /// back.
        /// </summary>
        private void IndicateLabelPropagationIcon(bool enable)
        {
            if (LabelPropagationParentItem == null)
            {
                return;
            }

            if (enable)
            {
                LabelPropagationParentItem.Icon = Global.GetCheckIcon().ToBitmap();
            }
            else
            {
                LabelPropagationParentItem.Icon = null;
            }
        }

        public bool EnableMassPropagation { get; set; }
        /// <summary>
        /// Flips the flag and swaps the clicked item's caption between the two mass propagation
        /// texts to match it.
        /// </summary>
        public void OnMassPropagation(object sender, EventArgs args)
        {
            MenuItemEx menu = sender as MenuItemEx;
            if (menu == null)
            {
                return;
            }

            if (EnableMassPropagation == false)
            {
                menu.Text = TEXT_MASS_PROPAGATION_DISABLE;
                EnableMassPropagation = true;
                return;
            }

            menu.Text = TEXT_MASS_PROPAGATION_ENABLE;
            EnableMassPropagation = false;
        }

        /// <summary>
        /// Works only while the composite view is an ESP device that is not a CSP device, passing
        /// every module node of that device to its propagation manager.
        /// </summary>
        private void DoMassPropagation()
        {
            var parentNode = CompositeViewNode as ESP;
            if (parentNode == null)
            {
                return;
            }

            // Do not do mass propagation for CSP device.
            if (parentNode.IsCspDevice())
            {
                return;
            }
            parentNode.LabelPropagationManager.DoMassPropagation(parentNode.GetAllModuleNodes());
        }

        public bool AvailableRealtimeEQ { get; set; }
        /// <summary>
        /// Flips the flag, marks the project as changed and sets the menu check to match.
        /// </summary>
        public void OnToggleRealtimeEQ(object sender, EventArgs args)
        {
            MenuItemEx menu = sender as MenuItemEx;
            if (menu == null)
            {
                return;
            }

            AvailableRealtimeEQ = !AvailableRealtimeEQ;
            DirtyFlag = true;
            ChangeCommandCheckedState(CommandType.TOOLS_TOGGLE_REALTIME_EQ, AvailableRealtimeEQ);
        }

        /// <summary>
        /// True only while ShowLabelOnSingleChannelBlocks is switching labels.
        /// </summary>
        public bool IsSwitchingLabelVisibility { get; set; }
        /// <summary>
        /// Toggles the view item from its state before the click and applies the new visibility to
        /// every device.
        /// </summary>
        public void OnShowLabelsOnSingleChannel(object sender, EventArgs args)
        {
            MenuItemEx item = sender as MenuItemEx;
            if (item == null)
            {
                return;
            }

            var type = CommandType.VIEW_SHOW_LABELS_ON_SINGLE_CHANNEL_BLOCKS;

            if (!item.Checked)
            {
                ChangeCommandCheckedState(type, true);
                ShowLabelOnSingleChannelBlocks(visible: true);
            }
            else
            {
                ChangeCommandCheckedState(type, false);
                ShowLabelOnSingleChannelBlocks(visible: false);
            }
        }

        /// <summary>
        /// The menu check is the only record of this setting; a missing menu item reads as hidden.
        /// </summary>
        public bool VisibleCurrSingleChannelLabel()
        {
            MenuItemEx item = FindMenuItem(CommandType.VIEW_SHOW_LABELS_ON_SINGLE_CHANNEL_BLOCKS);
            if (item == null)
            {
                return false;
            }

            return item.Checked;
        }

        /// <summary>
        /// Visits every ESP device returned for -1 and switches each of its single-channel modules.
        /// </summary>
        public void ShowLabelOnSingleChannelBlocks(bool visible)
        {
            IsSwitchingLabelVisibility = true;

            List<ESP> devices = GetAbstractNodes<ESP>(-1);
            foreach (var device in devices)
            {
                var singleChannelModuleNodes = device.GetAllModuleNodes().Where(node => IsSingleChannelModule(node)).ToList<AbstractNode>();
                // Sorting parses NodeID as a number, so "2" comes before "10", which a string sort
                // would reverse.
                singleChannelModuleNodes.Sort((AbstractNode a, AbstractNode b) =>
                {
                    return Int32.Parse(a.NodeID) - Int32.Parse(b.NodeID);
                });

                foreach (var node in singleChannelModuleNodes)
                {
                    SwitchLabelModeForSingleChannel(node, visible);
                }
            }

            IsSwitchingLabelVisibility = false;
        }

        /// <summary>
        /// Shows or hides the labels on port 0 on both sides and makes the matching first label
        /// properties visible or hidden in the property grid. It then rebuilds the owner device's
        /// default label map for this node.
        /// </summary>
        public void SwitchLabelModeForSingleChannel(AbstractNode node, bool visible)
        {
            //switch the label mode
            NodePort leftPort = node.GetLeftPort(0);
            NodePort rightPort = node.GetRightPort(0);

            if (leftPort != null && leftPort.Label != null)
            {
                leftPort.Label.Visible = visible;
            }
            if (rightPort != null && rightPort.Label != null)
            {
                rightPort.Label.Visible = visible;
            }

            string leftPropNamePrefix = node.GetLeftPropNamePrefix();
            string rightPropNamePrefix = node.GetRightPropNamePrefix();

            CreatorProperty lProp = null;
            CreatorProperty rProp = null;

            // The property names are each side's prefix followed by "1"; a missing property is
            // skipped.
            lProp = node.GetProperty(leftPropNamePrefix + "1");
            rProp = node.GetProperty(rightPropNamePrefix + "1");

            //switch the propertygrid display
            if (visible)
            {
                if (lProp != null )
                {
                    lProp.Browsable = visible;
                }
                if (rProp != null )
                {
                    rProp.Browsable = visible;
                }
            }
            else
            {
                if (lProp != null)
                {
                    lProp.Browsable = visible;
                }
                if (rProp != null)
                {
                    rProp.Browsable = visible;
                }
            }

            //reset default label map
            ESP ownerDSP = node.OwnerDSP as ESP;
            if (ownerDSP != null && ownerDSP.LabelPropagationManager != null)
            {
                ownerDSP.LabelPropagationManager.UpdateDefaultLabelMap(node);
            }

            //refresh the view
            RefreshPropertyGrid();
        }
    }
}
