namespace style.net.lib {
    using System;
    using System.Drawing;
    using System.Collections;
    using System.Windows.Forms;


    /// <summary>
    /// control to visualize process goal and some status
    /// </summary>
    public class DimensionButton : System.Windows.Forms.UserControl {
        private System.ComponentModel.Container components;


        /// <summary>
        /// color of dimension button
        /// </summary>
        private Brush	m_BackBrush;

        /// <summary>
        /// level minimal value for level visible
        /// </summary>
        private double	m_dLevelMin;
        /// <summary>
        /// level maximal value for level visible
        /// </summary>
        private double	m_dLevelMax;
        /// <summary>
        /// level step for level visible
        /// </summary>
        private double	m_dLevelStep;
        /// <summary>
        /// the button count of horizonal
        /// </summary>
        private int		m_iButtonCountX;
        /// <summary>
        /// the button count of vertical
        /// </summary>
        private int		m_iButtonCountY;
        /// <summary>
        /// the button count
        /// </summary>
        private int		m_iButtonCount;
        /// <summary>
        /// the offset position of horizonal from mother control
        /// </summary>
        private int		m_iButtonOffsetX;
        /// <summary>
        /// the offset position of vertical from mother control
        /// </summary>
        private int		m_iButtonOffsetY;
        /// <summary>
        /// the width of broken line of vertical
        /// </summary>
        private int m_iSeparatorSizeX;
        /// <summary>
        /// the width of broken line of horizontal
        /// </summary>
        private int m_iSeparatorSizeY;
        /// <summary>
        /// the interval space of horizonal buttons
        /// </summary>
        private int m_iButtonIntervalX;
        /// <summary>
        /// the interval space of vertical buttons
        /// </summary>
        private int m_iButtonIntervalY;
	
        /// <summary>
        /// the button level values array.
        /// </summary>
        private double [] m_ArrayButtonLevel;
        /// <summary>
        /// the button tagged data array.
        /// </summary>
        private Boolean  [] m_ArrayButtonData;
		
        /// <summary>
        /// the button state array.
        /// </summary>
        private ClickButtonState  [] m_ArrayButtonState;
        /// <summary>
        /// the rectangle from graphics image array.
        /// </summary>
        private Rectangle  [] m_ArrayImageRect;
        /// <summary>
        /// the position attatched with the broken line for horizonal.
        /// </summary>
        private ArrayList m_ArraySeparatorPositionX;
        /// <summary>
        /// the position attatched with the broken line for vertical
        /// </summary>
        private ArrayList m_ArraySeparatorPositionY;
        /// <summary>
        /// the broken line rectangle array of horizonal.
        /// </summary>
        private Rectangle [] m_ArraySeparatorRectX;
        /// <summary>
        /// the broken line rectangle array of vertical.
        /// </summary>
        private Rectangle [] m_ArraySeparatorRectY;
		
        /// <summary>
        /// the light color off broken lines
        /// </summary>
        private Color m_ColorSeparatorLight;
        /// <summary>
        /// the shadow color off broken lines
        /// </summary>
        private Color m_ColorSeparatorShadow;
		
        /// <summary>
        /// use level or not
        /// </summary>
        private bool		m_bUseLevel;
        /// <summary>
        /// use level but level is minimal value or less
        /// </summary>
        private bool		m_bUseLevelMute;
        /// <summary>
        /// bitmap array for level visible
        /// </summary>
        private Bitmap [] m_BitmapUseLevel;
        /// <summary>
        /// mapping button from property of flag visible
        /// from property name to button array
        /// </summary>
        private Hashtable m_MapAttachedFlagPropertyToButton;
        /// <summary>
        /// mapping button from property of flag visible
        /// from button index to property name
        /// </summary>
        private ArrayList m_MapAttachedFlagButtonToProperty;
        /// <summary>
        /// mapping button from property of level visible
        /// </summary>
        private Hashtable m_MapAttachedLevelPropertyToButton;
        /// <summary>
        /// mapping button from property of level visible
        /// from button index to property name
        /// </summary>
        private ArrayList m_MapAttachedLevelButtonToProperty;
		
        /// <summary>
        /// the size of image for button drawing
        /// </summary>
        private Rectangle	m_rectButton;
        /// <summary>
        /// the drawing area for button
        /// </summary>
        private Rectangle [] m_ArrayButtonArea;
		
        /// <summary>
        /// the target of mouse click operation
        /// </summary>
        private IDimensionButtonIO	m_SendTarget;

        /// <summary>
        /// show broken line horizonal or not
        /// </summary>
        private Boolean m_bShowSeparatorX;
        /// <summary>
        /// show broken line vertical or not
        /// </summary>
        private Boolean m_bShowSeparatorY;
	
        /// <summary>
        /// Only the name and size are set here; Initialize must run before the control is painted
        /// or clicked, because all arrays are created there.
        /// </summary>
        public DimensionButton() {
            InitializeComponent();
        }
		
