/*
 * Provides the editing window for a Ducker node: its transfer-curve graph, its reduction meter and
 * the test and invert buttons of its logic output. The constructor builds the controls, subscribes
 * to remote-binding events on the digital1, digitalON1 and digitalOFF1 properties, and sets the
 * initial state of the buttons and graph. OnLoad registers the node for level monitoring, and
 * OnClosed unregisters it and removes the same event handlers. Property changes feed the meter,
 * the graph and the invert button. The test and invert buttons act through the Ducker's trigger
 * and logic-port methods, keyed on the triggerCondition1 value.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Norvivex.Creator.General;
using Norvivex.Creator.Properties;
using Norvivex.Creator.PanelObjects;
using Norvivex.Creator.Forms;
using Norvivex.Creator.Nodes.Logic;


namespace Norvivex.Creator.Nodes.SPModules.Views
{
    public partial class DuckerForm : AbstractForm
    {
        /// <summary>
        /// Fill colors for the activity indicator, chosen by SetActivityValue.
        /// </summary>
        private readonly Color onColor = Color.DodgerBlue;
        private readonly Color offColor = Color.LightGray;

        public DuckerForm(Ducker ownerNode) : base(ownerNode, true)
        {
            InitializeComponent();
            InitializeGUIComponents();

            // LED/Test Remote binding points
            CreatorProperty onoffProp = Node.GetProperty("digital1");
            // Any of the three bindings being added or removed re-runs UpdateInputModeControls, so
            // the test buttons follow the current remote wiring; a property the node lacks is
            // skipped.
            if (onoffProp != null)
            {
                onoffProp.RemotePropertyAdded += OnOffRemotePropertyChanged;
                onoffProp.RemotePropertyRemoved += OnOffRemotePropertyChanged;
                onoffProp.RemotePanelObjectAdded += OnOffRemotePanelObjectChanged;
                onoffProp.RemotePanelObjectRemoved += OnOffRemotePanelObjectChanged;
            }
            CreatorProperty onProp = Node.GetProperty("digitalON1");
            if (onProp != null)
            {
                onProp.RemotePropertyAdded += OnOffRemotePropertyChanged;
                onProp.RemotePropertyRemoved += OnOffRemotePropertyChanged;
                onProp.RemotePanelObjectAdded += OnOffRemotePanelObjectChanged;
                onProp.RemotePanelObjectRemoved += OnOffRemotePanelObjectChanged;
            }
            CreatorProperty offProp = Node.GetProperty("digitalOFF1");
            if (offProp != null)
            {
                offProp.RemotePropertyAdded += OnOffRemotePropertyChanged;
                offProp.RemotePropertyRemoved += OnOffRemotePropertyChanged;
                offProp.RemotePanelObjectAdded += OnOffRemotePanelObjectChanged;
                offProp.RemotePanelObjectRemoved += OnOffRemotePanelObjectChanged;
            }

            // Runs after InitializeComponent, because these methods write to controls that it
            // creates.
            UpdateInvertButton();
            UpdateGraph();

            UpdateInputModeControls();

            // Place ReductionMeter on top.
            reductionMeter.BringToFront();
            reductionMeter.Visible = true;

            // Hide the Logic Control if the node doesn't support it.
            if (!Node.OwnerSupportsLogic)
            {
                logicGroupBox.Visible = false;
            }
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            if (Node.NetworkNode != null)
            {
                // The ID comes from parsing NodeID; a non-numeric NodeID makes Int32.Parse throw.
                // OnClosed removes the module using the same parsed ID.
                Node.NetworkNode.AddLevelMonitorModule(Int32.Parse(Node.NodeID));
            }
        }

        protected override void OnClosed(EventArgs e)
        {
            base.OnClosed(e);
            // フォーム終了時、登録を解除
            if (Node.NetworkNode != null)
            {
                Node.NetworkNode.RemoveLevelMonitorModule(Int32.Parse(Node.NodeID));
            }
            // Detaches the handlers attached in the constructor, using the same three property
            // names, so the properties no longer call into this closed form.
            foreach (string propName in new[] { "digital1", "digitalON1", "digitalOFF1" })
            {
                CreatorProperty prop = Node.GetProperty(propName);
                if (prop != null)
                {
                    prop.RemotePropertyAdded -= OnOffRemotePropertyChanged;
                    prop.RemotePropertyRemoved -= OnOffRemotePropertyChanged;
                    prop.RemotePanelObjectAdded -= OnOffRemotePanelObjectChanged;
                    prop.RemotePanelObjectRemoved -= OnOffRemotePanelObjectChanged;
                }
            }
        }

        protected override void OnPropertyChanged(object sender, CreatorPropertyEventArgs args)
        {
            base.OnPropertyChanged(sender, args);
            if (args == null || args.Property == null) return;

            // ReductionMeter
            if (args.Property.Name == "reductionMeter")
            {
                // The meter level is taken from the value's string form, so the value must format
                // as text that Double.Parse accepts.
                reductionMeter.Level = Double.Parse(args.Property.GetValue().ToString());
            }

            // グラフはプロパティが変わるたびに描画し直す (スライダー操作中も含む)。
            UpdateGraph();

            UpdatePropertyControl(args.Property.Name);
        }

        private void UpdatePropertyControl(string propName)
        {
            if (propName.StartsWith("triggerCondition"))
            {
                this.UpdateInvertButton();
            }
        }

        public override void UpdateLevelMeter()
        {
            if (Node.ModuleLevelInfo == null || Node.ModuleLevelInfo.LevelValues == null)
            {
                reductionMeter.Level = 0;
            }
            else
            {
                // Each iteration overwrites Level, so the meter ends up showing the last entry in
                // LevelValues.
                foreach (float value in Node.ModuleLevelInfo.LevelValues)
                {
                    // Converts a linear value to dB: 1.0 gives 0, 0.5 gives about -6.02 and 0.1
                    // gives -20; a zero value gives negative infinity.
                    double valueDb = Math.Log10((double)value) * 20;
                    reductionMeter.Level = (double)valueDb;
                }
            }
        }

        /// <summary>
        /// Draws the static curve as two polylines: unity gain up to the threshold, a vertical drop
        /// by range, then unity gain offset by range. The reference line shows unity gain above the
        /// threshold.
        /// </summary>
        private void UpdateGraph()
        {
            Ducker node = Node;

            double threshold  = (double)node["threshold"];
            double range      = (double)node["range"];

            double xStart   = dataPlotter.XRangeStart;
            double xEnd     = dataPlotter.XRangeEnd;
            double yStart   = dataPlotter.YRangeStart;
            double yEnd     = dataPlotter.YRangeEnd;

            double[] wVertex0 = new double[] {xStart, threshold, threshold};
            double[] wVertex1;
            double[] wVertex2;
            double[] wVertex3;

            // This case applies when the drop would fall below the plot floor. With the designer
            // ranges of -80 to 0, a threshold of -40 and a range of -60 give -100. The drop stops
            // at -80, and the second segment runs from x = -40 + (-80 + 100) = -20 at y = -80 to
            // (0, -60).
            if (threshold + range < yStart)
            {
                wVertex1 = new double[] {yStart,            threshold,          yStart};
                wVertex2 = new double[] {threshold + (yStart - (threshold + range)), xEnd};
                wVertex3 = new double[] {yStart,            yEnd + range};
            }
            else
            {
                // For a threshold of -20 and a range of -30, the points are (-80,-80), (-20,-20)
                // and (-20,-50), followed by a segment from (-20,-50) to (0,-30).
                wVertex1 = new double[] {yStart, threshold, threshold + range};
                wVertex2 = new double[] {threshold,         xEnd};
                wVertex3 = new double[] {threshold + range, yEnd + range};
            }

            dataPlotter.XData1 = wVertex0;
            dataPlotter.YData1 = wVertex1;
            dataPlotter.XData2 = wVertex2;
            dataPlotter.YData2 = wVertex3;

            dataPlotter.XDataRef = new double[] { threshold, xEnd };
            dataPlotter.YDataRef = new double[] { threshold, yEnd };
            // When range is zero, the ducked curve lies on the unity line, so the reference line
            // is hidden.
            dataPlotter.VisibleRef = range != 0;

            dataPlotter.Refresh();
        }

        /// <summary>
        /// Null when the owner node is not a Ducker.
        /// </summary>
        public Ducker Node => OwnerNode as Ducker;

        #region logic mode functions

        private void OnTestAMouseDown(object sender, MouseEventArgs args)
        {
            CreatorProperty trigCond;
            if(Node.TryGetProperty("triggerCondition1", out trigCond))
            {
                // The ON button's action depends on trigger condition 1. With Above it sets the
                // override and starts a test trigger; with any other condition it turns the
                // trigger off. The OFF button does the reverse.
                if ((TriggerCondition)trigCond.GetValue() == TriggerCondition.Above)
                {
                    Node.SetTriggerOverride(1, true);
                    Node.TestTriggerOnDown(1);
                }
                else
                {
                    Node.TestTriggerOff(1);
                }
            }
        }

        private void OnTestAMouseUp(object sender, MouseEventArgs args)
        {
            // Called on every release of the ON button, whichever action the press took.
            Node.TestTriggerOnUp(1);
        }

        private void OnTestBMouseDown(object sender, MouseEventArgs args)
        {
            CreatorProperty trigCond;
            if(Node.TryGetProperty("triggerCondition1", out trigCond))
            {
                if ((TriggerCondition)trigCond.GetValue() == TriggerCondition.Above)
                {
                    Node.TestTriggerOff(1);
                }
                else
                {
                    Node.SetTriggerOverride(1, true);
                    Node.TestTriggerOnDown(1);
                }
            }
        }

        private void OnOffRemotePropertyChanged(object sender, RemotePropertyEventArgs args)
        {
            this.UpdateInputModeControls();
        }

        private void OnOffRemotePanelObjectChanged(object sender, RemotePanelObjectEventArgs args)
        {
            this.UpdateInputModeControls();
        }

        public void UpdateInputModeControls()
        {
            bool toggleSet, onSet, offSet;

            toggleSet = Node.GetProperty("digital1").HasRemote();
            onSet     = Node.GetProperty("digitalON1").HasRemote();
            offSet    = Node.GetProperty("digitalOFF1").HasRemote();

            // With any of the three remote bindings present, the ON and INVERT buttons are enabled
            // only while the IDE is offline. OFF additionally needs the digitalON1 or digitalOFF1
            // binding. With no binding, all three are disabled.
            if (toggleSet || onSet || offSet)
            {
                buttonTestA1.Enabled = !IDEForm.Instance.IsOnline;
                buttonTestB1.Enabled = (!IDEForm.Instance.IsOnline && (onSet || offSet));
                buttonInvert.Enabled = !IDEForm.Instance.IsOnline;
            }
            else
            {
                buttonTestA1.Enabled = false;
                buttonTestB1.Enabled = false;
                buttonInvert.Enabled = false;
            }
        }

        public void SetActivityValue(bool value)
        {
            labelActivity1.BackColor = value ? onColor : offColor;
        }

        private void UpdateInvertButton()
        {
            CreatorProperty trigCond;
            if(Node.TryGetProperty("triggerCondition1", out trigCond))
            {
                // Highlights the button only for Below; Above and any other condition get the
                // plain colors.
                if ((TriggerCondition)trigCond.GetValue() == TriggerCondition.Below)
                {
                    buttonInvert.BackColor = LogicModuleNode.InvertColor;
                    buttonInvert.ForeColor = Color.White;
                }
                else
                {
                    buttonInvert.BackColor = Color.Transparent;
                    buttonInvert.ForeColor = Color.Black;
                }
            }
        }

        private void buttonInvert_Click(object sender, EventArgs e)
        {
            CreatorProperty trigCond;
            if(Node.TryGetProperty("triggerCondition1", out trigCond))
            {
                // Below becomes Above, and every other value becomes Below. The button colors are
                // updated later, when OnPropertyChanged receives a triggerCondition property.
                var current = (TriggerCondition)trigCond.GetValue();
                trigCond.SetValue(
                    current == TriggerCondition.Below ? TriggerCondition.Above : TriggerCondition.Below
                    );

                // Flips the port 0 indicator and trigger override 1 together with the condition,
                // so the shown output state follows the inversion.
                Node.SetLogicPortActivity(0, !Node.GetBottomPort(0).IndicatorActive);
                Node.SetTriggerOverride(1, !Node.GetTriggerOverrideState(1));
            }
        }

        #endregion

    }
}
