using Norvivex.Creator.Properties;
using Norvivex.Creator.PanelObjects.Groups;

namespace Norvivex.Creator.Tree {

	/// <summary>
	/// The settings of a group that its type uses: the type, and the level (level groups), the
	/// mute (mute groups) or the selector (selector groups). Rebuilt when the type changes.
	/// </summary>
	public class GroupPropertyTreeNode : CreatorTreeNode {
		public GroupPropertyTreeNode( string text, Group ownerGroup )
			: base( text, ownerGroup ) {
			AllowDrag = false;
			AllowDrop = false;
			Deletable = false;
			Fill();
			ownerGroup.PropertyValueChanged += OnGroupPropertyValueChanged;
		}

		public Group OwnerGroup {
			get { return OwnerObject as Group; }
		}

		private void Fill() {
			Nodes.Clear();
			Group.GroupType type = OwnerGroup.GroupingType;
			AddProperty( Group.PROP_GROUPING_TYPE );
			if( type == Group.GroupType.Both || type == Group.GroupType.Fader ) {
				AddProperty( Group.PROP_LEVEL );
			}
			if( type == Group.GroupType.Both || type == Group.GroupType.Mute ) {
				AddProperty( Group.PROP_MUTE );
			}
			if( type == Group.GroupType.Selector ) {
				AddProperty( Group.PROP_SELECTOR );
			}
		}

		private void AddProperty( string name ) {
			CreatorProperty prop = OwnerGroup.GetProperty( name );
			if( prop != null ) {
				Nodes.Add( new CreatorPropertyTreeNode( prop, false ) );
			}
		}

		private void OnGroupPropertyValueChanged( object sender, CreatorPropertyEventArgs args ) {
			if( TreeView == null || TreeView.IsDisposed ) {
				OwnerGroup.PropertyValueChanged -= OnGroupPropertyValueChanged;
				return;
			}
			if( args != null && args.Property != null && args.Property.Name == Group.PROP_GROUPING_TYPE ) {
				Fill();
			}
		}
	}
}
