/*
 * Gives every part of the form the owner node typed as a VariablePEQ.
 */
namespace Norvivex.Creator.Nodes.SPModules.Views
{
    public sealed partial class VariablePEQForm
    {
        /// <summary>The equalizer the form edits.</summary>
        private VariablePEQ Node
        {
            get { return OwnerNode as VariablePEQ; }
        }
    }
}
