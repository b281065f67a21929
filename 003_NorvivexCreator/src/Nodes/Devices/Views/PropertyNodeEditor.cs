/*
 * Supplies the property-editing parts of a node's UI. These are a Properties context menu item
 * that opens a modal property dialog for the owner, a Property tree node listing the selected
 * properties, and a volume tree node for the one property named by the volume property name.
 */
using System.ComponentModel;
using System.Windows;
using static Norvivex.Creator.Nodes.Devices.NetworkDevice;
using Norvivex.Creator.PanelObjects.Groups;
using Norvivex.Creator.Properties;
using Norvivex.Creator.Tree;

namespace Norvivex.Creator.Nodes.Devices.Views
{
    using System.Windows.Forms;
    using IDE.Menus;
    using Norvivex.Creator.Net;
    using Norvivex.Creator.PanelObjects;

    public class PropertyNodeEditor
    {
        public delegate bool PropertySelectorDelegate(CreatorProperty prop);

        private readonly IAdjustableSelector _owner;
        private readonly string _volumePropName;

        private CreatorTreeNode CreatePropertyTreeNode(PropertyDescriptorCollection properties, PropertySelectorDelegate selector)
        {
            var root = new CreatorTreeNode("Property");

            // The foreach casts each entry to NodeProperty, so the collection must hold only
            // NodeProperty items. Properties the selector rejects, and ones whose CreateTreeNode
            // returns null, are left out.
            foreach (NodeProperty prop in properties)
            {
                if (!selector(prop)) continue;
                var newNode = prop.CreateTreeNode();
                if (newNode != null)
                    root.Nodes.Add(newNode);
            }
            // The root is returned even with no children, so AddTreeNode adds an empty Property
            // node when the selector rejects everything.
            return root;
        }

        private void OnSetProperties(object sender, System.EventArgs args)
        {
            SetProperties();
        }

        private void SetProperties()
        {
            var form = new TechnicPropertyDialog(_owner);

            // ShowDialog blocks until the dialog closes, so Dispose runs only afterwards.
            form.ShowDialog();
            form.Dispose();
        }



        public void AddToContextMenu(ContextMenu contextMenu, bool canSetProperties)
        {
            var setPropsMenu = new MenuItemEx("Properties...", OnSetProperties);
            contextMenu.MenuItems.Add(setPropsMenu);
            // The item is added either way and only disabled, so it still shows when properties
            // cannot be set.
            setPropsMenu.Enabled = canSetProperties;
        }

        public void AddTreeNode(CreatorTreeNode root, PropertyDescriptorCollection properties, PropertySelectorDelegate selector)
        {
            var newNode = CreatePropertyTreeNode(properties, selector);
            if (newNode != null)
                root.Nodes.Add(newNode);
        }


        public PropertyNodeEditor(IAdjustableSelector owner, string volumePropertyName)
        {
            _owner = owner;
            _volumePropName = volumePropertyName;
        }

        public VolumePropertyTreeNode MakeVolumePropertyTreeNode(CreatorProperty ownerProperty, object remoteObject)
        {
            // The owner is taken from the property's OwnerObject, not from the editor's _owner.
            var owner = ownerProperty.OwnerObject as IAdjustableSelector;
            // A level node results only for the configured volume property, and only when the
            // remote source is a property named level or a Group of type Fader or Both. These are
            // the same types the group adapter treats as having a level. Anything else gives null.
            if (_volumePropName == ownerProperty.Name)
            {
                var levelProp = owner.GetLevelProperty();
                if (remoteObject is RemoteProperty)
                {
                    if ((remoteObject as RemoteProperty).SrcProperty.Name == "level")
                        return new VolumePropertyTreeNode(levelProp, null);
                }
                else if (remoteObject is RemotePanelObject)
                {
                    var panelObj = remoteObject as RemotePanelObject;
                    if (panelObj.SrcPanelObject is Group)
                    {
                        var gr = panelObj.SrcPanelObject as Group;
                        if (gr.GroupingType == Group.GroupType.Both || gr.GroupingType == Group.GroupType.Fader)
                            return new VolumePropertyTreeNode(levelProp, null);
                    }
                }
            }

            return null;
        }
    }
}
