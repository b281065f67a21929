using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text.RegularExpressions;
using System.Windows.Forms;

using Norvivex.Creator.General;
using Norvivex.Creator.Properties;
using Norvivex.Creator.Nodes;
using Norvivex.Creator.Nodes.IO.Views;

using System.Runtime.InteropServices;

namespace Norvivex.Creator.Forms
{
    /// <summary>
    /// Sorts strings so that embedded numbers compare by value, so "Stream2" comes before
    /// "Stream10".
    /// </summary>
    public class NaturalNumbersComparer : IComparer<String>
    {
        [DllImport("shlwapi.dll", CharSet = CharSet.Unicode, ExactSpelling = true)]
        private static extern int StrCmpLogicalW(string x, string y);
        public int Compare(String x, String y)
        {
            return StrCmpLogicalW(x, y);
        }
    }

    public class AbstractForm : CreatorObjectForm
    {
        #region CONSTRUCTORS
        /// <summary>
        /// Default constructor. Does nothing.
        /// </summary>
        protected AbstractForm() { }

        /// <summary>The node of the form, under the name the older forms use.</summary>
        protected AbstractNode node
        {
            get { return OwnerNode; }
        }

        /// <summary>Readies the form's controls for its node; the older forms call it after InitializeComponent.</summary>
        public virtual void Initialize()
        {
            InitializeGUIComponents();
        }

        #region Older form model (the forms that bind controls by their tags themselves)

        /// <summary>The control the user worked in last; the older forms commit it before an undo.</summary>
        protected Control m_LastActivedControl;

        /// <summary>Shows a value of the node in a control.</summary>
        protected virtual void SetControlValue(Control control, string propName, object val)
        {
            CreatorProperty prop = OwnerNode.GetProperty(propName);
            string text = prop != null && prop.Converter != null ? prop.Converter.ConvertToString(val) : Convert.ToString(val);
            if (control is CheckBox)
            {
                ((CheckBox)control).Checked = val is bool && (bool)val;
            }
            else if (control is NumericUpDown)
            {
                NumericUpDown numeric = (NumericUpDown)control;
                decimal number;
                if (decimal.TryParse(text, out number))
                    numeric.Value = Math.Max(numeric.Minimum, Math.Min(numeric.Maximum, number));
            }
            else if (control is ComboBox)
            {
                ((ComboBox)control).SelectedItem = text;
            }
            else
            {
                control.Text = text;
            }
        }

        /// <summary>The value a control holds, for the property of its tag.</summary>
        protected virtual object GetControlValue(Control control)
        {
            if (control is CheckBox)
                return ((CheckBox)control).Checked;
            if (control is NumericUpDown)
                return (double)((NumericUpDown)control).Value;
            if (control is TrackBar)
                return ((TrackBar)control).Value;
            if (control is ComboBox)
                return ((ComboBox)control).SelectedItem;
            return control.Text;
        }

        /// <summary>Writes a control's value to the property named by its tag.</summary>
        protected virtual void OnControlUpdate(object sender, EventArgs evt)
        {
            Control control = sender as Control;
            string propName = control != null ? control.Tag as string : null;
            if (string.IsNullOrEmpty(propName) || OwnerNode.GetProperty(propName) == null)
                return;
            OwnerNode[propName] = GetControlValue(control);
        }

        /// <summary>Shows the property in its control and commits the control when the user leaves it.</summary>
        protected virtual void InitializeControl(Control control, string propName)
        {
            SetControlValue(control, propName, OwnerNode[propName]);
            control.Enter += (sender, e) => m_LastActivedControl = control;
            control.LostFocus += Control_LostFocus;
        }

        protected void Control_LostFocus(object sender, EventArgs e)
        {
            OnControlUpdate(sender, e);
        }

        /// <summary>A value of the node changed; the older forms show it again.</summary>
        public virtual void OnValueChangeEvent(AbstractNode node, NodeEventArgs args)
        {
        }

        #endregion

