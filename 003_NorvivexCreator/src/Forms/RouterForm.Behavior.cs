/*
 * Lays out a router's form for its type and keeps its radio buttons in step with the node's
 * source-select properties. Each output has a group box of radio buttons named
 * radio{input}_{output}. InitTypeControls hides unused inputs, outputs and panels and shrinks the
 * form, then InitRadioButtons checks the button that each selection property points to. Later
 * property changes reach CheckRadioButton through OnPropertyChanged. A user's click goes through
 * OnRadioCheckedChanged, which parses the button name and stores the input index under the
 * property for that output.
 */
using System;
using System.Collections;
using System.Text.RegularExpressions;

using System.Windows.Forms;

using Norvivex.Creator.Nodes;
using Norvivex.Creator.Properties;

namespace Norvivex.Creator.Forms {
	public partial class RouterForm : AbstractForm {
		/// <summary>
		/// Designer controls must exist before layout and selection touch them, and layout runs
		/// before the initial selections are checked.
		/// </summary>
		public RouterForm(Router ownerNode) : base(ownerNode) {
			InitializeComponent();
            InitializeGUIComponents();
            InitTypeControls();
            InitRadioButtons();
		}

        private void InitRadioButtons() {
            // A property counts as a selection when its name is Router.PROP_SSELECT followed only
            // by digits; the digits give the output index.
            foreach (NodeProperty prop in Node.Properties) {
                if (prop.Name != null && Regex.IsMatch(prop.Name, "^" + Router.PROP_SSELECT + "[0-9]+$")) {
                    CheckRadioButton(prop);
                }
            }
        }

        protected override void InitializeGUIComponents(Control control) {
            base.InitializeGUIComponents(control);
            if (control is RadioButton) {
                RadioButton radioButton = control as RadioButton;
                // Removing the handler before adding it keeps a single subscription even if this
                // is called more than once for the same button.
                radioButton.CheckedChanged -= new EventHandler(OnRadioCheckedChanged);
                radioButton.CheckedChanged += new EventHandler(OnRadioCheckedChanged);
            }
        }
        
