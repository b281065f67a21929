/*
 * Edits a Duplo node's properties through a Windows form: its name, the last part of its IP
 * address, a read-only build version and, for each of four banks with four control slots, volume
 * limits, a label and preset label boxes. The node-taking constructor builds a list of
 * PropertyControls entries that pair each bank/control slot with its designer controls. It then
 * copies node values into those controls and only afterwards wires the change handlers. Each
 * handler finds the entry whose registered controls contain the sender and asks that entry to
 * write the new value back to the node. PropertyControls, SelectorControls and
 * ControlIndexComparator, declared alongside the form, supply that grouping, the selector preset
 * syncing and the tab-order sorting of label boxes.
 */
#region Using Directives

using System;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

using Norvivex.Creator.Nodes;

#endregion

namespace Norvivex.Creator.Forms
{
	public partial class DuploPropertyForm : Form
	{
	
		#region - Member Variables -
		
		/// <summary>
		/// The node whose properties the form edits; it stays null when only the parameterless
		/// constructor runs, and every sync step and change handler reads or writes through it.
		/// </summary>
		private Duplo ownerNode = null;
		
		/// <summary>
		/// Designer component container; Dispose releases it only when it was created.
		/// </summary>
		private System.ComponentModel.Container components = null;
		
		/// <summary>
		/// Holds sixteen BankControls entries followed by one SelectorControls entry; the change
		/// handlers search it in insertion order to route a sender control to its entry.
		/// </summary>
		private System.Collections.ArrayList propertyControlsList = new ArrayList();

		#endregion
		
		#region - Constructors -
		
		/// <summary>
		/// Builds the designer controls only: no node is bound and no change handlers are attached,
		/// which is why the node-taking constructor chains here first.
		/// </summary>
		public DuploPropertyForm()
		{			
			#region -- GUI Setup --

			InitializeComponent();
			
			// setup form
			upDownIPAdress.Maximum = 254;
			// KeyUp is raised on the focused control, not the form, unless KeyPreview is set, so
			// the tab control gets the same Escape handler to close the form while focus is inside
			// it.
			KeyUp += new KeyEventHandler(Form_KeyUp);
			tabControlBanks.KeyUp += new KeyEventHandler(Form_KeyUp);
			StartPosition = FormStartPosition.CenterParent;
			
			#endregion
		}
		
		public DuploPropertyForm( Duplo OwnerNode ) : this()
		{			
			ownerNode = OwnerNode;
			
			// Must run first, because both the sync step and the event wiring walk
			// propertyControlsList.
			IntializeControls();
			
			SyncControlValuesFrom();
			
			// Handlers go on only after syncing; attached earlier, filling textBoxName and the
			// up-downs from the node would fire NameTextChanged and the other handlers and write
			// the same values straight back into the node.
			AddLocalEvents();
		}
		
		#endregion
		
		#region - Dispose -
		
		protected override void Dispose( bool disposing )
		{
			// Components are released only on an explicit dispose; when disposing is false the
			// call goes straight to the base.
			if ( disposing && components != null )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}
		
		#endregion
		
		#region - Local Event Setup -
		
		/// <summary>
		/// Wires handlers in two passes: the first covers each BankControls entry's max, min and
		/// step up-downs and its label box, the second covers the label boxes of the
		/// SelectorControls entry. Selector label boxes held by BankControls entries get no
		/// TextChanged handler here.
		/// </summary>
		private void AddLocalEvents()
		{			
			// add control events by object type
			foreach ( PropertyControls propertyControls in propertyControlsList )
			{
				if ( propertyControls is BankControls )
				{
					BankControls controls = (BankControls)propertyControls;
					
					controls.MaxVolumeControl.ValueChanged += new EventHandler(UpDownMaxValueChanged);
					controls.MinVolumeControl.ValueChanged += new EventHandler(UpDownMinValueChanged);
					controls.StepVolumeControl.ValueChanged += new EventHandler(UpDownStepValueChanged);
					
					controls.LabelControl.TextChanged += new EventHandler(LabelTextChanged);
				}
			}
			foreach ( PropertyControls propertyControls in propertyControlsList )
			{
				if ( propertyControls is SelectorControls )
				{
					SelectorControls controls = (SelectorControls)propertyControls;
					
					foreach ( TextBox textBox in controls.SelectorLabels )
					{
						textBox.TextChanged += new EventHandler(SelectorLabelTextChanged);
					}
				}
			}
			
			// main controls
			textBoxName.TextChanged += new EventHandler(NameTextChanged);
			// Each change rebuilds the full address string; see IPAdressValueChanged for how it is
			// stored.
			upDownIPAdress.ValueChanged += new EventHandler(IPAdressValueChanged);
		}	
		
