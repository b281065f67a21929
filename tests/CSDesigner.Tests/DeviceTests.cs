using System;
using System.IO;
using Xunit;

namespace CSDesigner.Tests
{
    /// <summary>
    /// The devices of the project view (processors, amplifiers, control panels, endpoints): made
    /// from the Device List's entries, saved and opened again, their forms and property dialogs,
    /// run in the designer's process (see Designer.Run).
    /// </summary>
    public class DeviceTests
    {
        /// <summary>
        /// Answers the dialogs that the steps open (they block in ShowDialog) from a timer of the
        /// window's message loop: a message box is reported and closed, any other dialog is given
        /// to Driver.OnDialog (which changes it as a user would) and closed.
        /// </summary>
        internal const string Driver = @"
using System.Windows.Forms;
class Driver {
  public static Action<Form> OnDialog;
  static Timer timer;
  public static void Start() { timer = new Timer { Interval = 300 }; timer.Tick += Tick; timer.Start(); }
  public static Control Find(Control parent, string tag) {
    foreach (Control c in parent.Controls) { if ((c.Tag as string) == tag) return c; var f = Find(c, tag); if (f != null) return f; }
    return null;
  }
  static void Tick(object s, EventArgs e) {
    foreach (Form f in Application.OpenForms.Cast<Form>().ToList()) {
      if (f.GetType().Name.Contains(""MessageBox"")) { Console.WriteLine(""message box: "" + f.Text); f.Close(); return; }
      if (f.Visible && f.Modal && OnDialog != null) { Console.WriteLine(""dialog: "" + f.GetType().Name); OnDialog(f); f.Close(); return; }
    }
  }
}
Driver.Start();
";