        private void InitTypeControls() {
			// Each known TypeNumber keeps only the columns and rows in use; a value outside 0 to 5
			// leaves the designer layout unchanged.
			switch (Node.TypeNumber) {
				// Four outputs with four inputs each: columns 5 to 16 are hidden, and each of the
				// first four groups keeps its first four buttons in tab order.
				case 0:
					panelInLabel5_8.Visible = false;
			        panelInLabel9_12.Visible = false;
			        panelInLabel13_16.Visible = false;

					panelInText5_8.Visible = false;
			        panelInText9_12.Visible = false;
			        panelInText13_16.Visible = false;

			        panelOutLabel5_8.Visible = false;
			        panelOutLabel9_12.Visible = false;
			        panelOutLabel13_16.Visible = false;

					panelOutText5_8.Visible = false;
			        panelOutText9_12.Visible = false;
			        panelOutText13_16.Visible = false;

					//1*4
					HiddenRadioButtons(this.groupBox1, 4);
					HiddenRadioButtons(this.groupBox2, 4);
					HiddenRadioButtons(this.groupBox3, 4);
					HiddenRadioButtons(this.groupBox4, 4);
					groupBox5.Visible = false;
					groupBox6.Visible = false;
					groupBox7.Visible = false;
					groupBox8.Visible = false;

					groupBox9.Visible = false;
					groupBox10.Visible = false;
					groupBox11.Visible = false;
					groupBox12.Visible = false;

					groupBox13.Visible = false;
					groupBox14.Visible = false;
					groupBox15.Visible = false;
					groupBox16.Visible = false;

					// The first group line is stretched from the first to the fourth column; the
					// other lines are hidden.
					groupLine1.Width = groupBox4.Left - groupBox1.Left;
					groupLine2.Visible = false;
					groupLine3.Visible = false;
					groupLine4.Visible = false;

					// Each group shrinks by the gap between its radio0 button and its radio5
					// button, e.g. radio5_1 at 100 and radio0_1 at 180 remove 80 pixels. The gap
					// must be measured before radio0 is moved below, or it would be zero.
					groupBox1.Height -= (radio0_1.Top - radio5_1.Top);
					groupBox2.Height -= (radio0_2.Top - radio5_2.Top);
					groupBox3.Height -= (radio0_3.Top - radio5_3.Top);
					groupBox4.Height -= (radio0_4.Top - radio5_4.Top);

			        // The output text panel is placed 2 pixels under the shrunk group.
			        panelOutText1_4.Top = this.groupBox1.Bottom + 2;

					// The radio0 button takes the place freed by the hidden inputs.
					radio0_1.Top = radio5_1.Top;
					radio0_2.Top = radio5_2.Top;
					radio0_3.Top = radio5_3.Top;
					radio0_4.Top = radio5_4.Top;

			        // labelOFF is moved to the top of the first hidden input text panel, the row
			        // freed by the hidden inputs.
			        labelOFF.Top = this.panelInText5_8.Top;

			        labelOut.Width = panelOutLabel1_4.Right - panelOutLabel1_4.Left - 4;
			        // The form is sized to the last visible output text panel plus a 6 pixel
			        // margin, with the header height added to that panel's bottom.
			        this.Width = panelOutText1_4.Right + 6;
					this.Height = panelHeader.Height + panelOutText1_4.Bottom + 6;
					break;
				// Eight outputs with four inputs each: only the first eight groups stay, each
				// trimmed to four inputs and shrunk as in type 0.
				case 1:
					panelInLabel5_8.Visible = false;
				    panelInLabel9_12.Visible = false;
				    panelInLabel13_16.Visible = false;

				    panelInText5_8.Visible = false;
				    panelInText9_12.Visible = false;
				    panelInText13_16.Visible = false;

			        panelOutLabel9_12.Visible = false;
			        panelOutLabel13_16.Visible = false;

				    panelOutText9_12.Visible = false;
				    panelOutText13_16.Visible = false;

					//2*4
					HiddenRadioButtons(this.groupBox1, 4);
					HiddenRadioButtons(this.groupBox2, 4);
					HiddenRadioButtons(this.groupBox3, 4);
					HiddenRadioButtons(this.groupBox4, 4);
					HiddenRadioButtons(this.groupBox5, 4);
					HiddenRadioButtons(this.groupBox6, 4);
					HiddenRadioButtons(this.groupBox7, 4);
					HiddenRadioButtons(this.groupBox8, 4);

					groupBox9.Visible = false;
					groupBox10.Visible = false;
					groupBox11.Visible = false;
					groupBox12.Visible = false;

					groupBox13.Visible = false;
					groupBox14.Visible = false;
					groupBox15.Visible = false;
					groupBox16.Visible = false;

					// Here the single group line spans up to the eighth column.
					groupLine1.Width = groupBox8.Left - groupBox1.Left;
					groupLine2.Visible = false;
					groupLine3.Visible = false;
					groupLine4.Visible = false;

					groupBox1.Height -= (radio0_1.Top - radio5_1.Top);
					groupBox2.Height -= (radio0_2.Top - radio5_2.Top);
					groupBox3.Height -= (radio0_3.Top - radio5_3.Top);
					groupBox4.Height -= (radio0_4.Top - radio5_4.Top);

					groupBox5.Height -= (radio0_5.Top - radio5_5.Top);
					groupBox6.Height -= (radio0_6.Top - radio5_6.Top);
					groupBox7.Height -= (radio0_7.Top - radio5_7.Top);
					groupBox8.Height -= (radio0_8.Top - radio5_8.Top);

			        panelOutText1_4.Top = this.groupBox1.Bottom + 2;
			        panelOutText5_8.Top = this.groupBox5.Bottom + 2;

					radio0_1.Top = radio5_1.Top;
					radio0_2.Top = radio5_2.Top;
					radio0_3.Top = radio5_3.Top;
					radio0_4.Top = radio5_4.Top;

					radio0_5.Top = radio5_5.Top;
					radio0_6.Top = radio5_6.Top;
					radio0_7.Top = radio5_7.Top;
					radio0_8.Top = radio5_8.Top;

			        labelOFF.Top = this.panelInText5_8.Top;

					labelOut.Width = panelOutLabel5_8.Right - panelOutLabel1_4.Left - 4;
			        this.Width = panelOutText5_8.Right + 6;
			        this.Height = panelHeader.Height + panelOutText5_8.Bottom + 6;
					break;
				// Four outputs with eight inputs each: groups are trimmed to eight buttons and
				// shrunk by the gap up to radio9, with two group lines over the four columns.
				case 2:
					panelInLabel9_12.Visible = false;
					panelInLabel13_16.Visible = false;

					panelInText9_12.Visible = false;
					panelInText13_16.Visible = false;

			        panelOutLabel5_8.Visible = false;
			        panelOutLabel9_12.Visible = false;
			        panelOutLabel13_16.Visible = false;

					panelOutText5_8.Visible = false;
			        panelOutText9_12.Visible = false;
			        panelOutText13_16.Visible = false;

					//1*8
					HiddenRadioButtons(this.groupBox1, 8);
					HiddenRadioButtons(this.groupBox2, 8);
					HiddenRadioButtons(this.groupBox3, 8);
					HiddenRadioButtons(this.groupBox4, 8);

					groupBox5.Visible = false;
					groupBox6.Visible = false;
					groupBox7.Visible = false;
					groupBox8.Visible = false;

					groupBox9.Visible = false;
					groupBox10.Visible = false;
					groupBox11.Visible = false;
					groupBox12.Visible = false;

					groupBox13.Visible = false;
					groupBox14.Visible = false;
					groupBox15.Visible = false;
					groupBox16.Visible = false;

					groupLine1.Width = groupBox4.Left - groupBox1.Left;
					groupLine2.Width = groupBox4.Left - groupBox1.Left;
					groupLine3.Visible = false;
					groupLine4.Visible = false;

					groupBox1.Height -= (radio0_1.Top - radio9_1.Top);
					groupBox2.Height -= (radio0_2.Top - radio9_2.Top);
					groupBox3.Height -= (radio0_3.Top - radio9_3.Top);
					groupBox4.Height -= (radio0_4.Top - radio9_4.Top);

			        panelOutText1_4.Top = this.groupBox1.Bottom + 2;

					radio0_1.Top = radio9_1.Top;
					radio0_2.Top = radio9_2.Top;
					radio0_3.Top = radio9_3.Top;
					radio0_4.Top = radio9_4.Top;

			        labelOFF.Top = this.panelInText9_12.Top;

			        labelOut.Width = panelOutLabel1_4.Right - panelOutLabel1_4.Left - 4;
			        this.Width = panelOutText1_4.Right + 6;
					this.Height = panelHeader.Height + panelOutText1_4.Bottom + 6;
					break;

				// All sixteen outputs with eight inputs each: only inputs 9 to 16 are removed, so
				// every group is trimmed and shrunk and every output text panel is moved.
				case 3:
					panelInLabel9_12.Visible = false;
					panelInLabel13_16.Visible = false;
					panelInText9_12.Visible = false;
					panelInText13_16.Visible = false;

					groupLine1.Width = groupBox16.Left - groupBox1.Left;
					groupLine2.Width = groupBox16.Left - groupBox1.Left;
					groupLine3.Visible = false;
					groupLine4.Visible = false;

					HiddenRadioButtons(this.groupBox1, 8);
					HiddenRadioButtons(this.groupBox2, 8);
					HiddenRadioButtons(this.groupBox3, 8);
					HiddenRadioButtons(this.groupBox4, 8);

					HiddenRadioButtons(this.groupBox5, 8);
					HiddenRadioButtons(this.groupBox6, 8);
					HiddenRadioButtons(this.groupBox7, 8);
					HiddenRadioButtons(this.groupBox8, 8);

					HiddenRadioButtons(this.groupBox9, 8);
					HiddenRadioButtons(this.groupBox10, 8);
					HiddenRadioButtons(this.groupBox11, 8);
					HiddenRadioButtons(this.groupBox12, 8);

					HiddenRadioButtons(this.groupBox13, 8);
					HiddenRadioButtons(this.groupBox14, 8);
					HiddenRadioButtons(this.groupBox15, 8);
					HiddenRadioButtons(this.groupBox16, 8);

			        groupBox1.Height -= (radio0_1.Top - radio9_1.Top);
			        groupBox2.Height -= (radio0_2.Top - radio9_2.Top);
			        groupBox3.Height -= (radio0_3.Top - radio9_3.Top);
			        groupBox4.Height -= (radio0_4.Top - radio9_4.Top);

			        groupBox5.Height -= (radio0_5.Top - radio9_5.Top);
			        groupBox6.Height -= (radio0_6.Top - radio9_6.Top);
			        groupBox7.Height -= (radio0_7.Top - radio9_7.Top);
			        groupBox8.Height -= (radio0_8.Top - radio9_8.Top);

			        groupBox9.Height -= (radio0_9.Top - radio9_9.Top);
			        groupBox10.Height -= (radio0_10.Top - radio9_10.Top);
			        groupBox11.Height -= (radio0_11.Top - radio9_11.Top);
			        groupBox12.Height -= (radio0_12.Top - radio9_12.Top);

			        groupBox13.Height -= (radio0_13.Top - radio9_13.Top);
			        groupBox14.Height -= (radio0_14.Top - radio9_14.Top);
			        groupBox15.Height -= (radio0_15.Top - radio9_15.Top);
			        groupBox16.Height -= (radio0_16.Top - radio9_16.Top);

			        panelOutText1_4.Top = this.groupBox1.Bottom + 2;
			        panelOutText5_8.Top = this.groupBox5.Bottom + 2;
			        panelOutText9_12.Top = this.groupBox9.Bottom + 2;
			        panelOutText13_16.Top = this.groupBox13.Bottom + 2;

			        radio0_1.Top = radio9_1.Top;
			        radio0_2.Top = radio9_2.Top;
			        radio0_3.Top = radio9_3.Top;
			        radio0_4.Top = radio9_4.Top;

			        radio0_5.Top = radio9_5.Top;
			        radio0_6.Top = radio9_6.Top;
			        radio0_7.Top = radio9_7.Top;
			        radio0_8.Top = radio9_8.Top;

			        radio0_9.Top = radio9_9.Top;
			        radio0_10.Top = radio9_10.Top;
			        radio0_11.Top = radio9_11.Top;
			        radio0_12.Top = radio9_12.Top;

			        radio0_13.Top = radio9_13.Top;
			        radio0_14.Top = radio9_14.Top;
			        radio0_15.Top = radio9_15.Top;
			        radio0_16.Top = radio9_16.Top;

			        labelOFF.Top = this.panelInText9_12.Top;

			        labelOut.Width = panelOutLabel13_16.Right - panelOutLabel1_4.Left - 4;
			        this.Width = panelOutText13_16.Right + 6;
			        this.Height = panelHeader.Height + panelOutText13_16.Bottom + 6;
			        break;

				// Eight outputs keeping all designer inputs: only columns 9 to 16 are hidden and
				// the width reduced. Group heights, radio positions and the form height stay as
				// designed.
				case 4:
			        panelOutLabel9_12.Visible = false;
			        panelOutLabel13_16.Visible = false;
					panelOutText9_12.Visible = false;
					panelOutText13_16.Visible = false;

					groupBox9.Visible = false;
					groupBox10.Visible = false;
					groupBox11.Visible = false;
					groupBox12.Visible = false;

					groupBox13.Visible = false;
					groupBox14.Visible = false;
					groupBox15.Visible = false;
					groupBox16.Visible = false;

					groupLine1.Width = groupBox8.Left - groupBox1.Left;
					groupLine2.Width = groupBox8.Left - groupBox1.Left;
					groupLine3.Width = groupBox8.Left - groupBox1.Left;
					groupLine4.Width = groupBox8.Left - groupBox1.Left;

					labelOut.Width = panelOutLabel5_8.Right - panelOutLabel1_4.Left - 4;
					this.Width = panelOutText5_8.Right + 6;
					break;

			// Eight outputs with eight inputs each, combining the column cut of type 1 with the
			// row cut of type 2.
			case 5:
				//2*8
				panelInLabel9_12.Visible = false;
				panelInLabel13_16.Visible = false;

				panelInText9_12.Visible = false;
				panelInText13_16.Visible = false;

					panelOutLabel9_12.Visible = false;
					panelOutLabel13_16.Visible = false;

					panelOutText9_12.Visible = false;
					panelOutText13_16.Visible = false;

				HiddenRadioButtons(this.groupBox1, 8);
				HiddenRadioButtons(this.groupBox2, 8);
				HiddenRadioButtons(this.groupBox3, 8);
				HiddenRadioButtons(this.groupBox4, 8);

				HiddenRadioButtons(this.groupBox5, 8);
				HiddenRadioButtons(this.groupBox6, 8);
				HiddenRadioButtons(this.groupBox7, 8);
				HiddenRadioButtons(this.groupBox8, 8);

				groupBox9.Visible = false;
				groupBox10.Visible = false;
				groupBox11.Visible = false;
				groupBox12.Visible = false;

				groupBox13.Visible = false;
				groupBox14.Visible = false;
				groupBox15.Visible = false;
				groupBox16.Visible = false;

				groupLine1.Width = groupBox8.Left - groupBox1.Left;
				groupLine2.Width = groupBox8.Left - groupBox1.Left;
				groupLine3.Visible = false;
				groupLine4.Visible = false;

				groupBox1.Height -= (radio0_1.Top - radio9_1.Top);
				groupBox2.Height -= (radio0_2.Top - radio9_2.Top);
				groupBox3.Height -= (radio0_3.Top - radio9_3.Top);
				groupBox4.Height -= (radio0_4.Top - radio9_4.Top);
				groupBox5.Height -= (radio0_5.Top - radio9_5.Top);
				groupBox6.Height -= (radio0_6.Top - radio9_6.Top);
				groupBox7.Height -= (radio0_7.Top - radio9_7.Top);
				groupBox8.Height -= (radio0_8.Top - radio9_8.Top);

				panelOutText1_4.Top = this.groupBox1.Bottom + 2;
				panelOutText5_8.Top = this.groupBox5.Bottom + 2;

				radio0_1.Top = radio9_1.Top;
				radio0_2.Top = radio9_2.Top;
				radio0_3.Top = radio9_3.Top;
				radio0_4.Top = radio9_4.Top;

				radio0_5.Top = radio9_5.Top;
				radio0_6.Top = radio9_6.Top;
				radio0_7.Top = radio9_7.Top;
				radio0_8.Top = radio9_8.Top;

				labelOFF.Top = this.panelInText9_12.Top;

				labelOut.Width = panelOutLabel5_8.Right - panelOutLabel1_4.Left - 4;
				this.Width = panelOutText5_8.Right + 6;
				this.Height = panelHeader.Height + panelOutText5_8.Bottom + 6;
				break;
			}
		}
        protected override void OnPropertyChanged(object sender, CreatorPropertyEventArgs args) {
            // Selection properties update the matching radio button here and are not passed on to
            // the base handler; all other properties go to the base.
            if (args.Property != null && Regex.IsMatch(args.Property.Name, "^" + Router.PROP_SSELECT + "[0-9]+$")) {
                CheckRadioButton(args.Property);
            } else {
                base.OnPropertyChanged(sender, args);
            }
        }

