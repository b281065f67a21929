/*
 * A Windows Forms editor for a VirtualGPI node that builds one row of controls per trigger. Each
 * row has an index label, an activity swatch, a label box and ON, OFF and Pulse test buttons, and
 * a tree of the node's trigger nodes sits below the rows. For each trigger N the form listens for
 * remote links being added to or removed from the digitalN, digitalONN and digitalOFFN properties.
 * A row's test buttons are enabled only while at least one of those three has a remote. Changes to
 * triggerStateN properties recolour the matching swatch. Pressing a test button sets the trigger's
 * state on the node, and Pulse also sends a pulse command. Control indexes are 1-based throughout,
 * while the row arrays are 0-based.
 */
using System;
using System.Linq;
using System.Drawing;
using System.Windows.Forms;
using System.Collections;
using System.Collections.Generic;

using Norvivex.Creator.Forms;
using Norvivex.Creator.Properties;
using Norvivex.Creator.PanelObjects;
using Norvivex.Creator.Tree;

namespace Norvivex.Creator.Nodes.Logic.Views
{
    public class VirtualGPIForm : AbstractForm
    {
        /// <summary>
        /// These parallel arrays each have TriggerCount entries. Entry i belongs to trigger i + 1.
        /// </summary>
        private System.Windows.Forms.Label[] activityLabels;
        private System.Windows.Forms.Label[] triggerIndexLabels;
        private CreatorTreeView treeView;
        /// <summary>
        /// Holds the three test buttons of every row and maps a button back to its 1-based trigger
        /// index.
        /// </summary>
        private TriggerControlSetB triggerControls;
        private System.Windows.Forms.TextBox[] triggerLabels;

        public VirtualGPI Node
        {
            get { return OwnerNode as VirtualGPI; }
        }

        /// <summary>
        /// Swatch colour for a false trigger state. onColor is used for true.
        /// </summary>
        private readonly Color offColor = Color.Lavender;
        private readonly Color onColor = Color.Orange;

        public VirtualGPIForm(VirtualGPI ownerNode)
            : base(ownerNode, true)
        {
            //initialize form related components
            InitializeComponent();
            // The row controls must exist before InitializeGUIComponents runs, because the
            // per-control override only recognises test buttons already stored in triggerControls.
            InitializeTreeView();
            InitTriggerControls();
            InitializeGUIComponents();

            var numControls = Node.TriggerCount;
            for (var index = 0; index < numControls; ++index)
            {
                int controlIndex = index + 1;
                // A missing property is skipped. Its row then depends only on the remaining
                // properties when the buttons are enabled.
                CreatorProperty digitalProperty = Node.GetProperty(string.Format("digital{0}", controlIndex));
                if (digitalProperty != null)
                {
                    digitalProperty.RemotePropertyAdded += OnOffRemotePropertyAdded;
                    digitalProperty.RemotePropertyRemoved += OnOffRemotePropertyRemoved;
                    digitalProperty.RemotePanelObjectAdded += OnOffRemotePanelObjectAdded;
                    digitalProperty.RemotePanelObjectRemoved += OnOffRemotePanelObjectRemoved;
                }

                CreatorProperty onProperty = Node.GetProperty(string.Format("digitalON{0}", controlIndex));
                if (onProperty != null)
                {
                    onProperty.RemotePropertyAdded += OnOffRemotePropertyAdded;
                    onProperty.RemotePropertyRemoved += OnOffRemotePropertyRemoved;
                    onProperty.RemotePanelObjectAdded += OnOffRemotePanelObjectAdded;
                    onProperty.RemotePanelObjectRemoved += OnOffRemotePanelObjectRemoved;
                }

                CreatorProperty offProperty = Node.GetProperty(string.Format("digitalOFF{0}", controlIndex));
                if (offProperty != null)
                {
                    offProperty.RemotePropertyAdded += OnOffRemotePropertyAdded;
                    offProperty.RemotePropertyRemoved += OnOffRemotePropertyRemoved;
                    offProperty.RemotePanelObjectAdded += OnOffRemotePanelObjectAdded;
                    offProperty.RemotePanelObjectRemoved += OnOffRemotePanelObjectRemoved;
                }

                // Sets each row's initial enabled state from the links present when the form
                // opens, since the event handlers only react to later changes.
                UpdateInputModeControls(controlIndex);
            }

            //show the tree after construction is complete to avoid flickering
            panelTree.Visible = true;
        }

