/*
 * Shows one GPI control in the creator tree as a node whose form depends on the control's input
 * mode. CreateInstance checks the GPI and the 1-based control index, picks the digital, digital
 * up/down, analog or analog-negative property, and wraps it in a node. Each node listens to the
 * control's input-mode property. When the mode changes, the node swaps itself in its parent
 * collection for a freshly built node. Digital nodes also show a discrete-mode label and ON/OFF
 * children, which are rebuilt whenever remote links are added to or removed from the relevant
 * properties, and handlers detach themselves once the node has left its tree view.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using Norvivex.Creator;
using Norvivex.Creator.General;
using Norvivex.Creator.Nodes;
using Norvivex.Creator.PanelObjects;
using Norvivex.Creator.Properties;

namespace Norvivex.Creator.Tree
{
	public class GPIControlPropertyTreeNode : CreatorPropertyTreeNode
	{
		/// <summary>
		/// Label child for the discrete link mode; null when there is no remote link or when the
		/// first link has no discrete type.
		/// </summary>
		private CreatorTreeNode _discreteModeTreeNode;

		/// <summary>
		/// ON and OFF children, created together while the on or the off property has a remote
		/// link, and both cleared when neither has one.
		/// </summary>
		private CreatorTreeNode _onTreeNode;
		private CreatorTreeNode _offTreeNode;

		/// <summary>
		/// Mode this node was built for; checked before a replacement and used to limit label
		/// refreshes to digital nodes.
		/// </summary>
		private GPI.InputMode _inputMode;
		private int _controlIndex = -1;

		/// <summary>
		/// Private: nodes come only from the static factories, which have already checked the GPI
		/// and the index range.
		/// </summary>
		private GPIControlPropertyTreeNode(CreatorProperty ownerProperty, int controlIndex, GPI.InputMode mode)
			: base(ownerProperty, true)
		{
			_controlIndex = controlIndex;
			_inputMode = mode;

			// Without a GPI owner the node stays a plain property node, with no mode tracking and
			// no children.
			if (OwnerGPI == null)
				return;

			// Listen for changes to the input mode property
			NodeProperty digitalModeProperty = OwnerGPI.GetInputModeProperty(controlIndex);
			if (digitalModeProperty != null)
				digitalModeProperty.ValueChanged += OnInputModeChanged;

			if (mode == GPI.InputMode.Digital)
			{
				// Children are built before the subscriptions below, so links that already exist
				// show up immediately.
				UpdateDiscreateTreeNode();
				UpdateOnOffTreeNode(controlIndex);

				CreatorProperty p;

				// The on and off properties feed the same handlers, which rebuild the ON/OFF pair
				// together.
				p = OwnerGPI.GetProperty(GPI.PROP_DIGITAL_ON + controlIndex);
				p.RemotePropertyAdded += OnOffRemotePropertyAdded;
				p.RemotePropertyRemoved += OnOffRemotePropertyRemoved;
				p.RemotePanelObjectAdded += OnOffRemotePanelObjectAdded;
				p.RemotePanelObjectRemoved += OnOffRemotePanelObjectRemoved;

				p = OwnerGPI.GetProperty(GPI.PROP_DIGITAL_OFF + controlIndex);
				p.RemotePropertyAdded += OnOffRemotePropertyAdded;
				p.RemotePropertyRemoved += OnOffRemotePropertyRemoved;
				p.RemotePanelObjectAdded += OnOffRemotePanelObjectAdded;
				p.RemotePanelObjectRemoved += OnOffRemotePanelObjectRemoved;
			}
			// Digital up/down and analog control types don't have extra sub nodes to show state
		}

		/// <summary>
		/// Hides the base factory. Returns null for a null GPI or for an index outside
		/// 1..GetControlCount(), for example 0, or 5 on a four-control GPI. It also returns null
		/// for a mode other than the four handled here, and when the mode's property is missing.
		/// </summary>
		public static new CreatorTreeNode CreateInstance(GPI ownerGPI, int controlIndex, GPI.InputMode mode)
		{
			if (ownerGPI == null || controlIndex < 1 || controlIndex > ownerGPI.GetControlCount())
				return null;

			CreatorTreeNode node = null;
			if (mode == GPI.InputMode.Digital)
				node = CreateDigitalControlTreeNode(ownerGPI, controlIndex, mode);
			else if (mode == GPI.InputMode.DigitalUp)
				node = CreateDigitalUpDownTreeNode(ownerGPI, controlIndex, mode);
			else if (mode == GPI.InputMode.Analog)
				node = CreateAnalogTreeNode(ownerGPI, controlIndex, mode);
			else if (mode == GPI.InputMode.AnalogNegative)
				node = CreateAnalogNegativeTreeNode(ownerGPI, controlIndex, mode);

			return node;
		}

		private void OnInputModeChanged(object sender, CreatorPropertyEventArgs args)
		{
			if (args == null || args.Property == null)
				return;

			// Once this node has left its tree, including through its own replacement, the next
			// change event detaches the handler instead of acting on it.
			if (TreeView == null || TreeView.IsDisposed)
			{
				args.Property.ValueChanged -= OnInputModeChanged;
				return;
			}

			// OldValue and NewValue are cast directly, so this property must carry InputMode
			// values.
			ReplaceControlTreeNode((GPI.InputMode)args.OldValue, (GPI.InputMode)args.NewValue);
		}

		private void ReplaceControlTreeNode(GPI.InputMode oldMode, GPI.InputMode newMode)
		{
			if (TreeView == null || TreeView.IsDisposed)
				return;

			// Nothing to do when this node already represents the new mode.
			if (InputMode == newMode)
				return;

			CreatorTreeNode newNode = CreateInstance(OwnerGPI, ControlIndex, newMode);
			CreatorTreeNode d_U_Node = null;
			if (oldMode == GPI.InputMode.DigitalUp)	// Some additional work to restore the node of the next control
			{
				// Returns null when ControlIndex+1 exceeds the control count, and then only the
				// replacement is inserted.
				d_U_Node = CreateInstance(OwnerGPI, ControlIndex+1, GPI.InputMode.Digital);
			}
			
			// Index, TreeView and the target collection are captured before any insertion or
			// removal changes this node's position or membership.
			int index = Index;
			TreeView treeView = TreeView;
			TreeNodeCollection nodes = (Parent == null ? treeView.Nodes : Parent.Nodes);

			// BeginUpdate and EndUpdate batch the insertions and the removal into one repaint.
			treeView.BeginUpdate();
			if (newNode != null)
			{
				newNode.AllowContextMenu = AllowContextMenu;
				nodes.Insert(index, newNode);
			}
			if (d_U_Node != null)
			{
				d_U_Node.AllowContextMenu = AllowContextMenu;
				// Example: with this node at index 2, the replacement goes in at 2 and the
				// next-control node at 3, which pushes this node to 4 before it is removed.
				nodes.Insert(index+1, d_U_Node);
			}
			// Removal comes last, so the captured index still marks this node's slot while the new
			// nodes are inserted.
			Remove();
			treeView.EndUpdate();
		}

		/// <summary>
		/// Takes the first remote property's link type and falls back to the first remote panel
		/// object when that is UNKNOWN; any other type, or no remote at all, leaves no label.
		/// </summary>
		private void UpdateDiscreateTreeNode()
		{
			LinkType linkType = LinkType.UNKNOWN;
			if (OwnerProperty.HasRemote())
			{
				RemoteProperty[] remoteProperties = OwnerProperty.GetRemoteProperties();
				// The loop exits after one element, so only the first entry is read.
				foreach (RemoteProperty remoteProperty in remoteProperties)
				{
					linkType = remoteProperty.LinkType;
					break;
				}

				if (linkType == LinkType.UNKNOWN)
				{
					RemotePanelObject[] remotePanelObjects = OwnerProperty.GetRemotePanelObjects();
					foreach (RemotePanelObject remotePanelObject in remotePanelObjects)
					{
						linkType = remotePanelObject.LinkType;
						break;
					}
				}
			}

			CreatorTreeNode node = null;
			switch (linkType)
			{
				case LinkType.DISCRETE_HI:
					node = new CreatorTreeNode("Mode: \"Active Hi.\"");
					break;
				case LinkType.DISCRETE_LO:
					node = new CreatorTreeNode("Mode: \"Active Lo.\"");
					break;
				case LinkType.DISCRETE_TOGGLE:
					node = new CreatorTreeNode("Mode: \"Toggle\"");
					break;
			}

			// The old label is removed on every call, so repeated refreshes never stack labels.
			if (_discreteModeTreeNode != null)
			{
				_discreteModeTreeNode.Remove();
				_discreteModeTreeNode = null;
			}

			if (node != null)
			{
				node.ForeColor = Color.BlueViolet;
				_discreteModeTreeNode = node;
				// Added at the end, after the ON/OFF pair that occupies positions 0 and 1.
				Nodes.Add(_discreteModeTreeNode);
			}
		}

		/// <summary>
		/// Prefers the property's TreeText and falls back to its Name; yields an empty string when
		/// both are null or there is no owner property.
		/// </summary>
		protected override string CreateTreeText()
		{
			string text = "";
			if (OwnerProperty == null)
				return text;

			if (OwnerProperty.TreeText != null)
				text += OwnerProperty.TreeText;
			else if (OwnerProperty.Name != null)
				text += OwnerProperty.Name;
			return text;
		}

		/// <summary>
		/// Lets the base handle the new link, then refreshes the discrete label, which only digital
		/// nodes carry; the three overrides below follow the same pattern.
		/// </summary>
		protected override void OnRemotePropertyAdded(object sender, RemotePropertyEventArgs args)
		{
			if (args == null || args.RemoteProperty == null)
				return;

			// Detaches from OwnerProperty once this node is no longer in a live tree.
			if (TreeView == null || TreeView.IsDisposed)
			{
				OwnerProperty.RemotePropertyAdded -= OnRemotePropertyAdded;
				return;
			}

			base.OnRemotePropertyAdded(sender, args);

			if (InputMode == GPI.InputMode.Digital)
				UpdateDiscreateTreeNode();
		}

		protected override void OnRemotePropertyRemoved(object sender, RemotePropertyEventArgs args)
		{
			if (args == null || args.RemoteProperty == null)
				return;

			if (TreeView == null || TreeView.IsDisposed)
			{
				OwnerProperty.RemotePropertyRemoved -= OnRemotePropertyRemoved;
				return;
			}

			base.OnRemotePropertyRemoved(sender, args);

			if (InputMode == GPI.InputMode.Digital)
				UpdateDiscreateTreeNode();
		}

		protected override void OnRemotePanelObjectAdded(object sender, RemotePanelObjectEventArgs args)
		{
			if (args == null || args.RemotePanelObject == null)
				return;

			if (TreeView == null || TreeView.IsDisposed)
			{
				OwnerProperty.RemotePanelObjectAdded -= OnRemotePanelObjectAdded;
				return;
			}

			base.OnRemotePanelObjectAdded(sender, args);

			if (InputMode == GPI.InputMode.Digital)
				UpdateDiscreateTreeNode();
		}

		protected override void OnRemotePanelObjectRemoved(object sender, RemotePanelObjectEventArgs args)
		{
			if (args == null || args.RemotePanelObject == null)
				return;

			if (TreeView == null || TreeView.IsDisposed)
			{
				OwnerProperty.RemotePanelObjectRemoved -= OnRemotePanelObjectRemoved;
				return;
			}

			base.OnRemotePanelObjectRemoved(sender, args);

			if (InputMode == GPI.InputMode.Digital)
				UpdateDiscreateTreeNode();
		}

		/// <summary>
		/// Wraps the control's digital property, looked up by PROP_DIGITAL combined with the index;
		/// a missing property yields null.
		/// </summary>
		private static CreatorTreeNode CreateDigitalControlTreeNode(GPI ownerGPI, int controlIndex, GPI.InputMode mode)
		{
			if (ownerGPI == null || controlIndex < 1 || controlIndex > ownerGPI.GetControlCount())
				return null;

			CreatorProperty digitalProperty = ownerGPI.GetProperty(GPI.PROP_DIGITAL + controlIndex);
			if (digitalProperty == null)
				return null;

			CreatorPropertyTreeNode mainNode = new GPIControlPropertyTreeNode(digitalProperty, controlIndex, mode);

			return mainNode;
		}

		/// <summary>
		/// ON/OFF children are ordinary property nodes drawn in the system control text colour.
		/// </summary>
		private CreatorTreeNode CreateOnOffTreeNode(CreatorProperty ownerProperty)
		{
			CreatorPropertyTreeNode node = new CreatorPropertyTreeNode(ownerProperty, true);
			node.ForeColor = SystemColors.ControlText;
			return node;
		}

		private void UpdateOnOffTreeNode(int controlIndex)
		{
			// The range check matters because the index may come from parsing a property name in
			// the on/off handlers.
			if (controlIndex < 1 || controlIndex > OwnerGPI.GetControlCount())
				return;

			CreatorProperty onProperty = OwnerGPI.GetProperty(GPI.PROP_DIGITAL_ON + controlIndex);
			CreatorProperty offProperty = OwnerGPI.GetProperty(GPI.PROP_DIGITAL_OFF + controlIndex);
			if (onProperty == null || offProperty == null)
				return;

			// A link on either side is enough to show both ON and OFF; existing children are kept,
			// and only missing ones are created.
			if (onProperty.HasRemote() || offProperty.HasRemote())
			{
				if (_onTreeNode == null)
				{
					_onTreeNode = CreateOnOffTreeNode(onProperty);
					_onTreeNode.Text = "ON";
					_onTreeNode.AllowContextMenu = false;
					// ON goes first and OFF second at the top of the children, ahead of the
					// discrete label.
					Nodes.Insert(0, _onTreeNode);
				}
				if (_offTreeNode == null)
				{
					_offTreeNode = CreateOnOffTreeNode(offProperty);
					_offTreeNode.Text = "OFF";
					_offTreeNode.AllowContextMenu = false;
					Nodes.Insert(1, _offTreeNode);
				}
			}
			else if (!onProperty.HasRemote() && !offProperty.HasRemote())
			{
				// Both children are dropped only when neither property has any remote.
				if (_onTreeNode != null)
				{
					_onTreeNode.Remove();
					_onTreeNode = null;
				}
				if (_offTreeNode != null)
				{
					_offTreeNode.Remove();
					_offTreeNode = null;
				}
			}
		}

		/// <summary>
		/// The index is parsed from the changed property's name, not taken from _controlIndex, so a
		/// name that parses outside 1..GetControlCount() turns the refresh into a no-op. The three
		/// handlers below work the same way.
		/// </summary>
		private void OnOffRemotePropertyAdded(object sender, RemotePropertyEventArgs args)
		{
			if (args == null)
				return;

			CreatorProperty property = args.OwnerObject as CreatorProperty;
			if (property == null)
				return;

			if (TreeView == null || TreeView.IsDisposed)
			{
				property.RemotePropertyAdded -= OnOffRemotePropertyAdded;
				return;
			}

			UpdateOnOffTreeNode(GPI.ParseControlIndex(property.Name));
		}

		private void OnOffRemotePropertyRemoved(object sender, RemotePropertyEventArgs args)
		{
			if (args == null)
				return;

			CreatorProperty property = args.OwnerObject as CreatorProperty;
			if (property == null)
				return;

			if (TreeView == null || TreeView.IsDisposed)
			{
				property.RemotePropertyRemoved -= OnOffRemotePropertyRemoved;
				return;
			}

			UpdateOnOffTreeNode(GPI.ParseControlIndex(property.Name));
		}

		private void OnOffRemotePanelObjectAdded(object sender, RemotePanelObjectEventArgs args)
		{
			if (args == null)
				return;

			CreatorProperty property = args.OwnerObject as CreatorProperty;
			if (property == null)
				return;

			if (TreeView == null || TreeView.IsDisposed)
			{
				property.RemotePanelObjectAdded -= OnOffRemotePanelObjectAdded;
				return;
			}

			UpdateOnOffTreeNode(GPI.ParseControlIndex(property.Name));
		}

		private void OnOffRemotePanelObjectRemoved(object sender, RemotePanelObjectEventArgs args)
		{
			if (args == null)
				return;

			CreatorProperty property = args.OwnerObject as CreatorProperty;
			if (property == null)
				return;

			if (TreeView == null || TreeView.IsDisposed)
			{
				property.RemotePanelObjectRemoved -= OnOffRemotePanelObjectRemoved;
				return;
			}

			UpdateOnOffTreeNode(GPI.ParseControlIndex(property.Name));
		}

		/// <summary>
		/// Wraps the up/down property; leaving this mode later also restores a Digital node for the
		/// next control.
		/// </summary>
		private static CreatorTreeNode CreateDigitalUpDownTreeNode(GPI ownerGPI, int controlIndex, GPI.InputMode mode)
		{
			if (ownerGPI == null || controlIndex < 1 || controlIndex > ownerGPI.GetControlCount())
				return null;

			CreatorProperty digitalProperty = ownerGPI.GetProperty(GPI.PROP_DIGITAL_UPDOWN + controlIndex);
			if (digitalProperty == null)
				return null;

			CreatorPropertyTreeNode mainNode = new GPIControlPropertyTreeNode(digitalProperty, controlIndex, mode);

			return mainNode;
		}

		/// <summary>
		/// Analog and analog-negative nodes get no mode-specific children.
		/// </summary>
		private static CreatorTreeNode CreateAnalogTreeNode(GPI ownerGPI, int controlIndex, GPI.InputMode mode)
		{
			if (ownerGPI == null || controlIndex < 1 || controlIndex > ownerGPI.GetControlCount())
				return null;

			CreatorProperty analogProperty = ownerGPI.GetProperty(GPI.PROP_ANALOG + controlIndex);
			if (analogProperty == null)
				return null;

			CreatorPropertyTreeNode mainNode = new GPIControlPropertyTreeNode(analogProperty, controlIndex, mode);

			return mainNode;
		}

		private static CreatorTreeNode CreateAnalogNegativeTreeNode(GPI ownerGPI, int controlIndex, GPI.InputMode mode)
		{
			if (ownerGPI == null || controlIndex < 1 || controlIndex > ownerGPI.GetControlCount())
				return null;

			CreatorProperty analogProperty = ownerGPI.GetProperty(GPI.PROP_ANALOG_NEGATIVE + controlIndex);
			if (analogProperty == null)
				return null;

			CreatorPropertyTreeNode mainNode = new GPIControlPropertyTreeNode(analogProperty, controlIndex, mode);

			return mainNode;
		}

		/// <summary>
		/// Null if the owner property's object is not a GPI.
		/// </summary>
		private GPI OwnerGPI
		{
			get { return OwnerProperty.OwnerObject as GPI; }
		}

		/// <summary>
		/// Hides the base member with the index stored by the constructor.
		/// </summary>
		private new int ControlIndex
		{
			get { return _controlIndex; }
		}

		public GPI.InputMode InputMode
		{
			get { return _inputMode; }
		}
	}
}
