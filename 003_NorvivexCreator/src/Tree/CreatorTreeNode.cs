using System;
using System.Drawing;
using System.Windows.Forms;
using Norvivex.Creator.General;

namespace Norvivex.Creator.Tree
{
    /// <summary>
    /// A tree entry for an object of the design (node, property, panel object, link). The tree
    /// view asks it for its text, context menu, double click, key and drag and drop behaviour.
    /// </summary>
    public class CreatorTreeNode : TreeNode
    {
        private bool allowDrag = true;
        private bool enabled = true;

        /// <summary>Raised by the tree view after the user changed the check box of this entry.</summary>
        public event EventHandler AfterChecked;

        public CreatorTreeNode()
        {
            AllowContextMenu = true;
            AllowDrop = true;
            Cleanable = true;
            Deletable = true;
        }

        public CreatorTreeNode(string text)
            : this()
        {
            Text = text;
        }

        /// <summary>An entry with its own text for the object (for example a choice in a list).</summary>
        public CreatorTreeNode(string text, ICreatorObject ownerObject)
            : this(ownerObject)
        {
            Text = text;
        }

        public CreatorTreeNode(ICreatorObject ownerObject)
            : this()
        {
            OwnerObject = ownerObject;
            Tag = ownerObject;
        }

        /// <summary>The object that this entry shows.</summary>
        public ICreatorObject OwnerObject { get; private set; }

        /// <summary>Whether the entry can be used: a disabled entry is drawn grey and its check box does not change.</summary>
        public bool Enabled
        {
            get { return enabled; }
            set
            {
                enabled = value;
                ForeColor = value ? Color.Empty : SystemColors.GrayText;
            }
        }

        /// <summary>Whether the object of the entry has a form or window to open.</summary>
        public bool Openable { get; set; } = true;

        public bool AllowContextMenu { get; set; }
        public bool AllowDoubleClick { get; set; }
        public bool AllowDrop { get; set; }
        /// <summary>Whether the tree may drop this entry when it is rebuilt.</summary>
        public bool Cleanable { get; set; }
        /// <summary>Whether the Delete key removes the object of this entry.</summary>
        public bool Deletable { get; set; }

        public virtual bool AllowDrag
        {
            get { return allowDrag; }
            set { allowDrag = value; }
        }

        protected virtual string CreateTreeText()
        {
            return OwnerObject != null ? OwnerObject.LabelString : Text;
        }

        public void UpdateTreeText()
        {
            string text = CreateTreeText();
            if (Text != text)
                Text = text;
        }

        public virtual void ShowContextMenu(Control sender, Point pos)
        {
        }

        public virtual void DoubleClick()
        {
        }

        public virtual void AfterSelect()
        {
        }

        /// <summary>The Delete key removes the linked object of a deletable entry from its parent.</summary>
        public virtual void OnKeyDown(KeyEventArgs e)
        {
        }

        public virtual bool CanMove()
        {
            return false;
        }

        public virtual bool CanDrop(ICreatorObject[] objects)
        {
            return false;
        }

        public virtual void DropObject(ICreatorObject[] objects)
        {
        }

        /// <summary>False while the code sets Checked itself: AfterChecked is not raised then.</summary>
        public bool AllowAfterCheck { get; set; } = true;

        /// <summary>Called by the tree view after Checked changed.</summary>
        public void RaiseAfterChecked()
        {
            if (AllowAfterCheck)
                AfterChecked?.Invoke(this, EventArgs.Empty);
        }
    }
}