        /// <summary>
        /// initialize member variables.
        /// </summary>
        /// <param name="SendTarget">the target of mouse click operation</param>
        /// <param name="iButtonCountX">the button count of horizonal</param>
        /// <param name="iButtonCountY">the button count of vertical</param>
        public void	Initialize( IDimensionButtonIO SendTarget,
                               int iButtonCountX, int iButtonCountY ){
            // BackgroundImage must be set before this call. It is read as a strip of three equal
            // frames side by side; a 90 px wide image gives 30 px frames.
            m_rectButton
                = new Rectangle( 0, 0, BackgroundImage.Width/3, BackgroundImage.Height );
            m_BackBrush = new SolidBrush( BackColor );
				
            // Frame 0 is drawn for off, 1 for on, 2 while pressed (see GetButtonBitmapIndex).
            m_ArrayImageRect = new Rectangle[3];
            m_ArrayImageRect[0] = new Rectangle(
                0, 0, m_rectButton.Width, m_rectButton.Height );
            m_ArrayImageRect[1] = new Rectangle(
                m_rectButton.Width, 0, m_rectButton.Width, m_rectButton.Height );
            m_ArrayImageRect[2] = new Rectangle(
                m_rectButton.Width*2, 0, m_rectButton.Width, m_rectButton.Height );
				
            m_iButtonCountX = 0;
            m_iButtonCountY = 0;
            m_iButtonCount = 0;
            // Layout defaults are reset on every call, so offset, interval and separator setters
            // must be called after Initialize and followed by FormalizeButtonPosition.
            m_iButtonOffsetX = 8;
            m_iButtonOffsetY = 8;
            m_iButtonIntervalX = 2;
            m_iButtonIntervalY = 2;
            m_iSeparatorSizeX = 4;
            m_iSeparatorSizeY = 4;
			
            m_ArraySeparatorPositionX = new ArrayList();
            m_ArraySeparatorPositionY = new ArrayList();
            m_bUseLevel = false;
            m_bUseLevelMute = true;
            m_dLevelMin = -999.0;
            m_dLevelMax = 0.0;
            m_dLevelStep = 0.5;
            m_MapAttachedFlagPropertyToButton = null;
            m_MapAttachedFlagButtonToProperty = null;
            m_MapAttachedLevelPropertyToButton = null;
            m_MapAttachedLevelButtonToProperty = null;
            m_ColorSeparatorLight = Color.Gray;
            m_ColorSeparatorShadow = Color.Black;
            // Handlers are added on every call, so calling Initialize again subscribes them a
            // second time.
            MouseUp += new MouseEventHandler( OnMouseUp );
            MouseDown += new MouseEventHandler( OnMouseDown );
            MouseLeave += new EventHandler( OnMouseLeave );
            MouseMove += new MouseEventHandler( OnMouseMove );
			
            m_SendTarget = SendTarget;
            m_iButtonCountX = iButtonCountX;
            m_iButtonCountY = iButtonCountY;
            // Buttons are stored row-major: index = y*countX + x. A 4x2 grid has 8 buttons, and
            // the button at column 1, row 1 is index 5.
            m_iButtonCount = m_iButtonCountX*m_iButtonCountY;
            // initialize array of button data
            m_ArrayButtonArea = new Rectangle[m_iButtonCount];
            // Lays out with no separators, since the lists are still empty. Separators inserted
            // later take effect only after FormalizeButtonPosition is called again.
            FormalizeButtonPosition();
            m_ArrayButtonData = new Boolean[m_iButtonCount];
            m_ArrayButtonState = new ClickButtonState[m_iButtonCount];
            // Must follow the state array allocation, because ClearButtonState walks that array.
            ClearButtonState( ClickButtonState.Normal );
			
            m_MapAttachedFlagPropertyToButton = new Hashtable();
            m_MapAttachedFlagButtonToProperty = new ArrayList();
            for( int i = 0; i < m_iButtonCount; i++ ) {
                // Placeholder, so every button index has a slot. OnMouseUp skips only null, so a
                // button never attached still reports this single-space name to the owner.
                m_MapAttachedFlagButtonToProperty.Add( " " );
            }
			
            m_MapAttachedLevelPropertyToButton = new Hashtable();
            m_MapAttachedLevelButtonToProperty = new ArrayList();
			
            m_ArraySeparatorPositionX.Clear();
            m_ArraySeparatorPositionY.Clear();
        }
        /// <summary>
        /// initialize member variables.
        /// </summary>
        /// <param name="SendTarget">the target of mouse click operation</param>
        /// <param name="iButtonCountX">the button count of horizonal</param>
        /// <param name="iButtonCountY">the button count of vertical</param>
        /// <param name="bUseLevelMute">use mute or not</param>
        /// <param name="dLevelMin">level minimal value for level visible</param>
        /// <param name="dLevelMax">level maximal value for level visible</param>
        /// <param name="dLevelStep">level step for level visible</param>
        public void	Initialize( IDimensionButtonIO SendTarget,
                               int iButtonCountX, int iButtonCountY,
                               bool bUseLevelMute,
                               double dLevelMin, double dLevelMax, double dLevelStep ){
            // Level slots are filled only by this overload. AttachLevelToButton, SetLevelValue and
            // level painting all need it rather than the three-argument form.
            Initialize( SendTarget, iButtonCountX, iButtonCountY );
            m_ArrayButtonLevel = new double[m_iButtonCount];
            for( int i = 0; i < m_iButtonCount; i++ ) {
                m_MapAttachedLevelButtonToProperty.Add( " " );
            }
			
            m_bUseLevel = true;
            m_bUseLevelMute = bUseLevelMute;
			
            m_dLevelMin = dLevelMin;
            m_dLevelMax = dLevelMax;
            m_dLevelStep = dLevelStep;
            Brush	brCount = new SolidBrush( Color.FromArgb( 32, 32, 48 ) );
            // One text bitmap per step plus two extra slots. With min -60, max 0 and step 0.5 this
            // gives 120 + 2 = 122. With mute, slot 0 is the "-" image and slots 1..121 show -60.0
            // up to 0.0. Without mute, slots 0..121 show -60.0 up to 0.5.
            int iBitmapCount
                = (int)((m_dLevelMax - m_dLevelMin) / dLevelStep) + 2;
            m_BitmapUseLevel = new Bitmap[iBitmapCount];
            int iStart;
            if( m_bUseLevelMute ) {
                m_BitmapUseLevel[0]
                    = new Bitmap( BackgroundImage.Width, BackgroundImage.Height );
                Graphics	graphTempEx
                    = Graphics.FromImage( m_BitmapUseLevel[0] );
                graphTempEx.DrawImage( BackgroundImage, 0, 0 );
                // The same text goes on all three frames, so whichever state frame is chosen shows
                // the value.
                graphTempEx.DrawString( "  -  ", Font, brCount,
                                       m_ArrayImageRect[0].X+2, m_ArrayImageRect[0].Y+2 );
                graphTempEx.DrawString( "  -  ", Font, brCount,
                                       m_ArrayImageRect[1].X+2, m_ArrayImageRect[1].Y+2 );
                graphTempEx.DrawString( "  -  ", Font, brCount,
                                       m_ArrayImageRect[2].X+2, m_ArrayImageRect[2].Y+2 );
                iStart = 1;
            } else {
                iStart = 0;
            }
            double dValue;
            for( dValue = dLevelMin;
                 iStart < iBitmapCount;
                 iStart++, dValue += dLevelStep ){
                m_BitmapUseLevel[iStart]
                    = new Bitmap( BackgroundImage.Width, BackgroundImage.Height );
                Graphics	graphTempEx = Graphics.FromImage( m_BitmapUseLevel[iStart] );
                graphTempEx.DrawImage( BackgroundImage, 0, 0 );
                // property string data of dValue is for desplaying string
                string strData = string.Format( "{0:F1}", dValue );
                // Left-pads to 5 characters so labels line up, e.g. "-6.5" becomes " -6.5". Longer
                // strings such as "-100.0" are left as they are.
                if( strData.Length < 5 ) {
                    for( int i = 5-strData.Length; i > 0; i-- ) {
                        strData = " " + strData;
                    }
                }
                graphTempEx.DrawString( strData, Font, brCount,
                                       m_ArrayImageRect[0].X+2, m_ArrayImageRect[0].Y+2 );
                graphTempEx.DrawString( strData, Font, brCount,
                                       m_ArrayImageRect[1].X+2, m_ArrayImageRect[1].Y+2 );
                graphTempEx.DrawString( strData, Font, brCount,
                                       m_ArrayImageRect[2].X+2, m_ArrayImageRect[2].Y+2 );
            }
        }
		
