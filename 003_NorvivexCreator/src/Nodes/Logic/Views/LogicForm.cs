/*
 * Builds the editor window for a LogicNode. It shows one row per trigger, with an activity
 * indicator, a label, ON and OFF test buttons and a summary of what feeds that trigger's on and
 * off inputs. It also shows one row per action, with an editable label and a state button. The
 * constructor builds the designer layout and then the dynamic rows, runs the base
 * InitializeGUIComponents, and only after that reads the node's properties to fill the controls.
 * Property-changed notifications from the owner node refresh labels and action buttons.
 * Remote-link events on each trigger's digital, digitalON and digitalOFF properties re-enable the
 * test buttons and rebuild the on/off summaries, and pressing a test button pushes a trigger state
 * into the node.
 */
#region Using Directives

using Norvivex.Creator;
using Norvivex.Creator.General;
using Norvivex.Creator.Properties;
using Norvivex.Creator.Forms;
using Norvivex.Creator.Nodes;
using Norvivex.Creator.PanelObjects;
using Norvivex.Creator.PanelObjects.ParameterSets;
using Norvivex.Creator.Tree;

using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Application = System.Windows.Forms.Application;
using Button = System.Windows.Forms.Button;
using Control = System.Windows.Forms.Control;
using File = System.IO.File;
using Label = System.Windows.Forms.Label;
using Panel = System.Windows.Forms.Panel;
using Point = System.Drawing.Point;
using ProgressBar = System.Windows.Forms.ProgressBar;
using Size = System.Drawing.Size;
using TextBox = System.Windows.Forms.TextBox;
using Timer = System.Threading.Timer;
using PanelObject = Norvivex.Creator.PanelObjects.PanelObject;

#endregion

namespace Norvivex.Creator.Nodes.Logic.Views
{
    /// <summary>
    /// Editor form whose rows are sized from the owner node's TriggerCount and ActionCount when the
    /// form is built. Every per-row array below has exactly that many slots, indexed from 0, while
    /// property names and control names use 1-based numbers.
    /// </summary>
    public class LogicForm : AbstractForm
    {
        /// <summary>
        /// Label text boxes for the action rows, one per action; slot i holds the box named
        /// "actionLabel" + (i + 1).
        /// </summary>
        private TextBox[] actionLabels;
        /// <summary>
        /// Activity indicators, one per trigger, recoloured by SetActivityValues.
        /// </summary>
        private Label[] activityLabels;
        private Label[] triggerLabels;
        private Label[] triggerIndexLabels;
        /// <summary>
        /// Summary labels in panelBody that list what is linked to each trigger's digitalOFF
        /// property; onTriggerLabels does the same for digitalON.
        /// </summary>
        private Label[] offTriggerLabels;
        private Label[] onTriggerLabels;

        /// <summary>
        /// Tree of the node's triggers, hosted in panelTree, which is shown only in debug mode.
        /// </summary>
        private CreatorTreeView treeView;
        /// <summary>
        /// Holds the test A and test B buttons for each trigger, so that event handlers can map a
        /// clicked button back to its 1-based trigger number.
        /// </summary>
        private TriggerControlSet triggerControls;

        /// <summary>
        /// State buttons, one per action, restyled by UpdateActionButton.
        /// </summary>
        private Button[] actionButtons;

        private Panel panelTree;

        private Label label7;
        private Panel panelButtons;
        private Label labelActivity;
        private Label labelLabel;
        private Label labelTest;
        private Panel panelSep5;
        private Panel actionPanel;
        private TextBox textBox1;

        /// <summary>
        /// Null if the owner node is not a LogicNode; every method below dereferences it without
        /// checking.
        /// </summary>
        public LogicNode Node => OwnerNode as LogicNode;
        /// <summary>
        /// Activity label colours: offColor for an inactive trigger and onColor for an active one.
        /// </summary>
        private readonly Color offColor = Color.LightGray;
        private readonly Color onColor = Color.DodgerBlue;

        #region Constructors / Finalizers

