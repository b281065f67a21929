/*
 * Builds the property-grid entry for one numbered control of a GPI and decides how other objects
 * link to it. CreateInstance turns the property info into grid attributes. When a node, node
 * property or panel object is dropped on the control, AddRemoteObject works out a link type
 * through GetLinkType, asking the user in a dialog when more than one kind applies. It then stores
 * the link either on this property or on the control's matching digital-on or digital-off
 * property, clearing the other side so the two kinds stay apart.
 */
using System;
using System.Text.RegularExpressions;
using System.Collections;
using System.ComponentModel;
using Norvivex.Creator.Config;
using Norvivex.Creator.General;
using Norvivex.Creator.Nodes;
using Norvivex.Creator.PanelObjects;
using Norvivex.Creator.Tree;
using Norvivex.Creator.Views;
using PanelObject = Norvivex.Creator.PanelObjects.PanelObject;



namespace Norvivex.Creator.Properties
{
	/// <summary>
	/// Property for a single control of a GPI.
	/// </summary>
	public class GPIControlProperty : NodeProperty
	{

		//constructor
		protected GPIControlProperty(Attribute[] attrs, AbstractNode ownerNode, CreatorPropertyInfo info)
			: base(attrs, ownerNode, info)
		{

		}

		/// <summary>
		///  create a instance
		/// </summary>
		static public GPIControlProperty CreateInstance(GPI ownerGPI, CreatorPropertyInfo info)
		{
			// Without info no property is made, and callers get null instead.
			if (info == null)
				return null;
			
			//create attributes list
			ArrayList attrList = new ArrayList();
			// ReadOnly and Browsable attributes are always attached, and the other three only when
			// the info supplies them, so the grid falls back to its defaults for any that are
			// missing.
			attrList.Add(new ReadOnlyAttribute(info.ReadOnly));
			attrList.Add(new BrowsableAttribute(info.Browsable));
			if (info.Converter != null)
				attrList.Add(new TypeConverterAttribute(info.Converter));
			if (info.Category != null)
				attrList.Add(new CategoryAttribute(info.Category));
			if (info.Description != null)
				attrList.Add(new DescriptionAttribute(info.Description));
			// ToArray with typeof(Attribute) builds a typed Attribute[] rather than object[], so
			// the cast succeeds and the base constructor gets the array it expects.
			Attribute[] attrs = attrList.ToArray(typeof (Attribute)) as Attribute[];

			// The GPI is passed as the owner node, which is what OwnerGPI later casts back.
			return new GPIControlProperty(attrs, ownerGPI, info);
			
		}

		/// <summary>
		/// check if can be linked by  property or any object
		/// </summary>
		/// <param name="srcObj"></param>
		/// <returns></returns>
		public override bool CanLink(CreatorObject srcObj)
		{
			// No rule is added to the base check; the result is passed through unchanged.
			bool result = base.CanLink(srcObj);

			return result;
		}