		#endregion
		
		#region - Control Setup -
		
		/// <summary>
		/// Copies node values into the controls; each value is tested with "is string", so a
		/// missing or non-string entry leaves that control at its designer value.
		/// </summary>
		private void SyncControlValuesFrom()
		{
			// sync title
			if ( ownerNode["Name"] is string )
			{
				textBoxName.Text = (string)ownerNode["Name"];
			}

			// sync IP adress	--the adress is split on "."			
			if ( ownerNode["IPAddress"] is string )
			{
				string ipString = (string)ownerNode["IPAddress"];

				// A four-part string whose last part is "12" sets the up-down to 12; a string that
				// does not split into exactly four parts leaves the up-down unchanged.
				string [] ipStringArray = ipString.Split(".".ToCharArray());
				
				if ( ipStringArray.Length == 4 )
				{
					upDownIPAdress.Value = Decimal.Parse(ipStringArray[3]);		
				}				
			}
			
			// sync firmware version
			if ( ownerNode[AbstractNode.DefaultBankName, "BuildVersion"] is string )
			{
				string firmwareVerison = (string)ownerNode[AbstractNode.DefaultBankName, "BuildVersion"];
				
				// An empty build version keeps the label's designer text.
				if ( firmwareVerison.Length > 0 )
				{
					labelFiramWareValue.Text = firmwareVerison;
				}
			}
				
			// sync control objects
			foreach ( PropertyControls propertyControls in propertyControlsList )
			{
				// Each entry syncs its own controls; for the SelectorControls entry that enables
				// and fills the preset label boxes.
				propertyControls.SyncControlValuesFrom();
			}
		}

