using System;
using System.Drawing;
using System.Windows.Forms;
using style;
using style.net;
using style.net.lib;
using Norvivex.Creator.General;
using Norvivex.Creator.Forms;
using Norvivex.Creator.Properties;
using Norvivex.Creator.Nodes.SPModules;
using Norvivex.Creator.Nodes.Logic;
using Norvivex.Creator.PanelObjects;

namespace Norvivex.Creator.Nodes.SPModules.Views
{
	/// <summary>
	/// GateForm 
	/// </summary>
	public partial class GateForm : AbstractForm
	{
		#region - Static Member Variables   -

		private static readonly Color OnColor  = Color.DodgerBlue;
		private static readonly Color OffColor = Color.LightGray;

		#endregion

		#region - Public Event Property     -

		public Gate Node
		{
			get { return OwnerNode as Gate; }
		}

		#endregion
		
		#region - Constructors/Destructor   -

		/// <summary>
		/// Contructor
		/// </summary>
		public GateForm(Gate ownerNode) : base(ownerNode, true)
		{
			InitializeComponent();

			InitializeGUIComponents();
			UpdateGraph();
			
			// Add event handlers for whenever the trigger properties are linked or unlinked
			// so the test buttons in the "Logic Output" box are enabled accordingly
			CreatorProperty digitalInputA = Node.GetProperty("digital" + 1);
			// Linking or unlinking any of the three trigger inputs re-runs
			// UpdateInputModeControls, so the test buttons follow the link state while the form is
			// open.
			if (digitalInputA != null)
			{
				digitalInputA.RemotePropertyAdded += OnOffRemotePropertyChanged;
				digitalInputA.RemotePropertyRemoved += OnOffRemotePropertyChanged;
				digitalInputA.RemotePanelObjectAdded += OnOffRemotePanelObjectChanged;
				digitalInputA.RemotePanelObjectRemoved += OnOffRemotePanelObjectChanged;
			} // if

			CreatorProperty digitalInputON = Node.GetProperty("digitalON" + 1);
			if (digitalInputON != null)
			{
				digitalInputON.RemotePropertyAdded += OnOffRemotePropertyChanged;
				digitalInputON.RemotePropertyRemoved += OnOffRemotePropertyChanged;
				digitalInputON.RemotePanelObjectAdded += OnOffRemotePanelObjectChanged;
				digitalInputON.RemotePanelObjectRemoved += OnOffRemotePanelObjectChanged;
			} // if

			CreatorProperty digitalInputOFF = Node.GetProperty("digitalOFF" + 1);
			if (digitalInputOFF != null)
			{
				digitalInputOFF.RemotePropertyAdded += OnOffRemotePropertyChanged;
				digitalInputOFF.RemotePropertyRemoved += OnOffRemotePropertyChanged;
				digitalInputOFF.RemotePanelObjectAdded += OnOffRemotePanelObjectChanged;
				digitalInputOFF.RemotePanelObjectRemoved += OnOffRemotePanelObjectChanged;
			} // if

			UpdateInvertButton();
			UpdateInputModeControls();
			// The constructor hides the whole Logic Output box when the owner does not support
			// logic. The handlers above are still attached.
			if (!Node.OwnerSupportsLogic)
			{
				logicGroupBox.Visible = false;
			} // if
		} // constructor

		#endregion

		#region - Member Functions          -

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			if (Node.NetworkNode != null) 
			{
				// The node ID string is parsed as an int, so a non-numeric ID throws here. Level
				// monitoring is added only while the form is loaded, and OnClosed removes it
				// again.
				Node.NetworkNode.AddLevelMonitorModule(int.Parse(Node.NodeID));
			} // if
		} // OnLoad
		/// <summary>
		/// 
		/// </summary>
		/// <param name="e"></param>
		protected override void OnClosed(EventArgs e)
		{
			base.OnClosed(e);
			foreach (string propName in new string[] { "digital" + 1, "digitalON" + 1, "digitalOFF" + 1 })
			{
				CreatorProperty digitalInput = Node.GetProperty(propName);
				if (digitalInput != null)
				{
					digitalInput.RemotePropertyAdded -= OnOffRemotePropertyChanged;
					digitalInput.RemotePropertyRemoved -= OnOffRemotePropertyChanged;
					digitalInput.RemotePanelObjectAdded -= OnOffRemotePanelObjectChanged;
					digitalInput.RemotePanelObjectRemoved -= OnOffRemotePanelObjectChanged;
				} // if
			} // foreach
			if (Node.NetworkNode != null) {
				Node.NetworkNode.RemoveLevelMonitorModule(int.Parse(Node.NodeID));
			}
		}
		/// <summary>
		/// Called when the properties receive propertychanged messages
		/// </summary>
		/// <param name="sender">The properties sender</param>
		/// <param name="args">Arguments related the the change</param>
		protected override void OnPropertyChanged(object sender, CreatorPropertyEventArgs args)
		{
			// make sure args.Prop is valid
			base.OnPropertyChanged(sender, args);
			if (args == null || args.Property == null) return;

			UpdateGraph();
			UpdatePropertyControl(args.Property.Name);
		} // OnPropertyChanged

