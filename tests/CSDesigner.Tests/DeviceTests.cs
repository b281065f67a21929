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
        const string Driver = @"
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

        /// <summary>
        /// Every entry of the Device List (and the Redline and Inferno processors that a scan
        /// makes through IDEForm.CreateESP) is added to the project view, saved and opened again.
        /// </summary>
        [Fact]
        public void EachDeviceIsAddedSavedAndReopened()
        {
            string home = Designer.NewHome();
            string file = Path.Combine(home, "devices.cdp");
            string output = Designer.Run(Designer.Prelude(home) + Driver + @"
var entries = new List<Norvivex.Creator.Config.TreeNodeInfo>();
var pending = new Queue<Norvivex.Creator.Config.TreeNodeInfo>();
pending.Enqueue(form.ProjectConfiguration.DeviceListTreeInfo);
while (pending.Count > 0) { foreach (Norvivex.Creator.Config.TreeNodeInfo k in pending.Dequeue().Nodes) { if (k.NodeClassName != null) entries.Add(k); pending.Enqueue(k); } }
var devices = entries.Select(k => AbstractNode.CreateInstance(form.ProjectConfiguration.NodesInfo.GetNodeInfo(k.NodeClassName, k.TypeNumber), null)).ToList();
devices.Add(form.CreateESP(Norvivex.Creator.Net.Define.DeviceTypes.ESP88F, 1));
devices.Add(form.CreateESP(Norvivex.Creator.Net.Define.DeviceTypes.INF128, 3));
foreach (var device in devices) { device.LabelString = device.GetType().Name + "" in the lobby""; form.ProjectView.AddGoObject(device); }
LoadAssembly(""Crownwood.DotNetMagic"");
Console.WriteLine(""tabs: "" + string.Join("","", form.TabPages.Cast<Crownwood.DotNetMagic.Controls.TabPage>().Select(p => p.Title)));
form.DoFileSave(""" + file + @""", false);
form.OnFileNew(null, EventArgs.Empty);
form.DoFileOpen(""" + file + @""");
foreach (var node in form.GetAbstractNodes<AbstractNode>()) Console.WriteLine(""opened: "" + node.LabelString + (node is ESP ? "" redline "" + ((ESP)node).IsRedline() + "" inferno "" + ((ESP)node).IsInferno() : """"));
", home);

            Assert.Contains("tabs: Project View,ESP in the lobby,Ex1280 in the lobby,Ex12AEC in the lobby,Ex440c in the lobby,Gonzo in the lobby", output);
            foreach (string device in new[] { "Ccxd", "Technic", "Frank", "AVDecoder", "AVTransceiver", "BMW", "ShureMic", "DanteMic", "SennTCC2", "Duplo", "Camera" })
                Assert.Contains("opened: " + device + " in the lobby\n", output);
            Assert.Contains("opened: ESP in the lobby redline False inferno False", output);
            Assert.Contains("opened: Ex440c in the lobby redline False inferno True", output);
            Assert.Contains("opened: ESP in the lobby redline True inferno False", output);
            Assert.Contains("opened: InfernoEsp in the lobby redline False inferno True", output);
            Assert.Contains("opened: Gonzo in the lobby\n", output);
            Assert.DoesNotContain("Exception", output);
        }
    }
}
