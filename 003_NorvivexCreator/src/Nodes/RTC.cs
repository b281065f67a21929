/*
 * A node type that keeps the base properties and returns every evaluated value unchanged.
 */
namespace Norvivex.Creator.Nodes
{
	public class RTC : Norvivex.Creator.Nodes.AbstractNode
	{
		public RTC()
		{
		}

		#region override
		protected override void InitProperties()
		{
			base.InitProperties();
		}
		public override object EvaluateValue(string propName, object value)
		{
			return value;
		}
		#endregion
	}
}
