/*
 * Keeps a list of drawable items (text, filled boxes, bitmaps and polylines) tied to one WinForms
 * control, and paints them onto a Graphics on request. The InsertItem overloads build an item
 * subclass, call its Initialize with this label as owner, and append it, so list order is paint
 * order and later items cover earlier ones. DrawAllItem walks that list and adds the label's
 * offset to every item's coordinates. ReDrawAllItem only calls Refresh on the attached control;
 * items call it when their own active-refresh flag is set, and the label calls it when its
 * active-redraw mode is set. Initialize(Control) must run before a text item is inserted, because
 * text items read the control's Font.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

namespace style.net.lib {
    public class LocalLabel {
        #region 定数定義
        /// <summary>
        /// Each item subclass passes its own value to the base constructor, and GetItemType returns
        /// it; only the parameterless base constructor leaves Unkown.
        /// </summary>
        public enum LabelItemType {
            StringLabel = 0x00,
            BoxFillLabel = 0x01,
            BitmapLabel = 0x02,
            LinesLabel = 0x03,
            Unkown = 0x04
        };
        #endregion
        
        #region メンバ変数
        /// <summary>
        /// Set by Initialize(Control); it is the Font source for new text items and the target of
        /// Refresh in ReDrawAllItem, which does nothing while this is null.
        /// </summary>
        private System.Windows.Forms.Control m_AttachedControl;
        /// <summary>
        /// Only X and Y are used: DrawAllItem adds them to every item's coordinates; Width and
        /// Height stay 0.
        /// </summary>
        private System.Drawing.Rectangle m_rectPosition;
        /// <summary>
        /// Holds LocalLabelItem objects in paint order; the list is reordered by priority only
        /// inside ToFrontItem.
        /// </summary>
        private System.Collections.ArrayList m_ArrayItem;
        /// <summary>
        /// When true, RemoveItem and SetOffset refresh the control at once; it is false after
        /// construction.
        /// </summary>
        private bool m_bActiveRedraw;
        /// <summary>
        /// Label-wide visibility: while false, DrawAllItem paints nothing, whatever each item's own
        /// setting is.
        /// </summary>
        private bool m_bDrawIt;
        #endregion
        
        #region クラス定義
        
        #region パブリッククラス
        /// <summary>
        /// XYとHW単位で構成されるオブジェクトで、印などアイテムの究極親クラスです
        /// </summary>
        public class LocalLabelItem {
            #region 定数定義
            /// <summary>
            /// Chooses which edge brush DrawEdge uses; SetItemState accepts Active or Floating only
            /// after SetItemStateActive or SetItemStateFloating has enabled it.
            /// </summary>
            public enum LabelItemState {
                Normal = 0x0000,
                Active = 0x0001,
                Floating = 0x0002
            };
            #endregion

            #region メンバ変数
            /// <summary>
            /// Item rectangle in label coordinates, before the offset is added; back and edge fills
            /// and IsHitItem use all four values, while the text and bitmap items draw from X and Y
            /// only.
            /// </summary>
            protected System.Drawing.RectangleF m_rectDrawPosition;
            /// <summary>
            /// Per-item visibility; it stays false until an Initialize call succeeds.
            /// </summary>
            protected bool m_bDrawIt;
            /// <summary>
            /// When true, most setters call the owner's ReDrawAllItem, which repaints the whole
            /// control rather than this item alone.
            /// </summary>
            protected bool m_bActiveRefresh;
            protected bool m_bDrawEdge;
            protected bool m_bDrawBack;
            protected bool m_bUseItemStateActive;
            protected bool m_bUseItemStateFloating;
            protected LocalLabel m_Owner;
            protected LabelItemType m_ItemType;
            protected LabelItemState m_ItemState;
            /// <summary>
            /// Sort key for LabelItemCompare, ascending; changing it has no effect on paint order
            /// until ToFrontItem sorts the owner's list.
            /// </summary>
            protected int m_iPriority;

            /// <summary>
            /// One edge brush per LabelItemState, picked in DrawEdge; m_BrushBack is used by
            /// DrawBack.
            /// </summary>
            protected System.Drawing.Brush m_BrushEdgeActive;
            protected System.Drawing.Brush m_BrushEdgeNormal;
            protected System.Drawing.Brush m_BrushEdgeFloating;
            protected System.Drawing.Brush m_BrushBack;
            #endregion

            #region コンストラクタ
            /// <summary>
            /// Leaves the item hidden, with no owner and a zero rectangle; m_bDrawBack is not set
            /// here, so it keeps its default of false.
            /// </summary>
            public LocalLabelItem() {
                this.m_Owner = null;
                this.m_bDrawIt = false;
                this.m_bActiveRefresh = false;
                this.m_rectDrawPosition = new RectangleF(0.0f, 0.0f, 0.0f, 0.0f);
                this.m_bDrawEdge = false;
                this.m_ItemType = LabelItemType.Unkown;
                this.m_bUseItemStateActive = false;
                this.m_bUseItemStateFloating = false;
                this.m_ItemState = LabelItemState.Normal;
                this.m_BrushBack = new SolidBrush(Color.FromArgb(64, 64, 64));
                this.m_BrushEdgeActive = new SolidBrush(Color.FromArgb(255, 255, 160));
                this.m_BrushEdgeNormal = new SolidBrush(Color.FromArgb(128, 128, 128));
                this.m_BrushEdgeFloating = new SolidBrush(Color.FromArgb(224, 224, 192));
            }
            /// <summary>
            /// Same defaults as the parameterless constructor, but it records the given item type;
            /// every subclass calls this one.
            /// </summary>
            public LocalLabelItem(LabelItemType ItemType) {
                this.m_Owner = null;
                this.m_bDrawIt = false;
                this.m_bActiveRefresh = false;
                this.m_bDrawEdge = false;
                this.m_rectDrawPosition = new RectangleF(0.0f, 0.0f, 0.0f, 0.0f);
                this.m_ItemType = ItemType;
                this.m_bUseItemStateActive = false;
                this.m_bUseItemStateFloating = false;
                this.m_ItemState = LabelItemState.Normal;
                this.m_BrushBack = new SolidBrush(Color.FromArgb(64, 64, 64));
                this.m_BrushEdgeActive = new SolidBrush(Color.FromArgb(255, 255, 160));
                this.m_BrushEdgeNormal = new SolidBrush(Color.FromArgb(128, 128, 128));
                this.m_BrushEdgeFloating = new SolidBrush(Color.FromArgb(224, 224, 192));
            }
            #endregion

            #region パブリックメンバ関数
            /// <summary>
            /// Returns false on a null owner and changes nothing; otherwise it sets the rectangle,
            /// makes the item visible and takes the owner's current item count as its priority. It
            /// does not add the item to the owner's list.
            /// </summary>
            public bool Initialize(int iX, int iY, int iWidth, int iHeight, LocalLabel Owner) {
                if (Owner == null) {
                    return false;
                }
                this.m_Owner = Owner;
                this.m_rectDrawPosition.X = iX;
                this.m_rectDrawPosition.Y = iY;
                this.m_rectDrawPosition.Width = iWidth;
                this.m_rectDrawPosition.Height = iHeight;
                this.m_bDrawIt = true;
                // Because InsertItem appends only after Initialize, the count is taken before this
                // item is added: with 3 items already in the list the new item gets priority 3, so
                // fresh items sort after the existing ones.
                this.m_iPriority = this.m_Owner.GetItemCount();

                return true;
            }
            #endregion

            #region プロテクトメンバ関数
            /// <summary>
            /// Shared by the setters so that each change can repaint right away; it has no effect
            /// without an owner or while active refresh is off.
            /// </summary>
            protected void ActiveRefreshCheck() {
                if (m_bActiveRefresh && m_Owner != null) {
                    m_Owner.ReDrawAllItem();
                }
            }
            #endregion

            #region セット
            /// <summary>
            /// A null brush is ignored, and then no refresh happens either; the same holds for the
            /// other three brush setters.
            /// </summary>
            public void SetBackBrush(Brush NewBrush) {
                if (NewBrush == null) {
                    return;
                }
                this.m_BrushBack = NewBrush;
                this.ActiveRefreshCheck();
            }
            public void SetActiveBrush(Brush NewBrush) {
                if (NewBrush == null) {
                    return;
                }
                this.m_BrushEdgeActive = NewBrush;
                this.ActiveRefreshCheck();
            }
            public void SetNormalBrush(Brush NewBrush) {
                if (NewBrush == null) {
                    return;
                }
                this.m_BrushEdgeNormal = NewBrush;
                this.ActiveRefreshCheck();
            }
            public void SetFloatingBrush(Brush NewBrush) {
                if (NewBrush == null) {
                    return;
                }
                this.m_BrushEdgeFloating = NewBrush;
                this.ActiveRefreshCheck();
            }
            /// <summary>
            /// Hides or shows this item only; DrawAllItem still walks it, and Draw returns early.
            /// </summary>
            public void SetShowMode(bool bShow) {
                this.m_bDrawIt = bShow;
                this.ActiveRefreshCheck();
            }
            public void SetEdgeDrawMode(bool bEdgeDraw) {
                this.m_bDrawEdge = bEdgeDraw;
                this.ActiveRefreshCheck();
            }
            public void SetBackDrawMode(bool bBackDraw) {
                this.m_bDrawBack = bBackDraw;
                this.ActiveRefreshCheck();
            }
            /// <summary>
            /// Normal is always accepted; Active and Floating are dropped silently unless enabled.
            /// For example, with Active disabled, SetItemState(Active) keeps Normal, but the
            /// refresh check below still runs.
            /// </summary>
            public void SetItemState(LabelItemState ItemState) {
                switch (ItemState) {
                    case LabelItemState.Normal:
                        this.m_ItemState = ItemState;
                        break;
                    case LabelItemState.Active:
                        if (this.m_bUseItemStateActive == true) {
                            this.m_ItemState = ItemState;
                        }
                        break;
                    case LabelItemState.Floating:
                        if (this.m_bUseItemStateFloating == true) {
                            this.m_ItemState = ItemState;
                        }
                        break;
                }
                this.ActiveRefreshCheck();
            }
            /// <summary>
            /// Only enables or disables the Active state for later SetItemState calls; an item
            /// already Active stays Active after this is set to false.
            /// </summary>
            public void SetItemStateActive(bool bActive) {
                this.m_bUseItemStateActive = bActive;
            }
            public void SetItemStateFloating(bool bActive) {
                this.m_bUseItemStateFloating = bActive;
            }
            /// <summary>
            /// Only stores the value; ToFrontItem calls this with active refresh switched off to
            /// avoid one repaint per item.
            /// </summary>
            public void SetPriority(int iPriority) {
                this.m_iPriority = iPriority;
                this.ActiveRefreshCheck();
            }
            /// <summary>
            /// Moves X and Y and keeps the size; for a lines item the points are drawn from their
            /// own coordinates, so this does not move the drawn line.
            /// </summary>
            public void SetPosition(int iX, int iY) {
                this.m_rectDrawPosition.X = iX;
                this.m_rectDrawPosition.Y = iY;
                this.ActiveRefreshCheck();
            }
            /// <summary>
            /// Changes only the flag and causes no repaint itself.
            /// </summary>
            public void SetActiveRefresh(bool bActiveRefresh) {
                this.m_bActiveRefresh = bActiveRefresh;
            }
            #endregion
            
            #region ゲット
            public bool GetActiveRefresh() {
                return this.m_bActiveRefresh;
            }
            public bool GetEdgeDrawMode() {
                return this.m_bDrawEdge;
            }
            public bool GetItemStateActive() {
                return this.m_bUseItemStateActive;
            }
            public bool GetItemStateFloating() {
                return this.m_bUseItemStateFloating;
            }
            public bool GetBackDrawMode() {
                return this.m_bDrawBack;
            }
            public Brush GetBackBrush() {
                return this.m_BrushBack;
            }
            public Brush GetActiveBrush() {
                return this.m_BrushEdgeActive;
            }
            public Brush GetNormalBrush() {
                return this.m_BrushEdgeNormal;
            }
            public Brush GetFloatingBrush() {
                return this.m_BrushEdgeFloating;
            }
            public bool IsVisible() {
                return this.m_bDrawIt;
            }
            #endregion
            
            #region メソッド
            /// <summary>
            /// アイテムの描画を行います（アイテムが見えない設定ならば何もしません．）
            /// </summary>
            /// <param name="TargetGraphic">目標グラフィック</param>
            /// <param name="iOffsetX">X位置補正</param>
            /// <param name="iOffsetY">Y位置補正</param>
            public virtual void Draw(Graphics TargetGraphic, int iOffsetX, int iOffsetY) {
                // Back first, then edge; both fill the same rectangle, so with both modes on only
                // the edge brush shows.
                if (this.IsVisible() == false) {
                    return;
                }
                this.DrawBack(TargetGraphic, iOffsetX, iOffsetY);
                this.DrawEdge(TargetGraphic, iOffsetX, iOffsetY);
            }
            /// <summary>
            /// 裏面の描画（下地の塗りつぶし）を行います
            /// </summary>
            /// <param name="TargetGraphic">目標グラフィック</param>
            /// <param name="iOffsetX">X位置補正</param>
            /// <param name="iOffsetY">Y位置補正</param>
            public void DrawBack(Graphics TargetGraphic, int iOffsetX, int iOffsetY) {
                // Paints nothing unless SetBackDrawMode(true) was called, since m_bDrawBack starts
                // false.
                if (TargetGraphic == null) {
                    return;
                }
                if (m_bDrawBack == false) {
                    return;
                }
                // The label offset shifts only the position; the size is used as stored.
                TargetGraphic.FillRectangle(this.m_BrushBack,
                    m_rectDrawPosition.X + iOffsetX,
                    m_rectDrawPosition.Y + iOffsetY,
                    m_rectDrawPosition.Width,
                    m_rectDrawPosition.Height);
            }
            /// <summary>
            ///  縁取りの描画を行います
            /// </summary>
            /// <param name="TargetGraphic">目標グラフィック</param>
            /// <param name="iOffsetX">X位置補正</param>
            /// <param name="iOffsetY">Y位置補正</param>
            public void DrawEdge(Graphics TargetGraphic, int iOffsetX, int iOffsetY) {
                // Paints nothing unless SetEdgeDrawMode(true) was called.
                if (TargetGraphic == null) {
                    return;
                }
                if (m_bDrawEdge == false) {
                    return;
                }
                Brush DrawBrush = null;
                // Any state value outside the three named ones falls back to the Normal brush.
                switch (m_ItemState) {
                    case LabelItemState.Normal:
                        DrawBrush = this.m_BrushEdgeNormal;
                        break;
                    case LabelItemState.Active:
                        DrawBrush = this.m_BrushEdgeActive;
                        break;
                    case LabelItemState.Floating:
                        DrawBrush = this.m_BrushEdgeFloating;
                        break;
                    default:
                        DrawBrush = this.m_BrushEdgeNormal;
                        break;
                }
                TargetGraphic.FillRectangle(DrawBrush,
                    m_rectDrawPosition.X + iOffsetX,
                    m_rectDrawPosition.Y + iOffsetY,
                    m_rectDrawPosition.Width,
                    m_rectDrawPosition.Height);
            }
            public Point GetPosition() {
                // Casting to int truncates toward zero; the stored values come from ints, so they
                // are exact here.
                Point PointTemp = new Point((int)m_rectDrawPosition.X, (int)m_rectDrawPosition.Y);
                return PointTemp;
            }
            public LabelItemType GetItemType() {
                return this.m_ItemType;
            }
            public int GetPriority() {
                return this.m_iPriority;
            }
            /// <summary>
            /// Does nothing for an item that has no owner yet; otherwise the owner reorders its
            /// whole list and repaints.
            /// </summary>
            public void ToFront() {
                if (this.m_Owner == null) {
                    return;
                }
                m_Owner.ToFrontItem(this);
            }
            /// <summary>
            /// Edges count as hits: with X=10 and Width=20, x values 10 through 30 hit. The test
            /// ignores visibility and the owner's offset, so callers pass coordinates in label
            /// space.
            /// </summary>
            public bool IsHitItem(int iX, int iY) {
                float fDx = iX;
                float fDy = iY;
                if ((fDx >= this.m_rectDrawPosition.Left) && (fDx <= this.m_rectDrawPosition.Right) &&
                    (fDy >= this.m_rectDrawPosition.Top) && (fDy <= this.m_rectDrawPosition.Bottom)) {
                    return true;
                }
                return false;
            }
            #endregion
        }

        /// <summary>
        /// 文字列を描画するアイテムです
        /// </summary>
        public class LocalLabelItemString:LocalLabelItem {
            #region メンバ変数
            /// <summary>
            /// Set to StringFormat.GenericDefault by Initialize; it is null until then.
            /// </summary>
            private System.Drawing.StringFormat m_StringFormat;
            private string m_strData;
            /// <summary>
            /// Taken from the attached control in Initialize and replaced by SetFont; Draw needs it
            /// set.
            /// </summary>
            private System.Drawing.Font m_Font;
            private System.Drawing.Brush m_Brush;
            #endregion

            #region ゲット
            public string GetString() {
                return this.m_strData;
            }
            public Font GetFont() {
                return this.m_Font;
            }
            public Brush GetBrush() {
                return this.m_Brush;
            }
            public StringFormat GetFormat() {
                return this.m_StringFormat;
            }
            #endregion

            #region コンストラクタ
            /// <summary>
            /// 文字列を描画するアイテムです
            /// </summary>
            public LocalLabelItemString():base(LabelItemType.StringLabel) {
                // Font and brush stay null until Initialize, so the item must be initialized
                // before it is drawn.
                this.m_strData = "";
                this.m_Font = null;
                this.m_Brush = null;
            }
            #endregion

            #region パブリックメンバ関数
            /// <summary>
            /// Checks the owner first, because the font is read from its attached control, then
            /// sets text, format and a black brush and calls the base Initialize for the rectangle
            /// and priority.
            /// </summary>
            public bool Initialize(int iX, int iY, string strData, LocalLabel Owner) {
                if (Owner == null) {
                    return false;
                }
                this.m_strData = strData;
                this.m_Owner = Owner;
                this.m_Font = Owner.GetAttachedControl().Font;
                this.m_StringFormat = StringFormat.GenericDefault;
                this.m_Brush = new SolidBrush(Color.Black);
                this.m_bDrawIt = true;
                // This call resolves to the inherited five-argument Initialize. The width is the
                // font size in points squared, and the height is the font's line height: a 9 pt
                // font gives a width of 81. That rectangle is used by IsHitItem; the text itself
                // is not clipped to it.
                bool bDone = Initialize(iX, iY, (int)(this.m_Font.SizeInPoints * this.m_Font.SizeInPoints), (int)(this.m_Font.GetHeight()), Owner);
                if (bDone == false) {
                    return bDone;
                }
                return bDone;
            }
            #endregion

            #region セット
            /// <summary>
            /// Null brushes and fonts are ignored; SetString accepts null.
            /// </summary>
            public void SetBrush(Brush NewBrush) {
                if (NewBrush == null) {
                    return;
                }
                this.m_Brush = NewBrush;
                ActiveRefreshCheck();
            }
            public void SetFont(Font NewFont) {
                if (NewFont == null) {
                    return;
                }
                this.m_Font = NewFont;
                ActiveRefreshCheck();
            }
            public void SetString(string strData) {
                this.m_strData = strData;
                ActiveRefreshCheck();
            }
            public void SetFormat(StringFormat NewFormat) {
                if (NewFormat == null) {
                    return;
                }
                this.m_StringFormat = NewFormat;
                ActiveRefreshCheck();
            }
            #endregion
            
            #region メソッド
            /// <summary>
            /// Replaces the base back and edge painting with text alone, drawn from X and Y plus
            /// the offset using the stored format.
            /// </summary>
            public override void Draw(Graphics TargetGraphic, int iOffsetX, int iOffsetY) {
                if (this.m_bDrawIt == false) {
                    return;
                }
                TargetGraphic.DrawString(this.m_strData, this.m_Font, this.m_Brush, m_rectDrawPosition.X + iOffsetX, m_rectDrawPosition.Y + iOffsetY, this.m_StringFormat);
            }
            #endregion
        }
        /// <summary>
        /// 四角形を描画するアイテムです
        /// </summary>
        public class LocalLabelItemBoxFill:LocalLabelItem {
            #region コンストラクタ
            /// <summary>
            /// An empty constructor; Initialize supplies the rectangle and the brush.
            /// </summary>
            public LocalLabelItemBoxFill() : base(LabelItemType.BoxFillLabel) {
            }
            #endregion

            #region パブリックメンバ関数
            /// <summary>
            /// Rejects a null owner or brush before anything is set, and then stores the brush as
            /// the back brush. Because m_bDrawBack stays false, the box paints nothing until
            /// SetBackDrawMode(true) is called.
            /// </summary>
            public bool Initialize(int iX, int iY, int iWidth, int iHeight, System.Drawing.Brush TargetBrush, LocalLabel Owner) {
                if (Owner == null) {
                    return false;
                }
                if (TargetBrush == null) {
                    return false;
                }
                bool bDone = Initialize(iX, iY, iWidth, iHeight, Owner);
                if (bDone == false) {
                    return bDone;
                }
                // The owner is already set by the base Initialize; setting it again here changes
                // nothing.
                this.m_Owner = Owner;
                this.m_BrushBack = TargetBrush;
                this.m_bDrawIt = true;

                return bDone;
            }
            #endregion

            #region セット
            /// <summary>
            /// Routes through SetBackBrush, so null is ignored and active refresh applies.
            /// </summary>
            public void SetBrush(Brush NewBrush) {
                SetBackBrush(NewBrush);
            }
            #endregion

            #region ゲット
            public Brush GetBrush() {
                return base.GetBackBrush();
            }
            #endregion

            #region メソッド
            /// <summary>
            /// Uses the base painting: the back fill with the box brush, plus the edge fill if edge
            /// mode is on.
            /// </summary>
            public override void Draw(Graphics TargetGraphic, int iOffsetX, int iOffsetY) {
                base.Draw(TargetGraphic, iOffsetX, iOffsetY);
            }
            #endregion
        }
        /// <summary>
        /// ビットマップを描画するアイテムです
        /// </summary>
        public class LocalLabelItemBitmap:LocalLabelItem {
            #region メンバ変数
            private Bitmap m_Bitmap;
            #endregion

            #region コンストラクタ
            public LocalLabelItemBitmap() : base(LabelItemType.BitmapLabel) {
                this.m_Bitmap = null;
            }
            #endregion

            #region パブリックメンバ関数
            /// <summary>
            /// Rejects a null owner or bitmap; the rectangle takes the bitmap's width and height as
            /// they are at this call.
            /// </summary>
            public bool Initialize(int iX, int iY, Bitmap TargetBitmap, LocalLabel Owner) {
                if (Owner == null) {
                    return false;
                }
                if (TargetBitmap == null) {
                    return false;
                }
                bool bDone = Initialize(iX, iY, TargetBitmap.Width, TargetBitmap.Height, Owner);
                if (bDone == false) {
                    return bDone;
                }
                this.m_Owner = Owner;
                this.m_Bitmap = TargetBitmap;
                this.m_bDrawIt = true;

                return bDone;
            }
            #endregion

            #region セット
            /// <summary>
            /// ビットマップを書き換えます
            /// </summary>
            /// <param name="NewBitmap">新しいビットマップ</param>
            public void SetBitmap(Bitmap NewBitmap) {
                // Null is accepted and makes Draw skip the item; the rectangle keeps the old
                // bitmap's size, so IsHitItem still uses that size.
                this.m_Bitmap = NewBitmap;
                ActiveRefreshCheck();
            }
            #endregion

            #region ゲット
            /// <summary>
            /// 保持しているビットマップを返却します
            /// </summary>
            public Bitmap GetBitmap() {
                return this.m_Bitmap;
            }
            #endregion

            #region メソッド
            public override void Draw(Graphics TargetGraphic, int iOffsetX, int iOffsetY) {
                if (m_bDrawIt == false) {
                    return;
                }
                if (this.m_Bitmap == null) {
                    return;
                }
                // The bitmap is placed at X and Y plus the offset; back and edge are not painted
                // for this item.
                TargetGraphic.DrawImage(this.m_Bitmap, m_rectDrawPosition.X + iOffsetX, m_rectDrawPosition.Y + iOffsetY);
            }
            #endregion
        }
        /// <summary>
        /// 線を描画するアイテムです
        /// </summary>
        public class LocalLabelItemLines:LocalLabelItem {
            #region メンバ変数
            /// <summary>
            /// Replaced by a copy in Initialize and stored by reference in SetPen.
            /// </summary>
            private Pen m_Pen;
            /// <summary>
            /// Holds boxed Point values in label coordinates, separate from m_rectDrawPosition;
            /// Draw uses only these.
            /// </summary>
            private ArrayList m_ArrayPoints;
            #endregion

            #region コンストラクタ
            public LocalLabelItemLines() : base(LabelItemType.LinesLabel) {
                // A default pen so that the item has one before Initialize.
                this.m_Pen = new Pen(Color.Black, 1.0f);
                this.m_ArrayPoints = new ArrayList();
            }
            #endregion

            #region パブリックメンバ関数
            /// <summary>
            /// Rejects a null owner or pen and then gives the base a 2x2 rectangle at iX, iY. A
            /// null Points array leaves the list empty, and the pen copy keeps only the color and
            /// width of DrawPen.
            /// </summary>
            public bool Initialize(int iX, int iY, Pen DrawPen, Point[] Points, LocalLabel Owner) {
                if (Owner == null) {
                    return false;
                }
                if (DrawPen == null) {
                    return false;
                }
                bool bDone = Initialize(iX, iY, 2, 2, Owner);
                if (bDone == false) {
                    return bDone;
                }
                m_ArrayPoints.Clear();
                if (Points != null) {
                    foreach (Point pt in Points) {
                        m_ArrayPoints.Add(pt);
                    }
                }
                this.m_Owner = Owner;
                this.m_Pen = new Pen(DrawPen.Color, DrawPen.Width);
                this.m_bDrawIt = true;

                return bDone;
            }
            /// <summary>
            /// 描画領域の位置と大きさをこの関数中のルールに基づいて求めます
            /// </summary>
            /// <param name="iWidth">描画領域の幅</param>
            /// <param name="iHeight">描画領域の高さ</param>
            public void FormalizeClickPointToCenter(int iWidth, int iHeight) {
                // Centers a rectangle of the given size on the average of the points. The sums use
                // long so that many large coordinates do not overflow int. An empty list leaves
                // the rectangle unchanged.
                int iNum;
                long iX, iY;
                iNum = m_ArrayPoints.Count;
                if (iNum == 0) {
                    return;
                }
                iX = 0;
                iY = 0;
                foreach (Point pt in m_ArrayPoints) {
                    iX += pt.X;
                    iY += pt.Y;
                }
                // Integer division truncates: points (0,0), (10,4) and (20,8) average to (10,4);
                // with a size of 6x4 the rectangle becomes X=7, Y=2, 6x4.
                iX /= iNum;
                iY /= iNum;
                // Half sizes also truncate, so a width of 5 moves X left by 2.
                iX = iX - (iWidth / 2);
                iY = iY - (iHeight / 2);
                this.m_rectDrawPosition.X = (int)iX;
                this.m_rectDrawPosition.Y = (int)iY;
                this.m_rectDrawPosition.Width = iWidth;
                this.m_rectDrawPosition.Height = iHeight;
            }
            #endregion

            #region セット
            /// <summary>
            /// 描画に使う線の設定を行います
            /// </summary>
            /// <param name="NewPen">新設定</param>
            public void SetPen(Pen NewPen) {
                // Stores the reference as given, with no copy and no null check.
                this.m_Pen = NewPen;
                ActiveRefreshCheck();
            }
            /// <summary>
            /// Out-of-range indexes are ignored; unlike AddPoint and RemovePoint, this does not
            /// call ActiveRefreshCheck, so the change shows at the next repaint.
            /// </summary>
            public void SetPoint(int iIndex, int iX, int iY) {
                if ((iIndex < 0) || (iIndex >= this.m_ArrayPoints.Count) || (this.m_ArrayPoints.Count == 0)) {
                    return;
                }
                this.m_ArrayPoints[iIndex] = new Point(iX, iY);
            }
            /// <summary>
            /// 点を移動します
            /// </summary>
            /// <param name="iIndex">点番号</param>
            /// <param name="iOffsetX">移動するX幅</param>
            /// <param name="iOffsetY">移動するY幅</param>
            public void MovePoint(int iIndex, int iOffsetX, int iOffsetY) {
                if ((iIndex < 0) || (iIndex >= this.m_ArrayPoints.Count) || (this.m_ArrayPoints.Count == 0)) {
                    return;
                }
                // Point is a value type boxed in the ArrayList, so the element is replaced with a
                // new Point rather than changed in place; no refresh happens here either.
                this.m_ArrayPoints[iIndex] = new Point(((Point)this.m_ArrayPoints[iIndex]).X + iOffsetX, ((Point)this.m_ArrayPoints[iIndex]).Y + iOffsetY);
            }
            /// <summary>
            /// 指定番号の点を抹消します
            /// </summary>
            /// <param name="iIndex">抹消したい点の配列内番号</param>
            public void RemovePoint(int iIndex) {
                if ((iIndex < 0) || (iIndex >= this.m_ArrayPoints.Count) || (this.m_ArrayPoints.Count == 0)) {
                    return;
                }
                this.m_ArrayPoints.RemoveAt(iIndex);
                ActiveRefreshCheck();
            }
            /// <summary>
            /// 指定点を配列から抹消します，複数がヒットしても全て抹消します
            /// </summary>
            /// <param name="iX">抹消したい点のX位置</param>
            /// <param name="iY">抹消したい点のY位置</param>
            public void RemovePointfromPosition(int iX, int iY) {
                // Collects every matching index and then removes them from the highest down, so
                // each removal leaves the lower indexes valid: matches at 1 and 3 remove 3, then
                // 1.
                if (this.m_ArrayPoints.Count == 0) {
                    return;
                }
                int iCount;
                ArrayList ArrayRemovePoint = new ArrayList();
                iCount = 0;
                foreach (Point pt in this.m_ArrayPoints) {
                    if ((pt.X == iX) && (pt.Y == iY)) {
                        ArrayRemovePoint.Add(iCount);
                    }
                    iCount++;
                }
                if (ArrayRemovePoint.Count != 0) {
                    ArrayRemovePoint.Reverse();
                    foreach (int Num in ArrayRemovePoint) {
                        this.m_ArrayPoints.RemoveAt(Num);
                    }
                }
                // Runs even when nothing matched.
                ActiveRefreshCheck();
            }
            /// <summary>
            /// 点をアイテムに一行追加します．
            /// </summary>
            /// <param name="iX">追加点のX位置</param>
            /// <param name="iY">追加点のY位置</param>
            /// <returns>追加点の配列内番号</returns>
            public int AddPoint(int iX, int iY) {
                // Appends to the end, so the returned index is the old count: with 2 points
                // already, the new point gets index 2.
                Point ptTemp = new Point(iX, iY);
                m_ArrayPoints.Add(ptTemp);
                ActiveRefreshCheck();

                return (this.m_ArrayPoints.Count - 1);
            }
            #endregion

            #region ゲット
            public Pen GetPen() {
                return this.m_Pen;
            }
            /// <summary>
            /// 指定番号の点位置を返却します
            /// </summary>
            /// <param name="iIndex">点位置配列番号</param>
            public Point GetPoint(int iIndex) {
                // Out-of-range indexes return (0,0), which cannot be told apart from a stored
                // point at the origin.
                if ((iIndex < 0) || (iIndex >= this.m_ArrayPoints.Count) || (this.m_ArrayPoints.Count == 0)) {
                    return (new Point(0, 0));
                }
                return (Point)this.m_ArrayPoints[iIndex];
            }
            #endregion

            #region メソッド
            /// <summary>
            /// DrawLines needs at least two points; a list with fewer points is skipped here.
            /// </summary>
            public override void Draw(Graphics TargetGraphic, int iOffsetX, int iOffsetY) {
                if (this.m_bDrawIt == false) {
                    return;
                }
                if (this.m_ArrayPoints.Count < 2) {
                    return;
                }
                // The ArrayList is copied to an array because DrawLines takes Point[]; the label
                // offset is added to each point.
                Point[] pntDrawPosition = new Point[this.m_ArrayPoints.Count];
                for (int iPointCount = 0; iPointCount < this.m_ArrayPoints.Count; iPointCount++) {
                    pntDrawPosition[iPointCount] = new Point(iOffsetX + ((Point)this.m_ArrayPoints[iPointCount]).X, iOffsetY + ((Point)this.m_ArrayPoints[iPointCount]).Y);
                }
                TargetGraphic.DrawLines(this.m_Pen, pntDrawPosition);
            }
            #endregion
        }
        #endregion
    
        #region プライベートクラス
        /// <summary>
        /// アイテム優先度ソート用のクラスです
        /// </summary>
        public class LabelItemCompare : IComparer {
            #region コンストラクタ
            public LabelItemCompare() {
            }
            #endregion

            #region ソート
            public int Compare(Object DataA, Object DataB) {
                // Gives ascending priority order: the negative, zero or positive difference is
                // what Sort expects from a comparer.
                return ((LocalLabelItem)DataA).GetPriority() - ((LocalLabelItem)DataB).GetPriority();
            }
            #endregion
        }
        #endregion

        #endregion

        #region パブリックメンバ関数
        /// <summary>
        /// Starts visible, with no control, a zero offset and active redraw off.
        /// </summary>
        public LocalLabel() {
            this.m_ArrayItem = new ArrayList();
            this.m_rectPosition = new Rectangle(0, 0, 0, 0);
            this.m_AttachedControl = null;
            m_bActiveRedraw = false;
            this.m_bDrawIt = true;
        }
        /// <summary>
        /// Stores the control only; nothing is redrawn.
        /// </summary>
        public void Initialize(Control AttachedControl) {
            this.m_AttachedControl = AttachedControl;
        }
        /// <summary>
        /// 文字列の挿入を行います
        /// </summary>
        /// <param name="iX">挿入位置のX座標</param>
        /// <param name="iY">挿入位置のY座標</param>
        /// <param name="strData">挿入する文字列</param>
        /// <returns>アイテムポインタ</returns>
        public LocalLabelItem InsertItem(int iX, int iY, string strData) {
            // The Initialize result is not checked, and the item is appended either way; no
            // repaint happens, whatever the active-redraw mode is.
            LocalLabelItemString Item = new LocalLabelItemString();
            Item.Initialize(iX, iY, strData, this);
            this.m_ArrayItem.Add(Item);

            return Item;
        }
        /// <summary>
        /// 四角形の挿入を行います
        /// </summary>
        /// <param name="iX">挿入位置のX座標</param>
        /// <param name="iY">挿入位置のY座標</param>
        /// <param name="iWidth">挿入四角形の幅</param>
        /// <param name="iHeight">挿入四角形の高さ</param>
        /// <param name="BrushData">描画ブラシ</param>
        /// <returns>アイテムポインタ</returns>
        public LocalLabelItem InsertItem(int iX, int iY, int iWidth, int iHeight, System.Drawing.Brush BrushData) {
            // With a null brush Initialize returns false before making the item visible, yet the
            // item is still appended and stays hidden.
            LocalLabelItemBoxFill Item = new LocalLabelItemBoxFill();
            Item.Initialize(iX, iY, iWidth, iHeight, BrushData, this);
            this.m_ArrayItem.Add(Item);

            return Item;
        }
        /// <summary>
        /// 位置情報つきビットマップの挿入を行います
        /// </summary>
        /// <param name="iX">挿入位置のX座標</param>
        /// <param name="iY">挿入位置のY座標</param>
        /// <param name="BitmapData">挿入ビットマップ</param>
        /// <returns>アイテムポインタ</returns>
        public LocalLabelItem InsertItem(int iX, int iY, Bitmap BitmapData) {
            // A null bitmap is handled like a null brush in the box overload: the item is appended
            // but stays hidden.
            LocalLabelItemBitmap Item = new LocalLabelItemBitmap();
            Item.Initialize(iX, iY, BitmapData, this);
            this.m_ArrayItem.Add(Item);

            return Item;
        }
        /// <summary>
        /// 線（折れ線可）の挿入を行います．
        /// </summary>
        /// <param name="ArrayPoints">折れ線位置配列</param>
        /// <param name="PenData">線描画設定</param>
        /// <returns>アイテムポインタ</returns>
        public LocalLabelItem InsertItem(ArrayList ArrayPoints, System.Drawing.Pen PenData) {
            // The list must hold only Point values, since the foreach casts each element; the
            // points are copied into an array and the item starts at 0,0 with a 2x2 rectangle.
            LocalLabelItemLines Item = new LocalLabelItemLines();
            Point[] Points = new Point[ArrayPoints.Count];
            int iPositionCount = 0;
            foreach (Point pt in ArrayPoints) {
                Points[iPositionCount] = new Point(pt.X, pt.Y);
                iPositionCount++;
            }
            Item.Initialize(0, 0, PenData, Points, this);
            this.m_ArrayItem.Add(Item);

            return Item;
        }
        /// <summary>
        /// アイテムを抹消します
        /// </summary>
        /// <param name="Item">抹消するアイテム</param>
        public void RemoveItem(LocalLabelItem Item) {
            // ArrayList.Remove removes the first match and does nothing when the item is absent; a
            // repaint follows only in active-redraw mode.
            this.m_ArrayItem.Remove(Item);
            if (m_bActiveRedraw == true) {
                ReDrawAllItem();
            }
        }
        /// <summary>
        /// アイテムの総数を求めます
        /// </summary>
        /// <returns>アイテムの個数</returns>
        public int GetItemCount() {
            return this.m_ArrayItem.Count;
        }
        /// <summary>
        /// アイテムが最前面にくるように優先度変更を行います
        /// </summary>
        /// <param name="Item">最前面にくるようにしたいアイテム</param>
        public void ToFrontItem(LocalLabelItem Item) {
            // With fewer than two items there is nothing to reorder, and no repaint happens.
            if (this.m_ArrayItem.Count <= 1) {
                return;
            }
            // Sorts by priority, gives every other item 0, 1, 2 in that order, gives this item the
            // highest value and sorts again. Because items are painted in list order, this item ends
            // up painted last, above the others.
            LabelItemCompare CompareClass = new LabelItemCompare();
            this.m_ArrayItem.Sort(CompareClass);
            int iCount = 0;
            bool bSetting;
            foreach (LocalLabelItem Temp in this.m_ArrayItem) {
                // Compares references. Each item's active refresh is switched off around
                // SetPriority and then restored, so one ReDrawAllItem at the end replaces a
                // repaint per item. For priorities A=0, B=1, C=2, ToFrontItem(A) gives B=0, C=1,
                // A=2 and the order B, C, A.
                if ((Temp == Item) == false) {
                    bSetting = Temp.GetActiveRefresh();
                    Temp.SetActiveRefresh(false);
                    Temp.SetPriority(iCount);
                    Temp.SetActiveRefresh(bSetting);
                    iCount++;
                }
            }
            // Item is assumed to be in the list; if it is not, it still receives the highest
            // priority but is never painted.
            bSetting = Item.GetActiveRefresh();
            Item.SetActiveRefresh(false);
            Item.SetPriority(iCount);
            Item.SetActiveRefresh(bSetting);
            this.m_ArrayItem.Sort(CompareClass);
            ReDrawAllItem();
        }
        /// <summary>
        /// アイテムの優先順位を返却します
        /// </summary>
        /// <param name="Item">優先順位を知りたいアイテム</param>
        /// <returns>優先度数値</returns>
        public int GetPriorityofItem(LocalLabelItem Item) {
            // Scans for the same reference; iCount reaches the list size only when no element
            // matched.
            int iCount = 0;
            int iPriority = 0;
            foreach (LocalLabelItem Temp in this.m_ArrayItem) {
                if (Temp == Item) {
                    iPriority = Temp.GetPriority();
                    break;
                }
                iCount++;
            }
            if (iCount == this.m_ArrayItem.Count) {
                // A missing item returns int.MaxValue, so callers can tell it apart from the 0
                // that an item at the front of a sorted list may have.
                return int.MaxValue;
            }
            return iPriority;
        }
        /// <summary>
        /// Always refreshes, whatever the active-redraw mode is.
        /// </summary>
        public void SetShowMode(bool bShow) {
            this.m_bDrawIt = bShow;
            ReDrawAllItem();
        }
        public void SetActiveReDrawMode(bool bActiveRedreaw) {
            this.m_bActiveRedraw = bActiveRedreaw;
        }
        /// <summary>
        /// Only X and Y of m_rectPosition change; DrawAllItem adds them to every item's
        /// coordinates.
        /// </summary>
        public void SetOffset(int iOffsetX, int iOffsetY) {
            this.m_rectPosition.X = iOffsetX;
            this.m_rectPosition.Y = iOffsetY;
            if (this.m_bActiveRedraw == true) {
                ReDrawAllItem();
            }
        }
        /// <summary>
        /// Items are painted only in DrawAllItem, so the refresh shows them only if the control's
        /// painting reaches DrawAllItem.
        /// </summary>
        public void ReDrawAllItem() {
            if (this.m_AttachedControl == null) {
                return;
            }
            this.m_AttachedControl.Refresh();
        }
        /// <summary>
        /// Paints in list order, so the last item ends on top; null entries are skipped, and each
        /// item also checks its own visibility.
        /// </summary>
        public void DrawAllItem(System.Drawing.Graphics TargetGraphic) {
            if (TargetGraphic == null) {
                return;
            }
            if (this.m_bDrawIt == false) {
                return;
            }
            foreach (LocalLabelItem Item in this.m_ArrayItem) {
                if (Item != null) {
                    Item.Draw(TargetGraphic, this.m_rectPosition.X, this.m_rectPosition.Y);
                }
            }
        }
        /// <summary>
        /// Text items read the Font of this control in their Initialize.
        /// </summary>
        public Control GetAttachedControl() {
            return this.m_AttachedControl;
        }
        #endregion
    }
}
