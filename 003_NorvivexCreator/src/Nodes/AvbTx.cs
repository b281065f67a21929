/*
 * Declares a talker stream subtype that adds nothing to its base.
 */
namespace Norvivex.Creator.Nodes
{
	public class AvbTx : TalkerStream
	{
		public AvbTx()
		{
		}
	}
}
