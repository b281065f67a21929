/*
 * Links remote sources to one numbered trigger control of a LogicModuleNode. The control's name
 * yields an index that names two companion properties on the owner, digitalON{index} and
 * digitalOFF{index}. For each source a link type is found, asking the user in a modal dialog when
 * the source offers both control and snapshot links. Snapshot-on and snapshot-off sources go to
 * the matching companion. Any other type clears both companions, caps this property's limit by the
 * target's level limit and links to this property itself. The batch overload expands
 * DigitalStream, Serialout and GPO sources into their hidden channels and carries the resolved
 * link type from item to item.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Norvivex.Creator.General;
using Norvivex.Creator.Nodes;
using static Norvivex.Creator.Nodes.GPI;
using Norvivex.Creator.Nodes.Logic;
using Norvivex.Creator.Properties;
using Norvivex.Creator.Tree;
using Norvivex.Creator.Config;
using Norvivex.Creator.PanelObjects;
using Norvivex.Creator.PanelObjects.Groups;
using System.Text.RegularExpressions;
using Norvivex.Creator.Views;
using System.ComponentModel;
using System.Windows.Forms;
using Group = Norvivex.Creator.PanelObjects.Groups.Group;
using PanelObject = Norvivex.Creator.PanelObjects.PanelObject;

namespace Norvivex.Creator.Properties {
    public class TriggerControlProperty : NodeProperty {
        protected TriggerControlProperty(Attribute[] attrs, AbstractNode ownerNode, CreatorPropertyInfo info)
          : base(attrs, ownerNode, info) {
        }

        #region Property

        /// <summary>
        /// Null when the owner is not a LogicModuleNode; the linking methods dereference it, so
        /// they assume a logic-module owner.
        /// </summary>
        public LogicModuleNode OwnerLogicNode {
            get { return OwnerObject as LogicModuleNode; }
        }
        #endregion

        #region Constructor

        /// <summary>
        /// Builds attributes the same way as NodeProperty.CreateInstance, but requires a
        /// LogicModuleNode owner.
        /// </summary>
        public static TriggerControlProperty CreateInstance(LogicModuleNode ownerNode, CreatorPropertyInfo info) {
            if (info == null) {
                return null;
            }
            var attrs = new List<Attribute>();
            attrs.Add(new ReadOnlyAttribute(info.ReadOnly));
            attrs.Add(new BrowsableAttribute(info.Browsable));
            if (info.Converter != null) {
                attrs.Add(new TypeConverterAttribute(info.Converter));
            }
            if (info.Category != null) {
                attrs.Add(new CategoryAttribute(info.Category));
            }
            if (info.Description != null) {
                attrs.Add(new DescriptionAttribute(info.Description));
            }
            return new TriggerControlProperty(attrs.ToArray(), ownerNode, info);
        }

        #endregion

        #region Override Method


        /// <summary>
        /// Each single-object call returns its link type and that value feeds the next call. Once
        /// the first item resolves a type, possibly through a dialog, the rest of the batch reuses
        /// it without asking again.
        /// </summary>
        public override void AddRemoteObject(object[] objects) {

            if (objects is null)
                return;

            // UNKNOWN makes the first item detect its type.
            LinkType linkType = LinkType.UNKNOWN;
            foreach (var obj in objects) {
                if (obj is DigitalStream dstr) {
                    if (this.Name.Contains("UpDown") || this.Name.Contains("analog")) {  // analog input은 up/down trigger 받을 수 있다.
                        // The bool argument to SelectSubsetOfHiddenChannels picks which hidden
                        // channels are expanded, and each one returned is linked in turn.
                        object[] hiddens = dstr.SelectSubsetOfHiddenChannels(true);    // ALL
                        if (hiddens != null) {
                            linkType = hiddens.Aggregate(linkType, (current, node) =>
                            {
                                return AddRemoteObject(node, current);
                            });
                        }
                    }
                    else {
                        object[] hiddens = dstr.SelectSubsetOfHiddenChannels(false);    // analog만
                        if (hiddens != null) {
                            linkType = hiddens.Aggregate(linkType, (current, node) =>
                            {
                                return AddRemoteObject(node, current);
                            });
                        }
                    }
                }
                else if (obj is Serialout ser) {
                    // Serialout and GPO sources are likewise expanded into hidden channels instead
                    // of being linked directly.
                    var hiddens = ser.SelectSubsetOfHiddenChannels();
                    if (hiddens != null) {
                        linkType = hiddens.Aggregate(linkType, (current, node) =>
                        {
                            return AddRemoteObject(node, current);
                        });
                    }

                }
                else if (obj is GPO gpo) {
                    var hiddens = gpo.SelectSubsetOfHiddenChannels();
                    if (hiddens != null) {
                        linkType = hiddens.Aggregate(linkType, (current, node) =>
                        {
                            return AddRemoteObject(node, current);
                        });
                    }
                }
                else {
                    // Any other object is linked as-is.
                    linkType = AddRemoteObject(obj, linkType);
                }
            }
        }

        /// <summary>
        /// Resolves the link type the same way AddRemoteObject does, then clears only the
        /// companions that type would use: ON for SNAPSHOT_ON, OFF for SNAPSHOT_OFF, and both
        /// otherwise. Unlike AddRemoteObject it leaves this property's own remote in place.
        /// </summary>
        public void ClearTriggerObject(Object srcObj, LinkType linkType) {

            #region ON/OFF에 연결할 대상에 상관없이 우선 ON/OFF 나누어서 초기화

            // ParseControlIndex maps the name to a 1-based trigger slot, and anything outside
            // 1..TriggerCount is ignored. For index 2 the companions are digitalON2 and
            // digitalOFF2.
            int index = LogicModuleNode.ParseControlIndex(this.Name);
            if ((index < 1) || (index > OwnerLogicNode.TriggerCount))   // 나머지는 패스
                return;

            string onPropName = $"digitalON{index}";
            string offPropName = $"digitalOFF{index}";
            var onProp = OwnerLogicNode.GetProperty(onPropName);
            var offProp = OwnerLogicNode.GetProperty(offPropName);
            // A source of none of these three types keeps the passed type, which is UNKNOWN when
            // none was given, so it falls to the default branch and both companions are cleared.
            if (srcObj is AbstractNode) {
                AbstractNode node = (AbstractNode)srcObj;
                if (linkType == Norvivex.Creator.General.LinkType.UNKNOWN) {
                    // If either companion already has a remote, hideDiscrete is true, which limits
                    // a shown dialog to snapshot choices.
                    bool isHideProp = onProp.HasRemote() || offProp.HasRemote();
                    linkType = GetLinkType(node, isHideProp); // Default or Snapshot ON/OFF
                }
            }
            else if (srcObj is NodeProperty) {
                NodeProperty srcProp = (NodeProperty)srcObj;
                if (linkType == Norvivex.Creator.General.LinkType.UNKNOWN) {
                    linkType = GetLinkType(srcProp); // Default or Snapshot ON/OFF
                }
            }
            else if (srcObj is PanelObject) {
                PanelObject panelObject = (PanelObject)srcObj;
                if (linkType == Norvivex.Creator.General.LinkType.UNKNOWN) {
                    linkType = GetLinkType(panelObject, false); // Default or Snapshot ON/OFF
                }
            }

            switch (linkType) {
                case LinkType.SNAPSHOT_ON:
                    onProp.ClearRemoteObject();
                    break;
                case LinkType.SNAPSHOT_OFF:
                    offProp.ClearRemoteObject();
                    break;
                default:
                    onProp.ClearRemoteObject();
                    offProp.ClearRemoteObject();
                    break;
            }
            #endregion
        }
        public override void AddRemoteObject(Object srcObj) {
            AddRemoteObject(srcObj, LinkType.UNKNOWN);
        }
        /// <summary>
        /// Returns the resolved type so batch callers can reuse it. An out-of-range index returns
        /// the incoming type unchanged and links nothing.
        /// </summary>
        public override LinkType AddRemoteObject(Object srcObj, LinkType linkType) {
            int index = LogicModuleNode.ParseControlIndex(this.Name);
            if ((index < 1) || (index > OwnerLogicNode.TriggerCount))   // 나머지는 패스
                return linkType;

            string onPropName = $"digitalON{index}";
            string offPropName = $"digitalOFF{index}";
            var onProp = OwnerLogicNode.GetProperty(onPropName);
            var offProp = OwnerLogicNode.GetProperty(offPropName);
            if (srcObj is AbstractNode) {
                AbstractNode node = (AbstractNode)srcObj;
                if (linkType == Norvivex.Creator.General.LinkType.UNKNOWN) {
                    bool isHideProp = onProp.HasRemote() || offProp.HasRemote();
                    linkType = GetLinkType(node, isHideProp); // Default or Snapshot ON/OFF
                }
                // Snapshot types link to the ON or OFF companion and drop this property's own
                // remote. Any other type, such as CONTROL, drops both companions and links here,
                // so a direct link and snapshot links on one trigger replace each other.
                switch (linkType) {
                    case LinkType.SNAPSHOT_ON:
                        ClearRemoteObject();
                        onProp.AddRemoteNode(node, linkType);
                        break;
                    case LinkType.SNAPSHOT_OFF:
                        ClearRemoteObject();
                        offProp.AddRemoteNode(node, linkType);
                        break;
                    default:
                        onProp.ClearRemoteObject();
                        offProp.ClearRemoteObject();
                        // Linking an Output only ever lowers this property's maximum to the
                        // output's level maximum. A limit of 10 with an output max of 0 becomes 0,
                        // while a limit of 0 with an output max of 10 stays 0. IsFromGonzo becomes
                        // true exactly when that output max is 0.
                        if (node is Output && LimitProperty != null) {
                            var nodeMaxLevel = (double)node.GetProperty("level").LimitProperty.Max;
                            if ((double)LimitProperty.Max > nodeMaxLevel) {
                                LimitProperty.SetMaxValue(nodeMaxLevel);        // MAX를 낮은 쪽으로.....
                            }
                            if (LimitProperty is VolumeLimitProperty vlp) {
                                vlp.IsFromGonzo = nodeMaxLevel == 0;
                            }
                        }
                        AddRemoteNode(node, linkType);
                        break;
                }
            }
            else if (srcObj is NodeProperty) {
                NodeProperty srcProp = (NodeProperty)srcObj;
                if (linkType == Norvivex.Creator.General.LinkType.UNKNOWN) {
                    linkType = GetLinkType(srcProp); // Default or Snapshot ON/OFF
                }
                switch (linkType) {
                    case LinkType.SNAPSHOT_ON:
                        ClearRemoteObject();
                        onProp.AddRemoteNodeProperty(srcProp, linkType);
                        break;
                    case LinkType.SNAPSHOT_OFF:
                        ClearRemoteObject();
                        offProp.AddRemoteNodeProperty(srcProp, linkType);
                        break;
                    default:
                        onProp.ClearRemoteObject();
                        offProp.ClearRemoteObject();
                        // For a property source, the cap uses the level limit of the property's
                        // owner node.
                        AbstractNode node = srcProp.OwnerNode;
                        if (node is Output && LimitProperty != null) {
                            var nodeMaxLevel = (double)node.GetProperty("level").LimitProperty.Max;
                            if ((double)LimitProperty.Max > nodeMaxLevel) {
                                LimitProperty.SetMaxValue(nodeMaxLevel);        // MAX를 낮은 쪽으로.....
                            }
                            if (LimitProperty is VolumeLimitProperty vlp) {
                                vlp.IsFromGonzo = nodeMaxLevel == 0;
                            }
                        }
                        AddRemoteNodeProperty(srcProp, linkType);
                        break;
                }
            }
            else if (srcObj is PanelObject) {
                PanelObject srcPanelObj = (PanelObject)srcObj;
                if (linkType == Norvivex.Creator.General.LinkType.UNKNOWN) {
                    linkType = GetLinkType(srcPanelObj, false); // Default or Snapshot ON/OFF
                }
                // The link type was already resolved from the PanelList itself; the object
                // actually linked is the one returned by UserSelectOnePset.
                if (srcPanelObj is PanelList) {
                    srcPanelObj = (srcPanelObj as PanelList).UserSelectOnePset();
                }
                switch (linkType) {
                    case LinkType.SNAPSHOT_ON:
                        ClearRemoteObject();
                        onProp.AddRemotePanelObject(srcPanelObj, linkType);
                        break;
                    case LinkType.SNAPSHOT_OFF:
                        ClearRemoteObject();
                        offProp.AddRemotePanelObject(srcPanelObj, linkType);
                        break;
                    default:
                        onProp.ClearRemoteObject();
                        offProp.ClearRemoteObject();
                        // For a Group, the cap reads the level limit of the object returned by
                        // GetGroupBaseObject.
                        if (srcPanelObj is Group && LimitProperty != null) {
                            var nodeMaxLevel = (double)(srcPanelObj as Group).GetGroupBaseObject().GetProperty("level").LimitProperty.Max;
                            if ((double)LimitProperty.Max > nodeMaxLevel) {
                                LimitProperty.SetMaxValue(nodeMaxLevel);        // MAX를 낮은 쪽으로.....
                            }
                            if (LimitProperty is VolumeLimitProperty vlp) {
                                vlp.IsFromGonzo = nodeMaxLevel == 0;
                            }
                        }
                        AddRemotePanelObject(srcPanelObj, linkType);
                        break;
                }
            }
            else if (srcObj is RemoteProperty) {
                // RemoteProperty sources skip link-type handling and are added directly, so the
                // incoming type is returned unchanged.
                AddRemoteProperty((RemoteProperty)srcObj);
            }
            return linkType;
        }

        /// <summary>
        /// Unlike NodeProperty, the tree node is built from the owner logic node, this control's
        /// index and that index's input mode.
        /// </summary>
        public override CreatorTreeNode CreateTreeNode(AbstractNode srcNode = null) {
            if (!BrowsableTree)
                return null;
            int index = LogicModuleNode.ParseControlIndex(this.Name);
            InputMode nodeMode = OwnerLogicNode.GetInputMode(index);
            return TriggerControlPropertyTreeNode.CreateInstance(OwnerLogicNode, index, nodeMode);
        }

        #endregion Tree

        #region User Input LinkType
        /// <summary>
        /// Collects the names of obj's properties that can link as CONTROL and as SNAPSHOT. If both
        /// kinds exist the user chooses in a dialog; if only one exists it is taken without asking;
        /// if neither exists the result stays UNKNOWN. For example, an object with only control
        /// properties yields CONTROL.
        /// </summary>
        protected override LinkType GetLinkType(ICreatorObject obj, bool hideDiscrete = false) {
            string[] controlPropNames = GetLinkablePropNames(obj, LinkType.CONTROL);
            string[] snapshotPropNames = GetLinkablePropNames(obj, LinkType.SNAPSHOT);
            LinkType linkType = LinkType.UNKNOWN;
            if ((controlPropNames.Length > 0) && (snapshotPropNames.Length > 0)) {

                LinkTypeSelectDialog dialog = new LinkTypeSelectDialog();
                dialog.ViewMode = LinkTypeSelectDialog.ViewModeType.ALL;
                if (hideDiscrete) {
                    dialog.ViewMode = LinkTypeSelectDialog.ViewModeType.SNAPSHOT;
                }
                // ShowDialog blocks until the dialog closes, and the dialog is disposed afterwards
                // only if closing did not already dispose it.
                dialog.ShowDialog();
                linkType = dialog.GetSelectLinkType();
                if (!dialog.IsDisposed) {
                    dialog.Dispose();
                }
            }
            else {
                if (controlPropNames.Length > 0) {
                    linkType = LinkType.CONTROL;
                }
                if (snapshotPropNames.Length > 0) {
                    linkType = LinkType.SNAPSHOT;
                }
            }

            #region Click Condition 체크
            // Names of digital followed only by digits, such as digital3, ask a second question. A
            // CONTROL result is refined through the discrete view and a SNAPSHOT result through
            // the snapshot view, and either is replaced by what the dialog returns. UNKNOWN passes
            // through, and names like digitalON3 do not match.
            if (Regex.IsMatch(this.Name, "^digital[0-9]+$")) {
                LinkTypeSelectDialog dialog = new LinkTypeSelectDialog();
                switch (linkType) {
                    case LinkType.CONTROL:
                        dialog.ViewMode = LinkTypeSelectDialog.ViewModeType.DISCRETE;
                        dialog.ShowDialog();
                        linkType = dialog.GetSelectLinkType();
                        if (!dialog.IsDisposed) {
                            dialog.Dispose();
                        }
                        break;
                    case LinkType.SNAPSHOT:
                        dialog.ViewMode = LinkTypeSelectDialog.ViewModeType.SNAPSHOT;
                        dialog.ShowDialog();
                        linkType = dialog.GetSelectLinkType();
                        if (!dialog.IsDisposed) {
                            dialog.Dispose();
                        }
                        break;
                }
            }
            #endregion

            return linkType;
        }

        /// <summary>
        /// Makes the same decision as the object overload, but checks only whether srcProperty's
        /// own name is among its owner's control-linkable and snapshot-linkable names. The first
        /// dialog has no hideDiscrete restriction here.
        /// </summary>
        protected override LinkType GetLinkType(CreatorProperty srcProperty) {
            List<string> controlPropNames = new List<string>(GetLinkablePropNames(srcProperty.OwnerObject, LinkType.CONTROL));
            List<string> snapshotPropNames = new List<string>(GetLinkablePropNames(srcProperty.OwnerObject, LinkType.SNAPSHOT));
            LinkType linkType = LinkType.UNKNOWN;
            if (controlPropNames.Contains(srcProperty.Name) && snapshotPropNames.Contains(srcProperty.Name)) {
                LinkTypeSelectDialog dialog = new LinkTypeSelectDialog();
                dialog.ViewMode = LinkTypeSelectDialog.ViewModeType.ALL;
                dialog.ShowDialog();
                linkType = dialog.GetSelectLinkType();
                if (!dialog.IsDisposed) {
                    dialog.Dispose();
                }
            }
            else {
                if (controlPropNames.Contains(srcProperty.Name)) {
                    linkType = LinkType.CONTROL;
                }
                if (snapshotPropNames.Contains(srcProperty.Name)) {
                    linkType = LinkType.SNAPSHOT;
                }
            }

            #region Click Condition 체크
            // Applies the same refinement for digit-numbered digital controls as the object
            // overload.
            if (Regex.IsMatch(this.Name, "^digital[0-9]+$")) {
                LinkTypeSelectDialog dialog = new LinkTypeSelectDialog();
                switch (linkType) {
                    case LinkType.CONTROL:
                        dialog.ViewMode = LinkTypeSelectDialog.ViewModeType.DISCRETE;
                        dialog.ShowDialog();
                        linkType = dialog.GetSelectLinkType();
                        if (!dialog.IsDisposed) {
                            dialog.Dispose();
                        }
                        break;
                    case LinkType.SNAPSHOT:
                        dialog.ViewMode = LinkTypeSelectDialog.ViewModeType.SNAPSHOT;
                        dialog.ShowDialog();
                        linkType = dialog.GetSelectLinkType();
                        if (!dialog.IsDisposed) {
                            dialog.Dispose();
                        }
                        break;
                }
            }
            #endregion

            return linkType;
        }
        #endregion
    }
}