        public LogicForm(LogicNode ownerNode)
            : base(ownerNode, true)
        {
            // The order matters. The designer panels must exist before the tree and the dynamic
            // rows are added to them, and triggerControls must be filled before
            // InitializeGUIComponents runs, because the per-control override below consults it and
            // would hit a null set otherwise.
            InitializeComponent();
            InitializeTreeView();
            InitTriggerControls();
            InitActionControls();
            InitializeGUIComponents();

            UpdateLabelValues();

            // For each trigger n (1-based), subscribe to link changes on "digital" + n,
            // "digitalON" + n and "digitalOFF" + n, skipping any property the node lacks. Then set
            // the test buttons' enabled state from the links already present.
            for (int i = 0, cnt = Node.TriggerCount; i < cnt; i++)
            {
                int digSrcIdx = i + 1;

                var classicDigital = Node.GetProperty("digital" + digSrcIdx);
                if (classicDigital != null)
                {
                    classicDigital.RemotePropertyAdded += OnOffRemotePropertyAdded;
                    classicDigital.RemotePropertyRemoved += OnOffRemotePropertyRemoved;
                    classicDigital.RemotePanelObjectAdded += OnOffRemotePanelObjectAdded;
                    classicDigital.RemotePanelObjectRemoved += OnOffRemotePanelObjectRemoved;
                }

                var property = Node.GetProperty("digitalON" + digSrcIdx);
                if (property != null)
                {
                    property.RemotePropertyAdded += OnOffRemotePropertyAdded;
                    property.RemotePropertyRemoved += OnOffRemotePropertyRemoved;
                    property.RemotePanelObjectAdded += OnOffRemotePanelObjectAdded;
                    property.RemotePanelObjectRemoved += OnOffRemotePanelObjectRemoved;
                }

                var prop2 = Node.GetProperty("digitalOFF" + digSrcIdx);
                if (prop2 != null)
                {
                    prop2.RemotePropertyAdded += OnOffRemotePropertyAdded;
                    prop2.RemotePropertyRemoved += OnOffRemotePropertyRemoved;
                    prop2.RemotePanelObjectAdded += OnOffRemotePanelObjectAdded;
                    prop2.RemotePanelObjectRemoved += OnOffRemotePanelObjectRemoved;
                }

                UpdateInputModeControls(digSrcIdx);
            }

            // Mirror action states
            for (int i = 1; i <= Node.ActionCount; i++)
            {
                CreatorProperty prop;

                if (Node.TryGetProperty($"actionState{i}", out prop))
                {
                    UpdateActionButton(i, (bool)prop.GetValue());
                }
            }

            UpdateTriggerLabels();

            // Overrides the designer's hidden default so the trigger tree appears only when the
            // application runs in debug mode.
            panelTree.Visible = (AppMain.DebugMode);
        }

