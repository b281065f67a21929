/*
 * Each test here builds a C# script, runs it in the designer's process and checks the lines it
 * prints. Run joins the designer prelude, the shared Helpers script and a test's steps, and ends
 * them with a marker line. Every step can therefore use the helper lambdas and the esp and dsp
 * variables that Helpers sets up, and the output is cut at the marker. Tests check the printed
 * lines with Assert.Contains and fail if the output holds the word Exception; the startup and WPF
 * tests also search CSD.log through Logged. Persistence tests save to a .cdp file in a new home
 * folder, run File New, reopen the file and print what came back.
 */
using System;
using System.IO;
using Xunit;

namespace CSDesigner.Tests
{
    /// <summary>
    /// The graph jobs of the main window (project view, a DSP's graph in its tab, blocks, links and
    /// the edit, view and file commands on them), run in the designer's process (see Designer.Run).
    /// The steps drop items of the main window's Device List and Signal Processing trees on a view
    /// and press the mouse on it as a user does.
    /// AppMain.Run starts the designer's Dante link, which finds the devices of every list of the
    /// Dante helper stand-in, so the class is in DanteDiscoveredDeviceTests's collection.
    /// </summary>
    [Collection("Test collection for CSDesigner.Tests.DanteDiscoveredDeviceTests")]
    public class GraphTests
    {
        /// <summary>
        /// Script helpers: a tree item by text, a drop of it on a view, a mouse press, move or
        /// release at a document point, a drag from one point to another, and a DSP dropped on the
        /// project view with two blocks in its graph (an AGC and a compressor).
        /// </summary>
        internal const string Helpers = @"
LoadAssembly(""System.Drawing"");
LoadAssembly(""Crownwood.DotNetMagic"");
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Northwoods.Go;
using Norvivex.Creator.Views;
Func<TreeNodeCollection, string, TreeNode> FindTree = null;
FindTree = (nodes, text) => { foreach (TreeNode n in nodes) { if (n.Text == text) return n; var f = FindTree(n.Nodes, text); if (f != null) return f; } return null; };
Action<Control, TreeNode> Drop = (view, item) => typeof(Control).GetMethod(""OnDragDrop"", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(view, new object[] { new DragEventArgs(new DataObject(item), 0, 300, 200, DragDropEffects.Copy, DragDropEffects.Copy) });
Action<GraphView, string, PointF, int> Mouse = (view, what, doc, clicks) => {
  var e = new MouseEventArgs(MouseButtons.Left, clicks, (int)((doc.X - view.Origin.X) * view.DocScale), (int)((doc.Y - view.Origin.Y) * view.DocScale), 0);
  typeof(Control).GetMethod(""OnMouse"" + what, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(view, new object[] { e }); };
Action<GraphView, PointF, PointF> Drag = (view, a, b) => { Mouse(view, ""Down"", a, 1); Mouse(view, ""Move"", new PointF((a.X + b.X) / 2, (a.Y + b.Y) / 2), 0); Mouse(view, ""Move"", b, 0); Mouse(view, ""Up"", b, 0); };
form.Show();
Drop(form.ProjectView, FindTree(form.NodeListPanel.TreeViewDeviceList.Nodes, ""ESP""));
var esp = form.GetAbstractNodes<ESP>().First();
var dsp = esp.CompositeView;
Func<string, float, float, AbstractNode> AddBlock = (cls, x, y) => {
  var block = AbstractNode.CreateInstance(form.ProjectConfiguration.NodesInfo.GetNodeInfo(""Norvivex.Creator.Nodes."" + cls, 0), esp);
  block.Position = new PointF(x, y);
  dsp.Document.Add(block);
  return block; };
";

        /// <summary>
        /// The output of the steps, up to their end: Mono's WinForms may throw in a finalizer of
        /// the tool bar's combo boxes as the process ends, after the steps (the output of a run
        /// that stopped early has no end mark and is returned whole).
        /// </summary>
        internal static string Run(string home, string steps)
        {
            // The script writes this marker as its last step, so finding it shows that every step
            // ran to the end.
            const string End = "-- end of steps --";
            // The prelude goes first because the Helpers lines use form, and the steps come after
            // Helpers so they can call FindTree, Drop, Mouse, Drag and AddBlock and use esp and
            // dsp; the leading newline keeps the marker's WriteLine off the last step's line.
            string output = Designer.Run(Designer.Prelude(home) + Helpers + steps + "\nConsole.WriteLine(\"" + End + "\");\n", home);
            // Ordinal search matches the marker character by character, with no culture rules.
            int end = output.IndexOf(End, StringComparison.Ordinal);
            // Example: output "a\n-- end of steps --\nException ..." gives "a\n" and drops
            // whatever was printed after the marker; with no marker the whole output, exception
            // text included, goes to the assertions.
            return end < 0 ? output : output.Substring(0, end);
        }

        /// <summary>What the designer logged to CSD.log in the test's folder (nothing when it logged nothing).</summary>
        internal static string Logged(string home)
        {
            // The log is in the same home folder that was passed to Designer.Run, so each test
            // reads only its own run's log.
            string log = Path.Combine(home, "CSD.log");
            // An empty string instead of null lets callers write output + Logged(home) directly.
            return File.Exists(log) ? File.ReadAllText(log) : "";
        }

        /// <summary>
        /// The ESP dropped in Helpers already has its graph in a second tab. The double-click on
        /// the device must make that graph current and switch the side tree to Signal Processing,
        /// and SelectProjectViewTab must bring the project view back.
        /// </summary>
        [Fact]
        public void DroppedDspOpensItsGraphInATab()
        {
            // The double-click is a Down with a click count of 2 followed by an Up with 0, which
            // Mouse converts from document points to view pixels.
            string output = Run(Designer.NewHome(), @"
Console.WriteLine(""tabs: "" + string.Join("","", form.TabPages.Cast<Crownwood.DotNetMagic.Controls.TabPage>().Select(p => p.Title)));
Mouse(form.ProjectView, ""Down"", esp.Center, 2);
Mouse(form.ProjectView, ""Up"", esp.Center, 0);
Console.WriteLine(""current after double-click: "" + form.CurrentView.Text + "" "" + (form.CurrentView == dsp));
Console.WriteLine(""list: "" + form.NodeListPanel.Title);
form.SelectProjectViewTab();
Console.WriteLine(""current: "" + form.CurrentView.Text);
");

            // Tab titles are joined in page order, so this also checks that the project view stays
            // first.
            Assert.Contains("tabs: Project View,ESP 1", output);
            // True here means form.CurrentView is the very object esp.CompositeView, not just a
            // view with the same title.
            Assert.Contains("current after double-click: ESP 1 True", output);
            Assert.Contains("list: Signal Processing", output);
            Assert.Contains("current: Project View", output);
            // Output that contains the word Exception anywhere fails the test, even when every
            // expected line is present.
            Assert.DoesNotContain("Exception", output);
        }

        /// <summary>
        /// A saved project named on the command line, opened as AppMain.Run shows the main window
        /// (75% of the screen, then maximized): the project view and the DSP's graph have their tab
        /// page's size and draw the blocks' frames there (looked up in a capture of the view); a
        /// double-click, sent as the view's window messages, opens the DSP's graph and then a block's
        /// form.
        /// </summary>
        [Fact]
        public void ProjectOpenedAtStartFillsTheViewsWhoseBlocksOpenOnDoubleClick()
        {
            // The project is saved under one home folder and opened under another, so the second
            // run shares nothing with the first except the file.
            string file = Path.Combine(Designer.NewHome(), "venue.cdp");
            // This first run's output is not checked; it only builds and saves the project, with
            // an AGC linked to a compressor inside the ESP, for the second run to open.
            Run(Designer.NewHome(), @"
esp.Position = new PointF(100, 100);
var agc = AddBlock(""AGC"", 100, 100);
var comp = AddBlock(""Compressor"", 300, 100);
Drag(dsp, agc.GetRightPort(0).Center, comp.GetLeftPort(0).Center);
form.DoFileSave(""" + file + @""", false);
");
            // A fresh home for the second run; Logged reads its CSD.log at the end.
            string home = Designer.NewHome();
            // This run leaves out Helpers and sets ProjectFileFullName before Show, then waitFor
            // pumps messages for up to 30 seconds until the single ESP has loaded. DoubleClick
            // turns a document point into view pixels through Origin and DocScale and sends four
            // messages with it. wParam is 0 for the release message and 1 otherwise, and lParam
            // packs y into the high 16 bits and x into the low 16, so view point (120, 80) becomes
            // 0x00500078.
            string output = Designer.Run(Designer.Prelude(home) + Designer.WaitFor + @"
LoadAssembly(""System.Drawing"");
using System.Drawing;
using System.Windows.Forms;
using Norvivex.Creator.Views;
form.ProjectFileFullName = """ + file + @""";
var screen = Screen.FromControl(form).Bounds;
form.Size = new Size(screen.Width * 75 / 100, screen.Height * 75 / 100);
form.WindowState = FormWindowState.Maximized;
form.Show();
waitFor(() => form.GetAbstractNodes<ESP>().Count == 1, 30);
var esp = form.GetAbstractNodes<ESP>().Single();
Func<GraphView, PointF, Point> ToView = (view, p) => new Point(view.Origin.X + (int)(p.X * view.DocScale), view.Origin.Y + (int)(p.Y * view.DocScale));
Func<GraphView, AbstractNode, string> Shown = (view, node) => {
  Application.DoEvents();
  var capture = new Bitmap(Math.Max(1, view.Width), Math.Max(1, view.Height));
  view.DrawToBitmap(capture, new Rectangle(0, 0, capture.Width, capture.Height));
  var top = ToView(view, node.Body.Position);
  int height = (int)(node.Body.Height * view.DocScale), rows = 0;
  for (int y = top.Y + 2; y < top.Y + height - 2; y++)
    if (Enumerable.Range(top.X - 1, 3).Any(x => x >= 0 && x < capture.Width && y >= 0 && y < capture.Height && capture.GetPixel(x, y).GetBrightness() < 0.8f)) rows++;
  return ""fills its page "" + (view.Size == view.Parent.ClientSize && view.Width > 300) + "", frame drawn "" + (height > 4 && rows == height - 4); };
Action<GraphView, PointF> DoubleClick = (view, doc) => {
  var p = ToView(view, doc);
  foreach (int message in new[] { 0x201, 0x202, 0x203, 0x202 })
    typeof(Control).GetMethod(""WndProc"", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(view, new object[] { Message.Create(view.Handle, message, (IntPtr)(message == 0x202 ? 0 : 1), (IntPtr)((p.Y << 16) | p.X)) });
  Application.DoEvents(); };
Console.WriteLine(""project view: "" + Shown(form.ProjectView, esp));
DoubleClick(form.ProjectView, esp.Center);
var dsp = esp.CompositeView;
var comp = dsp.GetAbstractNodes<AbstractNode>().Single(n => n.TitleString == ""Compressor"");
Console.WriteLine(""graph: "" + (form.CurrentView == dsp) + "", "" + Shown(dsp, comp));
DoubleClick(dsp, comp.Center);
Console.WriteLine(""form: "" + comp.NodeForm?.GetType().Name + "" "" + comp.NodeForm?.Visible);
", home);

            // "Fills its page" needs the view's size to equal its parent's client size and a width
            // over 300 pixels. "Frame drawn" needs every row, from 2 pixels below the body's top
            // to 2 above its bottom, to have a pixel darker than brightness 0.8 within one pixel
            // of the body's left edge. For example, a body 40 pixels tall at the view's scale
            // needs all 36 such rows.
            Assert.Contains("project view: fills its page True, frame drawn True", output);
            // The DSP's graph becomes current only through the double-click, so this line also
            // proves that the window messages reached the project view.
            Assert.Contains("graph: True, fills its page True, frame drawn True", output);
            // CompressorForm True means the second double-click, on the block in the graph,
            // created the block's form and made it visible.
            Assert.Contains("form: CompressorForm True", output);
            // The log is added to the output, so an exception written to CSD.log fails the test
            // just as a printed one does.
            Assert.DoesNotContain("Exception", output + Logged(home));
        }

        /// <summary>
        /// Every device that the Device List offers, and the blocks whose windows are WPF, are drawn
        /// and opened by a double-click: the WPF windows are made (they are not shown here), the
        /// others show their forms; so are the WPF windows of the blocks' menus (room combiner
        /// wizards, dialers, Dante transmit flows, the logic count prompt) and of the View and Help
        /// menus; nothing throws or is logged as an exception.
        /// </summary>
        [Fact]
        public void EveryDeviceAndEveryBlockWithAWpfWindowIsDrawnAndOpens()
        {
            string home = Designer.NewHome();
            // Device List leaves are dropped in a grid six wide, 100 apart across and 110 down
            // from (40, 40), converted to screen points; for example, the eighth leaf (i = 7)
            // lands at view point (140, 150). The listed blocks go into the ESP's graph in the
            // same six-wide grid, 110 apart. PaintAndOpen draws each view to a bitmap,
            // double-clicks each node and records the type name of any node that then has a
            // NodeGui.
            string output = Run(home, @"
var view = form.ProjectView;
esp.Position = new PointF(900, 40);
var leaves = new List<TreeNode>();
Action<TreeNodeCollection> Walk = null;
Walk = nodes => { foreach (TreeNode n in nodes) { if (n.Nodes.Count == 0) leaves.Add(n); Walk(n.Nodes); } };
Walk(form.NodeListPanel.TreeViewDeviceList.Nodes);
for (int i = 0; i < leaves.Count; i++) {
  var p = view.PointToScreen(new Point(40 + i % 6 * 100, 40 + i / 6 * 110));
  typeof(Control).GetMethod(""OnDragDrop"", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(view, new object[] { new DragEventArgs(new DataObject(leaves[i]), 0, p.X, p.Y, DragDropEffects.Copy, DragDropEffects.Copy) }); }
var blocks = new[] { ""Meter"", ""AECProxy"", ""UsbRx"", ""UsbTx"", ""VoipRx"", ""VoipTx"", ""PstnRx"", ""PstnTx"", ""Logic.PsetRecallNode"", ""CRR"", ""AGCEnhanced"", ""GPRC"" };
for (int i = 0; i < blocks.Length; i++) AddBlock(blocks[i], 40 + i % 6 * 110, 40 + i / 6 * 110);
var windows = new List<string>();
Action<GraphView, IEnumerable<AbstractNode>> PaintAndOpen = (v, nodes) => {
  Application.DoEvents();
  v.DrawToBitmap(new Bitmap(v.Width, v.Height), new Rectangle(0, 0, v.Width, v.Height));
  foreach (var n in nodes.ToList()) {
    Mouse(v, ""Down"", n.Center, 2);
    Mouse(v, ""Up"", n.Center, 0);
    if (n.NodeGui != null) windows.Add(n.GetType().Name); } };
PaintAndOpen(view, view.Document.Cast<GoObject>().OfType<AbstractNode>());
form.ChangeCurrentView(dsp);
PaintAndOpen(dsp, dsp.Document.Cast<GoObject>().OfType<AbstractNode>());
Action<AbstractNode, string> Menu = (n, text) => { n.View.Selection.Select(n); n.CreateContextMenu(true).MenuItems.Cast<MenuItem>().First(m => m.Text == text).PerformClick(); };
var ex = form.GetAbstractNodes<Norvivex.Creator.Nodes.Devices.Ex1280>().First();
var voip = AbstractNode.CreateInstance(form.ProjectConfiguration.NodesInfo.GetNodeInfo(""Norvivex.Creator.Nodes.VoipRx"", 0), ex);
ex.CompositeView.Document.Add(voip);
Menu(voip, ""Open VoIP Dialer"");
esp[""slot3""] = NetworkNode.IOCardType.DANTE8_8;
Menu(dsp.GetAbstractNodes<DanteTx>()[0], ""Dante Tx Flows"");
Menu(dsp.GetAbstractNodes<PstnRx>()[0], ""Open PSTN Dialer"");
Menu(dsp.GetAbstractNodes<GPRC>()[0], ""Wizard"");
Menu(dsp.GetAbstractNodes<CRR>()[0], ""Wizard"");
Menu(AddBlock(""Logic.VirtualGPI"", 400, 400), ""Change output count"");
form.OnViewWireColors(null, EventArgs.Empty);
form.OnReportIssue(null, EventArgs.Empty);
var logic = (Norvivex.Creator.Nodes.Logic.LogicNode)AddBlock(""Logic.LogicNode"", 400, 300);
var timer = new Timer { Interval = 300 };
timer.Tick += (s, e) => {
  var wiring = Application.OpenForms.OfType<Norvivex.Creator.Nodes.Logic.Views.WiringViewContainer>().FirstOrDefault(f => f.Visible);
  if (wiring == null) return;
  timer.Stop();
  var gates = new[] { ""DebounceGate"", ""PulseGate"" }.Select((gate, i) => {
    var g = logic.WiringView.CreateGate(form.ProjectConfiguration.NodesInfo.GetNodeInfo(""Norvivex.Creator.Nodes.Logic.Gates."" + gate, 0));
    g.Position = new PointF(200 + 150 * i, 200);
    logic.WiringView.AddGoObject(g);
    return g; }).ToList();
  PaintAndOpen(logic.WiringView, gates);
  wiring.Close(); };
timer.Start();
logic.Open();
Console.WriteLine(""windows: "" + string.Join("","", windows.OrderBy(w => w)));
");

            // Names are sorted and joined, and the trailing newline means nothing may follow
            // VoipTx. Only node types whose NodeGui was set after their double-click appear; the
            // gate names come from the wiring window that the timer handles.
            Assert.Contains("windows: AECProxy,AGCEnhanced,BMW,CRR,DanteMic,DebounceGate,GPRC,Meter,PsetRecallNode,PstnRx,PstnTx,PulseGate,SennTCC2,ShureMic,UsbRx,UsbTx,VoipRx,VoipTx\n", output);
            Assert.DoesNotContain("Exception", output + Logged(home));
        }

        /// <summary>
        /// The AGC and the renamed compressor are linked, saved, cleared by File New and reopened;
        /// each reopened document object prints either its link ends or its label and position.
        /// </summary>
        [Fact]
        public void DspGraphWithLinkedBlocksIsTheSameAfterSaveAndOpen()
        {
            string home = Designer.NewHome();
            string file = Path.Combine(home, "dsp.cdp");
            string output = Run(home, @"
var agc = AddBlock(""AGC"", 100, 100);
var comp = AddBlock(""Compressor"", 300, 100);
comp.LabelString = ""Lobby comp"";
Drag(dsp, agc.GetRightPort(0).Center, comp.GetLeftPort(0).Center);
form.DoFileSave(""" + file + @""", false);
form.OnFileNew(null, EventArgs.Empty);
Console.WriteLine(""after new: "" + form.GetAbstractNodes<ESP>().Count);
form.DoFileOpen(""" + file + @""");
foreach (var opened in form.GetAbstractNodes<ESP>())
  foreach (GoObject o in opened.CompositeView.Document)
    Console.WriteLine(""opened: "" + (o is IGoLink link ? ((AbstractNode)link.FromPort.GoObject.Parent).LabelString + "" -> "" + ((AbstractNode)link.ToPort.GoObject.Parent).LabelString : ((AbstractNode)o).LabelString + "" at "" + o.Position));
");

            // Zero ESPs after File New shows that the reopened nodes come from the file and not
            // from the old project.
            Assert.Contains("after new: 0", output);
            // Positions come back exactly as AddBlock set them, and the custom label Lobby comp
            // survives both on the block and at the link's end.
            Assert.Contains("opened: AGC 1 at {X=100, Y=100}", output);
            Assert.Contains("opened: Lobby comp at {X=300, Y=100}", output);
            Assert.Contains("opened: AGC 1 -> Lobby comp", output);
            Assert.DoesNotContain("Exception", output);
        }

        /// <summary>
        /// Titles are sorted before they are joined, so the checks do not depend on document order
        /// or on where pasted and duplicated blocks land.
        /// </summary>
        [Fact]
        public void EditCommandsChangeTheDspGraphAndUndoRedoTakeThemBack()
        {
            string output = Run(Designer.NewHome(), @"
var agc = AddBlock(""AGC"", 100, 100);
var comp = AddBlock(""Compressor"", 300, 160);
form.ChangeCurrentView(dsp);
Func<string> Blocks = () => string.Join("","", dsp.Document.Cast<GoObject>().OfType<AbstractNode>().Select(n => n.TitleString).OrderBy(t => t));
dsp.Selection.Select(agc);
form.OnEditCopy(null, EventArgs.Empty);
form.OnEditPaste(null, EventArgs.Empty);
Console.WriteLine(""paste: "" + Blocks());
dsp.Selection.Select(comp);
form.OnEditDuplicate(null, EventArgs.Empty);
Console.WriteLine(""duplicate: "" + Blocks());
dsp.Selection.Select(comp);
form.OnEditDelete(null, EventArgs.Empty);
Console.WriteLine(""delete: "" + Blocks());
form.OnEditUndo(null, EventArgs.Empty);
Console.WriteLine(""undo: "" + Blocks() + "" "" + (comp.Document == dsp.Document));
form.OnEditRedo(null, EventArgs.Empty);
Console.WriteLine(""redo: "" + Blocks());
dsp.Selection.Select(agc);
form.OnEditCut(null, EventArgs.Empty);
Console.WriteLine(""cut: "" + Blocks());
");

            // Copy then Paste adds a second AGC, and Duplicate on the compressor adds a second
            // compressor.
            Assert.Contains("paste: AGC,AGC,Compressor", output);
            Assert.Contains("duplicate: AGC,AGC,Compressor,Compressor", output);
            // Delete removes the selected compressor, the original comp object, which undo
            // restores later.
            Assert.Contains("delete: AGC,AGC,Compressor", output);
            // Contains matches a prefix, so the other lines may continue with more titles; this
            // line pins down the full list, including the graph's Serial In and Serial Out,
            // because True follows it. True means the original comp object is back in the graph's
            // document.
            Assert.Contains("undo: AGC,AGC,Compressor,Compressor,Serial In,Serial Out True", output);
            Assert.Contains("redo: AGC,AGC,Compressor", output);
            // Cut removes the selected AGC, which leaves one AGC and one compressor.
            Assert.Contains("cut: AGC,Compressor", output);
            Assert.DoesNotContain("Exception", output);
        }

        /// <summary>
        /// Four items are selected: the two added blocks plus the Serial In and Serial Out blocks
        /// that the graph starts with, as the undo listing of the edit-commands test shows.
        /// </summary>
        [Fact]
        public void SelectAllAlignSameSizeAndZOrder()
        {
            string output = Run(Designer.NewHome(), @"
var agc = AddBlock(""AGC"", 100, 100);
var comp = AddBlock(""Compressor"", 300, 160);
form.ChangeCurrentView(dsp);
form.OnEditSelectAll(null, EventArgs.Empty);
Console.WriteLine(""selected: "" + dsp.Selection.Count);
form.OnEditAlignLeftSides(null, EventArgs.Empty);
form.OnEditAlignTops(null, EventArgs.Empty);
Console.WriteLine(""aligned: "" + agc.Position + "" "" + comp.Position);
dsp.Selection.Select(agc);
form.OnEditBringToFront(null, EventArgs.Empty);
Console.WriteLine(""front: "" + ((AbstractNode)dsp.Document.Cast<GoObject>().Last(o => o is AbstractNode)).TitleString);
form.OnEditSendToBack(null, EventArgs.Empty);
Console.WriteLine(""back: "" + ((AbstractNode)dsp.Document.Cast<GoObject>().First(o => o is AbstractNode)).TitleString);
");

            Assert.Contains("selected: 4", output);
            // Both blocks end at (16, 16) although they were placed at (100, 100) and (300, 160).
            // The alignment therefore follows an edge of another selected item, not of either
            // added block.
            Assert.Contains("aligned: {X=16, Y=16} {X=16, Y=16}", output);
            // Bring To Front puts the AGC last in the document's order, and Send To Back then puts
            // it first.
            Assert.Contains("front: AGC", output);
            Assert.Contains("back: AGC", output);
            Assert.DoesNotContain("Exception", output);
        }

        [Fact]
        public void ZoomGridLockOverviewAndWireStyle()
        {
            string output = Run(Designer.NewHome(), @"
var agc = AddBlock(""AGC"", 100, 100);
var comp = AddBlock(""Compressor"", 300, 160);
form.ChangeCurrentView(dsp);
Drag(dsp, agc.GetRightPort(0).Center, comp.GetLeftPort(0).Center);
Console.WriteLine(""zoom: "" + dsp.CurrentZoom);
form.OnViewZoomIn(null, EventArgs.Empty);
Console.WriteLine(""zoom in: "" + dsp.CurrentZoom);
form.OnViewZoomOut(null, EventArgs.Empty);
form.OnViewZoomOut(null, EventArgs.Empty);
Console.WriteLine(""zoom out: "" + dsp.CurrentZoom);
form.OnViewZoomNormal(null, EventArgs.Empty);
Console.WriteLine(""normal: "" + dsp.CurrentZoom);
var grid = dsp.GridStyle;
form.OnViewShowGrid(null, EventArgs.Empty);
Console.WriteLine(""grid: "" + (dsp.GridStyle != grid));
dsp.SetFixView(true);
Drag(dsp, agc.Center, new PointF(agc.Center.X + 60, agc.Center.Y + 60));
Console.WriteLine(""locked: "" + agc.Position);
dsp.SetFixView(false);
Drag(dsp, agc.Center, new PointF(agc.Center.X + 60, agc.Center.Y + 60));
Console.WriteLine(""unlocked: "" + agc.Position);
form.OnViewOverview(null, EventArgs.Empty);
Console.WriteLine(""overview: "" + Application.OpenForms.Cast<Form>().Any(f => f.Text == ""Overview"" && f.Visible && f.Controls.OfType<GoOverview>().Any()));
var link = dsp.Document.Cast<GoObject>().OfType<GoLabeledLink>().Single();
form.OnViewWireStyleOrthogonalLine(null, EventArgs.Empty);
Console.WriteLine(""orthogonal: "" + link.Orthogonal);
form.OnViewWireStyleLine(null, EventArgs.Empty);
Console.WriteLine(""line: "" + link.Orthogonal);
");

            // The graph opens at 80%; one Zoom In reaches 100%, two Zoom Outs from there reach
            // 50%, and Zoom Normal returns to 100%.
            Assert.Contains("zoom: 80%", output);
            Assert.Contains("zoom in: 100%", output);
            Assert.Contains("zoom out: 50%", output);
            Assert.Contains("normal: 100%", output);
            Assert.Contains("grid: True", output);
            // With SetFixView(true) the 60-unit drag leaves the AGC at (100, 100); after
            // SetFixView(false) the same drag moves it by exactly (60, 60).
            Assert.Contains("locked: {X=100, Y=100}", output);
            Assert.Contains("unlocked: {X=160, Y=160}", output);
            Assert.Contains("overview: True", output);
            // Both styles are read from the single link that already exists, so the wire style
            // commands change existing links.
            Assert.Contains("orthogonal: True", output);
            Assert.Contains("line: False", output);
            Assert.DoesNotContain("Exception", output);
        }

        /// <summary>
        /// The CSV is printed with CRLF replaced by |, so all of its rows can be matched on one
        /// output line.
        /// </summary>
        [Fact]
        public void TextNoteAndExportedCsvOfTheProject()
        {
            string home = Designer.NewHome();
            string file = Path.Combine(home, "notes.cdp");
            string output = Run(home, @"
var agc = AddBlock(""AGC"", 100, 100);
form.SelectProjectViewTab();
form.OnAddTextBlock(null, EventArgs.Empty);
var note = form.ProjectView.Document.Cast<GoObject>().OfType<TextNote>().Single();
note.Text = ""Rack 2"";
Console.Write(""csv: "" + form.ExportCsv().Replace(""\r\n"", ""|""));
Console.WriteLine();
form.DoFileSave(""" + file + @""", false);
form.OnFileNew(null, EventArgs.Empty);
form.DoFileOpen(""" + file + @""");
Console.WriteLine(""note: "" + string.Join("","", form.ProjectView.Document.Cast<GoObject>().OfType<TextNote>().Select(n => n.Text)));
");

            // Rows nest by leading commas: the project, then its devices, then the ESP, then its
            // blocks one column deeper, each given as a type followed by its quoted label. The
            // graph's Serial In and Serial Out come before the added AGC.
            Assert.Contains("csv: \"Project\"|,\"Devices\"|,,ESP,\"ESP 1\"|,,,Serial In,\"Serialin 1\"|,,,Serial Out,\"Serialout 1\"|,,,AGC,\"AGC 1\"|", output);
            // The note's text is set after OnAddTextBlock creates the note, and it has to be read
            // back from the reopened project view.
            Assert.Contains("note: Rack 2", output);
            Assert.DoesNotContain("Exception", output);
        }

        [Fact]
        public void LinksJoinAnOutputToAnInputOnce()
        {
            // At 200% zoom, four drags try output to output, a block's output to its own input,
            // input to output, and output to input again.
            string output = Run(Designer.NewHome(), @"
var agc = AddBlock(""AGC"", 20, 20);
var comp = AddBlock(""Compressor"", 200, 20);
form.ChangeCurrentView(dsp);
// At 200% a port takes a link end dropped within 50 units, so the ends of a block stay apart.
dsp.CurrentZoom = ""200%"";
Func<string> Links = () => string.Join("","", dsp.Document.Cast<GoObject>().OfType<GraphLink>().Select(l => ((AbstractNode)l.FromPort.GoObject.Parent).TitleString + ""->"" + ((AbstractNode)l.ToPort.GoObject.Parent).TitleString + "" "" + l.WireType));
Drag(dsp, agc.GetRightPort(0).Center, comp.GetRightPort(0).Center);
Console.WriteLine(""output to output: "" + Links());
Drag(dsp, agc.GetRightPort(0).Center, agc.GetLeftPort(0).Center);
Console.WriteLine(""own input: "" + Links());
Drag(dsp, comp.GetLeftPort(0).Center, agc.GetRightPort(0).Center);
Console.WriteLine(""input to output: "" + Links());
Drag(dsp, agc.GetRightPort(0).Center, comp.GetLeftPort(0).Center);
Console.WriteLine(""again: "" + Links());
");

            // An empty list followed by a newline means no GraphLink exists, so output to output
            // is refused.
            Assert.Contains("output to output: \n", output);
            // A link from a block's output back to its own input is refused as well.
            Assert.Contains("own input: \n", output);
            // A drag that starts at an input and ends at an output still makes the link, recorded
            // from the AGC's output to the compressor's input with wire type Audio.
            Assert.Contains("input to output: AGC->Compressor Audio\n", output);
            // Dragging the same output to the same input again still leaves a single link.
            Assert.Contains("again: AGC->Compressor Audio\n", output);
            Assert.DoesNotContain("Exception", output);
        }

        /// <summary>
        /// The menu text is matched with its ampersand, "Re&amp;name", since the ampersand is part
        /// of the item's Text.
        /// </summary>
        [Fact]
        public void BlockRenamedThroughItsMenu()
        {
            string output = Run(Designer.NewHome(), @"
var comp = AddBlock(""Compressor"", 300, 100);
form.ChangeCurrentView(dsp);
dsp.Selection.Select(comp);
comp.CreateContextMenu(true).MenuItems.Cast<MenuItem>().First(m => m.Text == ""Re&name"").PerformClick();
var box = dsp.Controls.OfType<TextBox>().Single();
Console.WriteLine(""editing: "" + box.Text);
box.Text = ""Main comp"";
dsp.DoEndEdit();
Console.WriteLine(""renamed: "" + comp.LabelString + "" / "" + comp.Label.Text);
");

            // The edit box opens holding the current label, Compressor 1, and DoEndEdit commits
            // the new text to both LabelString and the shown label.
            Assert.Contains("editing: Compressor 1", output);
            Assert.Contains("renamed: Main comp / Main comp", output);
            Assert.DoesNotContain("Exception", output);
        }

        /// <summary>
        /// This machine has no printer: Print Preview tells so, as the main window does where no
        /// printer is installed, and opens no preview.
        /// </summary>
        [Fact]
        public void PrintPreviewWithoutPrinterTellsSo()
        {
            // The timer fires once after 1.5 seconds while the modal message box of
            // OnFilePrintPreview is showing. It prints the box's caption and the text read by
            // reflection from its msgbox_text field, then closes the box so the call can return.
            string output = Run(Designer.NewHome(), @"
form.ChangeCurrentView(dsp);
Func<Form, string> Message = f => f.Text + "": "" + f.GetType().GetField(""msgbox_text"", BindingFlags.NonPublic | BindingFlags.Instance)?.GetValue(f);
var closer = new Timer { Interval = 1500 };
closer.Tick += (s, e) => { closer.Stop(); foreach (Form f in Application.OpenForms.Cast<Form>().ToList()) if (f != form && f.Modal) { Console.WriteLine(""dialog: "" + Message(f)); f.Close(); } };
closer.Start();
form.OnFilePrintPreview(null, EventArgs.Empty);
Console.WriteLine(""previews: "" + Application.OpenForms.OfType<PrintPreviewDialog>().Count());
");

            // The caption and the message both come from the modal form that the timer found.
            Assert.Contains("dialog: ControlSpace Designer: Printer is not installed.", output);
            // No PrintPreviewDialog is left open once the command has returned.
            Assert.Contains("previews: 0", output);
            Assert.DoesNotContain("Exception", output);
        }
    }
}
