/*
 * Builds the editing window for an ESP node's graph document and keeps node positions intact while
 * the window is built. The constructor records each non-null node's position, runs view and
 * component setup, then writes the recorded positions back in the same enumeration order. Copying
 * or deleting a selection afterwards refreshes the form info from the ESP's document.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Collections;
using Northwoods.Go;
using Norvivex.Creator.General;
using Norvivex.Creator.Nodes;
using Norvivex.Creator.View;
using Norvivex.Creator.Views;

namespace Norvivex.Creator.View{
	/// <summary>
	/// Summary description for ESPViewWindow.
	/// </summary>
	public class ESPViewWindow : GraphViewWindow{
		public Norvivex.Creator.Nodes.ESP esp=null;
		public ESPViewWindow(Object obj){	
			this.esp = obj as Norvivex.Creator.Nodes.ESP;						
			// Positions are stored by index, so the restore loop works only if the document
			// enumerates the same non-null nodes in the same order both times.
			System.Collections.ArrayList norm = new ArrayList();
			
			// parsing 하기 전위치 기억..
			foreach(Norvivex.Creator.Nodes.AbstractNode n in this.esp.Doc.Nodes){
				if(n!=null){
					PointF p = new PointF(n.Left, n.Top);
					norm.Add(p);
				}
			}

			// Node position을 원래 위치로 돌린다.
			InitializeView(); 
			InitializeComponent();
			this.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
			// Counts only non-null nodes, matching how entries were added to the list.
			int cnt = 0;
			foreach (Norvivex.Creator.Nodes.AbstractNode n in this.esp.Doc.Nodes) {
				if ( n != null ) {
					n.Position = (PointF) norm[cnt];
					cnt++;
				}
			}
						
			this.View.fProject = false;
			this.Name= "ESP View";

			this.View.SelectionCopied += new EventHandler(ViewSelectionEdit);
			this.View.SelectionDeleted += new EventHandler(ViewSelectionEdit);
		}
		
		public override void InitializeView() {
			this.myView = new ESPView(esp);
		}
	    private void ViewSelectionEdit(object sender, System.EventArgs e) {
			this.View.UpdateFormInfo(esp.Doc);
		}

	   
			
	}
}