        private void CheckRadioButton(CreatorProperty property) {
            if (property != null && Regex.IsMatch(property.Name, "^" + Router.PROP_SSELECT + "[0-9]+$")) {
                // The property value is the input index and the name suffix is the output index,
                // e.g. suffix 3 with value 2 selects radio2_3 in groupBox3.
                int inIndex = (int)property.GetValue();
                int outIndex = int.Parse(property.Name.Replace(Router.PROP_SSELECT, ""));
                RadioButton radioButton = FindRadioButton(inIndex, outIndex);
                // A missing button, from an unknown output or an input the group lacks, leaves the
                // current check as it is.
                if (radioButton == null) {
                    return;
                }
                // If the button was not already checked, this raises CheckedChanged, and
                // OnRadioCheckedChanged stores the same input index back on the node.
                radioButton.Checked = true;
            }
        }

        private void OnRadioCheckedChanged(object sender, EventArgs args) {
            RadioButton radioButton = sender as RadioButton;
            // Unchecking also raises CheckedChanged; only the newly checked button records a
            // selection.
            if (radioButton == null || !radioButton.Checked) {
                return;
            }

            int inIndex = GetInIndexOf(radioButton);
            int outIndex = GetOutIndexOf(radioButton);
            // Buttons whose names do not follow radio{input}_{output} give -1 and are ignored.
            if (inIndex < 0 || outIndex < 0) {
                return;
            }
            // The selection for output N is stored under Router.PROP_SSELECT + N, the same name
            // CheckRadioButton parses.
            Node[Router.PROP_SSELECT + outIndex] = inIndex;
        }

