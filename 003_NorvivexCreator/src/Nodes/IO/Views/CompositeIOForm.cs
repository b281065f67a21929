using System;
using System.Drawing;
using System.Windows.Forms;
using Norvivex.Creator.ExpansionCards;
using Norvivex.Creator.Forms;
using Norvivex.Creator.Properties;

namespace Norvivex.Creator.Nodes.IO.Views
{
    /// <summary>
    /// The control panel of the channels of a card stream (Input or Output Control Panel): one
    /// row per channel from the first to the last channel shown, with its label, its level
    /// (text box "level" + channel), its mute (button "mute" + channel) and a level meter. The
    /// stream finds the controls by these names when a channel property changes. A channel's
    /// properties are those of its own block, or of the stream's block with the channel number.
    /// </summary>
    public abstract class CompositeIOForm : AbstractForm
    {
        private const int RowHeight = 28;
        private const float MeterFloor = -60f;

        private readonly CardStream stream;
        private readonly int firstChannel;
        private readonly int lastChannel;

        protected CompositeIOForm(CardStream stream, IONode node, int firstChannel, int lastChannel, bool useDbu)
            : base(node)
        {
            this.stream = stream;
            this.firstChannel = firstChannel;
            this.lastChannel = Math.Max(firstChannel, lastChannel);
            UsesDbu = useDbu;
            BuildRows();
        }

        /// <summary>Whether levels are shown in dBu (24 dB above dBFS).</summary>
        public bool UsesDbu { get; private set; }

        private void BuildRows()
        {
            Control parent = panelBody != null ? panelBody : this;
            int top = 8;
            for (int ch = firstChannel; ch <= lastChannel; ch++)
            {
                Label label = new Label { Name = "label" + ch, Location = new Point(8, top + 4), Size = new Size(110, 18), Text = ChannelLabel(ch) };
                TextBox level = new TextBox { Name = "level" + ch, Location = new Point(124, top), Size = new Size(56, 20), Tag = ch };
                Button mute = new Button { Name = "mute" + ch, Location = new Point(186, top - 1), Size = new Size(56, 22), Text = "Mute", Tag = ch };
                ProgressBar meter = new ProgressBar { Name = "meter" + ch, Location = new Point(248, top + 2), Size = new Size(110, 16), Minimum = 0, Maximum = 100 };
                level.Validated += OnLevelEntered;
                level.KeyDown += OnLevelKeyDown;
                mute.Click += OnMuteClick;
                parent.Controls.AddRange(new Control[] { label, level, mute, meter });
                ShowLevel(ch);
                ShowMute(ch);
                top += RowHeight;
            }
            ClientSize = new Size(Math.Max(ClientSize.Width, 380), Math.Max(ClientSize.Height, top + 60));
        }

        /// <summary>The property of a channel: on its own block, else on the stream's block (name + channel).</summary>
        protected CreatorProperty FindChannelProperty(int channel, string name)
        {
            IONode channelNode = stream != null ? stream.GetChannel(channel - firstChannel) : null;
            CreatorProperty prop = channelNode != null ? channelNode.GetProperty(name) : null;
            if (prop == null && OwnerNode != null)
                prop = OwnerNode.GetProperty(name + channel) ?? OwnerNode.GetProperty(name + (channel - firstChannel + 1));
            return prop;
        }

        private string ChannelLabel(int channel)
        {
            IONode channelNode = stream != null ? stream.GetChannel(channel - firstChannel) : null;
            return channelNode != null ? channelNode.LabelString : "Ch " + channel;
        }

        private T FindRowControl<T>(string name) where T : Control
        {
            Control[] found = Controls.Find(name, true);
            return found.Length > 0 ? found[0] as T : null;
        }

        private void ShowLevel(int channel)
        {
            TextBox box = FindRowControl<TextBox>("level" + channel);
            CreatorProperty prop = FindChannelProperty(channel, Input.PROP_LEVEL);
            if (box != null)
            {
                box.Enabled = prop != null;
                box.Text = prop != null ? prop.Converter.ConvertToString(prop.GetValue()) : string.Empty;
            }
        }

