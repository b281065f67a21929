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
    /// </summary>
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
form.ProjectView.Size = new Size(900, 600);
Drop(form.ProjectView, FindTree(form.NodeListPanel.TreeViewDeviceList.Nodes, ""ESP""));
var esp = form.GetAbstractNodes<ESP>().First();
var dsp = esp.CompositeView;
dsp.Size = new Size(900, 600);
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
            const string End = "-- end of steps --";
            string output = Designer.Run(Designer.Prelude(home) + Helpers + steps + "\nConsole.WriteLine(\"" + End + "\");\n", home);
            int end = output.IndexOf(End, StringComparison.Ordinal);
            return end < 0 ? output : output.Substring(0, end);
        }

        [Fact]
        public void DroppedDspOpensItsGraphInATab()
        {
            string output = Run(Designer.NewHome(), @"
Console.WriteLine(""tabs: "" + string.Join("","", form.TabPages.Cast<Crownwood.DotNetMagic.Controls.TabPage>().Select(p => p.Title)));
Mouse(form.ProjectView, ""Down"", esp.Center, 2);
Mouse(form.ProjectView, ""Up"", esp.Center, 0);
Console.WriteLine(""current after double-click: "" + form.CurrentView.Text + "" "" + (form.CurrentView == dsp));
Console.WriteLine(""list: "" + form.NodeListPanel.Title);
form.SelectProjectViewTab();
Console.WriteLine(""current: "" + form.CurrentView.Text);
");

            Assert.Contains("tabs: Project View,ESP 1", output);
            Assert.Contains("current after double-click: ESP 1 True", output);
            Assert.Contains("list: Signal Processing", output);
            Assert.Contains("current: Project View", output);
            Assert.DoesNotContain("Exception", output);
        }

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

            Assert.Contains("after new: 0", output);
            Assert.Contains("opened: AGC 1 at {X=100, Y=100}", output);
            Assert.Contains("opened: Lobby comp at {X=300, Y=100}", output);
            Assert.Contains("opened: AGC 1 -> Lobby comp", output);
            Assert.DoesNotContain("Exception", output);
        }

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

            Assert.Contains("paste: AGC,AGC,Compressor", output);
            Assert.Contains("duplicate: AGC,AGC,Compressor,Compressor", output);
            Assert.Contains("delete: AGC,AGC,Compressor", output);
            Assert.Contains("undo: AGC,AGC,Compressor,Compressor,Serial In,Serial Out True", output);
            Assert.Contains("redo: AGC,AGC,Compressor", output);
            Assert.Contains("cut: AGC,Compressor", output);
            Assert.DoesNotContain("Exception", output);
        }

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
            Assert.Contains("aligned: {X=16, Y=16} {X=16, Y=16}", output);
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

            Assert.Contains("zoom: 80%", output);
            Assert.Contains("zoom in: 100%", output);
            Assert.Contains("zoom out: 50%", output);
            Assert.Contains("normal: 100%", output);
            Assert.Contains("grid: True", output);
            Assert.Contains("locked: {X=100, Y=100}", output);
            Assert.Contains("unlocked: {X=160, Y=160}", output);
            Assert.Contains("overview: True", output);
            Assert.Contains("orthogonal: True", output);
            Assert.Contains("line: False", output);
            Assert.DoesNotContain("Exception", output);
        }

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

            Assert.Contains("csv: \"Project\"|,\"Devices\"|,,ESP,\"ESP 1\"|,,,Serial In,\"Serialin 1\"|,,,Serial Out,\"Serialout 1\"|,,,AGC,\"AGC 1\"|", output);
            Assert.Contains("note: Rack 2", output);
            Assert.DoesNotContain("Exception", output);
        }

        [Fact]
        public void LinksJoinAnOutputToAnInputOnce()
        {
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

            Assert.Contains("output to output: \n", output);
            Assert.Contains("own input: \n", output);
            Assert.Contains("input to output: AGC->Compressor Audio\n", output);
            Assert.Contains("again: AGC->Compressor Audio\n", output);
            Assert.DoesNotContain("Exception", output);
        }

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
            string output = Run(Designer.NewHome(), @"
form.ChangeCurrentView(dsp);
Func<Form, string> Message = f => f.Text + "": "" + f.GetType().GetField(""msgbox_text"", BindingFlags.NonPublic | BindingFlags.Instance)?.GetValue(f);
var closer = new Timer { Interval = 1500 };
closer.Tick += (s, e) => { closer.Stop(); foreach (Form f in Application.OpenForms.Cast<Form>().ToList()) if (f != form && f.Modal) { Console.WriteLine(""dialog: "" + Message(f)); f.Close(); } };
closer.Start();
form.OnFilePrintPreview(null, EventArgs.Empty);
Console.WriteLine(""previews: "" + Application.OpenForms.OfType<PrintPreviewDialog>().Count());
");

            Assert.Contains("dialog: ControlSpace Designer: Printer is not installed.", output);
            Assert.Contains("previews: 0", output);
            Assert.DoesNotContain("Exception", output);
        }
    }
}