        /// <summary>
        /// return index position of iData from ArrayTarget.
        /// </summary>
        /// <param name="iData">target data to search</param>
        /// <param name="ArrayTarget">broken line position attatched array</param>
        /// <returns>index of broken line position,
        /// if don't have iData, return -1</returns>
        public int	IndexInArraySeparator( int iData, ArrayList ArrayTarget ){
            int iReturn = -1;
            for( int i = 0; i < ArrayTarget.Count; i++ ){
                // The lists must hold only boxed ints; any other type fails this unboxing cast.
                // Returns the first match.
                if( iData == (int)ArrayTarget[i] ){
                    iReturn = i;
                    break;
                }
            }
            return	iReturn;
        }
		
        /// <summary>
        /// calculate the position of buttons and broken lines.
        /// </summary>
        public void	FormalizeButtonPosition(){
            // The rectangle arrays are rebuilt to match the inserted positions. Entries for a
            // position with no matching row or column keep zero size and are skipped when drawing.
            m_ArraySeparatorRectX = new Rectangle[m_ArraySeparatorPositionX.Count];
            m_ArraySeparatorRectY = new Rectangle[m_ArraySeparatorPositionY.Count];
            int x, y, iLeft;
			
            int iTop = m_iButtonOffsetY;
            int iIndex, l, i;
			
            // calculate vertical
            for( y = 0; y < m_iButtonCountY; y++ ) {
                iLeft = m_iButtonOffsetX;
                l = y*m_iButtonCountX;
                // A separator listed for row y sits above that row and pushes it and every later
                // row down by the separator height. Only Y and Height are known here; X and Width
                // are set after the control width is fixed.
                if( m_ArraySeparatorPositionY.Contains(y) ) {
                    i = IndexInArraySeparator( y, m_ArraySeparatorPositionY );
                    if( i >= 0 ) {
                        m_ArraySeparatorRectY[i].Y = iTop;
                        m_ArraySeparatorRectY[i].Height = m_iSeparatorSizeY;
                    }
                    iTop += m_iSeparatorSizeY;
                }
				
                // calculate horizonal
                for( x = 0; x < m_iButtonCountX; x++ ) {
                    iIndex = l + x;
                    // Same for columns. With offset 8, 30 px buttons, interval 2 and a separator
                    // before column 2: column 0 is at 8, column 1 at 40, the separator at 72..76,
                    // column 2 at 76. Every row restarts at the offset, so a column separator gets
                    // the same X on each row.
                    if( m_ArraySeparatorPositionX.Contains(x) ) {
                        // Duplicate positions resolve to the first entry, so later duplicates stay
                        // zero-sized and are not drawn. The gap is still added only once.
                        i = IndexInArraySeparator( x, m_ArraySeparatorPositionX );
                        if( i >= 0 ) {
                            m_ArraySeparatorRectX[i].X = iLeft;
                            m_ArraySeparatorRectX[i].Width = m_iSeparatorSizeX;
                        }
                        iLeft += m_iSeparatorSizeX;
                    }
                    m_ArrayButtonArea[iIndex]
                        = new Rectangle( iLeft, iTop, m_rectButton.Width, m_rectButton.Height );
                    iLeft += m_iButtonIntervalX;
                    iLeft += m_rectButton.Width;
                }
                iTop += m_iButtonIntervalY;
                iTop += m_rectButton.Height;
            }
			
            // set instance member variables
            Rectangle	rcLast	= m_ArrayButtonArea[m_iButtonCount-1];
            // Setting Width and Height resizes the control itself to the grid plus the offset
            // margin on the right and bottom.
            Width	= rcLast.Right+m_iButtonOffsetX;
            Height	= rcLast.Bottom+m_iButtonOffsetY;
			
            // Row separators span the whole control width from the left edge; column separators
            // span the whole height below.
            for( l = 0; l < m_ArraySeparatorRectY.Length; l++ ) {
                m_ArraySeparatorRectY[l].X = 0;
                m_ArraySeparatorRectY[l].Width = Width;
            }
			
            for( l = 0; l < m_ArraySeparatorRectX.Length; l++ ) {
                m_ArraySeparatorRectX[l].Y = 0;
                m_ArraySeparatorRectX[l].Height = Height;
            }
        }
		