        //-------------------------------------------------------------------------
        protected override string GetHelpPage()
        {
            return OwnerNode.HelpPage;
        }

        //-------------------------------------------------------------------------
        protected virtual int DesiredPanelBodyHeight
        {
            // Sizes requested for the body. SetPanelBodySize clips them to the screen's working
            // area.
            get { return 480; }
        }

        protected virtual int DesiredPanelBodyWidth
        {
            get { return 640; }

        }

        protected void SetPanelBodySize()
        {
            this.SetStyle(ControlStyles.OptimizedDoubleBuffer, true);

            // An empty working area gives a height and width of 0. Then both Math.Min results are
            // 0, and AutoScroll turns on whenever either desired size is positive.
            Screen ThisScreen = Screen.FromControl(this);
            Rectangle ThisWorkingArea = ThisScreen == null ? Rectangle.Empty : ThisScreen.WorkingArea;

            int ScreenHeight = ThisWorkingArea.Height;
            int ScreenWidth = ThisWorkingArea.Width;

            int DesiredHeight = DesiredPanelBodyHeight;
            int DesiredWidth = DesiredPanelBodyWidth;

            // Use the smaller of the screen size and the desired size

            this.Height = Math.Min(ScreenHeight, DesiredHeight);
            this.Width = Math.Min(ScreenWidth, DesiredWidth);

            // Scrolling is needed only when the dialog was clipped to the screen in either
            // direction.
            panelBody.AutoScroll = DesiredHeight > ScreenHeight || DesiredWidth > ScreenWidth;
            // Each call adds another handler, so calling this more than once repaints more than
            // once per scroll.
            panelBody.Scroll += new ScrollEventHandler(panelBody_Scroll);
        }

        private void panelBody_Scroll(object sender, ScrollEventArgs args)
        {
            // The body is repainted on scroll, with OptimizedDoubleBuffer set above.
            panelBody.Invalidate();
        }

        public virtual void OnOnlineStateChange(bool online)
        {
        }

        //-------------------------------------------------------------------------
        public AbstractForm(AbstractNode ownerNode, bool useDefaultColorScheme = true)
            : base(ownerNode, useDefaultColorScheme)
        {
            // A background image fixes the size and skips the default colours, even when
            // useDefaultColorScheme is true.
            if (this.BackgroundImage != null)
            {
                // 1st priority: let the Bitmap determine the size and color scheme.
                Size = BackgroundImage.Size;
            }
            else if (useDefaultColorScheme)
            {
                // 2nd priority: let the class colors determine the color scheme.
                HeaderBackColor1 = System.Drawing.Color.MidnightBlue;
                HeaderBackColor2 = System.Drawing.Color.DarkGray;
                BodyBackColor1 = System.Drawing.Color.WhiteSmoke;
                BodyBackColor2 = System.Drawing.Color.Gainsboro;
                HeaderBodyBorderColor = System.Drawing.Color.DimGray;
            }

            // The title and label are filled before the change events are subscribed. A change
            // made in between is not shown until the next event.
            UpdateTitleText();
            UpdateLabelText();

            // This subscribes this object's methods as handlers to the CreatorPropertyEvent

            OwnerNode.PropertyReadOnlyChanged += new CreatorPropertyEventHandler(this.OnPropertyReadOnlyChanged);
            OwnerNode.PropertyBrowsableChanged += new CreatorPropertyEventHandler(this.OnPropertyBrowsableChanged);
            OwnerNode.PropertyValueChanged += new CreatorPropertyEventHandler(this.OnPropertyChanged);
            OwnerNode.LabelValueChanged += new CreatorPropertyEventHandler(this.OnLabelChanged);
            // Renaming the owning DSP also changes this form's label, which carries a "DSP: node"
            // prefix.
            if (OwnerNode.OwnerDSP != null)
            {
                OwnerNode.OwnerDSP.LabelValueChanged += new CreatorPropertyEventHandler(this.OnLabelChanged);
            }
        }
        #endregion

        //-------------------------------------------------------------------------
        public AbstractNode OwnerNode { get { return OwnerObject as AbstractNode; } }