        /// <summary>
        /// Unhooks the handlers attached in the constructor, so the node's properties hold no
        /// references to a disposed form. The "digital" property handlers are detached here as well.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The property names here match the constructor, so every handler attached there is
            // removed. Removing a handler that was never attached has no effect.
            var numControls = Node.TriggerCount;
            for (var index = 0; index < numControls; ++index)
            {
                int controlIndex = index + 1;

                CreatorProperty digitalProperty = Node.GetProperty(string.Format("digital{0}", controlIndex));
                if (digitalProperty != null)
                {
                    digitalProperty.RemotePropertyAdded -= OnOffRemotePropertyAdded;
                    digitalProperty.RemotePropertyRemoved -= OnOffRemotePropertyRemoved;
                    digitalProperty.RemotePanelObjectAdded -= OnOffRemotePanelObjectAdded;
                    digitalProperty.RemotePanelObjectRemoved -= OnOffRemotePanelObjectRemoved;
                }

                CreatorProperty onProperty = Node.GetProperty(string.Format("digitalON{0}", controlIndex));
                if (onProperty != null)
                {
                    onProperty.RemotePropertyAdded -= OnOffRemotePropertyAdded;
                    onProperty.RemotePropertyRemoved -= OnOffRemotePropertyRemoved;
                    onProperty.RemotePanelObjectAdded -= OnOffRemotePanelObjectAdded;
                    onProperty.RemotePanelObjectRemoved -= OnOffRemotePanelObjectRemoved;
                }

                CreatorProperty offProperty = Node.GetProperty(string.Format("digitalOFF{0}", controlIndex));
                if (offProperty != null)
                {
                    offProperty.RemotePropertyAdded -= OnOffRemotePropertyAdded;
                    offProperty.RemotePropertyRemoved -= OnOffRemotePropertyRemoved;
                    offProperty.RemotePanelObjectAdded -= OnOffRemotePanelObjectAdded;
                    offProperty.RemotePanelObjectRemoved -= OnOffRemotePanelObjectRemoved;
                }
            }
            base.Dispose(disposing);
        }

        protected override void InitializeGUIComponents(System.Windows.Forms.Control control)
        {
            // The -= before each += keeps one subscription per button if this is called again for
            // the same control. Only TestA also handles MouseUp.
            if (triggerControls.IsTestA(control))
            {
                var button = control as System.Windows.Forms.Button;
                if (button != null)
                {
                    button.MouseDown -= OnTestAMouseDown;
                    button.MouseDown += OnTestAMouseDown;
                    button.MouseUp -= OnTestAMouseUp;
                    button.MouseUp += OnTestAMouseUp;
                }
            }
            else if (triggerControls.IsTestB(control))
            {
                var button = control as System.Windows.Forms.Button;
                if (button != null)
                {
                    button.MouseDown -= OnTestBMouseDown;
                    button.MouseDown += OnTestBMouseDown;
                }
            }
            else if (triggerControls.IsTestPulse(control))
            {
                var button = control as System.Windows.Forms.Button;
                if (button != null)
                {
                    button.MouseDown -= OnTestPulseMouseDown;
                    button.MouseDown += OnTestPulseMouseDown;
                }
            }
            else
            {
                // Controls that are not test buttons get the base form's handling.
                base.InitializeGUIComponents(control);
            }
        }

        private void InitializeTreeView()
        {
            treeView = new CreatorTreeView();
            treeView.Dock = DockStyle.Fill;
            panelTree.Controls.Add(treeView);

            // BeginUpdate and EndUpdate suppress redrawing while the nodes are added.
            treeView.BeginUpdate();
            var triggerNode = Node.CreateTriggerTreeNode();
            //dont allow the delete context menu items as triggers cant be removed
            foreach (CreatorTreeNode node in triggerNode.Nodes)
            {
                // This is set before the nodes move into treeView, so none of them offers a
                // context menu.
                node.AllowContextMenu = false;
            }
            // The child nodes are copied into a TreeNode[] first, because AddRange needs an array
            // and does not take the other node's collection.
            treeView.Nodes.AddRange(new ArrayList(triggerNode.Nodes).ToArray(typeof(TreeNode)) as TreeNode[]);
            treeView.EndUpdate();
        }