        /// <summary>The script lines of drop(text): the Device List's entry of that text dropped on the project view.</summary>
        const string Drop = @"
var entries = new Dictionary<string, TreeNode>();
var pending = new Queue<TreeNode>();
foreach (TreeNode n in form.NodeListPanel.TreeViewDeviceList.Nodes) pending.Enqueue(n);
while (pending.Count > 0) { var n = pending.Dequeue(); entries[n.Text] = n; foreach (TreeNode k in n.Nodes) pending.Enqueue(k); }
Action<string> drop = text => typeof(Control).GetMethod(""OnDragDrop"", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(form.ProjectView, new object[] { new DragEventArgs(new DataObject(entries[text]), 0, 300, 200, DragDropEffects.Copy, DragDropEffects.Copy) });
";

        /// <summary>
        /// Cameras, an AV transceiver and an AV decoder dropped from the Device List, in any order,
        /// are associated as they are placed: the transceiver lists both cameras in its netlist
        /// (by their control addresses) and the decoder takes the transceiver as a video input.
        /// </summary>
        [Fact]
        public void PlacedCamerasAndVideoEndpointsAreAssociated()
        {
            string home = Designer.NewHome();
            string output = Designer.Run(Designer.Prelude(home) + Driver + Drop + @"
drop(""Camera"");
drop(""AV Transceiver"");
drop(""AV Decoder"");
drop(""Camera"");
var cameras = form.GetAbstractNodes<Camera>();
cameras[0][""controlIPAddress""] = ""127.0.48.11"";
cameras[1][""controlIPAddress""] = ""127.0.48.12"";
var transceiver = form.GetAbstractNodes<AVTransceiver>().Single();
Console.WriteLine(""transceiver: "" + transceiver.SerializeNetList(transceiver.Properties).Split('\n').First(line => line.Contains(""[CAMERA"")).Trim());
var decoder = form.GetAbstractNodes<AVDecoder>().Single();
Console.WriteLine(""decoder inputs: "" + string.Join("","", decoder.GetProperty(AVDecoder.PROP_VIDEO_INPUTS).GetRemoteOwnerObjects().Select(o => ((AbstractNode)o).LabelString)));
", home);

            Assert.Contains("transceiver: [CAMERA=https://nocamera.com,https://127.0.48.11,https://127.0.48.12];", output);
            Assert.Contains("decoder inputs: AVTransceiver 1", output);
            Assert.DoesNotContain("Exception", output);
        }

        /// <summary>
        /// A Dante device's menu offers the Dante Domain Overview: closed from the Window menu, the
        /// panel is shown again by the item of a Dante microphone dropped from the Device List.
        /// </summary>
        [Fact]
        public void DanteDeviceMenuShowsTheDanteDomainOverview()
        {
            string home = Designer.NewHome();
            string output = Designer.Run(Designer.Prelude(home) + Driver + Drop + @"
form.Show();
drop(""Dante Microphone"");
var mic = form.GetAbstractNodes<SmartNode>().Single();
form.ProjectView.Selection.Select(mic);
Func<bool> shown = () => form.FindMenuItem(IDEForm.CommandType.WINDOW_DANTE_DOMAIN_OVERVIEW).Checked;
form.OnWindowDanteDomainOveview(null, EventArgs.Empty);
Console.WriteLine(""closed: "" + !shown());
mic.CreateContextMenu(true).MenuItems.Cast<MenuItem>().First(item => item.Text == ""Dante Domain Overview"").PerformClick();
Console.WriteLine(""shown: "" + shown() + "" "" + form.DdoPanel.Visible);
", home);

            Assert.Contains("closed: True", output);
            Assert.Contains("shown: True True", output);
            Assert.DoesNotContain("Exception", output);
        }

        /// <summary>
        /// Every entry of the Device List dropped on the project view (and the Redline and Inferno
        /// processors that a scan makes through IDEForm.CreateESP) is saved and opened again.
        /// </summary>
        [Fact]
        public void EachDeviceIsAddedSavedAndReopened()
        {
            string home = Designer.NewHome();
            string file = Path.Combine(home, "devices.cdp");
            string output = Designer.Run(Designer.Prelude(home) + Driver + @"
var items = new List<TreeNode>();
var pending = new Queue<TreeNode>();
foreach (TreeNode n in form.NodeListPanel.TreeViewDeviceList.Nodes) pending.Enqueue(n);
while (pending.Count > 0) { var n = pending.Dequeue(); if (n.Nodes.Count == 0) items.Add(n); foreach (TreeNode k in n.Nodes) pending.Enqueue(k); }
form.Show();
// Each entry of the Device List dropped on the project view, as a user drags it there.
foreach (var item in items)
  typeof(Control).GetMethod(""OnDragDrop"", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(form.ProjectView, new object[] { new DragEventArgs(new DataObject(item), 0, 300, 200, DragDropEffects.Copy, DragDropEffects.Copy) });
foreach (var device in form.GetAbstractNodes<AbstractNode>()) device.LabelString = device.GetType().Name + "" in the lobby"";
form.GetAbstractNodes<Gonzo>()[0][""gain2""] = Input.PadType._24dBu;
var devices = new List<AbstractNode>();
devices.Add(form.CreateESP(Norvivex.Creator.Net.Define.DeviceTypes.ESP88F, 1));
devices.Add(form.CreateESP(Norvivex.Creator.Net.Define.DeviceTypes.INF128, 3));
foreach (var device in devices) { device.LabelString = device.GetType().Name + "" in the lobby""; form.ProjectView.AddGoObject(device); }
LoadAssembly(""Crownwood.DotNetMagic"");
Console.WriteLine(""tabs: "" + string.Join("","", form.TabPages.Cast<Crownwood.DotNetMagic.Controls.TabPage>().Select(p => p.Title)));
form.DoFileSave(""" + file + @""", false);
form.OnFileNew(null, EventArgs.Empty);
form.DoFileOpen(""" + file + @""");
foreach (var node in form.GetAbstractNodes<AbstractNode>()) Console.WriteLine(""opened: "" + node.LabelString + (node is ESP ? "" redline "" + ((ESP)node).IsRedline() + "" inferno "" + ((ESP)node).IsInferno() : """"));
Console.WriteLine(""amplifier pads: "" + form.GetAbstractNodes<Gonzo>()[0][""gain1""] + "" "" + form.GetAbstractNodes<Gonzo>()[0][""gain2""]);
", home);

            Assert.Contains("tabs: Project View,ESP 1,Ex1280 1,Ex12AEC 1,Ex440c 1,Gonzo 1", output);
            foreach (string device in new[] { "Ccxd", "Technic", "Frank", "AVDecoder", "AVTransceiver", "BMW", "ShureMic", "DanteMic", "SennTCC2", "Duplo", "Camera" })
                Assert.Contains("opened: " + device + " in the lobby\n", output);
            Assert.Contains("opened: ESP in the lobby redline False inferno False", output);
            Assert.Contains("opened: Ex440c in the lobby redline False inferno True", output);
            Assert.Contains("opened: ESP in the lobby redline True inferno False", output);
            Assert.Contains("opened: InfernoEsp in the lobby redline False inferno True", output);
            Assert.Contains("opened: Gonzo in the lobby\n", output);
            // The amplifier's input pads are read back as written, with no format error logged.
            Assert.Contains("amplifier pads: _12dBu _24dBu", output);
            string log = Path.Combine(home, "CSD.log");
            Assert.DoesNotContain("FormatException", File.Exists(log) ? File.ReadAllText(log) : "");
            // Every device's address is in the project's network (an endpoint's Dante address is not given yet).
            Assert.DoesNotContain("Network Mismatch", output);
            Assert.DoesNotContain("Exception", output);
        }

        /// <summary>
        /// Open (double-click) shows a device's form; a change in the control center's and the
        /// network controller's forms reaches the device.
        /// </summary>
        [Fact]
        public void DeviceFormsOpenAndChangeTheirDevices()
        {
            string home = Designer.NewHome();
            string output = Designer.Run(Designer.Prelude(home) + Driver + @"
foreach (var cls in new[] { ""Frank"", ""Ccxd"", ""Technic"", ""AVDecoder"", ""AVTransceiver"", ""Camera"" }) {
  var device = AbstractNode.CreateInstance(form.ProjectConfiguration.NodesInfo.GetNodeInfo(""Norvivex.Creator.Nodes."" + cls, 0), null);
  form.ProjectView.AddGoObject(device);
  device.Open();
  Console.WriteLine(cls + "" form: "" + device.NodeForm.GetType().Name);
  if (device is Ccxd) {
    ((CheckBox)Driver.Find(device.NodeForm, ""mute"")).Checked = true;
    Console.WriteLine(""control center muted: "" + device[""mute""]);
  }
  if (device is Frank) {
    ((ComboBox)Driver.Find(device.NodeForm, ""networkType"")).SelectedItem = ""DHCP"";
    Console.WriteLine(""network controller: "" + ((Frank)device).NetworkType);
  }
}
", home);

            Assert.Contains("Frank form: FrankForm\nnetwork controller: DHCP", output);
            Assert.Contains("Ccxd form: CcxdForm\ncontrol center muted: True", output);
            Assert.Contains("Technic form: TechnicForm", output);
            Assert.Contains("AVDecoder form: AVDecoderForm", output);
            Assert.Contains("AVTransceiver form: AVTransceiverForm", output);
            Assert.Contains("Camera form: CameraForm", output);
            Assert.DoesNotContain("Exception", output);
        }

        /// <summary>
        /// Properties... (SetProperties) opens the amplifier's, the CC-64's and the AV decoder's
        /// property dialogs; a change made in each reaches the device.
        /// </summary>
        [Fact]
        public void PropertyDialogsChangeTheirDevices()
        {
            string home = Designer.NewHome();
            string output = Designer.Run(Designer.Prelude(home) + Driver + @"
class Steps {
  public static void Change(Form f) {
    if (f is Norvivex.Creator.Views.GonzoPropertyDialog) ((ComboBox)Driver.Find(f, ""panelBrightness"")).SelectedItem = ""Low"";
    else if (f is Norvivex.Creator.Views.DuploPropertyDialog) ((CheckBox)Driver.Find(f, ""Bank1useOff1"")).Checked = true;
    else {
      // The property grid's row of the address, edited as the grid does it.
      var grid = f.Controls.OfType<PropertyGrid>().First();
      System.ComponentModel.TypeDescriptor.GetProperties(grid.SelectedObject).Find(""address"", false).SetValue(grid.SelectedObject, 7);
    }
  }
}
Driver.OnDialog = Steps.Change;
foreach (var cls in new[] { ""Gonzo"", ""Duplo"", ""AVDecoder"" }) {
  var device = AbstractNode.CreateInstance(form.ProjectConfiguration.NodesInfo.GetNodeInfo(""Norvivex.Creator.Nodes."" + cls, 0), null);
  form.ProjectView.AddGoObject(device);
  device.SetProperties();
  if (device is Gonzo) Console.WriteLine(""amplifier panel brightness: "" + device[""panelBrightness""]);
  if (device is Duplo) Console.WriteLine(""CC-64 bank 1 control 1 off at minimum: "" + device[""Bank1useOff1""]);
  if (device is AVDecoder) Console.WriteLine(""decoder address: "" + device[""address""] + "" "" + ((AVDecoder)device).IPAddress);
}
", home);

            Assert.Contains("dialog: GonzoPropertyDialog\namplifier panel brightness: Low", output);
            Assert.Contains("dialog: DuploPropertyDialog\nCC-64 bank 1 control 1 off at minimum: True", output);
            Assert.Contains("dialog: AVDecoderPropertyDialog\ndecoder address: 7 127.0.0.7", output);
            Assert.DoesNotContain("Exception", output);
        }

        /// <summary>
        /// A wall control's backlight and lock timeouts, set in milliseconds as the program reads
        /// them, are kept in seconds (the property's unit) and read back as set.
        /// </summary>
        [Fact]
        public void WallControlTimeoutsSetInMillisecondsReadBackAsSet()
        {
            string home = Designer.NewHome();
            string output = Designer.Run(Designer.Prelude(home) + @"
var wall = (Technic)AbstractNode.CreateInstance(form.ProjectConfiguration.NodesInfo.GetNodeInfo(typeof(Technic).FullName, 0), null);
wall.LCDBackLightTO = 60000;
wall.Timeout = 20000;
Console.WriteLine(""timeouts: "" + wall[""lcdBacklightTO""] + "" "" + wall[""timeout""] + "" read "" + wall.LCDBackLightTO + "" "" + wall.Timeout);
", home);

            Assert.Contains("timeouts: 60 20 read 60000 20000", output);
            Assert.DoesNotContain("Exception", output);
        }

        /// <summary>A new network controller panel's brightness, not yet stored, reads as 0 and can be set without an error.</summary>
        [Fact]
        public void NewControllerPanelBrightnessReadsAndSets()
        {
            string home = Designer.NewHome();
            string output = Designer.Run(Designer.Prelude(home) + @"
var panel = (Frank)AbstractNode.CreateInstance(form.ProjectConfiguration.NodesInfo.GetNodeInfo(typeof(Frank).FullName, 0), null);
Console.WriteLine(""unset brightness: "" + panel.PanelBrightnessDecimal);
panel.PanelBrightness = 3;
Console.WriteLine(""brightness set"");
", home);

            Assert.Contains("unset brightness: 0\nbrightness set", output);
            Assert.DoesNotContain("Exception", output);
        }

        /// <summary>
        /// An Inferno processor listens to the main window's node added and removed events; deleted
        /// from the project view, it lets go of them (else the window keeps it for good), and
        /// brought back by undo it listens again.
        /// </summary>
        [Fact]
        public void DeletedInfernoProcessorLeavesTheWindowsNodeEventsUntilUndone()
        {
            string home = Designer.NewHome();
            string output = Designer.Run(Designer.Prelude(home) + Driver + Drop + @"
drop(""EX-440C"");
var ex = form.GetAbstractNodes<Norvivex.Creator.Nodes.Devices.InfernoEsp>().Single();
Func<int> hooked = () => new[] { ""NodeAdded"", ""NodeRemoved"" }.Sum(name => ((Delegate)typeof(IDEForm).GetField(name, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(form)).GetInvocationList().Count(d => d.Target == ex));
Console.WriteLine(""placed: "" + hooked());
form.ProjectView.Selection.Select(ex);
form.ProjectView.EditDelete();
Console.WriteLine(""deleted: "" + hooked() + "" "" + form.GetAbstractNodes<ESP>().Count);
form.ProjectView.Document.Undo();
Console.WriteLine(""undone: "" + hooked() + "" "" + form.GetAbstractNodes<ESP>().Count);
", home);

            Assert.Contains("placed: 2\n", output);
            Assert.Contains("deleted: 0 0\nundone: 2 1\n", output);
            Assert.DoesNotContain("Exception", output);
        }

        /// <summary>
        /// A processor with an input and an output card in its slots is saved and opened again
        /// with the same cards, one block per channel in its graph (the file's, with its label,
        /// which the card's stream holds) and its ports for them.
        /// </summary>
        [Fact]
        public void ProcessorKeepsItsSlotCardsThroughSaveAndOpen()
        {
            string home = Designer.NewHome();
            string file = Path.Combine(home, "processor.cdp");
            string output = Designer.Run(Designer.Prelude(home) + Driver + @"
var esp = (ESP)AbstractNode.CreateInstance(form.ProjectConfiguration.NodesInfo.GetNodeInfo(typeof(ESP).FullName, 0), null);
form.ProjectView.AddGoObject(esp);
esp[""slot1""] = NetworkNode.IOCardType.IN4_STD;
esp[""slot3""] = NetworkNode.IOCardType.OUT4_STD;
esp.GetInputNodes()[0].LabelString = ""Lectern mic"";
form.DoFileSave(""" + file + @""", false);
form.OnFileNew(null, EventArgs.Empty);
form.DoFileOpen(""" + file + @""");
foreach (var opened in form.GetAbstractNodes<ESP>())
  Console.WriteLine(""opened: "" + opened[""slot1""] + "" "" + opened[""slot2""] + "" "" + opened[""slot3""] + "" "" + opened[""slot4""]
    + "", graph inputs "" + opened.CompositeView.GetAbstractNodes<Input>().Count + "" outputs "" + opened.CompositeView.GetAbstractNodes<Output>().Count
    + "", first card channel "" + opened.GetInputNodes()[0].LabelString + "", ports "" + opened.GetLeftPorts().Length + ""/"" + opened.GetRightPorts().Length);
", home);

            Assert.Contains("opened: IN4_STD NOCARD OUT4_STD NOCARD, graph inputs 4 outputs 4, first card channel Lectern mic, ports 4/4", output);
            // The file's network prefix is the project's: its address raises no mismatch warning.
            Assert.DoesNotContain("Network Mismatch", output);
            Assert.DoesNotContain("Exception", output);
        }
    }
}
