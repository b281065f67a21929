/*
 * Exercises the main window's project file commands end to end. Each test builds a C# script from
 * Designer.Prelude(home), the Driver text where dialogs open, and its own steps. It runs the
 * script with Designer.Run or GraphTests.Run against a fresh home directory and checks the console
 * lines the script writes. Menu commands that block in a modal dialog rely on the Driver's timer
 * to answer, so a test sets Driver's static fields before it clicks the menu item. The Driver's
 * own lines ("asked:", "message box:", "dialog offers") interleave with the script's lines, which
 * lets the asserts check the order of dialogs and results. Every test also fails when the word
 * Exception appears in the output.
 */
using System;
using System.IO;
using Xunit;

namespace CSDesigner.Tests
{
    /// <summary>
    /// The main window's project file commands (IDEForm.OnFileNew, DoFileSave, DoFileOpen, the
    /// File and Tools menu items), run in the designer's process (see Designer.Run).
    /// </summary>
    public class ProjectFileTests
    {
        /// <summary>
        /// Answers the dialogs that the commands open (they block in ShowDialog) as a user would,
        /// from a timer of the window's message loop: a message box is answered with its button
        /// Driver.Button (and its question reported), or else reported and closed, a file
        /// dialog gets Driver.FileName and its Save/Open button, the password dialogs get the
        /// passwords queued in Driver.Answers (null cancels), the project information form gets
        /// Driver.Engineer.
        /// </summary>
        internal const string Driver = @"
using System.Windows.Forms;
class Driver {
  public static System.Collections.Generic.Queue<string> Answers = new System.Collections.Generic.Queue<string>();
  public static string FileName, Engineer, Button;
  static Timer timer;
  public static void Start() { timer = new Timer { Interval = 300 }; timer.Tick += Tick; timer.Start(); }
  static void Click(Button b) { b.BeginInvoke(new MethodInvoker(b.PerformClick)); }
  static void Tick(object s, EventArgs e) {
    var forms = Application.OpenForms.Cast<Form>().ToList();
    foreach (Form f in forms) {
      if (!f.GetType().Name.Contains(""MessageBox"")) continue;
      var answer = f.Controls.OfType<Button>().FirstOrDefault(b => b.Text == Button);
      if (answer == null) { Console.WriteLine(""message box: "" + f.Text); f.Close(); return; }
      Console.WriteLine(""asked: "" + f.GetType().GetField(""msgbox_text"", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(f) + "" "" + Button);
      Click(answer);
      return;
    }
    foreach (Form f in forms) {
      if (!f.Visible) continue;
      if (f is SetPasswordDialog) { foreach (var box in f.Controls.OfType<TextBox>()) box.Text = Answers.Peek(); Answers.Dequeue(); Click((Button)f.AcceptButton); }
      else if (f is LoginDialog) {
        string answer = Answers.Dequeue();
        Console.WriteLine(f.Text + ""? "" + (answer ?? ""cancel""));
        if (answer == null) Click((Button)f.CancelButton);
        else { f.Controls.OfType<TextBox>().First().Text = answer; Click((Button)f.AcceptButton); }
      }
      else if (f is Norvivex.Creator.View.ProjectInfoForm) {
        var controls = f.Controls.Cast<Control>().ToList();
        controls[controls.FindIndex(c => c.Text == ""Engineer:"") + 1].Text = Engineer;
        Click((Button)f.AcceptButton);
      }
      else if (f.GetType().Name == ""DialogForm"") {
        var name = f.Controls.OfType<ComboBox>().First(c => c.DropDownStyle == ComboBoxStyle.DropDown);
        Console.WriteLine(f.Text + "" dialog offers: '"" + name.Text + ""'"");
        name.Text = FileName;
        Click(f.Controls.OfType<Button>().First(b => b.Text == ""Save"" || b.Text == ""Open""));
      }
    }
  }
}
Driver.Start();
";