		/// <summary>
		/// Updates specific form controls based on a changed property
		/// </summary>
		/// <param name="propName"></param>
		private void UpdatePropertyControl(string propName)
		{
			// Only trigger-condition changes affect the invert button. Every change also redraws
			// the graph in OnPropertyChanged.
			if (propName.StartsWith("triggerCondition")) UpdateInvertButton();
		} // UpdatePropertyControl

		/// <summary>
		/// 
		/// </summary>
		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			DrawLed();
		}
		/// <summary>
		/// Forces the level meter to update
		/// </summary>
		public override void UpdateLevelMeter()
		{
			DrawLed();
		} // UpdateLevelMeter

		/// <summary>
		/// 
		/// </summary>
		private void DrawLed()
		{
			// The LED is drawn directly on panelBody rather than kept in a control. It is
			// repainted on every OnPaint and every level-meter update, so it does not persist on
			// its own.
			using (Graphics g = this.panelBody.CreateGraphics())
			{
				Pen p = new Pen(Brushes.White, 8);
				SizeF sz = new SizeF(7, 7);
				PointF pt = new PointF(labelOpen.Left + 32, labelOpen.Bottom + 10);
				g.DrawEllipse(p, new RectangleF(pt, sz));
				// The 8px white ring is drawn first as a border, then the 6px ring in the node's
				// level colour inside it, offset by 1px.
				p = new Pen(Node.LevelColor, 6);
				sz = new SizeF(5, 5);
				pt = new PointF(pt.X + 1, pt.Y + 1);
				g.DrawEllipse(p, new RectangleF(pt, sz));
			} // using Graphics
		} // DrawLed

		/// <summary>
		/// 
		/// </summary>
		private void UpdateGraph()
		{
			Gate n = Node;
			double t = (double)n["threshold"];
			double r = (double)n["range"];
			double xMin = dataPlotter.XRangeStart;
			double xMax = dataPlotter.XRangeEnd;
			double yMin = dataPlotter.YRangeStart;
			double yMax = dataPlotter.YRangeEnd;
			// The floor segment starts at xMin minus range, so with range -20 and xMin -80 it
			// starts at -60. This keeps the attenuated segment parallel to the reference line
			// before it reaches the threshold.
			double xRangeMin = xMin - r;

			// clip for data and ref lines
			if (xRangeMin > t)  xRangeMin = t;
	
			double yRangeMax = t + r;
			// With a deep range, t+range can fall below the plot's bottom edge. Clamping to yMin
			// keeps the knee point on the graph, for example t=-50, r=-70 gives -120, which is
			// raised to -80.
			if (yRangeMax < yMin)  yRangeMax = yMin;
	
			// draw the light gray ref lines when range is enabled
			double[] xData      = new double[]{ xRangeMin, t, t, xMax };
			// Transfer curve: below xRangeMin the output follows the floor, rising to t+range at
			// the threshold, then jumping to t and tracking 1:1 up to xMax. With threshold -40 and
			// range -20, the points are (-60,-80), (-40,-60), (-40,-40), (0,0).
			double[] yData      = new double[]{ yMin, yRangeMax, t, yMax };
			double[] xDataRef   = new double[]{ xMin, t };
			double[] yDataRef   = new double[]{ yMin, t };

			dataPlotter.XData    = xData;
			dataPlotter.YData    = yData;
			dataPlotter.XDataRef = xDataRef;
			dataPlotter.YDataRef = yDataRef;
			// With range 0 the curve is the plain diagonal, so the reference line is shown only
			// when some attenuation exists.
			dataPlotter.VisibleRef = (r != 0d);

			dataPlotter.Refresh();
		} // UpdateGraph

		private void OnTestAMouseDown(object sender, MouseEventArgs args) 
		{
			CreatorProperty triggerCondition = null;
			if(Node.TryGetProperty("triggerCondition1", out triggerCondition)) 
			{
				// Pressing ON tests the trigger in the sense that matches the current condition.
				// With Below, this button sends the off test instead, and OnTestBMouseDown mirrors
				// the logic.
				if((TriggerCondition) triggerCondition.GetValue() == TriggerCondition.Above) 
				{
					Node.SetTriggerOverride(1, true);
					Node.TestTriggerOnDown(1);
				} // if
				else 
				{
					Node.TestTriggerOff(1);
				} // else
			} // if
		} // OnTestAMouseDown

		private void OnTestAMouseUp(object sender, MouseEventArgs args)
		{
			// Releasing ON always ends the momentary test, whatever the condition. The OFF button
			// has no matching mouse-up handler.
			Node.TestTriggerOnUp(1);
		} // OnTestAMouseUp
        
		private void OnTestBMouseDown(object sender, MouseEventArgs args) 
		{
			CreatorProperty triggerCondition = null;
			if(Node.TryGetProperty("triggerCondition1", out triggerCondition)) 
			{
				if((TriggerCondition) triggerCondition.GetValue() == TriggerCondition.Above) 
				{
					Node.TestTriggerOff(1);
				} // if
				else 
				{
					Node.SetTriggerOverride(1, true);
					Node.TestTriggerOnDown(1);
				} // else
			} // if
		} // OnTestBMouseDown

		#region - Button Testing Functions      -

		/// <summary>
		/// Handles updating remote-form test buttons when properties are linked 
		/// or unlinked to or from the logic module indicators
		/// </summary>
		private void OnOffRemotePropertyChanged(object sender, RemotePropertyEventArgs args)
		{
			UpdateInputModeControls();
		} // OnOffRemotePropertyChanged

		/// <summary>
		/// Handles updating remote-form test buttons when panel objects (e.g., gauges, indicators, etc.) are
		/// linked or unlinked to or from the logic module MCU panel states
		/// </summary>
		/// <param name="sender">Object that sent the information</param>
		/// <param name="args">Notification data</param>
		private void OnOffRemotePanelObjectChanged(object sender, RemotePanelObjectEventArgs args)
		{
			UpdateInputModeControls();
		} // OnOffRemotePanelObjectChanged

		/// <summary>
		/// Updates UI controls based on the user's selected mode of operation
		/// (i.e. contact closure vs. toggle-button, object types, etc.)
		/// </summary>
		public void UpdateInputModeControls()
		{
			// GetProperty is dereferenced without a null check here, unlike in the constructor, so
			// these three properties must exist on the node.
			bool hasClosure = Node.GetProperty("digital" + 1).HasRemote();
			bool hasButtonON = Node.GetProperty("digitalON" + 1).HasRemote();
			bool hasButtonOFF = Node.GetProperty("digitalOFF" + 1).HasRemote();
			if (hasClosure || hasButtonON || hasButtonOFF)
			{
				buttonTestA1.Enabled =				   !IDEForm.Instance.IsOnline;
				// OFF is enabled only for button-style links (digitalON/digitalOFF), not for a
				// plain closure. All three test controls are disabled while the IDE is online.
				buttonTestB1.Enabled = (hasButtonON || hasButtonOFF) && !IDEForm.Instance.IsOnline;
				buttonInvert.Enabled =				   !IDEForm.Instance.IsOnline;
			} // if
			else
			{
				buttonTestA1.Enabled = false;
				buttonTestB1.Enabled = false;
				buttonInvert.Enabled = false;
			} // else
		} // UpdateInputModeControls

		#endregion

		/// <summary>
		/// Sets the indicator state for this channel (on/off/open)
		/// </summary>
		/// <param name="value"></param>
		public void SetActivityValue(bool value) 
		{
			// The channel indicator uses only two colours, OnColor for true and OffColor for
			// false.
			labelActivity1.BackColor = (value == true) ? OnColor : OffColor;
		} // SetActivityValue

		private void UpdateInvertButton() 
		{
			CreatorProperty triggerCondition = null;
			if(Node.TryGetProperty("triggerCondition1", out triggerCondition)) 
			{
				if((TriggerCondition) triggerCondition.GetValue() == TriggerCondition.Below) 
				{
					// The Below condition is the "inverted" state and is highlighted; Above
					// returns the button to its plain look.
					buttonInvert.BackColor = LogicModuleNode.InvertColor;
					buttonInvert.ForeColor = Color.White;
				} // if
				else 
				{
					buttonInvert.BackColor = Color.Transparent;
					buttonInvert.ForeColor = Color.Black;
				} // else
			} // if
		} // UpdateInvertButton

		private void buttonInvert_Click(object sender, EventArgs e) {
			CreatorProperty triggerCondition = null;
			if(Node.TryGetProperty("triggerCondition1", out triggerCondition)) 
			{
				// flip the "threshold mode" between Above/Below states
				TriggerCondition oldCondition = (TriggerCondition) triggerCondition.GetValue();
				triggerCondition.SetValue((oldCondition == TriggerCondition.Below) ? TriggerCondition.Above : TriggerCondition.Below);

				// flip the output/trigger status of this gate/trigger (as well as the "invert" button's color)
				// so that the logic is inverted after changing the Threshold mode
				Node.SetLogicPortActivity(0, !Node.GetBottomPort(0).IndicatorActive);
				Node.SetTriggerOverride(1, !Node.GetTriggerOverrideState(1));
			} // if

		} // buttonInvert_Click
		#endregion
		
	}
}