        #region SUBSCRIPTIONS/UNSACRIPTIONS
        //------------------------------------------------------------------------- 
        protected override void Dispose(bool disposing)
        {
            // These removals must match the subscriptions made in the constructor. Otherwise the
            // node keeps this disposed form alive and keeps calling into it. They run even when
            // disposing is false.
            // A form whose construction failed before it had its node is finalized without one.
            if (OwnerNode != null)
            {
                OwnerNode.PropertyReadOnlyChanged -= new CreatorPropertyEventHandler(this.OnPropertyReadOnlyChanged);
                OwnerNode.PropertyBrowsableChanged -= new CreatorPropertyEventHandler(this.OnPropertyBrowsableChanged);
                OwnerNode.PropertyValueChanged -= new CreatorPropertyEventHandler(this.OnPropertyChanged);
                OwnerNode.LabelValueChanged -= new CreatorPropertyEventHandler(this.OnLabelChanged);

                // The DSP subscription is removed only when OwnerDSP is set. If OwnerDSP is set or
                // cleared after construction, the add and the remove no longer pair up.
                if (OwnerNode.OwnerDSP != null)
                {
                    OwnerNode.OwnerDSP.LabelValueChanged -= new CreatorPropertyEventHandler(this.OnLabelChanged);
                }
            }

            if (disposing && (Components != null))
            {
                Components.Dispose();
            }
            base.Dispose(disposing);
        }

        //-------------------------------------------------------------------------
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // IDEForm.Instance is not touched in the designer, where the IDE singleton is not
            // present.
            if (!this.DesignMode)
                OnOnlineStateChange(IDEForm.Instance.IsOnline);
        }

        //-------------------------------------------------------------------------
        // Make sure that the Property Panel is displayed whenever this form is
        // activated.  This fixes a problem where creating a physical node and then
        // closing the dialog would not cause the physical node to show up as the
        // SelectedObject of the property panel.

        protected override void OnActivated(EventArgs e)
        {
            base.OnActivated(e);

            // Selecting the node on every activation keeps the property panel showing the node
            // whose dialog is in front.
            IDEForm.Instance.PropertyPanel.SetSelectedObject(OwnerNode);
        }
        #endregion

        #region EVENT HANDLERS

        //-------------------------------------------------------------------------
        private void OnLabelChanged(Object ignore, CreatorPropertyEventArgs args)
        {
            UpdateLabelText();
        }

        //-------------------------------------------------------------------------
        protected virtual void OnPropertyReadOnlyChanged(Object ignore, CreatorPropertyEventArgs args)
        {
            // The handlers below share one shape. They drop events with no owner or property, and
            // events raised for any object other than this form's node. Only then do they touch
            // the controls bound to that property name.
            if (args == null || args.OwnerObject == null)
                return;

            // Object.Equals is used because the event may carry a node other than OwnerNode, such
            // as one reached through OwnerDSP.
            if (!Object.Equals(args.OwnerObject, OwnerNode))
                return;

            if (args.Property == null)
                return;

            foreach (Control aControl in FindControls(args.Property.Name))
                aControl.Enabled = !args.Property.IsReadOnly;
        }

        //-------------------------------------------------------------------------
        protected virtual void OnPropertyBrowsableChanged(Object ignore, CreatorPropertyEventArgs args)
        {
            if (args == null || args.OwnerObject == null)
                return;

            if (!Object.Equals(args.OwnerObject, OwnerNode))
                return;

            if (args.Property == null)
                return;

            foreach (Control aControl in FindControls(args.Property.Name))
                aControl.Visible = args.Property.IsBrowsable;
        }