		/// <summary>
		/// Clears the list first so a second call does not add duplicates, then adds BankControls
		/// for banks 1 to 4, positions 1 to 4, in that order, and finally the selector entry.
		/// FindPropertyControls returns the first match, so this order decides which entry owns a
		/// control registered in more than one.
		/// </summary>
		private void IntializeControls()
		{
			propertyControlsList.Clear();

			// bank 1 position 1
			int bank = 1;
			int control = 1;
			// Each slot's group boxes, up-downs and label box are assigned one by one; the
			// selector label boxes are then looked up by the entry's BankName and ControlName,
			// which must equal the strings tested in GetSelectorLabelControls or the slot gets an
			// empty array.
			BankControls bankControls = new BankControls(ownerNode, bank, control);
			
			bankControls.ControlGroupBox = groupB1C1Control;
			bankControls.SelectorGroupBox = groupB1C1Selector;
			bankControls.MaxVolumeControl = upDownB1C1Max;
			bankControls.MinVolumeControl = upDownB1C1Min;
			bankControls.StepVolumeControl = upDownB1C1Step;
			bankControls.LabelControl = textBoxB1C1Label;
			
			bankControls.SelectorLabels = GetSelectorLabelControls( bankControls.BankName, bankControls.ControlName );
			
			propertyControlsList.Add(bankControls);
		
			// bank 1 position 2
			bank = 1;
			control = 2;
			bankControls = new BankControls(ownerNode, bank, control);
			
			bankControls.ControlGroupBox = groupB1C2Control;
			bankControls.SelectorGroupBox = groupB1C2Selector;
			bankControls.MaxVolumeControl = upDownB1C2Max;
			bankControls.MinVolumeControl = upDownB1C2Min;
			bankControls.StepVolumeControl = upDownB1C2Step;
			bankControls.LabelControl = textBoxB1C2Label;
			
			bankControls.SelectorLabels = GetSelectorLabelControls( bankControls.BankName, bankControls.ControlName );
			
			propertyControlsList.Add(bankControls);
			
			// bank 1 position 3
			bank = 1;
			control = 3;
			bankControls = new BankControls(ownerNode, bank, control);
			
			bankControls.ControlGroupBox = groupB1C3Control;
			bankControls.SelectorGroupBox = groupB1C3Selector;
			bankControls.MaxVolumeControl = upDownB1C3Max;
			bankControls.MinVolumeControl = upDownB1C3Min;
			bankControls.StepVolumeControl = upDownB1C3Step;
			bankControls.LabelControl = textBoxB1C3Label;
			
			bankControls.SelectorLabels = GetSelectorLabelControls( bankControls.BankName, bankControls.ControlName );
			
			propertyControlsList.Add(bankControls);
			
			// bank 1 position 4
			bank = 1;
			control = 4;
			bankControls = new BankControls(ownerNode, bank, control);
			
			bankControls.ControlGroupBox = groupB1C4Control;
			bankControls.SelectorGroupBox = groupB1C4Selector;
			bankControls.MaxVolumeControl = upDownB1C4Max;
			bankControls.MinVolumeControl = upDownB1C4Min;
			bankControls.StepVolumeControl = upDownB1C4Step;
			bankControls.LabelControl = textBoxB1C4Label;
			
			bankControls.SelectorLabels = GetSelectorLabelControls( bankControls.BankName, bankControls.ControlName );
			
			propertyControlsList.Add(bankControls);
			
			// bank 2 position 1
			bank = 2;
			control = 1;
			bankControls = new BankControls(ownerNode, bank, control);
			
			bankControls.ControlGroupBox = groupB2C1Control;
			bankControls.SelectorGroupBox = groupB2C1Selector;
			bankControls.MaxVolumeControl = upDownB2C1Max;
			bankControls.MinVolumeControl = upDownB2C1Min;
			bankControls.StepVolumeControl = upDownB2C1Step;
			bankControls.LabelControl = textBoxB2C1Label;
			
			bankControls.SelectorLabels = GetSelectorLabelControls( bankControls.BankName, bankControls.ControlName );
			
			propertyControlsList.Add(bankControls);
			
			// bank 2 position 2
			bank = 2;
			control = 2;
			bankControls = new BankControls(ownerNode, bank, control);
			
			bankControls.ControlGroupBox = groupB2C2Control;
			bankControls.SelectorGroupBox = groupB2C2Selector;
			bankControls.MaxVolumeControl = upDownB2C2Max;
			bankControls.MinVolumeControl = upDownB2C2Min;
			bankControls.StepVolumeControl = upDownB2C2Step;
			bankControls.LabelControl = textBoxB2C2Label;
			
			bankControls.SelectorLabels = GetSelectorLabelControls( bankControls.BankName, bankControls.ControlName );
			
			propertyControlsList.Add(bankControls);
			
			// bank 2 position 3
			bank = 2;
			control = 3;
			bankControls = new BankControls(ownerNode, bank, control);
			
			bankControls.ControlGroupBox = groupB2C3Control;
			bankControls.SelectorGroupBox = groupB2C3Selector;
			bankControls.MaxVolumeControl = upDownB2C3Max;
			bankControls.MinVolumeControl = upDownB2C3Min;
			bankControls.StepVolumeControl = upDownB2C3Step;
			bankControls.LabelControl = textBoxB2C3Label;
			
			bankControls.SelectorLabels = GetSelectorLabelControls( bankControls.BankName, bankControls.ControlName );
			
			propertyControlsList.Add(bankControls);
			
			// bank 2 position 4
			bank = 2;
			control = 4;
			bankControls = new BankControls(ownerNode, bank, control);
			
			bankControls.ControlGroupBox = groupB2C4Control;
			bankControls.SelectorGroupBox = groupB2C4Selector;
			bankControls.MaxVolumeControl = upDownB2C4Max;
			bankControls.MinVolumeControl = upDownB2C4Min;
			bankControls.StepVolumeControl = upDownB2C4Step;
			bankControls.LabelControl = textBoxB2C4Label;
			
			bankControls.SelectorLabels = GetSelectorLabelControls( bankControls.BankName, bankControls.ControlName );
			
			propertyControlsList.Add(bankControls);
			
			// bank 3 position 1
			bank = 3;
			control = 1;
			bankControls = new BankControls(ownerNode, bank, control);
			
			bankControls.ControlGroupBox = groupB3C1Control;
			bankControls.SelectorGroupBox = groupB3C1Selector;
			bankControls.MaxVolumeControl = upDownB3C1Max;
			bankControls.MinVolumeControl = upDownB3C1Min;
			bankControls.StepVolumeControl = upDownB3C1Step;
			bankControls.LabelControl = textBoxB3C1Label;
			
			bankControls.SelectorLabels = GetSelectorLabelControls( bankControls.BankName, bankControls.ControlName );
			
			propertyControlsList.Add(bankControls);
		
			// bank 3 position 2
			bank = 3;
			control = 2;
			bankControls = new BankControls(ownerNode, bank, control);
			
			bankControls.ControlGroupBox = groupB3C2Control;
			bankControls.SelectorGroupBox = groupB3C2Selector;
			bankControls.MaxVolumeControl = upDownB3C2Max;
			bankControls.MinVolumeControl = upDownB3C2Min;
			bankControls.StepVolumeControl = upDownB3C2Step;
			bankControls.LabelControl = textBoxB3C2Label;
			
			bankControls.SelectorLabels = GetSelectorLabelControls( bankControls.BankName, bankControls.ControlName );
			
			propertyControlsList.Add(bankControls);
			
			// bank 3 position 3
			bank = 3;
			control = 3;
			bankControls = new BankControls(ownerNode, bank, control);
			
			bankControls.ControlGroupBox = groupB3C3Control;
			bankControls.SelectorGroupBox = groupB3C3Selector;
			bankControls.MaxVolumeControl = upDownB3C3Max;
			bankControls.MinVolumeControl = upDownB3C3Min;
			bankControls.StepVolumeControl = upDownB3C3Step;
			bankControls.LabelControl = textBoxB3C3Label;
			
			bankControls.SelectorLabels = GetSelectorLabelControls( bankControls.BankName, bankControls.ControlName );
			
			propertyControlsList.Add(bankControls);
			
			// bank 3 position 4
			bank = 3;
			control = 4;
			bankControls = new BankControls(ownerNode, bank, control);
			
			bankControls.ControlGroupBox = groupB3C4Control;
			bankControls.SelectorGroupBox = groupB3C4Selector;
			bankControls.MaxVolumeControl = upDownB3C4Max;
			bankControls.MinVolumeControl = upDownB3C4Min;
			bankControls.StepVolumeControl = upDownB3C4Step;
			bankControls.LabelControl = textBoxB3C4Label;
			
			bankControls.SelectorLabels = GetSelectorLabelControls( bankControls.BankName, bankControls.ControlName );
			
			propertyControlsList.Add(bankControls);
			
			// bank 4 position 1
			bank = 4;
			control = 1;
			bankControls = new BankControls(ownerNode, bank, control);
			
			bankControls.ControlGroupBox = groupB4C1Control;
			bankControls.SelectorGroupBox = groupB4C1Selector;
			bankControls.MaxVolumeControl = upDownB4C1Max;
			bankControls.MinVolumeControl = upDownB4C1Min;
			bankControls.StepVolumeControl = upDownB4C1Step;
			bankControls.LabelControl = textBoxB4C1Label;
			
			bankControls.SelectorLabels = GetSelectorLabelControls( bankControls.BankName, bankControls.ControlName );
			
			propertyControlsList.Add(bankControls);
		
			// bank 4 position 2
			bank = 4;
			control = 2;
			bankControls = new BankControls(ownerNode, bank, control);
			
			bankControls.ControlGroupBox = groupB4C2Control;
			bankControls.SelectorGroupBox = groupB4C2Selector;
			bankControls.MaxVolumeControl = upDownB4C2Max;
			bankControls.MinVolumeControl = upDownB4C2Min;
			bankControls.StepVolumeControl = upDownB4C2Step;
			bankControls.LabelControl = textBoxB4C2Label;
			
			bankControls.SelectorLabels = GetSelectorLabelControls( bankControls.BankName, bankControls.ControlName );
			
			propertyControlsList.Add(bankControls);
			
			// bank 4 position 3
			bank = 4;
			control = 3;
			bankControls = new BankControls(ownerNode, bank, control);
			
			bankControls.ControlGroupBox = groupB4C3Control;
			bankControls.SelectorGroupBox = groupB4C3Selector;
			bankControls.MaxVolumeControl = upDownB4C3Max;
			bankControls.MinVolumeControl = upDownB4C3Min;
			bankControls.StepVolumeControl = upDownB4C3Step;
			bankControls.LabelControl = textBoxB4C3Label;
			
			bankControls.SelectorLabels = GetSelectorLabelControls( bankControls.BankName, bankControls.ControlName );
			
			propertyControlsList.Add(bankControls);
			
			// bank 4 position 4
			bank = 4;
			control = 4;
			bankControls = new BankControls(ownerNode, bank, control);
			
			bankControls.ControlGroupBox = groupB4C4Control;
			bankControls.SelectorGroupBox = groupB4C4Selector;
			bankControls.MaxVolumeControl = upDownB4C4Max;
			bankControls.MinVolumeControl = upDownB4C4Min;
			bankControls.StepVolumeControl = upDownB4C4Step;
			bankControls.LabelControl = textBoxB4C4Label;
			
			bankControls.SelectorLabels = GetSelectorLabelControls( bankControls.BankName, bankControls.ControlName );
			
			propertyControlsList.Add(bankControls);
			
			// selector 
			SelectorControls selectorControls = new SelectorControls(ownerNode);
			
			// The selector entry reports the bank name "Selector", which is the branch in
			// GetSelectorLabelControls that reads groupSelector's text boxes.
			selectorControls.SelectorGroupBox = groupSelector;
			selectorControls.SelectorLabels = GetSelectorLabelControls( selectorControls.BankName, selectorControls.ControlName );
			
			propertyControlsList.Add(selectorControls);
		}
		
