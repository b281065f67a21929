/*
 * Handles items dragged from a tree onto the graph view. DoExternalDrop turns the drop point into
 * a grid-snapped document point. It then asks CreateControl for a graph object and adds that
 * object inside a transaction. CreateControl pulls the underlying object out of the drag data and
 * picks a control factory by that object's type. The factory may show a dialog before it builds
 * the control.
 */
using System;
using System.Drawing;
using System.Drawing.Printing;
using System.Data;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows.Forms;
using Northwoods.Go;

using Norvivex.Creator.General;
using Norvivex.Creator.Nodes;
using Norvivex.Creator.Customs;
using Norvivex.Creator.ParameterSets;
using Norvivex.Creator.Presets;
using Norvivex.Creator.Views;

namespace Norvivex.Creator.View
{
	/// <summary>
	/// Summary Customview
	/// </summary>
	public class CustomView : GraphView
	{
		// constructor
		public CustomView() : base()
		{
			// The returned instance is not kept; the call is made only for its effect when the
			// view is built.
			CustomProperties.GetInstance();
		}

		protected override IGoCollection DoExternalDrop(DragEventArgs evt)
		{
			System.Windows.Forms.IDataObject eventData = evt.Data;
			// evt.X and evt.Y are screen coordinates. They are made view-relative, then mapped
			// into document coordinates, then snapped to the grid.
			Point eventControlPoint = new Point(evt.X, evt.Y);
			Point eventViewPoint = PointToClient(eventControlPoint);
			PointF eventDocPoint = ConvertViewToDoc(eventViewPoint);
			PointF docPoint = PointToGrid(eventDocPoint);

			if(eventData != null) {
				GoObject objToInsert = CreateControl(eventData);

				if(objToInsert != null) {
					StartTransaction();
					// The position is set before Add, so the object enters the document already on
					// the snapped grid point.
					objToInsert.Position = docPoint;
					Document.Add(objToInsert);
					// If no unique part ID can be obtained, the object is taken out of the
					// document again before the exception propagates.
					try {
						if(objToInsert is IGoIdentifiablePart)
							((IGoIdentifiablePart)objToInsert).PartID = IDEForm.GetUsableUniqPartID((IGoIdentifiablePart)objToInsert);
					}
					catch(Exception e) {
						Document.Remove(objToInsert);
						throw e;
					}
					FinishTransaction("Insert from TreeView");
					// A successful insert returns a non-null but empty collection; when nothing is
					// inserted the method returns null.
					GoCollection ret = new GoCollection();
					UpdateFormInfo(Document);
					return ret;
				}
			}
			return null;
		}
		
		public GoObject CreateControl(System.Object drop)
		{
			System.Windows.Forms.IDataObject eventData = drop as System.Windows.Forms.IDataObject;
			Object eventObj = null;
			if(eventData != null) {
				// Lookups are tried in order: plain TreeNode, then SubTreeNode, then the
				// OwnerObject of a ManagedTreeNode.
				eventObj = eventData.GetData(typeof(System.Windows.Forms.TreeNode));
				if(eventObj == null) //for SubTreeNode
					eventObj = eventData.GetData(typeof(SubTreeNode));
				if(eventObj == null) { //for ManagedTreeNode
					ManagedTreeNode mTn = eventData.GetData(typeof(ManagedTreeNode)) as ManagedTreeNode;
					if(mTn != null)
						eventObj = mTn.OwnerObject;
				}
			}
			if(eventObj == null)
				return null;

			IControlFactory ctrlFactory = null;
			// ParameterSet and Preset are matched by exact type, so their subclasses get no
			// factory. The other checks use "is" and also match subclasses. An unmatched type
			// leaves the factory null, and the method returns null.
			if(eventObj is SSelector) {
				ctrlFactory = new ControlFactory_SSelector();
			} else if(eventObj is Router) {
				ctrlFactory = new ControlFactory_Router();
			} else if(eventObj is Gain || eventObj is Input || eventObj is Output || eventObj is SGenerator) {
				ctrlFactory = new ControlFactory_LevelMmute();
			} else if(eventObj.GetType() == typeof(ParameterSet) || eventObj is GPO || eventObj is Serialout) {
				ctrlFactory = new Button_Radio_Selector();
			} else if(eventObj.GetType() == typeof(Preset)) {
				ctrlFactory = new ControlFactory_Preset();
			}
			GoObject ret = null;
			if(ctrlFactory != null) {
				ctrlFactory.Load(eventObj);
				Form dlg = ctrlFactory.Dlg;
				if(dlg != null) {
					// When the factory has a dialog, the control is built only on OK; cancelling
					// returns null, so nothing is inserted.
					if(dlg.ShowDialog(this) == DialogResult.OK) {
						ret = ctrlFactory.CreateControl();
					}
				} else {
					ret = ctrlFactory.CreateControl();
				}
			}
			return ret;
		}

	}
}
