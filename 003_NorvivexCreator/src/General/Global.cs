/*
 * Declares shared contracts and enumerations used across the creator's namespaces. ManagedObject
 * is the contract for items shown in the managed tree view: it supplies context menus, reacts to
 * double clicks, selection, check changes and drops, builds its tree nodes, copies itself and
 * serializes through a CreatorSerializer. ManagedObjectContainer lets a tree item point back to
 * its owning ManagedObject, so the frame-level callbacks can reach the object behind a clicked or
 * dropped item. The Nodes and Scan sections hold plain enums for node kinds, mapping types, port
 * layout, serialization protocols, DSP types, input levels and connection states.
 */
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows.Forms;
using Northwoods.Go;
using Norvivex.Creator.Net.TCP;
using Norvivex.Creator.General;
using Norvivex.Creator.Groups;
using Norvivex.Creator.View;
using Norvivex.Creator.ParameterSets;
using Norvivex.Creator.Presets;
using Norvivex.Creator.Nodes;
using Norvivex.Creator.Timers;
using Norvivex.Creator.Properties;
using Norvivex.Creator.Scan;

namespace Norvivex.Creator.General
{
	public interface IContextMenu
	{
		ContextMenu CreateContextMenu(object item);
	}

    internal interface IParameterSetsProp
	{
		int Count {get;}
	}
	public interface ManagedObject
	{
		ContextMenu GetObjectContextMenu(Control frame, object item);
		void OnObjectDoubleClick(Control frame, ManagedObjectContainer item);
		/// <summary>
		/// Receives the double-clicked item together with the array of its child tree nodes, so the
		/// object can act on the children as a set.
		/// </summary>
		void OnObjectChildDoublClick(Control frame, ManagedObjectContainer item, ManagedTreeNode[] children);
		void OnObjectSelect(Control frame, ManagedObjectContainer item);
		void OnObjectCheckInTreeView(ManagedTreeView tree, ManagedTreeNode mnode);
		ManagedTreeNode GetTreeList(PropertyModel property);
		void OnDropObject(Control frame, ManagedObjectContainer item, object droppedObj);
		void UpdateDefaultTreeOnObjectChange(ManagedTreeNode targetTree, ManagedObjectEventArgs args);
        /// <summary>
        /// The copy is returned through the same ManagedObject contract, so callers treat the copy
        /// and the original alike.
        /// </summary>
        ManagedObject GetManagedObjectCopy();
        void Serialize(CreatorSerializer serializer);
        /// <summary>
        /// Lets the object accept or refuse a drag before the drop happens; OnDropObject handles
        /// the actual drop.
        /// </summary>
        bool CanDropData(System.Windows.Forms.IDataObject dragObject, ManagedTreeNode targetTreeNode);
	}
	public  enum ManagedObjectEventType{ADD,REMOVE,RENAME,LINK,ADD_ITEM}
	public delegate void ManagedObjectEventHandler(ManagedObject mobject, ManagedObjectEventArgs args);
	public interface ManagedObjectContainer
	{
		ManagedObject OwnerObject{get;}
	}
	public  delegate void SOLVER(OBJREF info, object val);
}
/***************************
 * Norvivex.Creator.Nodes 
 ***************************/
namespace Norvivex.Creator.Nodes
{
	public interface IXMLStreamForPreset
	{
		string GetAttachedPropertyStringForPreset(string strBankName, string strPropertyName);
		void SetAttachedPropertyStringForPreset(string strData);
	}
	public interface ISSelectorProp
	{
		int SelectedChannel{get;set;}
		int InputChannelCount {get;}
		bool IsStereo {get;}
	}
	public interface IRouterProp
	{
		int OutputChannelCount{get;}
		int InputChannelCount {get;}	
	}

	
	
	/// <summary>
	/// Values are 0, 1, 2 and 4, so no member has the value 3.
	/// </summary>
	public enum NodeKind
	{
		NON = 0,
		NodeList_Node = 1,
		SpToolKit_Node = 2,
        PUI_NODE = 4,
	}
    /// <summary>
    /// UNKNOWN is pinned to 0, and the other members follow in order as 1 to 5.
    /// </summary>
    public enum MAPTYPE
    {
        UNKNOWN = 0, NODE, SNAP
      , DISCRETE_PLUS, DISCRETE_MINUS
      , DISCRETE_TOGGLE
    }

    public  enum PortPosition{Left,Right,Top,Bottom};
    public enum SerializationProtocol { XML, Device, Trigger_Action_LinkTable };
	public  enum PortShapeType{Normal,Inverted,Muted,Inverted_Muted,NoOutPut};
	/// <summary>
	/// DSPx1 is pinned to 0, so DSPx4 is 1 and DSPe is 2; the status bar counts DSPx1 as one DSP
	/// and DSPx4 as four, and it does not count DSPe.
	/// </summary>
	public  enum DSPType {DSPx1=0,DSPx4,DSPe};

	public  enum InputLevel{None, Green, orange, Red}
	
}
/***************************
 * Norvivex.Creator.Scan 
 ***************************/
namespace Norvivex.Creator.Scan
{
    /// <summary>
    /// ESTABLISH_CONNECTION is 0, so it is also the value of a ConnectionStatus that was never
    /// assigned.
    /// </summary>
    public enum ConnectionStatus
    {
        ESTABLISH_CONNECTION = 0,
        SUCCESS_TO_CONNECT,
        FAILURE_TO_CONNECT
    }
}
