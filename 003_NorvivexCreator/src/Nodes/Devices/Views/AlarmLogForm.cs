using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Norvivex.Creator.Nodes;

namespace Norvivex.Creator.Nodes.Devices.Views
{
    /// <summary>
    /// The alarm log of an amplifier: the log read from the device, the fault state of each
    /// output as it changes, and buttons that read the log again and erase it.
    /// </summary>
    public class AlarmLogForm : Form
    {
        private readonly TextBox textLog = new TextBox { Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Both, WordWrap = false, Dock = DockStyle.Fill };
        private readonly FlowLayoutPanel panelFaults = new FlowLayoutPanel { Dock = DockStyle.Top, AutoSize = true };
        private readonly Button buttonRefresh = new Button { Text = "Refresh" };
        private readonly Button buttonClear = new Button { Text = "Erase Log" };
        private readonly Dictionary<string, Label> faultLabels = new Dictionary<string, Label>();

        public AlarmLogForm(Gonzo ownerGonzo)
        {
            OwnerGonzo = ownerGonzo;
            Size = new Size(560, 420);
            ShowInTaskbar = false;
            FlowLayoutPanel buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, AutoSize = true };
            buttons.Controls.Add(buttonRefresh);
            buttons.Controls.Add(buttonClear);
            Controls.Add(textLog);
            Controls.Add(panelFaults);
            Controls.Add(buttons);
            buttonRefresh.Click += (sender, args) => { OwnerGonzo.RetrieveAlarmLog(); LoadAlarmLog(); };
            buttonClear.Click += (sender, args) => { OwnerGonzo.ClearAlarmLog(); LoadAlarmLog(); };
            UpdatePanelLabel();
            buttonRefresh.Enabled = OwnerGonzo.IsConnected;
            Load += (sender, args) => LoadAlarmLog();
        }

        public Gonzo OwnerGonzo { get; private set; }

        /// <summary>Shows the log that the amplifier holds.</summary>
        public void LoadAlarmLog()
        {
            textLog.Text = (OwnerGonzo.AlarmLogString ?? string.Empty).Replace("\r\n", "\n").Replace("\n", Environment.NewLine);
        }

        /// <summary>The title names the amplifier.</summary>
        public void UpdatePanelLabel()
        {
            Text = "Alarm Log - " + OwnerGonzo.LabelString;
        }

        /// <summary>Shows the fault state of an output (its number as text).</summary>
        public void UpdateFaultStateField(string output, NetworkNode.FaultStateType state)
        {
            Label label;
            if (!faultLabels.TryGetValue(output, out label))
            {
                label = new Label { AutoSize = true, Margin = new Padding(6, 4, 6, 4) };
                faultLabels[output] = label;
                panelFaults.Controls.Add(label);
            }
            label.Text = "Output " + output + ": " + state;
            label.ForeColor = state == NetworkNode.FaultStateType.NoAlarm ? SystemColors.ControlText : Color.Red;
        }

        /// <summary>The alarms were turned off: no output shows a fault.</summary>
        public void ClearAlarmIndicators()
        {
            foreach (KeyValuePair<string, Label> entry in faultLabels)
                UpdateFaultStateField(entry.Key, NetworkNode.FaultStateType.NoAlarm);
        }

        public void GoOnline()
        {
            buttonRefresh.Enabled = true;
            LoadAlarmLog();
        }

        public void GoOffline()
        {
            buttonRefresh.Enabled = false;
        }
    }
}
