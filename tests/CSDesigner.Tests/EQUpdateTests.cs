using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Xunit;

namespace CSDesigner.Tests
{
    /// <summary>
    /// System > Update EQ File of the main window, run in the designer's process (see Designer.Run):
    /// the form scans the project's network, lists each device with the EQ preset version it holds,
    /// and Upload sends the designer's Speakers.xml to the checked ones, here to the device stand-in
    /// (stubs/DeviceSimulator, EQ.cs) on loopback addresses 127.0.33.x.
    /// </summary>
    public class EQUpdateTests
    {
        [Fact]
        public void UpdateEQFileSendsTheSpeakersFileToAnOutOfDateDevice()
        {
            string home = Designer.NewHome();
            using (var devices = new Devices(home, "127.0.33.255", "type=PM8250N,ip=127.0.33.2,mac=00-0C-8A-33-00-02,fw=2.000,name=Amp"))
            {
                string output = Designer.Run(Designer.Prelude(home) + @"
using System.Linq;
using System.Windows.Forms;
form.ProjectNetworkAddress = ""127.0.33.0"";
var boxes = new System.Windows.Forms.Timer { Interval = 300 };
boxes.Tick += (s, e) => {
    foreach (Form f in Application.OpenForms.Cast<Form>().ToList().Where(f => f.GetType().Name.Contains(""MessageBox"")))
    {
        Console.WriteLine(""message box: "" + f.Text);
        var button = f.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(c.Controls.Cast<Control>())).OfType<Button>().FirstOrDefault(b => b.Text == ""OK"");
        if (button != null) button.PerformClick(); else f.Close();
    }
};
boxes.Start();
Func<Form, string> rows = f => string.Join("" | "", ((DataGridView)f.Controls.Find(""dataGridView1"", true)[0]).Rows.Cast<DataGridViewRow>()
    .Select(r => string.Join("","", r.Cells.Cast<DataGridViewCell>().Take(5).Select(c => c.Value))));
var answer = new System.Windows.Forms.Timer { Interval = 500 };
answer.Tick += (s, e) => {
    var eq = Application.OpenForms.OfType<Norvivex.Creator.Forms.EQUpdateForm>().FirstOrDefault();
    if (eq == null) return;
    answer.Stop();
    Console.WriteLine(""current: "" + eq.Controls.Find(""CurrentVersion"", true)[0].Text);
    Console.WriteLine(""before: "" + rows(eq));
    ((Button)eq.Controls.Find(""ButtonUpload"", true)[0]).PerformClick();
    Console.WriteLine(""after: "" + rows(eq));
    eq.Close();
};
answer.Start();
form.OnSystemUpdateEQFile(null, EventArgs.Empty);
Console.WriteLine(""closed"");
", home);

                // The device held no EQ file, so it was listed as older and checked; after the
                // upload it holds the designer's file and the rescan shows it up to date.
                Assert.Contains("current: 1.0", output);
                Assert.Contains("before: True,127.0.33.2,", output);
                Assert.Contains(",v0.000,", output);
                Assert.Contains("message box: EQ Update Succeeded", output);
                Assert.Contains("after: False,127.0.33.2,", output);
                Assert.Contains(",v1.000,up-to-date", output);
                Assert.Contains("closed", output);
                string sent = devices.Text("127.0.33.2", "speakers.xml");
                Assert.StartsWith("<Speakers version=\"1.0\">", sent);
                Assert.Contains("<EQName>Generic Subwoofer</EQName>", sent);
                Assert.Contains("EQ file received: version 1.000", devices.Log("127.0.33.2"));
                Assert.DoesNotContain("Exception", output);
            }
        }
    }
}
