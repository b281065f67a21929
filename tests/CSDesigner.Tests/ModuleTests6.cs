using System;
using System.IO;
using Xunit;

namespace CSDesigner.Tests
{
    /// <summary>
    /// Blocks that the libraries offer and that had no way in or no form: the auto volume block
    /// (online against the device stand-in, 127.0.44.x), run in the designer's process (see
    /// Designer.Run).
    /// </summary>
    public class ModuleTests6
    {
        /// <summary>
        /// The auto volume block dropped from the Signal Processing tree on a scanned processor's
        /// graph opens its form, whose tracking reaches the block; online, its context menu's Auto
        /// Volume Setup runs the calibration steps on the processor (their progress shows in the
        /// dialog, their results are kept in the block) and Cancel stops a running step. The
        /// tracking and the results are kept through save and reopen.
        /// </summary>
        [Fact]
        public void AutoVolumeFormSetsItsTrackingAndItsCalibrationRunsOnTheProcessor()
        {
            string home = Designer.NewHome();
            string file = Path.Combine(home, "autovolume.cdp");
            using (var devices = new Devices(home, "127.0.44.255", "type=ESP,ip=127.0.44.2,mac=00-0C-8A-2C-00-02,fw=2.000,name=Rack,main=yes,cards=IN4/OUT4"))
            {
                string output = Designer.Run(AmplifierTests.Script(home, "127.0.44", @"
var esp = form.GetAbstractNodes<ESP>().Single();
form.SelectDSPTab(esp);
Func<TreeNodeCollection, TreeNode> find = null;
find = nodes => nodes.Cast<TreeNode>().Select(n => n.Text == ""AutoVolume"" ? n : find(n.Nodes)).FirstOrDefault(n => n != null);
typeof(Control).GetMethod(""OnDragDrop"", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(esp.CompositeView, new object[] { new DragEventArgs(new DataObject(find(form.NodeListPanel.TreeViewSpList.Nodes)), 0, 300, 200, DragDropEffects.Copy, DragDropEffects.Copy) });
var av = esp.CompositeView.GetAbstractNodes<AutoVolume>().Single();
av.Open();
var program = (ComboBox)av.NodeForm.Controls.Find(""pgType"", true)[0];
program.SelectedIndex = 2;
typeof(ComboBox).GetMethod(""OnSelectionChangeCommitted"", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(program, new object[] { EventArgs.Empty });
((ComboBox)av.NodeForm.Controls.Find(""NoiseValue"", true)[0]).SelectedItem = ""3"";
Console.WriteLine(""tracking: "" + av[""Tracking""]);
form.OnToolsConnect(null, EventArgs.Empty);
Console.WriteLine(""online: "" + waitFor(() => form.IsOnline && !form.IsGoingOnline, 60));
var steps = new Timer { Interval = 200 };
int stage = 0;
steps.Tick += (s, e) => {
  var dialog = Application.OpenForms.OfType<Norvivex.Creator.Forms.Calibration>().FirstOrDefault();
  if (dialog == null) return;
  var buttons = dialog.Controls.OfType<Button>().ToDictionary(b => b.Text);
  string status = dialog.Controls.OfType<Label>().First().Text;
  if (stage == 0) { stage = 1; buttons[""Play/Analyze""].PerformClick(); }
  else if (stage == 1 && (string)av[""Calibration1""] != """") { Console.WriteLine(""analyzed: "" + av[""Calibration1""] + "" "" + status.StartsWith(""ERROR=WORKING%"")); stage = 2; buttons[""Proofreading""].PerformClick(); }
  else if (stage == 2 && (string)av[""Calibration2""] != """") { Console.WriteLine(""proofread: "" + av[""Calibration2""]); stage = 3; buttons[""Play/Analyze""].PerformClick(); }
  else if (stage == 3 && status != ""ERROR=WORKING%90"") { stage = 4; buttons[""Cancel""].PerformClick(); Console.WriteLine(""canceled""); dialog.Close(); }
};
steps.Start();
av.CreateContextMenu(true).MenuItems.Cast<MenuItem>().First(m => m.Text == ""Auto Volume Setup"").PerformClick();
steps.Stop();
form.OnToolsConnect(null, EventArgs.Empty);
form.DoFileSave(""" + file + @""", false);
form.OnFileNew(null, EventArgs.Empty);
form.DoFileOpen(""" + file + @""");
foreach (var opened in form.GetAbstractNodes<AutoVolume>(-1)) Console.WriteLine(""opened: "" + opened[""Tracking""] + "" "" + opened[""Calibration1""] + "" "" + opened[""Calibration2""]);
"), home);

                Assert.Contains("tracking: -3", output);
                Assert.Contains("online: True", output);
                Assert.Contains("analyzed: TIME=10; True", output);
                Assert.Contains("proofread: MAX=0;MIN=-40;", output);
                Assert.Contains("canceled", output);
                Assert.Contains("opened: -3 TIME=10; MAX=0;MIN=-40;", output);
                string log = devices.Log("127.0.44.2");
                Assert.Contains("5702 MODULE=Auto Volume 1;STEP=2;MAX=0;MIN=-40;", log);
                Assert.Contains("5706 MODULE=Auto Volume 1;", log);
                Assert.Contains("step 1 stopped", log);
                Assert.DoesNotContain("Exception", output);
            }
        }
    }
}