        /// <summary>
        /// Round trip of a block through a save. The block is added and the project saved; File
        /// &gt; New must then leave no LineInput block. Opening the saved file must bring back the
        /// one block with its label and put the file name in the title.
        /// </summary>
        [Fact]
        public void SavedProjectOpensWithItsBlockAndLabel()
        {
            // The test's files live under this home, and the same home is passed to Designer.Run,
            // so the run's files and the ones checked here are in one place.
            string home = Designer.NewHome();
            string file = Path.Combine(home, "lobby.cdp");
            // The path is spliced into the script as a string literal. DoFileSave, OnFileNew and
            // DoFileOpen are called directly, so no dialog opens and no Driver is needed.
            string output = Designer.Run(@"
" + Designer.Prelude(home) + @"
var block = AbstractNode.CreateInstance(form.ProjectConfiguration.NodesInfo.GetNodeInfo(typeof(LineInput).FullName, 0), null);
block.LabelString = ""Lobby mic"";
form.ProjectView.AddGoObject(block);
form.DoFileSave(""" + file + @""", false);
form.OnFileNew(null, EventArgs.Empty);
Console.WriteLine(""after new: "" + form.GetAbstractNodes<LineInput>().Count);
form.DoFileOpen(""" + file + @""");
foreach (var input in form.GetAbstractNodes<LineInput>()) Console.WriteLine(""opened: "" + input.LabelString);
Console.WriteLine(""title: "" + form.Text);
", home);

            // Every assert gets the whole output as its message or subject, so a failure shows
            // what the script printed.
            Assert.True(File.Exists(file), output);
            // Zero here proves that New dropped the block; otherwise the later "opened" line could
            // come from the block that never left.
            Assert.Contains("after new: 0", output);
            Assert.Contains("opened: Lobby mic", output);
            // The title shows only the file name, not its directory.
            Assert.Contains("title: lobby.cdp", output);
            // A caught exception may only show up as printed text, so any occurrence of the word
            // counts as a failure.
            Assert.DoesNotContain("Exception", output);
        }

        /// <summary>
        /// A project of the older format (lower-case elements, version 1.000, the smallest that
        /// FileConverters.ProjectFileConverter reads) opens through File > Open and the conversion,
        /// also with a block of a class that this designer no longer has and an empty snapshot.
        /// </summary>
        [Fact]
        public void OlderProjectFileOpensConverted()
        {
            // This file is written by hand in the older format before the designer starts, so File
            // > Open has to convert it rather than read a file the same run wrote.
            string home = Designer.NewHome();
            // The .dmp extension sets this file apart from the .cdp files the other tests save;
            // the title check below expects it unchanged.
            string file = Path.Combine(home, "hall.dmp");
            // The second node's class doesn't exist in the designer and the snapshot holds an
            // empty node element, so the open must get past both without printing an exception.
            File.WriteAllText(file, @"<?xml version=""1.0""?>
<project version=""1.000"">
  <projectInfo><engineer name=""Ann Old"" email="""" tel=""""/></projectInfo>
  <nodes>
    <node refid=""1"" class=""Norvivex.Creator.Nodes.Compressor"" typenumber=""0"" pid=""1"">
      <position left=""200"" top=""100""/>
      <banks><bank name=""Main""><properties><property name=""Name"" propValue=""Hall compressor""/></properties></bank></banks>
    </node>
    <node refid=""4"" class=""Norvivex.Creator.Nodes.Retired"" typenumber=""0"" pid=""4"">
      <position left=""300"" top=""100""/>
      <banks><bank name=""Main""><properties><property name=""Name"" propValue=""Old box""/></properties></bank></banks>
    </node>
  </nodes>
  <parametersets><pset class=""Norvivex.Creator.ParameterSets.ParameterSet"" refid=""2"" index=""2"" name=""Evening""><snap><node SnapData=""&lt;node pid='1'/&gt;""/></snap></pset></parametersets>
  <groups><group class=""Norvivex.Creator.Groups.Group"" refid=""3"" index=""3"" name=""Bar zone"" level=""0"" mute=""false"" groupingType=""0""/></groups>
</project>");
            // Driver comes after the prelude so its timer is running before the click. FileName is
            // set before the click because the timer fills the Open dialog while PerformClick is
            // still blocked in ShowDialog.
            string output = Designer.Run(Designer.Prelude(home) + Driver + @"
Driver.FileName = """ + file + @""";
form.FindMenuItem(IDEForm.CommandType.FILE_OPEN).PerformClick();
foreach (var node in form.GetAbstractNodes<Compressor>()) Console.WriteLine(""opened: "" + node.LabelString + "" at "" + node.Location);
Console.WriteLine(""engineer: "" + form.ProjectInformation.Engineer);
Console.WriteLine(""parameter sets: "" + form.ProjectParamSets.Count + "", second: "" + form.ProjectParamSets[1].LabelString);
Console.WriteLine(""groups: "" + form.ProjectGroups.Count + "", third: "" + form.ProjectGroups[2].LabelString);
Console.WriteLine(""title: "" + form.Text);
", home);

            // The Driver prints this line only from its DialogForm branch, so it proves that the
            // menu item showed the file dialog and that the path came from there.
            Assert.Contains("CSDesigner dialog offers", output);
            // Only Compressor blocks are listed, so the block of the missing class doesn't show
            // here; what counts for it is that the open goes on and no exception is printed.
            Assert.Contains("opened: Hall compressor", output);
            // The engineer comes from the name attribute of the older file's projectInfo element.
            Assert.Contains("engineer: Ann Old", output);
            // The older file's panel objects keep their places among the 16 of each kind.
            Assert.Contains("parameter sets: 16, second: Evening", output);
            // The file's index 3 lands at ProjectGroups[2], just as the parameter set's index 2
            // lands at ProjectParamSets[1]: indexes in the older file count from one.
            Assert.Contains("groups: 16, third: Bar zone", output);
            // The title keeps the older file's own name and extension, although it was converted
            // on reading.
            Assert.Contains("title: hall.dmp", output);
            Assert.DoesNotContain("Exception", output);
        }

        /// <summary>File > Open Model adds a saved design's blocks to the open project.</summary>
        [Fact]
        public void ModelOpensIntoTheProject()
        {
            // One run does both parts: it saves a one-block design as the model, then starts a new
            // project with its own block before opening the model into it.
            string home = Designer.NewHome();
            string model = Path.Combine(home, "model.cdp");
            // Both blocks come from the same node info in an empty project each time, which is how
            // they end up with the same ID, the case this test covers.
            string output = Designer.Run(Designer.Prelude(home) + @"
var info = form.ProjectConfiguration.NodesInfo.GetNodeInfo(typeof(LineInput).FullName, 0);
var block = AbstractNode.CreateInstance(info, null);
block.LabelString = ""From model"";
form.ProjectView.AddGoObject(block);
form.DoFileSave(""" + model + @""", false);
form.OnFileNew(null, EventArgs.Empty);
block = AbstractNode.CreateInstance(info, null);
block.LabelString = ""Own"";
form.ProjectView.AddGoObject(block);
" + Driver + @"
Driver.FileName = """ + model + @""";
form.FindMenuItem(IDEForm.CommandType.FILE_OPEN_MODEL).PerformClick();
foreach (var input in form.GetAbstractNodes<LineInput>()) Console.WriteLine(""block: "" + input.LabelString + "" "" + input.NodeID);
Console.WriteLine(""title: "" + form.Text);
", home);

            // The model's block had the ID that the project's own block has: it gets a free one.
            Assert.Contains("Open Model dialog", output);
            // Each regex takes the NodeID that the script prints after the block's label.
            var own = System.Text.RegularExpressions.Regex.Match(output, "block: Own (\\d+)");
            var fromModel = System.Text.RegularExpressions.Regex.Match(output, "block: From model (\\d+)");
            // Both lines must be found before their IDs are compared; otherwise Groups[1] would be
            // empty for both and the NotEqual check would mean nothing.
            Assert.True(own.Success && fromModel.Success, output);
            // Different IDs show that the opened model's block was given a free ID instead of
            // keeping the one the project's own block already has.
            Assert.NotEqual(own.Groups[1].Value, fromModel.Groups[1].Value);
            // Opening a model doesn't name the project after the model file: the title stays the
            // untitled one, and the asterisk marks the added blocks as unsaved.
            Assert.Contains("title: ControlSpace Designer *", output);
            // A clash of IDs left unresolved could surface as an exception, which this check would
            // catch.
            Assert.DoesNotContain("Exception", output);
        }

        /// <summary>
        /// A model whose linked block has an ID that the project's own block has, linked to a
        /// block outside any device, opens with the link.
        /// </summary>
        [Fact]
        public void ModelWithALinkFromABlockWhoseIdTheProjectHasOpensLinked()
        {
            // This is the same ID clash as the test above, but the model's clashing block is the
            // start of a link, so its new ID must also be used by the link.
            string home = Designer.NewHome();
            string model = Path.Combine(home, "model.cdp");
            // GenericNodeLink joins port 0 of the mic to port 0 of the zone. Both blocks sit
            // straight in the project view, not inside a device.
            string output = Designer.Run(Designer.Prelude(home) + @"
var info = form.ProjectConfiguration.NodesInfo.GetNodeInfo(typeof(LineInput).FullName, 0);
var mic = AbstractNode.CreateInstance(info, null);
mic.LabelString = ""Mic"";
form.ProjectView.AddGoObject(mic);
var zone = AbstractNode.CreateInstance(form.ProjectConfiguration.NodesInfo.GetNodeInfo(typeof(Gain).FullName, 0), null);
zone.LabelString = ""Zone"";
form.ProjectView.AddGoObject(zone);
new LinkNodes().GenericNodeLink(mic, zone, 0, 0);
form.DoFileSave(""" + model + @""", false);
form.OnFileNew(null, EventArgs.Empty);
var own = AbstractNode.CreateInstance(info, null);
own.LabelString = ""Own"";
form.ProjectView.AddGoObject(own);
" + Driver + @"
Driver.FileName = """ + model + @""";
form.FindMenuItem(IDEForm.CommandType.FILE_OPEN_MODEL).PerformClick();
foreach (var link in form.ProjectView.Document.Cast<Northwoods.Go.GoObject>().OfType<Northwoods.Go.IGoLink>())
  Console.WriteLine(""link: "" + ((AbstractNode)link.FromPort.GoObject.Parent).LabelString + "" -> "" + ((AbstractNode)link.ToPort.GoObject.Parent).LabelString);
", home);

            // The line names each end of the link by the label of the block that owns its port, so
            // this proves the link still runs from the renumbered Mic to Zone.
            Assert.Contains("link: Mic -> Zone", output);
            Assert.DoesNotContain("Exception", output);
        }

        /// <summary>File > Save As offers the current name and writes the project under the new one.</summary>
        [Fact]
        public void SaveAsWritesUnderTheNewName()
        {
            // First saves the project directly under one name, then runs Save As through the
            // dialog under a second name.
            string home = Designer.NewHome();
            string first = Path.Combine(home, "first.cdp");
            string second = Path.Combine(home, "second.cdp");
            // DoFileSave gives the project its first name without a dialog, so Save As has a
            // current name to offer.
            string output = Designer.Run(Designer.Prelude(home) + @"
form.DoFileSave(""" + first + @""", false);
" + Driver + @"
Driver.FileName = """ + second + @""";
form.FindMenuItem(IDEForm.CommandType.FILE_SAVE_AS).PerformClick();
Console.WriteLine(""title: "" + form.Text);
", home);

            // The dialog offers only the file name, not the full path of the first save.
            Assert.Contains("CSDesigner dialog offers: 'first.cdp'", output);
            Assert.True(File.Exists(second), output);
            // "<Project" with a capital P is the element the current format writes, unlike the
            // lower-case project element of the older file above.
            Assert.Contains("<Project", File.ReadAllText(second));
            // The title follows the new name, so later saves go to the second file.
            Assert.Contains("title: second.cdp", output);
            Assert.DoesNotContain("Exception", output);
        }

        /// <summary>
        /// The File menu lists the recently saved projects, the newest first, and a listed one opens.
        /// </summary>
        [Fact]
        public void RecentFilesListOpensAProject()
        {
            // Two saves in a row fill the recent list; File > New then makes the title show
            // whether clicking an entry really opens a file.
            string home = Designer.NewHome();
            // Menu items build their lists when their popup is raised, so the script calls OnPopup
            // on the parent File menu by reflection; without it the recent submenu could be empty.
            string output = Designer.Run(Designer.Prelude(home) + @"
form.DoFileSave(""" + Path.Combine(home, "older.cdp") + @""", false);
form.DoFileSave(""" + Path.Combine(home, "newer.cdp") + @""", false);
form.OnFileNew(null, EventArgs.Empty);
var recent = form.FindMenuItem(IDEForm.CommandType.FILE_RECENT_FILES);
// The File menu's popup, as opening the menu raises it.
typeof(System.Windows.Forms.MenuItem).GetMethod(""OnPopup"", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(recent.Parent, new object[] { EventArgs.Empty });
foreach (System.Windows.Forms.MenuItem item in recent.MenuItems) Console.WriteLine(""recent: "" + item.Text);
recent.MenuItems[1].PerformClick();
Console.WriteLine(""title: "" + form.Text);
", home);

            // The newest save is first and gets access key &1. The output uses "\n" line endings,
            // which is what lets the two lines be matched as one string.
            Assert.Contains("recent: newer.cdp (&1)\nrecent: older.cdp (&2)", output);
            // MenuItems[1] is the second entry, older.cdp, so the title shows that the clicked
            // entry was the one opened.
            Assert.Contains("title: older.cdp", output);
            Assert.DoesNotContain("Exception", output);
        }

        /// <summary>File > Project Information edits the details that the project file keeps.</summary>
        [Fact]
        public void ProjectInformationIsKeptInTheFile()
        {
            // The engineer is set through the Project Information form, which the Driver fills and
            // accepts. Then a save, New and open show that the value travels in the file.
            string home = Designer.NewHome();
            string file = Path.Combine(home, "info.cdp");
            // Driver.Engineer must be set before the click, because the form's OK is only pressed
            // by the timer while the click is still blocked.
            string output = Designer.Run(Designer.Prelude(home) + Driver + @"
Driver.Engineer = ""Bea Engineer"";
form.FindMenuItem(IDEForm.CommandType.FILE_PROJECT_INFOMATION).PerformClick();
Console.WriteLine(""title: "" + form.Text);
form.DoFileSave(""" + file + @""", false);
form.OnFileNew(null, EventArgs.Empty);
Console.WriteLine(""after new: '"" + form.ProjectInformation.Engineer + ""'"");
form.DoFileOpen(""" + file + @""");
Console.WriteLine(""opened: '"" + form.ProjectInformation.Engineer + ""'"");
", home);

            // Editing the information marks the project as changed. The title has no file name
            // because nothing has been saved yet.
            Assert.Contains("title: ControlSpace Designer *", output);
            // New clears the engineer to an empty string, so the later match can only come from
            // the opened file.
            Assert.Contains("after new: ''", output);
            Assert.Contains("opened: 'Bea Engineer'", output);
            Assert.DoesNotContain("Exception", output);
        }

        /// <summary>
        /// Tools > Set File Password protects the saved file: opening it asks for the password,
        /// refuses a wrong one and leaves the open project as it was when cancelled.
        /// </summary>
        [Fact]
        public void PasswordProtectedFileAsksForItsPassword()
        {
            // The queued answers are used one per dialog in the order the dialogs appear, so their
            // order must follow the dialogs exactly.
            string home = Designer.NewHome();
            string file = Path.Combine(home, "locked.cdp");
            // The trace runs like this. SetPasswordDialog puts "secret" in every box it has. The
            // first open gets "wrong", a message box the Driver closes, then null, which cancels.
            // The second open gets "secret". The second Set File Password gets "secret" as the old
            // password and "other" as the new one. The loops pump messages for about a second, so
            // the clicks posted by the Driver have run before the next step.
            string output = Designer.Run(Designer.Prelude(home) + Driver + @"
foreach (var answer in new[] { ""secret"", ""wrong"", null, ""secret"", ""secret"", ""other"" }) Driver.Answers.Enqueue(answer);
form.FindMenuItem(IDEForm.CommandType.TOOLS_SET_FILE_PASSWORD).PerformClick();
for (int i = 0; i < 10; i++) { Application.DoEvents(); System.Threading.Thread.Sleep(100); }
form.DoFileSave(""" + file + @""", false);
form.OnFileNew(null, EventArgs.Empty);
bool opened = form.DoFileOpen(""" + file + @""");
Console.WriteLine(""after cancel: "" + opened + "", "" + form.Text);
opened = form.DoFileOpen(""" + file + @""");
Console.WriteLine(""after password: "" + opened + "", "" + form.Text);
form.FindMenuItem(IDEForm.CommandType.TOOLS_SET_FILE_PASSWORD).PerformClick();
for (int i = 0; i < 10; i++) { Application.DoEvents(); System.Threading.Thread.Sleep(100); }
Console.WriteLine(""changed: "" + (form.ProjectInformation.Password == SecretKeysHelper.ConvertPasswordToSecretKeys(""other"")) + "", "" + form.Text);
", home);

            // When the open is cancelled after a wrong password, DoFileOpen returns false and the
            // title stays the untitled one left by New.
            Assert.Contains("Enter Password? wrong\nmessage box: Enter Password\nEnter Password? cancel\nafter cancel: False, ControlSpace Designer\n", output);
            // With the right password, the open succeeds and the title shows the file.
            Assert.Contains("Enter Password? secret\nafter password: True, locked.cdp", output);
            // The old password must be given before a new one is set. The stored password is
            // compared in its converted form, and the asterisk shows the change is unsaved.
            Assert.Contains("Enter Old Password? secret\nchanged: True, locked.cdp - ControlSpace Designer *", output);
            Assert.DoesNotContain("Exception", output);
        }

        /// <summary>System > Disable ProjectFile Upload turns into its Enable command and back.</summary>
        [Fact]
        public void ProjectFileUploadCommandToggles()
        {
            // No dialog opens here, so no Driver is needed: each click just flips the menu item's
            // text.
            string home = Designer.NewHome();
            string output = Designer.Run(Designer.Prelude(home) + @"
var upload = form.FindMenuItem(IDEForm.CommandType.SYSTEM_PROJECTFILE_UPLOAD);
Console.WriteLine(""menu: "" + upload.Text);
upload.PerformClick();
Console.WriteLine(""menu: "" + upload.Text);
upload.PerformClick();
Console.WriteLine(""menu: "" + upload.Text);
", home);

            // Three lines in this exact order show that the command goes to Enable and then back
            // to Disable.
            Assert.Contains("menu: Disable &ProjectFile Upload\nmenu: Enable &ProjectFile Upload\nmenu: Disable &ProjectFile Upload\n", output);
            // The toggle only changes a setting, yet it is still run through the menu so that any
            // error from its handler shows up here.
            Assert.DoesNotContain("Exception", output);
        }

        /// <summary>
        /// The Device Status panel lists the devices of the open project only: File > New empties
        /// it and File > Open shows the opened project's devices, each once.
        /// </summary>
        [Fact]
        public void DeviceStatusPanelShowsTheCurrentProjectsDevices()
        {
            // This test uses GraphTests.Run, whose script can drop tree items onto a view with
            // Drop and FindTree.
            string home = Designer.NewHome();
            string file = Path.Combine(home, "devices.cdp");
            // Rows pumps messages first, so the panel has caught up with the last command. It
            // sorts the names, so the check doesn't depend on row order.
            string output = GraphTests.Run(home, Driver + @"
var rows = form.DeviceStatusPanel.Controls.OfType<ListView>().Single();
Func<string> Rows = () => { Application.DoEvents(); return string.Join("","", rows.Items.Cast<ListViewItem>().Select(row => row.Text).OrderBy(name => name)); };
Drop(form.ProjectView, FindTree(form.NodeListPanel.TreeViewDeviceList.Nodes, ""Amplifier""));
Console.WriteLine(""rows: "" + Rows());
form.DoFileSave(""" + file + @""", false);
form.FindMenuItem(IDEForm.CommandType.FILE_NEW).PerformClick();
Console.WriteLine(""after new: "" + Rows());
Drop(form.ProjectView, FindTree(form.NodeListPanel.TreeViewDeviceList.Nodes, ""EX-1280""));
Console.WriteLine(""new project: "" + Rows());
Driver.FileName = """ + file + @""";
Driver.Button = ""No"";
form.FindMenuItem(IDEForm.CommandType.FILE_OPEN).PerformClick();
Console.WriteLine(""after open: "" + Rows());
form.FindMenuItem(IDEForm.CommandType.FILE_OPEN).PerformClick();
Console.WriteLine(""after second open: "" + Rows());
");

            // These are the rows after the amplifier is dropped into the first project.
            Assert.Contains("rows: ESP 1,Gonzo 1\n", output);
            // New leaves the panel empty.
            Assert.Contains("after new: \n", output);
            // The new project's device is listed alone, with none of the first project's devices.
            Assert.Contains("new project: Ex1280 1\n", output);
            // Driver.Button "No" answers the save-changes question, so the new project is dropped
            // and the saved one is opened. Its two rows come back without the dropped device.
            Assert.Contains("after open: ESP 1,Gonzo 1\n", output);
            // Opening the same file again doesn't add a second row for a device already listed.
            Assert.Contains("after second open: ESP 1,Gonzo 1\n", output);
            Assert.DoesNotContain("Exception", output);
        }

        /// <summary>
        /// A project holding every device of the Device List and the modules of the Signal
        /// Processing tree on an EX-1280 (all but the source selector and SmartBass, which ask or
        /// refuse in a dialog), their values changed, saved with File > Save As and opened with
        /// File > Open: every block keeps its values, no property is read back as text in place of
        /// its type (an amplifier's output fault states), the amplifier's output form opens on a
        /// double click, and nothing is logged as an exception.
        /// </summary>
        [Fact]
        public void ProjectWithEveryDeviceAndTheModulesReopensWithItsValues()
        {
            // Every device-list leaf is dropped into the project, and every signal-processing leaf
            // but the two named ones goes into the EX-1280's own view. Then the values are changed
            // and the project is saved, replaced by New and reopened.
            string home = Designer.NewHome();
            // DropAt lays the items in rows of six, 110 by 100 pixels apart; item 7, for example,
            // lands at (150, 140). Numbers with a Min limit alternate between Min and Max as the
            // count of set values goes up. Bools are flipped and enums take their last value.
            // Values maps "label.property" to its text and type name, so both a changed value and
            // a changed type show up.
            string output = GraphTests.Run(home, Driver + @"
var leaves = new List<TreeNode>();
Action<TreeNodeCollection> Walk = null;
Walk = nodes => { foreach (TreeNode n in nodes) { if (n.Nodes.Count == 0) leaves.Add(n); Walk(n.Nodes); } };
Action<GraphView, int> DropAt = (view, i) => {
  var p = view.PointToScreen(new Point(40 + i % 6 * 110, 40 + i / 6 * 100));
  typeof(Control).GetMethod(""OnDragDrop"", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(view, new object[] { new DragEventArgs(new DataObject(leaves[i]), 0, p.X, p.Y, DragDropEffects.Copy, DragDropEffects.Copy) }); };
esp.Position = new PointF(1000, 40);
Walk(form.NodeListPanel.TreeViewDeviceList.Nodes);
for (int i = 0; i < leaves.Count; i++) DropAt(form.ProjectView, i);
var graph = form.GetAbstractNodes<Norvivex.Creator.Nodes.Devices.Ex1280>().Single().CompositeView;
form.ChangeCurrentView(graph);
leaves.Clear();
Walk(form.NodeListPanel.TreeViewSpList.Nodes);
leaves.RemoveAll(n => n.Text == ""SSelector"" || n.Text == ""SmartBass"");
for (int i = 0; i < leaves.Count; i++) DropAt(graph, i);
Func<IEnumerable<AbstractNode>> Blocks = () => form.GetAbstractNodes<Norvivex.Creator.Nodes.Devices.Ex1280>().Single().CompositeView.Document.Cast<GoObject>().OfType<AbstractNode>();
// Levels to their limits, switches turned, choices to their last value (counts, which change a
// block's ports, are set in the blocks' forms).
int set = 0;
foreach (var p in Blocks().SelectMany(n => n.Properties).ToList()) {
  var type = p.Info.ValueType;
  object value = null;
  if (p.ReadOnly || type == null || p.Name.ToLower().Contains(""count"")) continue;
  if (p.LimitProperty?.Min != null && (type == typeof(double) || type == typeof(int))) value = set % 2 == 0 ? p.LimitProperty.Min : p.LimitProperty.Max;
  else if (type == typeof(bool)) value = !(bool)p.GetValue();
  else if (type.IsEnum) { var all = Enum.GetValues(type); value = all.GetValue(all.Length - 1); }
  if (value != null) { p.SetValue(value); set++; } }
Func<Dictionary<string, string>> Values = () => Blocks().SelectMany(n => n.Properties.Select(p => new { Key = n.LabelString + ""."" + p.Name, Value = p.GetValueString() + "" "" + p.GetValue()?.GetType().Name })).ToDictionary(x => x.Key, x => x.Value);
var before = Values();
Driver.FileName = """ + Path.Combine(home, "everything.cdp") + @""";
form.FindMenuItem(IDEForm.CommandType.FILE_SAVE_AS).PerformClick();
form.FindMenuItem(IDEForm.CommandType.FILE_NEW).PerformClick();
form.FindMenuItem(IDEForm.CommandType.FILE_OPEN).PerformClick();
var after = Values();
Console.WriteLine(""devices: "" + form.ProjectView.GetAbstractNodes<AbstractNode>().Count + "", blocks: "" + Blocks().Count() + "", values set: "" + set);
foreach (var key in before.Keys) if (!after.ContainsKey(key) || after[key] != before[key]) Console.WriteLine(""changed: "" + key + "" "" + before[key] + "" -> "" + (after.ContainsKey(key) ? after[key] : ""none""));
foreach (var n in form.GetAbstractNodes()) foreach (var p in n.Properties)
  if (p.GetValue() is string && p.Info.ValueType != null && p.Info.ValueType != typeof(string)) Console.WriteLine(""read as text: "" + n.LabelString + ""."" + p.Name);
var amp = form.GetAbstractNodes<Gonzo>().Single();
form.ChangeCurrentView(amp.CompositeView);
Mouse(amp.CompositeView, ""Down"", amp.CompositeView.GetAbstractNodes<Output>()[0].Center, 2);
Console.WriteLine(""output form: "" + (amp.OutputCompositeForm?.Visible == true));
");

            // Dropping a device raises a Caution message box. The Driver has no Button set, so it
            // prints the box and closes it, and the drops go on.
            Assert.Contains("message box: Caution", output);
            // The pattern allows 30 to 39 blocks in the device's view and 100 to 999 values set.
            // This keeps the check from depending on exact counts while proving that most of the
            // drops and changes took place.
            Assert.Matches("devices: 20, blocks: 3\\d, values set: [1-9]\\d\\d", output);
            // Any property whose text or type differs after reopening, or that is gone, is printed
            // as "changed".
            Assert.DoesNotContain("changed: ", output);
            // Every block in the project is checked, so a value read back as a string where
            // another type is declared is caught anywhere.
            Assert.DoesNotContain("read as text: ", output);
            // A double click (count 2) on the amplifier's first Output block must leave its output
            // form visible.
            Assert.Contains("output form: True", output);
            // The home's log is added to the output, so exceptions that were only logged also fail
            // the test.
            Assert.DoesNotContain("Exception", output + GraphTests.Logged(home));
        }

        /// <summary>
        /// File > New, File > Open and File > Exit ask before unsaved changes are dropped: Cancel
        /// keeps the project (and the window), No drops the changes (New also turns real-time EQ
        /// off again), Yes saves them under the name given in the Save dialog before the file to
        /// open is asked for.
        /// </summary>
        [Fact]
        public void UnsavedChangesAreAskedForBeforeNewOpenAndExit()
        {
            // The Driver answers the "Save changes to document?" box with whichever button Menu
            // sets before each command.
            string home = Designer.NewHome();
            string file = Path.Combine(home, "asked.cdp");
            // The window is shown so that Exit has a real window to close. Menu pumps messages for
            // about a second after each command, so the answers the Driver posts are handled
            // before the next line prints.
            string output = Designer.Run(Designer.Prelude(home) + Driver + @"
form.Show();
Action<string> Add = label => {
  var block = AbstractNode.CreateInstance(form.ProjectConfiguration.NodesInfo.GetNodeInfo(typeof(LineInput).FullName, 0), null);
  block.LabelString = label;
  form.ProjectView.AddGoObject(block); };
Func<string> Blocks = () => string.Join("","", form.GetAbstractNodes<LineInput>().Select(n => n.LabelString)) + "" | "" + form.Text;
Action<string, IDEForm.CommandType> Menu = (button, command) => {
  Driver.Button = button;
  form.FindMenuItem(command).PerformClick();
  for (int i = 0; i < 10; i++) { Application.DoEvents(); System.Threading.Thread.Sleep(100); } };
var realtimeEq = form.FindMenuItem(IDEForm.CommandType.TOOLS_TOGGLE_REALTIME_EQ);
Add(""Lobby mic"");
form.OnToggleRealtimeEQ(realtimeEq, EventArgs.Empty);
Menu(""Cancel"", IDEForm.CommandType.FILE_NEW);
Console.WriteLine(""new cancelled: "" + Blocks());
Menu(""No"", IDEForm.CommandType.FILE_NEW);
Console.WriteLine(""new: "" + Blocks() + "" | real-time EQ "" + form.AvailableRealtimeEQ + "" "" + realtimeEq.Checked);
Add(""Stage mic"");
Driver.FileName = """ + file + @""";
Menu(""Yes"", IDEForm.CommandType.FILE_OPEN);
Console.WriteLine(""saved and opened: "" + Blocks());
Add(""Bar mic"");
Menu(""Cancel"", IDEForm.CommandType.FILE_EXIT);
Console.WriteLine(""exit cancelled: "" + form.IsDisposed + "" "" + Blocks());
Menu(""No"", IDEForm.CommandType.FILE_EXIT);
Console.WriteLine(""exit: "" + form.IsDisposed);
", home);

            // Cancel on New leaves the block, and the asterisk, in place.
            Assert.Contains("asked: Save changes to document? Cancel\nnew cancelled: Lobby mic | ControlSpace Designer *", output);
            // No on New drops the block and clears the asterisk. Real-time EQ, turned on before,
            // is off again both in AvailableRealtimeEQ and in its menu check.
            Assert.Contains("asked: Save changes to document? No\nnew:  | ControlSpace Designer | real-time EQ False False", output);
            // Yes first opens the Save dialog for the untitled project, which offers an empty
            // name. Then the Open dialog asks, also with an empty name. Both get Driver.FileName,
            // so the project is saved to asked.cdp and that same file is opened, which shows Stage
            // mic and no asterisk.
            Assert.Contains("asked: Save changes to document? Yes\nCSDesigner dialog offers: ''\nCSDesigner dialog offers: ''\nsaved and opened: Stage mic | asked.cdp - ControlSpace Designer\n", output);
            // Cancel on Exit keeps the window alive, and the block added after opening still
            // counts as an unsaved change.
            Assert.Contains("asked: Save changes to document? Cancel\nexit cancelled: False Stage mic,Bar mic | asked.cdp - ControlSpace Designer *", output);
            // No on Exit closes the window without saving.
            Assert.Contains("asked: Save changes to document? No\nexit: True", output);
            Assert.DoesNotContain("Exception", output);
        }

        /// <summary>File > Exit closes the shown main window, which keeps its layout for the next start.</summary>
        [Fact]
        public void ExitClosesTheMainWindow()
        {
            // The window is shown and given time to settle before Exit, since the test checks that
            // closing a shown window leaves its layout stored.
            string home = Designer.NewHome();
            // No block is added, so Exit has no changes to ask about, and the script runs without
            // the Driver.
            string output = Designer.Run(Designer.Prelude(home) + @"
form.Show();
for (int i = 0; i < 10; i++) { System.Windows.Forms.Application.DoEvents(); System.Threading.Thread.Sleep(100); }
form.FindMenuItem(IDEForm.CommandType.FILE_EXIT).PerformClick();
for (int i = 0; i < 10; i++) { System.Windows.Forms.Application.DoEvents(); System.Threading.Thread.Sleep(100); }
Console.WriteLine(""closed: "" + form.IsDisposed + "", layout kept: "" + Registry.ExistsWindowStateKey());
", home);

            // IsDisposed shows the window really closed. ExistsWindowStateKey shows its layout was
            // stored for the next start.
            Assert.Contains("closed: True, layout kept: True", output);
            // An error raised while the window closes or stores its layout would show up in the
            // output and fail here.
            Assert.DoesNotContain("Exception", output);
        }
    }
}