        /// <summary>
        /// attach button by property of  boolean status.
        /// </summary>
        /// <param name="iButtonIndex"> the button index</param>
        /// <param name="strPropertyName">the property name for attaching</param>
        /// <returns>true is success, false is fail</returns>
        public bool	AttachFlagToButton( int iButtonIndex, string strPropertyName ){
            // The maps are null until Initialize runs, so attaching before Initialize returns
            // false.
            if( null == m_MapAttachedFlagPropertyToButton
                || null == m_MapAttachedFlagButtonToProperty ){
                return	false;
            }
            if( iButtonIndex < 0 || iButtonIndex >= m_iButtonCount ) {
                return	false;
            }
            // Hashtable.Add throws on a duplicate or null name, so each name can be attached to
            // only one button. Re-attaching a button overwrites only the reverse entry below.
            m_MapAttachedFlagPropertyToButton.Add( strPropertyName, iButtonIndex );
            m_MapAttachedFlagButtonToProperty[iButtonIndex] = string.Copy( strPropertyName );
            return	true;
        }
        /// <summary>
        /// attach button by property of  double level value.
        /// </summary>
        /// <param name="iButtonIndex"> the button index</param>
        /// <param name="strPropertyName">the property name for attaching</param>
        /// <returns>true is success, false is fail</returns>
        public bool	AttachLevelToButton( int iButtonIndex, string strPropertyName ){
            if( null == m_MapAttachedLevelPropertyToButton
                || null == m_MapAttachedLevelButtonToProperty ){
                return	false;
            }
            if( iButtonIndex < 0 || iButtonIndex >= m_iButtonCount ) {
                return	false;
            }
            // Throws if the level overload of Initialize was not used, because the reverse list
            // then has no slot for this index.
            m_MapAttachedLevelPropertyToButton.Add( strPropertyName, iButtonIndex );
            m_MapAttachedLevelButtonToProperty[iButtonIndex] = string.Copy( strPropertyName );
            return	true;
        }
        public int	GetButtonOffsetX(){
            return	m_iButtonOffsetX;
        }
        public int	GetButtonOffsetY(){
            return	m_iButtonOffsetY;
        }
        public void	SetButtonOffsetX( int iOffsetX ){
            m_iButtonOffsetX = iOffsetX;
        }
        public void	SetButtonOffsetY( int iOffsetY ){
            m_iButtonOffsetY = iOffsetY;
        }
        public int	GetButtonIntervalX(){
            return	m_iButtonIntervalX;
        }
        public int	GetButtonIntervalY(){
            return	m_iButtonIntervalY;
        }
        public void	SetButtonInterval( int iInterval ){
            SetButtonIntervalX( iInterval );
            SetButtonIntervalY( iInterval );
        }
        public void	SetButtonIntervalX( int iInterval ){
            m_iButtonIntervalX = iInterval;
        }
        public void	SetButtonIntervalY( int iInterval ){
            m_iButtonIntervalY = iInterval;
        }
        public void	SetSeparatorSizeX( int iWidth ){
            m_iSeparatorSizeX = iWidth;
        }
        public void	SetSeparatorSizeY( int iWidth ){
            m_iSeparatorSizeY = iWidth;
        }
        public void	SetSeparatorSize( int iWidth, int iHeight ){
            m_iSeparatorSizeX = iWidth;
            m_iSeparatorSizeY = iHeight;
        }
        public void	SetSeparatorColor( Color LightColor, Color ShadowColor ){
            m_ColorSeparatorLight = LightColor;
            m_ColorSeparatorShadow = ShadowColor;
        }
        public void	SetShowSeparator( bool bShow ){
            SetShowSeparatorX( bShow );
            SetShowSeparatorY( bShow );
        }
        public void	SetShowSeparatorX( bool bShow ){
            m_bShowSeparatorX = bShow;
        }
        public void	SetShowSeparatorY( bool bShow ){
            m_bShowSeparatorY = bShow;
        }
        public int	GetSeparatorCountX(){
            return  m_ArraySeparatorPositionX.Count;
        }
        public int	GetSeparatorCountY(){
            return	m_ArraySeparatorPositionY.Count;
        }
        public Rectangle	GetSeparatorPositionX( int iIndex ){
            // The bound is the position list, but the rectangles are sized at the last
            // FormalizeButtonPosition, so call that after inserting.
            if( iIndex < 0 || iIndex >= m_ArraySeparatorPositionX.Count ){
                return	new Rectangle( 0, 0, 0, 0 );
            }
            return	m_ArraySeparatorRectX[iIndex];
        }
        public Rectangle	GetSeparatorPositionY( int iIndex ){
            if( iIndex < 0 || iIndex >= m_ArraySeparatorPositionY.Count ){
                return	new Rectangle( 0, 0, 0, 0 );
            }
            return	m_ArraySeparatorRectY[iIndex];
        }
        /// <summary>
        /// Adds the same index on both axes.
        /// </summary>
        public void	InsertSeparator( int iIndex ){
            InsertSeparatorX( iIndex );
            InsertSeparatorY( iIndex );
        }
        /// <summary>
        /// Places a separator before the button column with this index. An index with no column
        /// gets a zero rectangle and is not drawn.
        /// </summary>
        public void	InsertSeparatorX( int iIndex ){
            m_ArraySeparatorPositionX.Add( iIndex );
        }
        public void	InsertSeparatorY( int iIndex ){
            m_ArraySeparatorPositionY.Add( iIndex );
        }
        public int	GetButtonCount(){
            return	m_iButtonCount;
        }
        public int	GetButtonCountX(){
            return	m_iButtonCountX;
        }
        public int	GetButtonCountY(){
            return	m_iButtonCountY;
        }
		
