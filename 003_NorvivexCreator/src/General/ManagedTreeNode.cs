/*
 * Gives a WinForms tree node an owner object, a property string, a string dictionary of
 * parameters, a set of behaviour flags and an enabled state that picks its text colour.
 * EqualsOwnerObject decides whether a node stands for a given object. FindSubNode uses it to
 * search a node's direct children, and FindSubAbstractNode searches them by part ids instead.
 * Clone copies the base TreeNode and then most of these fields by hand; the clone shares the
 * original's owner object and parameters dictionary.
 */
using System;
using System.Collections.Specialized;
using System.Windows.Forms;
using Northwoods.Go;
using Norvivex.Creator.Nodes;

namespace Norvivex.Creator.General {
    /// <summary>
    /// A TreeNode that has an associated ManagedObject, plus a dynamic Property and a Parameters dictionary.
    /// </summary>
    public class ManagedTreeNode : TreeNode, ManagedObjectContainer, ICloneable {
        string        property    = null;
        ManagedObject ownerObject = null;
        /// <summary>
        /// Each node starts with its own dictionary. There is no setter, so callers fill the
        /// dictionary returned by Parameters; Clone makes the clone point at this same instance.
        /// </summary>
        StringDictionary parameters = new StringDictionary();
        /// <summary>
        /// Every flag starts true. SetSupportPropertyAll sets all of them together except ShowIcon.
        /// </summary>
        private bool supportsContextMenu = true;
        private bool supportsDoubleClick = true;
        private bool supportsDrag = true;
        private bool supportsDrop = true;
        private bool supportsDelete = true;
        private bool supportsOpen = true;
        private bool supportsRename = true;
        private bool supportsAfterNodeSelect = true;
        private bool showIcon = true;
        private bool supportsSelectionTree = true;
        private bool enabled = true;
        /// <summary>
        /// Used only by the Enabled setter. No constructor sets ForeColor, so a node keeps
        /// TreeNode's default colour until Enabled is first assigned.
        /// </summary>
        System.Drawing.Color enabledColor = System.Drawing.Color.Black;
        System.Drawing.Color disabledColor = System.Drawing.Color.LightGray;

        public string                       Property    { get { return property; } set { property = value; } }
        public ManagedObject                OwnerObject { get { return ownerObject; } set { ownerObject = value; } }
        public StringDictionary             Parameters  { get { return parameters; } }
        public bool         SupportsContextMenu {
            get {
                return this.supportsContextMenu;
            }
            set {
                this.supportsContextMenu = value;
            }
        }

        public bool         SupportsDoubleClick {
            get {
                return this.supportsDoubleClick;
            }
            set {
                this.supportsDoubleClick = value;
            }
        }

        public bool         SupportsDrag {
            get {
                return this.supportsDrag;
            }
            set {
                this.supportsDrag = value;
            }
        }

        public bool         SupportsDrop {
            get {
                return this.supportsDrop;
            }
            set {
                this.supportsDrop = value;
            }
        }

        public bool         SupportsDelete {
            get {
                return this.supportsDelete;
            }
            set {
                this.supportsDelete = value;
            }
        }

        public bool         SupportsOpen {
            get {
                return this.supportsOpen;
            }
            set {
                this.supportsOpen = value;
            }
        }

        public bool         SupportsRename {
            get {
                return this.supportsRename;
            }
            set {
                this.supportsRename = value;
            }
        }

        public bool         SupportsAfterNodeSelect {
            get {
                return this.supportsAfterNodeSelect;
            }
            set {
                this.supportsAfterNodeSelect = value;
            }
        }

        public bool         ShowIcon {
            get {
                return this.showIcon;
            }
            set {
                this.showIcon = value;
            }
        }

        public bool         SupportsSelectionTree {
            get {
                return this.supportsSelectionTree;
            }
            set {
                this.supportsSelectionTree = value;
            }
        }

