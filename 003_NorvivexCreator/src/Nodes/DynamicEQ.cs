/*
 * Models a dynamic EQ processing node whose speaker choice, calibration flags and gains are kept
 * in node properties. Opening the node window reloads the supported speakers from the project
 * configuration, then builds a view model whose speaker changes flow back through OnSpeakerChanged
 * into those properties. Property-change and online-state events push flags back into that view
 * model, and calibrationDone drives the warning icon drawn in Paint. The netlist methods write and
 * read the seven SB_PROP_NAMES values as one brace-wrapped, comma-separated list in that fixed
 * order.
 */
using Norvivex.Creator.Config;
using Norvivex.Creator.General;
using Norvivex.Creator.Nodes.Shared;
using Norvivex.Creator.Nodes.SPModules.ViewModels;
using Norvivex.Creator.Nodes.SPModules.Views;
using Norvivex.Creator.Properties;
using Norvivex.LegoLib;
using Northwoods.Go;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using System.Windows.Interop;
using System.Windows.Forms.Integration;

namespace Norvivex.Creator.Nodes
{
    public class DynamicEQ : SPModuleNode, IRestrictsPortLinks
    {
        #region Constructor

        public DynamicEQ()
        {
            LeftPropNamePrefix = PROP_CHANNEL_LABEL_PREFIX;
            RightPropNamePrefix = PROP_CHANNEL_LABEL_PREFIX;
        }

        #endregion Constructor

        #region Node Properties

        public const string PROP_BYPASS = "bypass";
        public const string PROP_CALIBRATION_NOISE_GAIN = "calibrationNoiseGain";
        public const string PROP_CALIBRATION_ENABLE = "calibrationEnable";
        public const string PROP_ENGINEERING_GAIN = "engineeringGain";
        public const string PROP_CALIBRATION_GAIN = "calibrationGain";
        public const string PROP_THRESHOLD = "threshold";
        public const string PROP_CALIBRATION_DONE = "calibrationDone";
        public const string PROP_CHANNEL_LABEL_PREFIX = "label";
        public const string PROP_SPEAKER_NAME = "speakerName";

        /// <summary>
        /// Order matters: SerializeNetList writes values in this order and DeserializeNetList
        /// assigns the Nth comma-separated value to the Nth name, so reordering or adding a name
        /// changes the netlist format and the expected count of seven. speakerName is not in this
        /// list, so it never travels in the netlist.
        /// </summary>
        public readonly string[] SB_PROP_NAMES = new string[]
        {
            PROP_BYPASS,
            PROP_CALIBRATION_NOISE_GAIN,
            PROP_CALIBRATION_ENABLE,
            PROP_ENGINEERING_GAIN,
            PROP_CALIBRATION_GAIN,
            PROP_THRESHOLD,
            PROP_CALIBRATION_DONE
        };

        #endregion Node Properties

        #region Speakers

        /// <summary>
        /// Maps each speaker's EQ name to its calibration defaults. GetDynamicEQSpeakers rebuilds
        /// it each time the window is created, and OnSpeakerChanged reads it to load the gain and
        /// threshold.
        /// </summary>
        public readonly Dictionary<string, DynamicEQInfo> SupportedSpeakers = new Dictionary<string, DynamicEQInfo>();

        #endregion Speakers

        #region Properties

        public DynamicEQViewModel NodeViewModel
        {
            // Null until CreateNodeWindow stores a view model, or if the stored model is of
            // another type; the event handlers below check for this.
            get { return nodeViewModel as DynamicEQViewModel; }
            set { nodeViewModel = value; }
        }

        #endregion Properties

        #region Port Restriction

        bool IRestrictsPortLinks.AllowsConnection(IGoPort fromPort, IRestrictsPortLinks obj, IGoPort toPort, PortCommunicationDirection direction)
        {
            // Every connection is accepted, whatever the ports or direction.
            return true;
        }

        #endregion Port Restriction

        #region Node GUI