        /// <summary>
        /// get button index from positon.
        /// </summary>
        /// <param name="iX">position x</param>
        /// <param name="iY">position y</param>
        /// <returns>index of button arrya,
        /// if don't have index, return -1.</returns>
        public int	GetButtonIndexfromPosition( int iX, int iY ){
            int i;
            int iReturn = -1;
            for( i = 0; i < m_ArrayButtonArea.Length; i++ ) {
                // The bounds test includes Right and Bottom, which lie one pixel past the button.
                // With interval 0, adjacent buttons share an edge pixel and the lower index wins.
                if( m_ArrayButtonArea[i].Left <= iX
                    && m_ArrayButtonArea[i].Right >= iX
                    && m_ArrayButtonArea[i].Top <= iY
                    && m_ArrayButtonArea[i].Bottom >= iY ) {
                    iReturn = i;
                    break;
                }
            }
            return	iReturn;
        }
		
        /// <summary>
        /// get button index from clicking.
        /// </summary>
        /// <returns>index of button arrya,
        /// if don't have index, return -1.</returns>
        public int	GetButtonIndexfromClickStatePush(){
            int i;
            int iReturn = -1;
            for( i = 0; i < m_ArrayButtonState.Length; i++ ) {
                if( m_ArrayButtonState[i] == ClickButtonState.PushButton ){
                    iReturn = i;
                    break;
                }
            }
            return	iReturn;
        }
		
        /// <summary>
        /// handler when mouse down
        /// </summary>
        /// <param name="Sender">event sender</param>
        /// <param name="Event">event data</param>
        private void	OnMouseDown( object Sender, MouseEventArgs Event ){
            // Clearing first keeps at most one button in the pushed state, which
            // GetButtonIndexfromClickStatePush relies on.
            ClearButtonState( ClickButtonState.Normal );
            int iIndex = GetButtonIndexfromPosition( Event.X, Event.Y );
            if( iIndex >= 0 ) {
                switch( Event.Button ){
                    case MouseButtons.Left:
                    {
                        m_ArrayButtonState[iIndex]
                            = ClickButtonState.PushButton;
                        RefreshfromButtonIndex( iIndex );
                        break;
                    }
                    // The right button marks the push without a refresh, so the pressed frame
                    // appears only when that area is next repainted.
                    case MouseButtons.Right:
                    {
                        m_ArrayButtonState[iIndex]
                            = ClickButtonState.PushButton;
                        break;
                    }
                    default:
						
                        break;
                }
            }
        }
		
        /// <summary>
        /// handler when mouse up
        /// </summary>
        /// <param name="Sender">event sender</param>
        /// <param name="Event">event data</param>
        private void	OnMouseUp( object Sender, MouseEventArgs Event ){
            int	iPushButtonIndex = GetButtonIndexfromClickStatePush();
			
            if( iPushButtonIndex >= 0 ) {
                int	iPositionIndex
                    = GetButtonIndexfromPosition( Event.X, Event.Y );
                // A click counts only if the release lands on the same button that was pressed.
                if( iPositionIndex == iPushButtonIndex ){
                    if( null != m_SendTarget ){
                        // check clicking button
                        // get property name what be attached.
                        string	strFlagName;
                        // The lists can be shorter than the button count (the level list is empty
                        // in the flag-only form); a missing slot is treated as no name.
                        if( m_MapAttachedFlagButtonToProperty.Count
                            > iPushButtonIndex ) {
                            strFlagName
                                = (string)m_MapAttachedFlagButtonToProperty[iPushButtonIndex];
                        } else {
                            strFlagName = null;
                        }
                        string	strLevelName;
                        if( m_MapAttachedLevelButtonToProperty.Count
                            > iPushButtonIndex ) {
                            strLevelName
                                = (string)m_MapAttachedLevelButtonToProperty[iPushButtonIndex];
                        } else {
                            strLevelName = null;
                        }
						
                        switch( Event.Button ){
                            case MouseButtons.Left:
                            {
                                // Only the negated copy is sent; the stored flag is left
                                // unchanged. The displayed state changes only when the owner calls
                                // SetFlagValue back.
                                Boolean	bData
                                    = m_ArrayButtonData[iPushButtonIndex];
                                bData = !bData;
                                if( null != strFlagName ) {
                                    m_SendTarget.OnChangeButtonState(
                                        strFlagName, bData );
                                }
                                break;
                            }
                            case MouseButtons.Right:
                            {
                                // A button attached to both a flag and a level reports a right
                                // click twice, once per name.
                                if( null != strFlagName ) {
                                    m_SendTarget.OnClickRightButton(
                                        strFlagName );
                                }
                                if( null != strLevelName ) {
                                    m_SendTarget.OnClickRightButton(
                                        strLevelName );
                                }
                                break;
                            }
                            default:
								
                                break;
                        }
                    }
                }
            }
            ClearButtonState( ClickButtonState.Normal );
        }
		