        public bool Enabled {
            get {
                return enabled;
            }
            set {
                enabled = value;
                // The colour is applied only at the moment Enabled is assigned, so later changes
                // to EnabledColor or DisabledColor show up only after Enabled is set again.
                if (value) { this.ForeColor = this.enabledColor; } else { this.ForeColor = this.disabledColor; }
            }
        }
        public System.Drawing.Color EnabledColor {
            get {
                return this.enabledColor;
            }
            set {
                // Assigning this does not repaint the node; the colour takes effect at the next
                // assignment to Enabled.
                this.enabledColor = value;
            }
        }
        public System.Drawing.Color DisabledColor {
            get {
                return this.disabledColor;
            }
            set {
                this.disabledColor = value;
            }
        }

        /// <summary>
        /// Creates an empty tree node with no owner.  We assume that any of the two-argument constructors are called subsequently.
        /// </summary>
        public ManagedTreeNode() {
            // Image index 1 is the default icon for constructors that get no type, index or owner.
            this.ImageIndex = 1;
            this.SelectedImageIndex = 1;
        }
        /// <summary>
        /// Creates a tree node with no owner.  We assume that any of the two-argument constructors are called subsequently.
        /// </summary>
        public ManagedTreeNode(string text) : base(text) {
            this.ImageIndex = 1;
            this.SelectedImageIndex = 1;
        }
        /// <summary>
        /// Creates a tree node with no owner, showing an icon that is appropriate for the given Type.
        /// </summary>
        public ManagedTreeNode(string text, Type type) : this(text, ManagedTreeView.GetImageIndex(type)) { }
        /// <summary>
        /// Creates a tree node with no owner, showing the specified icon.
        /// </summary>
        public ManagedTreeNode(string text, int imgIndex) : base(text) {
            // Both indexes get the same value so the icon does not change when the node is
            // selected.
            this.ImageIndex = imgIndex;
            this.SelectedImageIndex = imgIndex;
        }
        /// <summary>
        /// Creates a tree node showing a given string, which may be dynamically changed in the underlying XXXXX object under the property
        /// name given, according to the underlying XXXXX objects the property values are meant to be instances of, with the associated
        /// ManagedObject being passed
        /// </summary>
        public ManagedTreeNode(string text, string prop, ManagedObject owner): base(text) {
            // Starts with the default icon and replaces it below only when an owner is given.
            this.ImageIndex = 1;
            this.SelectedImageIndex = 1;
            this.ownerObject = owner;
            this.Property = prop;

            // Field initializers run before this body, so ShowIcon is still true here and only a
            // null owner keeps the default icon.
            if (ShowIcon && owner != null) {
                this.ImageIndex = ManagedTreeView.GetImageIndex(owner);
                this.SelectedImageIndex = this.ImageIndex;
            }
        }

