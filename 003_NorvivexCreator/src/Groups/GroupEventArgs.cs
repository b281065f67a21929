#region Using directives

using System;
using Norvivex.Creator.General;

#endregion

namespace Norvivex.Creator.Groups
{
	/// <summary>
	/// Used for GroupEvent
	/// </summary>
	public class GroupEventArgs : EventArgs
	{
		private GroupEventType type;
		private ManagedObject targetObject;
		private ManagedObject targetLink;
		private string oldName;
		private string newName;
		/// <summary>
		/// Type of the group event
		/// </summary>
		public GroupEventType Type {
			get {
				return type;
			}
		}
		/// <summary>
		/// Target Unit which the event occurred on
		/// </summary>
		public ManagedObject TargetObject {
			get {
				return targetObject;
			}
			set {
				targetObject = value;
			}
		}
		/// <summary>
		/// Target Link which the event occurred on
		/// </summary>
		public ManagedObject TargetLink {
			get {
				return targetLink;
			}
			set {
				targetLink = value;
			}
		}
		/// <summary>
		/// Old value of the updated parameter
		/// </summary>
		public string OldName {
			get {
				return oldName;
			}
			set {
				oldName = value;
			}
		}
		/// <summary>
		/// New value of the updated parameter
		/// </summary>
		public string NewName {
			get {
				return newName;
			}
			set {
				newName = value;
			}
		}

		/// <summary>
		/// Kept private so every instance is built with an event type, which has no setter and
		/// cannot change afterwards.
		/// </summary>
		private GroupEventArgs ()
		{
		}

		/// <param name="eventType">Event Type</param>
		public GroupEventArgs (GroupEventType eventType)
		{
			// Only the type is fixed here; target object, link and names stay null until the
			// raiser sets them.
			type = eventType;
		}
	}
}