        /// <summary>
        /// handler when mouse leave
        /// </summary>
        /// <param name="Sender">event sender</param>
        /// <param name="Event">event data</param>
        private void	OnMouseLeave( object Sender, EventArgs Event ){
            ClearButtonState( ClickButtonState.Normal );
            RefreshfromButtonIndex( -1 );
        }
		
        /// <summary>
        /// handler when mouse move
        /// </summary>
        /// <param name="Sender">event sender</param>
        /// <param name="Event">event data</param>
        private void	OnMouseMove( object Sender, MouseEventArgs Event ){
            int	iPushButtonIndex;
            int	iPositionIndex;
            Boolean	bSamePush = false;
            iPushButtonIndex = GetButtonIndexfromClickStatePush();
            if( iPushButtonIndex >= 0 ) {
                iPositionIndex
                    = GetButtonIndexfromPosition( Event.X, Event.Y );
                if( iPositionIndex == iPushButtonIndex ){
                    bSamePush = true;
                }
            }
            // Runs when no button is pushed or the pointer has left the pushed one. Moving back
            // over it does not re-push, so the later release sends nothing.
            if( !bSamePush ){
                ClearButtonState( ClickButtonState.Normal );
                // Redraws the previously pushed button unpressed; -1 is ignored.
                RefreshfromButtonIndex( iPushButtonIndex );
            }
        }
		
        /// <summary>
        /// clear button state to newstate
        /// </summary>
        /// <param name="NewState">new button state</param>
        public void	ClearButtonState( ClickButtonState NewState ){
            for( int i = 0; i < m_ArrayButtonState.Length; i++ ) {
                m_ArrayButtonState[i] = NewState;
            }
        }
		
        /// <summary>
        /// get image index for bitmap array from level value.
        /// </summary>
        /// <param name="dData">target level value</param>
        /// <returns>image array index</returns>
        public int	GetImageIndexfromLevelValue( double dData ){
            // Below min, mute selects the "-" image in slot 0; without mute the value is clamped
            // to min. Above max it is always clamped to max.
            if( dData < m_dLevelMin ){
                if( m_bUseLevelMute ) {
                    return	0;
                }
                dData = m_dLevelMin;
            }else if( dData > m_dLevelMax ) {
                dData = m_dLevelMax;
            }
				
            // Level to bitmap slot. With min -60, step 0.5 and mute on, -12.3 gives 47.7 / 0.5 =
            // 95.4, which truncates to 95, and the shift below makes it 96. dData is never below
            // min here, so truncation acts as a floor.
            double	dIdx	= (dData-m_dLevelMin)/m_dLevelStep;
            int	iIdx	= (int)dIdx;
            // Skips past the "-" image that occupies slot 0 when mute is on.
            if( m_bUseLevelMute ) {
                iIdx++;
            }
            return	iIdx;
        }
		
        /// <summary>
        /// move the button position.
        /// </summary>
        /// <param name="iButtonIndexX">button index for horizonal</param>
        /// <param name="iButtonIndexY">button index for vertical</param>
        /// <param name="iOffsetX">offset position for horizonal</param>
        /// <param name="iOffsetY">offset position for vertical</param>
        public void	MoveButtonPosition( int iButtonIndexX, int iButtonIndexY,
                                       int iOffsetX, int iOffsetY ){
            if( iButtonIndexY < 0 || iButtonIndexY >= m_iButtonCountY ) {
                return;
            }
            if( iButtonIndexX < 0 || iButtonIndexX >= m_iButtonCountX ){
                return;
            }
            // Uses the same row-major index as the layout. The change is discarded by the next
            // FormalizeButtonPosition, and the control size is not recomputed.
            int	iIndex	= iButtonIndexY*m_iButtonCountX + iButtonIndexX;
            m_ArrayButtonArea[iIndex].X	+= iOffsetX;
            m_ArrayButtonArea[iIndex].Y	+= iOffsetY;
        }
		
        /// <summary>
        /// set the button position.
        /// </summary>
        /// <param name="iButtonIndexX">button index for horizonal</param>
        /// <param name="iButtonIndexY">button index for vertical</param>
        /// <param name="iX">position x</param>
        /// <param name="iY">position y</param>
        public void	SetButtonPosition( int iButtonIndexX, int iButtonIndexY,
                                      int iX, int iY ){
            if( iButtonIndexY < 0 || iButtonIndexY >= m_iButtonCountY ) {
                return;
            }
            if( iButtonIndexX < 0 || iButtonIndexX >= m_iButtonCountX ){
                return;
            }
            int	iIndex	= iButtonIndexY*m_iButtonCountX + iButtonIndexX;
            // Hit testing and painting use the new position at once; FormalizeButtonPosition
            // overwrites it.
            m_ArrayButtonArea[iIndex].X	= iX;
            m_ArrayButtonArea[iIndex].Y	= iY;
        }
		