        /// <summary>
        /// Returns the top parent of the given node.
        /// </summary>
        static public System.Windows.Forms.TreeNode GetSuperParentNode(System.Windows.Forms.TreeNode node) {
            // Climbs Parent links to the root: a null node returns null, a root returns itself,
            // and a node three levels down recurses three times.
            if (node == null) return node;
            if (node.Parent == null) { return node; }
            return GetSuperParentNode(node.Parent);
        }
        /// <summary>
        /// Returns false if either side is null or if the runtime types differ exactly, so an
        /// instance of a subclass never matches an instance of its base type. Otherwise the
        /// comparison depends on the owner's type.
        /// </summary>
        public bool EqualsOwnerObject(object obj) {
            bool ret = true;
            if (OwnerObject == null || obj == null) { ret = false; }
            else if (OwnerObject.GetType() != obj.GetType()) { ret = false; }
            else if (OwnerObject is PropertyModel) {
                // These casts cannot fail, because the type check above has already proven that
                // both objects have the same type.
                PropertyModel prop = (PropertyModel)OwnerObject;
                PropertyModel propTest = (PropertyModel)obj;
                // Two PropertyModels match when Bank, PropertyName, Node and Target are all equal
                // by !=, even if they are different instances.
                if (prop.Bank != propTest.Bank) { ret = false; }
                else if (prop.PropertyName != propTest.PropertyName) { ret = false; }
                else if (prop.Node != propTest.Node) { ret = false; }
                else if (prop.Target != propTest.Target) { ret = false; }
            }
            // Otherwise, abstract nodes created afresh b/c of file format don't have != this.Node stuff
            else if (OwnerObject is AbstractNode && obj is AbstractNode) {
                // When both AbstractNodes have a ParentESP, only their PartIDs are compared; the
                // ParentESPs themselves are not compared with each other.
                if ((OwnerObject as AbstractNode).ParentESP != null && (obj as AbstractNode).ParentESP != null) {
                    if ((OwnerObject as AbstractNode).PartID != (obj as AbstractNode).PartID) ret = false;
                }
                else {
                    // If either AbstractNode lacks a ParentESP, the two match only if they are the
                    // same reference.
                    if (OwnerObject != obj) { ret = false; }
                }
            }
            else if (OwnerObject != obj) { ret = false; }

            // For any other owner type, ret is true only when the owner is the same reference as
            // obj.
            return ret;
        }
        /// <summary>
        /// Returns the first direct child whose owner matches, or null; grandchildren are not
        /// searched. The foreach casts every child, so a child that is not a ManagedTreeNode throws
        /// InvalidCastException.
        /// </summary>
        public ManagedTreeNode FindSubNode(ManagedObject forObject) {
            if (forObject == null) return null;
            foreach (ManagedTreeNode node in Nodes) {
                if (node.EqualsOwnerObject(forObject)) {
                    return node;
                }
            }
            return null;
        }
        /// <summary>
        /// Matches on the owner's PartID and its ParentESP's PartID. For example, (5, 2) finds a
        /// child whose AbstractNode has PartID 5 and a ParentESP with PartID 2; a child with no
        /// ParentESP never matches. Only direct children are searched.
        /// </summary>
        public ManagedTreeNode FindSubAbstractNode(int anodePartID, int espPartID) {
            foreach (ManagedTreeNode node in Nodes) {
                if (node.OwnerObject != null && node.OwnerObject is AbstractNode && ((AbstractNode)node.OwnerObject).PartID == anodePartID 
                    && ((AbstractNode)node.OwnerObject).ParentESP != null
                    && ((AbstractNode)node.OwnerObject).ParentESP.PartID == espPartID) { 
                    return node; 
                }
            }
            return null;
        }
        public override Object Clone() {
            // The base clone copies the TreeNode state. The fields assigned below are then copied
            // by hand.
            ManagedTreeNode clone = (ManagedTreeNode)base.Clone();
            
            clone.disabledColor = this.disabledColor;
            // The field is copied directly rather than through the Enabled setter, so ForeColor is
            // not recalculated here.
            clone.enabled = this.enabled;
            // The owner and the parameters dictionary are shared references, so an edit made
            // through the clone is seen by the original.
            clone.ownerObject = this.ownerObject;
            clone.parameters = this.parameters;
            clone.property = this.property;
            clone.showIcon = this.showIcon;
            clone.supportsAfterNodeSelect = this.supportsAfterNodeSelect;
            clone.supportsContextMenu = this.supportsContextMenu;
            clone.supportsDelete = this.supportsDelete;
            clone.supportsDoubleClick = this.supportsDoubleClick;
            clone.supportsDrag = this.supportsDrag;
            clone.supportsDrop = this.supportsDrop;
            clone.supportsOpen = this.supportsOpen;
            clone.supportsRename = this.supportsRename;
            clone.supportsSelectionTree = this.supportsSelectionTree;

            // The expanded state is restored by calling Expand on the clone.
            if (this.IsExpanded) { clone.Expand(); }

            return clone;
        }

        /// <summary>
        /// ShowIcon, Enabled and the colours are left unchanged; for example, passing false blocks
        /// every interaction flag while the icon keeps showing.
        /// </summary>
        public void SetSupportPropertyAll(bool state) {
            SupportsAfterNodeSelect = state;
            SupportsContextMenu = state;
            SupportsDelete = state;
            SupportsOpen = state;
            SupportsRename = state;
            SupportsDoubleClick = state;
            SupportsDrag = state;
            SupportsDrop = state;
            SupportsSelectionTree = state;
        }
    } // class ManagedTreeNode
}