		/// <returns>An array of TextBox objects matched to the passed in bankName and controlName that may have no elements but never null.</returns>
		private TextBox[] GetSelectorLabelControls( string bankName, string controlName  )
		{
			// filter out textbox controls by group box name
			ArrayList labelControlsList = new ArrayList();
			
			// Exact string comparisons choose a single selector group box; an unknown bank or
			// control name adds nothing, so the result is an empty array after the sort.
			if ( bankName == "Bank 1" )
			{			
				if ( controlName == "Control 1" )
				{
					labelControlsList.AddRange( GetChildControls(groupB1C1Selector, typeof(TextBox)) );
				}
				else if ( controlName == "Control 2" )
				{
					labelControlsList.AddRange( GetChildControls(groupB1C2Selector, typeof(TextBox)) );
				}
				else if ( controlName == "Control 3" )
				{
					labelControlsList.AddRange( GetChildControls(groupB1C3Selector, typeof(TextBox)) );
				}
				else if ( controlName == "Control 4" )
				{
					labelControlsList.AddRange( GetChildControls(groupB1C4Selector, typeof(TextBox)) );
				}
			}
			else if ( bankName == "Bank 2" )
			{
				if ( controlName == "Control 1" )
				{
					labelControlsList.AddRange( GetChildControls(groupB2C1Selector, typeof(TextBox)) );
				}
				else if ( controlName == "Control 2" )
				{
					labelControlsList.AddRange( GetChildControls(groupB2C2Selector, typeof(TextBox)) );
				}
				else if ( controlName == "Control 3" )
				{
					labelControlsList.AddRange( GetChildControls(groupB2C3Selector, typeof(TextBox)) );
				}
				else if ( controlName == "Control 4" )
				{
					labelControlsList.AddRange( GetChildControls(groupB2C4Selector, typeof(TextBox)) );
				}
			}
			else if ( bankName == "Bank 3" )
			{
				if ( controlName == "Control 1" )
				{
					labelControlsList.AddRange( GetChildControls(groupB3C1Selector, typeof(TextBox)) );
				}
				else if ( controlName == "Control 2" )
				{
					labelControlsList.AddRange( GetChildControls(groupB3C2Selector, typeof(TextBox)) );
				}
				else if ( controlName == "Control 3" )
				{
					labelControlsList.AddRange( GetChildControls(groupB3C3Selector, typeof(TextBox)) );
				}
				else if ( controlName == "Control 4" )
				{
					labelControlsList.AddRange( GetChildControls(groupB3C4Selector, typeof(TextBox)) );
				}
			}
			else if ( bankName == "Bank 4" )
			{
				if ( controlName == "Control 1" )
				{
					labelControlsList.AddRange( GetChildControls(groupB4C1Selector, typeof(TextBox)) );
				}
				else if ( controlName == "Control 2" )
				{
					labelControlsList.AddRange( GetChildControls(groupB4C2Selector, typeof(TextBox)) );
				}
				else if ( controlName == "Control 3" )
				{
					labelControlsList.AddRange( GetChildControls(groupB4C3Selector, typeof(TextBox)) );
				}
				else if ( controlName == "Control 4" )
				{
					labelControlsList.AddRange( GetChildControls(groupB4C4Selector, typeof(TextBox)) );
				}
			}	
			else if ( bankName == "Selector" )
			{
				// The "Selector" branch ignores controlName and always reads groupSelector.
				labelControlsList.AddRange( GetChildControls(groupSelector, typeof(TextBox)) );
			}		
			
			// sort them based on the tab index
			labelControlsList.Sort(new ControlIndexComparator());
			
			// return them as a TextBox array
			return (TextBox[])labelControlsList.ToArray(typeof(TextBox));
		}
		
