using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using Xunit;
using Xunit.Abstractions;

namespace CSDesigner.Tests
{
    /// <summary>
    /// File > Export of the main window, the wire colours it keeps in the project, and its Print
    /// and Print Preview of a DSP's graph to the PDF printer that .ci/run sets up: a CUPS daemon
    /// of its own on /tmp/cups-pdf/cups.sock whose queue writes each job as a PDF into
    /// /tmp/cups-pdf/out. The designer's process reaches it through the client.conf in its home
    /// (the machine's usual CUPS has no printer, as the no-printer test wants). Where that daemon
    /// is not there, the print tests say so and assert nothing.
    /// </summary>
    public class PrintTests
    {
        const string Cups = "/tmp/cups-pdf";
        readonly ITestOutputHelper log;

        public PrintTests(ITestOutputHelper log)
        {
            this.log = log;
        }

        /// <summary>A DSP's graph in the current view, two pages wide: an AGC at each end.</summary>
        const string Graph = @"
form.ChangeCurrentView(dsp);
AddBlock(""AGC"", 100, 100);
AddBlock(""AGC"", 1000, 100);
";

        /// <summary>A home whose CUPS client asks the PDF printer's daemon; null without it.</summary>
        string PrinterHome()
        {
            if (!File.Exists(Path.Combine(Cups, "cups.sock")))
            {
                log.WriteLine("No PDF printer installed (" + Cups + "/cups.sock is missing): nothing asserted.");
                return null;
            }
            string home = Designer.NewHome();
            Directory.CreateDirectory(Path.Combine(home, ".cups"));
            File.WriteAllText(Path.Combine(home, ".cups", "client.conf"), "ServerName " + Cups + "/cups.sock\n");
            return home;
        }