        private RadioButton FindRadioButton(int inIndex, int outIndex) {
            GroupBox groupBox = null;
            // Output indexes 1 to 16 map to groupBox1 to groupBox16; any other index finds no
            // button.
            switch (outIndex) {
                case 1: groupBox = this.groupBox1; break;
                case 2: groupBox = this.groupBox2; break;
                case 3: groupBox = this.groupBox3; break;
                case 4: groupBox = this.groupBox4; break;
                case 5: groupBox = this.groupBox5; break;
                case 6: groupBox = this.groupBox6; break;
                case 7: groupBox = this.groupBox7; break;
                case 8: groupBox = this.groupBox8; break;
                case 9: groupBox = this.groupBox9; break;
                case 10: groupBox = this.groupBox10; break;
                case 11: groupBox = this.groupBox11; break;
                case 12: groupBox = this.groupBox12; break;
                case 13: groupBox = this.groupBox13; break;
                case 14: groupBox = this.groupBox14; break;
                case 15: groupBox = this.groupBox15; break;
                case 16: groupBox = this.groupBox16; break;
            }
            if (groupBox == null) {
                return null;
            }

            // Buttons are found by name, e.g. input 0 and output 4 give radio0_4.
            string radioName = "radio" + inIndex + "_" + outIndex;
            foreach (RadioButton radioButton in groupBox.Controls) {
                if (radioButton.Name == radioName) {
                    return radioButton;
                }
            }
            return null;
        }

