using System;

namespace Norvivex.Creator.Properties {
    /// <summary>
    /// Marks a member of a block as shown (true) or hidden (false) among the properties the
    /// user sees; MatrixMixer hides its netlist format settings with it.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field, AllowMultiple = false, Inherited = true)]
    public class PropertyVisibleAttribute : Attribute {
        public PropertyVisibleAttribute(bool visible) {
            Visible = visible;
        }

        public bool Visible { get; private set; }
    }
}
