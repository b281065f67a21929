/*
 * Exposes a VoipTx node's meter levels to the view by reading them live from the base view model's
 * Node on each get.
 */
using Norvivex.Creator;

using Norvivex.Creator.Nodes;
using Norvivex.Creator.Nodes.Shared;


namespace Norvivex.Creator.Nodes.VOIP.ViewModels
{
	public class VoipTxViewModel :  SpViewModel
	{
        public double[] MeterLevel
        {
            get { return MyNode.MeterLevel; }
        }

        private VoipTx MyNode
        {
            // The as cast gives null when Node is not a VoipTx, so MeterLevel then throws.
            get { return this.Node as VoipTx; }
        }
		
        public VoipTxViewModel(VoipTx node) : base(node)
        {
		}
	}
}