        private int GetInIndexOf(RadioButton radio) {
            int inIndex = -1;
            if (radio != null && Regex.IsMatch(radio.Name, "^radio[0-9]+_[0-9]+$")) {
                // For radio12_3, removing "radio" leaves 12_3, which splits into 12 and 3; the
                // first part is the input index.
                string radioIndexString = radio.Name.Replace("radio", "");
                string[] radioIndexStringArray = radioIndexString.Split('_');
                inIndex = int.Parse(radioIndexStringArray[0]);
            }
            return inIndex;
        }

        private int GetOutIndexOf(RadioButton radio) {
            int outIndex = -1;
            if (radio != null && Regex.IsMatch(radio.Name, "^radio[0-9]+_[0-9]+$")) {
                string radioIndexString = radio.Name.Replace("radio", "");
                string[] radioIndexStringArray = radioIndexString.Split('_');
                // The second part of the split name is the output index, e.g. 3 for radio12_3.
                outIndex = int.Parse(radioIndexStringArray[1]);
            }
            return outIndex;
        }

        private void HiddenRadioButtons(GroupBox groupBox, int inCount) {
            // The controls are copied into a list and sorted by tab index, so which buttons stay
            // depends on the designer tab order, not on their order in the collection.
            System.Collections.ArrayList ctrlInGrp1Arr = new ArrayList(groupBox.Controls);
            ctrlInGrp1Arr.Sort(new ControlTabIndexComparer());
            // Positions from inCount up to the next-to-last are hidden, so the first inCount
            // controls and the last one stay visible; with 17 controls and inCount 4, indexes 4 to
            // 15 are hidden.
            for (int i = inCount; i < ctrlInGrp1Arr.Count - 1; i++) {
                Control control = (Control)ctrlInGrp1Arr[i];
                control.Visible = false;
            }
        }

        /// <summary>
        /// The owner node as a Router; it is null when the owner is not a Router.
        /// </summary>
        public Router Node { 
			get {
				return OwnerNode as Router;
			}
		}
	}

    /// <summary>
    /// Orders controls by ascending TabIndex for HiddenRadioButtons, placing null or non-control
    /// entries after all controls.
    /// </summary>
    class ControlTabIndexComparer : IComparer {

        public ControlTabIndexComparer() { }

        public int Compare(object obj1, object obj2) {
            Control c1 = obj1 as Control;
            Control c2 = obj2 as Control;
            if (c1 == null && c2 == null) {
                return 0;
            } else if (c1 == null) {
                return 1;
            } else if (c2 == null) {
                return -1;
            } else {
                return c1.TabIndex.CompareTo(c2.TabIndex);
            }
        }
    }
}