        /// <summary>
        /// get button position from  index for horizonal and vertical
        /// </summary>
        /// <param name="iX">button index for horizonal</param>
        /// <param name="iY">button index for vertical</param>
        /// <returns></returns>
        public Rectangle	GetButtonRect( int iX, int iY ){
            Rectangle ret = new Rectangle(0, 0, 0, 0);
			
            // Out-of-range cells return an empty rectangle rather than throwing.
            if( iY < 0 || iY >= m_iButtonCountY ) {
                return ret;
            }
            if( iX < 0 || iX >= m_iButtonCountX ){
                return ret;
            }
            int	iIndex	= iY*m_iButtonCountX + iX;

            ret = new Rectangle( m_ArrayButtonArea[iIndex].X,
                             m_ArrayButtonArea[iIndex].Y,
                             m_ArrayButtonArea[iIndex].Width,
                             m_ArrayButtonArea[iIndex].Height );
			
            return ret;
        }
		
        /// <summary>
        /// get button position by property name
        /// </summary>
        /// <param name="strAttachedPropertyName">property name</param>
        /// <returns></returns>
        public Rectangle	GetButtonRect( string strAttachedPropertyName ){
            Rectangle ret = new Rectangle(0, 0, 0, 0);
            int	iIndex	= -1;
			
            // If a name is attached as both flag and level, the flag mapping wins. An unknown name
            // returns an empty rectangle.
            if( m_MapAttachedFlagPropertyToButton.Contains( strAttachedPropertyName ) ){
                iIndex = (int)m_MapAttachedFlagPropertyToButton[strAttachedPropertyName];
            }else if( m_MapAttachedLevelPropertyToButton.Contains( strAttachedPropertyName ) ){
                iIndex = (int)m_MapAttachedLevelPropertyToButton[strAttachedPropertyName];
            }
			
            if( iIndex >= 0 ) {
                ret = new Rectangle( m_ArrayButtonArea[iIndex].X,
                                    m_ArrayButtonArea[iIndex].Y,
                                    m_ArrayButtonArea[iIndex].Width,
                                    m_ArrayButtonArea[iIndex].Height );
            }
            return ret;
        }
		
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing ){
            if( disposing ){
                if(components != null){
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }
		
        /// <summary>
        /// set control name and size
        /// </summary>
        private void			InitializeComponent(){
            // 
            // DimensionButton
            // 
            Name = "DimensionButton";
            Size = new System.Drawing.Size(80, 16);
        }
		
        /// <summary>
        /// drawing broken lines on back ground.
        /// </summary>
        /// <param name="Graphic">instance of Graphics</param>
        protected void	DrawSeparator( Graphics	Graphic ){
            Pen	penLight		= new Pen( m_ColorSeparatorLight, 1 );
            Pen	penShadow		= new Pen( m_ColorSeparatorShadow, 1 );
			
            int	iCenter;
            if( m_bShowSeparatorX ){
                foreach( Rectangle rectTemp in m_ArraySeparatorRectX ){
                    if( 0 != rectTemp.Width ){
                        // The vertical line is etched: the light line at the centre and the shadow
                        // one pixel left. A separator at X 72, width 4 gives the light line at 74
                        // and the shadow at 73.
                        iCenter = (rectTemp.Left + rectTemp.Right) / 2;
                        Graphic.DrawLine( penLight,
                                         iCenter, rectTemp.Top, iCenter, rectTemp.Bottom );
                        Graphic.DrawLine( penShadow,
                                         iCenter-1, rectTemp.Top, iCenter-1, rectTemp.Bottom );
                    }
                }
            }
            if( m_bShowSeparatorY ){
                foreach( Rectangle rectTemp in m_ArraySeparatorRectY ){
                    if( 0 != rectTemp.Height ){
                        iCenter = (rectTemp.Top + rectTemp.Bottom) / 2;
                        // For rows the light line is one pixel above the centre and the shadow is
                        // on it.
                        Graphic.DrawLine( penLight,
                                         rectTemp.Left, iCenter-1, rectTemp.Right, iCenter-1 );
                        Graphic.DrawLine( penShadow,
                                         rectTemp.Left, iCenter, rectTemp.Right, iCenter );
                    }
                }
            }
        }
		
        /// <summary>
        /// drawing back ground
        /// </summary>
        /// <param name="pevent">instance of PaintEventArgs</param>
        protected override void OnPaintBackground( PaintEventArgs pevent ){
            // Fills only the invalidated area with BackColor.
            pevent.Graphics.FillRectangle( new SolidBrush( BackColor ), pevent.ClipRectangle );
        }
		
        /// <summary>
        /// drawing buttons
        /// </summary>
        /// <param name="e">instance of PaintEventArgs</param>
        protected override void OnPaint( PaintEventArgs e ){
            int	iButtonIndexEx;
            int	x, y, iRowStart, iIndex;
            Rectangle	rectButtonEx;

            Graphics	graphMain = e.Graphics;
            switch( m_bUseLevel ){
                case false:
                default:
                    // not use leve
                    for( y = 0; y < m_iButtonCountY; y++ ){
                        iRowStart = y*m_iButtonCountX;
                        for( x = 0; x < m_iButtonCountX; x++ ){
                            iIndex = iRowStart+x;
                            rectButtonEx = m_ArrayButtonArea[iIndex];
                            if( e.ClipRectangle.Contains( rectButtonEx )
                                || e.ClipRectangle.IntersectsWith( rectButtonEx ) ){
                                iButtonIndexEx = GetButtonBitmapIndex( iIndex );
                                graphMain.DrawImage( BackgroundImage,
                                                    rectButtonEx.Left,
                                                    rectButtonEx.Top,
                                                    m_ArrayImageRect[iButtonIndexEx],
                                                    GraphicsUnit.Pixel );
                            }
                        }
                    }
                    break;
                case true:
                    // use level
                    for( y = 0; y < m_iButtonCountY; y++ ){
                        iRowStart = y*m_iButtonCountX;
                        for( x = 0; x < m_iButtonCountX; x++ ){
                            iIndex = iRowStart+x;
                            rectButtonEx = m_ArrayButtonArea[iIndex];
                            if( e.ClipRectangle.Contains( rectButtonEx )
                                || e.ClipRectangle.IntersectsWith( rectButtonEx ) ){
                                iButtonIndexEx = GetButtonBitmapIndex( iIndex );
                                // Level mode draws from the prebuilt text bitmap for the value;
                                // the source rectangle still selects the state frame.
                                graphMain.DrawImage(
                                    m_BitmapUseLevel[GetImageIndexfromLevelValue(
                                        m_ArrayButtonLevel[iIndex] )],
                                    rectButtonEx.Left,
                                    rectButtonEx.Top,
                                    m_ArrayImageRect[iButtonIndexEx],
                                    GraphicsUnit.Pixel );
                            }
                        }
                    }
                    break;
            }
            // Separators are drawn after the buttons so they overlay any overlap.
            DrawSeparator( graphMain );
            base.OnPaint(e);
        }
		
        /// <summary>
        /// get bitmap index from button index.
        /// </summary>
        /// <param name="iButtonIndex">the button index</param>
        /// <returns>the bitmap index</returns>
        protected int	GetButtonBitmapIndex( int iButtonIndex ){
            int	iIndex = 0;
            switch( m_ArrayButtonState[iButtonIndex] ){
                case ClickButtonState.Normal:
                {
                    Boolean	bFlag = m_ArrayButtonData[iButtonIndex];
                    if( !bFlag ){
                        iIndex = 0;
                    } else if( bFlag ){
                        iIndex = 1;
                    }
                    break;
                }
                // Floating is drawn the same as Normal.
                case ClickButtonState.Floating:
                {
                    Boolean	bFlag = m_ArrayButtonData[iButtonIndex];
                    if( !bFlag ){
                        iIndex = 0;
                    } else if( bFlag ){
                        iIndex = 1;
                    }
                    break;
                }
                case ClickButtonState.PushButton:
                {
                    // A pushed button always shows frame 2, whatever its flag.
                    Boolean	bFlag = m_ArrayButtonData[iButtonIndex];
                    if( !bFlag ){
                        iIndex = 2;
                    } else if( bFlag ){
                        iIndex = 2;
                    }
                    break;
                }
            }
            return	iIndex;
        }

        /// <summary>
        /// update refreshing
        /// </summary>
        /// <param name="iButtonIndex">update button index</param>
        public void	RefreshfromButtonIndex( int iButtonIndex ){
            if( iButtonIndex >= 0 && iButtonIndex < m_iButtonCount ){
                // false leaves child controls out of the invalidation; indexes outside the grid
                // are ignored.
                Invalidate( m_ArrayButtonArea[iButtonIndex], false );
            }
        }
		
        /// <summary>
        /// set level value to button.
        /// </summary>
        /// <param name="iButtonIndex">button index</param>
        /// <param name="dData">level value</param>
        public void	SetLevelValue( int iButtonIndex, double dData ){
            if( iButtonIndex < 0 || iButtonIndex >= m_iButtonCount ){
                return;
            }
            // Valid only after the level overload of Initialize, which allocates this array. Until
            // set, a level reads as 0.0.
            m_ArrayButtonLevel[iButtonIndex] = dData;
            RefreshfromButtonIndex( iButtonIndex );
        }
		
        /// <summary>
        /// set level value to button.
        /// </summary>
        /// <param name="strPropertyName">button property name</param>
        /// <param name="dData">level value</param>
        public void	SetLevelValue( string strPropertyName, double dData ){
            // An unknown name leaves the index at -1, which the index overload ignores.
            int iButtonIndex = -1;
            if( m_MapAttachedLevelPropertyToButton.Contains( strPropertyName ) ){
                iButtonIndex
                    = (int)m_MapAttachedLevelPropertyToButton[strPropertyName];
            }
            SetLevelValue( iButtonIndex, dData );
        }
		
        /// <summary>
        /// set status flag value to button.
        /// </summary>
        /// <param name="iButtonIndex">button index</param>
        /// <param name="bData">tagged status flag value</param>
        public void	SetFlagValue( int iButtonIndex, bool bData ){
            if( iButtonIndex < 0 || iButtonIndex >= m_iButtonCount ){
                return;
            }
            m_ArrayButtonData[iButtonIndex] = bData;
            RefreshfromButtonIndex( iButtonIndex );
        }
        /// <summary>
        /// set status flag value to button.
        /// </summary>
        /// <param name="strPropertyName">button property name</param>
        /// <param name="bData">tagged status flag value</param>
        public void	SetFlagValue( string strPropertyName, bool bData ){
            // An unknown name leaves the index at -1, which the index overload ignores.
            int	iButtonIndex = -1;
            if( m_MapAttachedFlagPropertyToButton.Contains( strPropertyName ) ){
                iButtonIndex
                    = (int)m_MapAttachedFlagPropertyToButton[strPropertyName];
            }
            SetFlagValue( iButtonIndex, bData );
        }
		
        /// <summary>
        /// The numeric values are those of the states, not frame numbers; GetButtonBitmapIndex maps
        /// them.
        /// </summary>
        public enum ClickButtonState{
            Normal = 0,
            PushButton, /* = 1 */
            Floating,   /* = 2 */
        }
    }
}