		/// <summary>
		/// Collects direct children of parent whose exact runtime type is TextBox; subclasses of
		/// TextBox and controls nested deeper are not included, and a null parent or type gives an
		/// empty array.
		/// </summary>
		private static Control[] GetChildControls(Control parent, Type type)
		{
			if ( (parent == null) || (type == null) )
			{
				return new TextBox[0];
			}
			
			ArrayList returnList = new ArrayList();
			
			foreach ( Control control in parent.Controls )
			{
				if ( control.GetType() == typeof(TextBox) )
				{
					returnList.Add(control);
				}
			}
			
			// The result follows the order of parent.Controls; GetSelectorLabelControls re-sorts
			// it by TabIndex.
			return (Control[])returnList.ToArray(typeof(Control));
		}
		
		#endregion
		
		#region - Event Handling -
		
		/// <summary>
		/// Escape closes the form; every other key is ignored.
		/// </summary>
		private void Form_KeyUp(object sender, KeyEventArgs e)
		{
			if ( e.KeyCode == Keys.Escape )
			{
				Close();
			}
		}
		
		#region PropertyControl Changed Events
		
		/// <summary>
		/// Linear search in list order: the first entry whose Contains reports the control wins,
		/// and null when no entry owns it, which every handler treats as nothing to do.
		/// </summary>
		private PropertyControls FindPropertyControls( Control control )
		{
			foreach ( PropertyControls propertyControls in propertyControlsList )
			{
				if ( propertyControls.Contains(control) )
				{
					return propertyControls;
				}
			}
			
			return null;
		}
		
