using System;
using System.Drawing;
using System.Windows.Forms;
using Norvivex.Creator.Forms;
using Norvivex.Creator.Nodes;

namespace Norvivex.Creator.Nodes.SPModules.Views
{
    /// <summary>
    /// The form of a loudspeaker processor: its shown properties (NodePropertyForm) and the graph
    /// of a calculated response (gain in dB over frequency, log scale). While the graph handles are
    /// locked the node's equalizer properties are read-only (the node sets that).
    /// </summary>
    public class LoudspeakerProcessorForm : NodePropertyForm
    {
        private readonly Panel panelGraph = new Panel { BorderStyle = BorderStyle.FixedSingle, BackColor = Color.White };
        private double[] graphFrequencies;
        private double[] graphValues;

        public LoudspeakerProcessorForm(LoudspeakerProcessor ownerNode)
            : base(ownerNode)
        {
            AddRow("Response", panelGraph);
            panelGraph.Size = new Size(150, 60);
            panelGraph.Paint += OnGraphPaint;
            AddPropertyRows();
        }

        public LoudspeakerProcessor Node
        {
            get { return OwnerNode as LoudspeakerProcessor; }
        }

        /// <summary>Whether the graph's handles are locked.</summary>
        public bool GraphHandleLock { get; set; }

        /// <summary>Shows a response: the gains (dB) at the frequencies (Hz).</summary>
        public void UpdateGraph(double[] frequencies, double[] values, bool gainScale)
        {
            graphFrequencies = frequencies;
            graphValues = values;
            panelGraph.Invalidate();
        }

        private void OnGraphPaint(object sender, PaintEventArgs e)
        {
            if (graphFrequencies == null || graphValues == null || graphFrequencies.Length < 2)
                return;
            const double minDb = -24, maxDb = 24;
            int count = Math.Min(graphFrequencies.Length, graphValues.Length);
            double logLo = Math.Log10(Math.Max(1, graphFrequencies[0]));
            double logHi = Math.Log10(Math.Max(graphFrequencies[0] + 1, graphFrequencies[count - 1]));
            PointF[] points = new PointF[count];
            for (int i = 0; i < count; i++)
            {
                double x = (Math.Log10(Math.Max(1, graphFrequencies[i])) - logLo) / (logHi - logLo);
                double y = (maxDb - Math.Max(minDb, Math.Min(maxDb, graphValues[i]))) / (maxDb - minDb);
                points[i] = new PointF((float)(x * (panelGraph.ClientSize.Width - 1)), (float)(y * (panelGraph.ClientSize.Height - 1)));
            }
            e.Graphics.DrawLines(Pens.Blue, points);
        }
    }
}
