using System;
using System.Drawing;
using System.Windows.Forms;
using System.Collections;
using Northwoods.Go;
using Norvivex.Creator.ClientCommand;
using Norvivex.Creator.General;
using Norvivex.Creator.Nodes;
using Norvivex.Creator.View;

namespace Norvivex.Creator.View{
	/// <summary>
	/// ContainerDevice의 View Class
	/// </summary>
	public class ESPView: GraphView{

		public GraphDoc doc;

		public Norvivex.Creator.Nodes.ESP esp=null;

		/// <summary>
		/// The argument must be an ESP; any other object leaves esp null, and the next line then
		/// throws.
		/// </summary>
		public ESPView(Object obj){	
			
			this.esp = obj as Norvivex.Creator.Nodes.ESP;						

			this.Document.Name = this.esp.Text;

			// The view edits the ESP's own document, so changes made here land directly in
			// esp.Doc.
			this.Document = (GoDocument)esp.Doc;
						
			this.Document.UndoManager = esp.Doc.UndoManager;
			this.m_ArrayDocumentBack= new ArrayList();			
		}

		public override Norvivex.Creator.Nodes.ESP Owner{
			get{return this.esp;}
		}

		public override GoDocument CreateDocument(){
			// The field keeps the document built here, but Doc below never returns it; it always
			// goes through esp.Doc.
			this.doc = new GraphDoc();
			return doc;
		}

		/// <summary>
		/// Reads and writes pass straight through to the owning ESP, so the ESP and this view
		/// always share one document.
		/// </summary>
		public override GraphDoc Doc{
			get{return esp.Doc; }
			set{esp.Doc= value;}
		}

		//
		// 현재는 UndoRedo()를 사용하지 않으므로 false를 return 해준다.
		//

		#region CanUndo

		/// <summary>
		/// Called by the base GraphView to determine whether to enable 
		/// an "Undo" action on the edit menu.
		/// </summary>
		/// <returns><c>true</c> if successful.</returns>
		public override bool CanUndo() 
		{
			return false;
		}

		#endregion

		#region CanRedo

		/// <summary>
		/// Called by the base GraphView to determine whether to enable 
		/// a "Redo" action on the edit menu.
		/// </summary>
		/// <returns><c>true</c> if successful.</returns>
		public override bool CanRedo() 
		{
			return false;
		}
		#endregion
		
		#region AutoScrollSize Implementation

		/// <summary>
		/// The size of the rectangle in which one can scroll; delegates to the base view.
		/// </summary>
		public override Size AutoScrollRegion {
			get {
				return base.AutoScrollRegion;
			}
			set {
				base.AutoScrollRegion = value;
			}
		}
		#endregion
		

		/// <summary>
		/// Called when a keyboard key is released by the user.
		/// </summary>
		/// <remarks>
		/// The base implementation just gives the view an opportunity to
		/// do normal KeyUp processing.
		/// </remarks>
		/// <param name="e">The event data.</param>
		protected override void OnKeyUp(KeyEventArgs e) {
			base.OnKeyUp(e);
        }

	}
}