		/// <summary>
		/// Hands a max up-down change to the owning BankControls entry; a sender that is not a
		/// Control, or that no BankControls entry owns, is ignored.
		/// </summary>
		private void UpDownMaxValueChanged(object sender, EventArgs e)
		{	
			if ( !(sender is Control) )
			{
				return;
			}
			
			BankControls bankControls = FindPropertyControls((Control)sender) as BankControls;
			
			if ( bankControls == null )
			{
				return;
			}
			
			bankControls.ApplyMaxValue();
		}
		
		/// <summary>
		/// Same routing as the max handler, ending in ApplyMinValue.
		/// </summary>
		private void UpDownMinValueChanged(object sender, EventArgs e)
		{
			if ( !(sender is Control) )
			{
				return;
			}
			
			BankControls bankControls = FindPropertyControls((Control)sender) as BankControls;
			
			if ( bankControls == null )
			{
				return;
			}
			
			bankControls.ApplyMinValue();
		}		
		
		/// <summary>
		/// Same routing as the max handler, ending in ApplyStepValue.
		/// </summary>
		private void UpDownStepValueChanged(object sender, EventArgs e)
		{
			if ( !(sender is Control) )
			{
				return;
			}
			
			BankControls bankControls = FindPropertyControls((Control)sender) as BankControls;
			
			if ( bankControls == null )
			{
				return;
			}
			
			bankControls.ApplyStepValue();
		}
		
		/// <summary>
		/// Same routing as the max handler, ending in ApplyLabelValue for the slot's label box.
		/// </summary>
		private void LabelTextChanged(object sender, EventArgs args)
		{
			if ( !(sender is Control) )
			{
				return;
			}
			
			BankControls bankControls = FindPropertyControls((Control)sender) as BankControls;
			
			if ( bankControls == null )
			{
				return;
			}
			
			bankControls.ApplyLabelValue();
		}
		