        protected override NodeWindow CreateNodeWindow()
        {
            // An already open window is reused, so the speaker list and view model are built once
            // per window.
            if (NodeGui != null) return NodeGui;

            // Reloaded on each window creation so the list matches the current project
            // configuration.
            GetDynamicEQSpeakers();

            var viewModel = new DynamicEQViewModel(this);
            viewModel.SpeakerChanged += OnSpeakerChanged;
            NodeViewModel = viewModel;
            // Speakers are numbered from 0 in the dictionary's enumeration order.
            int i = 0;
            foreach (string key in SupportedSpeakers.Keys)
                viewModel.SpeakerList.Add(new Speaker(i++, key));

            CreatorProperty speakerProperty = FindProperty(Properties, PROP_SPEAKER_NAME);
            string initialSpeaker = speakerProperty.Value.ToString();
            // With no stored speaker, the first listed one is written to the property before it is
            // made current, so any SpeakerChanged raised for it finds the name unchanged and
            // leaves gain, threshold and calibrationDone alone. With no speakers at all, the
            // property stays empty.
            if (initialSpeaker.Equals(string.Empty))
            {
                if (viewModel.SpeakerList.Count() > 0)
                {
                    speakerProperty.SetValue(viewModel.SpeakerList[0].Name);
                    viewModel.CurrentSpeaker = viewModel.SpeakerList[0];
                }
            }
            else
            {
                // The handler is detached while the saved speaker is restored, so restoring it
                // cannot run OnSpeakerChanged and reset the stored calibration values; it is
                // reattached for later choices.
                viewModel.SpeakerChanged -= OnSpeakerChanged;
                viewModel.SetCurrentSpeaker(initialSpeaker);
                viewModel.SpeakerChanged += OnSpeakerChanged;
            }

            var gui = new DynamicEQNodeWindow(viewModel);
            gui.Closed += new EventHandler(nodeGui_Closed);
            // The WPF window is owned by the main WinForms form and enabled for modeless keyboard
            // interop so it receives keyboard input while hosted from WinForms.
            var wih = new WindowInteropHelper(gui);
            wih.Owner = IDEForm.Instance.Handle;
            ElementHost.EnableModelessKeyboardInterop(gui);

            return gui;
        }

        public void GetDynamicEQSpeakers()
        {
            // Clearing first drops speakers no longer in the configuration; if two entries share
            // an EQName, the later one wins.
            SupportedSpeakers.Clear();

            foreach (SpeakerInfo speakerInfo in IDEForm.Instance.ProjectConfiguration.SpeakersInfo.GetDynamicEQSpeakerInfo())
                SupportedSpeakers[speakerInfo.EQName] = speakerInfo.dynamicEQInfo;
        }

        protected void OnSpeakerChanged(object sender, SpeakerChangedEventArgs args)
        {
            // Names not in SupportedSpeakers are ignored, and reselecting the current speaker
            // changes nothing.
            if (SupportedSpeakers.ContainsKey(args.SpeakerName))
            {
                CreatorProperty prop = FindProperty(Properties, PROP_SPEAKER_NAME);
                if (prop.GetValueString() != args.SpeakerName)
                {
                    // A new speaker loads its default calibration gain and threshold and marks
                    // calibration as not done, which brings back the warning icon until
                    // calibration is repeated.
                    prop.SetValue(args.SpeakerName);
                    DynamicEQInfo info = SupportedSpeakers[args.SpeakerName];
                    prop = FindProperty(Properties, PROP_CALIBRATION_GAIN);
                    prop.SetValue(info.CalibrationDefaultGain);
                    prop = FindProperty(Properties, PROP_THRESHOLD);
                    prop.SetValue(info.Threshold);
                    SetCalibrationDone(false);
                }
            }
        }

        #endregion Node GUI

        #region Events

        /// <summary>
        /// The Calibration complete check-box is a "master" control.  When this check-box is false,
        /// we need to signal the DSP so all properties then become editable.  Conversely, when this
        /// check-box is true, we need to signal the DSP so protected properties can be set. to protect
        /// a property
        /// </summary>
        /// <param name="args"></param>
        protected override void OnPropertyValueChanged(object sender, CreatorPropertyEventArgs args)
        {
            // The base handler runs first. Then clearing calibrationEnable flags the view model,
            // and any calibrationDone change redraws the node so the warning icon matches.
            base.OnPropertyValueChanged(sender, args);

            // Clearing calibrationEnable before the window has been created leaves no view model
            // to flag.
            if (args.Property.Name.Equals(PROP_CALIBRATION_ENABLE) && !(bool)args.Property.Value && NodeViewModel != null)
                NodeViewModel.CalibrationChanged = true;
            else if (args.Property.Name.Equals(PROP_CALIBRATION_DONE))
                InvalidateViews();
        }

        public override void OnOnlineStateChange(bool online)
        {
            base.OnOnlineStateChange(online);

            if (NodeViewModel != null)
            {
                // The calibrate button is enabled only while online, and the speaker menu only
                // while offline.
                NodeViewModel.EnableCalibrateButton = online;
                NodeViewModel.EnableSpeakersMenu = !online;
            }
        }