        /// <summary>
        /// 获取通过指定对象进行Link的类型.
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        protected override LinkType GetLinkType(CreatorObject obj)
        {
            //得到该CreatorObject可用于link的属性名.
            string[] controlPropertyNames = GetLinkablePropNames(obj, LinkType.CONTROL);
            // Both lookups run on the same object, so the choice below depends on which kinds of
            // linkable property it offers.
            string[] snapshotPropertyNames = GetLinkablePropNames(obj, LinkType.SNAPSHOT);

            LinkType linkType = LinkType.UNKNOWN;

            // The object offers properties of both kinds, so the user picks the type from the full
            // list.
            if (controlPropertyNames.Length > 0 && snapshotPropertyNames.Length > 0)
            {
                LinkTypeSelectDialog dialog = new LinkTypeSelectDialog();
                dialog.ViewMode = LinkTypeSelectDialog.ViewModeType.ALL;

                dialog.ShowDialog();
                // The choice is read after the modal dialog closes and before it is disposed.
                linkType = dialog.GetSelectLinkType();

                if (dialog != null && dialog.IsDisposed == false)
                {
                    dialog.Dispose();
                }

                dialog = null;
            }
            else
            {
                //判断是  CONTROL还是 SNAPSHOT
                if (controlPropertyNames.Length > 0)
                {
                    linkType = LinkType.CONTROL;
                }

                // Only one list can be non-empty in this branch; if both are empty the type stays
                // UNKNOWN.
                if (snapshotPropertyNames.Length > 0)
                {
                    linkType = LinkType.SNAPSHOT;
                }
            }

            // Digital controls get a second, narrower choice. The name must be PROP_DIGITAL
            // followed only by decimal digits: PROP_DIGITAL plus "2" matches, PROP_DIGITAL plus
            // "2a" does not. CONTROL is refined through the DISCRETE view and SNAPSHOT through the
            // SNAPSHOT view, and any other type is kept. The user may therefore see two dialogs in
            // a row.
            if (Regex.IsMatch(Name, "^" + GPI.PROP_DIGITAL + "[0-9]+$"))
            {
                LinkTypeSelectDialog dialog = new LinkTypeSelectDialog();
                if (linkType == LinkType.CONTROL)
                {
                    dialog.ViewMode = LinkTypeSelectDialog.ViewModeType.DISCRETE;

                    dialog.ShowDialog();
                    linkType = dialog.GetSelectLinkType();

                    if (dialog != null && dialog.IsDisposed == false)
                    {
                        dialog.Dispose();
                    }

                    dialog = null;

                }
                else if (linkType == LinkType.SNAPSHOT)
                {
                    dialog.ViewMode = LinkTypeSelectDialog.ViewModeType.SNAPSHOT;

                    dialog.ShowDialog();
                    linkType = dialog.GetSelectLinkType();

                    if (dialog != null && dialog.IsDisposed == false)
                    {
                        dialog.Dispose();
                    }

                    dialog = null;
                }
            }

            return linkType;

        }
        /// <summary>
        /// Makes the same decision for a property source, but judges by whether that property's own
        /// name is among its owner's linkable names, not by whether the lists are non-empty.
        /// </summary>
        protected override LinkType GetLinkType(CreatorProperty srcProperty)
        {
            //得到该CreatorObject可用于link的属性名.
            ArrayList controlPropertyNames = new ArrayList(GetLinkablePropNames(srcProperty.OwnerObject, LinkType.CONTROL));
            ArrayList snapshotPropertyNames = new ArrayList(GetLinkablePropNames(srcProperty.OwnerObject, LinkType.SNAPSHOT));

            LinkType linkType = LinkType.UNKNOWN;

            // The property is listed under both kinds, so the user must choose.
            if (controlPropertyNames.Contains(srcProperty.Name) &&
                snapshotPropertyNames.Contains(srcProperty.Name))
            {
                LinkTypeSelectDialog dialog = new LinkTypeSelectDialog();
                dialog.ViewMode = LinkTypeSelectDialog.ViewModeType.ALL;

                dialog.ShowDialog();
                linkType = dialog.GetSelectLinkType();

                if (dialog != null && dialog.IsDisposed == false)
                {
                    dialog.Dispose();
                }

                dialog = null;
            }
            else
            {
                //判断是  CONTROL还是 SNAPSHOT
                if (controlPropertyNames.Contains(srcProperty.Name))
                {
                    linkType = LinkType.CONTROL;
                }

                if (snapshotPropertyNames.Contains(srcProperty.Name))
                {
                    linkType = LinkType.SNAPSHOT;
                }
            }

            // The same digital-control refinement as for whole objects.
            if (Regex.IsMatch(Name, "^" + GPI.PROP_DIGITAL + "[0-9]+$"))
            {
                LinkTypeSelectDialog dialog = new LinkTypeSelectDialog();
                if (linkType == LinkType.CONTROL)
                {
                    dialog.ViewMode = LinkTypeSelectDialog.ViewModeType.DISCRETE;

                    dialog.ShowDialog();
                    linkType = dialog.GetSelectLinkType();

                    if (dialog != null && dialog.IsDisposed == false)
                    {
                        dialog.Dispose();
                    }

                    dialog = null;

                }
                else if (linkType == LinkType.SNAPSHOT)
                {
                    dialog.ViewMode = LinkTypeSelectDialog.ViewModeType.SNAPSHOT;

                    dialog.ShowDialog();
                    linkType = dialog.GetSelectLinkType();

                    if (dialog != null && dialog.IsDisposed == false)
                    {
                        dialog.Dispose();
                    }

                    dialog = null;
                }
            }

            return linkType;
        }
        /// <summary>
        /// A null array is ignored. The resolved type is passed from one object to the next, so the
        /// dialog is normally shown once per batch. For example, if the first of three nodes
        /// resolves to SNAPSHOT_ON, the other two are linked as SNAPSHOT_ON without asking. An
        /// object that leaves the type UNKNOWN makes the next one ask again.
        /// </summary>
        public override void AddRemoteObject(object[] objects)
        {
            if (objects == null)
            {
                return;
            }
            LinkType linkType = LinkType.UNKNOWN;
            foreach (object obj in objects)
            {
                linkType = AddRemoteObject(obj, linkType);
            }
        }

        /// <summary>
        /// Try to automatically link to object
        /// for  Nodeproperty and Panelobject
        /// </summary>
        /// <param name="srcObj"></param>
        public override void AddRemoteObject(object srcObj)
        {
            AddRemoteObject(srcObj, LinkType.UNKNOWN);
        }


