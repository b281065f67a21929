using System;
using System.Diagnostics;
using System.IO;
using Xunit;
using static CSDesigner.Tests.DanteDiscoveredDeviceTests;

namespace CSDesigner.Tests
{
    /// <summary>
    /// Dante endpoints of every type the designer knows, found on the network by the Dante helper
    /// stand-in (stubs/norvivex_dante_lib on 127.0.0.1:5555, listing the devices of the files in
    /// its folder in the temporary folder) and placed in or tied to the project by the main
    /// window's own code (IDEForm.OnAddEndpoints, the endpoint node's association menu), run in
    /// the designer's process (see Designer.Run). The devices are on 127.0.37.0/24. Every designer
    /// that asks the helper finds the devices of all lists, so the test classes that list devices
    /// must not run at the same time: this class joins the collection that xunit makes for
    /// DanteDiscoveredDeviceTests (a class without a Collection attribute gets one of this name) and takes its script
    /// and helpers.
    /// </summary>
    [Collection("Test collection for CSDesigner.Tests.DanteDiscoveredDeviceTests")]
    public class DiscoveryTests
    {
        [Fact]
        public void AddDanteEndpointsPlacesAnEndpointOfEveryDefinedTypeFoundOnTheNetwork()
        {
            string home = Designer.NewHome();
            string[] products = { "WP22B-D", "WP22BU-D", "EP22-D", "EP40-D", "ATND971", "ATND8677", "EP40G-D", "EPUH-D", "EP80G-D", "MXA910", "ATND8734", "MSA12X", "EXUC-D", "TCC2" };
            string[] devices = new string[products.Length];
            for (int i = 0; i < products.Length; i++)
            {
                devices[i] = string.Format("name=Ep-{0},product={1},ip=127.0.37.{2},mac=00-0E-DD-37-00-{2:X2},model={1},version=1.0.0", i, products[i], 10 + i);
            }
            using (new DanteHelper())
            using (var network = new DanteDevices(devices))
            {
                string output = Designer.Run(Script(home, network, @"
form.OnAddEndpoints(null, EventArgs.Empty);
Func<List<SmartNode>> placed = () => form.GetAbstractNodes<SmartNode>().Where(n => n.LabelString.StartsWith(""Ep-"")).ToList();
Console.WriteLine(""placed: "" + waitFor(() => placed().Count == " + products.Length + @", 60));
foreach (var node in placed().OrderBy(n => int.Parse(n.LabelString.Substring(3))))
    Console.WriteLine(""endpoint: "" + node.LabelString + "" "" + node.GetType().Name + "" "" + node.TypeNumber + "" "" + node.DanteIpAddress + "" "" + form.ProjectView.Document.Contains(node));
"), home);

                Assert.Contains("dante on: True True", output);
                Assert.Contains("placed: True", output);
                string[] expected = { "NorvivexEndpoint 0", "NorvivexEndpoint 1", "NorvivexEndpoint 2", "NorvivexEndpoint 3", "DanteMic 4", "DanteMic 5",
                    "NorvivexEndpoint 6", "NorvivexEndpoint 7", "NorvivexEndpoint 8", "ShureMic 10", "DanteMic 11", "BMW 12", "AVTransceiver 18", "SennTCC2 20" };
                for (int i = 0; i < expected.Length; i++)
                {
                    Assert.Contains("endpoint: Ep-" + i + " " + expected[i] + " 127.0.37." + (10 + i) + " True", output);
                }
                Assert.DoesNotContain("Exception", output);
            }
        }

        [Fact]
        public void AnEndpointAssociatedWithItsDanteCardIsAssociatedAgainAfterBreakingAndAfterSaveAndReopen()
        {
            string home = Designer.NewHome();
            string file = Path.Combine(home, "hall.cdp");
            using (new DanteHelper())
            using (var network = new DanteDevices("name=Lectern,product=ATND971,ip=127.0.37.40,mac=00-0E-DD-37-00-40,model=ATND971,version=1.0.0"))
            {
                string output = Designer.Run(Script(home, network, @"
// The question to break an association is answered OK, the file dialog gets the project file.
var answers = new System.Windows.Forms.Timer { Interval = 200 };
answers.Tick += (sender, args) => {
    foreach (var f in System.Windows.Forms.Application.OpenForms.Cast<System.Windows.Forms.Form>().ToList()) {
        if (f.GetType().Name == ""MessageBoxForm"") { Console.WriteLine(""asked: "" + f.Text); f.DialogResult = System.Windows.Forms.DialogResult.OK; }
        else if (f.GetType().Name == ""DialogForm"" && f.Visible) {
            f.Controls.OfType<System.Windows.Forms.ComboBox>().First(c => c.DropDownStyle == System.Windows.Forms.ComboBoxStyle.DropDown).Text = """ + file + @""";
            f.Controls.OfType<System.Windows.Forms.Button>().First(b => b.Text == ""Open"").PerformClick();
        }
    }
};
answers.Start();
var manager = Norvivex.Creator.Net.Dante.DanteNetworkManager.Instance;
Func<DanteMic> lectern = () => form.GetAbstractNodes<DanteMic>().FirstOrDefault(n => n.LabelString == ""Lectern"");
Func<string> state = () => { var n = lectern(); return manager.IsAssociated(n) + "" "" + n.MacAddress + "" "" + n.GetProperty(""onTheNetwork"").GetValue(); };
Func<string, System.Windows.Forms.MenuItem> menu = start => lectern().CreateContextMenu(false).MenuItems.Cast<System.Windows.Forms.MenuItem>().FirstOrDefault(item => item.Text.StartsWith(start));
form.OnAddEndpoints(null, EventArgs.Empty);
Console.WriteLine(""placed: "" + waitFor(() => lectern() != null && manager.IsAssociated(lectern()), 30) + "" "" + state());
menu(""Break association"").PerformClick();
Console.WriteLine(""broken: "" + state() + "" offered: "" + menu(""Associate with"")?.Text);
menu(""Associate with"").PerformClick();
Console.WriteLine(""associated: "" + state() + "" offered: "" + menu(""Break association"")?.Text);
form.DoFileSave(""" + file + @""", false);
form.OnFileOpen(null, EventArgs.Empty);
Console.WriteLine(""reopened: "" + waitFor(() => lectern() != null && manager.IsAssociated(lectern()), 30) + "" "" + state() + "" "" + form.GetAbstractNodes<DanteMic>().Count);
"), home);

                Assert.Contains("dante on: True True", output);
                Assert.Contains("placed: True True 00-0e-dd-37-00-40 True", output);
                Assert.Contains("asked: Dante", output);
                Assert.Contains("broken: False  False offered: Associate with Dante device \"Lectern\"", output);
                Assert.Contains("associated: True 00-0e-dd-37-00-40 True offered: Break association to Dante device \"Lectern\"", output);
                Assert.Contains("reopened: True True 00-0e-dd-37-00-40 True 1", output);
                Assert.DoesNotContain("Exception", output);
            }
        }
    }
}
