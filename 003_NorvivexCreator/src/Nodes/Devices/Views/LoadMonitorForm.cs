using System;
using System.Drawing;
using System.Windows.Forms;
using Norvivex.Creator.General;
using Norvivex.Creator.Nodes;
using Norvivex.Creator.Nodes.Services;
using Norvivex.Creator.Views;

namespace Norvivex.Creator.Nodes.Devices.Views
{
    /// <summary>
    /// The load monitor of an amplifier output: a load sweep of the channel is started on the
    /// device, the sweep service asks the form while it runs (a progress window shows it, its
    /// cancel button cancels the sweep), and the data that the device measured are shown.
    /// </summary>
    public class LoadMonitorForm : Form
    {
        private readonly Label labelChannel = new Label { AutoSize = true, Dock = DockStyle.Top, Padding = new Padding(6) };
        private readonly TextBox textData = new TextBox { Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Both, Dock = DockStyle.Fill };
        private readonly Button buttonSweep = new Button { Text = "Sweep", Dock = DockStyle.Bottom };
        private SweepProgressBarWindow progressWindow;
        private int channelIndex;
        private bool sweeping;

        public LoadMonitorForm(Gonzo ownerGonzo)
        {
            OwnerGonzo = ownerGonzo;
            Size = new Size(420, 320);
            ShowInTaskbar = false;
            Controls.Add(textData);
            Controls.Add(labelChannel);
            Controls.Add(buttonSweep);
            buttonSweep.Click += (sender, args) => StartSweep();
            InProgressInitialization = true;
            OnOnlineStateChanged(OwnerGonzo.IsConnected);
        }

        public Gonzo OwnerGonzo { get; private set; }

        /// <summary>Set while the form is being readied for a channel.</summary>
        public bool InProgressInitialization { get; set; }

        /// <summary>Set when the device reports that the sweep is done; the sweep service then fetches the data.</summary>
        public bool LoadSweepDataReady { get; set; }

        /// <summary>The output (0-based) whose load is monitored.</summary>
        public void SetChannelIndex(int index)
        {
            channelIndex = index;
            Text = "Load Monitor - " + OwnerGonzo.LabelString;
            labelChannel.Text = "Output " + (index + 1);
        }

        /// <summary>A sweep can only run while the amplifier is online.</summary>
        public void OnOnlineStateChanged(bool online)
        {
            buttonSweep.Enabled = online;
        }

        private void StartSweep()
        {
            IDEForm.Instance.isCancellingSweep = false;
            LoadSweepDataReady = false;
            textData.Text = string.Empty;
            sweeping = true;
            progressWindow = new SweepProgressBarWindow();
            progressWindow.SetTitle(Text);
            progressWindow.SetLabel("Sweeping output " + (channelIndex + 1) + "...");
            progressWindow.ShowDialog(this, true);
            OwnerGonzo.SendStopGroupChanges();
            OwnerGonzo.RequestLoadTest(channelIndex);
            LoadSweepService.Instance.RegisterDevice(this);
        }

        /// <summary>The device answered the sweep (code 0 when it finished).</summary>
        public void HandleLoadTestResponse(int code)
        {
            LoadSweepDataReady = true;
        }

        /// <summary>Called by the sweep service while the sweep runs (ticks since the start).</summary>
        public void UpdateLoadSweepProgress(int ticks)
        {
            if (progressWindow != null)
                progressWindow.SetValue(Math.Min(100, ticks * LoadSweepService.Instance.Interval * 100 / Math.Max(1, LoadSweepService.Instance.Timeout)));
        }

        /// <summary>Reads the measured data from the device and shows them.</summary>
        public void GetLoadSweepData()
        {
            string data;
            try
            {
                data = OwnerGonzo.RetrieveLoadTestData(channelIndex);
            }
            catch (Exception ex)
            {
                data = "The load data could not be read: " + ex.Message;
            }
            EndSweep(data);
        }

        /// <summary>The device did not finish the sweep in time.</summary>
        public void LoadSweepTimeoutReached()
        {
            EndSweep("The sweep timed out.");
        }

        /// <summary>The cancel button of the progress window: the sweep is cancelled on the device.</summary>
        public void DoSweepCancelAction()
        {
            IDEForm.Instance.isCancellingSweep = true;
            try
            {
                OwnerGonzo.CancelLoadTest(channelIndex);
            }
            catch (Exception)
            {
                // A cancel that the device does not confirm still ends the sweep here.
            }
            EndSweep("The sweep was cancelled.");
        }

        /// <summary>Ends the sweep once, on the form's thread (the sweep service calls from its own).</summary>
        private void EndSweep(string text)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new Action(() => EndSweep(text)));
                return;
            }
            if (!sweeping)
                return;
            sweeping = false;
            LoadSweepService.Instance.UnregisterDevice(this);
            OwnerGonzo.SendRestartGroupChanges();
            if (progressWindow != null)
            {
                progressWindow.DoClose();
                progressWindow = null;
            }
            textData.Text = text;
        }
    }
}
