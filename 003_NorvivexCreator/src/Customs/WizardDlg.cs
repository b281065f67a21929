/*
 * Runs a page-by-page dialog: pages from PAGE_INFOS are swapped into the form above a bottom panel
 * holding Back, Next and Cancel. _currentpage is one-based. The Load handler shows it, Next and
 * Back move it and call ChangePage, and on the last page Next becomes an OK button that returns
 * DialogResult.OK.
 */
#region Using directives

using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

#endregion

namespace Norvivex.Creator.Customs
{
	public class WizardDlg : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Button Cancel;
		private System.Windows.Forms.Button Back;
		private System.Windows.Forms.Button Next;
		private System.Windows.Forms.Panel panel1;

		private System.ComponentModel.Container components = null;
		
		private int _currentpage = 1;
		
		private Rectangle _rect = new Rectangle();
		
		private PageInfos _pageinfos = null;

		public WizardDlg()
		{
			InitializeComponent();

			// Calculate FirstCtrlRect
			_rect.Size = Back.Size;
			_rect.Location = Back.Location;
			// FirstCtrlRect takes Back's position and size, widened to the form width minus twice
			// the margin to the right of Cancel; a width of 344 with Cancel.Right at 307 gives 344
			// - 2*37 = 270.
			_rect.Width = this.Width - (this.Width - Cancel.Right) * 2;
		
			// Add Load Event
			this.Load += new EventHandler(WizardDlg_Load);
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Back starts hidden and disabled; Next's Name equals its original caption, which
		/// Back_Click restores.
		/// </summary>
		private void InitializeComponent()
		{
            this.Next = new System.Windows.Forms.Button();
            this.Cancel = new System.Windows.Forms.Button();
            this.Back = new System.Windows.Forms.Button();
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // Next
            // 
            this.Next.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
            this.Next.Location = new System.Drawing.Point( 112, 16 );
            this.Next.Name = "Next";
            this.Next.TabIndex = 0;
            this.Next.Text = "Next";
            this.Next.Click += new System.EventHandler( this.Next_Click );
            // 
            // Cancel
            // 
            this.Cancel.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
            this.Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.Cancel.Location = new System.Drawing.Point( 232, 16 );
            this.Cancel.Name = "Cancel";
            this.Cancel.TabIndex = 1;
            this.Cancel.Text = "Cancel";
            // 
            // Back
            // 
            this.Back.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
            this.Back.Enabled = false;
            this.Back.Location = new System.Drawing.Point( 32, 16 );
            this.Back.Name = "Back";
            this.Back.TabIndex = 2;
            this.Back.Text = "Back";
            this.Back.Visible = false;
            this.Back.Click += new System.EventHandler( this.Back_Click );
            // 
            // panel1
            // 
            this.panel1.Controls.Add( this.Next );
            this.panel1.Controls.Add( this.Cancel );
            this.panel1.Controls.Add( this.Back );
            this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel1.Location = new System.Drawing.Point( 0, 0 );
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size( 336, 48 );
            this.panel1.TabIndex = 4;
            // 
            // WizardDlg
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size( 5, 12 );
            this.ClientSize = new System.Drawing.Size( 336, 47 );
            this.Controls.Add( this.panel1 );
            this.Name = "WizardDlg";
            this.Text = "WizardDlg";
            this.panel1.ResumeLayout( false );
            this.ResumeLayout( false );

		}
		#endregion

		/// <summary>
		/// Stepping back from the last page turns Next back into a plain button, so it no longer
		/// ends the dialog.
		/// </summary>
		private void Back_Click(object sender, System.EventArgs e)
		{
			_currentpage--;

			if (_currentpage<=1)
			{
				Back.Visible = false;
				Back.Enabled = false;
			}

			if (Next.DialogResult != DialogResult.None)
			{
				Next.DialogResult = DialogResult.None;
				Next.Text = Next.Name;
			}

			ChangePage(_currentpage);
		}

		/// <summary>
		/// When Next already carries OK, the dialog ends on this click; the page number still
		/// rises, and ChangePage ignores a page past PageCount.
		/// </summary>
		private void Next_Click(object sender, System.EventArgs e)
		{
			_currentpage++;

			if (Back.Visible == false)
			{
				Back.Visible = true;
				Back.Enabled = true;
			}

			ChangePage(_currentpage);
		}
	
		public Rectangle FirstCtrlRect 
		{
			get { return _rect; }
		}

		public int PageCount
		{
			get { return _pageinfos.Count; }
		}

		public PageInfos PAGE_INFOS
		{
			get { return _pageinfos; }
			set { _pageinfos = value; }
		}
		
		/// <summary>
		/// Does nothing for a page beyond PageCount. Removes every control except panel1, advancing
		/// i only when nothing was removed because removal shifts later controls down. Then adds
		/// the page's panel and sizes the form. On the last page Next becomes OK, and a first page
		/// with a single control, such as the unsupported-node message, also hides Cancel.
		/// </summary>
		public void ChangePage(int page)
		{
			if (page <= this.PageCount)
			{
				Control ctrl = null;

				int i = 0;
				while (i < this.Controls.Count)
				{
					ctrl = this.Controls[i];

					if (ctrl != panel1)
					{
						this.Controls.Remove(ctrl);
						continue;
					}

					i++;
				}

				PageInfo pageinfo = _pageinfos[page-1];
				this.Text = pageinfo.Title;

				this.Controls.Add(pageinfo.PANEL);

				// A page area ending at 200 with FirstCtrlRect.Bottom at 39 makes the form 200 +
				// 117 = 317 high.
				this.Height = this._pageinfos.CtrlsRect.Bottom + 
					this.FirstCtrlRect.Bottom * 3;

				if (page >= this.PageCount)
				{
					if(Next.DialogResult != DialogResult.OK)
					{
						Next.DialogResult = DialogResult.OK;
						Next.Text = "OK";

						if (page == 1 && pageinfo.PANEL.Controls.Count == 1)
						{
							Cancel.Visible = false;
							Cancel.Enabled = false;
						}
					}
				}
			}
		}

		/// <summary>
		/// PAGE_INFOS must be set before the form loads, because ChangePage reads PageCount.
		/// </summary>
		private void WizardDlg_Load(object sender, System.EventArgs e)
		{
			ChangePage(_currentpage);
		}
	}
}