        /// <summary>
        /// Detaches the handlers from the "digital", "digitalON" and "digitalOFF" properties before the base
        /// form disposes, so those properties no longer call into this form after it closes.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Walks the same property names as the constructor, so each handler added there is
            // removed here.
            for (int i = 0, cnt = Node.TriggerCount; i < cnt; i++)
            {
                int digSrcIdx = i + 1;
                var classicDigital = Node.GetProperty("digital" + digSrcIdx);
                if (classicDigital != null)
                {
                    classicDigital.RemotePropertyAdded -= OnOffRemotePropertyAdded;
                    classicDigital.RemotePropertyRemoved -= OnOffRemotePropertyRemoved;
                    classicDigital.RemotePanelObjectAdded -= OnOffRemotePanelObjectAdded;
                    classicDigital.RemotePanelObjectRemoved -= OnOffRemotePanelObjectRemoved;
                }

                var property = Node.GetProperty("digitalON" + digSrcIdx);
                if (property != null)
                {
                    property.RemotePropertyAdded -= OnOffRemotePropertyAdded;
                    property.RemotePropertyRemoved -= OnOffRemotePropertyRemoved;
                    property.RemotePanelObjectAdded -= OnOffRemotePanelObjectAdded;
                    property.RemotePanelObjectRemoved -= OnOffRemotePanelObjectRemoved;
                }

                var prop2 = Node.GetProperty("digitalOFF" + digSrcIdx);
                if (prop2 != null)
                {
                    prop2.RemotePropertyAdded -= OnOffRemotePropertyAdded;
                    prop2.RemotePropertyRemoved -= OnOffRemotePropertyRemoved;
                    prop2.RemotePanelObjectAdded -= OnOffRemotePanelObjectAdded;
                    prop2.RemotePanelObjectRemoved -= OnOffRemotePanelObjectRemoved;
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Per-control setup hook. Test A buttons get press and release handlers, test B buttons
        /// get a press handler only, and all other controls go to the base form's setup. Each
        /// handler is removed before it is added, so running this again for the same button still
        /// leaves one subscription.
        /// </summary>
        protected override void InitializeGUIComponents(Control control)
        {
            if (triggerControls.IsTestA(control))
            {
                if (control is Button testA)
                {
                    testA.MouseDown -= OnTestAMouseDown;
                    testA.MouseDown += OnTestAMouseDown;
                    testA.MouseUp -= OnTestAMouseUp;
                    testA.MouseUp += OnTestAMouseUp;
                }
            }
            else if (triggerControls.IsTestB(control))
            {
                if (control is Button testB)
                {
                    testB.MouseDown -= OnTestBMouseDown;
                    testB.MouseDown += OnTestBMouseDown;
                }
            }
            else
            {
                base.InitializeGUIComponents(control);
            }
        }

        /// <summary>
        /// The four remote-link handlers below share one body. They take the trigger number from
        /// the owning property's name via ParseControlIndex, then refresh that trigger's test
        /// buttons and rebuild every trigger's on/off summary. Events whose owner is not a
        /// CreatorProperty are ignored.
        /// </summary>
        private void OnOffRemotePropertyAdded(object sender, RemotePropertyEventArgs args)
        {
            if (args == null)
                return;

            CreatorProperty ownerProp = args.OwnerObject as CreatorProperty;
            if (ownerProp == null)
                return;

            int index = LogicModuleNode.ParseControlIndex(ownerProp.Name);
            UpdateInputModeControls(index);
            UpdateTriggerLabels();
        }

        private void OnOffRemotePropertyRemoved(object sender, RemotePropertyEventArgs args)
        {
            if (args == null)
                return;

            CreatorProperty ownerProp = args.OwnerObject as CreatorProperty;
            if (ownerProp == null)
                return;

            int index = LogicModuleNode.ParseControlIndex(ownerProp.Name);
            UpdateInputModeControls(index);
            UpdateTriggerLabels();
        }

        private void OnOffRemotePanelObjectAdded(object sender, RemotePanelObjectEventArgs args)
        {
            if (args == null)
                return;

            CreatorProperty ownerProp = args.OwnerObject as CreatorProperty;
            if (ownerProp == null)
                return;

            int index = LogicModuleNode.ParseControlIndex(ownerProp.Name);
            UpdateInputModeControls(index);
            UpdateTriggerLabels();
        }

        private void OnOffRemotePanelObjectRemoved(object sender, RemotePanelObjectEventArgs args)
        {
            if (args == null)
                return;

            CreatorProperty ownerProp = args.OwnerObject as CreatorProperty;
            if (ownerProp == null)
                return;

            int index = LogicModuleNode.ParseControlIndex(ownerProp.Name);
            UpdateInputModeControls(index);
            UpdateTriggerLabels();
        }

        /// <summary>
        /// Updates the (dis)able status of the test buttons when a digital, digitalON
        /// or digitalOFF property changes remote connection mode.  
        /// </summary>
        private void UpdateInputModeControls(int controlIndex)
        {
            // The index is 1-based. Values outside 1..TriggerCount are ignored, for example 0, or
            // 3 when there are 2 triggers.
            int cnt = Node.TriggerCount;

            if (controlIndex < 1 || controlIndex > cnt)
                return;

            // This is a copy of the struct, but TestA and TestB are button references, so setting
            // Enabled below changes the real buttons.
            var ctrlStr = triggerControls.InputControls[controlIndex - 1];

            bool hasDigital = Node.GetProperty("digital" + controlIndex)?.HasRemote() == true;
            bool hasON = Node.GetProperty("digitalON" + controlIndex)?.HasRemote() == true;
            bool hasOFF = Node.GetProperty("digitalOFF" + controlIndex)?.HasRemote() == true;

            // Both test buttons of a trigger are enabled when at least one of its three digital
            // inputs has a remote link, and disabled when none does. A property the node lacks
            // counts as unlinked.
            if (hasDigital || hasON || hasOFF)
            {
                ctrlStr.TestA.Enabled = true;
                ctrlStr.TestB.Enabled = true;
            }
            else
            {
                ctrlStr.TestA.Enabled = false;
                ctrlStr.TestB.Enabled = false;
            }
        }

        /// <summary>
        /// Copies each trigger's "label" + n value into the form. Triggers without that property
        /// keep their current text.
        /// </summary>
        private void UpdateLabelValues()
        {
            for (int i = 0, cnt = Node.TriggerCount; i < cnt; i++)
            {
                int src = i + 1;
                string propName = "label" + src;
                CreatorProperty prop = Node.GetProperty(propName);
                if (prop != null)
                {
                    UpdateLabelValues(propName, prop.GetValueString());
                }
            }
        }

        /// <summary>
        /// Strips "label" from the name, so "label3" becomes "3", and passes that to the base
        /// FindControls. Only TextBox matches are updated, and only when their text differs, which
        /// avoids setting the same text again.
        /// </summary>
        private void UpdateLabelValues(string propName, string val)
        {
            if (propName.Contains("label"))
            {
                propName = propName.Replace("label", "");
                foreach (Control ctl in FindControls(propName))
                {
                    if (ctl is TextBox)
                    {
                        TextBox ctl2 = ctl as TextBox;
                        if (ctl2.Text != val)
                        {
                            ctl2.Text = val;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Adds the children of the node's trigger tree as top-level nodes; the root returned by
        /// CreateTriggerTreeNode is not shown itself. Context menus are turned off on those
        /// first-level nodes, and the Begin/EndUpdate pair wraps the additions.
        /// </summary>
        private void InitializeTreeView()
        {
            treeView = new CreatorTreeView
            {
                Dock = DockStyle.Fill
            };

            panelTree.Controls.Add(treeView);
            treeView.BeginUpdate();

            CreatorTreeNode root = Node.CreateTriggerTreeNode();

            // The triggers
            foreach (CreatorTreeNode node in root.Nodes)
            {
                node.AllowContextMenu = false;
            }

            // Copies root.Nodes into a TreeNode array so the whole set is added in one AddRange
            // call.
            treeView.Nodes.AddRange((TreeNode[])(new ArrayList(root.Nodes).ToArray(typeof(TreeNode))));
            treeView.EndUpdate();
        }

        /// <summary>
        /// values is read by trigger position from 0 and needs at least TriggerCount entries, or
        /// indexing throws. For example, values[1] == true colours trigger 2's indicator
        /// DodgerBlue.
        /// </summary>
        public void SetActivityValues(bool[] values)
        {
            for (int i = 0; i < Node.TriggerCount; i++)
            {
                activityLabels[i].BackColor = (values[i] ? onColor : offColor);
            }
        }

        /// <summary>
        /// Lays out one row per action in actionPanel, 25 pixels apart starting at y = 25, so
        /// action 3 (i = 2) sits at y = 75. Each row has a number badge at x = 11, a state button
        /// at x = 38 and a label box at x = 96. Names and Tags carry the 1-based action number.
        /// </summary>
        private void InitActionControls()
        {
            int count = Node.ActionCount;

            actionButtons = new Button[count];
            actionLabels = new TextBox[count];

            for (int i = 0; i < count; i++)
            {
                Label labelIdx = new Label
                {
                    BackColor = Color.DarkSlateBlue,
                    Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, 0),
                    Location = new Point(11, 25 + i * 25),
                    ForeColor = SystemColors.Info,
                    Size = new Size(24, 17),
                    Text = (i + 1).ToString(),
                    TextAlign = ContentAlignment.MiddleCenter
                };

                actionPanel.Controls.Add(labelIdx);

                TextBox editLabel = new TextBox
                {
                    BackColor = System.Drawing.Color.Lavender,
                    Location = new System.Drawing.Point(96, 25 + i * 25),
                    Name = "actionLabel" + (i + 1),
                    Tag = "actionLabel" + (i + 1),
                    Size = new System.Drawing.Size(182, 20)
                };

                actionPanel.Controls.Add(editLabel);
                actionLabels[i] = editLabel;

                Button buttonState = new Button
                {
                    BackColor = System.Drawing.Color.Lavender,
                    Font = new System.Drawing.Font("Arial", 6.25F),
                    Name = "actionState" + (i + 1),
                    Tag = "actionState" + (i + 1),
                    UseVisualStyleBackColor = false,
                    TabIndex = 3,
                    Size = new System.Drawing.Size(50, 21),
                    Text = "OFF",
                    Location = new Point(38, 25 + i * 25)
                };

                actionPanel.Controls.Add(buttonState);
                actionButtons[i] = buttonState;
            }
        }

        /// <summary>
        /// Builds one trigger row per trigger in panelButtons, 25 pixels apart from y = 30. Each
        /// row holds a number badge, an activity indicator, a trigger label, and test buttons A
        /// ("ON") and B ("OFF") at x = 253 and x = 283. It also adds "On:" and "Off:" summary
        /// labels to panelBody, 48 pixels apart from y = 182.
        /// </summary>
        private void InitTriggerControls()
        {
            int count = Node.TriggerCount;
            // Sized before the loop so that each row can store its test buttons by index.
            triggerControls = new TriggerControlSet(count);

            activityLabels = new Label[count];
            triggerLabels = new Label[count];
            triggerIndexLabels = new Label[count];
            onTriggerLabels = new Label[count];
            offTriggerLabels = new Label[count];

            for (int i = 0; i < count; i++)
            {
                Label labelIdx = new Label
                {
                    BackColor = Color.DarkSlateBlue,
                    Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, 0),
                    Location = new Point(4, 30 + i * 25),
                    ForeColor = SystemColors.Info,
                    Size = new Size(24, 17),
                    Text = (i + 1).ToString(),
                    TextAlign = ContentAlignment.MiddleCenter
                };

                panelButtons.Controls.Add(labelIdx);
                triggerIndexLabels[i] = labelIdx;

                Label labelActivity = new Label
                {
                    BackColor = Color.Lavender,
                    BorderStyle = BorderStyle.Fixed3D,
                    Location = new Point(28, 30 + i * 25),
                    Name = "activityLabel" + (i + 1),
                    Size = new Size(28, 18)
                };

                panelButtons.Controls.Add(labelActivity);
                activityLabels[i] = labelActivity;

                Label labelTrigger = new Label
                {
                    Name = "triggerLabel" + (i + 1),
                    Size = new Size(182, 20),
                    Tag = "triggerLabel" + (i + 1),
                    BackColor = System.Drawing.Color.Lavender,
                    Location = new System.Drawing.Point(65, 29 + 25 * i)
                };

                panelButtons.Controls.Add(labelTrigger);
                triggerLabels[i] = labelTrigger;

                Button buttonTestA = new Button
                {
                    BackColor = Color.Transparent,
                    Font = new Font("Arial", 6.25F),
                    Tag = "testButtonA" + (i + 1),
                    UseVisualStyleBackColor = false,
                    TabIndex = 3,
                    Size = new Size(28, 20),
                    Name = "testButtonA" + (i + 1),
                    Location = new Point(253, 29 + i * 25),
                    Text = "ON"
                };

                panelButtons.Controls.Add(buttonTestA);
                // Assigning through an array element changes the stored struct in place; the same
                // line on a List of structs would not compile.
                triggerControls.InputControls[i].TestA = buttonTestA;

                Button buttonTestB = new Button
                {
                    Tag = "testButtonB" + (i + 1),
                    BackColor = Color.Transparent,
                    Font = new Font("Arial", 6.25F),
                    UseVisualStyleBackColor = false,
                    TabIndex = 3,
                    Size = new Size(28, 20),
                    Name = "testButtonB" + (i + 1),
                    Location = new Point(283, 29 + i * 25),
                    Text = "OFF"
                };

                panelButtons.Controls.Add(buttonTestB);
                triggerControls.InputControls[i].TestB = buttonTestB;

                System.Windows.Forms.Label onLabel = new System.Windows.Forms.Label
                {
                    AutoSize = true,
                    Location = new System.Drawing.Point(25, 182 + 48 * i),
                    Name = "onStateLabel" + (i + 1),
                    Size = new System.Drawing.Size(24, 14),
                    Text = "On:"
                };
                panelBody.Controls.Add(onLabel);

                System.Windows.Forms.Label onTrigger = new Label
                {
                    AutoSize = true,
                    Location = new System.Drawing.Point(55, 182 + 48 * i),
                    Name = "onTriggerLabel" + (i + 1),
                    Tag = "onTriggerLabel" + (i + 1),
                    Size = new System.Drawing.Size(84, 14),
                    Text = string.Empty,
                };
                panelBody.Controls.Add(onTrigger);
                onTriggerLabels[i] = onTrigger;

                System.Windows.Forms.Label offLabel = new System.Windows.Forms.Label
                {
                    AutoSize = true,
                    Location = new System.Drawing.Point(330, 182 + 48 * i),
                    Name = "offStateLabel" + (i + 1),
                    Size = new System.Drawing.Size(24, 14),
                    Text = "Off:"
                };
                panelBody.Controls.Add(offLabel);

                System.Windows.Forms.Label offTrigger = new Label
                {
                    AutoSize = true,
                    Location = new System.Drawing.Point(360, 182 + 48 * i),
                    Name = "offTriggerLabel" + (i + 1),
                    Tag = "offTriggerLabel" + (i + 1),
                    Size = new System.Drawing.Size(84, 14),
                    Text = string.Empty
                };
                panelBody.Controls.Add(offTrigger);
                offTriggerLabels[i] = offTrigger;
            }
        }

        /// <summary>
        /// Rebuilds both summary labels for every trigger from scratch. Each linked ParameterSet
        /// panel object adds its LabelString on its own line, and each remote property adds "owner
        /// node label, display name". For example, a link from output "Out" of a node labelled
        /// "Door" adds the line "Door, Out". Panel objects that are not ParameterSets, and links
        /// with no source property, are skipped.
        /// </summary>
        private void UpdateTriggerLabels()
        {
            for (int i = 0; i < Node.TriggerCount; i++)
            {
                int srcIdx = i + 1;
                var propOn = Node.GetProperty("digitalON" + srcIdx);

                Label onLabel = onTriggerLabels[i];
                Label offLabel = offTriggerLabels[i];

                onLabel.Text = "";
                offLabel.Text = "";

                // The digitalON + n property is used without a null check here, so every trigger
                // is expected to have it; the same holds for digitalOFF below.
                if (propOn.GetRemotePanelObjects().Any())
                {
                    foreach (var remote in propOn.GetRemotePanelObjects())
                    {
                        ParameterSet set = remote.SrcPanelObject as ParameterSet;
                        if (set == null)
                            continue;

                        onLabel.Text = onLabel.Text + set.LabelString + "\n";
                    }
                }

                if (propOn.GetRemoteProperties().Any())
                {
                    foreach (var remote in propOn.GetRemoteProperties())
                    {
                        NodeProperty src = remote.SrcProperty;

                        if (src == null)
                            continue;

                        onLabel.Text = onLabel.Text + src.OwnerNode.LabelString + ", " + src.DisplayName + "\n";
                    }
                }

                CreatorProperty propOff = Node.GetProperty("digitalOFF" + srcIdx);

                if (propOff.GetRemotePanelObjects().Any())
                {
                    foreach (var remote in propOff.GetRemotePanelObjects())
                    {
                        PanelObject panelObject = remote.SrcPanelObject;
                        if (!(panelObject is ParameterSet))
                            continue;
                        offLabel.Text = offLabel.Text + ((ParameterSet)panelObject).LabelString + "\n";
                    }
                }

                if (propOff.GetRemoteProperties().Any())
                {
                    foreach (var remote in propOff.GetRemoteProperties())
                    {
                        var src = remote.SrcProperty;

                        if (src == null)
                            continue;

                        offLabel.Text = offLabel.Text + src.OwnerNode.LabelString + ", " + src.DisplayName + "\n";
                    }
                }
            }
        }

        /// <summary>
        /// Pressing test A drives the trigger's state to true through the node. The index comes
        /// from ControlIndexOf, so it is 1-based, or -1 for a button not in the set.
        /// </summary>
        private void OnTestAMouseDown(object sender, MouseEventArgs args)
        {
            Button button = sender as Button;
            if (button == null)
                return;
            int index = triggerControls.ControlIndexOf(button);
            Node.SetTriggerPropState(index, true, true);
        }

        /// <summary>
        /// Release of test A looks up the "digital" + n property for the same 1-based trigger
        /// number and calls HasRemote on it; the result is not used.
        /// </summary>
        private void OnTestAMouseUp(object sender, MouseEventArgs args)
        {
            Button button = sender as Button;
            if (button == null)
                return;
            int index = triggerControls.ControlIndexOf(button);
            var prop = Node.GetProperty("digital" + index);
            if (prop != null)
            {
                prop.HasRemote();
            }
        }

        /// <summary>
        /// Pressing test B drives the trigger's state to false. Test B has no release handler.
        /// </summary>
        private void OnTestBMouseDown(object sender, MouseEventArgs args)
        {
            Button button = sender as Button;
            if (button == null)
                return;
            int index = triggerControls.ControlIndexOf(button);
            Node.SetTriggerPropState(index, false, true);
        }

        /// <summary>
        /// Handles only changes on this form's own node that carry a property. Names like "label12"
        /// go to the label refresh, which uses the event's new value; names starting with
        /// "actionState" update the matching action button; everything else goes to the base form.
        /// </summary>
        protected override void OnPropertyChanged(object sender, CreatorPropertyEventArgs args)
        {
            if (args == null || args.OwnerObject == null)
                return;

            if (!Equals(args.OwnerObject, OwnerNode) || args.Property == null)
                return;

            // The anchored pattern matches "label" followed only by digits, so "label2" matches,
            // while "labelX" and "mylabel2" fall through to the base handler.
            if (Regex.IsMatch(args.Property.Name, "^label[0-9]+$"))
            {
                UpdateLabelValues(args.Property.Name, (string)args.NewValue);
            }
            else if (args.Property.Name.StartsWith("actionState"))
            {
                int index;

                // For "actionState4" the remainder "4" parses to 4, which is button slot 3. If the
                // remainder is not a number, the event is dropped and is not passed to the base
                // handler either.
                if (int.TryParse(args.Property.Name.Replace("actionState", string.Empty), out index))
                {
                    UpdateActionButton(index, (bool)args.Property.GetValue());
                }
            }
            else
            {
                base.OnPropertyChanged(sender, args);
            }
        }

        /// <summary>
        /// index is the 1-based action number; 0 or a value above ActionCount throws. On shows an
        /// orange button with text "ON" and ImageIndex 1, off shows a transparent button with text
        /// "OFF" and ImageIndex 0.
        /// </summary>
        private void UpdateActionButton(int index, bool value)
        {
            Button b = actionButtons[index - 1];

            if (value == true)
            {
                b.ImageIndex = 1;
                b.BackColor = System.Drawing.Color.Orange;
                b.Text = "ON";
            }
            else
            {
                b.ImageIndex = 0;
                b.BackColor = System.Drawing.Color.Transparent;
                b.Text = "OFF";
            }
        }

        #region Generated by Designer

        /// <summary>
        /// Designer layout for the fixed parts of the window. Here panelHeader and panelBody come
        /// from the base form. panelTree starts hidden, and textBox1 is tagged "mainScript". The
        /// dynamic trigger and action rows are added later by the Init methods.
        /// </summary>
        private void InitializeComponent()
        {
            this.panelTree = new System.Windows.Forms.Panel();
            this.label7 = new System.Windows.Forms.Label();
            this.panelSep5 = new System.Windows.Forms.Panel();
            this.labelTest = new System.Windows.Forms.Label();
            this.labelLabel = new System.Windows.Forms.Label();
            this.labelActivity = new System.Windows.Forms.Label();
            this.panelButtons = new System.Windows.Forms.Panel();
            this.actionPanel = new System.Windows.Forms.Panel();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.panelHeader.SuspendLayout();
            this.panelBody.SuspendLayout();
            this.panelButtons.SuspendLayout();
            this.actionPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelBody
            // 
            this.panelBody.Controls.Add(this.textBox1);
            this.panelBody.Controls.Add(this.actionPanel);
            this.panelBody.Controls.Add(this.panelTree);
            this.panelBody.Controls.Add(this.panelButtons);
            // 
            // panelTree
            // 
            this.panelTree.BackColor = System.Drawing.Color.Transparent;
            this.panelTree.Location = new System.Drawing.Point(320, 169);
            this.panelTree.Name = "panelTree";
            this.panelTree.Size = new System.Drawing.Size(361, 184);
            this.panelTree.TabIndex = 1000;
            this.panelTree.Visible = false;
            // 
            // label7
            // 
            this.label7.Location = new System.Drawing.Point(170, 6);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(38, 16);
            this.label7.TabIndex = 1036;
            this.label7.Text = "Label";
            this.label7.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // panelSep5
            // 
            this.panelSep5.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.panelSep5.Location = new System.Drawing.Point(350, 35);
            this.panelSep5.Name = "panelSep5";
            this.panelSep5.Size = new System.Drawing.Size(1, 106);
            this.panelSep5.TabIndex = 0;
            // 
            // labelTest
            // 
            this.labelTest.BackColor = System.Drawing.Color.DarkSlateBlue;
            this.labelTest.ForeColor = System.Drawing.SystemColors.Info;
            this.labelTest.Location = new System.Drawing.Point(268, 10);
            this.labelTest.Name = "labelTest";
            this.labelTest.Size = new System.Drawing.Size(38, 16);
            this.labelTest.TabIndex = 0;
            this.labelTest.Text = "Test";
            this.labelTest.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelLabel
            // 
            this.labelLabel.BackColor = System.Drawing.Color.DarkSlateBlue;
            this.labelLabel.ForeColor = System.Drawing.SystemColors.Info;
            this.labelLabel.Location = new System.Drawing.Point(139, 10);
            this.labelLabel.Name = "labelLabel";
            this.labelLabel.Size = new System.Drawing.Size(38, 16);
            this.labelLabel.TabIndex = 184;
            this.labelLabel.Text = "Label";
            this.labelLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelActivity
            // 
            this.labelActivity.AutoSize = true;
            this.labelActivity.BackColor = System.Drawing.Color.DarkSlateBlue;
            this.labelActivity.ForeColor = System.Drawing.SystemColors.Info;
            this.labelActivity.Location = new System.Drawing.Point(19, 10);
            this.labelActivity.Name = "labelActivity";
            this.labelActivity.Size = new System.Drawing.Size(43, 14);
            this.labelActivity.TabIndex = 185;
            this.labelActivity.Text = "Activity";
            this.labelActivity.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // panelButtons
            // 
            this.panelButtons.AutoScroll = true;
            this.panelButtons.BackColor = System.Drawing.Color.DarkSlateBlue;
            this.panelButtons.Controls.Add(this.labelActivity);
            this.panelButtons.Controls.Add(this.labelLabel);
            this.panelButtons.Controls.Add(this.labelTest);
            this.panelButtons.Controls.Add(this.panelSep5);
            this.panelButtons.Location = new System.Drawing.Point(298, 1);
            this.panelButtons.Name = "panelButtons";
            this.panelButtons.Size = new System.Drawing.Size(402, 162);
            this.panelButtons.TabIndex = 101;
            // 
            // actionPanel
            // 
            this.actionPanel.AutoScroll = true;
            this.actionPanel.Controls.Add(this.label7);
            this.actionPanel.Location = new System.Drawing.Point(7, 1);
            this.actionPanel.Name = "actionPanel";
            this.actionPanel.Size = new System.Drawing.Size(287, 161);
            this.actionPanel.TabIndex = 1037;
            // 
            // textBox1
            // 
            this.textBox1.Location = new System.Drawing.Point(33, 369);
            this.textBox1.Multiline = true;
            this.textBox1.Name = "textBox1";
            this.textBox1.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.textBox1.Size = new System.Drawing.Size(616, 148);
            this.textBox1.TabIndex = 1038;
            this.textBox1.Tag = "mainScript";
            // 
            // LogicForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(700, 584);
            this.Name = "LogicForm";
            this.Text = "Logic Form";
            this.panelHeader.ResumeLayout(false);
            this.panelBody.ResumeLayout(false);
            this.panelBody.PerformLayout();
            this.panelButtons.ResumeLayout(false);
            this.panelButtons.PerformLayout();
            this.actionPanel.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
    }

    /// <summary>
    /// The pair of test buttons for one trigger. It is a struct, but both members are button
    /// references, so a copy still points at the same buttons.
    /// </summary>
    internal struct TriggerControlStruct
    {
        public Button TestA { get; set; }
        public Button TestB { get; set; }
    }

    /// <summary>
    /// Fixed-size table of test-button pairs, one per trigger, created empty and filled by
    /// InitTriggerControls.
    /// </summary>
    internal class TriggerControlSet
    {
        public TriggerControlStruct[] InputControls { get; private set; }

        public TriggerControlSet(int controlCount)
        {
            this.InputControls = new TriggerControlStruct[controlCount];
            for (int i = 0; i < controlCount; i++)
            {
                this.InputControls[i] = new TriggerControlStruct();
            }
        }

        /// <summary>
        /// True when the control is the test A button of any trigger. The comparison is by
        /// reference, because Control does not overload ==.
        /// </summary>
        public bool IsTestA(Control control)
        {
            return this.InputControls.Any(inputControls => inputControls.TestA == control);
        }

        public bool IsTestB(Control control)
        {
            return this.InputControls.Any(inputControls => inputControls.TestB == control);
        }

        /// <summary>
        /// Returns the 1-based trigger number whose A or B button is the given control, or -1 when
        /// there is none. For example, the B button stored in slot 0 gives 1.
        /// </summary>
        public int ControlIndexOf(Control control)
        {
            for (int i = 0; i < this.InputControls.Length; i++)
            {
                if (this.InputControls[i].TestA == control)
                    return i + 1;
                if (this.InputControls[i].TestB == control)
                    return i + 1;
            }
            return -1;
        }
    }
}

#endregion
