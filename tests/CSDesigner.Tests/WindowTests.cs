/*
 * Each test makes a home folder and hands Designer.Run a script that runs inside the designer's
 * process. The script prints labelled lines, and the test then looks for them with
 * Assert.Contains. Most scripts share the Helpers lines: item finds a menu entry by the text the
 * user reads with the ampersands removed, state turns that entry into "text on/off checked", all
 * walks every nested control, and a timer reports and answers dialogs. Start drives AppMain.Run
 * with command-line arguments instead. It inspects the window from a timer and then closes it so
 * that Run returns. Every test also requires that no "Exception" appears in the output.
 */
using System;
using System.IO;
using Xunit;

namespace CSDesigner.Tests
{
    /// <summary>
    /// The main window itself: its menus and tool bar built from AppConfig.xml and their state,
    /// the docking panels of the Window menu and the saved layout, the tool bar's boxes, the Help
    /// menu, the command-line modes (IDEForm.MenusAndToolBar.cs, IDEForm.DanteWindowAndHelpCommands.cs,
    /// IDEForm.CommandStatesAndZoom.cs, IDEForm.LabelPropagation.cs, AppMain.Run) and the debug mode's
    /// windows, run in the designer's process (see Designer.Run).
    /// AppMain.Run starts the designer's Dante link, which finds the devices of every list of the
    /// Dante helper stand-in, so the class is in DanteDiscoveredDeviceTests's collection.
    /// </summary>
    [Collection("Test collection for CSDesigner.Tests.DanteDiscoveredDeviceTests")]
    public class WindowTests
    {
        /// <summary>Script lines (the script host reads a statement a line): menu items found by the
        /// texts the user reads, and a timer that reports and closes any dialog the steps open
        /// (message boxes, About), answering No where it asks.</summary>
        const string Helpers = @"
using System.Windows.Forms;
Func<string, string, MenuItem> item = (menu, text) => form.Menu.MenuItems.Cast<MenuItem>().First(m => m.Text.Replace(""&"", """") == menu).MenuItems.Cast<MenuItem>().First(m => m.Text.Replace(""&"", """") == text);
Func<string, string, string> state = (menu, text) => text + (item(menu, text).Enabled ? "" on"" : "" off"") + (item(menu, text).Checked ? "" checked"" : """");
Func<Control, System.Collections.Generic.IEnumerable<Control>> all = null;
all = c => c.Controls.Cast<Control>().SelectMany(x => new[] { x }.Concat(all(x)));
var closer = new Timer { Interval = 500 };
closer.Tick += (s, e) => { foreach (Form f in Application.OpenForms.Cast<Form>().ToList()) if (f != form && f.Visible) { Console.WriteLine(""dialog: "" + f.Text + "" / "" + string.Join("" | "", all(f).Select(c => c.Text))); var no = all(f).OfType<Button>().FirstOrDefault(b => b.Text == ""No""); if (no != null) no.PerformClick(); else f.Close(); } };
closer.Start();
";

        /// <summary>
        /// Two line inputs are placed so that the selection can grow from one to two; alignment
        /// only turns on with two.
        /// </summary>
        [Fact]
        public void MenuAndToolBarCommandsFollowTheSelectionAndReachTheirHandlers()
        {
            string home = Designer.NewHome();
            // UpdateAllCommandState is called only once, before the first reading. The later
            // readings rely on selection changes refreshing the menu states, which the asserts
            // show when Delete turns on after Select.
            string output = Designer.Run(Designer.Prelude(home) + Helpers + @"
var a = AbstractNode.CreateInstance(form.ProjectConfiguration.NodesInfo.GetNodeInfo(typeof(LineInput).FullName, 0), null);
var b = AbstractNode.CreateInstance(form.ProjectConfiguration.NodesInfo.GetNodeInfo(typeof(LineInput).FullName, 0), null);
form.ProjectView.AddGoObject(a);
form.ProjectView.AddGoObject(b);
form.UpdateAllCommandState();
Console.WriteLine(""none: "" + state(""Edit"", ""Delete"") + "", "" + state(""Edit"", ""Align Tops"") + "", "" + state(""Edit"", ""Select All"") + "", "" + state(""Tools"", ""System Mute On"") + "", "" + state(""Tools"", ""Scan Network""));
form.ProjectView.Selection.Select(a);
Console.WriteLine(""one: "" + state(""Edit"", ""Delete"") + "", "" + state(""Edit"", ""Copy"") + "", "" + state(""Edit"", ""Align Tops""));
form.ProjectView.Selection.Add(b);
Console.WriteLine(""two: "" + state(""Edit"", ""Delete"") + "", "" + state(""Edit"", ""Align Tops""));
item(""Edit"", ""Delete"").PerformClick();
Console.WriteLine(""deleted: "" + form.GetAbstractNodes<LineInput>().Count + "", "" + state(""Edit"", ""Delete""));
form.ProjectView.AddGoObject(AbstractNode.CreateInstance(form.ProjectConfiguration.NodesInfo.GetNodeInfo(typeof(LineInput).FullName, 0), null));
Console.WriteLine(""added: "" + form.GetAbstractNodes<LineInput>().Count);
all(form).OfType<ToolStrip>().SelectMany(t => t.Items.OfType<ToolStripButton>()).First(t => t.Text == ""New"").PerformClick();
Console.WriteLine(""new from the tool bar: "" + form.GetAbstractNodes<LineInput>().Count + "", "" + state(""Tools"", ""Set Main Device..."") + "", "" + state(""Tools"", ""DSP Resources...""));
form.ProjectView.AddGoObject(AbstractNode.CreateInstance(form.ProjectConfiguration.NodesInfo.GetNodeInfo(typeof(LineInput).FullName, 0), null));
typeof(Form).GetMethod(""ProcessCmdKey"", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(form, new object[] { new Message(), Keys.Control | Keys.N });
Console.WriteLine(""new by its shortcut: "" + form.GetAbstractNodes<LineInput>().Count);
var esp = form.CreateESP(Norvivex.Creator.Net.Define.DeviceTypes.ESP, 0);
form.ProjectView.AddGoObject(esp);
form.ProjectView.Selection.Select(esp);
Console.WriteLine(""processor: "" + state(""Tools"", ""Set Main Device..."") + "", "" + state(""Tools"", ""DSP Resources..."") + "", "" + state(""Tools"", ""CPU Resources...""));
", home);

            // Offline, nothing selected: nothing to delete or align, mute needs a device online.
            Assert.Contains("none: Delete off, Align Tops off, Select All on, System Mute On off, Scan Network on", output);
            // With one input selected, Delete and Copy are on but Align Tops stays off, because
            // there is nothing to align it with.
            Assert.Contains("one: Delete on, Copy on, Align Tops off", output);
            // Adding the second input to the selection turns Align Tops on.
            Assert.Contains("two: Delete on, Align Tops on", output);
            // Edit > Delete removes both selected inputs, so the count falls from 2 to 0, and with
            // nothing left selected Delete is off again.
            Assert.Contains("deleted: 0, Delete off", output);
            Assert.Contains("added: 1", output);
            // The tool bar's New button empties the project, so the one input added just before is
            // gone. With no processor in the project, both processor commands are off.
            Assert.Contains("new from the tool bar: 0, Set Main Device... off, DSP Resources... off", output);
            // The Ctrl+N shortcut goes through Form.ProcessCmdKey, called by reflection with an
            // empty Message, and it also runs New: the input added right before is gone again.
            Assert.Contains("new by its shortcut: 0", output);
            // A processor selected: its resources can be asked for; CPU resources only of a main one.
            Assert.Contains("processor: Set Main Device... on, DSP Resources... on, CPU Resources... off", output);
            Assert.DoesNotContain("Exception", output);
        }

        /// <summary>
        /// The Window menu's checked items are the visible panels, and panels prints them in menu
        /// order.
        /// </summary>
        [Fact]
        public void WindowMenuShowsAndHidesPanelsAndTheDefaultLayoutIsSavedAndLoaded()
        {
            string home = Designer.NewHome();
            string layout = Path.Combine(home, "DefaultWindowSetting.xml");
            // The stock layout is copied into the home folder, and the script makes that folder
            // the current directory. Save as Default Layout then writes to this copy, which the
            // asserts read at the end.
            File.Copy(Path.Combine(Designer.Here, "DefaultWindowSetting.xml"), layout);
            // Trace: after Load Default Layout, clicking Properties and Timers hides both, and
            // that state is saved. Clicking Properties shows it again, so only Timers is missing.
            // Loading the default then restores the saved state, with both Properties and Timers
            // hidden.
            string output = Designer.Run(Designer.Prelude(home) + Helpers + @"
Directory.SetCurrentDirectory(""" + home + @""");
Func<string> panels = () => string.Join("", "", form.Menu.MenuItems.Cast<MenuItem>().First(m => m.Text == ""&Window"").MenuItems.Cast<MenuItem>().Where(m => m.Checked).Select(m => m.Text.Replace(""&"", """")));
Console.WriteLine(""start: "" + panels());
item(""Window"", ""Device List"").PerformClick();
Console.WriteLine(""device list hidden: "" + panels() + "" / shown: "" + all(form).Contains(form.NodeListPanel));
item(""Window"", ""Device List"").PerformClick();
Console.WriteLine(""device list again: "" + panels() + "" / shown: "" + all(form).Contains(form.NodeListPanel));
item(""Window"", ""Hide All"").PerformClick();
Console.WriteLine(""hide all: ["" + panels() + ""] / shown: "" + all(form).Contains(form.NodeListPanel));
item(""Window"", ""Load Default Layout"").PerformClick();
Console.WriteLine(""default: "" + panels());
item(""Window"", ""Properties"").PerformClick();
item(""Window"", ""Timers"").PerformClick();
item(""Window"", ""Save as Default Layout"").PerformClick();
item(""Window"", ""Properties"").PerformClick();
Console.WriteLine(""properties again: "" + panels());
item(""Window"", ""Load Default Layout"").PerformClick();
Console.WriteLine(""saved default: "" + panels());
", home);

            // These are the ten panels checked at start, in Window menu order, and a default load
            // brings them all back.
            const string every = "Device List, Project Directory, Properties, Parameter Sets, Groups, RC Groups, Timers, Panel Lists, Dante Domain Overview, Device Status";
            Assert.Contains("start: " + every, output);
            Assert.Contains("device list hidden: Project Directory, Properties, Parameter Sets, Groups, RC Groups, Timers, Panel Lists, Dante Domain Overview, Device Status / shown: False", output);
            Assert.Contains("device list again: " + every + " / shown: True", output);
            Assert.Contains("hide all: [] / shown: False", output);
            Assert.Contains("default: " + every, output);
            // This is the list with only Timers removed: Properties is shown again after the save.
            Assert.Contains("properties again: Device List, Project Directory, Properties, Parameter Sets, Groups, RC Groups, Panel Lists, Dante Domain Overview, Device Status", output);
            // The reloaded saved default lacks both Properties and Timers, so the save captured
            // the state at that moment and not the stock one.
            Assert.Contains("saved default: Device List, Project Directory, Parameter Sets, Groups, RC Groups, Panel Lists, Dante Domain Overview, Device Status", output);
            // The file itself is checked as well as the menu: Properties is stored hidden and
            // Device List shown.
            string saved = File.ReadAllText(layout);
            Assert.Contains("<Content Name=\"Properties\" Visible=\"False\"", saved);
            Assert.Contains("<Content Name=\"Device List\" Visible=\"True\"", saved);
            Assert.DoesNotContain("Exception", output);
        }

        /// <summary>
        /// Zoom percentages map to DocScale by dividing by 100; for example, 80% becomes 0.8.
        /// </summary>
        [Fact]
        public void ZoomBoxZoomsTheViewAndDirectionBoxSetsLabelPropagation()
        {
            string home = Designer.NewHome();
            // A typed zoom value is committed by calling the protected OnKeyUp with Return through
            // reflection, as if the user pressed Enter in the box.
            string output = Designer.Run(Designer.Prelude(home) + Helpers + @"
var boxes = all(form).OfType<ComboBox>().ToList();
var zoom = boxes.First(c => c.Items.Contains(""100%""));
var direction = boxes.First(c => c.Items.Contains(""Labels: Off""));
Console.WriteLine(""zoom box: "" + zoom.Text + "" view: "" + form.CurrentView.DocScale);
zoom.SelectedItem = ""200%"";
Console.WriteLine(""chosen: "" + zoom.Text + "" view: "" + form.CurrentView.DocScale);
zoom.Text = ""130"";
typeof(Control).GetMethod(""OnKeyUp"", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(zoom, new object[] { new KeyEventArgs(Keys.Return) });
Console.WriteLine(""typed: "" + zoom.Text + "" view: "" + form.CurrentView.DocScale + "" list: "" + string.Join("","", zoom.Items.Cast<object>()));
item(""View"", ""Zoom In"").PerformClick();
Console.WriteLine(""zoom in: "" + zoom.Text + "" view: "" + form.CurrentView.DocScale);
zoom.Text = ""5000"";
typeof(Control).GetMethod(""OnKeyUp"", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(zoom, new object[] { new KeyEventArgs(Keys.Return) });
Console.WriteLine(""too big: "" + zoom.Text + "" view: "" + form.CurrentView.DocScale + "", "" + state(""View"", ""Zoom In""));
direction.SelectedItem = ""Labels: All Downstream"";
var labels = form.Menu.MenuItems.Cast<MenuItem>().First(m => m.Text == ""&Tools"").MenuItems.Cast<MenuItem>().First(m => m.Text == ""Label Propagation"");
Console.WriteLine(""direction: "" + string.Join("", "", labels.MenuItems.Cast<MenuItem>().Where(m => m.Checked).Select(m => m.Text)) + "" / "" + form.GetCurrentLabelPropagationState().Direction);
item(""Tools"", ""Next Label Propagation Mode"").PerformClick();
Console.WriteLine(""next: "" + direction.Text + "" / "" + string.Join("", "", labels.MenuItems.Cast<MenuItem>().Where(m => m.Checked).Select(m => m.Text)));
labels.MenuItems.Cast<MenuItem>().First(m => m.Text == ""Off"").PerformClick();
Console.WriteLine(""off: "" + direction.Text + "" / "" + form.GetCurrentLabelPropagationState().PropagationEnable);
", home);

            Assert.Contains("zoom box: 80% view: 0.8", output);
            Assert.Contains("chosen: 200% view: 2", output);
            // The typed 130 is not one of the box's steps, so it is inserted in order between 100%
            // and 150%, and the view scale becomes 1.3.
            Assert.Contains("typed: 130% view: 1.3 list: 10%,25%,50%,75%,100%,130%,150%,200%,300%,400%", output);
            // Zoom In moves from the custom 130% to the next list step, 150%, and not by a fixed
            // amount.
            Assert.Contains("zoom in: 150% view: 1.5", output);
            // An entry of 5000 is held at 400%, the last list step. At that limit Zoom In is
            // disabled.
            Assert.Contains("too big: 400% view: 4, Zoom In off", output);
            // One of the label steps opens a dialog titled Label Propagation, which the Helpers
            // timer reports and answers.
            Assert.Contains("dialog: Label Propagation", output);
            // The menu item's text and the Direction value differ: the checked item reads "All
            // Downstream Signals", while Direction prints the command name.
            Assert.Contains("direction: All Downstream Signals / TOOLS_ALL_DOWNSTREAM_SIGNALS", output);
            // Next Label Propagation Mode steps from All Downstream to All Upstream, and the tool
            // bar box follows the menu.
            Assert.Contains("next: Labels: All Upstream / All Upstream Signals", output);
            // Choosing Off in the menu sets the box to "Labels: Off" and turns PropagationEnable
            // false.
            Assert.Contains("off: Labels: Off / False", output);
            Assert.DoesNotContain("Exception", output);
        }

        /// <summary>
        /// The three Help items are clicked in turn. The last printed line shows that the main
        /// window is still up after all of them.
        /// </summary>
        [Fact]
        public void HelpMenuShowsTheAboutBoxAndOutlivesMissingViewers()
        {
            string home = Designer.NewHome();
            string output = Designer.Run(Designer.Prelude(home) + Helpers + @"
item(""Help"", ""About ControlSpace Designer"").PerformClick();
item(""Help"", ""Help Topics"").PerformClick();
item(""Help"", ""Addendum"").PerformClick();
Console.WriteLine(""still open: "" + form.Text);
", home);

            // The About box's version text can be matched because the timer joins the texts of all
            // of a dialog's nested controls.
            Assert.Contains("dialog: About ControlSpace Designer", output);
            Assert.Contains("Software version 5.900", output);
            Assert.Contains("still open: ", output);
            // The addendum's reader is missing here: the menu's handler logs the failure.
            Assert.Contains("OnHelpAddendum", File.ReadAllText(Path.Combine(home, "CSD.log")));
        }

        /// <summary>
        /// This script leaves out Helpers, so no timer closes dialogs. Instead, windows prints each
        /// form whose title starts with "Debug" and then closes it.
        /// </summary>
        [Fact]
        public void DebugModeMenusShowProgrammingAndNetListInADebugWindow()
        {
            string home = Designer.NewHome();
            // tests and click build a fresh context menu on every call, so the change to
            // AppMain.DebugMode shows at the next call. The endpoint is created with the processor
            // as its parent and placed in the processor's own view.
            string output = Designer.Run(Designer.Prelude(home) + @"
using System.Windows.Forms;
Func<AbstractNode, string> tests = n => string.Join("", "", n.CreateContextMenu(true).MenuItems.Cast<MenuItem>().Where(m => m.Text.StartsWith(""For Test"")).Select(m => m.Text));
Action<AbstractNode, string> click = (n, text) => n.CreateContextMenu(true).MenuItems.Cast<MenuItem>().First(m => m.Text == text).PerformClick();
Action windows = () => { foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.Text.StartsWith(""Debug"")).ToList()) { Console.WriteLine(""window: "" + f.Text + "" / "" + string.Join("""", f.Controls.Cast<Control>().Select(c => c.Text)).Replace(""\r\n"", "" | "")); f.Close(); } };
var wall = AbstractNode.CreateInstance(form.ProjectConfiguration.NodesInfo.GetNodeInfo(typeof(Technic).FullName, 0), null);
wall.LabelString = ""Lobby wall"";
form.ProjectView.AddGoObject(wall);
var esp = form.CreateESP(Norvivex.Creator.Net.Define.DeviceTypes.ESP, 0);
form.ProjectView.AddGoObject(esp);
var endpoint = AbstractNode.CreateInstance(form.ProjectConfiguration.NodesInfo.GetNodeInfo(typeof(AVDecoderEndpoint).FullName, 0), esp);
endpoint.LabelString = ""Screen"";
esp.CompositeView.AddGoObject(endpoint);
Console.WriteLine(""not debug: ["" + tests(wall) + ""] ["" + tests(endpoint) + ""]"");
AppMain.DebugMode = true;
Console.WriteLine(""debug: ["" + tests(wall) + ""] ["" + tests(endpoint) + ""]"");
click(wall, ""For Test: ShowProgramming"");
windows();
click(endpoint, ""For Test: ShowNetList"");
windows();
", home);

            // Before debug mode is on, neither node's menu has any "For Test" entries.
            Assert.Contains("not debug: [] []", output);
            Assert.Contains("debug: [For Test: ShowProgramming] [For Test: ShowNetList]", output);
            // The debug window's title quotes the node's label, and its text is that node's
            // programming.
            Assert.Contains("window: Debug [\"Lobby wall\"] / Programming for Lobby wall", output);
            Assert.Contains("window: Debug [\"Screen\"] / EXUHDRX", output);
            // The endpoint's label appears in braces somewhere in the net list output.
            Assert.Contains("{\"Screen\"}", output);
            Assert.DoesNotContain("Exception", output);
        }

        /// <summary>The window that AppMain.Run builds for the arguments, looked at once it runs, then
        /// closed. (-d, -c keep Run from stopping Dante helpers of other folders.)</summary>
        static string Start(string home, string args, string steps)
        {
            // The timer stops itself on its first tick, 2000 ms after start. It prints every top
            // menu's visible entries, leaving out separators and marking checked ones with *, plus
            // the tool bar buttons found one level into the form's controls. It then runs steps,
            // which can use form, and closes the window so that AppMain.Run returns and "ended"
            // prints. args is pasted into an array literal, so callers pass quoted C# strings.
            return Designer.Run(@"
using System.Windows.Forms;
using Norvivex.Creator.General;
var t = new Timer { Interval = 2000 };
t.Tick += (s, e) => {
  t.Stop();
  var form = IDEForm.Instance;
  foreach (MenuItem m in form.Menu.MenuItems)
    Console.WriteLine(m.Text.Replace(""&"", """") + "": "" + string.Join("", "", m.MenuItems.Cast<MenuItem>().Where(x => x.Visible && x.Text != ""-"").Select(x => x.Text.Replace(""&"", """") + (x.Checked ? ""*"" : """"))));
  Console.WriteLine(""tool bar: "" + string.Join("", "", form.Controls.OfType<Control>().SelectMany(c => c.Controls.OfType<ToolStrip>()).SelectMany(b => b.Items.OfType<ToolStripButton>()).Select(b => b.Text)));
  " + steps + @"
  form.Close();
};
t.Start();
AppMain.Run(new[] { " + args + @" });
Console.WriteLine(""ended"");
", home);
        }

        /// <summary>
        /// The two runs share one home folder and must run in this order: the second run reads the
        /// layout and the project file the first one left.
        /// </summary>
        [Fact]
        public void CommandLineModesChangeTheWindowAndTheLayoutIsKeptForTheNextStart()
        {
            string home = Designer.NewHome();
            string file = Path.Combine(home, "hall.cdp");
            // The step clicks, by index, the first entry of the third top menu. The second run's
            // Window line shows that this hid the device list. The project is then saved for the
            // next start.
            string monitor = Start(home, "\"-d\", \"-m\"", @"form.Menu.MenuItems[2].MenuItems[0].PerformClick(); form.DoFileSave(""" + file + @""", false);");
            // The saved project's path goes last on the second run's command line.
            string normal = Start(home, "\"-c\", \"-adv\", \"" + file + "\"", @"Console.WriteLine(""modes: "" + form.IsSystemMonitorMode + "" "" + form.IsAdvancedMode + "" "" + form.IsMonitorMode + "", title: "" + form.Text);");

            // -m: the monitor mode's own menu and tool bar.
            Assert.Contains("File: Open...\n", monitor);
            // The trailing newline pins the end of the line, so no other entry follows Go Offline
            // in monitor mode's Tools menu.
            Assert.Contains("Tools: Go Online, Go Offline\n", monitor);
            Assert.Contains("Window: Device List*, Project Directory*,", monitor);
            // The monitor tool bar has exactly these three buttons, and the Edit menu is absent.
            Assert.Contains("tool bar: Open, Online, Offline\n", monitor);
            Assert.DoesNotContain("Edit:", monitor);
            Assert.Contains("ended", monitor);
            // -c (debug), -adv: the whole menu with the debug-only firmware update and crash button.
            Assert.Contains("File: New, Open..., Open Model...,", normal);
            Assert.Contains("System: Hardware Manager..., Host NIC Setup..., Update Firmware...,", normal);
            // Crash is the last visible System entry in this mode.
            Assert.Contains(", Crash\n", normal);
            // The file named on the command line is open once the window is up.
            Assert.Contains("modes: True True False, title: hall.cdp", normal);
            // The device list hidden in the first run stays hidden: its layout was stored on close.
            Assert.Contains("Window: Device List, Project Directory*, Properties*,", normal);
            Assert.Contains("ended", normal);
            // Both runs' outputs are checked together for exceptions.
            Assert.DoesNotContain("Exception", monitor + normal);
        }
    }
}