        /// <summary>
        /// Print of a graph two pages wide (a block at each end) asks for the printer (its dialog's
        /// OK is pressed) and the printer writes a PDF of two pages, each with its block's label drawn
        /// in its place.
        /// </summary>
        [Fact]
        public void PrintWritesTheGraphToThePrinter()
        {
            string home = PrinterHome();
            if (home == null) return;
            // The PDFs of earlier tests' jobs (the last may be written just before this test starts) are not this one's.
            string[] before = Directory.GetFiles(Path.Combine(Cups, "out"), "*.pdf");

            string output = GraphTests.Run(home, Graph + @"
var pressOk = new Timer { Interval = 1500 };
pressOk.Tick += (s, e) => { foreach (Form f in Application.OpenForms.Cast<Form>().ToList()) if (f != form && f.Modal) { pressOk.Stop(); Console.WriteLine(""dialog: "" + f.Text); f.AcceptButton.PerformClick(); } };
pressOk.Start();
form.OnFilePrint(null, EventArgs.Empty);
");
            Assert.Contains("dialog: Print", output);
            Assert.DoesNotContain("Exception", output);

            string pdf = NewPdf(before);
            Assert.NotNull(pdf);
            Assert.Matches(@"Pages:\s+2\n", Tool("pdfinfo", pdf));
            // Each block's label "AGC 1" under its body, where the preview draws it, 2.5 inches
            // down (the processor's serial blocks stand above and left of the first block): 2.15
            // inches in on page 1, 4.9 inches in on page 2.
            Assert.True(Ink(pdf, 1, 214, 250, 44, 12) > 10, "page 1 shows the first block's label");
            Assert.True(Ink(pdf, 2, 488, 250, 44, 12) > 10, "page 2 shows the second block's label");
        }

        /// <summary>
        /// Page Setup (Landscape chosen in its dialog, OK pressed) sets the pages that Print then
        /// writes: the PDF's pages are wider than high.
        /// </summary>
        [Fact]
        public void PageSetupTurnsThePrintedPagesToLandscape()
        {
            string home = PrinterHome();
            if (home == null) return;
            // The PDFs of earlier tests' jobs (the last may be written just before this test starts) are not this one's.
            string[] before = Directory.GetFiles(Path.Combine(Cups, "out"), "*.pdf");

            string output = GraphTests.Run(home, Graph + @"
Func<Control, IEnumerable<Control>> All = null;
All = c => c.Controls.Cast<Control>().SelectMany(x => new[] { x }.Concat(All(x)));
var press = new Timer { Interval = 1500 };
press.Tick += (s, e) => { foreach (Form f in Application.OpenForms.Cast<Form>().ToList()) if (f != form && f.Modal) {
  var landscape = All(f).OfType<RadioButton>().FirstOrDefault(r => r.Text.Replace(""&"", """") == ""Landscape"");
  if (landscape != null) landscape.Checked = true;
  Console.WriteLine(""dialog: "" + f.Text + (landscape != null ? "", landscape"" : """"));
  f.AcceptButton.PerformClick(); } };
press.Start();
form.OnFilePageSetup(null, EventArgs.Empty);
form.OnFilePrint(null, EventArgs.Empty);
press.Stop();
");
            Assert.Contains(", landscape", output);
            Assert.DoesNotContain("Exception", output);

            string pdf = NewPdf(before);
            Assert.NotNull(pdf);
            var size = System.Text.RegularExpressions.Regex.Match(Tool("pdfinfo", pdf), @"Page size:\s+([\d.]+) x ([\d.]+)");
            Assert.True(double.Parse(size.Groups[1].Value, System.Globalization.CultureInfo.InvariantCulture) > double.Parse(size.Groups[2].Value, System.Globalization.CultureInfo.InvariantCulture), size.Value);
        }

        /// <summary>
        /// Print Preview of the graph two pages wide opens the preview with its two pages drawn.
        /// </summary>
        [Fact]
        public void PrintPreviewShowsThePage()
        {
            string home = PrinterHome();
            if (home == null) return;

            string output = GraphTests.Run(home, Graph + @"
var look = new Timer { Interval = 1500 };
look.Tick += (s, e) => {
  foreach (var f in Application.OpenForms.OfType<PrintPreviewDialog>().ToList()) {
    // The preview draws its pages when it is first laid out.
    var pages = (System.Drawing.Printing.PreviewPageInfo[])typeof(PrintPreviewControl).GetField(""page_infos"", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(f.PrintPreviewControl);
    if (pages == null) return;
    look.Stop();
    var page = (Bitmap)pages[0].Image;
    int inked = 0;
    for (int x = 0; x < page.Width; x += 2) for (int y = 0; y < page.Height; y += 2) if (page.GetPixel(x, y).GetBrightness() < 0.5f) inked++;
    Console.WriteLine(""preview: "" + f.Text + "", pages "" + pages.Length + "", inked "" + (inked > 20));
    f.Close();
  } };
look.Start();
form.OnFilePrintPreview(null, EventArgs.Empty);
");
            Assert.True(output.Contains("preview: , pages 2, inked True"), output);
            Assert.DoesNotContain("Exception", output);
        }

        /// <summary>
        /// File > Export asks for a file name (typed into its Save As dialog, Save pressed) and
        /// writes the project there as CSV: the device and, one column in, its block.
        /// </summary>
        [Fact]
        public void ExportWritesTheProjectAsCsv()
        {
            string home = Designer.NewHome();
            string file = Path.Combine(home, "project.csv");
            string output = GraphTests.Run(home, @"
AddBlock(""AGC"", 100, 100);
var save = new Timer { Interval = 1500 };
save.Tick += (s, e) => { foreach (Form f in Application.OpenForms.Cast<Form>().ToList()) if (f != form && f.Modal) {
  save.Stop(); Console.WriteLine(""dialog: "" + f.Text);
  f.Controls.OfType<ComboBox>().First(c => c.Text == """").Text = """ + file + @""";
  f.AcceptButton.PerformClick(); } };
save.Start();
form.OnFileExport(null, EventArgs.Empty);
");
            Assert.Contains("dialog: Save As", output);
            Assert.DoesNotContain("Exception", output);
            Assert.StartsWith("\"Project\"\r\n,\"Devices\"\r\n,,ESP,\"ESP 1\"\r\n,,,Serial In,\"Serialin 1\"\r\n,,,Serial Out,\"Serialout 1\"\r\n,,,AGC,\"AGC 1\"\r\n", File.ReadAllText(file));
        }

        /// <summary>
        /// The wire colours that the Wire Colors window gives the main window through its view
        /// model (the window is WPF, which does not run here) go into the saved project and come
        /// back when it is opened.
        /// </summary>
        [Fact]
        public void WireColoursAreTakenByNewWiresAndSavedWithTheProject()
        {
            string home = Designer.NewHome();
            string file = Path.Combine(home, "colours.cdp");
            string output = GraphTests.Run(home, @"
var colours = new Norvivex.Creator.General.ViewModels.WireColorViewModel(form);
colours.AudioWireColor = Color.Orange; colours.NetworkWireColor = Color.Red; colours.LogicWireColor = Color.Purple;
// A wire drawn now takes the audio colour.
var agc = AddBlock(""AGC"", 100, 100);
var comp = AddBlock(""Compressor"", 300, 100);
Drag(dsp, agc.GetRightPort(0).Center, comp.GetLeftPort(0).Center);
Console.WriteLine(""wire: "" + string.Join("","", dsp.Document.Cast<GoObject>().OfType<GraphLink>().Select(l => l.WireType + "" "" + l.WireColor.Name)));
form.DoFileSave(""" + file + @""", false);
colours.AudioWireColor = Color.Black; colours.NetworkWireColor = Color.Green; colours.LogicWireColor = Color.Blue;
form.OnFileNew(null, EventArgs.Empty);
form.DoFileOpen(""" + file + @""");
Console.WriteLine(""opened: "" + form.AudioWireColor.Name + "","" + form.NetworkWireColor.Name + "","" + form.LogicWireColor.Name);
");
            Assert.Contains("wire: Audio Orange", output);
            Assert.Contains("opened: Orange,Red,Purple", output);
            Assert.DoesNotContain("Exception", output);
        }

        /// <summary>The first whole PDF that the printer writes and that was not among before, waited for up to a minute; null if none comes.</summary>
        static string NewPdf(string[] before)
        {
            string pdf = null;
            for (int i = 0; i < 60 && pdf == null; i++)
            {
                Thread.Sleep(1000);
                pdf = Directory.GetFiles(Path.Combine(Cups, "out"), "*.pdf").FirstOrDefault(f => !before.Contains(f) && Tool("pdfinfo", f).Contains("Pages:"));
            }
            return pdf;
        }

        static string Tool(string name, string arguments)
        {
            var p = Process.Start(new ProcessStartInfo(name, "\"" + arguments + "\"") { UseShellExecute = false, RedirectStandardOutput = true });
            string text = p.StandardOutput.ReadToEnd();
            p.WaitForExit();
            return text;
        }

        /// <summary>
        /// Dark dots of a page of a PDF in a rectangle given in hundredths of an inch from the
        /// page's corner, the page drawn at 50 dots an inch.
        /// </summary>
        static int Ink(string pdf, int page, int x, int y, int width, int height)
        {
            string root = Path.Combine(Path.GetTempPath(), "print-" + Guid.NewGuid().ToString("N"));
            Process.Start("pdftoppm", "-f " + page + " -l " + page + " -r 50 -gray -singlefile \"" + pdf + "\" " + root).WaitForExit();
            byte[] pgm = File.ReadAllBytes(root + ".pgm");
            File.Delete(root + ".pgm");
            // "P5\n<width> <height>\n255\n", then one byte a dot.
            string[] header = System.Text.Encoding.ASCII.GetString(pgm, 0, 40).Split('\n');
            int w = int.Parse(header[1].Split(' ')[0]);
            int start = header[0].Length + header[1].Length + header[2].Length + 3;
            int ink = 0;
            for (int row = y / 2; row < (y + height) / 2; row++)
                for (int col = x / 2; col < (x + width) / 2; col++)
                    if (pgm[start + row * w + col] < 128) ink++;
            return ink;
        }
    }
}
