using System.Windows.Forms;
using Northwoods.Go;

namespace Norvivex.Creator.General {
    /// <summary>
    /// A MenuItem that has an associated ManagedObject and dynamic property
    /// </summary>
    public class ManagedMenuItem : MenuItem, ManagedObjectContainer {
        /// <summary>
        /// Set only by the constructors. There is no setter, so the owner stays fixed for the
        /// item's lifetime.
        /// </summary>
        ManagedObject                       ownerObject = null;
        /// <summary>
        /// An object that contains this object, or null if its owner is unknown.
        /// </summary>
        public ManagedObject OwnerObject { get { return ownerObject; } }

        /// <summary>
        /// Creates an empty menu item with no owner.
        /// </summary>
        public ManagedMenuItem() { }

        /// <summary>
        /// Creates a menu item with a given string, owner, handler to called when the menu item is selected.
        /// Works like separate calls to the constructors for MenuItem and ManagedTreeNode
        /// </summary>
        public ManagedMenuItem(string text, ManagedObject owner, System.EventHandler handler) : base(text, handler) {
            // Owner may be null, which means the owner is unknown. The handler is attached by
            // MenuItem.
            ownerObject = owner;
        }

        /// <summary>
        /// Creates a menu item with a given string, owner, handler to called when the menu item is selected, and a shortcut.
        /// Works like a call to the constructor for MenuItem.
        /// </summary>
        public ManagedMenuItem(string text, ManagedObject owner, System.EventHandler handler, Shortcut shortcut) : base(text, handler, shortcut) {
            // Same as the three-argument form, but the shortcut is also passed to MenuItem.
            ownerObject = owner;
        }
    } // class ManagedMenuItem
}
