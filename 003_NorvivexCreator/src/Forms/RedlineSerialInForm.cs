/*
 * Editor form for a Serialin node. It shows a scrolling panel of numbered rows, each with a label
 * box, a string box and a TEST button, along with an ASCII/HEX format switch, a tree of the node's
 * input properties and a snapshot/preset bar. The form always stores the ASCII form of a string.
 * Edits flow from a text box through OnControlValueChanged into Node[tag], and node changes flow
 * back through OnPropertyChanged to UpdateStringValues or UpdateLabelValues, which rewrite only
 * boxes whose text differs. Rows 1 to 32 come from InitializeComponent, and rows 33 up to
 * DeviceControlCount are built in code with the same layout. Snapshot recall and preset loading
 * switch to ASCII first, and TEST flushes one input's linked properties and reruns recall on
 * linked parameter sets and timers.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Serialization;

using Norvivex.Creator.Nodes;
using Norvivex.Creator.Properties;
using Norvivex.Creator.PanelObjects;
using Norvivex.Creator.General;
using Norvivex.Creator.Tree;
using Norvivex.LegoLib.Util;
using PanelObject = Norvivex.Creator.PanelObjects.PanelObject;

namespace Norvivex.Creator.Forms
{
	/// <summary>
	/// The RedlineSerialIn object Form UI.
	/// </summary>
	public class RedlineSerialInForm : AbstractForm
	{
        public RedlineSerialInForm() { InitializeComponent(); }
		/// <summary>
		/// Order matters here. The designer rows exist after InitializeComponent, and the extra
		/// rows are added before InitializeGUIComponents runs so that pass can see them. The two
		/// Update calls then fill every row from the node. The combo and radio handlers are
		/// attached last, so building the snapshot list and the initial fill run without them.
		/// </summary>
		public RedlineSerialInForm(Serialin ownerNode) : base(ownerNode)
		{
            InitializeComponent();

			// 33 is the first row number past the 32 rows laid out in InitializeComponent. With a
			// count of 40, rows 33 to 40 are built; with 32 or fewer, nothing is added.
			int minStopIndex    = 33;
			int interruptsCount = Node.DeviceControlCount();

			if( interruptsCount >= minStopIndex ) 
				InitializeExtension( minStopIndex, interruptsCount );

			InitializeTreeView();
			InitializeGUIComponents();
			UpdateStringValues();
			UpdateLabelValues();

            // DropDown rather than DropDownList lets the user type a new snapshot name, which
            // SnapshotStoreClick reads from Text.
            comboBoxSnapshots.DropDownStyle = ComboBoxStyle.DropDown;
            comboBoxSnapshots.Items.AddRange(Node.GetSnapshotNames());
            comboBoxSnapshots.SelectedIndexChanged += SnapshotSelectedItemChanged;
            // Seeds the shared counter used to name snapshots stored with an empty or duplicate
            // name.
            _snapshotNameMaxIndexForDefault = Node.GetSnapshotNextIndex();

            radioButtonAscii.CheckedChanged += radioButtonAscii_CheckedChanged;
            radioButtonHex.CheckedChanged   += radioButtonHex_CheckedChanged;
		}

		/// <summary>
		/// Builds one row per number from startIndex to endIndex inclusive, with the same columns
		/// as the designer rows: number label at x 0, label box at 24, string box at 180 and TEST
		/// at 520. Each control is named and tagged by its number the same way as the designer
		/// rows, so the tag-based handlers treat both kinds of row alike.
		/// </summary>
		private void InitializeExtension( int startIndex, int endIndex )
		{
			int defaultExtensionHeight = 24;
			int cnt = startIndex;
			int n   = 0;
			while( cnt <= endIndex ) 
			{
				string str = cnt.ToString();
				// Rows are 24 pixels apart starting at y 0. Row 33 sits at 24 * 32 = 768, just
				// under row 32 at 745, and row 40 sits at 936; panel1 scrolls to reach them.
				int y      = defaultExtensionHeight * ( cnt - 1 );

				Label label                   = new Label();
				TextBox textBoxLabel          = new TextBox();
				TextBox textBoxInput		  = new TextBox();
				Button buttonTest 			  = new Button();

				//
				// labelInput
				//
				label.Font				= new System.Drawing.Font("Arial", 8.25f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
				label.ForeColor 		= System.Drawing.Color.FromArgb(0, 0, 64);
				label.Location 			= new System.Drawing.Point(0, y - 1);
				label.Name 				= "labelInput" + str;
				label.Size 				= new System.Drawing.Size(24, 25);
				label.TextAlign			= ContentAlignment.MiddleRight;
				label.TabIndex 			= 0;
				label.Text 				= str;

				//
				// textBoxLabel
				//
				textBoxLabel.BackColor 		= System.Drawing.SystemColors.Window;
				textBoxLabel.BorderStyle  	= System.Windows.Forms.BorderStyle.Fixed3D;
				textBoxLabel.Location 		= new System.Drawing.Point(24, y);
				textBoxLabel.Name 			= "labelLabel" + str;
				textBoxLabel.Size 			= new System.Drawing.Size(150, 20);
				// Each row gets tab indexes 200+n, 300+n and 400+n. buttonTestClick relies on the
				// 400 offset to recover n from an extension button, so TabIndex 433 gives row 33.
				textBoxLabel.TabIndex 		= 200 + cnt;
				textBoxLabel.Tag 			= "label" + str;

				//
				// TextBoxInput
				//
				textBoxInput.Location	= new System.Drawing.Point(180, y);
				textBoxInput.Name   	= "textBoxInput" + str;
				textBoxInput.Size   	= new System.Drawing.Size(336, 20);
				textBoxInput.TabIndex 	= 300 + cnt;
				textBoxInput.Tag 		= "input" + str;

				//
				// buttonTest
				//
				buttonTest.BackColor  	= System.Drawing.Color.WhiteSmoke;
				buttonTest.Location		= new System.Drawing.Point(520, y);
				buttonTest.Name 		= "buttonTest" + str;
				buttonTest.Size 		= new System.Drawing.Size(52, 22);
				buttonTest.TabIndex 	= 400 + cnt;
				buttonTest.Text 		= "TEST";
				buttonTest.UseVisualStyleBackColor = false;
				buttonTest.Click	   += new EventHandler(buttonTestClick);
 
				panel1.Controls.Add( label          );
				panel1.Controls.Add( textBoxLabel   );
				panel1.Controls.Add( textBoxInput   );
				panel1.Controls.Add( buttonTest     );

				cnt++;
				n++;
			}
		}

		/// <summary>
		/// Adds one tree node per node property whose name is Serialin.PROP_INPUT followed only by
		/// digits. Other properties, and properties whose CreateTreeNode returns null, are left
		/// out. Context menus are disabled on the added nodes, and BeginUpdate/EndUpdate keeps the
		/// tree from repainting for each one.
		/// </summary>
		private void InitializeTreeView()
		{
			_treeView = new CreatorTreeView();
			_treeView.Dock = DockStyle.Fill;
			panelTree.Controls.Add( _treeView );
			_treeView.BeginUpdate();
			_treeView.Nodes.Clear();

			foreach (NodeProperty nodeProperty in OwnerNode.GetProperties())
			{
				if( Regex.IsMatch( nodeProperty.Name, @"^" + Serialin.PROP_INPUT + @"[0-9]+$" ) == false )
				continue;

				CreatorTreeNode treeNode = nodeProperty.CreateTreeNode();
				if (treeNode != null)
				{
					treeNode.AllowContextMenu = false;
					_treeView.Nodes.Add(treeNode);
				}
			}
			_treeView.EndUpdate();
        }

        /// <summary>
        /// Extends the base per-control setup. Text boxes tagged PROP_INPUT plus digits get the key
        /// handlers that track modifier keys and filter typing in HEX mode. Removing each handler
        /// before adding it keeps a single subscription even if the same control is set up more
        /// than once.
        /// </summary>
        protected override void InitializeGUIComponents(Control control)
        {
            base.InitializeGUIComponents(control);

            if (control is TextBox && control.Tag is string && ((string)control.Tag).Length > 0)
            {
                TextBox textBox = control as TextBox;
                string tag      = control.Tag as string;

               if( Regex.IsMatch( tag, @"^" + Serialin.PROP_INPUT + @"[0-9]+$" ) ) {
                        textBox.KeyDown  -= TextBoxKeyDown;
                        textBox.KeyDown  += TextBoxKeyDown;
                        textBox.KeyUp    -= TextBoxKeyUp;
                        textBox.KeyUp    += TextBoxKeyUp;
                        textBox.KeyPress -= TextBoxKeyPress;
                        textBox.KeyPress += TextBoxKeyPress;
                }
            }
        }

        /// <summary>
        /// Turns an edit in an input box into the node value. In HEX mode the typed hex is decoded
        /// to ASCII, capped at SerialNode.MAX_LENGTH_ASCII. In ASCII mode the text is encoded to
        /// hex (capped at MAX_LENGTH_HEX) and decoded back, so anything that does not survive the
        /// round trip or exceeds the limits is dropped. Other text boxes and other controls go to
        /// the base handler.
        /// </summary>
        protected override void OnControlValueChanged(object sender, EventArgs args)
        {
            if (sender is TextBox && ((TextBox)sender).Tag is string && ((string)((TextBox)sender).Tag).Length > 0)
            {
                TextBox textBox = sender as TextBox;
                string tag      = textBox.Tag as string;

                if( Regex.IsMatch( tag, @"^" + Serialin.PROP_INPUT + @"[0-9]+$" ) ) {
                        string stringVal;
                        // In HEX mode the box is not rewritten, so the hex stays as typed while
                        // the node receives the decoded ASCII.
                        if( radioButtonHex.Checked ) {
                             stringVal = StringUtil.HexToAscii( textBox.Text, SerialNode.MAX_LENGTH_ASCII );
                        } else {
                         // This will pass through unvalidated text, and bounce it back to where it came from.
                            string validHex = StringUtil.AsciiToHex( textBox.Text, SerialNode.MAX_LENGTH_HEX );
                         // Then convert it back to ASCII, giving us a preview of the data as it'll be shortened in the target
                            stringVal = StringUtil.HexToAscii( validHex, SerialNode.MAX_LENGTH_ASCII );

                        // If giving back new text from the conversions, update this textbox in the UI, preventing an infinite recursion loop
                        	if( textBox.Text != stringVal ) {
                            	textBox.Text = stringVal;
                            }
                        }
                        // The Tag already has the form PROP_INPUT plus a number, so it is used
                        // directly as the node property key.
                        Node[tag] = stringVal;
                        return;
                }
                base.OnControlValueChanged(sender, args);
                return;
            }
            base.OnControlValueChanged(sender, args);
        }

        /// <summary>
        /// Routes node property changes back to the view. Input properties refresh their string
        /// boxes, item-label properties refresh their label boxes with the new value, and
        /// everything else goes to the base. A null args or null Property is ignored entirely,
        /// without calling the base.
        /// </summary>
        protected override void OnPropertyChanged(object sender, CreatorPropertyEventArgs args)
        {
            if (args != null && args.Property != null)
            {
                if( Regex.IsMatch( args.Property.Name, @"^" + Serialin.PROP_INPUT + @"[0-9]+$") ) {
                    UpdateStringValues( args.Property.Name );
}
                else if( Regex.IsMatch( args.Property.Name, @"^" + Serialin.PROP_ITEM_LABEL + @"[0-9]+$") ) {
                    // NewValue must be a string or null, because the direct cast throws for any
                    // other type.
                    UpdateLabelValues( args.Property.Name, ( string )args.NewValue );  
                }
                else {
                    base.OnPropertyChanged(sender, args);
                }
            }
        }

        /// <summary>
        /// Ctrl and Alt are recorded on both key down and key up so that TextBoxKeyPress sees the
        /// current modifier state for each character.
        /// </summary>
        private void TextBoxKeyDown(object sender, KeyEventArgs args)
        {
            _pressControlKey = args.Control;
            _pressAltKey     = args.Alt;
        }

        private void TextBoxKeyUp(object sender, KeyEventArgs args)
        {
            _pressControlKey = args.Control;
            _pressAltKey     = args.Alt;
        }

        //
        // Prevents us from entering non-hex numbers when hex is selected.
        private void TextBoxKeyPress(object sender,KeyPressEventArgs args)
        {
            // Filtering applies only in HEX mode with neither Ctrl nor Alt held, so modified
            // keystrokes are never blocked.
            if (radioButtonHex.Checked &&
                !_pressAltKey          &&
                !_pressControlKey)
            {
                // Rejects printable characters that are not hex digits. Control characters below
                // 32, such as backspace (8), and DEL (127) pass through. For example, 'g' (103) is
                // blocked, while 'b' and '7' are kept; any character above 127 is blocked as well.
                if ((args.KeyChar < '0' || args.KeyChar > '9') &&
                    (args.KeyChar < 'A' || args.KeyChar > 'F') &&
                    (args.KeyChar < 'a' || args.KeyChar > 'f') &&
                    (args.KeyChar >= 32 && args.KeyChar != 127))
                        args.Handled = true;    // throw out key
            }
        }

        /// <summary>
        /// Refreshes input rows 1 to DeviceControlCount by building PROP_INPUT plus the row number
        /// for each; with a count of 0 nothing happens.
        /// </summary>
        private void UpdateStringValues()
        {
            for (int i = 0; i < Node.DeviceControlCount(); i++)
            {
                int textBoxNumber = i + 1;
                string propertyName = Serialin.PROP_INPUT + textBoxNumber;
                UpdateStringValues(propertyName);
            }
        }

        /// <summary>
        /// Loads each row's label box from the node's PROP_ITEM_LABEL property for that row number.
        /// Rows whose property does not exist keep their current text.
        /// </summary>
        private void UpdateLabelValues()
        {
            for (int i = 0; i < Node.DeviceControlCount(); i++)
            {
                int textBoxNumber = i + 1;
                string propertyName = Serialin.PROP_ITEM_LABEL + textBoxNumber;
                CreatorProperty nodeProperty = Node.GetProperty(propertyName);

                if( nodeProperty != null ) {
                    UpdateLabelValues( propertyName, nodeProperty.GetValueString() );
                }
            }
        }

        /// <summary>
        /// Acts only when propName contains PROP_ITEM_LABEL, writing val into the text boxes
        /// FindControls returns for propName. Boxes already showing val are left untouched, so no
        /// needless text change is raised.
        /// </summary>
        private void UpdateLabelValues( string propName, string val)
        {
            if( propName.Contains( Serialin.PROP_ITEM_LABEL ) ) {
                propName.Replace( Serialin.PROP_ITEM_LABEL, "" );

                foreach (Control ctrl in FindControls(propName))
                {
                    if( ctrl is TextBox ) {
                        TextBox ctrlTextBox = ctrl as TextBox;
                        if (ctrlTextBox.Text != val )
                            ctrlTextBox.Text = val;
                    }
                }
            }
        }

        /// <summary>
        /// Reads the ASCII value the node holds for one input and shows it in that input's text
        /// boxes. When HEX is selected it is first converted to hex, capped at
        /// SerialNode.MAX_LENGTH_HEX. Text is set only when it differs, which avoids raising a
        /// change for an unchanged value and re-entering the edit path.
        /// </summary>
        private void UpdateStringValues(string propName)
        {
            //  Get the hard-coded ASCII string from the node-level properties
            string stringValue = Node[propName] as string;

            //  If hex radio is checked, convert to hex
            if (radioButtonHex.Checked)
                     stringValue = StringUtil.AsciiToHex( stringValue, SerialNode.MAX_LENGTH_HEX );

            // Find all text boxes relating to this value
            foreach (Control ctrl in FindControls(propName))
            {
                if( ctrl is TextBox ) {
                    TextBox ctrlTextBox = ctrl as TextBox;
                    if (ctrlTextBox.Text != stringValue )
                        ctrlTextBox.Text = stringValue;
                }
            }
        }

        /// <summary>
        /// Switching format raises CheckedChanged on both radio buttons, once for the one unchecked
        /// and once for the one checked. Acting only for the button that became checked redraws all
        /// inputs exactly once per switch, in the new format.
        /// </summary>
        private void radioButtonAscii_CheckedChanged(object sender, EventArgs e)
        {
            if (sender == radioButtonAscii && radioButtonAscii.Checked)
                UpdateStringValues();
        }

        /// <summary>
        /// Mirror of the ASCII handler, so a switch to HEX also redraws all inputs once.
        /// </summary>
        private void radioButtonHex_CheckedChanged(object sender, EventArgs e)
        {
            if (sender == radioButtonHex && radioButtonHex.Checked)
                UpdateStringValues();
        }

        /// <summary>
        /// The switch to ASCII runs before RecallSnapshot and itself redraws all inputs.
        /// Property-change refreshes during the recall therefore write into boxes already in ASCII
        /// mode. A null selection returns after the switch, leaving the form in ASCII.
        /// </summary>
        private void SnapshotSelectedItemChanged(object sender, EventArgs args)
        {
            if (radioButtonAscii.Checked == false)                                   // switch to ascii radio button
                radioButtonAscii.Checked = true;                                     // ensures correct display of text
                                                                                     // protects hex decoding upon recall
            string selectedItem = comboBoxSnapshots.SelectedItem as string;
            if (selectedItem == null)
               return;

            Node.RecallSnapshot( selectedItem );
        }

        /// <summary>
        /// Stores the node's current state under the name typed in the combo. An empty or already
        /// listed name is replaced by "Snapshot " plus the shared counter, which is then
        /// incremented: with the counter at 3 the name is "Snapshot 3" and the next default is
        /// "Snapshot 4". The name is appended and selected, and that selection raises
        /// SnapshotSelectedItemChanged, which recalls the snapshot just stored.
        /// </summary>
        private void SnapshotStoreClick(object sender, EventArgs args)
        {
            string text = comboBoxSnapshots.Text;
            comboBoxSnapshots.BeginUpdate();

            if( comboBoxSnapshots.Items.Contains( text ) || text.Length < 1 ) {
                text = "Snapshot " + _snapshotNameMaxIndexForDefault++;
            }

            Node.StoreSnapshot( text );

            comboBoxSnapshots.Items.Add( text );
            comboBoxSnapshots.SelectedIndex = comboBoxSnapshots.Items.Count - 1;
            comboBoxSnapshots.EndUpdate();
        }

        /// <summary>
        /// Deletes the selected snapshot from the node and from the list. Nothing happens when
        /// there is no selection or when the selection is "Default Setting", so that entry cannot
        /// be removed here. Typed text that is not a selected item is ignored.
        /// </summary>
        private void SnapshotDeleteClick(object sender, EventArgs args)
        {
            string selectedItem = comboBoxSnapshots.SelectedItem as string;
            if (selectedItem == null || selectedItem == "Default Setting")
               return;

            Node.DeleteSnapshot(selectedItem);
            comboBoxSnapshots.BeginUpdate();
            comboBoxSnapshots.Items.Remove(selectedItem);
            comboBoxSnapshots.EndUpdate();
        }

        /// <summary>
        /// Clears only the combo's typed text; the snapshot list and the node are untouched.
        /// </summary>
        public void BlankSnapshotName()
        {
            comboBoxSnapshots.Text = "";
        }

        /// <summary>
        /// Loads a user-chosen preset file into the node. The dialog starts in the user's documents
        /// folder and lists only .serialin_presets files, and a cancelled dialog returns with ASCII
        /// mode already set. The document's first child is passed to DeserializeSettings in
        /// AskUserAboutPsetBindings mode.
        /// </summary>
        private void LoadSettingsClick(object sender, EventArgs e)
        {
            if (radioButtonAscii.Checked == false)                                   // switch to ascii radio button
                radioButtonAscii.Checked = true;                                             // ensures correct display of text
                                                                                             // protects hex decoding upon recall
            OpenFileDialog fileDialog = new OpenFileDialog();
            string filename = "";

            //
            // Open the Open File Dialog - exit if it did not return OK
            //
            fileDialog.RestoreDirectory   = true;
            fileDialog.InitialDirectory   = Environment.GetFolderPath( Environment.SpecialFolder.Personal );
            fileDialog.Filter             = "SettingFiles (*.serialin_presets)|*.serialin_presets";
            if( fileDialog.ShowDialog( IDEForm.Instance ) != DialogResult.OK )
                return;
            filename = fileDialog.FileName;

            //
            // Load the settings from the XML file
            //
            try{
                XmlDocument doc = new XmlDocument();
                // A null XmlResolver keeps XmlDocument from fetching external DTDs or entities
                // referenced by the file.
                doc.XmlResolver = null;
                doc.Load(filename);
                Node.DeserializeSettings( doc.FirstChild, SerialNode.DeserializeMode.AskUserAboutPsetBindings );
            } catch( Exception e2 ) {
                MessageBox.Show(IDEForm.Instance, e2.Message,"Load Settings");
                ApplicationLog.Error( e2 );
            }
        }

        /// <summary>
        /// Writes the node's settings to a .serialin_presets file using the IDE's encoding;
        /// XmlTextWriter creates or overwrites that file. Cancelling the dialog writes nothing. On
        /// any exception the message is shown, the writer is closed if it was created, and the
        /// error is logged.
        /// </summary>
        private void SaveSettingsClick(object sender, EventArgs e)
        {
            SaveFileDialog fileDialog = new SaveFileDialog();
            //
            // Open the Save File Dialog - exit if it did not return OK
            //
            fileDialog.RestoreDirectory   = true;
            fileDialog.InitialDirectory   = Environment.GetFolderPath( Environment.SpecialFolder.Personal );
            fileDialog.Filter             = "SettingFiles (*.serialin_presets)|*.serialin_presets";

            if( fileDialog.ShowDialog( IDEForm.Instance ) != DialogResult.OK )
                return;

            string filename = fileDialog.FileName;
            XmlTextWriter xmlSaveDoc = null;
            try {
                xmlSaveDoc = new XmlTextWriter( filename, IDEForm.Instance.Encoding );
                //
                // Save the setting
                //
                Node.SerializeSettings( xmlSaveDoc );
                xmlSaveDoc.Close();
            } catch (Exception e1) {
                MessageBox.Show(IDEForm.Instance, e1.Message,"Save Settings");
                if( xmlSaveDoc != null) xmlSaveDoc.Close();
                ApplicationLog.Error( e1 );
            }
        }

        /// <summary>
        /// Returns the Node
        /// </summary>
        public Serialin Node
        {
            // The owner node cast to Serialin, or null when the owner is some other type.
            get { return OwnerNode as Serialin; }
        }

        /// <summary>
        /// Maps a TEST button to its row number. Designer buttons 1 to 32 are matched by reference
        /// because their TabIndex values (101 to 132, except 313 for row 31) do not follow the
        /// 400-based rule. Any other sender is treated as an extension button from
        /// InitializeExtension.
        /// </summary>
        private void buttonTestClick(object sender, EventArgs e)
        {
            if( sender == buttonTest1 ) {
                DoTest(1);
                return;
            } else if ( sender == buttonTest2) {
                DoTest(2);
                return;
            } else if (sender == buttonTest3) {
                DoTest(3);
                return;
            } else if (sender == buttonTest4) {
                DoTest(4);
                return;
            } else if (sender == buttonTest5) {
                DoTest(5);
                return;
            }  else if (sender == buttonTest6) {
                DoTest(6);
                return;
            }  else if (sender == buttonTest7) {
                DoTest(7);
                return;
            }  else if (sender == buttonTest8) {
                DoTest(8);
                return;
            }  else if (sender == buttonTest9) {
                DoTest(9);
                return;
            }  else if (sender == buttonTest10) {
                DoTest(10);
                return;
            }  else if (sender == buttonTest11) {
                DoTest(11);
                return;
            }  else if (sender == buttonTest12) {
                DoTest(12);
                return;
            }  else if (sender == buttonTest13) {
                DoTest(13);
                return;
            }  else if (sender == buttonTest14) {
                DoTest(14);
                return;
            }  else if (sender == buttonTest15) {
                DoTest(15);
                return;
            }  else if (sender == buttonTest16) {
                DoTest(16);
                return;
            }  else if (sender == buttonTest17) {
                DoTest(17);
                return;
            }  else if (sender == buttonTest18) {
                DoTest(18);
                return;
            }  else if (sender == buttonTest19) {
                DoTest(19);
                return;
            }  else if (sender == buttonTest20) {
                DoTest(20);
                return;
            }  else if (sender == buttonTest21) {
                DoTest(21);
                return;
            }  else if (sender == buttonTest22) {
                DoTest(22);
                return;
            }  else if (sender == buttonTest23) {
                DoTest(23);
                return;
            }  else if (sender == buttonTest24) {
                DoTest(24);
                return;
            }  else if (sender == buttonTest25) {
                DoTest(25);
                return;
            }  else if (sender == buttonTest26) {
                DoTest(26);
                return;
            }  else if (sender == buttonTest27) {
                DoTest(27);
                return;
            }  else if (sender == buttonTest28) {
                DoTest(28);
                return;
            }  else if (sender == buttonTest29) {
                DoTest(29);
                return;
            }  else if (sender == buttonTest30) {
                DoTest(30);
                return;
            }  else if (sender == buttonTest31) {
                DoTest(31);
                return;
            }
            else if (sender == buttonTest32) {
                DoTest(32);
                return;
            }
            // For example, the button built for row 35 has TabIndex 435, which gives DoTest(35).
            int index = ((Button)sender).TabIndex-400;
            DoTest(index);
        }

        /// <summary>
        /// Sends one input out. Each remote property linked to PROP_INPUT plus index is flushed
        /// back, each distinct source owner node then redraws its port shape, and the property grid
        /// is refreshed. Linked parameter sets and timers then rerun their recall, while other
        /// panel object types are skipped. If the property does not exist, nothing happens.
        /// </summary>
        private void DoTest(int index)
        {
            CreatorProperty nodeProperty = Node.GetProperty(Serialin.PROP_INPUT + index);
            if (nodeProperty == null)
                return;

            // Owner nodes are collected without duplicates, so a node reached through several
            // links updates its port shape only once, after all flushes are done.
            ArrayList parentPorts = new ArrayList();
            foreach (RemoteProperty remoteProperty in nodeProperty.GetRemoteProperties())
            {
                remoteProperty.Flushback(true, false, false);
                if (parentPorts.Contains(remoteProperty.SrcProperty.OwnerNode) == false)
                    parentPorts.Add(remoteProperty.SrcProperty.OwnerNode);
            }
            foreach (AbstractNode parentNode in parentPorts)
            {
                parentNode.UpdatePortShape();
            }

            IDEForm.Instance.PropertyPanel.RefreshPropertyGrid();

            foreach( RemotePanelObject remotePanelObject in nodeProperty.GetRemotePanelObjects())
            {
                PanelObject panelObject = remotePanelObject.SrcPanelObject;

                if (panelObject is PanelObjects.ParameterSets.ParameterSet)
                {
                    ((PanelObjects.ParameterSets.ParameterSet)panelObject).DoRecall();
                }else if (panelObject is PanelObjects.Timers.Timer)
                {
                    ((PanelObjects.Timers.Timer)panelObject).DoRecall();
                }
            }
        }

        /// <summary>
        /// Designer component container, disposed with the form when it is not null.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region Dispose Method
        /// <summary>
        /// Releases components only on explicit disposal, then always calls the base.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion
        #region - Methods -
        /// <summary>
        /// Initializes the components
        /// </summary>
        private void InitializeComponent()
        {
            this.panel1 = new System.Windows.Forms.Panel();
            this.labelLabel27 = new System.Windows.Forms.TextBox();
            this.labelLabel28 = new System.Windows.Forms.TextBox();
            this.labelLabel29 = new System.Windows.Forms.TextBox();
            this.labelLabel30 = new System.Windows.Forms.TextBox();
            this.labelLabel31 = new System.Windows.Forms.TextBox();
            this.labelLabel32 = new System.Windows.Forms.TextBox();
            this.labelLabel19 = new System.Windows.Forms.TextBox();
            this.labelLabel20 = new System.Windows.Forms.TextBox();
            this.labelLabel21 = new System.Windows.Forms.TextBox();
            this.labelLabel22 = new System.Windows.Forms.TextBox();
            this.labelLabel23 = new System.Windows.Forms.TextBox();
            this.labelLabel24 = new System.Windows.Forms.TextBox();
            this.labelLabel25 = new System.Windows.Forms.TextBox();
            this.labelLabel11 = new System.Windows.Forms.TextBox();
            this.labelLabel12 = new System.Windows.Forms.TextBox();
            this.labelLabel13 = new System.Windows.Forms.TextBox();
            this.labelLabel14 = new System.Windows.Forms.TextBox();
            this.labelLabel15 = new System.Windows.Forms.TextBox();
            this.labelLabel16 = new System.Windows.Forms.TextBox();
            this.labelLabel17 = new System.Windows.Forms.TextBox();
            this.labelLabel18 = new System.Windows.Forms.TextBox();
            this.labelLabel8 = new System.Windows.Forms.TextBox();
            this.labelLabel7 = new System.Windows.Forms.TextBox();
            this.labelLabel6 = new System.Windows.Forms.TextBox();
            this.labelLabel5 = new System.Windows.Forms.TextBox();
            this.labelLabel4 = new System.Windows.Forms.TextBox();
            this.labelLabel3 = new System.Windows.Forms.TextBox();
            this.labelLabel2 = new System.Windows.Forms.TextBox();
            this.labelLabel9 = new System.Windows.Forms.TextBox();
            this.labelLabel10 = new System.Windows.Forms.TextBox();
            this.labelLabel1 = new System.Windows.Forms.TextBox();
            this.labelLabel26 = new System.Windows.Forms.TextBox();
            this.labelInput27 = new System.Windows.Forms.Label();
            this.textBoxInput28 = new System.Windows.Forms.TextBox();
            this.buttonTest28 = new System.Windows.Forms.Button();
            this.labelInput28 = new System.Windows.Forms.Label();
            this.textBoxInput29 = new System.Windows.Forms.TextBox();
            this.buttonTest29 = new System.Windows.Forms.Button();
            this.labelInput29 = new System.Windows.Forms.Label();
            this.textBoxInput30 = new System.Windows.Forms.TextBox();
            this.buttonTest30 = new System.Windows.Forms.Button();
            this.labelInput30 = new System.Windows.Forms.Label();
            this.textBoxInput31 = new System.Windows.Forms.TextBox();
            this.buttonTest31 = new System.Windows.Forms.Button();
            this.labelInput31 = new System.Windows.Forms.Label();
            this.textBoxInput32 = new System.Windows.Forms.TextBox();
            this.buttonTest32 = new System.Windows.Forms.Button();
            this.labelInput32 = new System.Windows.Forms.Label();
            this.labelInput25 = new System.Windows.Forms.Label();
            this.buttonTest25 = new System.Windows.Forms.Button();
            this.textBoxInput25 = new System.Windows.Forms.TextBox();
            this.textBoxInput26 = new System.Windows.Forms.TextBox();
            this.buttonTest26 = new System.Windows.Forms.Button();
            this.labelInput26 = new System.Windows.Forms.Label();
            this.textBoxInput27 = new System.Windows.Forms.TextBox();
            this.buttonTest27 = new System.Windows.Forms.Button();
            this.labelInput19 = new System.Windows.Forms.Label();
            this.textBoxInput20 = new System.Windows.Forms.TextBox();
            this.buttonTest20 = new System.Windows.Forms.Button();
            this.labelInput20 = new System.Windows.Forms.Label();
            this.textBoxInput21 = new System.Windows.Forms.TextBox();
            this.buttonTest21 = new System.Windows.Forms.Button();
            this.labelInput21 = new System.Windows.Forms.Label();
            this.textBoxInput22 = new System.Windows.Forms.TextBox();
            this.buttonTest22 = new System.Windows.Forms.Button();
            this.labelInput22 = new System.Windows.Forms.Label();
            this.textBoxInput23 = new System.Windows.Forms.TextBox();
            this.buttonTest23 = new System.Windows.Forms.Button();
            this.labelInput23 = new System.Windows.Forms.Label();
            this.textBoxInput24 = new System.Windows.Forms.TextBox();
            this.buttonTest24 = new System.Windows.Forms.Button();
            this.labelInput24 = new System.Windows.Forms.Label();
            this.labelInput17 = new System.Windows.Forms.Label();
            this.buttonTest17 = new System.Windows.Forms.Button();
            this.textBoxInput17 = new System.Windows.Forms.TextBox();
            this.textBoxInput18 = new System.Windows.Forms.TextBox();
            this.buttonTest18 = new System.Windows.Forms.Button();
            this.labelInput18 = new System.Windows.Forms.Label();
            this.textBoxInput19 = new System.Windows.Forms.TextBox();
            this.buttonTest19 = new System.Windows.Forms.Button();
            this.labelInput11 = new System.Windows.Forms.Label();
            this.textBoxInput12 = new System.Windows.Forms.TextBox();
            this.buttonTest12 = new System.Windows.Forms.Button();
            this.labelInput12 = new System.Windows.Forms.Label();
            this.textBoxInput13 = new System.Windows.Forms.TextBox();
            this.buttonTest13 = new System.Windows.Forms.Button();
            this.labelInput13 = new System.Windows.Forms.Label();
            this.textBoxInput14 = new System.Windows.Forms.TextBox();
            this.buttonTest14 = new System.Windows.Forms.Button();
            this.labelInput14 = new System.Windows.Forms.Label();
            this.textBoxInput15 = new System.Windows.Forms.TextBox();
            this.buttonTest15 = new System.Windows.Forms.Button();
            this.labelInput15 = new System.Windows.Forms.Label();
            this.textBoxInput16 = new System.Windows.Forms.TextBox();
            this.buttonTest16 = new System.Windows.Forms.Button();
            this.labelInput16 = new System.Windows.Forms.Label();
            this.labelInput9 = new System.Windows.Forms.Label();
            this.buttonTest9 = new System.Windows.Forms.Button();
            this.textBoxInput9 = new System.Windows.Forms.TextBox();
            this.textBoxInput10 = new System.Windows.Forms.TextBox();
            this.buttonTest10 = new System.Windows.Forms.Button();
            this.labelInput10 = new System.Windows.Forms.Label();
            this.textBoxInput11 = new System.Windows.Forms.TextBox();
            this.buttonTest11 = new System.Windows.Forms.Button();
            this.labelInput3 = new System.Windows.Forms.Label();
            this.textBoxInput4 = new System.Windows.Forms.TextBox();
            this.buttonTest4 = new System.Windows.Forms.Button();
            this.labelInput4 = new System.Windows.Forms.Label();
            this.textBoxInput5 = new System.Windows.Forms.TextBox();
            this.buttonTest5 = new System.Windows.Forms.Button();
            this.labelInput5 = new System.Windows.Forms.Label();
            this.textBoxInput6 = new System.Windows.Forms.TextBox();
            this.buttonTest6 = new System.Windows.Forms.Button();
            this.labelInput6 = new System.Windows.Forms.Label();
            this.textBoxInput7 = new System.Windows.Forms.TextBox();
            this.buttonTest7 = new System.Windows.Forms.Button();
            this.labelInput7 = new System.Windows.Forms.Label();
            this.textBoxInput8 = new System.Windows.Forms.TextBox();
            this.buttonTest8 = new System.Windows.Forms.Button();
            this.labelInput8 = new System.Windows.Forms.Label();
            this.labelInput1 = new System.Windows.Forms.Label();
            this.buttonTest1 = new System.Windows.Forms.Button();
            this.textBoxInput1 = new System.Windows.Forms.TextBox();
            this.textBoxInput2 = new System.Windows.Forms.TextBox();
            this.buttonTest2 = new System.Windows.Forms.Button();
            this.labelInput2 = new System.Windows.Forms.Label();
            this.textBoxInput3 = new System.Windows.Forms.TextBox();
            this.buttonTest3 = new System.Windows.Forms.Button();
            this.panelTree = new System.Windows.Forms.Panel();
            this.panelRadio = new System.Windows.Forms.Panel();
            this.radioButtonHex = new System.Windows.Forms.RadioButton();
            this.radioButtonAscii = new System.Windows.Forms.RadioButton();
            this.label1 = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.LoadSerialPreset = new System.Windows.Forms.Button();
            this.SaveSerialPreset = new System.Windows.Forms.Button();
            this.DeleteSerialPreset = new System.Windows.Forms.Button();
            this.StoreSerialPreset = new System.Windows.Forms.Button();
            this.comboBoxSnapshots = new System.Windows.Forms.ComboBox();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.panelHeader.SuspendLayout();
            this.panelBody.SuspendLayout();
            this.panel1.SuspendLayout();
            this.panelRadio.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelHeader
            // 
            this.panelHeader.Size = new System.Drawing.Size(600, 44);
            // 
            // panelBody
            // 
            this.panelBody.Controls.Add(this.label4);
            this.panelBody.Controls.Add(this.label3);
            this.panelBody.Controls.Add(this.groupBox1);
            this.panelBody.Controls.Add(this.label1);
            this.panelBody.Controls.Add(this.panel1);
            this.panelBody.Controls.Add(this.panelTree);
            this.panelBody.Controls.Add(this.panelRadio);
            this.panelBody.Size = new System.Drawing.Size(600, 432);
            // 
            // buttonMaximum2
            // 
            this.buttonMaximum2.Location = new System.Drawing.Point(433, 8);
            // 
            // buttonClose2
            // 
            this.buttonClose2.Location = new System.Drawing.Point(449, 8);
            // 
            // buttonClose1
            // 
            this.buttonClose1.Location = new System.Drawing.Point(449, 8);
            // 
            // buttonMinimum2
            // 
            this.buttonMinimum2.Location = new System.Drawing.Point(433, 8);
            // 
            // buttonMinimum1
            // 
            this.buttonMinimum1.Location = new System.Drawing.Point(433, 8);
            // 
            // buttonMaximum1
            // 
            this.buttonMaximum1.Location = new System.Drawing.Point(433, 8);
            // 
            // labelText
            // 
            this.labelText.Size = new System.Drawing.Size(467, 16);
            // 
            // labelTitle
            // 
            this.labelTitle.Size = new System.Drawing.Size(489, 18);
            // 
            // panel1
            // 
            this.panel1.AutoScroll = true;
            this.panel1.Controls.Add(this.labelLabel27);
            this.panel1.Controls.Add(this.labelLabel28);
            this.panel1.Controls.Add(this.labelLabel29);
            this.panel1.Controls.Add(this.labelLabel30);
            this.panel1.Controls.Add(this.labelLabel31);
            this.panel1.Controls.Add(this.labelLabel32);
            this.panel1.Controls.Add(this.labelLabel19);
            this.panel1.Controls.Add(this.labelLabel20);
            this.panel1.Controls.Add(this.labelLabel21);
            this.panel1.Controls.Add(this.labelLabel22);
            this.panel1.Controls.Add(this.labelLabel23);
            this.panel1.Controls.Add(this.labelLabel24);
            this.panel1.Controls.Add(this.labelLabel25);
            this.panel1.Controls.Add(this.labelLabel11);
            this.panel1.Controls.Add(this.labelLabel12);
            this.panel1.Controls.Add(this.labelLabel13);
            this.panel1.Controls.Add(this.labelLabel14);
            this.panel1.Controls.Add(this.labelLabel15);
            this.panel1.Controls.Add(this.labelLabel16);
            this.panel1.Controls.Add(this.labelLabel17);
            this.panel1.Controls.Add(this.labelLabel18);
            this.panel1.Controls.Add(this.labelLabel8);
            this.panel1.Controls.Add(this.labelLabel7);
            this.panel1.Controls.Add(this.labelLabel6);
            this.panel1.Controls.Add(this.labelLabel5);
            this.panel1.Controls.Add(this.labelLabel4);
            this.panel1.Controls.Add(this.labelLabel3);
            this.panel1.Controls.Add(this.labelLabel2);
            this.panel1.Controls.Add(this.labelLabel9);
            this.panel1.Controls.Add(this.labelLabel10);
            this.panel1.Controls.Add(this.labelLabel1);
            this.panel1.Controls.Add(this.labelLabel26);
            this.panel1.Controls.Add(this.labelInput27);
            this.panel1.Controls.Add(this.textBoxInput28);
            this.panel1.Controls.Add(this.buttonTest28);
            this.panel1.Controls.Add(this.labelInput28);
            this.panel1.Controls.Add(this.textBoxInput29);
            this.panel1.Controls.Add(this.buttonTest29);
            this.panel1.Controls.Add(this.labelInput29);
            this.panel1.Controls.Add(this.textBoxInput30);
            this.panel1.Controls.Add(this.buttonTest30);
            this.panel1.Controls.Add(this.labelInput30);
            this.panel1.Controls.Add(this.textBoxInput31);
            this.panel1.Controls.Add(this.buttonTest31);
            this.panel1.Controls.Add(this.labelInput31);
            this.panel1.Controls.Add(this.textBoxInput32);
            this.panel1.Controls.Add(this.buttonTest32);
            this.panel1.Controls.Add(this.labelInput32);
            this.panel1.Controls.Add(this.labelInput25);
            this.panel1.Controls.Add(this.buttonTest25);
            this.panel1.Controls.Add(this.textBoxInput25);
            this.panel1.Controls.Add(this.textBoxInput26);
            this.panel1.Controls.Add(this.buttonTest26);
            this.panel1.Controls.Add(this.labelInput26);
            this.panel1.Controls.Add(this.textBoxInput27);
            this.panel1.Controls.Add(this.buttonTest27);
            this.panel1.Controls.Add(this.labelInput19);
            this.panel1.Controls.Add(this.textBoxInput20);
            this.panel1.Controls.Add(this.buttonTest20);
            this.panel1.Controls.Add(this.labelInput20);
            this.panel1.Controls.Add(this.textBoxInput21);
            this.panel1.Controls.Add(this.buttonTest21);
            this.panel1.Controls.Add(this.labelInput21);
            this.panel1.Controls.Add(this.textBoxInput22);
            this.panel1.Controls.Add(this.buttonTest22);
            this.panel1.Controls.Add(this.labelInput22);
            this.panel1.Controls.Add(this.textBoxInput23);
            this.panel1.Controls.Add(this.buttonTest23);
            this.panel1.Controls.Add(this.labelInput23);
            this.panel1.Controls.Add(this.textBoxInput24);
            this.panel1.Controls.Add(this.buttonTest24);
            this.panel1.Controls.Add(this.labelInput24);
            this.panel1.Controls.Add(this.labelInput17);
            this.panel1.Controls.Add(this.buttonTest17);
            this.panel1.Controls.Add(this.textBoxInput17);
            this.panel1.Controls.Add(this.textBoxInput18);
            this.panel1.Controls.Add(this.buttonTest18);
            this.panel1.Controls.Add(this.labelInput18);
            this.panel1.Controls.Add(this.textBoxInput19);
            this.panel1.Controls.Add(this.buttonTest19);
            this.panel1.Controls.Add(this.labelInput11);
            this.panel1.Controls.Add(this.textBoxInput12);
            this.panel1.Controls.Add(this.buttonTest12);
            this.panel1.Controls.Add(this.labelInput12);
            this.panel1.Controls.Add(this.textBoxInput13);
            this.panel1.Controls.Add(this.buttonTest13);
            this.panel1.Controls.Add(this.labelInput13);
            this.panel1.Controls.Add(this.textBoxInput14);
            this.panel1.Controls.Add(this.buttonTest14);
            this.panel1.Controls.Add(this.labelInput14);
            this.panel1.Controls.Add(this.textBoxInput15);
            this.panel1.Controls.Add(this.buttonTest15);
            this.panel1.Controls.Add(this.labelInput15);
            this.panel1.Controls.Add(this.textBoxInput16);
            this.panel1.Controls.Add(this.buttonTest16);
            this.panel1.Controls.Add(this.labelInput16);
            this.panel1.Controls.Add(this.labelInput9);
            this.panel1.Controls.Add(this.buttonTest9);
            this.panel1.Controls.Add(this.textBoxInput9);
            this.panel1.Controls.Add(this.textBoxInput10);
            this.panel1.Controls.Add(this.buttonTest10);
            this.panel1.Controls.Add(this.labelInput10);
            this.panel1.Controls.Add(this.textBoxInput11);
            this.panel1.Controls.Add(this.buttonTest11);
            this.panel1.Controls.Add(this.labelInput3);
            this.panel1.Controls.Add(this.textBoxInput4);
            this.panel1.Controls.Add(this.buttonTest4);
            this.panel1.Controls.Add(this.labelInput4);
            this.panel1.Controls.Add(this.textBoxInput5);
            this.panel1.Controls.Add(this.buttonTest5);
            this.panel1.Controls.Add(this.labelInput5);
            this.panel1.Controls.Add(this.textBoxInput6);
            this.panel1.Controls.Add(this.buttonTest6);
            this.panel1.Controls.Add(this.labelInput6);
            this.panel1.Controls.Add(this.textBoxInput7);
            this.panel1.Controls.Add(this.buttonTest7);
            this.panel1.Controls.Add(this.labelInput7);
            this.panel1.Controls.Add(this.textBoxInput8);
            this.panel1.Controls.Add(this.buttonTest8);
            this.panel1.Controls.Add(this.labelInput8);
            this.panel1.Controls.Add(this.labelInput1);
            this.panel1.Controls.Add(this.buttonTest1);
            this.panel1.Controls.Add(this.textBoxInput1);
            this.panel1.Controls.Add(this.textBoxInput2);
            this.panel1.Controls.Add(this.buttonTest2);
            this.panel1.Controls.Add(this.labelInput2);
            this.panel1.Controls.Add(this.textBoxInput3);
            this.panel1.Controls.Add(this.buttonTest3);
            this.panel1.Location = new System.Drawing.Point(2, 96);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(592, 194);
            this.panel1.TabIndex = 2;
            // 
            // labelLabel27
            // 
            this.labelLabel27.BackColor = System.Drawing.SystemColors.Window;
            this.labelLabel27.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.labelLabel27.Location = new System.Drawing.Point(24, 625);
            this.labelLabel27.Name = "labelLabel27";
            this.labelLabel27.Size = new System.Drawing.Size(150, 20);
            this.labelLabel27.TabIndex = 396;
            this.labelLabel27.Tag = "label27";
            // 
            // labelLabel28
            // 
            this.labelLabel28.BackColor = System.Drawing.SystemColors.Window;
            this.labelLabel28.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.labelLabel28.Location = new System.Drawing.Point(24, 649);
            this.labelLabel28.Name = "labelLabel28";
            this.labelLabel28.Size = new System.Drawing.Size(150, 20);
            this.labelLabel28.TabIndex = 395;
            this.labelLabel28.Tag = "label28";
            // 
            // labelLabel29
            // 
            this.labelLabel29.BackColor = System.Drawing.SystemColors.Window;
            this.labelLabel29.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.labelLabel29.Location = new System.Drawing.Point(24, 673);
            this.labelLabel29.Name = "labelLabel29";
            this.labelLabel29.Size = new System.Drawing.Size(150, 20);
            this.labelLabel29.TabIndex = 394;
            this.labelLabel29.Tag = "label29";
            // 
            // labelLabel30
            // 
            this.labelLabel30.BackColor = System.Drawing.SystemColors.Window;
            this.labelLabel30.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.labelLabel30.Location = new System.Drawing.Point(24, 697);
            this.labelLabel30.Name = "labelLabel30";
            this.labelLabel30.Size = new System.Drawing.Size(150, 20);
            this.labelLabel30.TabIndex = 393;
            this.labelLabel30.Tag = "label30";
            // 
            // labelLabel31
            // 
            this.labelLabel31.BackColor = System.Drawing.SystemColors.Window;
            this.labelLabel31.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.labelLabel31.Location = new System.Drawing.Point(24, 721);
            this.labelLabel31.Name = "labelLabel31";
            this.labelLabel31.Size = new System.Drawing.Size(150, 20);
            this.labelLabel31.TabIndex = 392;
            this.labelLabel31.Tag = "label31";
            // 
            // labelLabel32
            // 
            this.labelLabel32.BackColor = System.Drawing.SystemColors.Window;
            this.labelLabel32.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.labelLabel32.Location = new System.Drawing.Point(24, 745);
            this.labelLabel32.Name = "labelLabel32";
            this.labelLabel32.Size = new System.Drawing.Size(150, 20);
            this.labelLabel32.TabIndex = 391;
            this.labelLabel32.Tag = "label32";
            // 
            // labelLabel19
            // 
            this.labelLabel19.BackColor = System.Drawing.SystemColors.Window;
            this.labelLabel19.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.labelLabel19.Location = new System.Drawing.Point(24, 435);
            this.labelLabel19.Name = "labelLabel19";
            this.labelLabel19.Size = new System.Drawing.Size(150, 20);
            this.labelLabel19.TabIndex = 390;
            this.labelLabel19.Tag = "label19";
            // 
            // labelLabel20
            // 
            this.labelLabel20.BackColor = System.Drawing.SystemColors.Window;
            this.labelLabel20.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.labelLabel20.Location = new System.Drawing.Point(24, 459);
            this.labelLabel20.Name = "labelLabel20";
            this.labelLabel20.Size = new System.Drawing.Size(150, 20);
            this.labelLabel20.TabIndex = 389;
            this.labelLabel20.Tag = "label20";
            // 
            // labelLabel21
            // 
            this.labelLabel21.BackColor = System.Drawing.SystemColors.Window;
            this.labelLabel21.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.labelLabel21.Location = new System.Drawing.Point(24, 483);
            this.labelLabel21.Name = "labelLabel21";
            this.labelLabel21.Size = new System.Drawing.Size(150, 20);
            this.labelLabel21.TabIndex = 388;
            this.labelLabel21.Tag = "label21";
            // 
            // labelLabel22
            // 
            this.labelLabel22.BackColor = System.Drawing.SystemColors.Window;
            this.labelLabel22.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.labelLabel22.Location = new System.Drawing.Point(24, 507);
            this.labelLabel22.Name = "labelLabel22";
            this.labelLabel22.Size = new System.Drawing.Size(150, 20);
            this.labelLabel22.TabIndex = 387;
            this.labelLabel22.Tag = "label22";
            // 
            // labelLabel23
            // 
            this.labelLabel23.BackColor = System.Drawing.SystemColors.Window;
            this.labelLabel23.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.labelLabel23.Location = new System.Drawing.Point(24, 531);
            this.labelLabel23.Name = "labelLabel23";
            this.labelLabel23.Size = new System.Drawing.Size(150, 20);
            this.labelLabel23.TabIndex = 386;
            this.labelLabel23.Tag = "label23";
            // 
            // labelLabel24
            // 
            this.labelLabel24.BackColor = System.Drawing.SystemColors.Window;
            this.labelLabel24.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.labelLabel24.Location = new System.Drawing.Point(24, 553);
            this.labelLabel24.Name = "labelLabel24";
            this.labelLabel24.Size = new System.Drawing.Size(150, 20);
            this.labelLabel24.TabIndex = 385;
            this.labelLabel24.Tag = "label24";
            // 
            // labelLabel25
            // 
            this.labelLabel25.BackColor = System.Drawing.SystemColors.Window;
            this.labelLabel25.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.labelLabel25.Location = new System.Drawing.Point(24, 577);
            this.labelLabel25.Name = "labelLabel25";
            this.labelLabel25.Size = new System.Drawing.Size(150, 20);
            this.labelLabel25.TabIndex = 384;
            this.labelLabel25.Tag = "label25";
            // 
            // labelLabel11
            // 
            this.labelLabel11.BackColor = System.Drawing.SystemColors.Window;
            this.labelLabel11.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.labelLabel11.Location = new System.Drawing.Point(24, 243);
            this.labelLabel11.Name = "labelLabel11";
            this.labelLabel11.Size = new System.Drawing.Size(150, 20);
            this.labelLabel11.TabIndex = 383;
            this.labelLabel11.Tag = "label11";
            // 
            // labelLabel12
            // 
            this.labelLabel12.BackColor = System.Drawing.SystemColors.Window;
            this.labelLabel12.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.labelLabel12.Location = new System.Drawing.Point(24, 267);
            this.labelLabel12.Name = "labelLabel12";
            this.labelLabel12.Size = new System.Drawing.Size(150, 20);
            this.labelLabel12.TabIndex = 382;
            this.labelLabel12.Tag = "label12";
            // 
            // labelLabel13
            // 
            this.labelLabel13.BackColor = System.Drawing.SystemColors.Window;
            this.labelLabel13.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.labelLabel13.Location = new System.Drawing.Point(24, 291);
            this.labelLabel13.Name = "labelLabel13";
            this.labelLabel13.Size = new System.Drawing.Size(150, 20);
            this.labelLabel13.TabIndex = 381;
            this.labelLabel13.Tag = "label13";
            // 
            // labelLabel14
            // 
            this.labelLabel14.BackColor = System.Drawing.SystemColors.Window;
            this.labelLabel14.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.labelLabel14.Location = new System.Drawing.Point(24, 315);
            this.labelLabel14.Name = "labelLabel14";
            this.labelLabel14.Size = new System.Drawing.Size(150, 20);
            this.labelLabel14.TabIndex = 380;
            this.labelLabel14.Tag = "label14";
            // 
            // labelLabel15
            // 
            this.labelLabel15.BackColor = System.Drawing.SystemColors.Window;
            this.labelLabel15.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.labelLabel15.Location = new System.Drawing.Point(24, 339);
            this.labelLabel15.Name = "labelLabel15";
            this.labelLabel15.Size = new System.Drawing.Size(150, 20);
            this.labelLabel15.TabIndex = 379;
            this.labelLabel15.Tag = "label15";
            // 
            // labelLabel16
            // 
            this.labelLabel16.BackColor = System.Drawing.SystemColors.Window;
            this.labelLabel16.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.labelLabel16.Location = new System.Drawing.Point(24, 363);
            this.labelLabel16.Name = "labelLabel16";
            this.labelLabel16.Size = new System.Drawing.Size(150, 20);
            this.labelLabel16.TabIndex = 378;
            this.labelLabel16.Tag = "label16";
            // 
            // labelLabel17
            // 
            this.labelLabel17.BackColor = System.Drawing.SystemColors.Window;
            this.labelLabel17.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.labelLabel17.Location = new System.Drawing.Point(24, 387);
            this.labelLabel17.Name = "labelLabel17";
            this.labelLabel17.Size = new System.Drawing.Size(150, 20);
            this.labelLabel17.TabIndex = 377;
            this.labelLabel17.Tag = "label17";
            // 
            // labelLabel18
            // 
            this.labelLabel18.BackColor = System.Drawing.SystemColors.Window;
            this.labelLabel18.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.labelLabel18.Location = new System.Drawing.Point(24, 411);
            this.labelLabel18.Name = "labelLabel18";
            this.labelLabel18.Size = new System.Drawing.Size(150, 20);
            this.labelLabel18.TabIndex = 376;
            this.labelLabel18.Tag = "label18";
            // 
            // labelLabel8
            // 
            this.labelLabel8.BackColor = System.Drawing.SystemColors.Window;
            this.labelLabel8.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.labelLabel8.Location = new System.Drawing.Point(24, 170);
            this.labelLabel8.Name = "labelLabel8";
            this.labelLabel8.Size = new System.Drawing.Size(150, 20);
            this.labelLabel8.TabIndex = 8;
            this.labelLabel8.Tag = "label8";
            // 
            // labelLabel7
            // 
            this.labelLabel7.BackColor = System.Drawing.SystemColors.Window;
            this.labelLabel7.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.labelLabel7.Location = new System.Drawing.Point(24, 145);
            this.labelLabel7.Name = "labelLabel7";
            this.labelLabel7.Size = new System.Drawing.Size(150, 20);
            this.labelLabel7.TabIndex = 7;
            this.labelLabel7.Tag = "label7";
            // 
            // labelLabel6
            // 
            this.labelLabel6.BackColor = System.Drawing.SystemColors.Window;
            this.labelLabel6.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.labelLabel6.Location = new System.Drawing.Point(24, 122);
            this.labelLabel6.Name = "labelLabel6";
            this.labelLabel6.Size = new System.Drawing.Size(150, 20);
            this.labelLabel6.TabIndex = 6;
            this.labelLabel6.Tag = "label6";
            // 
            // labelLabel5
            // 
            this.labelLabel5.BackColor = System.Drawing.SystemColors.Window;
            this.labelLabel5.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.labelLabel5.Location = new System.Drawing.Point(24, 98);
            this.labelLabel5.Name = "labelLabel5";
            this.labelLabel5.Size = new System.Drawing.Size(150, 20);
            this.labelLabel5.TabIndex = 5;
            this.labelLabel5.Tag = "label5";
            // 
            // labelLabel4
            // 
            this.labelLabel4.BackColor = System.Drawing.SystemColors.Window;
            this.labelLabel4.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.labelLabel4.Location = new System.Drawing.Point(24, 74);
            this.labelLabel4.Name = "labelLabel4";
            this.labelLabel4.Size = new System.Drawing.Size(150, 20);
            this.labelLabel4.TabIndex = 4;
            this.labelLabel4.Tag = "label4";
            // 
            // labelLabel3
            // 
            this.labelLabel3.BackColor = System.Drawing.SystemColors.Window;
            this.labelLabel3.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.labelLabel3.Location = new System.Drawing.Point(24, 50);
            this.labelLabel3.Name = "labelLabel3";
            this.labelLabel3.Size = new System.Drawing.Size(150, 20);
            this.labelLabel3.TabIndex = 3;
            this.labelLabel3.Tag = "label3";
            // 
            // labelLabel2
            // 
            this.labelLabel2.BackColor = System.Drawing.SystemColors.Window;
            this.labelLabel2.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.labelLabel2.Location = new System.Drawing.Point(24, 26);
            this.labelLabel2.Name = "labelLabel2";
            this.labelLabel2.Size = new System.Drawing.Size(150, 20);
            this.labelLabel2.TabIndex = 2;
            this.labelLabel2.Tag = "label2";
            // 
            // labelLabel9
            // 
            this.labelLabel9.BackColor = System.Drawing.SystemColors.Window;
            this.labelLabel9.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.labelLabel9.Location = new System.Drawing.Point(24, 196);
            this.labelLabel9.Name = "labelLabel9";
            this.labelLabel9.Size = new System.Drawing.Size(150, 20);
            this.labelLabel9.TabIndex = 368;
            this.labelLabel9.Tag = "label9";
            // 
            // labelLabel10
            // 
            this.labelLabel10.BackColor = System.Drawing.SystemColors.Window;
            this.labelLabel10.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.labelLabel10.Location = new System.Drawing.Point(24, 219);
            this.labelLabel10.Name = "labelLabel10";
            this.labelLabel10.Size = new System.Drawing.Size(150, 20);
            this.labelLabel10.TabIndex = 367;
            this.labelLabel10.Tag = "label10";
            // 
            // labelLabel1
            // 
            this.labelLabel1.BackColor = System.Drawing.SystemColors.Window;
            this.labelLabel1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.labelLabel1.Location = new System.Drawing.Point(24, 2);
            this.labelLabel1.Name = "labelLabel1";
            this.labelLabel1.Size = new System.Drawing.Size(150, 20);
            this.labelLabel1.TabIndex = 1;
            this.labelLabel1.Tag = "label1";
            // 
            // labelLabel26
            // 
            this.labelLabel26.BackColor = System.Drawing.SystemColors.Window;
            this.labelLabel26.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.labelLabel26.Location = new System.Drawing.Point(24, 601);
            this.labelLabel26.Name = "labelLabel26";
            this.labelLabel26.Size = new System.Drawing.Size(150, 20);
            this.labelLabel26.TabIndex = 365;
            this.labelLabel26.Tag = "label26";
            // 
            // labelInput27
            // 
            this.labelInput27.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelInput27.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(64)))));
            this.labelInput27.Location = new System.Drawing.Point(0, 624);
            this.labelInput27.Name = "labelInput27";
            this.labelInput27.Size = new System.Drawing.Size(24, 25);
            this.labelInput27.TabIndex = 364;
            this.labelInput27.Text = "27";
            this.labelInput27.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // textBoxInput28
            // 
            this.textBoxInput28.Location = new System.Drawing.Point(180, 649);
            this.textBoxInput28.Name = "textBoxInput28";
            this.textBoxInput28.Size = new System.Drawing.Size(336, 20);
            this.textBoxInput28.TabIndex = 28;
            this.textBoxInput28.Tag = "input28";
            // 
            // buttonTest28
            // 
            this.buttonTest28.BackColor = System.Drawing.Color.WhiteSmoke;
            this.buttonTest28.Location = new System.Drawing.Point(520, 649);
            this.buttonTest28.Name = "buttonTest28";
            this.buttonTest28.Size = new System.Drawing.Size(52, 22);
            this.buttonTest28.TabIndex = 128;
            this.buttonTest28.Text = "TEST";
            this.buttonTest28.UseVisualStyleBackColor = false;
            this.buttonTest28.Click += new System.EventHandler(this.buttonTestClick);
            // 
            // labelInput28
            // 
            this.labelInput28.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelInput28.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(64)))));
            this.labelInput28.Location = new System.Drawing.Point(0, 648);
            this.labelInput28.Name = "labelInput28";
            this.labelInput28.Size = new System.Drawing.Size(24, 25);
            this.labelInput28.TabIndex = 362;
            this.labelInput28.Text = "28";
            this.labelInput28.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // textBoxInput29
            // 
            this.textBoxInput29.Location = new System.Drawing.Point(180, 673);
            this.textBoxInput29.Name = "textBoxInput29";
            this.textBoxInput29.Size = new System.Drawing.Size(336, 20);
            this.textBoxInput29.TabIndex = 29;
            this.textBoxInput29.Tag = "input29";
            // 
            // buttonTest29
            // 
            this.buttonTest29.BackColor = System.Drawing.Color.WhiteSmoke;
            this.buttonTest29.Location = new System.Drawing.Point(520, 673);
            this.buttonTest29.Name = "buttonTest29";
            this.buttonTest29.Size = new System.Drawing.Size(52, 22);
            this.buttonTest29.TabIndex = 129;
            this.buttonTest29.Text = "TEST";
            this.buttonTest29.UseVisualStyleBackColor = false;
            this.buttonTest29.Click += new System.EventHandler(this.buttonTestClick);
            // 
            // labelInput29
            // 
            this.labelInput29.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelInput29.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(64)))));
            this.labelInput29.Location = new System.Drawing.Point(0, 672);
            this.labelInput29.Name = "labelInput29";
            this.labelInput29.Size = new System.Drawing.Size(24, 25);
            this.labelInput29.TabIndex = 358;
            this.labelInput29.Text = "29";
            this.labelInput29.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // textBoxInput30
            // 
            this.textBoxInput30.Location = new System.Drawing.Point(180, 697);
            this.textBoxInput30.Name = "textBoxInput30";
            this.textBoxInput30.Size = new System.Drawing.Size(336, 20);
            this.textBoxInput30.TabIndex = 30;
            this.textBoxInput30.Tag = "input30";
            // 
            // buttonTest30
            // 
            this.buttonTest30.BackColor = System.Drawing.Color.WhiteSmoke;
            this.buttonTest30.Location = new System.Drawing.Point(520, 697);
            this.buttonTest30.Name = "buttonTest30";
            this.buttonTest30.Size = new System.Drawing.Size(52, 22);
            this.buttonTest30.TabIndex = 130;
            this.buttonTest30.Text = "TEST";
            this.buttonTest30.UseVisualStyleBackColor = false;
            this.buttonTest30.Click += new System.EventHandler(this.buttonTestClick);
            // 
            // labelInput30
            // 
            this.labelInput30.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelInput30.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(64)))));
            this.labelInput30.Location = new System.Drawing.Point(0, 696);
            this.labelInput30.Name = "labelInput30";
            this.labelInput30.Size = new System.Drawing.Size(24, 25);
            this.labelInput30.TabIndex = 357;
            this.labelInput30.Text = "30";
            this.labelInput30.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // textBoxInput31
            // 
            this.textBoxInput31.Location = new System.Drawing.Point(180, 721);
            this.textBoxInput31.Name = "textBoxInput31";
            this.textBoxInput31.Size = new System.Drawing.Size(336, 20);
            this.textBoxInput31.TabIndex = 31;
            this.textBoxInput31.Tag = "input31";
            // 
            // buttonTest31
            // 
            this.buttonTest31.BackColor = System.Drawing.Color.WhiteSmoke;
            this.buttonTest31.Location = new System.Drawing.Point(520, 721);
            this.buttonTest31.Name = "buttonTest31";
            this.buttonTest31.Size = new System.Drawing.Size(52, 22);
            this.buttonTest31.TabIndex = 313;
            this.buttonTest31.Text = "TEST";
            this.buttonTest31.UseVisualStyleBackColor = false;
            this.buttonTest31.Click += new System.EventHandler(this.buttonTestClick);
            // 
            // labelInput31
            // 
            this.labelInput31.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelInput31.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(64)))));
            this.labelInput31.Location = new System.Drawing.Point(0, 720);
            this.labelInput31.Name = "labelInput31";
            this.labelInput31.Size = new System.Drawing.Size(24, 25);
            this.labelInput31.TabIndex = 360;
            this.labelInput31.Text = "31";
            this.labelInput31.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // textBoxInput32
            // 
            this.textBoxInput32.Location = new System.Drawing.Point(180, 745);
            this.textBoxInput32.Name = "textBoxInput32";
            this.textBoxInput32.Size = new System.Drawing.Size(336, 20);
            this.textBoxInput32.TabIndex = 32;
            this.textBoxInput32.Tag = "input32";
            // 
            // buttonTest32
            // 
            this.buttonTest32.BackColor = System.Drawing.Color.WhiteSmoke;
            this.buttonTest32.Location = new System.Drawing.Point(520, 745);
            this.buttonTest32.Name = "buttonTest32";
            this.buttonTest32.Size = new System.Drawing.Size(52, 22);
            this.buttonTest32.TabIndex = 132;
            this.buttonTest32.Text = "TEST";
            this.buttonTest32.UseVisualStyleBackColor = false;
            this.buttonTest32.Click += new System.EventHandler(this.buttonTestClick);
            // 
            // labelInput32
            // 
            this.labelInput32.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelInput32.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(64)))));
            this.labelInput32.Location = new System.Drawing.Point(0, 744);
            this.labelInput32.Name = "labelInput32";
            this.labelInput32.Size = new System.Drawing.Size(24, 25);
            this.labelInput32.TabIndex = 361;
            this.labelInput32.Text = "32";
            this.labelInput32.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // labelInput25
            // 
            this.labelInput25.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelInput25.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(64)))));
            this.labelInput25.Location = new System.Drawing.Point(0, 576);
            this.labelInput25.Name = "labelInput25";
            this.labelInput25.Size = new System.Drawing.Size(24, 25);
            this.labelInput25.TabIndex = 359;
            this.labelInput25.Text = "25";
            this.labelInput25.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // buttonTest25
            // 
            this.buttonTest25.BackColor = System.Drawing.Color.WhiteSmoke;
            this.buttonTest25.Location = new System.Drawing.Point(520, 577);
            this.buttonTest25.Name = "buttonTest25";
            this.buttonTest25.Size = new System.Drawing.Size(52, 22);
            this.buttonTest25.TabIndex = 125;
            this.buttonTest25.Text = "TEST";
            this.buttonTest25.UseVisualStyleBackColor = false;
            this.buttonTest25.Click += new System.EventHandler(this.buttonTestClick);
            // 
            // textBoxInput25
            // 
            this.textBoxInput25.Location = new System.Drawing.Point(180, 577);
            this.textBoxInput25.Name = "textBoxInput25";
            this.textBoxInput25.Size = new System.Drawing.Size(336, 20);
            this.textBoxInput25.TabIndex = 25;
            this.textBoxInput25.Tag = "input25";
            // 
            // textBoxInput26
            // 
            this.textBoxInput26.Location = new System.Drawing.Point(180, 601);
            this.textBoxInput26.Name = "textBoxInput26";
            this.textBoxInput26.Size = new System.Drawing.Size(336, 20);
            this.textBoxInput26.TabIndex = 26;
            this.textBoxInput26.Tag = "input26";
            // 
            // buttonTest26
            // 
            this.buttonTest26.BackColor = System.Drawing.Color.WhiteSmoke;
            this.buttonTest26.Location = new System.Drawing.Point(520, 601);
            this.buttonTest26.Name = "buttonTest26";
            this.buttonTest26.Size = new System.Drawing.Size(52, 22);
            this.buttonTest26.TabIndex = 126;
            this.buttonTest26.Text = "TEST";
            this.buttonTest26.UseVisualStyleBackColor = false;
            this.buttonTest26.Click += new System.EventHandler(this.buttonTestClick);
            // 
            // labelInput26
            // 
            this.labelInput26.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelInput26.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(64)))));
            this.labelInput26.Location = new System.Drawing.Point(0, 600);
            this.labelInput26.Name = "labelInput26";
            this.labelInput26.Size = new System.Drawing.Size(24, 25);
            this.labelInput26.TabIndex = 363;
            this.labelInput26.Text = "26";
            this.labelInput26.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // textBoxInput27
            // 
            this.textBoxInput27.Location = new System.Drawing.Point(180, 625);
            this.textBoxInput27.Name = "textBoxInput27";
            this.textBoxInput27.Size = new System.Drawing.Size(336, 20);
            this.textBoxInput27.TabIndex = 27;
            this.textBoxInput27.Tag = "input27";
            // 
            // buttonTest27
            // 
            this.buttonTest27.BackColor = System.Drawing.Color.WhiteSmoke;
            this.buttonTest27.Location = new System.Drawing.Point(520, 625);
            this.buttonTest27.Name = "buttonTest27";
            this.buttonTest27.Size = new System.Drawing.Size(52, 22);
            this.buttonTest27.TabIndex = 127;
            this.buttonTest27.Text = "TEST";
            this.buttonTest27.UseVisualStyleBackColor = false;
            this.buttonTest27.Click += new System.EventHandler(this.buttonTestClick);
            // 
            // labelInput19
            // 
            this.labelInput19.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelInput19.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(64)))));
            this.labelInput19.Location = new System.Drawing.Point(0, 432);
            this.labelInput19.Name = "labelInput19";
            this.labelInput19.Size = new System.Drawing.Size(24, 25);
            this.labelInput19.TabIndex = 340;
            this.labelInput19.Text = "19";
            this.labelInput19.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // textBoxInput20
            // 
            this.textBoxInput20.Location = new System.Drawing.Point(180, 459);
            this.textBoxInput20.Name = "textBoxInput20";
            this.textBoxInput20.Size = new System.Drawing.Size(336, 20);
            this.textBoxInput20.TabIndex = 20;
            this.textBoxInput20.Tag = "input20";
            // 
            // buttonTest20
            // 
            this.buttonTest20.BackColor = System.Drawing.Color.WhiteSmoke;
            this.buttonTest20.Location = new System.Drawing.Point(520, 459);
            this.buttonTest20.Name = "buttonTest20";
            this.buttonTest20.Size = new System.Drawing.Size(52, 22);
            this.buttonTest20.TabIndex = 120;
            this.buttonTest20.Text = "TEST";
            this.buttonTest20.UseVisualStyleBackColor = false;
            this.buttonTest20.Click += new System.EventHandler(this.buttonTestClick);
            // 
            // labelInput20
            // 
            this.labelInput20.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelInput20.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(64)))));
            this.labelInput20.Location = new System.Drawing.Point(0, 456);
            this.labelInput20.Name = "labelInput20";
            this.labelInput20.Size = new System.Drawing.Size(24, 25);
            this.labelInput20.TabIndex = 338;
            this.labelInput20.Text = "20";
            this.labelInput20.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // textBoxInput21
            // 
            this.textBoxInput21.Location = new System.Drawing.Point(180, 483);
            this.textBoxInput21.Name = "textBoxInput21";
            this.textBoxInput21.Size = new System.Drawing.Size(336, 20);
            this.textBoxInput21.TabIndex = 21;
            this.textBoxInput21.Tag = "input21";
            // 
            // buttonTest21
            // 
            this.buttonTest21.BackColor = System.Drawing.Color.WhiteSmoke;
            this.buttonTest21.Location = new System.Drawing.Point(520, 483);
            this.buttonTest21.Name = "buttonTest21";
            this.buttonTest21.Size = new System.Drawing.Size(52, 22);
            this.buttonTest21.TabIndex = 121;
            this.buttonTest21.Text = "TEST";
            this.buttonTest21.UseVisualStyleBackColor = false;
            this.buttonTest21.Click += new System.EventHandler(this.buttonTestClick);
            // 
            // labelInput21
            // 
            this.labelInput21.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelInput21.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(64)))));
            this.labelInput21.Location = new System.Drawing.Point(0, 480);
            this.labelInput21.Name = "labelInput21";
            this.labelInput21.Size = new System.Drawing.Size(24, 25);
            this.labelInput21.TabIndex = 334;
            this.labelInput21.Text = "21";
            this.labelInput21.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // textBoxInput22
            // 
            this.textBoxInput22.Location = new System.Drawing.Point(180, 507);
            this.textBoxInput22.Name = "textBoxInput22";
            this.textBoxInput22.Size = new System.Drawing.Size(336, 20);
            this.textBoxInput22.TabIndex = 22;
            this.textBoxInput22.Tag = "input22";
            // 
            // buttonTest22
            // 
            this.buttonTest22.BackColor = System.Drawing.Color.WhiteSmoke;
            this.buttonTest22.Location = new System.Drawing.Point(520, 507);
            this.buttonTest22.Name = "buttonTest22";
            this.buttonTest22.Size = new System.Drawing.Size(52, 22);
            this.buttonTest22.TabIndex = 122;
            this.buttonTest22.Text = "TEST";
            this.buttonTest22.UseVisualStyleBackColor = false;
            this.buttonTest22.Click += new System.EventHandler(this.buttonTestClick);
            // 
            // labelInput22
            // 
            this.labelInput22.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelInput22.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(64)))));
            this.labelInput22.Location = new System.Drawing.Point(0, 504);
            this.labelInput22.Name = "labelInput22";
            this.labelInput22.Size = new System.Drawing.Size(24, 25);
            this.labelInput22.TabIndex = 333;
            this.labelInput22.Text = "22";
            this.labelInput22.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // textBoxInput23
            // 
            this.textBoxInput23.Location = new System.Drawing.Point(180, 531);
            this.textBoxInput23.Name = "textBoxInput23";
            this.textBoxInput23.Size = new System.Drawing.Size(336, 20);
            this.textBoxInput23.TabIndex = 23;
            this.textBoxInput23.Tag = "input23";
            // 
            // buttonTest23
            // 
            this.buttonTest23.BackColor = System.Drawing.Color.WhiteSmoke;
            this.buttonTest23.Location = new System.Drawing.Point(520, 531);
            this.buttonTest23.Name = "buttonTest23";
            this.buttonTest23.Size = new System.Drawing.Size(52, 22);
            this.buttonTest23.TabIndex = 123;
            this.buttonTest23.Text = "TEST";
            this.buttonTest23.UseVisualStyleBackColor = false;
            this.buttonTest23.Click += new System.EventHandler(this.buttonTestClick);
            // 
            // labelInput23
            // 
            this.labelInput23.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelInput23.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(64)))));
            this.labelInput23.Location = new System.Drawing.Point(0, 528);
            this.labelInput23.Name = "labelInput23";
            this.labelInput23.Size = new System.Drawing.Size(24, 25);
            this.labelInput23.TabIndex = 336;
            this.labelInput23.Text = "23";
            this.labelInput23.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // textBoxInput24
            // 
            this.textBoxInput24.Location = new System.Drawing.Point(180, 553);
            this.textBoxInput24.Name = "textBoxInput24";
            this.textBoxInput24.Size = new System.Drawing.Size(336, 20);
            this.textBoxInput24.TabIndex = 24;
            this.textBoxInput24.Tag = "input24";
            // 
            // buttonTest24
            // 
            this.buttonTest24.BackColor = System.Drawing.Color.WhiteSmoke;
            this.buttonTest24.Location = new System.Drawing.Point(520, 553);
            this.buttonTest24.Name = "buttonTest24";
            this.buttonTest24.Size = new System.Drawing.Size(52, 22);
            this.buttonTest24.TabIndex = 124;
            this.buttonTest24.Text = "TEST";
            this.buttonTest24.UseVisualStyleBackColor = false;
            this.buttonTest24.Click += new System.EventHandler(this.buttonTestClick);
            // 
            // labelInput24
            // 
            this.labelInput24.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelInput24.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(64)))));
            this.labelInput24.Location = new System.Drawing.Point(0, 552);
            this.labelInput24.Name = "labelInput24";
            this.labelInput24.Size = new System.Drawing.Size(24, 25);
            this.labelInput24.TabIndex = 337;
            this.labelInput24.Text = "24";
            this.labelInput24.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // labelInput17
            // 
            this.labelInput17.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelInput17.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(64)))));
            this.labelInput17.Location = new System.Drawing.Point(0, 384);
            this.labelInput17.Name = "labelInput17";
            this.labelInput17.Size = new System.Drawing.Size(24, 25);
            this.labelInput17.TabIndex = 335;
            this.labelInput17.Text = "17";
            this.labelInput17.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // buttonTest17
            // 
            this.buttonTest17.BackColor = System.Drawing.Color.WhiteSmoke;
            this.buttonTest17.Location = new System.Drawing.Point(520, 387);
            this.buttonTest17.Name = "buttonTest17";
            this.buttonTest17.Size = new System.Drawing.Size(52, 22);
            this.buttonTest17.TabIndex = 117;
            this.buttonTest17.Text = "TEST";
            this.buttonTest17.UseVisualStyleBackColor = false;
            this.buttonTest17.Click += new System.EventHandler(this.buttonTestClick);
            // 
            // textBoxInput17
            // 
            this.textBoxInput17.Location = new System.Drawing.Point(180, 387);
            this.textBoxInput17.Name = "textBoxInput17";
            this.textBoxInput17.Size = new System.Drawing.Size(336, 20);
            this.textBoxInput17.TabIndex = 17;
            this.textBoxInput17.Tag = "input17";
            // 
            // textBoxInput18
            // 
            this.textBoxInput18.Location = new System.Drawing.Point(180, 411);
            this.textBoxInput18.Name = "textBoxInput18";
            this.textBoxInput18.Size = new System.Drawing.Size(336, 20);
            this.textBoxInput18.TabIndex = 18;
            this.textBoxInput18.Tag = "input18";
            // 
            // buttonTest18
            // 
            this.buttonTest18.BackColor = System.Drawing.Color.WhiteSmoke;
            this.buttonTest18.Location = new System.Drawing.Point(520, 411);
            this.buttonTest18.Name = "buttonTest18";
            this.buttonTest18.Size = new System.Drawing.Size(52, 22);
            this.buttonTest18.TabIndex = 118;
            this.buttonTest18.Text = "TEST";
            this.buttonTest18.UseVisualStyleBackColor = false;
            this.buttonTest18.Click += new System.EventHandler(this.buttonTestClick);
            // 
            // labelInput18
            // 
            this.labelInput18.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelInput18.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(64)))));
            this.labelInput18.Location = new System.Drawing.Point(0, 408);
            this.labelInput18.Name = "labelInput18";
            this.labelInput18.Size = new System.Drawing.Size(24, 25);
            this.labelInput18.TabIndex = 339;
            this.labelInput18.Text = "18";
            this.labelInput18.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // textBoxInput19
            // 
            this.textBoxInput19.Location = new System.Drawing.Point(180, 435);
            this.textBoxInput19.Name = "textBoxInput19";
            this.textBoxInput19.Size = new System.Drawing.Size(336, 20);
            this.textBoxInput19.TabIndex = 19;
            this.textBoxInput19.Tag = "input19";
            // 
            // buttonTest19
            // 
            this.buttonTest19.BackColor = System.Drawing.Color.WhiteSmoke;
            this.buttonTest19.Location = new System.Drawing.Point(520, 435);
            this.buttonTest19.Name = "buttonTest19";
            this.buttonTest19.Size = new System.Drawing.Size(52, 22);
            this.buttonTest19.TabIndex = 119;
            this.buttonTest19.Text = "TEST";
            this.buttonTest19.UseVisualStyleBackColor = false;
            this.buttonTest19.Click += new System.EventHandler(this.buttonTestClick);
            // 
            // labelInput11
            // 
            this.labelInput11.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelInput11.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(64)))));
            this.labelInput11.Location = new System.Drawing.Point(0, 240);
            this.labelInput11.Name = "labelInput11";
            this.labelInput11.Size = new System.Drawing.Size(24, 25);
            this.labelInput11.TabIndex = 316;
            this.labelInput11.Text = "11";
            this.labelInput11.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // textBoxInput12
            // 
            this.textBoxInput12.Location = new System.Drawing.Point(180, 267);
            this.textBoxInput12.Name = "textBoxInput12";
            this.textBoxInput12.Size = new System.Drawing.Size(336, 20);
            this.textBoxInput12.TabIndex = 12;
            this.textBoxInput12.Tag = "input12";
            // 
            // buttonTest12
            // 
            this.buttonTest12.BackColor = System.Drawing.Color.WhiteSmoke;
            this.buttonTest12.Location = new System.Drawing.Point(520, 267);
            this.buttonTest12.Name = "buttonTest12";
            this.buttonTest12.Size = new System.Drawing.Size(52, 22);
            this.buttonTest12.TabIndex = 112;
            this.buttonTest12.Text = "TEST";
            this.buttonTest12.UseVisualStyleBackColor = false;
            this.buttonTest12.Click += new System.EventHandler(this.buttonTestClick);
            // 
            // labelInput12
            // 
            this.labelInput12.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelInput12.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(64)))));
            this.labelInput12.Location = new System.Drawing.Point(0, 264);
            this.labelInput12.Name = "labelInput12";
            this.labelInput12.Size = new System.Drawing.Size(24, 25);
            this.labelInput12.TabIndex = 314;
            this.labelInput12.Text = "12";
            this.labelInput12.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // textBoxInput13
            // 
            this.textBoxInput13.Location = new System.Drawing.Point(180, 291);
            this.textBoxInput13.Name = "textBoxInput13";
            this.textBoxInput13.Size = new System.Drawing.Size(336, 20);
            this.textBoxInput13.TabIndex = 13;
            this.textBoxInput13.Tag = "input13";
            // 
            // buttonTest13
            // 
            this.buttonTest13.BackColor = System.Drawing.Color.WhiteSmoke;
            this.buttonTest13.Location = new System.Drawing.Point(520, 291);
            this.buttonTest13.Name = "buttonTest13";
            this.buttonTest13.Size = new System.Drawing.Size(52, 22);
            this.buttonTest13.TabIndex = 113;
            this.buttonTest13.Text = "TEST";
            this.buttonTest13.UseVisualStyleBackColor = false;
            this.buttonTest13.Click += new System.EventHandler(this.buttonTestClick);
            // 
            // labelInput13
            // 
            this.labelInput13.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelInput13.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(64)))));
            this.labelInput13.Location = new System.Drawing.Point(0, 288);
            this.labelInput13.Name = "labelInput13";
            this.labelInput13.Size = new System.Drawing.Size(24, 25);
            this.labelInput13.TabIndex = 310;
            this.labelInput13.Text = "13";
            this.labelInput13.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // textBoxInput14
            // 
            this.textBoxInput14.Location = new System.Drawing.Point(180, 315);
            this.textBoxInput14.Name = "textBoxInput14";
            this.textBoxInput14.Size = new System.Drawing.Size(336, 20);
            this.textBoxInput14.TabIndex = 14;
            this.textBoxInput14.Tag = "input14";
            // 
            // buttonTest14
            // 
            this.buttonTest14.BackColor = System.Drawing.Color.WhiteSmoke;
            this.buttonTest14.Location = new System.Drawing.Point(520, 315);
            this.buttonTest14.Name = "buttonTest14";
            this.buttonTest14.Size = new System.Drawing.Size(52, 22);
            this.buttonTest14.TabIndex = 114;
            this.buttonTest14.Text = "TEST";
            this.buttonTest14.UseVisualStyleBackColor = false;
            this.buttonTest14.Click += new System.EventHandler(this.buttonTestClick);
            // 
            // labelInput14
            // 
            this.labelInput14.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelInput14.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(64)))));
            this.labelInput14.Location = new System.Drawing.Point(0, 312);
            this.labelInput14.Name = "labelInput14";
            this.labelInput14.Size = new System.Drawing.Size(24, 25);
            this.labelInput14.TabIndex = 309;
            this.labelInput14.Text = "14";
            this.labelInput14.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // textBoxInput15
            // 
            this.textBoxInput15.Location = new System.Drawing.Point(180, 339);
            this.textBoxInput15.Name = "textBoxInput15";
            this.textBoxInput15.Size = new System.Drawing.Size(336, 20);
            this.textBoxInput15.TabIndex = 15;
            this.textBoxInput15.Tag = "input15";
            // 
            // buttonTest15
            // 
            this.buttonTest15.BackColor = System.Drawing.Color.WhiteSmoke;
            this.buttonTest15.Location = new System.Drawing.Point(520, 339);
            this.buttonTest15.Name = "buttonTest15";
            this.buttonTest15.Size = new System.Drawing.Size(52, 22);
            this.buttonTest15.TabIndex = 115;
            this.buttonTest15.Text = "TEST";
            this.buttonTest15.UseVisualStyleBackColor = false;
            this.buttonTest15.Click += new System.EventHandler(this.buttonTestClick);
            // 
            // labelInput15
            // 
            this.labelInput15.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelInput15.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(64)))));
            this.labelInput15.Location = new System.Drawing.Point(0, 336);
            this.labelInput15.Name = "labelInput15";
            this.labelInput15.Size = new System.Drawing.Size(24, 25);
            this.labelInput15.TabIndex = 312;
            this.labelInput15.Text = "15";
            this.labelInput15.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // textBoxInput16
            // 
            this.textBoxInput16.Location = new System.Drawing.Point(180, 363);
            this.textBoxInput16.Name = "textBoxInput16";
            this.textBoxInput16.Size = new System.Drawing.Size(336, 20);
            this.textBoxInput16.TabIndex = 16;
            this.textBoxInput16.Tag = "input16";
            // 
            // buttonTest16
            // 
            this.buttonTest16.BackColor = System.Drawing.Color.WhiteSmoke;
            this.buttonTest16.Location = new System.Drawing.Point(520, 363);
            this.buttonTest16.Name = "buttonTest16";
            this.buttonTest16.Size = new System.Drawing.Size(52, 22);
            this.buttonTest16.TabIndex = 116;
            this.buttonTest16.Text = "TEST";
            this.buttonTest16.UseVisualStyleBackColor = false;
            this.buttonTest16.Click += new System.EventHandler(this.buttonTestClick);
            // 
            // labelInput16
            // 
            this.labelInput16.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelInput16.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(64)))));
            this.labelInput16.Location = new System.Drawing.Point(0, 360);
            this.labelInput16.Name = "labelInput16";
            this.labelInput16.Size = new System.Drawing.Size(24, 25);
            this.labelInput16.TabIndex = 313;
            this.labelInput16.Text = "16";
            this.labelInput16.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // labelInput9
            // 
            this.labelInput9.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelInput9.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(64)))));
            this.labelInput9.Location = new System.Drawing.Point(0, 192);
            this.labelInput9.Name = "labelInput9";
            this.labelInput9.Size = new System.Drawing.Size(24, 25);
            this.labelInput9.TabIndex = 311;
            this.labelInput9.Text = "9";
            this.labelInput9.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // buttonTest9
            // 
            this.buttonTest9.BackColor = System.Drawing.Color.WhiteSmoke;
            this.buttonTest9.Location = new System.Drawing.Point(520, 195);
            this.buttonTest9.Name = "buttonTest9";
            this.buttonTest9.Size = new System.Drawing.Size(52, 22);
            this.buttonTest9.TabIndex = 109;
            this.buttonTest9.Text = "TEST";
            this.buttonTest9.UseVisualStyleBackColor = false;
            this.buttonTest9.Click += new System.EventHandler(this.buttonTestClick);
            // 
            // textBoxInput9
            // 
            this.textBoxInput9.Location = new System.Drawing.Point(180, 196);
            this.textBoxInput9.Name = "textBoxInput9";
            this.textBoxInput9.Size = new System.Drawing.Size(336, 20);
            this.textBoxInput9.TabIndex = 9;
            this.textBoxInput9.Tag = "input9";
            // 
            // textBoxInput10
            // 
            this.textBoxInput10.Location = new System.Drawing.Point(180, 219);
            this.textBoxInput10.Name = "textBoxInput10";
            this.textBoxInput10.Size = new System.Drawing.Size(336, 20);
            this.textBoxInput10.TabIndex = 10;
            this.textBoxInput10.Tag = "input10";
            // 
            // buttonTest10
            // 
            this.buttonTest10.BackColor = System.Drawing.Color.WhiteSmoke;
            this.buttonTest10.Location = new System.Drawing.Point(520, 219);
            this.buttonTest10.Name = "buttonTest10";
            this.buttonTest10.Size = new System.Drawing.Size(52, 22);
            this.buttonTest10.TabIndex = 110;
            this.buttonTest10.Text = "TEST";
            this.buttonTest10.UseVisualStyleBackColor = false;
            this.buttonTest10.Click += new System.EventHandler(this.buttonTestClick);
            // 
            // labelInput10
            // 
            this.labelInput10.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelInput10.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(64)))));
            this.labelInput10.Location = new System.Drawing.Point(0, 216);
            this.labelInput10.Name = "labelInput10";
            this.labelInput10.Size = new System.Drawing.Size(24, 25);
            this.labelInput10.TabIndex = 315;
            this.labelInput10.Text = "10";
            this.labelInput10.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // textBoxInput11
            // 
            this.textBoxInput11.Location = new System.Drawing.Point(180, 243);
            this.textBoxInput11.Name = "textBoxInput11";
            this.textBoxInput11.Size = new System.Drawing.Size(336, 20);
            this.textBoxInput11.TabIndex = 11;
            this.textBoxInput11.Tag = "input11";
            // 
            // buttonTest11
            // 
            this.buttonTest11.BackColor = System.Drawing.Color.WhiteSmoke;
            this.buttonTest11.Location = new System.Drawing.Point(520, 243);
            this.buttonTest11.Name = "buttonTest11";
            this.buttonTest11.Size = new System.Drawing.Size(52, 22);
            this.buttonTest11.TabIndex = 111;
            this.buttonTest11.Text = "TEST";
            this.buttonTest11.UseVisualStyleBackColor = false;
            this.buttonTest11.Click += new System.EventHandler(this.buttonTestClick);
            // 
            // labelInput3
            // 
            this.labelInput3.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelInput3.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(64)))));
            this.labelInput3.Location = new System.Drawing.Point(0, 48);
            this.labelInput3.Name = "labelInput3";
            this.labelInput3.Size = new System.Drawing.Size(24, 25);
            this.labelInput3.TabIndex = 0;
            this.labelInput3.Text = "3";
            this.labelInput3.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // textBoxInput4
            // 
            this.textBoxInput4.Location = new System.Drawing.Point(180, 74);
            this.textBoxInput4.Name = "textBoxInput4";
            this.textBoxInput4.Size = new System.Drawing.Size(336, 20);
            this.textBoxInput4.TabIndex = 4;
            this.textBoxInput4.Tag = "input4";
            // 
            // buttonTest4
            // 
            this.buttonTest4.BackColor = System.Drawing.Color.WhiteSmoke;
            this.buttonTest4.Location = new System.Drawing.Point(520, 74);
            this.buttonTest4.Name = "buttonTest4";
            this.buttonTest4.Size = new System.Drawing.Size(52, 22);
            this.buttonTest4.TabIndex = 104;
            this.buttonTest4.Text = "TEST";
            this.buttonTest4.UseVisualStyleBackColor = false;
            this.buttonTest4.Click += new System.EventHandler(this.buttonTestClick);
            // 
            // labelInput4
            // 
            this.labelInput4.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelInput4.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(64)))));
            this.labelInput4.Location = new System.Drawing.Point(0, 72);
            this.labelInput4.Name = "labelInput4";
            this.labelInput4.Size = new System.Drawing.Size(24, 25);
            this.labelInput4.TabIndex = 0;
            this.labelInput4.Text = "4";
            this.labelInput4.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // textBoxInput5
            // 
            this.textBoxInput5.Location = new System.Drawing.Point(180, 98);
            this.textBoxInput5.Name = "textBoxInput5";
            this.textBoxInput5.Size = new System.Drawing.Size(336, 20);
            this.textBoxInput5.TabIndex = 5;
            this.textBoxInput5.Tag = "input5";
            // 
            // buttonTest5
            // 
            this.buttonTest5.BackColor = System.Drawing.Color.WhiteSmoke;
            this.buttonTest5.Location = new System.Drawing.Point(520, 98);
            this.buttonTest5.Name = "buttonTest5";
            this.buttonTest5.Size = new System.Drawing.Size(52, 22);
            this.buttonTest5.TabIndex = 105;
            this.buttonTest5.Text = "TEST";
            this.buttonTest5.UseVisualStyleBackColor = false;
            this.buttonTest5.Click += new System.EventHandler(this.buttonTestClick);
            // 
            // labelInput5
            // 
            this.labelInput5.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelInput5.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(64)))));
            this.labelInput5.Location = new System.Drawing.Point(0, 96);
            this.labelInput5.Name = "labelInput5";
            this.labelInput5.Size = new System.Drawing.Size(24, 25);
            this.labelInput5.TabIndex = 0;
            this.labelInput5.Text = "5";
            this.labelInput5.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // textBoxInput6
            // 
            this.textBoxInput6.Location = new System.Drawing.Point(180, 122);
            this.textBoxInput6.Name = "textBoxInput6";
            this.textBoxInput6.Size = new System.Drawing.Size(336, 20);
            this.textBoxInput6.TabIndex = 6;
            this.textBoxInput6.Tag = "input6";
            // 
            // buttonTest6
            // 
            this.buttonTest6.BackColor = System.Drawing.Color.WhiteSmoke;
            this.buttonTest6.Location = new System.Drawing.Point(520, 122);
            this.buttonTest6.Name = "buttonTest6";
            this.buttonTest6.Size = new System.Drawing.Size(52, 22);
            this.buttonTest6.TabIndex = 106;
            this.buttonTest6.Text = "TEST";
            this.buttonTest6.UseVisualStyleBackColor = false;
            this.buttonTest6.Click += new System.EventHandler(this.buttonTestClick);
            // 
            // labelInput6
            // 
            this.labelInput6.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelInput6.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(64)))));
            this.labelInput6.Location = new System.Drawing.Point(0, 120);
            this.labelInput6.Name = "labelInput6";
            this.labelInput6.Size = new System.Drawing.Size(24, 25);
            this.labelInput6.TabIndex = 0;
            this.labelInput6.Text = "6";
            this.labelInput6.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // textBoxInput7
            // 
            this.textBoxInput7.Location = new System.Drawing.Point(180, 146);
            this.textBoxInput7.Name = "textBoxInput7";
            this.textBoxInput7.Size = new System.Drawing.Size(336, 20);
            this.textBoxInput7.TabIndex = 7;
            this.textBoxInput7.Tag = "input7";
            // 
            // buttonTest7
            // 
            this.buttonTest7.BackColor = System.Drawing.Color.WhiteSmoke;
            this.buttonTest7.Location = new System.Drawing.Point(520, 146);
            this.buttonTest7.Name = "buttonTest7";
            this.buttonTest7.Size = new System.Drawing.Size(52, 22);
            this.buttonTest7.TabIndex = 107;
            this.buttonTest7.Text = "TEST";
            this.buttonTest7.UseVisualStyleBackColor = false;
            this.buttonTest7.Click += new System.EventHandler(this.buttonTestClick);
            // 
            // labelInput7
            // 
            this.labelInput7.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelInput7.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(64)))));
            this.labelInput7.Location = new System.Drawing.Point(0, 144);
            this.labelInput7.Name = "labelInput7";
            this.labelInput7.Size = new System.Drawing.Size(24, 25);
            this.labelInput7.TabIndex = 0;
            this.labelInput7.Text = "7";
            this.labelInput7.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // textBoxInput8
            // 
            this.textBoxInput8.Location = new System.Drawing.Point(180, 170);
            this.textBoxInput8.Name = "textBoxInput8";
            this.textBoxInput8.Size = new System.Drawing.Size(336, 20);
            this.textBoxInput8.TabIndex = 8;
            this.textBoxInput8.Tag = "input8";
            // 
            // buttonTest8
            // 
            this.buttonTest8.BackColor = System.Drawing.Color.WhiteSmoke;
            this.buttonTest8.Location = new System.Drawing.Point(520, 170);
            this.buttonTest8.Name = "buttonTest8";
            this.buttonTest8.Size = new System.Drawing.Size(52, 22);
            this.buttonTest8.TabIndex = 108;
            this.buttonTest8.Text = "TEST";
            this.buttonTest8.UseVisualStyleBackColor = false;
            this.buttonTest8.Click += new System.EventHandler(this.buttonTestClick);
            // 
            // labelInput8
            // 
            this.labelInput8.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelInput8.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(64)))));
            this.labelInput8.Location = new System.Drawing.Point(0, 168);
            this.labelInput8.Name = "labelInput8";
            this.labelInput8.Size = new System.Drawing.Size(24, 25);
            this.labelInput8.TabIndex = 0;
            this.labelInput8.Text = "8";
            this.labelInput8.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // labelInput1
            // 
            this.labelInput1.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelInput1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(64)))));
            this.labelInput1.Location = new System.Drawing.Point(0, 0);
            this.labelInput1.Name = "labelInput1";
            this.labelInput1.Size = new System.Drawing.Size(24, 25);
            this.labelInput1.TabIndex = 0;
            this.labelInput1.Text = "1";
            this.labelInput1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // buttonTest1
            // 
            this.buttonTest1.BackColor = System.Drawing.Color.WhiteSmoke;
            this.buttonTest1.Location = new System.Drawing.Point(520, 2);
            this.buttonTest1.Name = "buttonTest1";
            this.buttonTest1.Size = new System.Drawing.Size(52, 22);
            this.buttonTest1.TabIndex = 101;
            this.buttonTest1.Text = "TEST";
            this.buttonTest1.UseVisualStyleBackColor = false;
            this.buttonTest1.Click += new System.EventHandler(this.buttonTestClick);
            // 
            // textBoxInput1
            // 
            this.textBoxInput1.Location = new System.Drawing.Point(180, 2);
            this.textBoxInput1.Name = "textBoxInput1";
            this.textBoxInput1.Size = new System.Drawing.Size(336, 20);
            this.textBoxInput1.TabIndex = 1;
            this.textBoxInput1.Tag = "input1";
            // 
            // textBoxInput2
            // 
            this.textBoxInput2.Location = new System.Drawing.Point(180, 26);
            this.textBoxInput2.Name = "textBoxInput2";
            this.textBoxInput2.Size = new System.Drawing.Size(336, 20);
            this.textBoxInput2.TabIndex = 2;
            this.textBoxInput2.Tag = "input2";
            // 
            // buttonTest2
            // 
            this.buttonTest2.BackColor = System.Drawing.Color.WhiteSmoke;
            this.buttonTest2.Location = new System.Drawing.Point(520, 26);
            this.buttonTest2.Name = "buttonTest2";
            this.buttonTest2.Size = new System.Drawing.Size(52, 22);
            this.buttonTest2.TabIndex = 102;
            this.buttonTest2.Text = "TEST";
            this.buttonTest2.UseVisualStyleBackColor = false;
            this.buttonTest2.Click += new System.EventHandler(this.buttonTestClick);
            // 
            // labelInput2
            // 
            this.labelInput2.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelInput2.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(64)))));
            this.labelInput2.Location = new System.Drawing.Point(0, 24);
            this.labelInput2.Name = "labelInput2";
            this.labelInput2.Size = new System.Drawing.Size(24, 25);
            this.labelInput2.TabIndex = 0;
            this.labelInput2.Text = "2";
            this.labelInput2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // textBoxInput3
            // 
            this.textBoxInput3.Location = new System.Drawing.Point(180, 50);
            this.textBoxInput3.Name = "textBoxInput3";
            this.textBoxInput3.Size = new System.Drawing.Size(336, 20);
            this.textBoxInput3.TabIndex = 3;
            this.textBoxInput3.Tag = "input3";
            // 
            // buttonTest3
            // 
            this.buttonTest3.BackColor = System.Drawing.Color.WhiteSmoke;
            this.buttonTest3.Location = new System.Drawing.Point(520, 50);
            this.buttonTest3.Name = "buttonTest3";
            this.buttonTest3.Size = new System.Drawing.Size(52, 22);
            this.buttonTest3.TabIndex = 103;
            this.buttonTest3.Text = "TEST";
            this.buttonTest3.UseVisualStyleBackColor = false;
            this.buttonTest3.Click += new System.EventHandler(this.buttonTestClick);
            // 
            // panelTree
            // 
            this.panelTree.Location = new System.Drawing.Point(8, 296);
            this.panelTree.Name = "panelTree";
            this.panelTree.Size = new System.Drawing.Size(586, 130);
            this.panelTree.TabIndex = 313;
            // 
            // panelRadio
            // 
            this.panelRadio.Controls.Add(this.radioButtonHex);
            this.panelRadio.Controls.Add(this.radioButtonAscii);
            this.panelRadio.Location = new System.Drawing.Point(460, 62);
            this.panelRadio.Name = "panelRadio";
            this.panelRadio.Size = new System.Drawing.Size(128, 28);
            this.panelRadio.TabIndex = 1;
            // 
            // radioButtonHex
            // 
            this.radioButtonHex.Location = new System.Drawing.Point(68, 8);
            this.radioButtonHex.Name = "radioButtonHex";
            this.radioButtonHex.Size = new System.Drawing.Size(56, 16);
            this.radioButtonHex.TabIndex = 1;
            this.radioButtonHex.Text = "HEX";
            // 
            // radioButtonAscii
            // 
            this.radioButtonAscii.Checked = true;
            this.radioButtonAscii.Location = new System.Drawing.Point(4, 8);
            this.radioButtonAscii.Name = "radioButtonAscii";
            this.radioButtonAscii.Size = new System.Drawing.Size(72, 16);
            this.radioButtonAscii.TabIndex = 0;
            this.radioButtonAscii.TabStop = true;
            this.radioButtonAscii.Text = "ASCII";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(408, 72);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(46, 14);
            this.label1.TabIndex = 314;
            this.label1.Text = "Format: ";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.LoadSerialPreset);
            this.groupBox1.Controls.Add(this.SaveSerialPreset);
            this.groupBox1.Controls.Add(this.DeleteSerialPreset);
            this.groupBox1.Controls.Add(this.StoreSerialPreset);
            this.groupBox1.Controls.Add(this.comboBoxSnapshots);
            this.groupBox1.Location = new System.Drawing.Point(12, 5);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(576, 49);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Serial Presets";
            // 
            // LoadSerialPreset
            // 
            this.LoadSerialPreset.Location = new System.Drawing.Point(516, 18);
            this.LoadSerialPreset.Name = "LoadSerialPreset";
            this.LoadSerialPreset.Size = new System.Drawing.Size(50, 23);
            this.LoadSerialPreset.TabIndex = 5;
            this.LoadSerialPreset.Text = "Load";
            this.LoadSerialPreset.UseVisualStyleBackColor = true;
            this.LoadSerialPreset.Click += new System.EventHandler(this.LoadSettingsClick);
            // 
            // SaveSerialPreset
            // 
            this.SaveSerialPreset.Location = new System.Drawing.Point(460, 18);
            this.SaveSerialPreset.Name = "SaveSerialPreset";
            this.SaveSerialPreset.Size = new System.Drawing.Size(50, 23);
            this.SaveSerialPreset.TabIndex = 4;
            this.SaveSerialPreset.Text = "Save";
            this.SaveSerialPreset.UseVisualStyleBackColor = true;
            this.SaveSerialPreset.Click += new System.EventHandler(this.SaveSettingsClick);
            // 
            // DeleteSerialPreset
            // 
            this.DeleteSerialPreset.Location = new System.Drawing.Point(303, 18);
            this.DeleteSerialPreset.Name = "DeleteSerialPreset";
            this.DeleteSerialPreset.Size = new System.Drawing.Size(50, 23);
            this.DeleteSerialPreset.TabIndex = 3;
            this.DeleteSerialPreset.Text = "Delete";
            this.DeleteSerialPreset.UseVisualStyleBackColor = true;
            this.DeleteSerialPreset.Click += new System.EventHandler(this.SnapshotDeleteClick);
            // 
            // StoreSerialPreset
            // 
            this.StoreSerialPreset.Location = new System.Drawing.Point(247, 18);
            this.StoreSerialPreset.Name = "StoreSerialPreset";
            this.StoreSerialPreset.Size = new System.Drawing.Size(50, 23);
            this.StoreSerialPreset.TabIndex = 2;
            this.StoreSerialPreset.Text = "Store";
            this.StoreSerialPreset.UseVisualStyleBackColor = true;
            this.StoreSerialPreset.Click += new System.EventHandler(this.SnapshotStoreClick);
            // 
            // comboBoxSnapshots
            // 
            this.comboBoxSnapshots.FormattingEnabled = true;
            this.comboBoxSnapshots.Location = new System.Drawing.Point(14, 20);
            this.comboBoxSnapshots.Name = "comboBoxSnapshots";
            this.comboBoxSnapshots.Size = new System.Drawing.Size(206, 22);
            this.comboBoxSnapshots.TabIndex = 1;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(24, 78);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(33, 14);
            this.label3.TabIndex = 320;
            this.label3.Text = "Label";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(182, 78);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(35, 14);
            this.label4.TabIndex = 321;
            this.label4.Text = "String";
            // 
            // RedlineSerialInForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(600, 476);
            this.Name = "RedlineSerialInForm";
            this.Text = "RedlineSerialInForm";
            this.panelHeader.ResumeLayout(false);
            this.panelBody.ResumeLayout(false);
            this.panelBody.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.panelRadio.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

		#endregion -(Methods)
		#region -(Fields)
		/// <summary>
		/// Static, so the default-name counter is shared by every open instance of this form. Each
		/// constructor reseeds it from its own node's GetSnapshotNextIndex, and each default-named
		/// store increments it.
		/// </summary>
		private static int _snapshotNameMaxIndexForDefault;
		/// <summary>
		/// Updated on every key down and key up in an input box and read by TextBoxKeyPress, so
		/// keystrokes with Ctrl held skip the HEX filter.
		/// </summary>
		private bool _pressControlKey;
		/// <summary>
		/// Same as _pressControlKey, but for the Alt key.
		/// </summary>
		private bool _pressAltKey;
		/// <summary>
		/// Tree of input properties, filled once in InitializeTreeView and docked to fill
		/// panelTree.
		/// </summary>
		private CreatorTreeView _treeView;
		/// <summary>
		/// Scrolling container for all numbered rows, including those added past row 32; AutoScroll
		/// lets rows below its 194-pixel height be reached.
		/// </summary>
		private System.Windows.Forms.Panel panel1;
        /// <summary>
        /// Designer row controls for rows 1 to 32. labelInputN shows the row number, textBoxInputN
        /// holds the string with Tag inputN, and buttonTestN runs DoTest(N).
        /// </summary>
        private System.Windows.Forms.Label labelInput27;
        private System.Windows.Forms.TextBox textBoxInput28;
        private System.Windows.Forms.Button buttonTest28;
        private System.Windows.Forms.Label labelInput28;
        private System.Windows.Forms.TextBox textBoxInput29;
        private System.Windows.Forms.Button buttonTest29;
        private System.Windows.Forms.Label labelInput29;
        private System.Windows.Forms.TextBox textBoxInput30;
        private System.Windows.Forms.Button buttonTest30;
        private System.Windows.Forms.Label labelInput30;
        private System.Windows.Forms.TextBox textBoxInput31;
        private System.Windows.Forms.Button buttonTest31;
        private System.Windows.Forms.Label labelInput31;
        private System.Windows.Forms.TextBox textBoxInput32;
        private System.Windows.Forms.Button buttonTest32;
        private System.Windows.Forms.Label labelInput32;
        private System.Windows.Forms.Label labelInput25;
        private System.Windows.Forms.Button buttonTest25;
        private System.Windows.Forms.TextBox textBoxInput25;
        private System.Windows.Forms.TextBox textBoxInput26;
        private System.Windows.Forms.Button buttonTest26;
        private System.Windows.Forms.Label labelInput26;
        private System.Windows.Forms.TextBox textBoxInput27;
        private System.Windows.Forms.Button buttonTest27;
        private System.Windows.Forms.Label labelInput19;
        private System.Windows.Forms.TextBox textBoxInput20;
        private System.Windows.Forms.Button buttonTest20;
        private System.Windows.Forms.Label labelInput20;
        private System.Windows.Forms.TextBox textBoxInput21;
        private System.Windows.Forms.Button buttonTest21;
        private System.Windows.Forms.Label labelInput21;
        private System.Windows.Forms.TextBox textBoxInput22;
        private System.Windows.Forms.Button buttonTest22;
        private System.Windows.Forms.Label labelInput22;
        private System.Windows.Forms.TextBox textBoxInput23;
        private System.Windows.Forms.Button buttonTest23;
        private System.Windows.Forms.Label labelInput23;
        private System.Windows.Forms.TextBox textBoxInput24;
        private System.Windows.Forms.Button buttonTest24;
        private System.Windows.Forms.Label labelInput24;
        private System.Windows.Forms.Label labelInput17;
        private System.Windows.Forms.Button buttonTest17;
        private System.Windows.Forms.TextBox textBoxInput17;
        private System.Windows.Forms.TextBox textBoxInput18;
        private System.Windows.Forms.Button buttonTest18;
        private System.Windows.Forms.Label labelInput18;
        private System.Windows.Forms.TextBox textBoxInput19;
        private System.Windows.Forms.Button buttonTest19;
        private System.Windows.Forms.Label labelInput11;
        private System.Windows.Forms.TextBox textBoxInput12;
        private System.Windows.Forms.Button buttonTest12;
        private System.Windows.Forms.Label labelInput12;
        private System.Windows.Forms.TextBox textBoxInput13;
        private System.Windows.Forms.Button buttonTest13;
        private System.Windows.Forms.Label labelInput13;
        private System.Windows.Forms.TextBox textBoxInput14;
        private System.Windows.Forms.Button buttonTest14;
        private System.Windows.Forms.Label labelInput14;
        private System.Windows.Forms.TextBox textBoxInput15;
        private System.Windows.Forms.Button buttonTest15;
        private System.Windows.Forms.Label labelInput15;
        private System.Windows.Forms.TextBox textBoxInput16;
        private System.Windows.Forms.Button buttonTest16;
        private System.Windows.Forms.Label labelInput16;
        private System.Windows.Forms.Label labelInput9;
        private System.Windows.Forms.Button buttonTest9;
        private System.Windows.Forms.TextBox textBoxInput9;
        private System.Windows.Forms.TextBox textBoxInput10;
        private System.Windows.Forms.Button buttonTest10;
        private System.Windows.Forms.Label labelInput10;
        private System.Windows.Forms.TextBox textBoxInput11;
        private System.Windows.Forms.Button buttonTest11;
        private System.Windows.Forms.Label labelInput3;
        private System.Windows.Forms.TextBox textBoxInput4;
        private System.Windows.Forms.Button buttonTest4;
        private System.Windows.Forms.Label labelInput4;
        private System.Windows.Forms.TextBox textBoxInput5;
        private System.Windows.Forms.Button buttonTest5;
        private System.Windows.Forms.Label labelInput5;
        private System.Windows.Forms.TextBox textBoxInput6;
        private System.Windows.Forms.Button buttonTest6;
        private System.Windows.Forms.Label labelInput6;
        private System.Windows.Forms.TextBox textBoxInput7;
        private System.Windows.Forms.Button buttonTest7;
        private System.Windows.Forms.Label labelInput7;
        private System.Windows.Forms.TextBox textBoxInput8;
        private System.Windows.Forms.Button buttonTest8;
        private System.Windows.Forms.Label labelInput8;
        private System.Windows.Forms.Label labelInput1;
        private System.Windows.Forms.Button buttonTest1;
        private System.Windows.Forms.TextBox textBoxInput1;
        private System.Windows.Forms.TextBox textBoxInput2;
        private System.Windows.Forms.Button buttonTest2;
        private System.Windows.Forms.Label labelInput2;
        private System.Windows.Forms.TextBox textBoxInput3;
        private System.Windows.Forms.Button buttonTest3;
        private System.Windows.Forms.Panel panelTree;
        private System.Windows.Forms.Panel panelRadio;
        /// <summary>
        /// Format switch. HEX shows input values as hex and filters typing to hex digits, and ASCII
        /// is checked by default.
        /// </summary>
        private System.Windows.Forms.RadioButton radioButtonHex;
        private System.Windows.Forms.RadioButton radioButtonAscii;
        /// <summary>
        /// Label boxes for rows 1 to 32, tagged labelN; despite the label prefix these are editable
        /// TextBoxes.
        /// </summary>
        private System.Windows.Forms.TextBox labelLabel8;
        private System.Windows.Forms.TextBox labelLabel7;
        private System.Windows.Forms.TextBox labelLabel6;
        private System.Windows.Forms.TextBox labelLabel5;
        private System.Windows.Forms.TextBox labelLabel4;
        private System.Windows.Forms.TextBox labelLabel3;
        private System.Windows.Forms.TextBox labelLabel2;
        private System.Windows.Forms.TextBox labelLabel9;
        private System.Windows.Forms.TextBox labelLabel10;
        private System.Windows.Forms.TextBox labelLabel1;
        private System.Windows.Forms.TextBox labelLabel26;
        private System.Windows.Forms.TextBox labelLabel11;
        private System.Windows.Forms.TextBox labelLabel12;
        private System.Windows.Forms.TextBox labelLabel13;
        private System.Windows.Forms.TextBox labelLabel14;
        private System.Windows.Forms.TextBox labelLabel15;
        private System.Windows.Forms.TextBox labelLabel16;
        private System.Windows.Forms.TextBox labelLabel17;
        private System.Windows.Forms.TextBox labelLabel18;
        private System.Windows.Forms.TextBox labelLabel27;
        private System.Windows.Forms.TextBox labelLabel28;
        private System.Windows.Forms.TextBox labelLabel29;
        private System.Windows.Forms.TextBox labelLabel30;
        private System.Windows.Forms.TextBox labelLabel31;
        private System.Windows.Forms.TextBox labelLabel32;
        private System.Windows.Forms.TextBox labelLabel19;
        private System.Windows.Forms.TextBox labelLabel20;
        private System.Windows.Forms.TextBox labelLabel21;
        private System.Windows.Forms.TextBox labelLabel22;
        private System.Windows.Forms.TextBox labelLabel23;
        private System.Windows.Forms.TextBox labelLabel24;
        private System.Windows.Forms.TextBox labelLabel25;
        private System.Windows.Forms.GroupBox groupBox1;
        /// <summary>
        /// Lists the node's snapshot names; its typed text supplies the name used by Store.
        /// </summary>
        private System.Windows.Forms.ComboBox comboBoxSnapshots;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button LoadSerialPreset;
        private System.Windows.Forms.Button SaveSerialPreset;
        private System.Windows.Forms.Button DeleteSerialPreset;
        private System.Windows.Forms.Button StoreSerialPreset;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label3;
        #endregion -(Fields)
    }
}
