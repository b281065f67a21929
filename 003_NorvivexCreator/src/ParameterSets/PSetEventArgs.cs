using System;
using Norvivex.Creator.General;

namespace Norvivex.Creator.ParameterSets
{
	/// <summary>
	/// The event args used when parameter routing changed.
	/// </summary>
	public class PSetEventArgs : EventArgs
	{
		private PSetEventType type;
		private ManagedObject targetObject;
		private ManagedObject targetLink;
		private string newName;
		private string oldName;

		/// <summary>
		/// The type of the event.
		/// </summary>
		public PSetEventType Type { get { return this.type; } }

		/// <summary>
		/// Target object, link and names can be set by the sender after construction; any of them
		/// may be left null for event types that do not use them.
		/// </summary>
		public ManagedObject TargetObject { get { return this.targetObject; } set { this.targetObject = value; } }
		public ManagedObject TargetLink { get { return this.targetLink;	} set { this.targetLink = value;	} }
		public string NewName { get { return this.newName; } set { this.newName = value; } }
		public string OldName { get { return this.oldName; } set { this.oldName = value; } }

		/// <summary>
		/// Hidden so every instance has to be created with an event type.
		/// </summary>
		private PSetEventArgs() { }
		/// <summary>
		/// Create a <c>PSetEventArgs</c> object.
		/// </summary>
		/// <param name="eventType">
		/// The type of the event
		/// </param>
		public PSetEventArgs(PSetEventType eventType)
		{
			// The type is fixed here and cannot be changed afterwards, since Type has no setter.
			this.type = eventType;
		}
	}
}