        /// <summary>
        /// values must hold at least TriggerCount entries, or the loop throws
        /// IndexOutOfRangeException. true shows onColor and false shows offColor.
        /// </summary>
        public void SetActivityValues(bool[] values)
        {
            for (int index = 0; index < Node.TriggerCount; ++index)
            {
                activityLabels[index].BackColor = values[index] ? onColor : offColor;
            }
        }

        private void InitTriggerControls()
        {
            var numControls = Node.TriggerCount;
            triggerControls = new TriggerControlSetB(numControls);
            activityLabels = new System.Windows.Forms.Label[numControls];
            triggerLabels = new System.Windows.Forms.TextBox[numControls];
            triggerIndexLabels = new System.Windows.Forms.Label[numControls];

            // Each row is 25 px tall under a 24 px header, and the panel is capped at 224 px, so
            // beyond 8 rows panelButtons scrolls (AutoScroll). With 4 triggers it is 124 px tall,
            // the tree is max(180, 72) = 180 px and the form is 56 + 124 + 180 = 360 px.
            int buttonPanelHeight = Math.Min(224, 24 + 25 * numControls);
            panelButtons.Size = new Size(380, buttonPanelHeight);
            panelTree.Size = new Size(378, Math.Max(180, 18 * numControls));

            // The tree starts directly below the button panel. These sizes replace the ones set in
            // InitializeComponent.
            panelTree.Location = new Point(7, 8 + buttonPanelHeight);
            Size = new Size(392, 56 + panelButtons.Height + panelTree.Height);

            // Row i is placed at y = 30 + 25·i for labels and 29 + 25·i for the text box and
            // buttons, below the column headings at y = 8.
            for (int index = 0; index < numControls; ++index)
            {
                //set up all the buttons to pass their index to the handler
                System.Windows.Forms.Label indexLabel = new System.Windows.Forms.Label()
                {
                    Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0))),
                    Location = new Point(4, 30 + (index * 25)),
                    Size = new Size(24, 17),
                    Text = (index + 1).ToString(),
                    TextAlign = ContentAlignment.MiddleCenter
                };
                panelButtons.Controls.Add(indexLabel);
                triggerIndexLabels[index] = indexLabel;

                bool state = false;
                CreatorProperty stateProperty;
                // The swatch starts from the current triggerStateN value. Without that property it
                // starts as offColor.
                if (Node.TryGetProperty(String.Format("triggerState{0}", index + 1), out stateProperty))
                {
                    state = (bool)stateProperty.GetValue();
                }

                System.Windows.Forms.Label activityLabel = new System.Windows.Forms.Label()
                {
                    BackColor = state ? onColor : offColor,
                    BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D,
                    Location = new System.Drawing.Point(28, 30 + (index * 25)),
                    Name = "activityLabel" + (index + 1),
                    Size = new System.Drawing.Size(28, 18)
                };
                panelButtons.Controls.Add(activityLabel);
                activityLabels[index] = activityLabel;

                System.Windows.Forms.TextBox triggerLabel = new System.Windows.Forms.TextBox()
                {
                    Name = "triggerLabel" + (index + 1),
                    Size = new System.Drawing.Size(182, 20),
                    Tag = "label" + (index + 1),
                    Location = new System.Drawing.Point(65, 29 + (25 * index))
                };
                panelButtons.Controls.Add(triggerLabel);
                triggerLabels[index] = triggerLabel;

                System.Windows.Forms.Button testButtonA = new System.Windows.Forms.Button()
                {
                    Font = new Font("Arial", 6.25f),
                    Tag = "testButtonA" + (index + 1),
                    TabIndex = 3,
                    Size = new System.Drawing.Size(28, 20),
                    Name = "testButtonA" + (index + 1),
                    Location = new System.Drawing.Point(253, 29 + (index * 25)),
                    Text = "ON"
                };
                panelButtons.Controls.Add(testButtonA);
                // This assigns through the array element, so the struct stored in InputControls is
                // changed in place. A copied local would leave the array untouched.
                triggerControls.InputControls[index].TestA = testButtonA;

                System.Windows.Forms.Button testButtonB = new System.Windows.Forms.Button()
                {
                    Tag = "testButtonB" + (index + 1),
                    Font = new Font("Arial", 6.25f),
                    TabIndex = 3,
                    Size = new System.Drawing.Size(28, 20),
                    Name = "testButtonB" + (index + 1),
                    Location = new System.Drawing.Point(283, 29 + (index * 25)),
                    Text = "OFF"
                };
                panelButtons.Controls.Add(testButtonB);
                triggerControls.InputControls[index].TestB = testButtonB;

                System.Windows.Forms.Button testButtonPulse = new System.Windows.Forms.Button()
                {
                    Tag = "testButtonPulse" + (index + 1),
                    Font = new Font("Arial", 8f),
                    TabIndex = 3,
                    Size = new System.Drawing.Size(48, 20),
                    Name = "testButtonPulse" + (index + 1),
                    Location = new System.Drawing.Point(313, 29 + (index * 25)),
                    Text = "Pulse"
                };
                panelButtons.Controls.Add(testButtonPulse);
                triggerControls.InputControls[index].TestPulseButton = testButtonPulse;
            }
        }

        /// <summary>
        /// args.OwnerObject is the node property whose link changed. The index ParseControlIndex
        /// takes from its name selects the row to re-evaluate. The other three link handlers do the
        /// same.
        /// </summary>
        private void OnOffRemotePanelObjectAdded(object sender, RemotePanelObjectEventArgs args)
        {
            if (args == null)
            {
                return;
            }

            var onProperty = args.OwnerObject as CreatorProperty;
            if (onProperty == null)
            {
                return;
            }

            var controlIndex = LogicModuleNode.ParseControlIndex(onProperty.Name);
            UpdateInputModeControls(controlIndex);
        }

        private void OnOffRemotePanelObjectRemoved(object sender, RemotePanelObjectEventArgs args)
        {
            if (args == null)
            {
                return;
            }

            var onProperty = args.OwnerObject as CreatorProperty;
            if (onProperty == null)
            {
                return;
            }

            var controlIndex = LogicModuleNode.ParseControlIndex(onProperty.Name);
            UpdateInputModeControls(controlIndex);
        }

        private void OnOffRemotePropertyAdded(object sender, RemotePropertyEventArgs args)
        {
            if (args == null)
            {
                return;
            }

            var onProperty = args.OwnerObject as CreatorProperty;
            if (onProperty == null)
            {
                return;
            }

            var controlIndex = LogicModuleNode.ParseControlIndex(onProperty.Name);
            UpdateInputModeControls(controlIndex);
        }

        private void OnOffRemotePropertyRemoved(object sender, RemotePropertyEventArgs args)
        {
            if (args == null)
            {
                return;
            }

            var onProperty = args.OwnerObject as CreatorProperty;
            if (onProperty == null)
            {
                return;
            }

            var controlIndex = LogicModuleNode.ParseControlIndex(onProperty.Name);
            UpdateInputModeControls(controlIndex);
        }

        private void UpdateInputModeControls(int controlIndex)
        {
            int numControls = Node.TriggerCount;
            // Indexes outside 1..TriggerCount are ignored, which covers properties whose names do
            // not map to a row.
            if (controlIndex < 1 || controlIndex > numControls)
            {
                return;
            }

            // A copy of the struct is fine here, because it only reads the button references it
            // holds.
            TriggerControlStructB triggerControl = triggerControls.InputControls[controlIndex - 1];
            bool isGpioConnected = Node.GetProperty(String.Format("digital{0}", controlIndex)).HasRemote();
            bool isOnConnected = Node.GetProperty(String.Format("digitalON{0}", controlIndex)).HasRemote();
            bool isOffConnected = Node.GetProperty(String.Format("digitalOFF{0}", controlIndex)).HasRemote();

            // Any one of the three links enables all three test buttons of the row. With none, all
            // three are disabled.
            if (isGpioConnected || isOnConnected || isOffConnected)
            {
                triggerControl.TestA.Enabled = true;
                triggerControl.TestB.Enabled = true;
                triggerControl.TestPulseButton.Enabled = true;
            }
            else
            {
                triggerControl.TestA.Enabled = false;
                triggerControl.TestB.Enabled = false;
                triggerControl.TestPulseButton.Enabled = false;
            }
        }

        protected override void OnPropertyChanged(object sender, CreatorPropertyEventArgs args)
        {
            // These early returns also skip base.OnPropertyChanged. Only changes on this form's
            // own node reach the base handling.
            if (args == null || args.OwnerObject == null)
            {
                return;
            }
            if (!args.OwnerObject.Equals(OwnerNode) || args.Property == null)
            {
                return;
            }
            int index;
            // Example: "triggerState3" becomes "3", so index 3 recolours activityLabels[2]. A name
            // whose suffix is not an integer is passed to the base only.
            if (args.Property.Name.StartsWith("triggerState") && int.TryParse(args.Property.Name.Replace("triggerState", string.Empty), out index))
            {
                UpdateActivityLabel(index, (bool)args.Property.GetValue());
            }
            base.OnPropertyChanged(sender, args);
        }

        private void OnTestAMouseDown(object sender, MouseEventArgs args)
        {
            var button = sender as System.Windows.Forms.Button;
            if (button == null)
            {
                return;
            }

            int controlIndex = triggerControls.ControlIndexOf(button);
            // ON sets the trigger's state to true and OFF sets it to false. ControlIndexOf gives
            // the 1-based row.
            Node.SetTriggerPropState(controlIndex, true, true);
        }

        private void OnTestAMouseUp(object sender, MouseEventArgs args)
        {
            var button = sender as System.Windows.Forms.Button;
            if (button == null)
            {
                return;
            }

            triggerControls.ControlIndexOf(button);
        }

        private void OnTestBMouseDown(object sender, MouseEventArgs args)
        {
            var button = sender as System.Windows.Forms.Button;
            if (button == null)
            {
                return;
            }

            int controlIndex = triggerControls.ControlIndexOf(button);
            Node.SetTriggerPropState(controlIndex, false, true);
        }

        private void OnTestPulseMouseDown(object sender, MouseEventArgs args)
        {
            var button = sender as System.Windows.Forms.Button;
            if (button == null)
            {
                return;
            }

            int controlIndex = triggerControls.ControlIndexOf(button);
            // Pulse sets the state to true first and then asks the node to send the pulse for the
            // same row.
            Node.SetTriggerPropState(controlIndex, true, true);
            Node.SendPulseCommand(controlIndex);
        }

        private void UpdateActivityLabel(int index, bool value)
        {
            // index is 1-based, as parsed from the property name.
            activityLabels[index - 1].BackColor = value ? onColor : offColor;
        }

        /// <summary>
        /// Creates the two panels and the column headings. panelHeader and panelBody are inherited
        /// from AbstractForm. panelTree stays hidden until the constructor finishes.
        /// </summary>
        private void InitializeComponent()
        {
            this.panelTree = new System.Windows.Forms.Panel();
            this.labelTest = new System.Windows.Forms.Label();
            this.labelLabel = new System.Windows.Forms.Label();
            this.labelActivity = new System.Windows.Forms.Label();
            this.panelButtons = new System.Windows.Forms.Panel();
            this.panelHeader.SuspendLayout();
            this.panelBody.SuspendLayout();
            this.panelButtons.SuspendLayout();
            this.SuspendLayout();
            //
            // panelBody
            //
            this.panelBody.Controls.Add(this.panelTree);
            this.panelBody.Controls.Add(this.panelButtons);
            //
            // panelTree
            //
            this.panelTree.BackColor = System.Drawing.Color.Transparent;
            this.panelTree.Location = new System.Drawing.Point(7, 173);
            this.panelTree.Name = "panelTree";
            this.panelTree.Size = new System.Drawing.Size(402, 193);
            this.panelTree.TabIndex = 1000;
            this.panelTree.Visible = false;
            //
            // labelTest
            //
            this.labelTest.Location = new System.Drawing.Point(287, 8);
            this.labelTest.Name = "labelTest";
            this.labelTest.Size = new System.Drawing.Size(38, 16);
            this.labelTest.TabIndex = 0;
            this.labelTest.Text = "Test";
            this.labelTest.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // labelLabel
            //
            this.labelLabel.Location = new System.Drawing.Point(139, 8);
            this.labelLabel.Name = "labelLabel";
            this.labelLabel.Size = new System.Drawing.Size(38, 16);
            this.labelLabel.TabIndex = 184;
            this.labelLabel.Text = "Label";
            this.labelLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // labelActivity
            //
            this.labelActivity.AutoSize = true;
            this.labelActivity.Location = new System.Drawing.Point(21, 8);
            this.labelActivity.Name = "labelActivity";
            this.labelActivity.Size = new System.Drawing.Size(38, 14);
            this.labelActivity.TabIndex = 185;
            this.labelActivity.Text = "Status";
            this.labelActivity.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // panelButtons
            //
            this.panelButtons.AutoScroll = true;
            this.panelButtons.BackColor = System.Drawing.Color.Transparent;
            this.panelButtons.Controls.Add(this.labelActivity);
            this.panelButtons.Controls.Add(this.labelLabel);
            this.panelButtons.Controls.Add(this.labelTest);
            this.panelButtons.Location = new System.Drawing.Point(7, 5);
            this.panelButtons.Name = "panelButtons";
            this.panelButtons.Size = new System.Drawing.Size(402, 162);
            this.panelButtons.TabIndex = 101;
            //
            // VirtualGPIForm
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(419, 413);
            this.Name = "VirtualGPIForm";
            this.Text = "Logic Form";
            this.panelHeader.ResumeLayout(false);
            this.panelBody.ResumeLayout(false);
            this.panelButtons.ResumeLayout(false);
            this.panelButtons.PerformLayout();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Panel panelTree;
        private System.Windows.Forms.Panel panelButtons;
        private System.Windows.Forms.Label labelActivity;
        private System.Windows.Forms.Label labelLabel;
        private System.Windows.Forms.Label labelTest;

        /// <summary>
        /// Holds one row's three test buttons. The buttons are references, so copies of the struct
        /// still point at the same controls.
        /// </summary>
        internal struct TriggerControlStructB
        {
            public System.Windows.Forms.Button TestA { get; set; }
            public System.Windows.Forms.Button TestB { get; set; }
            public System.Windows.Forms.Button TestPulseButton { get; set; }
        }

        internal class TriggerControlSetB
        {
            public TriggerControlStructB[] InputControls { get; private set; }

            public TriggerControlSetB(int controlCount)
            {
                // Each slot starts with null buttons until InitTriggerControls fills it.
                InputControls = new TriggerControlStructB[controlCount];
                for (int index = 0; index < controlCount; ++index)
                {
                    InputControls[index] = new TriggerControlStructB();
                }
            }

            /// <summary>
            /// The three Is checks compare control references against the buttons stored in every
            /// row.
            /// </summary>
            public bool IsTestA(System.Windows.Forms.Control control)
            {
                return InputControls.Any(inputControls => inputControls.TestA == control);
            }

            public bool IsTestB(System.Windows.Forms.Control control)
            {
                return InputControls.Any(inputControls => inputControls.TestB == control);
            }

            public bool IsTestPulse(System.Windows.Forms.Control control)
            {
                return InputControls.Any(inputControls => inputControls.TestPulseButton == control);
            }

            /// <summary>
            /// Returns the 1-based row owning the button, or -1 if no row holds it. For example,
            /// the Pulse button of the third row gives 3.
            /// </summary>
            public int ControlIndexOf(System.Windows.Forms.Control control)
            {
                for (int index = 0; index < InputControls.Length; ++index)
                {
                    if (InputControls[index].TestA == control)
                    {
                        return index + 1;
                    }
                    if (InputControls[index].TestB == control)
                    {
                        return index + 1;
                    }
                    if (InputControls[index].TestPulseButton == control)
                    {
                        return index + 1;
                    }
                }
                return -1;
            }
        }
    }
}