        #endregion Events

        #region Calibration

        public void SetCalibrationDone(bool value)
        {
            // Does nothing when the node has no calibrationDone property; otherwise the redraw
            // updates the warning icon.
            CreatorProperty done = GetProperty(PROP_CALIBRATION_DONE);
            if (done != null)
            {
                done.SetValue(value);
                InvalidateViews();
            }
        }

        public override bool IsCalibrationDone
        {
            get
            {
                // The cast expects calibrationDone to hold a bool; any other value type throws
                // InvalidCastException, and null throws NullReferenceException.
                return (bool)this[PROP_CALIBRATION_DONE];
            }
        }

        public override void Paint(Graphics g, GoView view)
        {
            base.Paint(g, view);
            // The warning icon is drawn over the base painting whenever calibrationDone is false.
            if (!(bool)this[PROP_CALIBRATION_DONE])
                DrawWarningIcon(g);
        }

        #endregion Calibration

        #region NetList

        public override string GetNetListNodeName()
        {
            return "DYNAMICEQ";
        }

        public override string SerializeNetList(CreatorPropertyCollection properties)
        {
            string strNetList = GetNetListKey();
            string strNetListNodeName = GetNetListNodeName();

            strNetListNodeName += "{";
            // Each value is followed by a comma, giving key=DYNAMICEQ{v1,v2,...,v7, before the
            // trailing comma is trimmed.
            foreach (string propName in SB_PROP_NAMES)
                strNetListNodeName += SerializePropertyValueToNetList(AbstractNode.FindProperty(properties, propName)) + ",";

            // Remove cuts from the last comma to the end, which here is only the trailing comma,
            // giving key=DYNAMICEQ{v1,...,v7}.
            strNetListNodeName = strNetListNodeName.Remove(strNetListNodeName.LastIndexOf(","));
            strNetListNodeName += "}";

            return strNetList + "=" + strNetListNodeName;
        }

        public override void DeserializeNetList(CreatorPropertyCollection properties, string propValuesNetList)
        {
            if (propValuesNetList == null)
                return;

            // Everything before the first brace (key and node name) is dropped, e.g.
            // "X=DYNAMICEQ{a,b,c,d,e,f,g}" becomes "{a,b,c,d,e,f,g}".
            int indexStrip = propValuesNetList.IndexOf('{');
            propValuesNetList = propValuesNetList.Remove(0, indexStrip);

            // Only the first colon-separated piece is used; any further pieces are ignored.
            string[] valArray = propValuesNetList.Split(':');

            //get first and only colon-delimited list and remove braces
            string val1 = valArray[0];
            int indexStart = val1.IndexOf('{');
            if (indexStart == -1)
            {
                ShowDebugWindow(propValuesNetList);
                return;
            }
            // Pre-increment makes indexStart 1 and removes the opening brace along with anything
            // before it.
            val1 = val1.Remove(0, ++indexStart);
            int indexEnd = val1.IndexOf('}');
            // The closing brace must sit at index 2 or later of the trimmed text; otherwise the
            // netlist is logged and no property changes.
            if ((indexEnd == -1) || (indexEnd <= indexStart))
            {
                ShowDebugWindow(propValuesNetList);
                return;
            }
            val1 = val1.Remove(indexEnd);

            List<string> valList1 = new List<string>(val1.Split(','));
            // Exactly seven values are required; in the example this gives a to g, matched by
            // position to SB_PROP_NAMES.
            if (valList1.Count != SB_PROP_NAMES.Length)
            {
                ShowDebugWindow(propValuesNetList);
                return;
            }

            int i = 0;
            CreatorProperty prop = null;
            foreach (string propName in SB_PROP_NAMES)
            {
                // A missing property stops the loop, but properties assigned before it keep their
                // new values.
                prop = AbstractNode.FindProperty(properties, propName);
                if (prop == null)
                {
                    ApplicationLog.Debug("DynamicEQ - Invalid netlist, could not find property: {0}", propName);
                    return;
                }
                prop.SetValue(DeserializePropertyValueFromNetList(prop, valList1[i]));
                i++;
            }
        }

        private void ShowDebugWindow (string propValuesNetList)
        {
            ApplicationLog.Debug("DynamicEQ invalid netlist: {0}", propValuesNetList);
        }

        #endregion NetList
    }
}