		/// <summary>
		/// Turns an edited selector label box into its position in the entry's SelectorLabels
		/// array, which ApplySelectorLabelValue maps to a preset key.
		/// </summary>
		private void SelectorLabelTextChanged(object sender, EventArgs args)
		{
			if ( !(sender is Control) )
			{
				return;
			}
			
			SelectorControls selectorControls = FindPropertyControls((Control)sender) as SelectorControls;
			
			if ( selectorControls == null )
			{
				return;
			}
			
			// IndexOf returns -1 when the sender is not in this entry's label array;
			// ApplySelectorLabelValue then returns without writing.
			int index = Array.IndexOf(selectorControls.SelectorLabels, sender);
			
			selectorControls.ApplySelectorLabelValue(index);
		}
		
		#endregion
		
		#region Normal Changed Events
		
		/// <summary>
		/// Each text change writes the whole current name into the node.
		/// </summary>
		private void NameTextChanged(object sender, EventArgs e)
		{
			ownerNode["Name"] = textBoxName.Text;
		}
		
		/// <summary>
		/// Stores the prefix label text directly followed by the up-down value; because sync reads
		/// it back by splitting on "." and taking the fourth part, the value round-trips only when
		/// the prefix supplies the first three parts and their dots.
		/// </summary>
		private void IPAdressValueChanged(object sender, EventArgs e)
		{
			ownerNode["IPAddress"] = labelIPAdressPrefix.Text + upDownIPAdress.Value.ToString();
		}
		
		#endregion
		
		#endregion
	}
	
	#region - Property Controls -
	
	/// <summary>
	/// Base for a group of form controls tied to one bank/control slot of the node. Subclasses set
	/// ownerNode, bankName and controlName and register controls in the list as they are assigned,
	/// and Contains lets the form map a sender control back to its group.
	/// </summary>
	internal abstract class PropertyControls
	{
		#region Member Variables
		
		/// <summary>
		/// Every control registered with this group; in the code shown only Contains reads it, for
		/// handler routing.
		/// </summary>
		protected System.Collections.ArrayList controls = new System.Collections.ArrayList();
		
		protected Duplo ownerNode = null;
		
		protected string bankName = null;
		
		protected string controlName = null;
		
		#endregion
		
		#region - Readonly Public Properties
		
		public Duplo OwnerNode
		{
			get{ return this.ownerNode; }
		}
		
		public string BankName
		{
			get{ return this.bankName; }
		}
		
		public string ControlName
		{
			get{ return this.controlName; }
		}
		
		#endregion
		
		/// <summary>
		/// Copies the node's values for this slot into the group's controls; the form calls it once
		/// per entry while syncing.
		/// </summary>
		public abstract void SyncControlValuesFrom();
		
		/// <summary>
		/// Reference lookup in the registered list, so only the exact control instances assigned to
		/// this group match.
		/// </summary>
		public bool Contains( Control control )
		{
			return controls.Contains(control);
		}
	}
	
	/// <summary>
	/// Handles the "Selector" bank's preset label boxes: syncing enables as many as the bound
	/// target needs and fills them from "Preset N" values, and edits write back under the same
	/// keys.
	/// </summary>
	internal class SelectorControls : PropertyControls
	{
		#region Member Variables
		
		/// <summary>
		/// The sync loop indexes SelectorLabels from 0 to 31, so the label array must hold at least
		/// this many boxes.
		/// </summary>
		private const int MaxPresetCount = 32;
		
		protected GroupBox selectorGroupBox = null;
		
		protected TextBox [] selectorLabels = null;
		
		#endregion
		
		#region - Public Properties -
		
		public GroupBox SelectorGroupBox
		{
			get
			{
				return this.selectorGroupBox;
			}
			// Also registers the box once in controls so Contains finds it; assigning a different
			// box does not unregister the previous one.
			set
			{
				this.selectorGroupBox = value;
				
				if ( !controls.Contains(value) )
				{
					controls.Add(value);
				}
			}
		}
		
		public TextBox [] SelectorLabels
		{
			get
			{
				return this.selectorLabels;
			}
			// Each box is registered once; a null array registers nothing, and boxes from an
			// earlier array stay registered.
			set
			{
				this.selectorLabels = value;
				
				if ( value != null )
				{				
					foreach ( TextBox control in value )
					{
						if ( !controls.Contains(control) )
						{
							controls.Add(control);
						}
					}
				}
			}
		}
		
		#endregion
		
