/*
 * Provides the common tree node for panel objects and keeps the node's text and children in step
 * with events raised by the owner. Label and index changes rewrite the text. Remote properties and
 * remote panel objects add or remove child nodes as they come and go. For a PanelList, a
 * "selection" child line shows the chosen parameter set and is kept as the first child. Each
 * handler detaches itself once the node's tree view is gone.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Norvivex.Creator.General;
using Norvivex.Creator.PanelObjects;
using Norvivex.Creator.PanelObjects.ParameterSets;
using Norvivex.Creator.Properties;
using PanelObject = Norvivex.Creator.PanelObjects.PanelObject;

namespace Norvivex.Creator.Tree {
	public class PanelObjectTreeNode : RemotePropertyTreeHelper {
		#region variables

		/// <summary>
		/// Maps each remote panel object to the node created for it, so the removal handler can
		/// find that node; only objects reported through the added event after construction are
		/// entered.
		/// </summary>
		private readonly Dictionary<RemotePanelObject,RemotePanelObjectTreeNode> remotePanelTreeMap = new Dictionary<RemotePanelObject,RemotePanelObjectTreeNode>();

		#endregion
		#region constructor

		public PanelObjectTreeNode( PanelObject ownerPanelObject )
			: base( ownerPanelObject ) {
			Text = CreateTreeText();

			// The "selection" property holds a 1-based parameter set id, and 0 or less means none;
			// for example, id 2 reads ProjectParamSets[1].
			if( ownerPanelObject is PanelList ) {
				CreatorProperty prop = ( ownerPanelObject as PanelList ).GetProperty( "selection" );
				int psetId = (int) prop.GetValue();
				string selection = string.Empty;
				if( psetId > 0 ) {
					ParameterSet pset = IDEForm.Instance.ProjectParamSets[psetId - 1];
					selection = prop.DisplayName + ": Param. Set " + psetId + ": \"" + pset.LabelString + "\"";
					// Added before any remote property node, so the selection line is child 0, as
					// SelectorValueChanged expects.
					Nodes.Add( selection );
				}

				OwnerPanelObject.SelectorValueChanged += SelectorValueChanged;
			}
            foreach (RemoteProperty rp in OwnerPanelObject.GetRemoteProperties())
            {
                AddRemotePropertyTreeNode(rp);    
            }

			// Each handler is removed before it is added, so one node never holds a subscription
			// twice. The index event reuses LabelValueChanged because the tree text includes the
			// index.
			if( OwnerPanelObject != null ) {
				OwnerPanelObject.LabelValueChanged -= LabelValueChanged;
				OwnerPanelObject.IndexValueChanged -= LabelValueChanged;
				OwnerPanelObject.RemotePropertyAdded -= OnRemotePropertyAdded;
				OwnerPanelObject.RemotePropertyRemoved -= OnRemotePropertyRemoved;
				OwnerPanelObject.RemotePanelObjectAdded -= OnRemotePanelObjectAdded;
				OwnerPanelObject.RemotePanelObjectRemoved -= OnRemotePanelObjectRemoved;
				OwnerPanelObject.LabelValueChanged += LabelValueChanged;
				OwnerPanelObject.IndexValueChanged += LabelValueChanged;
				OwnerPanelObject.RemotePropertyAdded += OnRemotePropertyAdded;
				OwnerPanelObject.RemotePropertyRemoved += OnRemotePropertyRemoved;
				OwnerPanelObject.RemotePanelObjectAdded += OnRemotePanelObjectAdded;
				OwnerPanelObject.RemotePanelObjectRemoved += OnRemotePanelObjectRemoved;
			}
		}

		#endregion
		#region properties

		public override bool AllowDrag {
			// Dragging is possible only when the owner has a remote.
			get { return( OwnerPanelObject.HasRemote() && base.AllowDrag ); }
			set { base.AllowDrag = value; }
		}

		public PanelObject OwnerPanelObject {
			get { return OwnerObject as PanelObject; }
		}

		#endregion
		#region overridable methods

		/// <summary>The selected object's properties show in the property panel.</summary>
		public override void AfterSelect() {
			IDEForm.Instance.PropertiesPanel.ShowManagedObject( OwnerPanelObject );
		}

		/// <summary>Blocks dragged onto the entry are linked to the object (members of a group, items of a parameter set ...).</summary>
		public override bool CanDrop( ICreatorObject[] objects ) {
			return( OwnerPanelObject != null && OwnerPanelObject.CanLink( objects ) );
		}

		/// <summary>
		/// Adds every object in order without checking CanDrop, so the caller must check CanDrop
		/// first.
		/// </summary>
		public override void DropObject( ICreatorObject[] objects ) {
			foreach( ICreatorObject obj in objects ) {
				OwnerPanelObject.AddRemoteObject( obj );
			}
		}

		protected override string CreateTreeText() {
			string text = "";
			if( OwnerPanelObject == null ) {
				return text;
			}
			// For example, TitleString "List", Index 4 and label Main give: List 4: "Main".
			text += OwnerPanelObject.TitleString + " " + OwnerPanelObject.Index + ": \"" + OwnerPanelObject.LabelString + "\"";
			return text;
		}

		#endregion
		#region events

		private void LabelValueChanged( object sender, CreatorPropertyEventArgs args ) {
			if( args == null || args.OwnerObject != OwnerPanelObject ) {
				return;
			}
			// With the tree view gone, the handler unsubscribes so the panel object stops calling
			// into a node that is no longer shown.
			if( TreeView == null || TreeView.IsDisposed ) {
				OwnerPanelObject.LabelValueChanged -= LabelValueChanged;
				return;
			}
			UpdateTreeText();
		}

		private void OnRemotePanelObjectAdded( object sender, RemotePanelObjectEventArgs args ) {
			if( args == null || args.RemotePanelObject == null ) {
				return;
			}
			if( TreeView == null || TreeView.IsDisposed ) {
				OwnerPanelObject.RemotePanelObjectAdded -= OnRemotePanelObjectAdded;
				return;
			}
			RemotePanelObjectTreeNode remPTN = new RemotePanelObjectTreeNode( args.RemotePanelObject, null );
			Nodes.Add( remPTN );
			// The indexer overwrites any earlier entry for the same remote object, so only the
			// latest node is tracked.
			remotePanelTreeMap[args.RemotePanelObject] = remPTN;
		}

		private void OnRemotePanelObjectRemoved( object sender, RemotePanelObjectEventArgs args ) {
			if( args == null || args.RemotePanelObject == null ) {
				return;
			}
			if( TreeView == null || TreeView.IsDisposed ) {
				OwnerPanelObject.RemotePanelObjectRemoved -= OnRemotePanelObjectRemoved;
				return;
			}
			// Objects without a map entry are ignored; a node already detached from a tree is not
			// removed again, but its entry is still dropped.
			if( remotePanelTreeMap.ContainsKey( args.RemotePanelObject ) ) {
				RemotePanelObjectTreeNode remPTN = remotePanelTreeMap[args.RemotePanelObject];
				if( remPTN != null && remPTN.TreeView != null ) {
					remPTN.Remove();
				}
				remotePanelTreeMap.Remove( args.RemotePanelObject );
			}
		}

        private void OnRemotePropertyAdded(object sender, RemotePropertyEventArgs args)
        {
            if (args == null || args.RemoteProperty == null)
            {
                return;
            }

            // The node itself is built by the base helper.
            AddRemotePropertyTreeNode(args.RemoteProperty);
        }

        private void OnRemotePropertyRemoved(object sender, RemotePropertyEventArgs args)
        {
            if (args == null || args.RemoteProperty == null)
            {
                return;
            }

            RemoveRemotePropertyTreeNode(args.RemoteProperty);
        }

		/// <summary>
		/// Keeps the selection line as the first child: a value above 0 adds or updates it,
		/// anything else removes child 0 if it is the selection line.
		/// </summary>
		private void SelectorValueChanged( object sender, CreatorPropertyEventArgs args ) {
			if( args == null || args.OwnerObject != OwnerPanelObject ) {
				return;
			}
			if( TreeView == null || TreeView.IsDisposed ) {
				OwnerPanelObject.SelectorValueChanged -= SelectorValueChanged;
				return;
			}
			// For example, NewValue 3 reads ProjectParamSets[2] and gives "Selection: Param. Set
			// 3: ..." with that set's label.
			int psetId = (int) args.NewValue;
			if( psetId > 0 ) {
				ParameterSet pset = IDEForm.Instance.ProjectParamSets[psetId - 1];
				string selection = "Selection: Param. Set " + psetId + ": \"" + pset.LabelString + "\"";
				if( Nodes.Count == 0 ) {
					Nodes.Add( selection );
				}
				else {
					// The selection line is recognised only by its text containing "Selection", so
					// any first child whose text contains that word is treated as it.
					if( !Nodes[0].Text.Contains( "Selection" ) ) {
						Nodes.Insert( 0, selection );
					}
					else {
						Nodes[0].Text = selection;
					}
				}
			}
			else {
				if( Nodes.Count > 0 && Nodes[0].Text.Contains( "Selection" ) ) {
					Nodes.RemoveAt( 0 );
				}
			}
		}

		#endregion
	}
}
