/*
 * Each test builds a C# script as a string, runs it with Designer.Run in the designer's process,
 * and checks the console text that comes back. Run puts the prelude first, then setup lines that
 * create an ESP, add it to the project, select its tab and define the Make, Find and FindAll
 * helpers, then the test's own steps. Some tests put the Driver or Generator script text ahead of
 * their steps. The script reports results with Console.WriteLine, and the asserts look for
 * substrings in that output. Nearly every test also checks that the word "Exception" never
 * appears.
 */
using System;
using Xunit;

namespace CSDesigner.Tests
{
    /// <summary>
    /// The module blocks' own forms, run in the designer's process (see Designer.Run): a block is
    /// made from its definition as the library makes it, opened as a double click opens it
    /// (AbstractNode.Open), one of its form's controls is changed and the block's property shows
    /// the change.
    /// </summary>
    public class ModuleTests
    {
        /// <summary>
        /// The steps after the prelude: the project has an ESP whose view is open (espView);
        /// Make(className) puts a new block of the ESP in its view (as the ESP view makes a
        /// dropped one), Find(form, name) gives a form's control, FindAll(form) all of them.
        /// </summary>
        static string Run(string steps)
        {
            // Every call of Run gets a new home. The same string goes both into the prelude text
            // and to Run as its separate argument.
            string home = Designer.NewHome();
            // The setup lines become part of the script, so later steps can use esp, espView,
            // form, Make, Find and FindAll. Find takes element [0] of a recursive Controls.Find,
            // so a missing name throws instead of returning null. FindAll is declared as null and
            // assigned afterwards so that the lambda can call itself. It yields each control and
            // then that control's descendants, depth first. Make adds the nodes namespace in front
            // of the class name and adds the block to the ESP view.
            return Designer.Run(Designer.Prelude(home) + @"
var esp = form.CreateESP(Norvivex.Creator.Net.Define.DeviceTypes.ESP, 0);
form.ProjectView.AddGoObject(esp);
form.SelectDSPTab(esp);
var espView = form.CurrentView;
Func<string, AbstractNode> Make = className => {
    var node = AbstractNode.CreateInstance(form.ProjectConfiguration.NodesInfo.GetNodeInfo(""Norvivex.Creator.Nodes."" + className, 0), esp);
    espView.AddGoObject(node);
    return node;
};
Func<System.Windows.Forms.Control, string, System.Windows.Forms.Control> Find = (parent, name) => parent.Controls.Find(name, true)[0];
Func<System.Windows.Forms.Control, IEnumerable<System.Windows.Forms.Control>> FindAll = null;
FindAll = c => c.Controls.Cast<System.Windows.Forms.Control>().SelectMany(x => new[] { x }.Concat(FindAll(x)));
" + steps, home);
        }

        /// <summary>
        /// Answers the file dialogs that a form opens (they block in ShowDialog) from a timer of
        /// the window's message loop: the dialog gets Driver.FileName and its Save/Open button; a
        /// message box is reported and closed.
        /// </summary>
        internal const string Driver = @"
class Driver {
  public static string FileName;
  static System.Windows.Forms.Timer timer;
  public static void Start() { timer = new System.Windows.Forms.Timer { Interval = 300 }; timer.Tick += Tick; timer.Start(); }
  static void Tick(object s, EventArgs e) {
    foreach (System.Windows.Forms.Form f in System.Windows.Forms.Application.OpenForms.Cast<System.Windows.Forms.Form>().ToList()) {
      if (f.GetType().Name.Contains(""MessageBox"")) { Console.WriteLine(""message box: "" + f.Text); f.Close(); return; }
      if (f.Visible && f.GetType().Name == ""DialogForm"") {
        f.Controls.OfType<System.Windows.Forms.ComboBox>().First(c => c.DropDownStyle == System.Windows.Forms.ComboBoxStyle.DropDown).Text = FileName;
        var b = f.Controls.OfType<System.Windows.Forms.Button>().First(x => x.Text == ""Save"" || x.Text == ""Open"");
        b.BeginInvoke(new System.Windows.Forms.MethodInvoker(b.PerformClick));
      }
    }
  }
}
Driver.Start();
";

        /// <summary>
        /// This test covers one parametric band's gain through its form, a save and load round trip
        /// through the file dialogs, and one graphic EQ band.
        /// </summary>
        [Fact]
        public void EqFormsSetABandGainAndThePeqSettingsFileSavesAndLoadsIt()
        {
            // The settings file goes in a home of its own. Its path is spliced into the script as
            // a verbatim string literal, so Driver.FileName receives it unchanged.
            string file = System.IO.Path.Combine(Designer.NewHome(), "hall.peq");
            // Driver is put first so its timer answers the save and load dialogs that buttonSave
            // and buttonLoad open. Setting gain1 to 0.0 between the save and the load lets the
            // load's effect be seen. The graphic band is found by its Tag. Its typed text is
            // committed by calling the protected OnLostFocus through reflection.
            string output = Run(Driver + @"
Driver.FileName = """ + file + @""";
var peq = Make(""ParametricEQ"");
peq.Open();
var band1Gain = (System.Windows.Forms.NumericUpDown)Find(peq.NodeForm, ""upDownBand1Gain"");
band1Gain.Value = 6;
Console.WriteLine(""gain1: "" + peq[""gain1""]);
((System.Windows.Forms.Button)Find(peq.NodeForm, ""buttonSave"")).PerformClick();
peq[""gain1""] = 0.0;
Console.WriteLine(""reset: "" + peq[""gain1""] + "" shown "" + band1Gain.Value);
((System.Windows.Forms.Button)Find(peq.NodeForm, ""buttonLoad"")).PerformClick();
Console.WriteLine(""loaded: "" + peq[""gain1""] + "" shown "" + band1Gain.Value);
var graphic = Make(""GraphicEQ"");
graphic.Open();
var band1k = FindAll(graphic.NodeForm).First(c => ""freq01000"".Equals(c.Tag));
band1k.Text = ""3"";
typeof(System.Windows.Forms.Control).GetMethod(""OnLostFocus"", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(band1k, new object[] { EventArgs.Empty });
Console.WriteLine(""graphic 1 kHz: "" + graphic[""freq01000""]);
");
            Assert.Contains("gain1: 6", output);
            Assert.Contains("reset: 0 shown 0", output);
            // Both the property and the numeric control read 6 again, so loading updated the block
            // and refreshed the form.
            Assert.Contains("loaded: 6 shown 6", output);
            Assert.Contains("graphic 1 kHz: 3", output);
            // The saved file stores the band gain as an XML Property element with value 6.
            Assert.Contains("<Property name=\"gain1\" value=\"6\" />", System.IO.File.ReadAllText(file));
            // Driver prints "message box:" for any message box it closes, so this assert fails if
            // a save or load reported an error.
            Assert.DoesNotContain("message box", output);
            Assert.DoesNotContain("Exception", output);
        }

        [Fact]
        public void DynamicsFormsSetThresholdBypassAndRange()
        {
            // Each block's form is opened before one of its controls is changed, so the form
            // exists to be searched.
            string output = Run(@"
var compressor = Make(""Compressor"");
compressor.Open();
((System.Windows.Forms.TrackBar)Find(compressor.NodeForm, ""trackBarThreshold"")).Value = -1500;
Console.WriteLine(""compressor threshold: "" + compressor[""threshold""]);
var gate = Make(""Gate"");
gate.Open();
((System.Windows.Forms.Button)Find(gate.NodeForm, ""buttonBypass"")).PerformClick();
Console.WriteLine(""gate bypass: "" + gate[""bypass""]);
var ducker = Make(""Ducker"");
ducker.Open();
((System.Windows.Forms.TrackBar)Find(ducker.NodeForm, ""trackBarRange"")).Value = -3000;
Console.WriteLine(""ducker range: "" + ducker[""range""]);
");
            // The track bar value -1500 reads back as a threshold of -15, so the form scales the
            // value by 100. The ducker's -3000 gives -30 in the same way.
            Assert.Contains("compressor threshold: -15", output);
            // A single PerformClick on the gate's bypass button is enough to set the property to
            // True.
            Assert.Contains("gate bypass: True", output);
            Assert.Contains("ducker range: -30", output);
            Assert.DoesNotContain("Exception", output);
        }

        /// <summary>
        /// A closed gain, gate or ducker form no longer follows the links of its block's logic
        /// input: its invert button is not enabled when the input is linked afterwards.
        /// </summary>
        [Fact]
        public void ClosedDynamicsFormsNoLongerFollowTheirLogicInputLinks()
        {
            // A separate Gate acts as the remote end of the links. For each class, the invert
            // button is kept in a local variable, the form is closed, and only then is digital1
            // linked to the source's bypass as a CONTROL link. The button can still be read after
            // the close.
            string output = Run(@"
var source = Make(""Gate"");
foreach (var className in new[] { ""Gain"", ""Gate"", ""Ducker"" }) {
    var node = Make(className);
    node.Open();
    var invert = Find(node.NodeForm, ""buttonInvert"");
    node.NodeForm.Close();
    node.GetProperty(""digital1"").AddRemoteNodeProperty((Norvivex.Creator.Properties.NodeProperty)source.GetProperty(""bypass""), Norvivex.Creator.General.LinkType.CONTROL);
    Console.WriteLine(className + "" linked: "" + node.GetProperty(""digital1"").HasRemote() + "", closed form's invert enabled: "" + invert.Enabled);
}
");
            // HasRemote being True shows the link was made, while the kept button stays disabled.
            Assert.Contains("Gain linked: True, closed form's invert enabled: False", output);
            Assert.Contains("Gate linked: True, closed form's invert enabled: False", output);
            Assert.Contains("Ducker linked: True, closed form's invert enabled: False", output);
            Assert.DoesNotContain("Exception", output);
        }

        [Fact]
        public void GainFormSetsItsLevelAndItsChannelCountChanges()
        {
            // The track bar's -600 becomes a level of -6. The block is selected before its context
            // menu is built. The timer is started before the menu item is clicked because the
            // Driver text notes that dialogs block in ShowDialog. The timer fills in 4 inputs and
            // 4 outputs in the PortCountRequest dialog and accepts it.
            string output = Run(@"
var gain = Make(""Gain"");
gain.Open();
((System.Windows.Forms.TrackBar)Find(gain.NodeForm, ""trackBarLevel"")).Value = -600;
Console.WriteLine(""level: "" + gain[""level""]);
espView.Selection.Select(gain);
var timer = new System.Windows.Forms.Timer { Interval = 100 };
timer.Tick += (s, e) => {
    foreach (System.Windows.Forms.Form open in System.Windows.Forms.Application.OpenForms)
        if (open is Norvivex.Creator.Forms.PortCountRequest request) { timer.Stop(); request.InputCount = 4; request.OutputCount = 4; request.DialogResult = System.Windows.Forms.DialogResult.OK; break; }
};
timer.Start();
foreach (System.Windows.Forms.MenuItem item in gain.CreateContextMenu(true).MenuItems)
    if (item.Text == ""Change Channel Count"") item.PerformClick();
Console.WriteLine(""ports: "" + gain.GetLeftPorts().Length + ""/"" + gain.GetRightPorts().Length + "" label4: "" + (gain.GetProperty(""label4"") != null));
");
            Assert.Contains("level: -6", output);
            // Four ports on each side, plus a label4 property, show that the channel count change
            // added per-channel properties along with the ports.
            Assert.Contains("ports: 4/4 label4: True", output);
            Assert.DoesNotContain("Exception", output);
        }

        [Fact]
        public void LogicBlockWiringWindowGatesGiveItsLuaScript()
        {
            // logic.Open() does not return until the wiring window closes. The timer therefore
            // does the work inside the window: it links the first input gate to a new AND gate,
            // links that gate to the first output gate, generates and prints the Lua script, and
            // then closes the form. The "window closed" line confirms that Open returned.
            string output = Run(@"
var logic = (Norvivex.Creator.Nodes.Logic.LogicNode)Make(""Logic.LogicNode"");
var timer = new System.Windows.Forms.Timer { Interval = 300 };
timer.Tick += (s, e) => {
  foreach (System.Windows.Forms.Form f in System.Windows.Forms.Application.OpenForms.Cast<System.Windows.Forms.Form>().ToList()) {
    if (!(f is Norvivex.Creator.Nodes.Logic.Views.WiringViewContainer) || !f.Visible) continue;
    timer.Stop();
    var view = logic.WiringView;
    var input = view.GetInputGates()[0];
    var output = view.GetOutputGates()[0];
    var and = view.CreateGate(form.ProjectConfiguration.NodesInfo.GetNodeInfo(""Norvivex.Creator.Nodes.Logic.Gates.AndGate"", 0));
    view.AddGoObject(and);
    view.GraphDoc.LogicLayer.Add(new Norvivex.Creator.Views.GraphLink { FromPort = input.GetBottomPorts()[0], ToPort = and.GetTopPorts()[0] });
    view.GraphDoc.LogicLayer.Add(new Norvivex.Creator.Views.GraphLink { FromPort = and.GetBottomPorts()[0], ToPort = output.GetTopPorts()[0] });
    logic.GenerateLuaScript();
    Console.WriteLine(logic.MainScript);
    f.Close();
  }
};
timer.Start();
logic.Open();
Console.WriteLine(""window closed"");
");
            // Each assert ends with "\n" so that it matches a whole script line.
            Assert.Contains("input = gates.InputGate()\n", output);
            Assert.Contains("output = gates.OutputGate()\n", output);
            Assert.Contains("and1 = gates.AndGate(2)\n", output);
            // The link from the input gate becomes input 1 of and1, fed from input.Output[1].
            Assert.Contains("and1:AddInput(1,input.Output[1])\n", output);
            Assert.Contains("output:AddInput(1,and1.Output[1])\n", output);
            Assert.Contains("window closed", output);
            Assert.DoesNotContain("Exception", output);
        }

        /// <summary>
        /// The FIR manager lists the processor's FIR blocks; Lock locks the selected one only, not
        /// the other FIR whose node ID has the same channel digit (FIR.ChannelNo).
        /// </summary>
        [Fact]
        public void FirManagerListsTheFirBlocksAndLocksTheSelectedOne()
        {
            // The two FIR blocks are first shown to share a ChannelNo. That makes the later lock
            // check able to tell "this block" apart from "this channel". The manager is found in
            // OpenForms right after the menu handler returns, so it is shown without blocking.
            // Each row is printed as its subitems joined by " | ".
            string output = Run(@"
var fir = Make(""FIR"");
fir.LabelString = ""Sub FIR"";
var other = (FIR)Make(""FIR"");
other.LabelString = ""Top FIR"";
Console.WriteLine(""same channel: "" + (((FIR)fir).ChannelNo == other.ChannelNo));
form.OnMenuFIRManager(null, EventArgs.Empty);
var manager = System.Windows.Forms.Application.OpenForms.OfType<Norvivex.Creator.Views.FIRManagerForm>().First();
var list = FindAll(manager).OfType<System.Windows.Forms.ListView>().First();
Action show = () => { foreach (System.Windows.Forms.ListViewItem row in list.Items) Console.WriteLine(""row: "" + string.Join("" | "", row.SubItems.Cast<System.Windows.Forms.ListViewItem.ListViewSubItem>().Select(x => x.Text))); };
show();
list.Items[0].Selected = true;
FindAll(manager).OfType<System.Windows.Forms.Button>().First(b => b.Text == ""Lock"").PerformClick();
Console.WriteLine(""lock: "" + fir[""lock""] + "" "" + other[""lock""]);
show();
");
            Assert.Contains("same channel: True", output);
            Assert.Contains("row: ESP 1 | Sub FIR |  | 2048 | False", output);
            // Only the selected first row's block is locked; the other FIR with the same channel
            // stays unlocked.
            Assert.Contains("lock: True False", output);
            Assert.Contains("row: ESP 1 | Sub FIR |  | 2048 | True", output);
            Assert.Contains("row: ESP 1 | Top FIR |  | 2048 | False", output);
            Assert.DoesNotContain("Exception", output);
        }

        [Fact]
        public void GeneratorMuteButtonAndRouterSelectionSetTheirBlocks()
        {
            // The mute value is printed before and after the click, so the toggle shows as two
            // lines.
            string output = Run(@"
var generator = Make(""SGenerator"");
generator.Open();
Console.WriteLine(""generator mute: "" + generator[""mute""]);
((System.Windows.Forms.Button)Find(generator.NodeForm, ""buttonMute"")).PerformClick();
Console.WriteLine(""generator mute: "" + generator[""mute""]);
var router = Make(""Router"");
router.Open();
((System.Windows.Forms.RadioButton)Find(router.NodeForm, ""radio1_1"")).Checked = true;
Console.WriteLine(""router output 1 source: "" + router[""sourceSelect1""]);
");
            // The two lines must be adjacent, so one click turns mute from True to False.
            Assert.Contains("generator mute: True\ngenerator mute: False", output);
            // Checking radio1_1 sets sourceSelect1 to 1.
            Assert.Contains("router output 1 source: 1", output);
            Assert.DoesNotContain("Exception", output);
        }

        /// <summary>
        /// The noise (type 1) and sweep (type 2) generators open the sine generator's form: each
        /// shows its own choice (noise type, sweep speed) where the sine shows its frequency.
        /// </summary>
        [Fact]
        public void NoiseAndSweepGeneratorFormsShowTheirOwnControls()
        {
            // MakeGenerator comes from the Generator text: a clone of the sine generator's
            // definition with TypeNumber set to the given type, then opened. The script prints
            // only the names of the controls that are Visible.
            string output = Run(Generator + @"
foreach (int type in new[] { 1, 2 }) {
  var generator = MakeGenerator(type);
  Console.WriteLine(""type "" + type + "": "" + string.Join("","", new[] { ""upDownFreq"", ""comboBoxNoiseType"", ""comboBoxSpeedType"" }.Where(n => Find(generator.NodeForm, n).Visible)));
}
");
            // The frequency control is hidden for both types, and each type shows only its own
            // combo box.
            Assert.Contains("type 1: comboBoxNoiseType\ntype 2: comboBoxSpeedType\n", output);
            Assert.DoesNotContain("Exception", output);
        }

        /// <summary>
        /// The sweep generator's button starts and stops it: its stored mute is set while it runs
        /// and its port is muted while it is stopped. The noise generator's button mutes it.
        /// </summary>
        [Fact]
        public void SweepGeneratorButtonStartsAndStopsItAndNoiseButtonMutes()
        {
            // State reports the button's text, the stored mute property and the port's Mute flag
            // separately, before and after one click.
            string output = Run(Generator + @"
foreach (int type in new[] { 1, 2 }) {
  var generator = MakeGenerator(type);
  var button = (System.Windows.Forms.Button)Find(generator.NodeForm, ""buttonMute"");
  Func<string> State = () => ""button '"" + button.Text + ""' mute "" + generator[""mute""] + "" port muted "" + generator.Mute;
  Console.WriteLine(""type "" + type + "": "" + State());
  button.PerformClick();
  Console.WriteLine(""type "" + type + "" clicked: "" + State());
}
");
            // For the noise generator the stored mute and the port mute agree, and both turn off
            // together. Its button text is empty.
            Assert.Contains("type 1: button '' mute True port muted True\ntype 1 clicked: button '' mute False port muted False\n", output);
            // For the sweep generator the two flags are opposite: mute True with the port unmuted
            // while running ('Stop'), and the reverse after the click ('Start').
            Assert.Contains("type 2: button 'Stop' mute True port muted False\ntype 2 clicked: button 'Start' mute False port muted True\n", output);
            Assert.DoesNotContain("Exception", output);
        }

        /// <summary>The noise and sweep generators of the tests above, made from the sine generator's definition with their type number and opened.</summary>
        const string Generator = @"
Func<int, SGenerator> MakeGenerator = type => {
  var info = form.ProjectConfiguration.NodesInfo.GetNodeInfo(""Norvivex.Creator.Nodes.SGenerator"", 0).Clone(1, 1, 0, 0);
  info.TypeNumber = type;
  var node = (SGenerator)AbstractNode.CreateInstance(info, esp);
  espView.AddGoObject(node);
  node.Open();
  return node;
};
";

        [Fact]
        public void InputGainChoiceSwitchesItsTypeAndOutputPolaritySets()
        {
            // Bound finds a form control by a Tag equal to the property name.
            string output = Run(@"
Func<AbstractNode, string, System.Windows.Forms.Control> Bound = (node, name) => FindAll(node.NodeForm).First(c => name.Equals(c.Tag));
var input = Make(""Input"");
input.Open();
var gain = (System.Windows.Forms.ComboBox)Bound(input, ""gain"");
Console.WriteLine(""input gain: "" + gain.SelectedItem + "" type: "" + input[""type""]);
gain.SelectedItem = ""14dB"";
Console.WriteLine(""input gain: "" + input[""gain""] + "" type: "" + input[""type""] + "" shown: "" + ((System.Windows.Forms.ComboBox)Bound(input, ""type"")).SelectedItem);
var block = Make(""Output"");
block.Open();
((System.Windows.Forms.CheckBox)Bound(block, ""polarity"")).Checked = true;
Console.WriteLine(""output polarity: "" + block[""polarity""]);
");
            Assert.Contains("input gain: 42dB type: Mic", output);
            // Choosing "14dB" stores _14dB and also switches the type from Mic to Line, and the
            // type combo box shows Line.
            Assert.Contains("input gain: _14dB type: Line shown: Line", output);
            Assert.Contains("output polarity: True", output);
            Assert.DoesNotContain("Exception", output);
        }

        [Fact]
        public void RoomCombiningMixerKeepsOneRoomOfACombinedPairSelected()
        {
            // Box finds a check box by its Tag. Room 2 is deselected after combining, then an
            // attempt is made to deselect room 1 too, and finally room 2 is selected again and
            // room 1 is deselected.
            string output = Run(@"
Func<AbstractNode, string, System.Windows.Forms.CheckBox> Box = (node, name) => (System.Windows.Forms.CheckBox)FindAll(node.NodeForm).First(c => name.Equals(c.Tag));
var mixer = Make(""RCMixer"");
mixer.Open();
Box(mixer, ""combine1_2"").Checked = true;
Box(mixer, ""selectLocal2"").Checked = false;
Console.WriteLine(""combined: "" + mixer[""combine1_2""] + "" room 2 local: "" + mixer[""selectLocal2""]);
Box(mixer, ""selectLocal1"").Checked = false;
Console.WriteLine(""room 1 local: "" + mixer[""selectLocal1""] + "" shown: "" + Box(mixer, ""selectLocal1"").Checked);
Box(mixer, ""selectLocal2"").Checked = true;
Box(mixer, ""selectLocal1"").Checked = false;
Console.WriteLine(""room 2 selected again, room 1 local: "" + mixer[""selectLocal1""]);
");
            Assert.Contains("combined: True room 2 local: False", output);
            // The uncheck of room 1 is undone: both the property and the box read True, so one
            // room of a combined pair stays selected.
            Assert.Contains("room 1 local: True shown: True", output);
            // Once room 2 is selected again, room 1 can be deselected.
            Assert.Contains("room 2 selected again, room 1 local: False", output);
            Assert.DoesNotContain("Exception", output);
        }

        [Fact]
        public void CardsInTheEspSlotsBringTheirChannelBlocksAndPorts()
        {
            // Setting a slot property directly adds or removes that card's channel blocks and the
            // ESP's ports.
            string output = Run(@"
Action show = () => Console.WriteLine(""inputs "" + espView.GetAbstractNodes<Input>().Count + "" outputs "" + espView.GetAbstractNodes<Output>().Count + "" esp ports "" + esp.GetLeftPorts().Length + ""/"" + esp.GetRightPorts().Length);
esp[""slot1""] = NetworkNode.IOCardType.IN4_STD;
esp[""slot2""] = NetworkNode.IOCardType.OUT4_STD;
show();
esp[""slot1""] = NetworkNode.IOCardType.NOCARD;
show();
");
            // The IN4 card in slot 1 gave 4 inputs and 4 left ports. Removing it drops both to 0
            // and leaves the output card's blocks and ports alone.
            Assert.Contains("inputs 4 outputs 4 esp ports 4/4\ninputs 0 outputs 4 esp ports 0/4", output);
            Assert.DoesNotContain("Exception", output);
        }

        /// <summary>The meter's window is WPF (it does not run here): its netlist line, which the device gets, and its reading back.</summary>
        [Fact]
        public void MeterWritesItsTypeChannelAndPeakHoldToItsNetlistAndReadsThemBack()
        {
            // The text after the first '=' in the netlist line is printed and also read into a
            // second meter, which tests the round trip.
            string output = Run(@"
var meter = Make(""Meter"");
meter[""meterType""] = Meter.MeterType.PEAK;
meter[""channel""] = 3;
meter[""peakHold""] = true;
string line = meter.SerializeNetList(meter.Properties);
Console.WriteLine(""netlist: "" + line.Substring(line.IndexOf('=') + 1));
var other = Make(""Meter"");
other.DeserializeNetList(other.Properties, line.Substring(line.IndexOf('=') + 1));
Console.WriteLine(""read back: "" + other[""meterType""] + "" "" + other[""channel""] + "" "" + other[""peakHold""]);
");
            // PEAK is written as P, channel 3 as 03, and peak hold on as O.
            Assert.Contains("netlist: METER{P,03,O}", output);
            Assert.Contains("read back: PEAK 3 True", output);
            Assert.DoesNotContain("Exception", output);
        }

        [Fact]
        public void DelayFormTimeInMillisecondsSetsTheSamples()
        {
            // nonsample1 holds the time in milliseconds and time1 holds the resulting sample
            // count.
            string output = Run(@"
var delay = Make(""Delay"");
delay.Open();
((System.Windows.Forms.NumericUpDown)Find(delay.NodeForm, ""upDownDelayTime1"")).Value = 10;
Console.WriteLine(""delay: "" + delay[""nonsample1""] + "" ms = "" + delay[""time1""] + "" samples"");
");
            // 10 ms gives 480 samples, which is 48 samples per millisecond, or 48000 per second.
            Assert.Contains("delay: 10 ms = 480 samples", output);
            Assert.DoesNotContain("Exception", output);
        }
    }
}