		#region - Constructors -
		
		/// <summary>
		/// Both names are fixed to "Selector", so syncing looks up the "Selector" bank and the
		/// remote event handlers bound to "Selector".
		/// </summary>
		public SelectorControls( Duplo ownerNode )
		{
			this.ownerNode = ownerNode;
			
			this.bankName = "Selector";
			this.controlName = "Selector";
		}
		
		#endregion
		
		#region - Overrides -
		
		public override void SyncControlValuesFrom()
		{
			SyncSelectorLabelValuesFrom();
		}
		
		#endregion
		
		#region - Syncing Local Property Controls -
		
		/// <summary>
		/// Returns without touching any control when the node has no "Selector" bank. With handlers
		/// present, the group box is enabled and the first N label boxes are enabled and filled,
		/// where N comes from the first handler's target; with none, the group box is disabled and
		/// the boxes keep their state.
		/// </summary>
		private void SyncSelectorLabelValuesFrom()
		{
			Bank bank = OwnerNode.GetBank(BankName);
			
			if ( bank == null ) 
			{	
				return;
			}
			
			// The handlers bound to the "Selector" control decide whether the group is live at
			// all.
			PropertyModel [] pModels = bank.GetRemoteEventHandlers(ControlName);
			
			if ( pModels.Length > 0 )
			{
				// turn group box on
				SelectorGroupBox.Enabled = true;
				
				int enablePresetCount;
				
				// if this is an analog selector, count input channels to determine enabled preset labels
				if ( pModels[0].Target is SSelector )
				{					
					// For an SSelector target with ChannelCount 6, boxes 0 to 5 are enabled and
					// filled from "Preset 1" to "Preset 6", and boxes 6 to 31 are disabled.
					enablePresetCount = ((SSelector)pModels[0].Target).ChannelCount;
				}
				else
				{
					// nonselector trackbars with a selector bindings should have all fields enabled
					enablePresetCount = pModels.Length;
				}
				
				// enable selectors based on the enablePresetCount
				for ( int i = 0; i < MaxPresetCount; i++ )
				{
					// Boxes at or beyond the count are disabled but keep whatever text they
					// already had.
					if ( i < enablePresetCount )
					{
						// The text is written after enabling, so box i shows the value stored
						// under "Preset " plus i+1, for example box 0 shows "Preset 1"; "as
						// string" turns a missing or non-string value into null text.
						SelectorLabels[i].Enabled = true;
						
						// set preset label
						SelectorLabels[i].Text = OwnerNode[BankName, "Preset " + (i+1)] as string;
					}
					else
					{
						SelectorLabels[i].Enabled = false;
					}
				}
			}
			else
			{
				// turn group box off
				SelectorGroupBox.Enabled = false;
			}
		}
		
		#endregion
		
		#region - Local Property Apply Methods -
		
		/// <summary>
		/// Writes the text of box index under the key "Preset " plus index+1, so index 2 writes
		/// "Preset 3"; a negative index, as from an IndexOf miss, or a null bank name writes
		/// nothing.
		/// </summary>
		public virtual void ApplySelectorLabelValue(int index)
		{
			// index can be in the valid range from 0 to MaxPresetCount-1
			if ( index < 0 || this.BankName == null )
			{
				return;
			}
			
			// set text property
			OwnerNode[this.BankName, "Preset " + (index+1)] = SelectorLabels[index].Text;
		}
		
		#endregion
	}
	
	/// <summary>
	///  The ControlIndexComparator is only a comparator for Control objects.
	/// </summary>
	internal class ControlIndexComparator : IComparer
	{
		#region IComparer Members

		/// <summary>
		/// Orders by TabIndex ascending, with any non-Control argument placed after Controls.
		/// Controls with TabIndex 3 and 7 give 3 - 7 = -4, so the first sorts before the second;
		/// equal tab indexes give 0.
		/// </summary>
		public int Compare(Object obj1, Object obj2)
		{
			// handle null first 
			if ( !(obj1 is Control) )
			{
				return 1;
			}
			
			if ( !(obj2 is Control) )
			{
				return -1;
			}
			
			// cast back to control objects
			Control controlA = (Control)obj1;
			Control controlB = (Control)obj2;
			
			return controlA.TabIndex - controlB.TabIndex;
		}
		
		#endregion
	}
	
	#endregion
}
