/*
 * Shows one group's master level fader and mute button as a floating panel and keeps them in step
 * with the group's properties. The constructor builds the controls, sets colours, fills the title
 * and label, and lays out the controls by grouping type. It then subscribes to the group's change
 * events, and Dispose removes the same handlers. A property change is routed to the controls found
 * by that property's name. While the trackbar is held down, tree updates in the IDE form are
 * switched off.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Norvivex.Creator.General;
using Norvivex.Creator.Nodes;
using Norvivex.Creator.Properties;
using Norvivex.Creator.PanelObjects;
using Norvivex.Creator.PanelObjects.Groups;

using System.Resources;

namespace Norvivex.Creator.Forms
{
	public class GroupMasterFader : CreatorObjectForm
	{
		#region Private member

		private Button buttonMute;
		private TextBox textBoxLevel;
		private TrackBar trackBarLevel;
		private Label labelDb;
		private Label labelMin;
		private Label labelZero;
		private Label labelMax;

        private System.ComponentModel.IContainer components;
		#endregion

		#region Protected Member

		/// <summary>
		/// Removes the four group handlers and the two trackbar handlers added in the constructor,
		/// whatever the value of disposing, so the group keeps no reference to a closed form.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			OwnerGroup.PropertyReadOnlyChanged -= new CreatorPropertyEventHandler(OnPropertyReadOnlyChanged);
			OwnerGroup.PropertyValueChanged -= new CreatorPropertyEventHandler(OnPropertyChanged);	
			OwnerGroup.LabelValueChanged -= new CreatorPropertyEventHandler(OnLabelChanged);
			OwnerGroup.IndexValueChanged -= new CreatorPropertyEventHandler(OnIndexChanged);	

			trackBarLevel.MouseDown -= new MouseEventHandler(trackBarLevel_MouseDown);
			trackBarLevel.MouseUp -= new MouseEventHandler(trackBarLevel_MouseUp);

			if( disposing && components != null )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

        /// <summary>
        /// The vertical trackbar runs from -6000 to 1200 in steps of 50 and 250, with "+12" at its
        /// top and "-∞" at its bottom. The constructor and UpdateControlsState later change its
        /// upper limit, visibility and position.
        /// </summary>
        private void InitializeComponent()
        {
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(GroupMasterFader));

			this.buttonMute = new System.Windows.Forms.Button();
			this.textBoxLevel = new System.Windows.Forms.TextBox();
			this.trackBarLevel = new System.Windows.Forms.TrackBar();
			this.labelDb = new System.Windows.Forms.Label();
			this.labelMin = new System.Windows.Forms.Label();
			this.labelZero = new System.Windows.Forms.Label();
			this.labelMax = new System.Windows.Forms.Label();
			this.panelHeader.SuspendLayout();
			this.panelBody.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.trackBarLevel)).BeginInit();
			this.SuspendLayout();
			// 
			// panelHeader
			// 
			this.panelHeader.Name = "panelHeader";
			this.panelHeader.Size = new System.Drawing.Size(116, 44);
			// 
			// panelBody
			// 
			this.panelBody.Controls.Add(this.buttonMute);
			this.panelBody.Controls.Add(this.textBoxLevel);
			this.panelBody.Controls.Add(this.trackBarLevel);
			this.panelBody.Controls.Add(this.labelDb);
			this.panelBody.Controls.Add(this.labelMin);
			this.panelBody.Controls.Add(this.labelZero);
			this.panelBody.Controls.Add(this.labelMax);
			this.panelBody.Name = "panelBody";
			this.panelBody.Size = new System.Drawing.Size(116, 279);
			// 
			// buttonMaximum2
			// 
			this.buttonMaximum2.Location = new System.Drawing.Point(76, 8);
			this.buttonMaximum2.Name = "buttonMaximum2";
			// 
			// buttonClose2
			// 
			this.buttonClose2.Location = new System.Drawing.Point(92, 8);
			this.buttonClose2.Name = "buttonClose2";
			// 
			// buttonClose1
			// 
			this.buttonClose1.Location = new System.Drawing.Point(92, 8);
			this.buttonClose1.Name = "buttonClose1";
			// 
			// buttonMinimum2
			// 
			this.buttonMinimum2.Location = new System.Drawing.Point(76, 8);
			this.buttonMinimum2.Name = "buttonMinimum2";
			// 
			// buttonMinimum1
			// 
			this.buttonMinimum1.Location = new System.Drawing.Point(76, 8);
			this.buttonMinimum1.Name = "buttonMinimum1";
			// 
			// buttonMaximum1
			// 
			this.buttonMaximum1.Location = new System.Drawing.Point(76, 8);
			this.buttonMaximum1.Name = "buttonMaximum1";
			this.labelText.Name = "labelText";
			this.labelText.Size = new System.Drawing.Size(110, 16);
			this.labelTitle.Name = "labelTitle";
			this.labelTitle.Size = new System.Drawing.Size(72, 18);
			// 
			// buttonMute
			// 
			this.buttonMute.BackgroundImage = (System.Drawing.Image)resources.GetObject("buttonMute.BackgroundImage");
			this.buttonMute.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.buttonMute.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.buttonMute.ForeColor = System.Drawing.Color.White;
			this.buttonMute.Location = new System.Drawing.Point(14, 252);
			this.buttonMute.Name = "buttonMute";
			this.buttonMute.Size = new System.Drawing.Size(90, 19);
			this.buttonMute.TabIndex = 16;
			this.buttonMute.Tag = "mute";
			// 
			// textBoxLevel
			// 
			this.textBoxLevel.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.textBoxLevel.Location = new System.Drawing.Point(28, 6);
			this.textBoxLevel.Name = "textBoxLevel";
			this.textBoxLevel.Size = new System.Drawing.Size(42, 20);
			this.textBoxLevel.TabIndex = 14;
			this.textBoxLevel.Tag = "level";
			this.textBoxLevel.Text = "0.0";
			this.textBoxLevel.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// trackBarLevel
			// 
			this.trackBarLevel.BackColor = System.Drawing.Color.FromArgb(231, 227, 231);
			this.trackBarLevel.LargeChange = 250;
			this.trackBarLevel.Location = new System.Drawing.Point(28, 30);
			this.trackBarLevel.Maximum = 1200;
			this.trackBarLevel.Minimum = -6000;
			this.trackBarLevel.Name = "trackBarLevel";
			this.trackBarLevel.Orientation = System.Windows.Forms.Orientation.Vertical;
			this.trackBarLevel.Size = new System.Drawing.Size(42, 212);
			this.trackBarLevel.SmallChange = 50;
			this.trackBarLevel.TabIndex = 15;
			this.trackBarLevel.Tag = "level";
			this.trackBarLevel.TickFrequency = 600;
			// 
			// labelDb
			// 
			this.labelDb.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.labelDb.ForeColor = System.Drawing.Color.FromArgb(0, 0, 64);
			this.labelDb.Location = new System.Drawing.Point(76, 6);
			this.labelDb.Name = "labelDb";
			this.labelDb.Size = new System.Drawing.Size(32, 17);
			this.labelDb.TabIndex = 13;
			this.labelDb.Text = "(db)";
			this.labelDb.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
			// 
			// labelMin
			// 
			this.labelMin.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.labelMin.ForeColor = System.Drawing.Color.FromArgb(0, 0, 64);
			this.labelMin.Location = new System.Drawing.Point(68, 216);
			this.labelMin.Name = "labelMin";
			this.labelMin.Size = new System.Drawing.Size(28, 26);
			this.labelMin.TabIndex = 10;
			this.labelMin.Text = "-∞";
			this.labelMin.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// labelZero
			// 
			this.labelZero.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.labelZero.ForeColor = System.Drawing.Color.FromArgb(0, 0, 64);
			this.labelZero.Location = new System.Drawing.Point(68, 60);
			this.labelZero.Name = "labelZero";
			this.labelZero.Size = new System.Drawing.Size(28, 26);
			this.labelZero.TabIndex = 11;
			this.labelZero.Text = "0";
			this.labelZero.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// labelMax
			// 
			this.labelMax.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.labelMax.ForeColor = System.Drawing.Color.FromArgb(0, 0, 64);
			this.labelMax.Location = new System.Drawing.Point(68, 30);
			this.labelMax.Name = "labelMax";
			this.labelMax.Size = new System.Drawing.Size(28, 26);
			this.labelMax.TabIndex = 12;
			this.labelMax.Text = "+12";
			this.labelMax.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// GroupMasterFader
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(116, 323);
			this.Name = "GroupMasterFader";
			this.panelHeader.ResumeLayout(false);
			this.panelBody.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.trackBarLevel)).EndInit();
			this.ResumeLayout(false);

        }
        #endregion

		#region Public Member
		public GroupMasterFader(Group ownerGroup)
			: base(ownerGroup)
		{
			// InitializeComponent must run first, because everything below uses the controls it
			// creates.
			InitializeComponent();
			InitializeGUIComponents();

			HeaderBackColor1 = System.Drawing.Color.FromArgb(60, 80, 90);
			HeaderBackColor2 = System.Drawing.Color.FromArgb(160, 190, 210);
			BodyBackColor1 = System.Drawing.Color.FromArgb(160, 170, 190);
			BodyBackColor2 = System.Drawing.Color.FromArgb(210, 220, 240);
			HeaderBodyBorderColor = System.Drawing.Color.Black;

			UpdateTitleText();
			UpdateLabelText();
			UpdateControlsState();
			
			OwnerGroup.PropertyReadOnlyChanged += new CreatorPropertyEventHandler(OnPropertyReadOnlyChanged);
			OwnerGroup.PropertyValueChanged += new CreatorPropertyEventHandler(OnPropertyChanged);	
			OwnerGroup.LabelValueChanged += new CreatorPropertyEventHandler(OnLabelChanged);
			OwnerGroup.IndexValueChanged += new CreatorPropertyEventHandler(OnIndexChanged);	
			
			trackBarLevel.MouseDown += new MouseEventHandler(trackBarLevel_MouseDown);
			trackBarLevel.MouseUp += new MouseEventHandler(trackBarLevel_MouseUp);
			
			// When the group's base node belongs to a Gonzo DSP, the top of the range becomes 0.
			// The trackbar, the top label and the level property's limit are all capped there, and
			// the "0" label is hidden because it would duplicate the top label.
			AbstractNode baseObject = ownerGroup.GetGroupBaseObject();
			if( baseObject != null && baseObject.OwnerDSP != null && baseObject.OwnerDSP is Gonzo )
			{
					trackBarLevel.Maximum = 0;
					labelMax.Text = "0";
					labelZero.Visible = false;
					ownerGroup.GetProperty(Group.PROP_LEVEL).LimitProperty.SetMaxValue(0.0);
			}
		}

		/// <summary>
		/// Re-enables the tree updates that were switched off when the mouse was pressed.
		/// </summary>
		private void trackBarLevel_MouseUp(object sender, MouseEventArgs e)
		{
			IDEForm.Instance.SetTreeUpdateEnable(true);
		}

		/// <summary>
		/// Stops tree updates while the fader is being dragged.
		/// </summary>
		private void trackBarLevel_MouseDown(object sender, MouseEventArgs e)
		{
			IDEForm.Instance.SetTreeUpdateEnable(false);
		}

		private void OnLabelChanged(object sender, CreatorPropertyEventArgs args)
		{
			UpdateLabelText();
		}

		private void OnIndexChanged(object sender, CreatorPropertyEventArgs args)
		{
			UpdateTitleText();
		}
			
		/// <summary>
		/// Ignores events from other objects or events without a property. Otherwise each control
		/// found for the property is enabled exactly when the property is not read-only.
		/// </summary>
		private void OnPropertyReadOnlyChanged(object sender, CreatorPropertyEventArgs args)
		{
			if( args == null || args.OwnerObject == null )
			{
				return;
			}
			
			if( args.OwnerObject != OwnerGroup || args.Property == null )
			{
				return;
			}

			Control[] Controls = FindControls(args.Property.Name);

			foreach( Control Control in Controls )
			{
				Control.Enabled = !args.Property.IsReadOnly;
			}
		}

		/// <summary>
		/// Uses the same filter as OnPropertyReadOnlyChanged, then makes each control found for the
		/// property reread its value.
		/// </summary>
		private void OnPropertyChanged(object sender, CreatorPropertyEventArgs args)
		{
			if( args == null || args.OwnerObject == null )
			{
				return;
			}
			
			if( args.OwnerObject != OwnerGroup || args.Property == null )
			{
				return;
			}

			Control[] Controls = FindControls(args.Property.Name);

			foreach( Control Control in Controls )
			{
				SyncFromNodeProperty(Control);
			}
		}	

		private void UpdateTitleText()
		{
			string titleString = "";
					
			if( OwnerGroup != null )
			{
				// A TitleString of "Group" and an Index of 3 give "Group 3". With no group, the
				// title is left empty.
				titleString = OwnerGroup.TitleString + " " + OwnerGroup.Index;
			}
			
			labelTitle.Text = titleString;
		}

		private void UpdateLabelText()
		{
			string labelString = "";

			if( OwnerGroup != null )
			{
				labelString += OwnerGroup.LabelString;
			}
			
			labelText.Text = labelString;
		}

		/// <summary>
		/// In Both mode the mute button sits 10 px below the trackbar: bottom 242 gives a button
		/// top of 252, and 44 + 271 + 10 gives a height of 325. In Mute mode the button moves up to
		/// the text box top of 6, giving a height of 44 + 25 + 10 = 79. Any other GroupingType
		/// leaves the layout unchanged.
		/// </summary>
		private void UpdateControlsState()
		{
			switch( OwnerGroup.GroupingType )
			{
				case Group.GroupType.Both:
					textBoxLevel.Visible = true;
					labelDb.Visible = true;
					labelMax.Visible = true;
					labelZero.Visible = true;
					labelMin.Visible = true;
					trackBarLevel.Visible = true;
					buttonMute.Visible = true;
					buttonMute.Top = trackBarLevel.Bottom + 10;
					this.Height = panelHeader.Height + buttonMute.Bottom + 10;
					break;

				case Group.GroupType.Fader:
					textBoxLevel.Visible = true;
					labelDb.Visible = true;
					labelMax.Visible = true;
					labelZero.Visible = true;
					labelMin.Visible = true;
					trackBarLevel.Visible = true;
					buttonMute.Visible = false;
					this.Height = panelHeader.Height + trackBarLevel.Bottom + 10;
					break;

				case Group.GroupType.Mute:
					textBoxLevel.Visible = false;
					labelDb.Visible = false;
					labelMax.Visible = false;
					labelZero.Visible = false;
					labelMin.Visible = false;
					trackBarLevel.Visible = false;
					buttonMute.Visible = true;
					buttonMute.Top = textBoxLevel.Top;
					this.Height = panelHeader.Height + buttonMute.Bottom + 10;
					break;
			}
		}
		#endregion

		#region Public Fields
		/// <summary>
		/// Returns null when the owner object is not a Group.
		/// </summary>
		public Group OwnerGroup
		{
			get
			{
				return OwnerObject as Group;
			}
		}
		#endregion
	}
}
