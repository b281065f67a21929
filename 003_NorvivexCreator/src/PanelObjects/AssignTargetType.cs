namespace Norvivex.Creator.PanelObjects
{
	/// <summary>
	/// What an &lt;Assign&gt; link of the project file points at: a property of a node, a whole
	/// node, or another panel object.
	/// </summary>
	public enum AssignTargetType
	{
		Property,
		Node,
		ParameterSet,
		Group,
		RCGroup,
		PanelList,
		Timer
	}
}