        /// <summary>
        /// Links one source and returns the type it used, so a batch caller can reuse that type.
        /// </summary>
        public override LinkType AddRemoteObject(object srcObj, LinkType linkType)
        {
            int index = GPI.ParseControlIndex(Name);
            // An index outside 1 to the GPI's control count links nothing and returns the incoming
            // type unchanged.
            if (index < 1 || index > OwnerGPI.GetControlCount())
            {
                return linkType;
            }
            // The companion properties are named by prefix plus index. For control 3 they are
            // PROP_DIGITAL_ON plus "3" and PROP_DIGITAL_OFF plus "3".
            CreatorProperty onlineProperty = OwnerGPI.GetProperty(GPI.PROP_DIGITAL_ON + index);
            CreatorProperty offlineProperty = OwnerGPI.GetProperty(GPI.PROP_DIGITAL_OFF + index);

            if (srcObj is AbstractNode)
            {

                AbstractNode node = srcObj as AbstractNode;
                if (linkType == LinkType.UNKNOWN)
                {
                    linkType = GetLinkType(node);
                }
                // An on-snapshot link is held by the on property. This property's own links are
                // cleared first, but the off property is left alone, so on and off snapshots can
                // coexist.
                if (linkType == LinkType.SNAPSHOT_ON)
                {
                    ClearRemoteObject();
                    onlineProperty.AddRemoteNode(node, linkType);
                }
                else if (linkType == LinkType.SNAPSHOT_OFF)
                {
                    ClearRemoteObject();
                    offlineProperty.AddRemoteNode(node, linkType);
                }
                else
                {
                    // Any other type, including UNKNOWN, links to this property directly. Both
                    // snapshot companions are cleared so a control link never coexists with
                    // snapshot links.
                    onlineProperty.ClearRemoteObject();
                    offlineProperty.ClearRemoteObject();
                    AddRemoteNode(node, linkType);
                }
            }
            else if (srcObj is NodeProperty)
            {

                NodeProperty property = srcObj as NodeProperty;
                if (linkType == LinkType.UNKNOWN)
                {
                    linkType = GetLinkType(property);
                }
                // Same three-way split as for nodes, applied to a node property source.
                if (linkType == LinkType.SNAPSHOT_ON)
                {
                    ClearRemoteObject();
                    onlineProperty.AddRemoteNodeProperty(property, linkType);
                }
                else if (linkType == LinkType.SNAPSHOT_OFF)
                {
                    ClearRemoteObject();
                    offlineProperty.AddRemoteNodeProperty(property, linkType);
                }
                else
                {
                    onlineProperty.ClearRemoteObject();
                    offlineProperty.ClearRemoteObject();
                    AddRemoteNodeProperty(property, linkType);
                }
            }
            else if (srcObj is PanelObject)
            {

                PanelObject panelObject = srcObj as PanelObject;
                if (linkType == LinkType.UNKNOWN)
                {
                    linkType = GetLinkType(panelObject);
                }
                // Same three-way split, applied to a panel object source.
                if (linkType == LinkType.SNAPSHOT_ON)
                {
                    ClearRemoteObject();
                    onlineProperty.AddRemotePanelObject(panelObject, linkType);
                }
                else if (linkType == LinkType.SNAPSHOT_OFF)
                {
                    ClearRemoteObject();
                    offlineProperty.AddRemotePanelObject(panelObject, linkType);
                }
                else
                {
                    onlineProperty.ClearRemoteObject();
                    offlineProperty.ClearRemoteObject();
                    AddRemotePanelObject(panelObject, linkType);
                }
            }
            else if (srcObj is RemoteProperty)
            {
                // A remote property is added as it is: no type is resolved, no companions are
                // cleared, and the incoming type is returned unchanged.
                AddRemoteProperty(srcObj as RemoteProperty);
            }

            return linkType;


        }

        /// <summary>
        /// owner gpi
        /// </summary>
        public GPI OwnerGPI
        {
            get
            {
                // Null when the owner is not a GPI.
                return OwnerObject as GPI;
            }
        }

		/// <summary>
		/// create a tree node for this object
		/// </summary>
		/// <returns></returns>
		public override CreatorTreeNode CreateTreeNode()
		{
			// No tree node is made for a property hidden from the tree.
			if (!BrowsableTree) return null;
		
			int index = GPI.ParseControlIndex(this.Name);
			// The control's input mode is read by index so the tree node can reflect how that
			// control is configured.
			GPI.InputMode inputMode = OwnerGPI.GetInputMode(index);

			return GPIControlPropertyTreeNode.CreateInstance(OwnerGPI, index, inputMode);
		}
	}
}
