/*
 * Draws an interactive parametric EQ plot of 16 filter bands over a frequency response curve, and
 * lets the user edit the bands with the mouse, the keyboard and context menus. Each band is a
 * FilterData entry paired by index with an invisible DisplayFilterPoint child control. The child
 * controls take the input, and this panel paints the circles, the tooltip and the usage footer.
 * Every edit goes through the SetFilter methods. They change data only when the value differs,
 * raise PropertyChanged and call UpdateFilterData, which moves the child controls and recomputes
 * the curve's screen points.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

using System.Runtime.InteropServices;
using System.Reflection;

namespace style.net.lib
{
    /// <summary>
    /// Carries the newly selected filter index, or -1 when the selection was cleared.
    /// </summary>
    public class FocusChangeEventArgs : EventArgs
    {
        public int FocusItemIndex { get; set; }

        public FocusChangeEventArgs( int Index)
        {
            FocusItemIndex = Index;            
        }
    }

    /// <summary>
    /// FilterPointData[i] and picFilterPoints[i] always describe the same band. Handlers find a
    /// band through DisplayFilterPoint.Index, so both arrays must keep their order.
    /// </summary>
    public class VELRINIXParametricEQPlotter : DataPlotter
    {
        #region Constructor
        public VELRINIXParametricEQPlotter()
        {
            // Sets the protected DoubleBuffered property by reflection and sets the painting
            // styles. Together these keep the frequent Refresh calls during a drag from
            // flickering.
            typeof(Panel).InvokeMember("DoubleBuffered", BindingFlags.SetProperty | BindingFlags.Instance | BindingFlags.NonPublic, null, this, new object[] { true });
            this.SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);

            const int FilterCount = 16;
            FilterPointData = new FilterData[FilterCount];
            picFilterPoints = new DisplayFilterPoint[FilterCount];

            for (int i = 0; i < FilterCount; i++)
            {
                // Each band's FilterData is created with its own index, and that index is the key
                // used by every handler and property-change name.
                FilterPointData[i] = new FilterData(i); // Array of bands
                picFilterPoints[i] = new DisplayFilterPoint(i, DisplayFilterPoint.PlotType.Plot);
                // Tab order runs 60 to 75 across the bands, so Tab steps through them in index
                // order.
                picFilterPoints[i].TabIndex = 60 + i;
                picFilterPoints[i].MouseEnter += DisplayFilterPoint_MouseEnter;
                picFilterPoints[i].MouseLeave += DisplayFilterPoint_MouseLeave;
                picFilterPoints[i].MouseDown += DisplayFilterPoint_MouseDown;
                picFilterPoints[i].MouseMove += DisplayFilterPoint_MouseMove;
                picFilterPoints[i].MouseUp += DisplayFilterPoint_MouseUp;
                picFilterPoints[i].KeyDown += DisplayFilterPoint_KeyDown;
                picFilterPoints[i].PreviewKeyDown += DisplayFilterPoint_PreviewKeyDown;
                // The points are added as child controls so they get their own mouse and key
                // events at the band's position.
                Controls.Add(picFilterPoints[i]);

                // Menu item 0 is always lock/unlock and item 1 is always bypass/activate.
                // UpdateFilterData relies on these positions when it rewrites the texts.
                var menu = new ContextMenu();
                menu.MenuItems.Add(FilterPointData[i].Locked ? "Unlock Filter" : "Lock Filter", LockUnlockFilter);
                menu.MenuItems.Add(FilterPointData[i].Bypassed ? "Activate Filter" : "Bypass Filter", BypassFilter);
                menu.MenuItems.Add("Delete Filter", DeleteFilter);
                picFilterPoints[i].ContextMenu = menu;
            }

            // A click on empty plot area, not on a point, clears the selection.
            MouseDown += VELRINIXParametricEQPlotter_MouseDown;
        }
        #endregion

        #region Const, Vars, Events
        /// <summary>
        /// DeleteFilter resets a band to DELETED_FREQUENCIES[0] and DELETED_QS[1]. DELETED_QS[1] is
        /// also the highest Q a drag can reach.
        /// </summary>
        public static readonly double[] DELETED_FREQUENCIES = { 20, 1000 };
        public static readonly double[] DELETED_QS = { 1, 14.42};
        public const double DELETED_GAIN = 0d;
        /// <summary>
        /// Lowest Q that a Ctrl-drag can set.
        /// </summary>
        public const double minQ = 0.1;
        /// <summary>
        /// Diameter of a drawn filter circle. The 5-pixel shift applied to point locations puts its
        /// center on the band's exact plot position.
        /// </summary>
        private const int FilterPictureSize = 10;
        /// <summary>
        /// Index sentinel meaning no filter is selected or under the mouse.
        /// </summary>
        private const int FilterUnselected = -1;
        private const int FilerDisplayY = 225;
        private readonly Pen filterOutlinePen = new Pen(Color.Black);
        private readonly Pen blackOutlinePen = new Pen(Color.Black);
        private readonly DisplayFilterPoint[] picFilterPoints;
        private readonly Color DefaultFilterColor = Color.LightGray;
        private readonly SolidBrush filterColorBrush = new SolidBrush(Color.Transparent);
        private readonly Color InactiveFilterColor = Color.Gray;
        private readonly Color LockedFilterColor = Color.Gray;
        private readonly Color ActiveFilterColor = Color.LightGray;
        private readonly Color SelectedOutlineColor = Color.Black;
        private readonly Color MouseoverOutlineColor = Color.FromArgb(65, 65, 65);
        private const int TextPadding = 2;
        private readonly SolidBrush textBrush = new SolidBrush(Color.Black);
        private const int TooltipFreqCutoff = 4000;
        private readonly SolidBrush tooltipBrush = new SolidBrush(Color.LightYellow);
        /// <summary>
        /// Screen-space points of the response curve. UpdateFilterData fills them and OnPaint draws
        /// them, so UpdateFilterData has to run after the data or size change for the curve to
        /// follow.
        /// </summary>
        private Point[] freqRespPoints;
        /// <summary>
        /// Drag state shared by the point mouse handlers. mouseDown also hides the tooltip, and
        /// ptMouseDown holds the previous mouse position in the point control's coordinates.
        /// </summary>
        private bool mouseDown;
        private Point ptMouseDown;
        private bool mouseMoved;
        private const int WM_SETREDRAW = 0x000B;
        /// <summary>
        /// Sending WM_SETREDRAW with wParam false stops a window from redrawing, and sending true
        /// lets it redraw again.
        /// </summary>
        [DllImport("user32.dll")]
        public static extern int SendMessage(IntPtr hWnd, int wMsg, bool wParam, int lParam);

        public FilterData[] FilterPointData { get; set; }
        private int selectedFilterIndex = FilterUnselected;
        private int mouseoverFilterIndex = FilterUnselected;
        /// <summary>
        /// Drives the tooltip: a tooltip is drawn only while the mouse is over a point.
        /// </summary>
        public bool IsMouseOverFilter => mouseoverFilterIndex != FilterUnselected;
        public int LockedFilterCount
        {
            get
            {
                // Counts bands with Locked set whether or not they are active. The footer instead
                // counts only active locked bands.
                var lockedCount = 0;
                for (int i = 0; i < FilterPointData.Length; i++)
                {
                    if (FilterPointData[i].Locked)
                        lockedCount++;
                }
                return lockedCount;
            }
        }
        /// <summary>
        /// Valid only while IsMouseOverFilter is true, because the sentinel -1 is not an array
        /// index.
        /// </summary>
        public FilterData MouseoverFilter => FilterPointData[mouseoverFilterIndex];

        public int SelectedFilter
        {
            get => selectedFilterIndex;
            // FocusChanged fires only when the index actually changes, so setting the same value
            // twice raises it once.
            set
            {
                if (selectedFilterIndex != value)
                {
                    selectedFilterIndex = value;
                    OnFocusChanged(selectedFilterIndex);
                }
            }
        }

        /// <summary>
        /// When true, the tooltip shows the band's BW instead of its Q.
        /// </summary>
        public bool ShowBW { get; set; }
        public event EventHandler PropertyChanged;
        public event EventHandler FocusChanged;
        #endregion

        #region Methods and Events
        #region Public
        /// <summary>
        /// Sets a value indicating whether a filter is bypassed.
        /// </summary>
        /// <param name="index">filter to bypass/activate</param>
        /// <param name="bypass">true to bypass filter, false to activate it</param>
        public void SetFilterBypassed(int index, bool bypass)
        {
            // No-op when the state already matches, so no event fires and nothing repaints. The
            // event name is 1-based: index 0 reports "filterBypass1".
            if (FilterPointData[index].Bypassed != bypass)
            {
                FilterPointData[index].Bypassed = bypass;
                OnPropertyChanged(new FeedbackPropertyArgs("filterBypass" + (index + 1), FilterPointData[index].Bypassed));
                UpdateFilterData();
            }
        }

        /// <summary>
        /// Sets the frequency of a specified filter.
        /// </summary>
        /// <param name="index">Index of the filter</param>
        /// <param name="frequency">Frequency value</param>
        public void SetFilterFrequency(int index, double frequency)
        {
            // Uses exact double equality, so any tiny change from a drag counts as a change and
            // raises "filterFrequencyN".
            if (FilterPointData[index].Frequency != frequency)
            {
                FilterPointData[index].Frequency = frequency;
                OnPropertyChanged(new FeedbackPropertyArgs("filterFrequency" + (index + 1), FilterPointData[index].Frequency));
                UpdateFilterData();
            }
        }

        /// <summary>
        /// Sets the gain of a specified filter.
        /// </summary>
        /// <param name="index">Index of the filter</param>
        /// <param name="gain">Gain value</param>
        public void SetFilterGain(int index, double gain)
        {
            // Gain is not clamped here; only the mouse and keyboard paths limit it to -24..0.
            if (FilterPointData[index].Gain != gain)
            {
                FilterPointData[index].Gain = gain;
                OnPropertyChanged(new FeedbackPropertyArgs("filterGain" + (index + 1), FilterPointData[index].Gain));
                UpdateFilterData();
            }
        }

        /// <summary>
        /// Sets the Q of a specified filter.
        /// </summary>
        /// <param name="index">Index of the filter</param>
        /// <param name="q">Q value of the filter</param>
        public void SetFilterQ(int index, double q)
        {
            // Q is not clamped here; only the Ctrl-drag path keeps it within minQ and
            // DELETED_QS[1].
            if (FilterPointData[index].Q != q)
            {
                FilterPointData[index].Q = q;
                OnPropertyChanged(new FeedbackPropertyArgs("filterQ" + (index + 1), FilterPointData[index].Q));
                UpdateFilterData();
            }
        }

        /// <summary>
        /// Sets a value indicating whether the filter is locked.
        /// </summary>
        /// <param name="index">Index of the filter</param>
        /// <param name="locked">true to lock the filter, false to unlock it</param>
        public void SetFilterLocked(int index, bool locked)
        {
            if (FilterPointData[index].Locked != locked)
            {
                FilterPointData[index].Locked = locked;
                // The lock state is reported under the name "filterStatic", matching the footer's
                // term "static" for locked bands.
                OnPropertyChanged(new FeedbackPropertyArgs("filterStatic" + (index + 1), FilterPointData[index].Locked));
                UpdateFilterData();
            }
        }

        /// <summary>
        /// Manually update points to match settings
        /// </summary>
        public void UpdateFilterData()
        {

            // Updates each band's point control first, so the points move even when no curve data
            // is present yet.
            for (int i = 0; i < FilterPointData.Length; i++)
            {
                // Only active bands can take focus through Tab.
                picFilterPoints[i].TabStop = FilterPointData[i].Active;
                picFilterPoints[i].ContextMenu.MenuItems[0].Text = FilterPointData[i].Locked ? "Unlock Filter" : "Lock Filter";
                picFilterPoints[i].ContextMenu.MenuItems[1].Text = FilterPointData[i].Bypassed ? "Activate Filter" : "Bypass Filter";

                // CalcBandPoint already shifts by 3 and this shifts by 2 more. The 5-pixel total
                // puts the control's top-left corner half a circle diameter up and to the left of
                // the band.
                var pt = CalcBandPoint(FilterPointData[i]);
                pt.X -= 2;
                pt.Y -= 2;
                picFilterPoints[i].Location = pt;
            }

            var left = ClientRectangle.Left + borderLeft;
            var width = ClientRectangle.Width - borderLeft - borderRight;
            var height = ClientRectangle.Height - borderTop - borderBottom;
            var bottom = ClientRectangle.Bottom - borderBottom;

            // Without curve data the points still move, but freqRespPoints keeps its old contents.
            if (xData == null || yData == null) return;

            // Translate to screen coordinates
            freqRespPoints = new Point[xData.Length];
            for (var i = 0; i < freqRespPoints.Length; i++)
            {
                // X scales xData from 0..plotNumber across the plot width. With width 600 and
                // plotNumber 300, xData 150 lands at left + 300.
                freqRespPoints[i].X = Convert.ToInt32(
                    left +
                    (xData[i] * ((double)width / plotNumber)));

                // A value at yRangeStart maps to bottom and one at yRangeEnd maps to bottom minus
                // height. Values below the range are held at bottom, while values above it go past
                // the top and are clipped when painted.
                freqRespPoints[i].Y = Math.Min(bottom,
                    Convert.ToInt32(
                        bottom -
                        ((yData[i] - yRangeStart) / (yRangeEnd - yRangeStart) * height)));
            }
        }

        /// <summary>
        /// Same as UpdateFilterData(), but it also enables or disables every band's bypass menu
        /// item.
        /// </summary>
        public void UpdateFilterData(bool isDisabled)
        {

            for (int i = 0; i < FilterPointData.Length; i++)
            {
                picFilterPoints[i].TabStop = FilterPointData[i].Active;
                picFilterPoints[i].ContextMenu.MenuItems[0].Text = FilterPointData[i].Locked ? "Unlock Filter" : "Lock Filter";
                picFilterPoints[i].ContextMenu.MenuItems[1].Text = FilterPointData[i].Bypassed ? "Activate Filter" : "Bypass Filter";
                // Only the bypass item is affected; lock and delete stay usable.
                picFilterPoints[i].ContextMenu.MenuItems[1].Enabled = !isDisabled;

                var pt = CalcBandPoint(FilterPointData[i]);
                pt.X -= 2;
                pt.Y -= 2;
                picFilterPoints[i].Location = pt;
            }

            var left = ClientRectangle.Left + borderLeft;
            var width = ClientRectangle.Width - borderLeft - borderRight;
            var height = ClientRectangle.Height - borderTop - borderBottom;
            var bottom = ClientRectangle.Bottom - borderBottom;

            if (xData != null && yData != null)
            {
                // Translate to screen coordinates
                freqRespPoints = new Point[xData.Length];
                for (var i = 0; i < freqRespPoints.Length; i++)
                {
                    freqRespPoints[i].X = Convert.ToInt32(
                        left +
                        (xData[i] * ((double)width / plotNumber)));

                    freqRespPoints[i].Y = Math.Min(bottom,
                        Convert.ToInt32(
                            bottom -
                            ((yData[i] - yRangeStart) / (yRangeEnd - yRangeStart) * height)));
                }
            }
        }

        /// <summary>
        /// With clearAll false, locked bands survive. Each reset band raises its own property
        /// events through DeleteFilter.
        /// </summary>
        public void ClearFilters(bool clearAll)
        {
            for (int i = 0; i < FilterPointData.Length; i++)
            {
                if (clearAll || !FilterPointData[i].Locked)
                {
                    DeleteFilter(i);
                }
            }
        }

        public void SuspendDraw(int index, bool suspend)
        {
            // Passing suspend true sends wParam false, which stops that point control from
            // redrawing until called again with false.
            SendMessage(picFilterPoints[index].Handle, WM_SETREDRAW, !suspend, 0);
        }
        #endregion

        #region Protected Methods and Events
        /// <summary>
        /// Detaches the handlers the constructor attached, before the base disposes the child
        /// controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Unassign events
            if (picFilterPoints != null)
            {
                for (var i = 0; i < picFilterPoints.Length; i++)
                {
                    picFilterPoints[i].MouseEnter -= DisplayFilterPoint_MouseEnter;
                    picFilterPoints[i].MouseLeave -= DisplayFilterPoint_MouseLeave;
                    picFilterPoints[i].MouseDown -= DisplayFilterPoint_MouseDown;
                    picFilterPoints[i].MouseMove -= DisplayFilterPoint_MouseMove;
                    picFilterPoints[i].MouseUp -= DisplayFilterPoint_MouseUp;
                    picFilterPoints[i].KeyDown -= DisplayFilterPoint_KeyDown;
                    picFilterPoints[i].PreviewKeyDown -= DisplayFilterPoint_PreviewKeyDown;
                }
            }

            base.Dispose(disposing);
        }
        protected override void OnPaint(PaintEventArgs e)
        {
            var g = e.Graphics;
            // The background is painted explicitly first, because AllPaintingInWmPaint routes all
            // drawing through this method.
            OnPaintBackground(e); // Draw background color

            base.OnPaint(e);

            // Without band or curve data only the background and base drawing appear.
            if (FilterPointData == null || xData == null || yData == null) return;

            var left = ClientRectangle.Left + borderLeft;
            var top = ClientRectangle.Top + borderTop;
            var width = ClientRectangle.Width - borderLeft - borderRight;
            var height = ClientRectangle.Height - borderTop - borderBottom;

            // Limits the curve and circles to the area inside the borders, so points dragged to
            // the edges do not draw over the frame.
            g.Clip = new Region(new Rectangle(left, top, width, height)); // Clip borders

            g.DrawLines(new Pen(colorDraw, penWidth), freqRespPoints); // For Frequency Response (Magnitude Cursor)

            var lockedPoints = 0;
            var unlockedPoints = 0;
            var activeCount = 0;
            var lockedActive = 0;
            var unlockedActive = 0;

            // draw each filter
            for (var i = 0; i < FilterPointData.Length; i++)
            {
                // Every band is visited. DrawPlotFilter itself skips inactive bands.
                var point = FilterPointData[i];
                DrawPlotFilter(g, point, lockedPoints, unlockedPoints);
                if (point.Locked)
                    lockedPoints++;
                else 
                    unlockedPoints++;

                // activeCount always equals lockedActive plus unlockedActive. For example, 3
                // active bands with 1 locked give "3 of 16 filters used (1 static / 2 dynamic)".
                if (point.Active)
                {
                    activeCount++;

                    if (point.Locked)
                    {
                        lockedActive++;
                    }
                    else
                    {
                        unlockedActive++;
                    }
                }

            }

            // label the footer
            var usage = String.Format("{2} of {3} filters used ({0} static / {1} dynamic)", 
                                        lockedActive, unlockedActive, activeCount, FilterPointData.Length);
            var usageFont = new Font("Arial", 8);
            var textBrush = new SolidBrush(Color.Black);
            // The text starts 100 pixels left of the horizontal center and 13 pixels above the
            // bottom edge, inside the bottom border.
            var usageStart = new Point(ClientRectangle.X + (int)(ClientRectangle.Width * 0.5) - 100,
                ClientRectangle.Y + ClientRectangle.Height - 13);

            // Clipping is removed so the footer and the tooltip can draw in the border area.
            g.ResetClip();
            g.DrawString(usage, usageFont, textBrush, usageStart);

            // The tooltip is drawn last so it sits on top of the curve and the circles.
            DrawTooltip(g);
        }

        /// <summary>
        /// Draws one band's circle at its point control's location. Inactive bands draw nothing.
        /// </summary>
        private void DrawPlotFilter(Graphics g, FilterData filterPoint, int lockedPoints, int unlockedPoints)
        {
            var isSelectedFilter = filterPoint.Index == SelectedFilter;
            filterColorBrush.Color = GetFilterColor(filterPoint);

            if (filterPoint.Active)
            {
                var tempPoint = picFilterPoints[filterPoint.Index].Location;
                
                var isMouseOverFilter = mouseoverFilterIndex == filterPoint.Index;
                // The hovered band uses the darker hover color for its outline or ring; otherwise
                // black is used.
                filterOutlinePen.Color = isMouseOverFilter ? MouseoverOutlineColor : SelectedOutlineColor;

                if (isSelectedFilter)
                { // draw outer ring 
                    // For the selected band, a filled 16x16 disc (3 pixels larger on each side) is
                    // drawn first, so the 10x10 fill on top leaves a ring around it.
                    var rect = new Rectangle(tempPoint, new Size(FilterPictureSize, FilterPictureSize));
                    rect.X -= 3;
                    rect.Y -= 3;
                    rect.Width += 6;
                    rect.Height += 6;
                    g.FillEllipse(new SolidBrush(isMouseOverFilter ? MouseoverOutlineColor : SelectedOutlineColor), rect);
                }

                // draw fill circle
                var circleRect = new Rectangle(tempPoint, new Size(FilterPictureSize, FilterPictureSize)); // draw circle
                // The fill color depends on state, as chosen by GetFilterColor.
                g.FillEllipse(filterColorBrush, circleRect);

                // draw normal filter outline
                if (!isSelectedFilter)
                {
                    var rectangle = new Rectangle(tempPoint, new Size(FilterPictureSize, FilterPictureSize));
                    g.DrawEllipse(filterOutlinePen, rectangle); // redraws the filter circle outline
                }


            }
        }

        private void DrawTooltip(Graphics g)
        {
            // No tooltip during a drag or over an inactive band.
            if (!IsMouseOverFilter || mouseDown || !FilterPointData[mouseoverFilterIndex].Active) return;

            var tipHeight = 52;


            var point = picFilterPoints[mouseoverFilterIndex];

            // set up strings
            var toolFont = new Font("Arial", 8);
            var xPos = point.Location.X + FilterPictureSize;
            var yPos = point.Location.Y - tipHeight ;
            // Width grows with the number of digits in the frequency, with at least 4 digits
            // counted. 500 Hz gives 80 + 4*7 = 108 and 12000 Hz gives 80 + 5*7 = 115.
            var rectWidth = 80 + Math.Max(4, (int)(Math.Log10(MouseoverFilter.Frequency) + 1)) * 7;

            // Above 4000 Hz the box is placed left of the point, so it stays inside the plot near
            // the right edge.
            if (MouseoverFilter.Frequency > TooltipFreqCutoff)
                xPos -= (rectWidth + FilterPictureSize);

            var freq = "Filter #" + (mouseoverFilterIndex + 1);
            if (FilterPointData[mouseoverFilterIndex].Bypassed)
            {
                // A bypassed band adds a "Bypassed" line, so the box grows 12 pixels to fit it.
                tipHeight += 12;
                freq += "\nBypassed";
            }
            freq += "\nFrequency: " + (int)MouseoverFilter.Frequency + " Hz\nGain applied: " + MouseoverFilter.Gain + "dB";
            if (ShowBW)
                freq += "\nBW: " + String.Format("{0:F2}", MouseoverFilter.BW);
            else
                freq += "\nQ: " + String.Format("{0:F2}", MouseoverFilter.Q);


            // The box starts above the point. Gains above -11 move it below the point, because
            // those points sit near the top of the plot.
            if (MouseoverFilter.Gain > -(FilterPictureSize + 1))
                yPos += (tipHeight + FilterPictureSize);

            var textRect = new RectangleF(xPos + TextPadding, yPos + TextPadding, rectWidth, tipHeight);
            var rect = new Rectangle(xPos, yPos, rectWidth, tipHeight);
            g.FillRectangle(tooltipBrush, rect);
            g.DrawRectangle(blackOutlinePen, rect);
            g.DrawString(freq, toolFont, textBrush, textRect);

            // Locked bands get a padlock icon in the box's top-right corner. The image is read
            // from a file relative to the working directory on every paint.
            if (FilterPointData[mouseoverFilterIndex].Locked)
            {
                Image padlockIcon;
                using (var fs = new FileStream(@".\Images\Forms\Feedback\padlock.png", FileMode.Open, FileAccess.Read))
                {
                    padlockIcon = System.Drawing.Image.FromStream(fs);
                    g.DrawImage(padlockIcon, new Point(xPos + rectWidth - 16, yPos + 3));
                }
                padlockIcon.Dispose();
            }
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// The checks run in order, so an inactive band shows the inactive color even when it is
        /// locked.
        /// </summary>
        private Color GetFilterColor(FilterData filterPoint)
        {
            if (!filterPoint.Active) return InactiveFilterColor;
            if (filterPoint.Locked) return LockedFilterColor;

            return DefaultFilterColor;
        }

        protected void OnPropertyChanged(FeedbackPropertyArgs args)
        {
            // The argument is the FeedbackPropertyArgs holding the 1-based property name and the
            // new value.
            if (PropertyChanged != null)
                PropertyChanged(this, args);
        }

        /// <summary>
        /// Raises FocusChanged with the given index, which may be -1.
        /// </summary>
        protected void OnFocusChanged(int FocusItemIndex)
        {
            if (FocusChanged != null)
                FocusChanged(this, new FocusChangeEventArgs(FocusItemIndex));
        }

        private void BypassFilter(object sender, EventArgs e)
        {
            // The clicked item's parent menu records which point control opened it, and that
            // control's Index selects the band.
            var menuItem = sender as MenuItem;
            var menu = menuItem.Parent as ContextMenu;
            var point = menu.SourceControl as DisplayFilterPoint;

            var index = point.Index;
            SetFilterBypassed(index, !FilterPointData[index].Bypassed);
        }

        /// <summary>
        /// Inverse of the gain part of CalcBandPoint. pt.Y at borderTop gives yRangeEnd and pt.Y at
        /// borderTop + height gives yRangeStart. The result is cast to int.
        /// </summary>
        private int CalcBandGainFromPos(Point pt)
        {
            var height = ClientRectangle.Height - borderTop - borderBottom;
            var y = (int)(yRangeEnd + (yRangeEnd - yRangeStart) / height * (pt.Y - borderTop) * -1);
            return y;
        }

        /// <summary>
        /// Get the Frequency of a point
        /// </summary>
        /// <param name="pt">Point</param>
        /// <returns>Double Value representing the Frequency</returns>
        private double CalcBandFreqFromPos(Point pt)
        {
            // Inverse of the frequency part of CalcBandPoint. The left edge gives 10^log10(20) =
            // 20 Hz, the right edge 20 * 10^3 = 20000 Hz, and the middle 20 * 10^1.5, about 632
            // Hz.
            double left = ClientRectangle.Left + borderLeft;
            double width = ClientRectangle.Width - borderLeft - borderRight;

            // Return a range between 0-3
            var pow = Math.Log10(20) + 3.0 * ((pt.X - left) / width);
            var ret = Math.Pow(10, pow);
            return ret;
        }

        /// <summary>
        /// Set points on the graph based on data
        /// </summary>
        /// <param name="data">Parameters of filter</param>
        /// <returns></returns>
        private Point CalcBandPoint(FilterData data)
        {
            // Maps a band to pixels: the x axis spans three decades from 20 Hz, and gain is linear
            // between yRangeStart and yRangeEnd.
            var left = ClientRectangle.Left + borderLeft;
            var width = ClientRectangle.Width - borderLeft - borderRight;
            var height = ClientRectangle.Height - borderTop - borderBottom;

            // For 200 Hz, log10(200) - log10(20) = 1, so x = left + width/3 - 3.
            var x = left + (int)((width * (Math.Log10(data.Frequency) - Math.Log10(20)) / 3.0)) - 3;
            // Gain equal to yRangeEnd lands at borderTop - 3, and gain equal to yRangeStart at
            // borderTop + height - 3.
            var y = (int)((data.Gain - yRangeEnd) * height / (yRangeEnd - yRangeStart) * -1 + borderTop) - 3;

            return new Point(x, y);
            // plot from Log freqence 20 to 20000
        }

        private void DeleteFilter(object sender, EventArgs e)
        {
            // Finds the band from the context menu's source control, the same way as BypassFilter.
            var menuItem = sender as MenuItem;
            var menu = menuItem.Parent as ContextMenu;
            var point = menu.SourceControl as DisplayFilterPoint;

            var index = point.Index;
            DeleteFilter(index);
        }

        /// <summary>
        /// Resets a band with the same setters the UI uses, so each changed value raises its own
        /// event. The lock is cleared last, after the other values are reset.
        /// </summary>
        private void DeleteFilter(int index)
        {
            SetFilterBypassed(index, false);
            SetFilterGain(index, 0);
            SetFilterFrequency(index, DELETED_FREQUENCIES[0]);
            SetFilterQ(index, DELETED_QS[1]);
            SetFilterLocked(index, false);

            // Clearing the selection raises FocusChanged with -1 if a band was selected.
            SelectedFilter = FilterUnselected;
        }

        public void DeleteFilterByNumber(int index)
        {
            // Takes a 1-based filter number, matching the numbers in the event names and the
            // tooltip.
            DeleteFilter(index - 1);
        }

        private void DisplayFilterPoint_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                // Starts a possible drag. mouseMoved stays false until the pointer travels at
                // least 2 pixels.
                mouseDown = true;
                mouseMoved = false;
                ptMouseDown = e.Location;
                var displayPoint = sender as DisplayFilterPoint;

                if (displayPoint != null)
                {
                    var pointIndex = displayPoint.Index;

                    // Alt+click toggles the lock, and a double-click toggles bypass. Either way,
                    // the clicked band also becomes the selection.
                    if ((ModifierKeys & Keys.Alt) == Keys.Alt) // Toggle Lock Status
                    {
                        SetFilterLocked(pointIndex, !FilterPointData[pointIndex].Locked);
                    }
                    else if (e.Clicks == 2) //Toggle bypass status
                    {
                        SetFilterBypassed(pointIndex, !FilterPointData[pointIndex].Bypassed);
                    }

                    if (SelectedFilter != displayPoint.Index)
                    {
                        SelectedFilter = displayPoint.Index;
                        // Repaints at once so the selection ring moves to the clicked band.
                        Refresh();
                    }
                }
            }
        }

        private void DisplayFilterPoint_MouseEnter(object sender, EventArgs e)
        {
            var displayPoint = sender as DisplayFilterPoint;
            // The hover index drives both the tooltip and the outline color, so the panel repaints
            // on each enter and leave.
            mouseoverFilterIndex = displayPoint.Index;
            Refresh();
        }

        private void DisplayFilterPoint_MouseLeave(object sender, EventArgs e)
        {
            mouseoverFilterIndex = FilterUnselected;
            Refresh();
        }

        /// <summary>
        /// Causes  the filter to follow mouse
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DisplayFilterPoint_MouseMove(object sender, MouseEventArgs e)
        {
            // Holding Alt turns off dragging, so Alt+click only toggles the lock.
            if (mouseDown && (ModifierKeys & Keys.Alt) != Keys.Alt)
            {
                var displayPoint = sender as DisplayFilterPoint;
                var index = displayPoint.Index;
                if (!mouseMoved)
                {
                    // Movement under 2 pixels from the press point is ignored, so a plain click or
                    // double-click does not move or lock the band.
                    var r = Math.Sqrt(Math.Pow(ptMouseDown.X - e.X, 2) + Math.Pow(ptMouseDown.Y - e.Y, 2));
                    if (r < 2 && r > -2) return;
                    SendMessage(picFilterPoints[index].Handle, WM_SETREDRAW, false, 0); // have to stop the locked filterpoint from disapearing
                    // Redraw stays off for this point until MouseUp turns it back on.
                    mouseMoved = true;
                }

                if (!FilterPointData[index].Locked) // Always lock when dragging around
                    SetFilterLocked(index, true);

                // Ctrl alone changes Q. No modifier moves both gain and frequency, Shift alone
                // moves gain only, and Ctrl+Shift moves frequency only.
                var controlDown = (ModifierKeys & Keys.Control) == Keys.Control;
                var shiftDown = (ModifierKeys & Keys.Shift) == Keys.Shift;

                if (controlDown && !shiftDown) // Move up and down = q
                {
                    if (ptMouseDown.Y != e.Y)
                    {
                        var q = FilterPointData[index].Q;
                        var log = Math.Log10(q);
                        // Every pixel of upward movement adds 0.05 to log10(Q), so 20 pixels
                        // multiply Q by 10. For example, Q 1 becomes 10.
                        log += (ptMouseDown.Y - e.Y) * 0.05;

                        q = Math.Pow(10, log);

                        // Q is clamped between minQ and DELETED_QS[1].
                        if (q > DELETED_QS[1])
                        {
                            q = DELETED_QS[1];
                        }
                        else if (q < minQ)
                        {
                            q = minQ;
                        }

                        SetFilterQ(index, q);
                        Refresh();
                    }
                }
                else
                {
                    if (!shiftDown || !controlDown) // Move up and down = gain
                    {
                        // The cursor is converted to this panel's coordinates, because e is
                        // relative to the small point control that moves with the band.
                        var gain = CalcBandGainFromPos(PointToClient(Cursor.Position));

                        // Gain from dragging is limited to -24..0.
                        if (gain > 0)
                        {
                            gain = 0;
                        }
                        else if (gain < -24)
                        {
                            gain = -24;
                        }

                        if (gain != FilterPointData[index].Gain)
                            SetFilterGain(index, gain);
                    }
                    if (!shiftDown || controlDown) // Move left and right = freqency
                    {
                        // Frequency is clamped to the 20 Hz to 20 kHz span of the axis.
                        var freq = CalcBandFreqFromPos(PointToClient(Cursor.Position));

                        if (freq < 20)
                        {
                            freq = 20;
                        }
                        else if (freq > 20000)
                        {
                            freq = 20000;
                        }


                        if (freq != FilterPointData[index].Frequency)
                           SetFilterFrequency(index, freq);
                    }
                    Refresh();
                }
                // The Q step is measured from the last move, not from the original press, so Q
                // changes with each small movement.
                ptMouseDown = e.Location;
            }
        }

        private void DisplayFilterPoint_MouseUp(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                // Ends the drag even when the pointer never moved far enough to start one.
                mouseDown = false;
                var displayPoint = sender as DisplayFilterPoint;
                if (displayPoint != null)
                {
                    var pointIndex = displayPoint.Index;
                    // Turns redraw back on for the point control.
                    SendMessage(picFilterPoints[pointIndex].Handle, WM_SETREDRAW, true, 0);
                }
            }
        }

        /// <summary>
        /// Set up keybord buttons
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DisplayFilterPoint_KeyDown(object sender, KeyEventArgs e)
        {

            // Keys reach only the focused point control, which DisplayFilterPoint focuses on mouse
            // down.
            var displayPoint = sender as DisplayFilterPoint;
            var index = displayPoint.Index;

            int gain;
            switch (e.KeyCode)
            {
                case Keys.Down:
                    // Arrow keys move gain 1 dB within -24..0, and the result is truncated to an
                    // integer. For example, -3.6 with Down gives -4.6, which becomes -4.
                    gain = (int)Math.Max(FilterPointData[index].Gain - 1, -24);
                    SetFilterGain(index, gain);
                    Refresh();
                    break;
                case Keys.Up:
                    gain = (int)Math.Min(FilterPointData[index].Gain + 1, 0);
                    SetFilterGain(index, gain);
                    Refresh();
                    break;
                // Delete resets the band, just like the context menu's Delete Filter.
                case Keys.Delete:
                    DeleteFilter(index);
                    Refresh();
                    break;
            }
        }

        private static void DisplayFilterPoint_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            var key = e.KeyCode;
            // Up and Down would otherwise move focus between controls. Marking them as input keys
            // sends them to KeyDown.
            if (key == Keys.Up || key == Keys.Down)
                e.IsInputKey = true;
        }

        /// <summary>
        /// Set up to make points unselected when you to click the back ground
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void VELRINIXParametricEQPlotter_MouseDown(object sender, MouseEventArgs e)
        {
            // The setter raises FocusChanged only when a band was selected.
            SelectedFilter = FilterUnselected;
            // This call raises FocusChanged again, so listeners hear about it even when nothing
            // was selected before.
            OnFocusChanged(SelectedFilter);
            Refresh();
        }

        private void LockUnlockFilter(object sender, EventArgs e)
        {
            // Finds the band from the context menu's source control and toggles its lock.
            var menuItem = sender as MenuItem;
            var menu = menuItem.Parent as ContextMenu;
            var point = menu.SourceControl as DisplayFilterPoint;

            var index = point.Index;
            SetFilterLocked(index, !FilterPointData[index].Locked);
        }
        #endregion

        #endregion
    }

    /// <summary>
    /// Invisable filter that lives on freq response line
    /// </summary>
    public sealed class DisplayFilterPoint : Control
    {
        /// <summary>
        /// The plotter creates only Plot points. Display points get a different name and no tab
        /// stop.
        /// </summary>
        public enum PlotType
        {
            Plot,
            Display
        }

        /// <summary>
        /// An 11x11 transparent hit area. The plotter sets its Location so that it covers the
        /// band's drawn circle.
        /// </summary>
        public DisplayFilterPoint(int index, PlotType displayType)
        {
            SetStyle(ControlStyles.UserPaint | ControlStyles.SupportsTransparentBackColor | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
            Index = index;
            DisplayType = displayType;
            Width = Height = 11;
            BackColor = Color.Transparent;

            if (DisplayType == PlotType.Display)
            {
                Name = "DisplayFilter" + (index + 1);
                TabStop = false;
            }
            else
            {
                Name = "PlotFilter" + (index + 1);
                TabStop = true;
            }

            MouseDown += DisplayFilterPoint_MouseDown;
        }

        public PlotType DisplayType { get; set; }
        public int Index { get; set; }

        /// <summary>
        /// Paints nothing; OnPaint of VELRINIXParametricEQPlotter draws the circle at this
        /// control's location.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            // non visiable set of filters so dont paint
            return;
        }

        /// <summary>
        /// Taking focus on click sends later arrow and Delete keys to this point's KeyDown
        /// handlers.
        /// </summary>
        private void DisplayFilterPoint_MouseDown(object sender, MouseEventArgs e)
        {
            Focus(); 
        }
    }
}
