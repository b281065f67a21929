/*
 * Defines a virtual logic output block that has a channel count and a per-channel action state but
 * no physical pin. The context menu adds a command that prompts for a new channel count. That
 * command asks for confirmation first when the block is used in parameter sets, groups or timers.
 * Title edits are reset so the title stays "Logic Output". The block is written to the netlist as
 * a VGPO record, and SerializeNetList feeds that text back through DeserializeNetList to load the
 * given property collection.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Norvivex.Creator.Nodes.Logic.Views;
using Norvivex.Creator.Properties;
using IDE.Menus;

namespace Norvivex.Creator.Nodes.Logic {
    //
    // Represents a general purpose output (GPO) that is virtual, i.e,. it has no corresponding
    // physical pin output
    //
    public class VirtualGPO : LogicModuleNode {
        
        public const string TypeString      = "Logic Output";

        public VirtualGPO() {
            SupportsTreeForm   = false;
            ActionPropertyPrefix = TypeString;
            // Any title change calls the handler below, which puts TypeString back, so the block's
            // title cannot be renamed.
            TitleValueChanged += VirtualGPO_TitleValueChanged;
        }
        
        protected override Forms.AbstractForm CreateNodeForm() {
            return new VirtualGPOForm(this);
        }

        public override ContextMenu CreateContextMenu(bool fromGraphView) {

            // Without a view there is no selection to test, so no menu is built.
            if (View == null) {
                return null;
            }

            var contextMenu = base.CreateContextMenu(fromGraphView);

            contextMenu.MenuItems.Add(new MenuItemEx("-", null, Shortcut.None));
            var changeInputCountMenuItem = new MenuItemEx("Change input count", AskForLogicChannelCount, Shortcut.None);
            contextMenu.MenuItems.Add(changeInputCountMenuItem);
            // The count can change only while the IDE is offline and exactly one node is selected.
            changeInputCountMenuItem.Enabled = !General.IDEForm.Instance.IsOnline && View.Selection.Count == 1;

            return contextMenu;
        }

        protected override void AskForLogicChannelCount(object sender, EventArgs args) {
            
            var logicPrompt = new LogicInfoPrompt(TypeString, LogicInfoPrompt.PromptType.InputOnly);
            logicPrompt.ViewModel.ActionCount = ActionCount;

            var logicInputGateDialogResult = logicPrompt.ShowDialog();
            var success = logicInputGateDialogResult.HasValue ? logicInputGateDialogResult.GetValueOrDefault() : true;
		
            if (success) {
                // The count bound to the action box, as the gates read theirs; text that is no
                // number leaves it unchanged.
                var value = logicPrompt.ViewModel.ActionCount;

                // A block used in a parameter set, group or timer needs confirmation; Cancel
                // leaves ActionCount as it was.
                if (General.IDEForm.Instance.IsNodeInParameterSet(this) || General.IDEForm.Instance.IsNodeInGroup(this) || General.IDEForm.Instance.IsNodeInTimer(this)) {
                    var result = MessageBox.Show(
                            "Changing the channel count will remove this block from parameter sets, groups, and timers. Programming in CC-16s, CC-64s, GPIO, and Serial blocks will be unaffected. Would you like to continue?",
                            "Confirm Change",
                            MessageBoxButtons.OKCancel);

                    if (result == DialogResult.Cancel) {
                        // This change has been aborted
                        return;
                    }
                }

                // The count is assigned only after the prompt succeeded and any confirmation was
                // accepted.
                ActionCount = value;
            }
        }
        
        private void VirtualGPO_TitleValueChanged(object sender, CreatorPropertyEventArgs args) {
            Title.Text = TypeString;
        }

        /// <summary>
        /// Returns the NetList object name portion
        /// </summary>
        public override string GetNetListNodeName() {
            return "VGPO";
        }

        /// <summary>
        /// Serializes the entire management object (defined by attributable properties in DSP netlist format)
        /// </summary>
        public override string SerializeNetList(CreatorPropertyCollection properties) {

            // The netlist key goes before "=", giving a result of the form
            // key=VGPO{"id"}:{n}:{state}...
            var s = GetNetListKey();

            // Create VGPO
            // FORMAT: VGPO{"id"}:{n}:{F}:...:{F}
            //
            // n = # of channels
            // followed by one F or T per channel (action state)

            var strNetList = GetNetListNodeName();

            strNetList += "{";
            strNetList += "\"" + GetNetListID() + "\"";
            strNetList += "}";
            strNetList += ":";
            strNetList += "{";
            strNetList += ActionCount;
            strNetList += "}";

            // Action states are numbered from 1, so channel i reads the property for i + 1.
            for (var i = 0; i < ActionCount; i++) {
                strNetList += ":";
                strNetList += "{";
                // A channel without an action-state property is written as "F".
                var defaultNetListValue = "F";
                var actionStateProperty = GetActionStateProperty(i + 1);
                if (actionStateProperty != null) {
                    defaultNetListValue = SerializePropertyValueToNetList(actionStateProperty);
                }
                strNetList += defaultNetListValue;
                strNetList += "}";
            }

            // Parsing the new text puts the count and states just written into the supplied
            // property collection.
            DeserializeNetList(properties, strNetList);

            return s + "=" + strNetList;
        }

        public override void DeserializeNetList(CreatorPropertyCollection properties, string propValuesNetList) {
	
            if (propValuesNetList == null) {
                return;
            }

            // Everything before the first "{" is cut, so VGPO{"id"}:{2}:{F}:{T} becomes
            // {"id"}:{2}:{F}:{T}.
            propValuesNetList = propValuesNetList.Remove(0, propValuesNetList.IndexOf("{", StringComparison.Ordinal));
			
            // Splitting on ":" and stripping one brace from each end gives ["\"id\"", "2", "F",
            // "T"]: the id, then the count, then one state per channel.
            var propValues = propValuesNetList.Split(new char[]{':'});
			
            for (var i = 0; i < propValues.Length; ++i) {
                if (propValues[i].StartsWith("{")) {
                    propValues[i] = propValues[i].Remove(0, 1);
                }

                if (propValues[i].EndsWith("}")) {
                    propValues[i] = propValues[i].Remove(propValues[i].Length - 1, 1);
                }
            }

            // Index 1 holds the count; only the part before any comma is used.
            var propArray = propValues[1].Split(new char[]{','});
            CreatorProperty prop;
            if (TryGetProperty(PropActionCount, out prop)) {
                prop.SetValue(DeserializePropertyValueFromNetList(prop, propArray[0]));
            }

            for (var i = 0; i < ActionCount; i++) {
                // States begin at index 2, so channel i is read from propValues[2 + i] into the
                // property numbered i + 1.
                var subPropArray = propValues[2 + i].Split(new char[]{','});
                if (TryGetProperty(PropActionState + (i + 1), out prop)) {
                    prop.SetValue(DeserializePropertyValueFromNetList(prop, subPropArray[0]));
                }
            }
        }
    }
}
