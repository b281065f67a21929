/*
 * Binds a dialog's grid of bank and control widgets (banks 1 to 4, controls 1 to 4) to the
 * properties of its owning Duplo object. InitializeGUIComponents walks the control tree
 * recursively and reads each control's string Tag. Label text boxes are recorded in _bankLabelMap
 * and _selectorLabelControls, numeric boxes take their ranges from volume limit properties, and
 * change, key and focus handlers are attached. InitializeBankLabels and InitializeSelectorLabels
 * then look text boxes up in those maps to fill label text and enable group boxes, so they find
 * boxes only after the tree walk has registered them; an unregistered slot comes back null and is
 * skipped. The remaining helpers map a bank and control pair onto the designer field for that
 * cell.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using System.Data;
using Northwoods.Go;
using Norvivex.Creator.Nodes;
using Norvivex.Creator.Properties;
using Norvivex.Creator.PanelObjects;
using Norvivex.Creator.PanelObjects.Groups;

namespace Norvivex.Creator.Views {
    public partial class DuploPropertyDialog : Form {

        /// <summary>
        /// Enabled ControlBank's Groupbox Controls
        /// </summary>
        /// <param name="bankIndex">index of Bank</param>
        /// <param name="controlIndex">ControlIndex</param>
        /// <param name="enabled">enabled Value</param>
        private void EnabledControlGroupBox(int bankIndex, int controlIndex, bool enabled) {
            // Only banks 1 to 4 and controls 1 to 4 reach a group box; any other index pair leaves
            // every control unchanged. InitializeBankLabels enables this box for cells that show a
            // single level label.
            if(bankIndex == 1) {
                if(controlIndex == 1) {
                    this.groupBankControl1_1.Enabled = enabled;
                }
                if(controlIndex == 2) {
                    this.groupBankControl1_2.Enabled = enabled;
                }
                if(controlIndex == 3) {
                    this.groupBankControl1_3.Enabled = enabled;
                }
                if(controlIndex == 4) {
                    this.groupBankControl1_4.Enabled = enabled;
                }
            }
            else if(bankIndex == 2) {
                if(controlIndex == 1) {
                    this.groupBankControl2_1.Enabled = enabled;
                }
                if(controlIndex == 2) {
                    this.groupBankControl2_2.Enabled = enabled;
                }
                if(controlIndex == 3) {
                    this.groupBankControl2_3.Enabled = enabled;
                }
                if(controlIndex == 4) {
                    this.groupBankControl2_4.Enabled = enabled;
                }
            }
            else if(bankIndex == 3) {
                if(controlIndex == 1) {
                    this.groupBankControl3_1.Enabled = enabled;
                }
                if(controlIndex == 2) {
                    this.groupBankControl3_2.Enabled = enabled;
                }
                if(controlIndex == 3) {
                    this.groupBankControl3_3.Enabled = enabled;
                }
                if(controlIndex == 4) {
                    this.groupBankControl3_4.Enabled = enabled;
                }
            }
            else if(bankIndex == 4) {
                if (controlIndex == 1) {
                    this.groupBankControl4_1.Enabled = enabled;
                }
                if (controlIndex == 2) {
                    this.groupBankControl4_2.Enabled = enabled;
                }
                if (controlIndex == 3) {
                    this.groupBankControl4_3.Enabled = enabled;
                }
                if (controlIndex == 4) {
                    this.groupBankControl4_4.Enabled = enabled;
                }
            }
        }

        /// <summary>
        /// Enabled Bank Selector GroupBox's Control
        /// </summary>
        /// <param name="bankIndex">index of Bank</param>
        /// <param name="controlIndex">selectorIndex</param>
        /// <param name="enabled">enabled Value</param>
        private void EnabledBankSelectorGroupBox(int bankIndex, int controlIndex, bool enabled) {
            // Uses the same 4 by 4 dispatch as EnabledControlGroupBox, but for the selector group
            // boxes. InitializeBankLabels enables one of these when a cell's label count comes
            // from a selector or from a list of panel objects.
            if(bankIndex == 1) {
                if(controlIndex == 1) {
                    this.groupBankSelector1_1.Enabled = enabled;
                }
                if(controlIndex == 2) {
                    this.groupBankSelector1_2.Enabled = enabled;
                }
                if(controlIndex == 3) {
                    this.groupBankSelector1_3.Enabled = enabled;
                }
                if(controlIndex == 4) {
                    this.groupBankSelector1_4.Enabled = enabled;
                }
            }
            else if(bankIndex == 2) {
                if(controlIndex == 1) {
                    this.groupBankSelector2_1.Enabled = enabled;
                }
                if(controlIndex == 2) {
                    this.groupBankSelector2_2.Enabled = enabled;
                }
                if(controlIndex == 3) {
                    this.groupBankSelector2_3.Enabled = enabled;
                }
                if(controlIndex == 4) {
                    this.groupBankSelector2_4.Enabled = enabled;
                }
            }
            else if(bankIndex == 3) {
                if(controlIndex == 1) {
                    this.groupBankSelector3_1.Enabled = enabled;
                }
                if(controlIndex == 2) {
                    this.groupBankSelector3_2.Enabled = enabled;
                }
                if(controlIndex == 3) {
                    this.groupBankSelector3_3.Enabled = enabled;
                }
                if(controlIndex == 4) {
                    this.groupBankSelector3_4.Enabled = enabled;
                }
            }
            else if(bankIndex == 4) {
                if(controlIndex == 1) {
                    this.groupBankSelector4_1.Enabled = enabled;
                }
                if(controlIndex == 2) {
                    this.groupBankSelector4_2.Enabled = enabled;
                }
                if(controlIndex == 3) {
                    this.groupBankSelector4_3.Enabled = enabled;
                }
                if(controlIndex == 4) {
                    this.groupBankSelector4_4.Enabled = enabled;
                }
            }
        }

        /// <summary>
        /// Enabled Selector GroupBox's Control
        /// </summary>
        /// <param name="enabled">enabled Value</param>
        private void EnabledSelectorGroupBox(bool enabled) {
            // InitializeSelectorLabels enables this box only when at least one selector label
            // exists.
            this.groupSelector.Enabled = enabled;
        }

        /// <summary>
        /// control's label
        /// </summary>
        /// <param name="bankIndex">index of bank</param>
        /// <param name="controlIndex">index of Control</param>
        /// <param name="labelvalue">the Value</param>
        private void SetLevelLabel(int bankIndex, int controlIndex, string labelvalue) {
            // Writes the single level label of one cell. InitializeBankLabels fills it with
            // selector label 1 of that cell when the cell is not bound to a selector. Indices
            // outside 1 to 4 write nothing.
            if(bankIndex == 1) {
                if(controlIndex == 1) {
                    this.textBoxLevelLabel1_1.Text = labelvalue;
                }
                if(controlIndex == 2) {
                    this.textBoxLevelLabel1_2.Text = labelvalue;
                }
                if(controlIndex == 3) {
                    this.textBoxLevelLabel1_3.Text = labelvalue;
                }
                if(controlIndex == 4) {
                    this.textBoxLevelLabel1_4.Text = labelvalue;
                }
            }
            else if(bankIndex == 2) {
                if(controlIndex == 1) {
                    this.textBoxLevelLabel2_1.Text = labelvalue;
                }
                if(controlIndex == 2) {
                    this.textBoxLevelLabel2_2.Text = labelvalue;
                }
                if(controlIndex == 3) {
                    this.textBoxLevelLabel2_3.Text = labelvalue;
                }
                if(controlIndex == 4) {
                    this.textBoxLevelLabel2_4.Text = labelvalue;
                }
            }
            else if(bankIndex == 3) {
                if(controlIndex == 1) {
                    this.textBoxLevelLabel3_1.Text = labelvalue;
                }
                if(controlIndex == 2) {
                    this.textBoxLevelLabel3_2.Text = labelvalue;
                }
                if(controlIndex == 3) {
                    this.textBoxLevelLabel3_3.Text = labelvalue;
                }
                if(controlIndex == 4) {
                    this.textBoxLevelLabel3_4.Text = labelvalue;
                }
            }
            else if(bankIndex == 4) {
                if(controlIndex == 1) {
                    this.textBoxLevelLabel4_1.Text = labelvalue;
                }
                if(controlIndex == 2) {
                    this.textBoxLevelLabel4_2.Text = labelvalue;
                }
                if(controlIndex == 3) {
                    this.textBoxLevelLabel4_3.Text = labelvalue;
                }
                if(controlIndex == 4) {
                    this.textBoxLevelLabel4_4.Text = labelvalue;
                }
            }
        }

		/// <summary>
		/// Shows the formatted volume step of one cell; the last loop of InitializeGUIComponents
		/// supplies text such as "2.0". Indices outside 1 to 4 write nothing.
		/// </summary>
		private void SetVolumeStepLabel(int bankIndex, int controlIndex, string labelvalue) {
			if(bankIndex == 1) {
				if(controlIndex == 1) {
					this.ScaledLevelStep1_1.Text = labelvalue;
				}
				if(controlIndex == 2) {
					this.ScaledLevelStep1_2.Text = labelvalue;
				}
				if(controlIndex == 3) {
					this.ScaledLevelStep1_3.Text = labelvalue;
				}
				if(controlIndex == 4) {
					this.ScaledLevelStep1_4.Text = labelvalue;
				}
			}
			else if(bankIndex == 2) {
				if(controlIndex == 1) {
					this.ScaledLevelStep2_1.Text = labelvalue;
				}
				if(controlIndex == 2) {
					this.ScaledLevelStep2_2.Text = labelvalue;
				}
				if(controlIndex == 3) {
					this.ScaledLevelStep2_3.Text = labelvalue;
				}
				if(controlIndex == 4) {
					this.ScaledLevelStep2_4.Text = labelvalue;
				}
			}
			else if(bankIndex == 3) {
				if(controlIndex == 1) {
					this.ScaledLevelStep3_1.Text = labelvalue;
				}
				if(controlIndex == 2) {
					this.ScaledLevelStep3_2.Text = labelvalue;
				}
				if(controlIndex == 3) {
					this.ScaledLevelStep3_3.Text = labelvalue;
				}
				if(controlIndex == 4) {
					this.ScaledLevelStep3_4.Text = labelvalue;
				}
			}
			else if(bankIndex == 4) {
				if(controlIndex == 1) {
					this.ScaledLevelStep4_1.Text = labelvalue;
				}
				if(controlIndex == 2) {
					this.ScaledLevelStep4_2.Text = labelvalue;
				}
				if(controlIndex == 3) {
					this.ScaledLevelStep4_3.Text = labelvalue;
				}
				if(controlIndex == 4) {
					this.ScaledLevelStep4_4.Text = labelvalue;
				}
			}
		}

		/// <summary>
		/// Shows or hides the step, minimum and maximum widgets of one cell together, so the three
		/// never differ in visibility. InitializeScaleLevelVisibility calls it with each cell's
		/// scaled-level flag.
		/// </summary>
		private void SetScaleLevelVisibility(int bankIndex, int controlIndex, bool val) {
			if(bankIndex == 1) {
				if(controlIndex == 1) {
					ScaledLevelStep1_1.Visible = val;
					ScaledLevelMin1_1.Visible = val;
					ScaledLevelMax1_1.Visible = val;
				}
                else if(controlIndex == 2) {
					ScaledLevelStep1_2.Visible = val;
					ScaledLevelMin1_2.Visible = val;
					ScaledLevelMax1_2.Visible = val;
				}
                else if(controlIndex == 3) {
					ScaledLevelStep1_3.Visible = val;
					ScaledLevelMin1_3.Visible = val;
					ScaledLevelMax1_3.Visible = val;
				}
                else if(controlIndex == 4) {
					ScaledLevelStep1_4.Visible = val;
					ScaledLevelMin1_4.Visible = val;
					ScaledLevelMax1_4.Visible = val;
				}
			}
			else if(bankIndex == 2) {
				if(controlIndex == 1) {
					ScaledLevelStep2_1.Visible = val;
					ScaledLevelMin2_1.Visible = val;
					ScaledLevelMax2_1.Visible = val;
				}
                else if(controlIndex == 2) {
					ScaledLevelStep2_2.Visible = val;
					ScaledLevelMin2_2.Visible = val;
					ScaledLevelMax2_2.Visible = val;
				}
                else if(controlIndex == 3) {
					ScaledLevelStep2_3.Visible = val;
					ScaledLevelMin2_3.Visible = val;
					ScaledLevelMax2_3.Visible = val;
				}
                else if(controlIndex == 4) {
					ScaledLevelStep2_4.Visible = val;
					ScaledLevelMin2_4.Visible = val;
					ScaledLevelMax2_4.Visible = val;
				}
			}
			else if(bankIndex == 3) {
                if(controlIndex == 1) {
					ScaledLevelStep3_1.Visible = val;
					ScaledLevelMin3_1.Visible = val;
					ScaledLevelMax3_1.Visible = val;
				}
                else if(controlIndex == 2) {
					ScaledLevelStep3_2.Visible = val;
					ScaledLevelMin3_2.Visible = val;
					ScaledLevelMax3_2.Visible = val;
				}
				else if(controlIndex == 3) {
					ScaledLevelStep3_3.Visible = val;
					ScaledLevelMin3_3.Visible = val;
					ScaledLevelMax3_3.Visible = val;
				}
                else if(controlIndex == 4) {
					ScaledLevelStep3_4.Visible = val;
					ScaledLevelMin3_4.Visible = val;
					ScaledLevelMax3_4.Visible = val;
				}
			}
			else if(bankIndex == 4) {
                if(controlIndex == 1) {
					ScaledLevelStep4_1.Visible = val;
					ScaledLevelMin4_1.Visible = val;
					ScaledLevelMax4_1.Visible = val;
				}
                else if(controlIndex == 2) {
					ScaledLevelStep4_2.Visible = val;
					ScaledLevelMin4_2.Visible = val;
					ScaledLevelMax4_2.Visible = val;
				}
                else if(controlIndex == 3) {
					ScaledLevelStep4_3.Visible = val;
					ScaledLevelMin4_3.Visible = val;
					ScaledLevelMax4_3.Visible = val;
				}
                else if(controlIndex == 4) {
					ScaledLevelStep4_4.Visible = val;
					ScaledLevelMin4_4.Visible = val;
					ScaledLevelMax4_4.Visible = val;
				}
			}
		}

        /// <summary>
        /// InitializeBankLabels
        /// </summary>
        private void InitializeBankLabels() {
            // Visits every bank the owner reports and every control slot in it; a slot with no
            // control property is skipped.
            for(int i = 1; i <= OwnerDuplo.GetBankCount(); ++i) {
                for(int j = 1; j <= Duplo.CONTROL_COUNT; ++j) {
                    DuploControlProperty dup = OwnerDuplo.GetBankControlProperty(i,j);
                    if(dup == null) { continue; }

                    // Stays zero for cells that get a single level label, so the label loop below
                    // writes nothing for them.
                    int bankLabelCount = 0;
                    RemoteProperty[] remoteProperties = dup.GetRemoteProperties();
                    RemotePanelObject[] remotePanelObjs = dup.GetRemotePanelObjects();

                    // Only the first remote property or panel object decides the cell's kind, and
                    // remote properties are checked before panel objects. For example, a first
                    // remote property owned by an SSelector with ChannelCount 3 gives three labels
                    // and enables the cell's selector group.
                    if(remoteProperties.Length > 0) {
                        if(remoteProperties[0].SrcProperty.OwnerNode is SSelector) {
                            bankLabelCount = ((SSelector)remoteProperties[0].SrcProperty.OwnerNode).ChannelCount;
                            this.EnabledBankSelectorGroupBox(i,j,true);
                        }else{
                            // A cell bound to anything other than a selector node shows selector
                            // label 1 in its level label box instead of a list of labels.
                            this.SetLevelLabel(i,j,OwnerDuplo.GetBankSelectorLabel(i,j,1));
                            this.EnabledControlGroupBox(i,j,true);
                        }
                    }
                    else if(remotePanelObjs.Length > 0) {
                        // A group is first classified by its grouping type; only selector groups
                        // take their count from the group's base object.
                        if(remotePanelObjs[0].SrcPanelObject is Group) {
                            Group g = remotePanelObjs[0].SrcPanelObject as Group;
                            // A selector group whose base object is not an SSelector enables
                            // nothing and leaves the count at zero.
                            if(g.GroupingType == Group.GroupType.Selector) {
                                SSelector selector = g.GetGroupBaseObject() as SSelector;
                                if(selector != null) {
                                    bankLabelCount = selector.ChannelCount;
                                    this.EnabledBankSelectorGroupBox(i,j,true);
                                }
                            }else{
                                this.SetLevelLabel(i, j, OwnerDuplo.GetBankSelectorLabel(i, j, 1));
                                this.EnabledControlGroupBox(i,j,true);
                            }
                        }else{
                            // Plain panel objects get one label each, so three bound objects give
                            // three labels.
                            bankLabelCount = dup.GetRemotePanelObjects().Length;
                            this.EnabledBankSelectorGroupBox(i,j,true);
                        }
                    }

                    // Text box k shows label k+1 because the owner's labels are 1-based and the
                    // registered list is 0-based. A slot with no registered box returns null and
                    // is skipped, so a channel count larger than the number of registered boxes
                    // leaves the extra labels unwritten.
                    for(int k = 0; k < bankLabelCount; ++k) {
                        TextBox txt = GetBankLabelControl(i,j,k);
                        if(txt != null) {
                            txt.Text = OwnerDuplo.GetBankSelectorLabel(i,j,k+1);
                            txt.Enabled = true;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// InitializeSelectorLabels
        /// </summary>
        private void InitializeSelectorLabels() {
            // Fills the dialog-wide selector labels the same way InitializeBankLabels fills a
            // cell, but from one selector property.
            CreatorProperty dup = OwnerDuplo.GetSelectorControlProperty();
            if(dup == null) { return; }

            int bankLabelCount = 0;
            RemoteProperty[] remoteProperties = dup.GetRemoteProperties();
            // When there are no remote properties, or the first one is not owned by an SSelector,
            // the count falls back to the number of remote panel objects.
            if(remoteProperties.Length > 0 && remoteProperties[0].SrcProperty.OwnerNode is SSelector) {
                bankLabelCount = ((SSelector)remoteProperties[0].SrcProperty.OwnerNode).ChannelCount;
            }else{
                bankLabelCount = dup.GetRemotePanelObjects().Length;
            }

            // With no labels, the selector group box keeps whatever enabled state it already had.
            if(bankLabelCount > 0) {
                this.EnabledSelectorGroupBox(true);
            }
            for(int k = 0; k < bankLabelCount; ++k) {
                TextBox txt = GetSelectorLabelControl(k);
                if(txt != null) {
                    txt.Text = OwnerDuplo.GetSelectorLabel(k+1);
                    txt.Enabled = true;
                }
            }
        }

        /// <summary>
        /// InitializeScaleLevelVisibility
        /// </summary>
        private void InitializeScaleLevelVisibility() 
        {
			// Each cell's flag is read from a property whose name is built from the bank and
			// control numbers; bank 2, control 3 reads "Bank2useScaledLevel3".
			for(int i = 1; i <= OwnerDuplo.GetBankCount(); ++i) {
				for(int j = 1; j <= Duplo.CONTROL_COUNT; ++j) {
					string propName = "Bank" + i.ToString() + "useScaledLevel" + j.ToString();
					CreatorProperty prop = OwnerDuplo.GetProperty(propName);
					if(prop != null) {
						// The value is unboxed straight to bool, so the property must hold a bool.
						// A missing property hides the cell's scaled widgets instead.
						bool rVal = (bool)prop.GetValue();
						this.SetScaleLevelVisibility(i, j, rVal);
					}else{
						this.SetScaleLevelVisibility(i, j, false);
					}
				}
			}
		}

		/// <summary>
		/// One flag enables and shows, or disables and hides, sixteen check boxes: 1, then the even
		/// numbers from 4 to 32.
		/// </summary>
		private void InitializeScaleLevelEnable(bool val)
		{
			checkBox1.Enabled = val;
			checkBox4.Enabled = val;
			checkBox6.Enabled = val;
			checkBox8.Enabled = val;
			checkBox10.Enabled = val;
			checkBox12.Enabled = val;
			checkBox14.Enabled = val;
			checkBox16.Enabled = val;
			checkBox18.Enabled = val;
			checkBox20.Enabled = val;
			checkBox22.Enabled = val;
			checkBox24.Enabled = val;
			checkBox26.Enabled = val;
			checkBox28.Enabled = val;
			checkBox30.Enabled = val;
			checkBox32.Enabled = val;
			checkBox1.Visible = val;
			checkBox4.Visible = val;
			checkBox6.Visible = val;
			checkBox8.Visible = val;
			checkBox10.Visible = val;
			checkBox12.Visible = val;
			checkBox14.Visible = val;
			checkBox16.Visible = val;
			checkBox18.Visible = val;
			checkBox20.Visible = val;
			checkBox22.Visible = val;
			checkBox24.Visible = val;
			checkBox26.Visible = val;
			checkBox28.Visible = val;
			checkBox30.Visible = val;
			checkBox32.Visible = val;
		}

		/// <summary>
		/// Switches only Enabled, not Visible, on sixteen check boxes: 2, then the odd numbers from
		/// 3 to 31.
		/// </summary>
		private void InitializeOffAtMinimumVolumeEnable(bool val)
		{
			checkBox2.Enabled = val;
			checkBox3.Enabled = val;
			checkBox5.Enabled = val;
			checkBox7.Enabled = val;
			checkBox9.Enabled = val;
			checkBox11.Enabled = val;
			checkBox13.Enabled = val;
			checkBox15.Enabled = val;
			checkBox17.Enabled = val;
			checkBox19.Enabled = val;
			checkBox21.Enabled = val;
			checkBox23.Enabled = val;
			checkBox25.Enabled = val;
			checkBox27.Enabled = val;
			checkBox29.Enabled = val;
			checkBox31.Enabled = val;
		}

		#region Map Accessors
        /*
         * BankLabelMap
         */
        public TextBox GetBankLabelControl(int bankIndex, int controlIndex, int index) {
            // The key joins the two indices as text, so bank 2, control 3 uses the key "23".
            // SetBankLabelControl builds its key the same way.
            string key = bankIndex.ToString() + controlIndex;
            ArrayList list = _bankLabelMap[key] as ArrayList;
            if(list == null) return null;

            // A cell with no list, or an index past the end of its list, yields null, and the
            // label loops treat null as no box.
            if(index < 0 || index >= list.Count) { return null; }

            return list[index] as TextBox;
        }
        public void SetBankLabelControl(int bankIndex, int controlIndex, int index, TextBox textBox) {
            // Accepts indices from 0 to CONTROL_MAX_ASSIGN - 1; any other index is ignored without
            // error.
            if(index < 0 || index >= Duplo.CONTROL_MAX_ASSIGN) { return; }

            string key = bankIndex.ToString() + controlIndex;
            ArrayList list = _bankLabelMap[key] as ArrayList;
            if(list == null) {
                list = new ArrayList();
            }

            // Pads the list with nulls up to the index so it can be assigned directly. With one
            // entry and index 3, three nulls are added, giving four entries, and entry 3 is then
            // set.
            if(index >= list.Count) {
                for(int i = 0, count = index - list.Count + 1; i < count; ++i) {
                    list.Add(null);
                }
            }
            list[index] = textBox;
            // The list is stored back because it may have been created just above.
            _bankLabelMap[key] = list;
        }
        /*
         * SelectorLabelMap
         */
        public TextBox GetSelectorLabelControl(int index) {
            // Uses the same bounds rule as GetBankLabelControl; padding slots that were never set
            // also return null.
            if(index < 0 || index >= _selectorLabelControls.Count) { return null; }

            return _selectorLabelControls[index] as TextBox;
        }
        /// <summary>
        /// Follows the same rules as SetBankLabelControl, but on one list shared by the whole
        /// dialog and without a key.
        /// </summary>
        public void SetSelectorLabelControl(int index, TextBox textBox) {
            if(index < 0 || index >= Duplo.CONTROL_MAX_ASSIGN) { return; }

            if(index >= _selectorLabelControls.Count) {
                for(int i = 0, count = index - _selectorLabelControls.Count + 1; i < count; ++i) {
                    _selectorLabelControls.Add(null);
                }
            }

            _selectorLabelControls[index] = textBox;
        }
		#endregion Map Accessors
        
        /// <summary>
        /// Call this with the root control; it recurses into every child, so one call covers the
        /// whole tree. A control whose Tag is not a string gets no property binding, but a numeric
        /// box still gets the focus handler and the control's children are still visited.
        /// </summary>
        private void InitializeGUIComponents(Control control) {
            if(control == null) return;

            if(control.Tag != null && control.Tag is string) {
                string tag = control.Tag as string;

                // A tag made of the selector-label prefix followed by three numbers names a cell
                // label. The prefix plus "1_2_3" registers the box as label 3 of bank 1, control
                // 2, stored at list index 2.
                if(control is TextBox && System.Text.RegularExpressions.Regex.IsMatch(tag, @"^"+Duplo.PROP_SELECTOR_LABEL+"[0-9]+_[0-9]+_[0-9]+$")) {
                    TextBox txt = control as TextBox;
                    // Replace removes every occurrence of the prefix, which leaves only digits and
                    // underscores for Split.
                    string strNum = tag.Replace(Duplo.PROP_SELECTOR_LABEL,"");
                    string[] sp = strNum.Split('_');
                    int bankIndex = int.Parse(sp[0]);
                    int ctrlIndex = int.Parse(sp[1]);
                    int ctrlLabelIndex = int.Parse(sp[2]);
                    this.SetBankLabelControl(bankIndex,ctrlIndex,ctrlLabelIndex-1,txt);

                    txt.LostFocus += new EventHandler(OnControlValueChanged);
                    txt.KeyDown += new KeyEventHandler(OnKeyDownTextBox);
                }
                else if(control is TextBox && System.Text.RegularExpressions.Regex.IsMatch(tag, @"^"+Duplo.PROP_SELECTOR_LABEL+"[0-9]+$")) {
                    // A tag made of the prefix followed by one number names a dialog-wide selector
                    // label; label 1 is stored at index 0.
                    TextBox txt = control as TextBox;
                    int ctrlLabelIndex = int.Parse(tag.Replace(Duplo.PROP_SELECTOR_LABEL,""));
                    this.SetSelectorLabelControl(ctrlLabelIndex-1, txt);

                    txt.LostFocus += new EventHandler(OnControlValueChanged);
                    txt.KeyDown += new KeyEventHandler(OnKeyDownTextBox);
                }
                else if(control is TextBox && System.Text.RegularExpressions.Regex.IsMatch(tag, @"^"+Duplo.PROP_LEVEL_LABEL+"[0-9]+_[0-9]+$")) {
                    // Level label boxes are not stored in any map. They only get the lost-focus
                    // and key-down handlers, and SetLevelLabel reaches them through their own
                    // fields.
                    TextBox txt = control as TextBox;

                    txt.LostFocus += new EventHandler(OnControlValueChanged);
                    txt.KeyDown += new KeyEventHandler(OnKeyDownTextBox);
                }
                else if(control is NumericUpDown) {
                    NumericUpDown num = control as NumericUpDown;

                    VolumeLimitProperty limitPro = null;
                    // Each numeric box tagged levelMax, levelStep or levelMin plus bank_control
                    // reads one of three ranges from the cell's volume limit property. Maximum,
                    // Increment and Minimum are set before Value because a NumericUpDown rejects a
                    // Value outside its current range with ArgumentOutOfRangeException. Each
                    // number is converted through its string form and a double before it becomes a
                    // decimal.
                    if(System.Text.RegularExpressions.Regex.IsMatch(tag, @"^levelMax[0-9]+_[0-9]+$")) {
                        string strNum = tag.Replace("levelMax","");
                        string[] sp = strNum.Split('_');
                        int bankIndex     = int.Parse(sp[0]);
                        int controlIndex = int.Parse(sp[1]);
                        CreatorProperty levelPro = OwnerDuplo.GetBankLevelProperty(bankIndex, controlIndex);
                        // Every such tagged cell needs a level property whose limit is a
                        // VolumeLimitProperty; otherwise the member accesses below throw
                        // NullReferenceException.
                        limitPro = levelPro.LimitProperty as VolumeLimitProperty;

                        // Max
                        num.Maximum = (decimal)double.Parse(limitPro.GetMaxValueMax().ToString());
                        // Step
                        num.Increment = (decimal)double.Parse(limitPro.GetMaxValueStep().ToString());
                        // Min
                        num.Minimum = (decimal)double.Parse(limitPro.GetMaxValueMin().ToString());
                        // Value
                        num.Value = (decimal)double.Parse(limitPro.Max.ToString());
                        // The handler is attached after Value is set, so loading the initial value
                        // does not raise OnLimitControlValueChanged.
                        num.ValueChanged += new EventHandler(OnLimitControlValueChanged);
                    }
                    else if(System.Text.RegularExpressions.Regex.IsMatch(tag, @"^levelStep[0-9]+_[0-9]+$")) {
                        string strNum = tag.Replace("levelStep","");
                        string[] sp = strNum.Split('_');
                        int bankIndex    = int.Parse(sp[0]);
                        int controlIndex = int.Parse(sp[1]);
                        CreatorProperty levelPro = OwnerDuplo.GetBankLevelProperty(bankIndex, controlIndex);
                        limitPro = levelPro.LimitProperty as VolumeLimitProperty;

                        // Max
                        num.Maximum = (decimal)double.Parse(limitPro.GetStepValueMax().ToString());
                        // Step
                        num.Increment = (decimal)double.Parse(limitPro.GetStepValueStep().ToString());
                        // Min
                        num.Minimum = (decimal)double.Parse(limitPro.GetStepValueMin().ToString());
                        // Value
                        num.Value = (decimal)double.Parse(limitPro.Step.ToString());
                        num.ValueChanged += new EventHandler(OnLimitControlValueChanged);
                    }
                    else if(System.Text.RegularExpressions.Regex.IsMatch(tag, @"^levelMin[0-9]+_[0-9]+$")) {
                        string strNum = tag.Replace("levelMin","");
                        string[] sp = strNum.Split('_');
                        int bankIndex    = int.Parse(sp[0]);
                        int controlIndex = int.Parse(sp[1]);
                        CreatorProperty levelPro = OwnerDuplo.GetBankLevelProperty(bankIndex, controlIndex);
                        limitPro = levelPro.LimitProperty as VolumeLimitProperty;
                        // Max
                        num.Maximum = (decimal)double.Parse(limitPro.GetMinValueMax().ToString());
                        // Step
                        num.Increment = (decimal)double.Parse(limitPro.GetMinValueStep().ToString());
                        // Min
                        num.Minimum = (decimal)double.Parse(limitPro.GetMinValueMin().ToString());
                        // Value
                        decimal val = (decimal)double.Parse(limitPro.Min.ToString());
                        // Only this branch raises a stored value that lies below Minimum up to
                        // Minimum; for example, -5 against a Minimum of 0 shows 0.
                        num.Value = val < num.Minimum ? num.Minimum : val;

                        num.ValueChanged += new EventHandler(OnLimitControlValueChanged);
                    }
                    // The max, step and min boxes of one cell share one limit property. Removing
                    // the handler before adding it keeps a single subscription, so
                    // OnUpdatedLimitValues runs once per update instead of once per box.
                    if(limitPro != null) {
                        // Update the Value
                        limitPro.UpdatedValues -= new Norvivex.Creator.Properties.VolumeLimitPropertyEventHandler(OnUpdatedLimitValues);
                        limitPro.UpdatedValues += new Norvivex.Creator.Properties.VolumeLimitPropertyEventHandler(OnUpdatedLimitValues);
                    }
                }

                // Separately from the tag patterns above, a tag that names an owner property binds
                // the control to that property according to the control's type.
                CreatorProperty property = OwnerDuplo.GetProperty(tag);
                if(property != null) {
                    if(control is TextBox) {
                        TextBox txt = control as TextBox;
                        txt.LostFocus += new EventHandler(OnControlValueChanged);
                        txt.KeyDown += new KeyEventHandler(OnKeyDownTextBox);
                    }
                    else if(control is NumericUpDown) {
                        // Range setup runs only when the limit defines all of Max, Min and Step.
                        // Otherwise the box keeps its designer range and gets no ValueChanged
                        // handler.
                        if(property.LimitProperty != null && 
                                           property.LimitProperty.Max != null &&
                                           property.LimitProperty.Min != null &&
                                           property.LimitProperty.Step != null) {

                            // Unlike the level branches, this branch does not assign Value; it
                            // sets only the range and increment.
                            decimal max = (decimal)double.Parse(property.LimitProperty.Max.ToString());
                            decimal min = (decimal)double.Parse(property.LimitProperty.Min.ToString());
                            decimal step = (decimal)double.Parse(property.LimitProperty.Step.ToString());
                            
                            NumericUpDown num = control as NumericUpDown;
                            num.Maximum = max;
                            num.Minimum = min;
                            num.Increment = step;
                            num.ValueChanged += new EventHandler(OnControlValueChanged);
                        }

                    }
                    else if(control is Label) {
                        Label lab = control as Label;
                        // The IP prefix label shows the first three dotted parts of the value with
                        // a trailing dot, so "a.b.c.d" becomes "a.b.c.". A value that does not
                        // split into exactly four parts leaves the label text unchanged.
                        if(lab == this.labelIPAdressPrefix) {
                            string strPrefix = property.Converter.ConvertToString(property.GetValue());
                            string[] sp = strPrefix.Split('.');
                            if(sp.Length == 4) {
                                lab.Text = sp[0]+"."+sp[1]+"."+sp[2]+".";
                            }
                        }else{
                            string value = property.Converter.ConvertToString(property.GetValue());
                            lab.Text = value;
                        }
                    }
                    else if(control is CheckBox) {
                        CheckBox check = control as CheckBox;
                        // The lookup uses the same tag string as the lookup above, so it finds the
                        // property that has already been checked for null.
                        CreatorProperty prop = OwnerDuplo.GetProperty(check.Tag.ToString());
                        check.Checked = (bool)prop.GetValue();
                        // Checked is set before the handler is attached. Removing the handler
                        // before adding it keeps a check box that is initialized again from
                        // holding two subscriptions.
                        check.CheckedChanged -= new EventHandler(OnControlValueChanged);
                        check.CheckedChanged += new EventHandler(OnControlValueChanged);
                    }
                    this.SyncFromNodeProperty(control);
                }
            }

            // Every numeric box gets the focus-loss handler, including untagged boxes and boxes
            // bound above.
            if(control is NumericUpDown) {
                control.LostFocus += new EventHandler(OnUpDownLostFocus);
            }
            
            // The walk is depth-first: each parent is handled before its children.
            foreach(Control child in control.Controls) {
                InitializeGUIComponents(child);
            }

            // Set scaled level
            for (int bIdx = 1; bIdx <= Duplo.BANK_COUNT; bIdx++)
            {
                // Because this loop sits in the recursive method, it runs once for every control
                // visited, and each run writes the same text. It covers Duplo.BANK_COUNT banks,
                // not the owner's GetBankCount used elsewhere.
                for (int cIdx = 1; cIdx <= Duplo.CONTROL_COUNT; cIdx++)
                {
                    string propName = "Bank" + bIdx.ToString() + "level" + cIdx.ToString();
                    CreatorProperty prop = OwnerDuplo.GetProperty(propName);
                        if (prop != null)
                        {
                            VolumeLimitProperty LevelProperty = prop.LimitProperty as VolumeLimitProperty;
                            if (LevelProperty != null)
                            {
                                // The step is formatted with one decimal place, so a step of 2
                                // shows "2.0" and 0.5 shows "0.5". Cells with no level property,
                                // or whose limit is of another type, keep their existing step
                                // text.
                                string rVal = LevelProperty.GetVolumeStepValue().ToString("0.0");
                                this.SetVolumeStepLabel(bIdx, cIdx, rVal);
                            }
                        }
                }
            }
        }
    }
}
