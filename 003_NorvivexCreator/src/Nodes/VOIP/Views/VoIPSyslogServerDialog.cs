/*
 * A single syslog dialog for the program, recreated if the previous one was disposed. Start binds
 * a UdpClient to the chosen port and begins an asynchronous receive loop. Each datagram becomes
 * one line with the local time, the sender's endpoint and the UTF-8 text, appended to the list on
 * the UI thread. The loop re-arms only while its client is still the current one, so Stop, or
 * closing the form, ends it.
 */
using System;
using System.Drawing;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Windows.Forms;

namespace Norvivex.Creator.Nodes.VOIP.Views
{
    /// <summary>
    /// The syslog server of the VoIP channels (one for the program): while started it receives
    /// the syslog messages (UDP) that the devices send to this computer on the chosen port and
    /// lists them.
    /// </summary>
    public class VoIPSyslogServerDialog : Form
    {
        private static VoIPSyslogServerDialog instance;

        /// <summary>
        /// Starts at 514, the usual syslog port, and is limited to 1–65535.
        /// </summary>
        private readonly NumericUpDown numericPort = new NumericUpDown { Minimum = 1, Maximum = 65535, Value = 514, Width = 80 };
        private readonly Button buttonStart = new Button { Text = "Start" };
        private readonly TextBox textMessages = new TextBox { Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Both, WordWrap = false, Dock = DockStyle.Fill };
        /// <summary>
        /// Null while stopped; the Start/Stop button uses it as the on/off state.
        /// </summary>
        private UdpClient client;

        /// <summary>The dialog, made the first time it is asked for (again after it was closed).</summary>
        public static VoIPSyslogServerDialog GetInstance()
        {
            if (instance == null || instance.IsDisposed)
                instance = new VoIPSyslogServerDialog();
            return instance;
        }

        private VoIPSyslogServerDialog()
        {
            Name = "VoIPSyslogServerDialog";
            Text = "VoIP Syslog Server";
            Size = new Size(560, 380);
            FlowLayoutPanel top = new FlowLayoutPanel { Dock = DockStyle.Top, AutoSize = true };
            top.Controls.Add(new Label { Text = "Port", AutoSize = true, Margin = new Padding(3, 7, 3, 3) });
            top.Controls.Add(numericPort);
            top.Controls.Add(buttonStart);
            Controls.Add(textMessages);
            Controls.Add(top);
            buttonStart.Click += (sender, args) => { if (client == null) StartServer(); else StopServer(); };
        }

        private void StartServer()
        {
            try
            {
                // Binding fails with a SocketException, for instance when the port is already in
                // use, and the dialog then stays stopped.
                client = new UdpClient((int)numericPort.Value);
            }
            catch (SocketException ex)
            {
                MessageBox.Show(this, "The port cannot be opened: " + ex.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                client = null;
                return;
            }
            buttonStart.Text = "Stop";
            // The port cannot change while a client is bound to it.
            numericPort.Enabled = false;
            // The client is passed as state so OnReceive knows which client the datagram came
            // from.
            client.BeginReceive(OnReceive, client);
        }

        private void StopServer()
        {
            if (client != null)
            {
                // Closing makes a pending receive end in an exception, which OnReceive catches
                // before returning.
                client.Close();
                client = null;
            }
            buttonStart.Text = "Start";
            numericPort.Enabled = true;
        }

        /// <summary>
        /// Runs on a thread-pool thread, so the text box is only updated through BeginInvoke.
        /// </summary>
        private void OnReceive(IAsyncResult result)
        {
            UdpClient receiving = (UdpClient)result.AsyncState;
            IPEndPoint sender = null;
            byte[] data;
            try
            {
                data = receiving.EndReceive(result, ref sender);
            }
            catch (ObjectDisposedException)
            {
                return;
            }
            catch (SocketException)
            {
                return;
            }
            // Trailing NUL, CR and LF characters are removed, so each message takes exactly one
            // line.
            string line = DateTime.Now.ToString("HH:mm:ss") + " " + sender + " " + Encoding.UTF8.GetString(data).TrimEnd('\0', '\r', '\n');
            if (!IsDisposed)
                BeginInvoke(new Action(() => textMessages.AppendText(line + Environment.NewLine)));
            // After Stop sets client to null, or Start makes a new client, an old loop stops here
            // instead of receiving on a closed client.
            if (receiving == client)
                receiving.BeginReceive(OnReceive, receiving);
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            // Stopping on close releases the port, so a later instance can bind it again.
            StopServer();
            base.OnFormClosed(e);
        }
    }
}
