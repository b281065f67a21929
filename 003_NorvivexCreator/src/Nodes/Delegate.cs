/*
 * Declares the event handler delegates and event type enums for nodes, TCP monitoring, groups,
 * parameter sets, presets and timers. Each handler receives the changed object together with an
 * event-args object. The enums tell subscribers what kind of change happened.
 */
using System;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using Northwoods.Go;
using Norvivex.Creator.General;
using Norvivex.Creator.View;

namespace Norvivex.Creator.Nodes
{
    public delegate void NodeEventHandler(AbstractNode node, NodeEventArgs args);   
	/// <summary>
	/// PROP_CHANGED is pinned to 4, so after RENAME_NODE at 2 the value 3 is skipped and
	/// BANK_CHANGED becomes 5.
	/// </summary>
	public enum NodeEventType{ADD_NODE,REMOVE_NODE,RENAME_NODE,PROP_CHANGED=4,BANK_CHANGED};
}

namespace Norvivex.Creator.Net.TCP
{
	public delegate void MonitorDataHandler(ActionMessage msg,EventArgs args);
    public delegate void LevelMonitorDataHandler(LevelMonitorMessage msg, EventArgs args);
	public delegate void MonitorConnectHandler(EventArgs args);
	/// <summary>
	/// Carries only a string, with no sender or event args.
	/// </summary>
	public delegate void SendEventHandler(string str);
}

namespace Norvivex.Creator.Groups
{
	public delegate void GroupContextEventHandler(Group group);
	public delegate void GroupEventHandler(Group group, GroupEventArgs args);
	/// <summary>
	/// Numbering starts at 1, so a GroupEventType left at 0 matches no named member.
	/// </summary>
	public enum GroupEventType{ADD_NODE=1,CHANGE_NODE,REMOVE_NODE,GROUP_CREATED,
								GROUP_CHANGED,GROUP_UPDATED,GROUP_DELETED,GROUP_RENAMED,
								GROUP_LEVEL_CHANGED,GROUP_MUTE_CHANGED};
}

namespace Norvivex.Creator.ParameterSets
{
	public delegate void PSetContextEventHandler(ParameterSet pset);
	public delegate void PSetEventHandler(ParameterSet pset, PSetEventArgs args);
	/// <summary>
	/// Starts at 1 like the group events, so 0 is not a named PSetEventType.
	/// </summary>
	public enum PSetEventType{ADD_NODE=1,CHANGE_NODE,REMOVE_NODE,PSET_CREATED,
								PSET_CHANGED,PSET_UPDATED,PSET_DELETED,PSET_RENAMED};
}

namespace Norvivex.Creator.Presets
{
	public delegate void PresetEventHandler(Preset preset, PresetEventArgs args);
	/// <summary>
	/// STORE_PRESET is 0, so it is also the value of a PresetEventType that was never assigned.
	/// </summary>
	public enum PresetEventType{STORE_PRESET=0,RECALL_PRESET,CLEAR_PRESET,RENAME_PRESET,REMOVE_PRESET};
}

namespace Norvivex.Creator.Timers
{
	public delegate void TimerContextEventHandler(Timer timer);
	public delegate void TimerEventHandler(Timer timer,TimerEventArgs args);
	public enum TRP{ONCE=0,DAILY,WEEKLY,MONTHLY}
	/// <summary>
	/// Starts at 1, so 0 is not a named TimerEventType; TRP, in contrast, starts ONCE at 0.
	/// </summary>
	public enum TimerEventType{ACTION_ADDED=1, ACTION_CHANGED, ACTION_REMOVED, 
								TIMER_CREATED, TIMER_CHANGED, TIMER_DELETED,
								TIMER_RENAMED, TIMER_UPDATED};
}
