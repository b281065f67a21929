/*
 * Declares a handler signature for model property events and three panel kinds.
 */
using Northwoods.Go;

namespace Norvivex.Creator.CustomControlPanels
{
	public delegate void ModelPropertyEventHandler(object sender, ModelPropertyEventArgs args);
	public enum CP_Type
	{
		Custom,
		Fixed,
		Prefixed
	}
}