        private void ShowMute(int channel)
        {
            Button button = FindRowControl<Button>("mute" + channel);
            CreatorProperty prop = FindChannelProperty(channel, Input.PROP_MUTE);
            if (button != null)
            {
                button.Enabled = prop != null;
                bool muted = prop != null && prop.GetValue() is bool && (bool)prop.GetValue();
                button.BackColor = muted ? Color.Crimson : SystemColors.Control;
            }
        }

        private void OnLevelKeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
                OnLevelEntered(sender, EventArgs.Empty);
        }

        private void OnLevelEntered(object sender, EventArgs e)
        {
            TextBox box = (TextBox)sender;
            int channel = (int)box.Tag;
            CreatorProperty prop = FindChannelProperty(channel, Input.PROP_LEVEL);
            if (prop == null)
                return;
            try
            {
                prop.SetValue(prop.Converter.ConvertFromString(box.Text));
            }
            catch (Exception)
            {
                // Text that is not a level leaves the property; the box shows its value again.
            }
            ShowLevel(channel);
        }

        private void OnMuteClick(object sender, EventArgs e)
        {
            int channel = (int)((Button)sender).Tag;
            CreatorProperty prop = FindChannelProperty(channel, Input.PROP_MUTE);
            if (prop == null)
                return;
            bool muted = prop.GetValue() is bool && (bool)prop.GetValue();
            prop.SetValue(!muted);
            ShowMute(channel);
        }

        /// <summary>A channel property changed (the stream named the control): shows the new value.</summary>
        public void OnStreamPropertyChanged(string controlName, int pinNo, CreatorPropertyEventArgs args)
        {
            if (controlName.StartsWith(Input.PROP_LEVEL))
                ShowLevel(pinNo);
            else if (controlName.StartsWith(Input.PROP_MUTE))
                ShowMute(pinNo);
        }

        /// <summary>Shows the stream's meter levels (dBFS, one per channel from the first shown).</summary>
        public void UpdateLevelValues(float[] data)
        {
            if (data == null)
                return;
            for (int ch = firstChannel; ch <= lastChannel; ch++)
            {
                int index = ch - firstChannel;
                ProgressBar meter = FindRowControl<ProgressBar>("meter" + ch);
                if (meter == null || index >= data.Length)
                    continue;
                float level = Math.Max(MeterFloor, Math.Min(0f, data[index]));
                meter.Value = (int)Math.Round((level - MeterFloor) * 100f / -MeterFloor);
            }
        }

        /// <summary>Offline there are no meter levels: the meters go down.</summary>
        public void GoOffline()
        {
            for (int ch = firstChannel; ch <= lastChannel; ch++)
            {
                ProgressBar meter = FindRowControl<ProgressBar>("meter" + ch);
                if (meter != null)
                    meter.Value = 0;
            }
        }
    }

    /// <summary>The control panel of an input card's channels.</summary>
    public class ModularInputForm : CompositeIOForm
    {
        public ModularInputForm(CardStream stream, IONode node, int firstChannel, int lastChannel)
            : base(stream, node, firstChannel, lastChannel, false)
        {
            Text = "Input Control Panel";
        }
    }

    /// <summary>The control panel of an output card's channels (ESPLink outputs in dBu).</summary>
    public class ModularOutputForm : CompositeIOForm
    {
        public ModularOutputForm(CardStream stream, IONode node, int firstChannel, int lastChannel, bool useDbu)
            : base(stream, node, firstChannel, lastChannel, useDbu)
        {
            Text = "Output Control Panel";
        }
    }

    /// <summary>The control panel of a variable input card, which may have many channels (the body scrolls).</summary>
    public class ScrollableInputForm : CompositeIOForm
    {
        public ScrollableInputForm(CardStream stream, IONode node, int firstChannel, int lastChannel)
            : base(stream, node, firstChannel, lastChannel, false)
        {
            Text = "Input Control Panel";
            if (panelBody != null)
                panelBody.AutoScroll = true;
        }
    }

    /// <summary>The control panel of a variable output card or AmpLink, which may have many channels (the body scrolls).</summary>
    public class ScrollableOutputForm : CompositeIOForm
    {
        public ScrollableOutputForm(CardStream stream, IONode node, int firstChannel, int lastChannel, bool useDbu)
            : base(stream, node, firstChannel, lastChannel, useDbu)
        {
            Text = "Output Control Panel";
            if (panelBody != null)
                panelBody.AutoScroll = true;
        }
    }
}
