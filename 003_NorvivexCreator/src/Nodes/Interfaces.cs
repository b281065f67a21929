using Norvivex.Creator.General;
using Norvivex.Creator.PanelObjects;
using System.Windows.Forms;

namespace Norvivex.Creator.Nodes
{
    /// <summary>
    /// ValueWatcher interface
    /// </summary>
    public interface IValueWatcher : System.IDisposable
    {
        /// <summary>
        /// Occurs when [value changed].
        /// </summary>
        event System.EventHandler ValueChanged;
    }

    /// <summary>
    /// Panels from SmartNodeAbstract and BSTSubAbstract are needed by Creator Model UI Speaker Element
    /// These interfaces test if we're one or the other.
    /// </summary>
    public interface IPanelValidator
    {
        /// <summary>
        /// IsValid tests if panel is valid
        /// </summary>
        /// <param name="targetType">SmartSubwoofer or standard</param>
        /// <param name="errorText">If there's an error, the error will be returned here</param>
        /// <returns>True if not error.</returns>
        bool IsValid(AssignTargetType targetType, out string errorText);
    }
}