        //-------------------------------------------------------------------------
        protected virtual void OnPropertyChanged(Object ignore, CreatorPropertyEventArgs args)
        {
            if (args == null || args.OwnerObject == null)
                return;

            if (!Object.Equals(args.OwnerObject, OwnerNode))
                return;

            if (args.Property == null)
                return;


            string aPropName = args.Property.Name;

            // remap property name for page stream
            int streamnum;
            // Only variable streams page their level properties. The name must be PROP_LEVEL
            // followed by a whole number, or the name is used unchanged.
            if (
                args.OwnerObject is DigitalStream &&
                (args.OwnerObject as DigitalStream).IsVariable() &&
                aPropName.Contains(DigitalStream.PROP_LEVEL) &&
                int.TryParse(aPropName.Replace(DigitalStream.PROP_LEVEL, ""), out streamnum))
            {
                if (args.OwnerObject is ListenerStream)
                {
                    // Stream numbers on the node are global, but the form shows 8 meters per page.
                    // The number is shifted to the current page, so on page 3 stream 19 becomes
                    // meter 3. The cast assumes every form for a ListenerStream is a
                    // ListenerStreamForm.
                    streamnum -= 8 * (((ListenerStreamForm)(object)this).CurrentPage - 1);
                    // Streams outside the page now shown have no meter here, so the change is
                    // dropped and no control is touched.
                    if (1 > streamnum || streamnum > 8)
                        return;
                    aPropName = DigitalStream.PROP_LEVEL + (streamnum).ToString();
                }
                else if (args.OwnerObject is TalkerStream)
                {
                    // Same paging as for listeners, 8 meters per page counted from page 1. The
                    // cast assumes the form is a TalkerStreamForm.
                    streamnum -= 8 * (((TalkerStreamForm)(object)this).CurrentPage - 1);
                    if (1 > streamnum || streamnum > 8)
                        return;
                    aPropName = DigitalStream.PROP_LEVEL + (streamnum).ToString();
                }
            }

            // Synchronize all controls that are associated with this property

            foreach (Control aControl in FindControls(aPropName))
                SyncFromNodeProperty(aControl);
        }
        #endregion

        protected virtual void UpdateTitleText()
        {
            var titleText = "";
            // With no owner node the title stays empty rather than failing.
            if (OwnerNode != null)
            {
                titleText = OwnerNode.TitleString;
            }
            labelTitle.Text = titleText;
        }

        protected virtual void UpdateLabelText()
        {
            var labelText = "";
            if (OwnerNode != null)
            {
                if (OwnerNode.OwnerDSP != null)
                {
                    // Prefix example: DSP label "Main" and node label "Gain" give "Main: Gain".
                    labelText = labelText + OwnerNode.OwnerDSP.LabelString + ": ";
                }
                labelText += OwnerNode.LabelString;
            }
            this.labelText.Text = labelText;
        }

        /// <summary>
        /// Override hooks for forms with level meters; the base does nothing.
        /// </summary>
        public virtual void UpdateLevelMeter()
        {
        }

        public virtual void ResetLevelMetter()
        {
        }

        /// <summary>The number labels of a mixer form's channels (labelIn3, labelOut12).</summary>
        private static readonly Regex ChannelLabelName = new Regex(@"^label(In|Out)(\d+)$");

        /// <summary>
        /// Hides the controls whose property the mixer lacks, the number labels of the channels
        /// beyond its counts, and the panels left with nothing shown. Returns whether any control
        /// under the given one stays shown.
        /// </summary>
        protected bool HideAbsentChannels(Control parent)
        {
            bool anyShown = false;
            foreach (Control control in parent.Controls)
            {
                // Visible reads false until the form is shown, so the result is kept apart.
                bool shown = true;
                string tag = control.Tag as string;
                Match label = ChannelLabelName.Match(control.Name ?? string.Empty);
                if (!string.IsNullOrEmpty(tag))
                    shown = OwnerNode.GetProperty(tag) != null;
                else if (label.Success)
                    shown = int.Parse(label.Groups[2].Value) <= (label.Groups[1].Value == "In" ? OwnerNode.InputCount : OwnerNode.OutputCount);
                else if (control.Controls.Count > 0)
                    shown = HideAbsentChannels(control);
                if (!shown)
                    control.Visible = false;
                anyShown |= shown;
            }
            return anyShown;
        }

    }
}
