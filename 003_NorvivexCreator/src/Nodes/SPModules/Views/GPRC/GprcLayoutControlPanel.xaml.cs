/*
 * Lets the user lay out the rooms of a GPRC group on a square grid of 30-unit cells separated by
 * clickable wall lines, then saves that layout into the group's node properties. Clicking an
 * unnumbered cell gives it the next free room number from the group, and clicking a numbered one
 * marks or unmarks it for deletion. Clicking a wall either merges the cells beside it into one
 * larger rectangle or toggles it between solid and combined (dashed), depending on how many
 * numbered rooms touch it. Two dictionaries link room paths to numbers and numbers to their
 * labels, and lookups match them by bounds or label text rather than by reference. Neighbours are
 * found by sliding a wall's live geometry 10 units to each side and testing which rooms it meets,
 * so every slide must be undone. On OK the grid is enlarged if needed, copied to a send canvas and
 * serialized into every node of the group, and the combine window is shown.
 */
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;
using Norvivex.Creator.Nodes.SPModules.ViewModels.GPRC;
using Norvivex.Creator;

using Size = System.Windows.Size;
using System.Collections.Generic;
using Norvivex.Creator.General;
using System;

namespace Norvivex.Creator.Nodes.SPModules.Views.GPRC
{
    /// <summary>
    /// GprcLayoutControlPanel.xaml の相互作用ロジック
    /// </summary>
    public partial class GprcLayoutControlPanel : Window
    {
        // hilightColor
        public static readonly Brush HighlightCombineColor = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#554169E1"));

        /// <summary>
        /// okButton_Click sets any room filled with this brush back to RoomColor before the layout
        /// is copied and saved; fills are compared through ToString, so any brush of the same
        /// colour counts.
        /// </summary>
        public static readonly Brush HighlightNomalColor = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#ffB0C4DE")); 
        /// <summary>
        /// Marks the one room picked for deletion. room_MouseDown toggles it, and DeleteRoom and
        /// CheckExistenceOfRoom find their target by comparing fills with this brush's ToString, so
        /// the fill colour itself is the selection state.
        /// </summary>
        public static readonly Brush DelSelectedColor = Brushes.LightSteelBlue;

        public static readonly Brush InitColor = Brushes.White;

        /// <summary>
        /// Background of every number label made by CreateText; a transparent but non-null
        /// background keeps the whole label area clickable.
        /// </summary>
        public static readonly Brush InitNonVisibleWallColor = Brushes.Transparent;

        /// <summary>
        /// Stroke of ordinary walls; a wall leaving the combined (dashed) state is set back to this
        /// brush.
        /// </summary>
        public static readonly Brush WallColor = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#ff999999"));

        /// <summary>
        /// Stroke of the invisible cover line laid over a dashed wall; wall_MouseDown treats a
        /// clicked line with this stroke as a request to undo the combination.
        /// </summary>
        public static readonly Brush CoverWallColor = Brushes.Transparent;

        /// <summary>
        /// Plain fill of a cell. room_MouseDown only marks a numbered room for deletion while its
        /// fill still matches this colour, and AddSendCanvas gives every copied room this fill.
        /// </summary>
        public static readonly Brush RoomColor = Brushes.Gainsboro;

        public static int resizaParameter = 0;

        /// <summary>
        /// 壁（太さ）のサイズ変更の種類
        /// </summary>
        private enum WallResizingType
        {
            Expanded,
            Collapse
        }

        /// <summary>
        /// Orientation of a wall line as decided by GetWallType: Vertical when both end points
        /// share the same X, Horizontal otherwise.
        /// </summary>
        private enum WallType
        {
            Horizontal,
            Vertical
        }

        /// <summary>
        /// Also set as the DataContext; its PropertyDictionary supplies roomCount and maxRoomCount,
        /// and its Node gives access to the group's GPRC nodes and to the follow-up windows.
        /// </summary>
        public GprcLayoutControlPanelViewModel ViewModel;

        /// <summary>
        /// Every grid cell is RoomWidth by RoomHeight; with the 5-unit gap (WallHorizontalHeight)
        /// the grid pitch is 35 in both directions, so the cell in column c starts at x = 35c.
        /// </summary>
        public const double RoomWidth = 30.0;
        public const double RoomHeight = 30.0;
        /// <summary>
        /// Corner radius of room rectangles; zero gives square corners.
        /// </summary>
        public const double Radius = 0.0;

        public const double RoomMargin = 30.0;
        /// <summary>
        /// Stroke thickness of room paths; zero together with the transparent stroke draws rooms
        /// without an outline.
        /// </summary>
        public const double Thickness = 0.0;

        // 横線の部屋外壁の高さ
        public const double WallHorizontalHeight = 5.0;
        //横線の部屋外壁の幅
        public const double WallHorizontalWidth = 30.0;
        // 垂線の部屋外壁の高さ
        public const double WallVerticalheight = 30.0;
        // 垂線の部屋外壁の幅
        public const double WallVerticalWidth = 5.0;
        // 壁本体の厚さ
        public const double WallThickness = 6.0;
        // 壁押印以外の部屋写像との余白
        public const double PaddingMarginX = 2.5;
        public const double PaddingMarginY = 0.5;

        public const double PaddingWidth = 14.5;
        // 壁の種類
        public const string WallTagDefault = "defaultWall";
        /// <summary>
        /// CreateWall tags every grid wall defaultWall, the transparent line added over a dashed
        /// wall is tagged cover, and GetAdjacentWalls also accepts paths tagged combine regardless
        /// of their stroke.
        /// </summary>
        public const string WallTagCover = "cover";
        public const string WallTagCombine = "combine";
        public const string CombineLineTag = "line";

        /// <summary>
        /// Marks the small transparent square at each crossing of gaps; pads get no click handler,
        /// keep their own fill when copied to the send canvas, and SetOnMouseDownEvent skips them.
        /// </summary>
        public const string PadTag = "pad";

        /// <summary>
        /// Drawing cursors for the grid builders. The Y cursors are reset at the start of each
        /// build and advance 35 per row; the X cursors are reset to 0 after each row, so they must
        /// already be 0 when a build starts.
        /// </summary>
        private double roomX = 0.0;
        private double roomY = 0.0;

        private double wallHorizontalX = 0.0;
        private double wallHorizontalY = 0.0;

        private double wallVerticalX = 0.0;
        private double wallVerticalY = 0.0;

        /// <summary>
        /// Maps a room number to its label control on the canvas. Lookups by control go through the
        /// label text, not the control reference.
        /// </summary>
        private readonly Dictionary<int, ContentControl> roomNumberCtrlDic = new Dictionary<int, ContentControl>();
        /// <summary>
        /// Maps a room path to its number. Keys may come from DeserializeRoomState rather than from
        /// the canvas, so lookups match on Data.Bounds instead of the Path reference; both
        /// dictionaries are expected to hold the same set of numbers.
        /// </summary>
        private readonly Dictionary<Path, int> roomNumberPathDic = new Dictionary<Path, int>();

        /// <summary>
        /// mainCanvas holds the editable grid and is replaced whenever InitializeGprcLayoutWindow
        /// runs; sendCanvas only receives copies made by CreateCanvasForNextWindow.
        /// </summary>
        private Canvas mainCanvas = new Canvas();
        private Canvas sendCanvas = new Canvas();

        /// <summary>
        /// CountOfRoom is the side length of the square grid (6, 12 or 16 from GetRoomCount);
        /// ActualCountOfRoom is the node's roomCount and caps how many rooms room_MouseDown will
        /// number.
        /// </summary>
        private int CountOfRoom = 0;
        private int ActualCountOfRoom = 0;

        /// <summary>
        /// Distance a wall is slid when probing for neighbours, and the extra padding in
        /// GetBorderSize. A 10-unit slide from a wall at the gap centre lands 7.5 inside the cell
        /// on that side, e.g. x 32.5 becomes 22.5 or 42.5.
        /// </summary>
        private const double margin = 10.0;



        /// <summary>
        /// コンストラクタ
        /// </summary>
        public GprcLayoutControlPanel(GprcLayoutControlPanelViewModel model)
        {
            this.InitializeComponent();
            this.DataContext = model;
            this.ViewModel = model;

            // roomCount is read first so the stored maximum can be raised to it, and the grid is
            // sized from the maximum: roomCount 8 with maxRoomCount 5 stores 8 and builds a 12 by
            // 12 grid.
            ActualCountOfRoom = (int)this.ViewModel.PropertyDictionary["roomCount"].Value;

            var vmRoomCount = (int)this.ViewModel.PropertyDictionary["maxRoomCount"].Value;
            if (ActualCountOfRoom > vmRoomCount)
            {
                ViewModel.PropertyDictionary["maxRoomCount"].Value = ActualCountOfRoom;
                vmRoomCount = (int)this.ViewModel.PropertyDictionary["maxRoomCount"].Value;
            }

            CountOfRoom = GetRoomCount(vmRoomCount);

            // Width and height are equal because the grid is square; see GetBorderSize for the
            // numbers.
            baseBorder.Width = GetBorderSize(CountOfRoom);
            baseBorder.Height = GetBorderSize(CountOfRoom);

            // InitializeGUIComponents runs last because the grid builder reads CountOfRoom, which
            // is set above.
            Closed += GprcLayoutControlPanel_Closed;
            this.InitializeGUIComponents();
        }

        /// <summary>
        /// Returns whatever canvas mainCanvas currently references; InitializeGprcLayoutWindow
        /// replaces it, so a reference taken before that call points to the previous canvas.
        /// </summary>
        public Canvas MainCanvas
        {
            get
            {
                return mainCanvas;
            }
            set
            {
                mainCanvas = value;
            }
        }

        /// <summary>
        /// Filled by CreateCanvasForNextWindow with copies of the shapes and labels of mainCanvas.
        /// </summary>
        public Canvas SendCanvas
        {
            get
            {
                return sendCanvas;
            }
        }

        /// <summary>
        /// Exposes the live path-to-number map itself, so callers see and make changes directly.
        /// </summary>
        public Dictionary<Path, int> RoomNumberPathDic
        {
            get { return roomNumberPathDic; }
        }

        /// <summary>
        /// GUIを初期化します。
        /// </summary>
        private void InitializeGUIComponents()
        {
            this.InitializeInputNameArea();
            this.InitializeGprcLayoutWindow();
        }

        /// <summary>
        /// Rounds a room count up to a grid side: 1 to 6 gives 6, 7 to 12 gives 12, 13 and above
        /// give 16, and zero or a negative count gives 0, which yields an empty grid.
        /// </summary>
        private int GetRoomCount(int vmRoomCount)
        {
            if (1 <= vmRoomCount && vmRoomCount <= 6)
                return 6;
            else if (7 <= vmRoomCount && vmRoomCount <= 12)
                return 12;
            else if (13 <= vmRoomCount)
                return 16;

            return 0;
        }

        private double GetBorderSize(int roomCount)
        {
            // Cells plus the gaps between them plus margin: for 6 cells 30*6 + 5*5 + 10 = 215, for
            // 12 it is 425 and for 16 it is 565.
            return (RoomWidth * roomCount) + (WallHorizontalHeight * (roomCount - 1.0)) + margin;
        }

        private void InitializeGprcLayoutWindow()
        {
            // A new canvas object is created on every call and added to baseCanvas at the end;
            // only the Y cursors are reset here, relying on the X cursors being 0.
            this.mainCanvas = new Canvas();
            this.roomY = 0.0;
            this.wallVerticalY = 0.0;
            this.wallHorizontalY = 0.0;

            // Each row draws its cells and the vertical walls between them, then, unless it is the
            // last row, the horizontal walls and pads below it, and moves every Y cursor down by
            // 35.
            for (int i = 0; i < CountOfRoom; i++)
            {
                this.InitializeRowRoom();
                this.roomX = 0;
                this.wallVerticalX = 0;
                if (i != CountOfRoom - 1)
                {
                    this.InitializeRowWall();
                    this.wallHorizontalX = 0;
                }
                this.roomY += RoomHeight + WallHorizontalHeight;
                this.wallVerticalY += RoomHeight + WallHorizontalHeight;
                this.wallHorizontalY += RoomHeight + WallHorizontalHeight;
            }

            this.baseCanvas.Children.Add(this.mainCanvas);
        }

        /// <summary>
        /// Draws one row at roomY: CountOfRoom cells 35 apart with a vertical wall in each gap and
        /// none after the last cell. Shapes whose bounds already exist on mainCanvas are skipped,
        /// which lets CreateCanvasForNextWindow rerun this over an existing canvas to enlarge it
        /// without duplicating cells.
        /// </summary>
        private void InitializeRowRoom()
        {
            for (int i = 0; i < CountOfRoom; i++)
            {
                var roomPath = CreateRoom(this.roomX, this.roomY, RoomWidth, RoomHeight, RoomColor);
                if (!this.mainCanvas.Children.OfType<Path>().Any(path => path.Data.Bounds == roomPath.Data.Bounds))
                {
                    this.mainCanvas.Children.Add(roomPath);
                }

                if (i != CountOfRoom - 1)
                {
                    // Vertical wall centred in the gap right of the cell: for the first cell it
                    // runs from (32.5, y) to (32.5, y + 29.5).
                    var wallPath = CreateWall(wallVerticalX + RoomWidth + PaddingMarginX, wallVerticalY, wallVerticalX + RoomWidth + PaddingMarginX, wallVerticalY + RoomHeight - PaddingMarginY);

                    if (!this.mainCanvas.Children.OfType<Path>().Any(path => path.Data.Bounds == wallPath.Data.Bounds))
                    {
                        this.mainCanvas.Children.Add(wallPath);

                    }

                    // The cursors advance only between cells, so after the row they sit at
                    // (CountOfRoom - 1) * 35 until the caller resets them.
                    roomX += RoomWidth + WallHorizontalHeight;
                    wallVerticalX += RoomWidth + WallHorizontalHeight;

                }



            }
        }

        /// <summary>
        /// Draws the horizontal walls under one row, centred in the gap at wallHorizontalY + 32.5
        /// and 29.5 long, plus a 4.5 square pad at every crossing of gaps except after the last
        /// column.
        /// </summary>
        private void InitializeRowWall()
        {
            for (int i = 0; i < CountOfRoom; i++)
            {
                var wallPath = CreateWall(wallHorizontalX, wallHorizontalY + RoomHeight + PaddingMarginX, wallHorizontalX + RoomWidth - PaddingMarginY, wallHorizontalY + RoomHeight + PaddingMarginX);
                if (!this.mainCanvas.Children.OfType<Path>().Any(path => path.Data.Bounds == wallPath.Data.Bounds))
                {
                    this.mainCanvas.Children.Add(wallPath);

                }

                if (i != CountOfRoom - 1)
                {
                    // The pad covers the gap crossing at (x + 30, y + 30); it is transparent and
                    // gets no click handler, and IsWall classes it as a wall because its sides are
                    // under 25.
                    var pad = CreateRoom(wallHorizontalX + RoomWidth, wallHorizontalY + RoomHeight, 4.5, 4.5, Brushes.Transparent, false);
                    pad.Tag = PadTag;
                    if (!this.mainCanvas.Children.OfType<Path>().Any(path => path.Data.Bounds == pad.Data.Bounds))
                    {
                        this.mainCanvas.Children.Add(pad);
                    }
                }

                if (i != CountOfRoom - 1)
                {
                    wallHorizontalX += RoomWidth + WallHorizontalHeight;
                }
            }
        }


        /// <summary>
        /// Shorthand that attaches room_MouseDown.
        /// </summary>
        public Path CreateRoom(double roomX, double roomY, double roomWidth, double roomHeight, Brush roomColor)
        {
            return CreateRoom(roomX, roomY, roomWidth, roomHeight, roomColor, true);

        }

        /// <summary>
        /// Builds a square-cornered rectangle with a transparent, zero-width stroke. The handler is
        /// removed before it is added, so a path never holds it twice.
        /// </summary>
        public Path CreateRoom(double roomX, double roomY, double roomWidth, double roomHeight, Brush roomColor, bool addEvent)
        {
            RectangleGeometry roomGeo = new RectangleGeometry();
            roomGeo.Rect = new Rect(roomX, roomY, roomWidth, roomHeight);
            roomGeo.RadiusX = Radius;
            roomGeo.RadiusY = Radius;

            Path roomPath = new Path();
            roomPath.Fill = roomColor;
            roomPath.Stroke = Brushes.Transparent;
            roomPath.StrokeThickness = Thickness;
            roomPath.Data = roomGeo;

            if (addEvent)
            {
                roomPath.MouseDown -= this.room_MouseDown;
                roomPath.MouseDown += this.room_MouseDown;
            }

            return roomPath;
        }


        /// <summary>
        /// Builds a wall as a 6-thick line tagged defaultWall with wall_MouseDown attached, again
        /// removing the handler first so it is held only once.
        /// </summary>
        private Path CreateWall(double startX, double startY, double endX, double endY)
        {
            LineGeometry wallHorizontalT = new LineGeometry();
            wallHorizontalT.StartPoint = new Point(startX, startY);
            wallHorizontalT.EndPoint = new Point(endX, endY);

            var wallPath = new Path
            {
                Tag = WallTagDefault,
                Stroke = WallColor,
                StrokeThickness = WallThickness,
                Data = wallHorizontalT
            };



            wallPath.MouseDown -= this.wall_MouseDown;
            wallPath.MouseDown += this.wall_MouseDown;

            return wallPath;
        }

        private void InitializeInputNameArea()
        {
            // Adds one row per GPRC node of the same RC group, ordered by roomNumber ascending
            // through the subtraction comparer.
            var gprcs = Nodes.GPRC.GetGprcsInSameRcGroup(this.ViewModel.Node, true);
            gprcs.Sort((a, b) => (int)a.GetProperty("roomNumber").GetValue() - (int)b.GetProperty("roomNumber").GetValue());
            foreach (var gprc in gprcs)
            {
                var roomNumber = (int)gprc.GetProperty("roomNumber").GetValue();
                var sp = new StackPanel {Margin = new Thickness(5.0), Orientation = Orientation.Horizontal};
                var lb = new Label {Content = roomNumber, HorizontalAlignment = HorizontalAlignment.Center, VerticalAlignment = VerticalAlignment.Center, Width = 30};
                var tb = new TextBox
                {
                    BorderBrush = Brushes.Black,
                    VerticalContentAlignment = VerticalAlignment.Center,
                    BorderThickness = new Thickness(1.0),
                    Name = "InputRoomName" + roomNumber,
                    MaxLength = 64,
                    Width = 150,
                    Height = 25
                };

                // The text box edits the node view model's roomName entry through a TwoWay
                // binding, so typed names are written back to the node without any code in this
                // window.
                System.Windows.PropertyPath prop = new System.Windows.PropertyPath("PropertyDictionary[roomName].Value");

                var binding = new System.Windows.Data.Binding{
                    Source = gprc.NodeViewModel,
                    Path = prop,
                    Mode = System.Windows.Data.BindingMode.TwoWay
                };

                tb.SetBinding(TextBox.TextProperty, binding);
                sp.Children.Add(lb);
                sp.Children.Add(tb);
                this.InputRoomNameArea.Children.Add(sp);
            }
        }


        #region スーパー雑多メソッド

        /// <summary>
        /// マスターの部屋のマウスイベント
        /// ①削除対象の選択
        /// ②部屋番号の連番生成
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void room_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // Decides by the room's state: a numbered room in the plain colour becomes the delete
            // target, a numbered room already marked is unmarked, and an unnumbered room gets the
            // next free number unless the allowed count is reached. Stylus input is ignored.
            if (e.StylusDevice != null)//char select isn't event
            {
                return;
            }

            // A click on a number label resolves to the room path under it; for any other sender
            // GetSelectedRoomPath returns null and the sender itself is taken as the room.
            Path selectedRoomPath = GetSelectedRoomPath(sender);
            //クリックしたのが部屋番号コントロールならコントロールの下の部屋パスに変更する
            if(null == selectedRoomPath)
            {
                selectedRoomPath = (Path)sender;
            }

            // 選択した部屋は辞書の中にございますかどうか
            if (IsContainsPathForPathDictionary(selectedRoomPath) && selectedRoomPath.Fill.ToString() == RoomColor.ToString())
            {
                // 削除対象を前決まりの対象を選択なしの色に戻す
                var defaultPath = mainCanvas.Children.OfType<Path>().FirstOrDefault(path => !IsWall(path) && path.Fill.ToString() == DelSelectedColor.ToString());
                // Only one room may be marked at a time: the first other room found in the delete
                // colour is set back before this one is marked. Fills are compared as colour
                // strings, so brushes that are different objects still match.
                if (defaultPath != null)
                    defaultPath.Fill = RoomColor;

                // 部屋の色を選択してると配色に変更する
                selectedRoomPath.Fill = DelSelectedColor;
                return;
            }
            // 部屋およびコントロールは辞書の中にございますかどうか
            else if (IsContainsPathForPathDictionary(selectedRoomPath) && selectedRoomPath.Fill.ToString() == DelSelectedColor.ToString())
            {
                // 選択した部屋はDelどうかの判定基準を解除する
                selectedRoomPath.Fill = RoomColor;
                // A second click on the marked room unmarks it.
                return;
            }
            else if (IsSelectedRoomFully())
            {
                // Once as many rooms are numbered as roomCount allows, clicks on unnumbered rooms
                // change nothing.
                return;
            }

            // 新しい部屋に番号を与え
            SetRoomNumberForRoomMouseDown(selectedRoomPath);
        }

        /// <summary>
        /// Maps a clicked number label to the room under it: the label text gives the number, the
        /// number gives a dictionary key, and the key's bounds find the live cell on mainCanvas,
        /// excluding walls. Returns null when the sender is not a ContentControl or any step finds
        /// nothing.
        /// </summary>
        public Path GetSelectedRoomPath(object sender)
        {
            Path selectedRoomPath = null;
            //コントロールから部屋を取得する
            if (sender is ContentControl)
            {
                ContentControl selectedCtrl = (ContentControl)sender;
                if(!IsContainsCtrlForCtrlDictionary(selectedCtrl))
                {
                    return null;
                }
                int keyRoomNo = GetRoomNumberForCtrlDictionary(selectedCtrl);
                if (!roomNumberPathDic.ContainsValue(keyRoomNo))
                {
                    return null;
                }

                Path keyRoomPath = roomNumberPathDic.First(x => (x.Value == keyRoomNo)).Key;

                selectedRoomPath = this.mainCanvas.Children.OfType<Path>().FirstOrDefault(path => !IsWall(path) && path.Data.Bounds == keyRoomPath.Data.Bounds);
            }

            return selectedRoomPath;
        }

        /// <summary>
        /// 部屋番号コントロールが辞書の中に存在するかどうか
        /// </summary>
        /// <param name="targetCtrl"></param>
        /// <returns></returns>
        public bool IsContainsCtrlForCtrlDictionary(ContentControl targetCtrl)
        {
            // Matches by displayed text, so any label showing the same number counts as present
            // even when it is a different control object.
            foreach (var item in roomNumberCtrlDic)
            {
                ContentControl thisCtrl = item.Value;
                var dicNum = RoomNumberToString(targetCtrl);
                var number = RoomNumberToString(thisCtrl);
                if (dicNum.Equals(number))
                    return true;
            }
            return false;
        }
  

        /// <summary>
        /// 壁のマウスイベント
        /// ③壁のサイズ変更
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void wall_MouseDown(object sender, MouseButtonEventArgs e)
        {
            if (e.StylusDevice != null)//char select isn't event
            {
                return;
            }

            // Acts by how many numbered rooms touch the clicked wall: with none nothing changes;
            // with one, the neighbouring cells merge into one larger room; with two or more, the
            // wall toggles between solid and combined (dashed with a transparent cover line).
            // Neighbours are found by sliding the wall 10 units to each side.
            var selectedWall = (Path)sender;

            var wallGeo = selectedWall.Data as LineGeometry;

            var wallType = GetWallType(selectedWall);

            var adjacentRooms = GetAdjacentRooms(mainCanvas, selectedWall);

            // numberCount counts numbered rooms directly beside the wall and chooses the branch
            // below.
            var numberCount = adjacentRooms.Select(room => GetRoomNumberForPathDictionary(room)).Count(roomNumber => 0 < roomNumber);

            // Point is a value type, so these locals keep the original end points for restoring
            // the wall after the probing below.
            var wallStartPoint = wallGeo.StartPoint;

            var wallEndPoint = wallGeo.EndPoint;

            if (wallType == WallType.Horizontal)
            {
                // When a neighbour is a merged room wider than the wall, the wall is stretched
                // over the full span of its neighbours and probed above and below, so rooms beside
                // the rest of that span are collected too. Example: a 29.5 wall beside a merged
                // room from x 0 to 65 gives minX 0 and span 64.5, so the probe line runs 0 to
                // 64.5.
                var minXParentRoom = adjacentRooms.Min(room => ((RectangleGeometry)room.Data).Bounds.X);

                var maxXParentRoom = adjacentRooms.Max(room => ((RectangleGeometry)room.Data).Bounds.TopRight.X) - minXParentRoom - PaddingMarginY;

                if (wallGeo.Bounds.TopRight.X - wallGeo.Bounds.TopLeft.X < maxXParentRoom)
                {
                    wallGeo.StartPoint = new Point(minXParentRoom, wallGeo.StartPoint.Y);
                    wallGeo.EndPoint = new Point(minXParentRoom + maxXParentRoom, wallGeo.EndPoint.Y);

                    // Up, down twice and up again bring the line back to its place; the end points
                    // are then restored from the saved points.
                    SlideWallToUp(selectedWall);
                    // Only rooms not yet in the list are appended, so a room reached by both the
                    // first lookup and a probe is listed once.
                    adjacentRooms.AddRange(GetAdjacentRooms(mainCanvas, selectedWall).Where(room => !adjacentRooms.Contains(room)).ToList());

                    SlideWallToDown(selectedWall);
                    SlideWallToDown(selectedWall);
                    adjacentRooms.AddRange(GetAdjacentRooms(mainCanvas, selectedWall).Where(room => !adjacentRooms.Contains(room)).ToList());

                    SlideWallToUp(selectedWall);

                    wallGeo.StartPoint = wallStartPoint;
                    wallGeo.EndPoint = wallEndPoint;

                }
            }
            else
            {
                // Same widening for a vertical wall, using the neighbours' vertical span and
                // probing left and right.
                var minYParentRoom = adjacentRooms.Min(room => ((RectangleGeometry)room.Data).Bounds.Y);

                var maxYParentRoom = adjacentRooms.Max(room => ((RectangleGeometry)room.Data).Bounds.BottomLeft.Y) - minYParentRoom - PaddingMarginY;

                if (wallGeo.Bounds.BottomLeft.Y - wallGeo.Bounds.TopLeft.Y < maxYParentRoom)
                {
                    wallGeo.StartPoint = new Point(wallGeo.StartPoint.X, minYParentRoom);
                    wallGeo.EndPoint = new Point(wallGeo.EndPoint.X, minYParentRoom + maxYParentRoom);

                    SlideWallToLeft(selectedWall);
                    adjacentRooms.AddRange(GetAdjacentRooms(mainCanvas, selectedWall).Where(room => !adjacentRooms.Contains(room)).ToList());

                    SlideWallToRight(selectedWall);
                    SlideWallToRight(selectedWall);
                    adjacentRooms.AddRange(GetAdjacentRooms(mainCanvas, selectedWall).Where(room => !adjacentRooms.Contains(room)).ToList());
                    
                    SlideWallToLeft(selectedWall);

                    wallGeo.StartPoint = wallStartPoint;
                    wallGeo.EndPoint = wallEndPoint;

                }
            }

            // adjacentNumberCount also counts numbered rooms reached through the widened probe, so
            // a wall beside one numbered room is left alone when another numbered room borders the
            // same span.
            var adjacentNumberCount = adjacentRooms.Select(room => GetRoomNumberForPathDictionary(room)).Count(roomNumber => 0 < roomNumber);

            // This case returns without changing anything.
            if (numberCount == 1 && 1 < adjacentNumberCount)
            {
                //1. 一つの部屋 　かつ　隣接部屋に番号付きも存在する　　→　拡張
                return;
            }
            else if (2 <= numberCount)
            {
                //2. 複数部屋　　　→　拡張・縮小
                if (selectedWall.Stroke!=CoverWallColor
                    &&selectedWall.StrokeDashArray.Count<1)
                {
                    #region Initialize Combine

                    // A wall that is neither the cover colour nor dashed becomes a combined wall:
                    // it is drawn dashed in the room colour, and a transparent copy of equal
                    // thickness tagged cover, with the same handler, is added after it so it sits
                    // above the dashed line.
                    var strokeDashArray = new DoubleCollection();

                    // Dash and gap lengths are multiples of the stroke thickness, so 0.7 on a
                    // 6-thick line gives dashes and gaps about 4.2 units long.
                    strokeDashArray.Add(0.7);
                    strokeDashArray.Add(0.7);

                    selectedWall.StrokeDashArray = strokeDashArray;

                    selectedWall.Stroke = Brushes.Gainsboro;
                    
                    
                    LineGeometry wallCombineGeo = selectedWall.Data as LineGeometry;
                    // The cover gets its own LineGeometry with the same points, so later slides of
                    // the dashed wall's geometry do not move it.
                    var coverWall = new System.Windows.Shapes.Path();
                    if (wallCombineGeo != null)
                    {
                        LineGeometry wallCombineGeo2 = new LineGeometry();
                        wallCombineGeo2.StartPoint = new Point(wallCombineGeo.StartPoint.X, wallCombineGeo.StartPoint.Y);
                        wallCombineGeo2.EndPoint = new Point(wallCombineGeo.EndPoint.X, wallCombineGeo.EndPoint.Y);

                        coverWall = new Path()
                        {
                            Tag = WallTagCover,
                            Stroke = CoverWallColor,
                            StrokeThickness = WallThickness,
                            Data = wallCombineGeo2
                        };

                        coverWall.MouseDown -= this.wall_MouseDown;
                        coverWall.MouseDown += this.wall_MouseDown;
                        mainCanvas.Children.Add(coverWall);
                    }

                    #endregion

                    return;
                }
                else
                {
                    #region Remove Combine

                    // Undoing a combination: finds a dashed line whose geometry meets the clicked
                    // line, gives it back its solid wall colour, then removes the clicked line
                    // from the canvas.
                    var combineWall = mainCanvas.Children.OfType<Path>()
                        .FirstOrDefault(path => (path.Data is LineGeometry) && path.StrokeDashArray.Count > 0
                        && path.Data.FillContainsWithDetail(selectedWall.Data) != IntersectionDetail.Empty);

                    if (combineWall != null)
                    {
                        combineWall.StrokeDashArray.Clear();
                        combineWall.Stroke = WallColor;
                    }

                    this.mainCanvas.Children.Remove(selectedWall);

                    #endregion
                    return;
                }

            }
            else if (numberCount == 1)
            {
                // One numbered neighbour and no other numbered room along the span: the neighbours
                // merge. With more than two neighbours, every defaultWall line inside the new room
                // is removed as well; with one or two, only the clicked wall is.
                if (2 < adjacentRooms.Count)
                {
                    //3.1.1.1. 3部屋以上、　かつ　横線　 →　複合　　（1:0:X　なので　複合に番号はつかない）

                    //3.1.1.2  3部屋以上、　かつ　横線　 →　複合　　（1:1:2　1番目の部屋 優先　＆　番号小さい方 優先）

                    if (wallType == WallType.Horizontal)
                    {
                        // CreateNewRoom takes the bounding box of all neighbours; the number then
                        // moves to the new path and the old cells are removed.
                        var newRoomPath = CreateNewRoom(adjacentRooms, WallType.Horizontal);
                        newRoomPath.MouseDown -= this.room_MouseDown;
                        newRoomPath.MouseDown += this.room_MouseDown;

                        this.mainCanvas.Children.Add(newRoomPath);

                        // The label control stays where it was placed, inside the old numbered
                        // cell, which the new room's bounding box covers.
                        UpdateRoomNumberPathDictionary(adjacentRooms, newRoomPath);

                        // 隣接部屋を削除
                        foreach (var room in adjacentRooms)
                        {
                            this.mainCanvas.Children.Remove(room);
                        }

                        // 複合して新しく生成された部屋に隣接する壁を削除
                        foreach (var wall in mainCanvas.Children.OfType<System.Windows.Shapes.Path>()
                            .Where(path => path.Tag != null && path.Tag.Equals(WallTagDefault) && ((RectangleGeometry)newRoomPath.Data).FillContainsWithDetail((LineGeometry)path.Data) != IntersectionDetail.Empty).ToList())
                        {
                            // Walls are gathered with ToList before removal because the canvas
                            // collection must not change while it is being enumerated; only
                            // defaultWall lines the new rectangle reports as intersecting are
                            // removed, so cover lines and pads stay.
                            mainCanvas.Children.Remove(wall);
                        }
                    }
                    else
                    {
                        // Same as the branch above, with the new room's size derived for a
                        // vertical wall.
                        var newRoomPath = CreateNewRoom(adjacentRooms, WallType.Vertical);
                        newRoomPath.MouseDown -= this.room_MouseDown;
                        newRoomPath.MouseDown += this.room_MouseDown;

                        this.mainCanvas.Children.Add(newRoomPath);

                        UpdateRoomNumberPathDictionary(adjacentRooms, newRoomPath);

                        // 隣接部屋を削除
                        foreach (var room in adjacentRooms)
                        {
                            this.mainCanvas.Children.Remove(room);
                        }

                        // 複合して新しく生成された部屋に隣接する壁を削除
                        foreach (var wall in mainCanvas.Children.OfType<Path>()
                            .Where(path => path.Tag != null && path.Tag.Equals(WallTagDefault) && ((RectangleGeometry)newRoomPath.Data).FillContainsWithDetail((LineGeometry)path.Data) != IntersectionDetail.Empty).ToList())
                        {
                            mainCanvas.Children.Remove(wall);
                        }
                    }

                }
                else
                {
                    //3.1.2. 2部屋以下、　かつ　横線　 →　複合　　（複合プロパって部屋数に自動変更）
                    var newRoomPath = CreateNewRoom(adjacentRooms, wallType == WallType.Horizontal ? WallType.Horizontal : WallType.Vertical);
                    // Example: cells (0,0) and (35,0) on both sides of the wall at x 32.5 become
                    // one room of 65 by 30, and that wall is removed.
                    newRoomPath.MouseDown -= this.room_MouseDown;
                    newRoomPath.MouseDown += this.room_MouseDown;

                    this.mainCanvas.Children.Add(newRoomPath);

                    UpdateRoomNumberPathDictionary(adjacentRooms, newRoomPath);

                    // 隣接部屋を削除
                    foreach (var room in adjacentRooms)
                    {
                        this.mainCanvas.Children.Remove(room);
                    }

                    this.mainCanvas.Children.Remove(selectedWall);



                }


            }
        }

        /// <summary>
        /// 結合された部屋に番号付きの部屋の番号を引き継ぎます。
        /// </summary>
        /// <param name="adjacentRooms"></param>
        /// <param name="newRoomPath"></param>
        private void UpdateRoomNumberPathDictionary(List<Path> adjacentRooms, Path newRoomPath)
        {
            // Takes the first numbered neighbour and its number, finds the dictionary key with the
            // same bounds, and re-keys the number to the new room. The caller only arrives here
            // when exactly one neighbour is numbered, so numberedRoom is set; when no key matches,
            // the dictionary is unchanged.
            var numberedRoom = adjacentRooms.Where(room => GetRoomNumberForPathDictionary(room) > 0).FirstOrDefault();

            var roomNumber = adjacentRooms.Select(room => GetRoomNumberForPathDictionary(room)).Where(number => number > 0).FirstOrDefault();

            var entry = roomNumberPathDic.FirstOrDefault(pair => pair.Key.Data.Bounds == numberedRoom.Data.Bounds);

            if (entry.Key != null)
            {
                roomNumberPathDic.Remove(entry.Key);
                roomNumberPathDic[newRoomPath] = roomNumber;
            }
        }

        /// <summary>
        /// 結合された部屋と他の部屋の間にある壁の太さを変えます。
        /// </summary>
        /// <param name="combineRoom"></param>
        void ResizeWalls(Path combineRoom, WallType selectedWallType)
        {
            // Rebuilds the walls around a merged room as longer lines. For a Horizontal merge,
            // vertical walls are grouped by X and each group is joined into one line, while
            // horizontal walls sharing a Y are joined only when there are at least two; the
            // Vertical case is the mirror image.
            var adjacentWalls = this.GetAdjacentWalls(this.mainCanvas, combineRoom);

            if (selectedWallType == WallType.Horizontal)
            {
                var sideWalls = adjacentWalls.Where(wall => GetWallType(wall) == WallType.Vertical).ToList();

                // GroupBy with FirstOrDefault picks one representative per X; the Where below then
                // gathers every wall at that X.
                var sideWallList = sideWalls.GroupBy(wall => ((LineGeometry)wall.Data).StartPoint.X).Select(g => g.FirstOrDefault()).ToList();

                foreach (var sideWall in sideWallList)
                {
                    var sideWallWrapper = sideWalls.Where(wall => ((LineGeometry)wall.Data).StartPoint.X == ((LineGeometry)sideWall.Data).StartPoint.X).ToList();

                    // CreateNewWall with the Horizontal type joins vertically stacked segments
                    // into one vertical line; the new line has no tag or handler, so the handler
                    // is attached here.
                    var newSideWall = CreateNewWall(sideWallWrapper, selectedWallType);
                    newSideWall.MouseDown -= this.wall_MouseDown;
                    newSideWall.MouseDown += this.wall_MouseDown;

                    this.mainCanvas.Children.Add(newSideWall);

                    foreach (var wall in sideWallWrapper)
                    {
                        this.mainCanvas.Children.Remove(wall);
                    }
                }

                var upAndDownWalls = adjacentWalls.Where(wall => GetWallType(wall) == WallType.Horizontal).ToList();
                var upAndDownWallList = upAndDownWalls.GroupBy(wall => ((LineGeometry)wall.Data).StartPoint.Y).Select(g => g.FirstOrDefault()).ToList();

                foreach (var upAndDownWall in upAndDownWallList)
                {
                    var upAndDownWallWrapper = upAndDownWalls.Where(wall => ((LineGeometry)wall.Data).StartPoint.Y == ((LineGeometry)upAndDownWall.Data).StartPoint.Y).ToList();

                    if (upAndDownWallWrapper.Count >= 2)
                    {
                        // Passing Vertical makes CreateNewWall produce one horizontal line
                        // spanning the group.
                        var newUpAndDownWall = CreateNewWall(upAndDownWallWrapper, WallType.Vertical);
                        newUpAndDownWall.MouseDown -= this.wall_MouseDown;
                        newUpAndDownWall.MouseDown += this.wall_MouseDown;

                        this.mainCanvas.Children.Add(newUpAndDownWall);

                        foreach (var wall in upAndDownWallWrapper)
                        {
                            this.mainCanvas.Children.Remove(wall);
                        }
                    }
                }
            }
            else
            {
                var upAndDownWalls = adjacentWalls.Where(wall => GetWallType(wall) == WallType.Horizontal).ToList();
                var upAndDownWallList = upAndDownWalls.GroupBy(wall => ((LineGeometry)wall.Data).StartPoint.Y).Select(g => g.FirstOrDefault()).ToList();

                foreach (var upAndDownWall in upAndDownWallList)
                {
                    var upAndDownWallWrapper = upAndDownWalls.Where(wall => ((LineGeometry)wall.Data).StartPoint.Y == ((LineGeometry)upAndDownWall.Data).StartPoint.Y).ToList();

                    var newUpAndDownWall = CreateNewWall(upAndDownWallWrapper, selectedWallType);
                    newUpAndDownWall.MouseDown -= this.wall_MouseDown;
                    newUpAndDownWall.MouseDown += this.wall_MouseDown;

                    this.mainCanvas.Children.Add(newUpAndDownWall);

                    foreach (var wall in upAndDownWallWrapper)
                    {
                        this.mainCanvas.Children.Remove(wall);
                    }
                }

                var sideWalls = adjacentWalls.Where(wall => GetWallType(wall) == WallType.Vertical).ToList();
                var sideWallList = sideWalls.GroupBy(wall => ((LineGeometry)wall.Data).StartPoint.X).Select(g => g.FirstOrDefault()).ToList();

                foreach (var sideWall in sideWallList)
                {
                    var sideWallWrapper = sideWalls.Where(wall => ((LineGeometry)wall.Data).StartPoint.X == ((LineGeometry)sideWall.Data).StartPoint.X).ToList();

                    if (sideWallWrapper.Count >= 2)
                    {
                        var newSideWall = CreateNewWall(sideWallWrapper, WallType.Horizontal);
                        newSideWall.MouseDown -= this.wall_MouseDown;
                        newSideWall.MouseDown += this.wall_MouseDown;

                        this.mainCanvas.Children.Add(newSideWall);

                        foreach (var wall in sideWallWrapper)
                        {
                            this.mainCanvas.Children.Remove(wall);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 結合によって生成された新しい部屋
        /// </summary>
        /// <param name="adjacentRooms"></param>
        Path CreateNewRoom(List<Path> adjacentRooms, WallType selectedWallType)
        {
            // Builds the merged room as the bounding box of the given cells. For a Horizontal wall
            // (cells stacked) width is the widest cell and height runs from the top to the lowest
            // bottom, e.g. (0,0,30,30) and (0,35,30,30) give (0,0,30,65), swallowing the gap. For
            // a Vertical wall width spans left to right and height is the tallest cell. Callers
            // attach the handler.
            var newRoomPath = new Path();

            var newRoomX = 0.0;
            var newRoomY = 0.0;
            var newRoomWidth = 0.0;
            var newRoomHeight = 0.0;

            if (selectedWallType == WallType.Horizontal)
            {
                newRoomX = adjacentRooms.Min(room => ((RectangleGeometry)room.Data).Bounds.X);
                newRoomY = adjacentRooms.Min(room => ((RectangleGeometry)room.Data).Bounds.Y);
                newRoomWidth = adjacentRooms.Select(room => ((RectangleGeometry)room.Data).Bounds.Width).Max();
                var minYPathBottom = adjacentRooms.Min(room => ((RectangleGeometry)room.Data).Bounds.TopLeft.Y);
                newRoomHeight = adjacentRooms.Max(room => ((RectangleGeometry)room.Data).Bounds.BottomLeft.Y) - minYPathBottom;
            }
            else
            {
                newRoomX = adjacentRooms.Min(room => ((RectangleGeometry)room.Data).Bounds.X);
                newRoomY = adjacentRooms.Min(room => ((RectangleGeometry)room.Data).Bounds.Y);
                var minXPathLeft = adjacentRooms.Min(room => ((RectangleGeometry)room.Data).Bounds.TopLeft.X);
                newRoomWidth = adjacentRooms.Max(room => ((RectangleGeometry)room.Data).Bounds.TopRight.X) - minXPathLeft;
                newRoomHeight = adjacentRooms.Select(room => ((RectangleGeometry)room.Data).Bounds.Height).Max();
            }

            var newRoomGeo = new RectangleGeometry();
            newRoomGeo.Rect = new Rect(newRoomX, newRoomY, newRoomWidth, newRoomHeight);

            newRoomGeo.RadiusX = 0.0;
            newRoomGeo.RadiusY = 0.0;

            // Brushes.Gainsboro is the same brush as RoomColor, so the merged room passes the fill
            // checks in room_MouseDown.
            newRoomPath.Fill = Brushes.Gainsboro;
            newRoomPath.Stroke = Brushes.Transparent;
            newRoomPath.StrokeThickness = 0;
            newRoomPath.Data = newRoomGeo;

            return newRoomPath;
        }

        /// <summary>
        /// 結合によって生成された新しい壁
        /// </summary>
        /// <param name="walls"></param>
        Path CreateNewWall(List<Path> walls, WallType selectedWallType)
        {
            // Joins collinear wall segments. Horizontal yields a vertical line at the first wall's
            // X from the smallest start Y to the largest end Y, e.g. (32.5,0)-(32.5,29.5) and
            // (32.5,35)-(32.5,64.5) become (32.5,0)-(32.5,64.5). Vertical yields a horizontal line
            // at the first wall's end Y from the smallest start X to the largest end X. The result
            // has no tag.
            double startX = 0.0;
            double startY = 0.0;
            double endX = 0.0;
            double endY = 0.0;

            if (selectedWallType == WallType.Horizontal)
            {
                startX = walls.Min(wall => ((LineGeometry)wall.Data).StartPoint.X);
                startY = walls.Min(wall => ((LineGeometry)wall.Data).StartPoint.Y);
                endX = walls.Select(wall => ((LineGeometry)wall.Data).StartPoint.X).FirstOrDefault();
                endY = walls.Max(wall => ((LineGeometry)wall.Data).EndPoint.Y);
            }
            else
            {
                startX = walls.Min(wall => ((LineGeometry)wall.Data).StartPoint.X);
                startY = walls.Min(wall => ((LineGeometry)wall.Data).StartPoint.Y);
                endX = walls.Max(wall => ((LineGeometry)wall.Data).EndPoint.X);
                endY = walls.Select(wall => ((LineGeometry)wall.Data).EndPoint.Y).FirstOrDefault();
            }

            var newWallGeo = new LineGeometry();
            newWallGeo.StartPoint = new Point(startX, startY);
            newWallGeo.EndPoint = new Point(endX, endY);

            return new Path()
            {
                Stroke = WallColor,
                StrokeThickness = WallThickness,
                Data = newWallGeo
            };
        }

        /// <summary>
        /// True for rectangle-shaped paths, that is cells, merged rooms and pads, and false for
        /// wall lines.
        /// </summary>
        private static bool IsCombine(Path path)
        {
            return path.Data is RectangleGeometry;
        }


        /// <summary>
        /// Chooses the number a union of two rooms keeps: if both are numbered with different
        /// numbers, the larger number and its label are dropped and the smaller moves to
        /// combinePath; otherwise the larger of the two moves. Example: 3 and 5 keep 3, while 0 and
        /// 4 keep 4. At least one room must be numbered for First to find an entry.
        /// </summary>
        private void SetRoomNumberForUnionShapes(Path roomPath1, Path roomPath2, Path combinePath)
        {
            var roomNumber1 = GetRoomNumberForPathDictionary(roomPath1);

            var roomNumber2 = GetRoomNumberForPathDictionary(roomPath2);

            var bigRoom = Math.Max(roomNumber1, roomNumber2);
            var smallRoom = Math.Min(roomNumber1, roomNumber2);

            if (roomNumber1 > 0 && roomNumber2 > 0 && roomNumber1 != roomNumber2)
            {

                // 部屋番号を入れ替える
                var bigPath = roomNumberPathDic.First(x => (x.Value == bigRoom)).Key;
                // DeleteRoomNumber removes both dictionary entries for the larger number and takes
                // its label off the canvas.
                this.DeleteRoomNumber(bigPath);

                var smallPath = roomNumberPathDic.First(x => (x.Value == smallRoom)).Key;
                roomNumberPathDic.Remove(smallPath);
                roomNumberPathDic[combinePath] = smallRoom;
            }
            else
            {
                var bigPath = roomNumberPathDic.First(x => (x.Value == bigRoom)).Key;
                roomNumberPathDic.Remove(bigPath);
                roomNumberPathDic[combinePath] = bigRoom;
            }
        }

        /// <summary>
        /// Removes a room's number: finds its label among the canvas's ContentControls by the text
        /// of the stored control, then drops the path entry, the control entry and the label,
        /// stopping at the first match. Nothing changes when the room has no number or no label
        /// with that text is on the canvas.
        /// </summary>
        private void DeleteRoomNumber(Path delRoomPath)
        {
            if (IsContainsPathForPathDictionary(delRoomPath))
            {
                int delRoomNumber = GetRoomNumberForPathDictionary(delRoomPath);

                // The number must also be a key of roomNumberCtrlDic for this indexer.
                ContentControl removeRoomText = roomNumberCtrlDic[delRoomNumber];


                foreach (object targetControl in this.mainCanvas.Children)
                {
                    if (targetControl is ContentControl)
                    {
                        ContentControl control = (ContentControl)targetControl;
                        var number1 = RoomNumberToString(removeRoomText);
                        var number2 = RoomNumberToString(control);
                        if (number1.Equals(number2))
                        {
                            var removePath = roomNumberPathDic.First(x => (x.Value == delRoomNumber)).Key;
                            roomNumberPathDic.Remove(removePath);
                            roomNumberCtrlDic.Remove(delRoomNumber);
                            this.mainCanvas.Children.Remove(control);
                            return;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 部屋番占領
        /// </summary>
        /// <param name="targetRoomPath"></param>
        void SetRoomNumberForRoomMouseDown(Path targetRoomPath)
        {
            // Numbers come from the group's GPRC nodes in ascending roomNumber order, and the
            // first one not yet used goes to the clicked room; e.g. nodes 1, 2 and 3 with 1 and 3
            // assigned give 2. When every node number is taken or there are no nodes, the first
            // free number from 1 to CountOfRoom is used, provided the room has no number yet.
            var gprcs = Nodes.GPRC.GetGprcsInSameRcGroup(this.ViewModel.Node, true);

            var existIn = false;
            if (0 < gprcs.Count)
            {
                gprcs.Sort((a, b) => (int)a.GetProperty("roomNumber").GetValue() - (int)b.GetProperty("roomNumber").GetValue());
                foreach (Nodes.GPRC gprc in gprcs)
                {
                    int roomNumber = (int)gprc.GetProperty("roomNumber").GetValue();
                    if (!roomNumberPathDic.ContainsValue(roomNumber))
                    {
                        // The label sits 8 below the room's top and 11 in from its left, or 7 for
                        // numbers of two digits, shifting wider text 4 units left.
                        ContentControl resultText = CreateText(roomNumber.ToString(), 12, Brushes.Black, roomNumber < 10 ? targetRoomPath.Data.Bounds.X + 11 : targetRoomPath.Data.Bounds.X + 7, targetRoomPath.Data.Bounds.Y + 8, 15, 15);
                        // Both dictionaries and the canvas are updated together so the two number
                        // sets stay in step.
                        roomNumberPathDic[targetRoomPath] = roomNumber;
                        roomNumberCtrlDic[roomNumber] = resultText;
                        this.mainCanvas.Children.Add(resultText);
                        existIn = true;
                        break;
                    }
                }
            }

            if (!existIn && !IsContainsPathForPathDictionary(targetRoomPath))
            {
                for (int i = 1; i <= CountOfRoom; i++)
                {
                    if (!roomNumberPathDic.ContainsValue(i))
                    {
                        ContentControl resultText = CreateText(i.ToString(), 12, Brushes.Black,
                            i < 10 ? targetRoomPath.Data.Bounds.X + 11 : targetRoomPath.Data.Bounds.X + 7,
                            targetRoomPath.Data.Bounds.Y + 8, 15, 15);
                        roomNumberPathDic[targetRoomPath] = i;
                        roomNumberCtrlDic[i] = resultText;
                        this.mainCanvas.Children.Add(resultText);

                        break;
                    }
                }
            }

        }


        /// <summary>
        /// Builds a number label at (x, y): a ContentControl holding a TextBlock, with
        /// room_MouseDown attached so a click on the label acts on the room beneath it, and ZIndex
        /// 1 so it is drawn and hit above the paths, which keep the default ZIndex of 0.
        /// </summary>
        private ContentControl CreateText(string text, double fontSize, Brush brush, double x, double y, double widh, double height)
        {

            ContentControl resultText = new ContentControl();
            Canvas.SetLeft(resultText, x);
            Canvas.SetTop(resultText, y);
            resultText.Width = widh;
            resultText.Height = height;
            resultText.MouseDown -= this.room_MouseDown;
            resultText.MouseDown += this.room_MouseDown;
            resultText.Background = InitNonVisibleWallColor;
            TextBlock tb = new TextBlock();
            tb.Text = text;
            tb.FontSize = fontSize;
            tb.Foreground = brush;
            resultText.Content = tb;
            resultText.SetValue(Panel.ZIndexProperty, 1);

            return resultText;
        }

        private ContentControl GetRoomNumberControl(int roomNumber)
        {
            return GetRoomNumberControl(roomNumber.ToString());
        }
        /// <summary>
        /// Finds the first label on mainCanvas whose text equals the given string; null when there
        /// is none.
        /// </summary>
        private ContentControl GetRoomNumberControl(String roomNumber)
        {
            return this.mainCanvas.Children.OfType<ContentControl>().FirstOrDefault(
                ctrl => ctrl.Content is TextBlock && ((TextBlock)ctrl.Content).Text.Equals(roomNumber));
        }

        /// <summary>
        /// 部屋がすでに部屋番号が占有しているかどうか
        /// </summary>
        /// <param name="targetRoom"></param>
        /// <returns></returns>
        public bool IsContainsPathForPathDictionary(Path targetRoom)
        {
            // Matches by bounds, not reference, so a key from DeserializeRoomState still matches
            // the live cell at the same place.
            var isExist = roomNumberPathDic.Keys.Any(roomPath => targetRoom.Data.Bounds == roomPath.Data.Bounds);
            return isExist;
        }

        /// <summary>
        /// 指定した部屋に隣接する壁リストを取得します。
        /// </summary>
        /// <param name="targetRoom"></param>
        /// <returns></returns>
        public List<Path> GetAdjacentWalls(Canvas targetCanvas, Path targetRoom)
        {
            // Candidates are visible lines (any stroke but transparent) plus anything tagged
            // combine, and each candidate is cast to LineGeometry. Each wall is slid 10 to both
            // sides (left and right for vertical, up and down for horizontal) and kept when the
            // shifted line meets the room; each probe is undone right after its test, and a wall
            // is added at most once.
            var adjacentWalls = new List<Path>();
            var walls = targetCanvas.Children.OfType<Path>().Where(
                path => ((path.Data is LineGeometry) && path.Stroke != Brushes.Transparent) ||
                (path.Tag != null && path.Tag.Equals(WallTagCombine))
                ).ToList();
            foreach (var wall in walls)
            {
                var wallGeo = ((LineGeometry)wall.Data);

                if (GetWallType(wall) == WallType.Vertical)
                {
                    SlideWallToLeft(wall);

                    // Tested after the slide and before undoing it; the slide changes the live
                    // geometry, so the undo has to follow every probe.
                    IntersectionDetail intersectionDetail1 = wallGeo.FillContainsWithDetail(targetRoom.Data);

                    SlideWallToRight(wall);

                    if (intersectionDetail1 != IntersectionDetail.Empty && !adjacentWalls.Contains(wall))
                    {
                        adjacentWalls.Add(wall);
                    }

                    SlideWallToRight(wall);

                    IntersectionDetail intersectionDetail2 = wallGeo.FillContainsWithDetail(targetRoom.Data);

                    SlideWallToLeft(wall);

                    if (intersectionDetail2 != IntersectionDetail.Empty && !adjacentWalls.Contains(wall))
                    {
                        adjacentWalls.Add(wall);
                    }

                }
                else
                {
                    SlideWallToUp(wall);

                    IntersectionDetail intersectionDetail1 = wallGeo.FillContainsWithDetail(targetRoom.Data);

                    SlideWallToDown(wall);

                    if (intersectionDetail1 != IntersectionDetail.Empty && !adjacentWalls.Contains(wall))
                    {
                        adjacentWalls.Add(wall);
                    }

                    SlideWallToDown(wall);

                    IntersectionDetail intersectionDetail2 = wallGeo.FillContainsWithDetail(targetRoom.Data);

                    SlideWallToUp(wall);

                    if (intersectionDetail2 != IntersectionDetail.Empty && !adjacentWalls.Contains(wall))
                    {
                        adjacentWalls.Add(wall);
                    }
                }



            }

            return adjacentWalls;
        }

        /// <summary>
        /// Accepts either a canvas, from which rectangle paths are taken, or a list of paths; any
        /// other argument is passed on to the list overload as null.
        /// </summary>
        public List<Path> GetAdjacentRooms(object target, Path targetWall)
        {
            Canvas tgtCanvas = target as Canvas;
            if (null != tgtCanvas)
            {
                return GetAdjacentRooms(tgtCanvas, targetWall);
            }
            else
            {
                return GetAdjacentRooms(target as List<Path>, targetWall);
            }
        }

        /// <summary>
        /// Only rectangle paths are candidates; wall lines are left out here.
        /// </summary>
        private static List<Path> GetAdjacentRooms(Canvas targetCanvas, Path targetWall)
        {
            return GetAdjacentRooms(targetCanvas.Children.OfType<Path>().Where(
                path => path.Data is RectangleGeometry).ToList(), targetWall);
        }

        /// <summary>
        /// Excludes the wall itself, anything IsWall accepts (including pads) and IsPadding lines,
        /// then slides the wall 10 to each side and collects the rooms each shifted line meets,
        /// appending both results without removing duplicates. Example: the wall at x 32.5 is
        /// probed at 22.5 and 42.5 and finds the cells at x 0 and x 35.
        /// </summary>
        private static List<Path> GetAdjacentRooms(List<Path> pathes, Path targetWall)
        {
            var adjacentRooms = new List<Path>();

            var rooms = pathes.Where(path => !(Equals(targetWall, path)) && !IsWall(path) && !IsPadding(path)).ToList();

            var targetGeo = (LineGeometry)targetWall.Data;

            if (GetWallType(targetWall) == WallType.Vertical)
            {
                SlideWallToLeft(targetWall);

                adjacentRooms.AddRange(rooms.Where(room => targetGeo.FillContainsWithDetail(room.Data) != IntersectionDetail.Empty).ToList());

                SlideWallToRight(targetWall);

                SlideWallToRight(targetWall);

                adjacentRooms.AddRange(rooms.Where(room => targetGeo.FillContainsWithDetail(room.Data) != IntersectionDetail.Empty).ToList());

                SlideWallToLeft(targetWall);
            }
            else
            {
                SlideWallToUp(targetWall);

                adjacentRooms.AddRange(rooms.Where(room => targetGeo.FillContainsWithDetail(room.Data) != IntersectionDetail.Empty).ToList());

                SlideWallToDown(targetWall);

                SlideWallToDown(targetWall);

                adjacentRooms.AddRange(rooms.Where(room => targetGeo.FillContainsWithDetail(room.Data) != IntersectionDetail.Empty).ToList());

                SlideWallToUp(targetWall);
            }

            return adjacentRooms;
        }

        /// <summary>
        /// 壁の種類を返します。
        /// </summary>
        /// <param name="wallPath"></param>
        /// <returns></returns>
        private static WallType GetWallType(Path wallPath)
        {
            // Only an exact X match counts as vertical, so a slanted line is Horizontal; the path
            // must carry a LineGeometry.
            var wallGeo = (LineGeometry)wallPath.Data;

            if (wallGeo.StartPoint.X == wallGeo.EndPoint.X)
            {
                return WallType.Vertical;
            }

            return WallType.Horizontal;
        }

        /// <summary>
        /// 指定した壁の位置を、隣接した部屋と接するかぎりぎりの位置まで左に提示をします。
        /// </summary>
        /// <param name="wallPath"></param>
        private static void SlideWallToLeft(Path wallPath)
        {
            // Moves both end points left by margin (10) on the live geometry; every probe pairs it
            // with SlideWallToRight to put the wall back.
            var wallGeo = (LineGeometry)wallPath.Data;

            wallGeo.StartPoint = new Point(wallGeo.StartPoint.X - (margin), wallGeo.StartPoint.Y);
            wallGeo.EndPoint = new Point(wallGeo.EndPoint.X - (margin), wallGeo.EndPoint.Y);
        }

        /// <summary>
        /// 指定した壁の位置を、隣接した部屋と接するかぎりぎりの位置まで右に提示をします。
        /// </summary>
        /// <param name="wallPath"></param>
        private static void SlideWallToRight(Path wallPath)
        {
            // Mirror of SlideWallToLeft; the up and down slides below do the same along Y.
            var wallGeo = (LineGeometry)wallPath.Data;

            wallGeo.StartPoint = new Point(wallGeo.StartPoint.X + (margin), wallGeo.StartPoint.Y);
            wallGeo.EndPoint = new Point(wallGeo.EndPoint.X + (margin), wallGeo.EndPoint.Y);
        }

        private static void SlideWallToUp(Path wallPath)
        {
            var wallGeo = (LineGeometry)wallPath.Data;

            wallGeo.StartPoint = new Point(wallGeo.StartPoint.X, wallGeo.StartPoint.Y - margin);
            wallGeo.EndPoint = new Point(wallGeo.EndPoint.X, wallGeo.EndPoint.Y - margin);
        }

        private static void SlideWallToDown(Path wallPath)
        {
            var wallGeo = (LineGeometry)wallPath.Data;

            wallGeo.StartPoint = new Point(wallGeo.StartPoint.X, wallGeo.StartPoint.Y + margin);
            wallGeo.EndPoint = new Point(wallGeo.EndPoint.X, wallGeo.EndPoint.Y + margin);
        }

        /// <summary>
        /// 壁じゃなく余白をパンする
        /// </summary>
        /// <param name="padPath"></param>
        public static void SlidePadToLeft(Path padPath)
        {
            // Shifts a pad rectangle left by margin, keeping its size; the other pad slides move
            // it right, up or down the same way.
            var padGeo = (RectangleGeometry)padPath.Data;

            padGeo.Rect = new Rect(padGeo.Rect.X - (margin), padGeo.Rect.Y, padGeo.Rect.Width, padGeo.Rect.Height);
        }

        /// <summary>
        /// 壁じゃなく余白をパンする
        /// </summary>
        /// <param name="padPath"></param>
        public static void SlidePadToRight(Path padPath)
        {
            var padGeo = (RectangleGeometry)padPath.Data;

            padGeo.Rect = new Rect(padGeo.Rect.X + (margin), padGeo.Rect.Y, padGeo.Rect.Width, padGeo.Rect.Height);
        }

        /// <summary>
        /// 壁じゃなく余白をパンする
        /// </summary>
        /// <param name="padPath"></param>
        public static void SlidePadToUp(Path padPath)
        {
            var padGeo = (RectangleGeometry)padPath.Data;

            padGeo.Rect = new Rect(padGeo.Rect.X, padGeo.Rect.Y - (margin), padGeo.Rect.Width, padGeo.Rect.Height);
        }

        /// <summary>
        /// 壁じゃなく余白をパンする
        /// </summary>
        /// <param name="padPath"></param>
        public static void SlidePadToDown(Path padPath)
        {
            var padGeo = (RectangleGeometry)padPath.Data;

            padGeo.Rect = new Rect(padGeo.Rect.X, padGeo.Rect.Y + (margin), padGeo.Rect.Width, padGeo.Rect.Height);
        }

        /// <summary>
        /// 指定した図形が壁かどうか
        /// </summary>
        /// <param name="geo"></param>
        /// <returns></returns>
        public static bool IsWall(Geometry geo)
        {
            // For a line, measures its length along its axis and returns true when it is over 5,
            // so a 29.5 grid wall counts and a slanted line, which leaves both ends at 0, does
            // not. For any other geometry, returns true when either side of its bounds is under
            // 25, so a 4.5 pad counts as a wall and a 30 by 30 cell does not.
            if (geo is LineGeometry)
            {
                var line = geo as LineGeometry;

                var x1 = line.StartPoint.X;
                var y1 = line.StartPoint.Y;
                var x2 = line.EndPoint.X;
                var y2 = line.EndPoint.Y;
                var start = 0.0;
                var end = 0.0;

                if (x1 == x2)
                {
                    start = y1;
                    end = y2;
                }
                else if (y1 == y2)
                {
                    start = x1;
                    end = x2;
                }

                var big = Math.Max(start, end);
                var small = Math.Min(start, end);
                return big - small > 5;
            }

            return geo.Bounds.Width < 25 || geo.Bounds.Height < 25;
        }
        public static bool IsWall(Path path)
        {
            return IsWall(path.Data);
        }
        public static bool IsPadding(Path path)
        {
            // Only a line whose bounds are exactly 5 high counts; rectangle pads are not caught
            // here but by IsWall.
            if (path.Data is LineGeometry)
            {
                var line = path.Data as LineGeometry;

                if (line.Bounds.Height==5)
                    return true;
            }
            return false;
        }


        public int GetRoomNumberForPathDictionary(Path targetRoom)
        {
            var geo = targetRoom.Data;
            return GetRoomNumberForPathDictionary(geo);
        }

        /// <summary>
        /// Returns the number of the first key with the same bounds, or 0 when there is none; 0
        /// means unnumbered throughout this class.
        /// </summary>
        public int GetRoomNumberForPathDictionary(Geometry targetRoom)
        {
            foreach (Path roomPath in roomNumberPathDic.Keys)
            {
                if (targetRoom.Bounds == roomPath.Data.Bounds)
                    return roomNumberPathDic[roomPath];
            }

            return 0;
        }

        public int GetRoomNumberForCtrlDictionary(ContentControl targetCtrl)
        {
            // Looks up by label text; returns 0 when no stored label shows the same text.
            foreach (var item in roomNumberCtrlDic)
            {
                ContentControl thisCtrl = item.Value;
                var dicNum = RoomNumberToString(targetCtrl);
                var number = RoomNumberToString(thisCtrl);
                if (dicNum.Equals(number))
                    return item.Key;
            }

            return 0;
        }

        public ContentControl GetCtrlForCtrlDictionary(int roomNumber)
        {
            // The indexer throws KeyNotFoundException when the number has no stored label.
            return roomNumberCtrlDic[roomNumber];
        }


        private static string RoomNumberToString(ContentControl ctrl)
        {
            // Gives an empty string when the content is not a TextBlock.
            var number = string.Empty;
            if (ctrl.Content is TextBlock)
            {
                number = ((TextBlock)ctrl.Content).Text;
            }

            return number;
        }

        private bool IsSelectedRoomFully()
        {
            // Counts numbered paths present on mainCanvas, so a number whose path has no shape of
            // matching bounds on the canvas is not counted.
            var paths = mainCanvas.Children.OfType<Path>().Where(path => GetRoomNumberForPathDictionary(path) > 0).ToList();
            return paths.Count >= ActualCountOfRoom;
        }

        public void CreateCanvasForNextWindow()
        {
            // Estimates the current grid width in cells as the rightmost path edge divided by 30,
            // truncated: a 6-cell grid ends at 5*35 + 30 = 205, giving 6. If the node's roomCount
            // now needs a larger grid, the builder reruns over the existing canvas with the larger
            // CountOfRoom, and shapes already present are skipped.
            var maxXTopRight = mainCanvas.Children.OfType<Path>().Max(path => path.Data.Bounds.TopRight.X);
            //キャンパスの外見も生成、もとの部屋いち変更
            int CanvasW = (int)(maxXTopRight / 30);
            int countOfRoom = GetRoomCount((int)this.ViewModel.Node.GetPropertyValue("roomCount"));

            // The X cursors are already 0 after the last build, so only the Y cursors are reset.
            this.roomY = 0.0;
            this.wallVerticalY = 0.0;
            this.wallHorizontalY = 0.0;

            if (CanvasW < countOfRoom)
            {
                CountOfRoom = countOfRoom;
                for (var rowCount = 0; rowCount < countOfRoom; rowCount++)
                {
                    this.InitializeRowRoom();
                    this.roomX = 0;
                    this.wallVerticalX = 0;
                    if (rowCount != CountOfRoom - 1)
                    {
                        this.InitializeRowWall();
                        this.wallHorizontalX = 0;
                    }

                    this.roomY += RoomHeight + WallHorizontalHeight;
                    this.wallVerticalY += RoomHeight + WallHorizontalHeight;
                    this.wallHorizontalY += RoomHeight + WallHorizontalHeight;
                }
            }

            // Every path larger than one cell in either direction, such as a merged room, clears
            // away all other paths its geometry reports as intersecting, such as cells and walls
            // the rebuild drew under it. Paths are gathered first and removed afterwards so the
            // canvas is not changed while being enumerated.
            var paths = this.mainCanvas.Children.OfType<Path>().ToList();
            var removedPaths = new List<Path>();
            foreach (var expansionRoom in paths.Where(path => path.Data.Bounds.Width > RoomWidth || path.Data.Bounds.Height > RoomHeight).ToList())
            {
                var additionRoom = this.mainCanvas.Children.OfType<Path>().Where(path => path.Data.Bounds != expansionRoom.Data.Bounds && expansionRoom.Data.FillContainsWithDetail(path.Data) != IntersectionDetail.Empty).ToList();

                removedPaths.AddRange(additionRoom);
            }

            foreach (var removedPath in removedPaths)
            {
                this.mainCanvas.Children.Remove(removedPath);
            }

            // 掲示されるように※MVVMなのでセンダーの破壊をしないようにﾋﾋっ
            var paths1 = mainCanvas.Children.OfType<Path>().ToList();
            // Copies, not the canvas children themselves, go to sendCanvas, since a WPF element
            // can have only one visual parent and mainCanvas must keep its children.
            var targetCtrls = mainCanvas.Children.OfType<ContentControl>().ToList();
            // 部屋を掲示
            foreach (var targetPath in paths1)
            {
                AddSendCanvas(targetPath);
            }
            // 部屋番号コントロールを掲示
            foreach (var targetCtrl in targetCtrls)
            {
                AddSendCanvas(targetCtrl);
            }
        }

        private void AddSendCanvas(Path targetPath)
        {
            // Rectangles are copied with square corners; pads keep their own fill and every other
            // rectangle gets RoomColor, which leaves highlight and delete marks out of the copy.
            if (targetPath.Data is RectangleGeometry)
            {
                //部屋の時
                var rectangleGeometry = (RectangleGeometry)targetPath.Data;
                var newGeometry = new RectangleGeometry
                {
                    Rect = new Rect(rectangleGeometry.Bounds.X, rectangleGeometry.Bounds.Y,
                        rectangleGeometry.Bounds.Width, rectangleGeometry.Bounds.Height),
                    RadiusX = 0,
                    RadiusY = 0
                };
                var newPath = new Path();
                newPath.Fill = targetPath.Tag != null && targetPath.Tag.Equals(PadTag) ? targetPath.Fill : RoomColor;
                newPath.Stroke = targetPath.Stroke;
                newPath.StrokeThickness = targetPath.StrokeThickness;
                newPath.Data = newGeometry;
                newPath.Tag = targetPath.Tag;
                sendCanvas.Children.Add(newPath);
            }
            else if (targetPath.Data is LineGeometry)
            {
                //壁の時
                var lineGeometry = (LineGeometry)targetPath.Data;
                // Walls are copied with their stroke, dash pattern and tag, at the standard wall
                // thickness.
                var newLineGeometry = new LineGeometry();
                newLineGeometry.StartPoint = new Point(lineGeometry.StartPoint.X, lineGeometry.StartPoint.Y);
                newLineGeometry.EndPoint = new Point(lineGeometry.EndPoint.X, lineGeometry.EndPoint.Y);
                var newPath = new Path();
                newPath.StrokeThickness = WallThickness;
                newPath.Stroke = targetPath.Stroke;
                newPath.StrokeDashArray = targetPath.StrokeDashArray;
                newPath.Data = newLineGeometry;
                newPath.Tag = targetPath.Tag;
                sendCanvas.Children.Add(newPath);
            }
            else
            {
                //合併した壁
                var lineGeometry = (CombinedGeometry)targetPath.Data;
                // A path that is neither rectangle nor line is cast to CombinedGeometry and
                // re-created as the union of its two parts, drawn with a transparent fill and zero
                // thickness.
                var newLineGeometry = new CombinedGeometry(GeometryCombineMode.Union, lineGeometry.Geometry1, lineGeometry.Geometry2);
                var newPath = new Path();
                newPath.Fill = Brushes.Transparent;
                newPath.Stroke = Brushes.Black;
                newPath.StrokeThickness = 0;
                newPath.Data = newLineGeometry;
                sendCanvas.Children.Add(newPath);
            }
        }

        private void AddSendCanvas(ContentControl targetCtrl)
        {
            // Recreates the label through CreateText at the same position and size, then detaches
            // the handler CreateText attached, so the copy does not react to clicks; the content
            // must be a TextBlock.
            TextBlock block = (TextBlock)targetCtrl.Content;
            ContentControl control = CreateText(block.Text, block.FontSize, block.Foreground, Canvas.GetLeft(targetCtrl), Canvas.GetTop(targetCtrl), targetCtrl.Width, targetCtrl.Height);
            control.MouseDown -= this.room_MouseDown;
            sendCanvas.Children.Add(control);
        }

        public void SetLayoutProperty()
        {
            // Writes the layout to every GPRC node of the group: the whole canvas serialized by
            // the node goes into roomLayoutState when at least one number label is on the canvas,
            // otherwise an empty string. A node whose roomNumber has a label also gets its own
            // room path and label serialized, and the others get empty strings.
            var gprcs = Nodes.GPRC.GetGprcsInSameRcGroup(this.ViewModel.Node, true);

            var layout = this.ViewModel.Node.SerializeRoomState(this.mainCanvas);

            foreach (Nodes.GPRC gprc in gprcs)
            {
                var roomNumberProp = gprc.GetProperty("roomNumber");
                var roomNumber = (int)roomNumberProp.GetValue();

                var layoutProp = gprc.GetProperty("roomLayoutState");

                if (IsSelectedRoom())
                {
                    layoutProp.SetValue(layout);
                }
                else
                {
                    layoutProp.SetValue(string.Empty);
                }

                if (this.roomNumberCtrlDic.ContainsKey(roomNumber))
                {
                    // First relies on roomNumberPathDic holding every number found in
                    // roomNumberCtrlDic.
                    var selectedRoomPath = roomNumberPathDic.First(x => (x.Value == roomNumber)).Key;
                    var roomPath = gprc.SerializeRoomState(selectedRoomPath);
                    gprc.GetProperty("roomPath").SetValue(roomPath);

                    var selectedRoomCtrl = roomNumberCtrlDic[roomNumber];
                    var roomCtrl = gprc.SerializeRoomState(selectedRoomCtrl);
                    gprc.GetProperty("roomNumberControl").SetValue(roomCtrl);
                }
                else
                {
                    gprc.GetProperty("roomPath").SetValue(string.Empty);
                    gprc.GetProperty("roomNumberControl").SetValue(string.Empty);
                }
            }
        }

        public void RoomNumberPropertyToDictionary()
        {
            // Rebuilds both dictionaries from the stored roomPath and roomNumberControl properties
            // of the group's nodes, skipping nodes whose roomPath is empty. The keys come from
            // DeserializeRoomState rather than from mainCanvas's children, which is why lookups
            // elsewhere match by bounds or text.
            this.roomNumberPathDic.Clear();
            this.roomNumberCtrlDic.Clear();

            foreach (Nodes.GPRC gprc in Nodes.GPRC.GetGprcsInSameRcGroup(this.ViewModel.Node, true))
            {
                var roomNumberProp = gprc.GetProperty("roomNumber");
                var roomNumber = (int)roomNumberProp.GetValue();

                var roomPathProp = gprc.GetProperty("roomPath");
                if (!roomPathProp.GetValue().ToString().Equals(string.Empty))
                {
                    var roomPath = (Path)gprc.DeserializeRoomState(roomPathProp.GetValue().ToString());

                    this.roomNumberPathDic[roomPath] = roomNumber;

                    var roomCtrlProp = gprc.GetProperty("roomNumberControl");
                    var roomCtrl = (ContentControl)gprc.DeserializeRoomState(roomCtrlProp.GetValue().ToString());
                    this.roomNumberCtrlDic[roomNumber] = roomCtrl;
                }
            }
        }


        private bool IsSelectedRoom()
        {
            // True once any label is on mainCanvas, which happens when at least one room has been
            // numbered.
            return this.mainCanvas.Children.OfType<ContentControl>().Any();
        }

        public void SetOnMouseDownEvent(Canvas mainCanvas)
        {
            // Attaches the wall or room handler to every child of the given canvas: pads are
            // skipped, paths IsWall accepts get wall_MouseDown, and other paths and all labels get
            // room_MouseDown. Removing before adding keeps one subscription per element when this
            // runs repeatedly.
            foreach (var child in mainCanvas.Children)
            {

                if (child is Path)
                {
                    var childPath = (Path)child;
                    if (childPath.Tag == null || !childPath.Tag.Equals(PadTag))
                    {
                        if (IsWall(childPath))
                        {
                            childPath.MouseDown -= this.wall_MouseDown;
                            childPath.MouseDown += this.wall_MouseDown;
                        }

                        else
                        {
                            childPath.MouseDown -= this.room_MouseDown;
                            childPath.MouseDown += this.room_MouseDown;
                        }
                    }
                }

                else if (child is ContentControl)
                {
                    var childCtrl = (ContentControl)child;
                    childCtrl.MouseDown -= this.room_MouseDown;
                    childCtrl.MouseDown += this.room_MouseDown;
                }

            }
        }

        public void DeleteRoom(Canvas targetCanvas)
        {
            // The target is the first path on mainCanvas filled with the delete colour, and
            // nothing happens when none is marked. Adjacent walls are looked up in targetCanvas,
            // while the room itself is always taken from mainCanvas.
            var targetRoom = mainCanvas.Children.OfType<Path>().FirstOrDefault(path => path.Fill != null && path.Fill.ToString() == DelSelectedColor.ToString());

            if (targetRoom == null)
                return;

            var adjacentWalls = GetAdjacentWalls(targetCanvas, targetRoom);

            // Cover lines beside the room are removed and dashed walls go back to solid, so no
            // combined wall stays next to the deleted room.
            foreach (var relatedWall in adjacentWalls.Where(wall => wall.Tag != null && wall.Tag.Equals(WallTagCover)).ToList())
            {
                mainCanvas.Children.Remove(relatedWall);
            }

            foreach (var wall in adjacentWalls.Where(path => path.StrokeDashArray.Count > 0).ToList())
            {
                wall.StrokeDashArray.Clear();
                wall.Stroke = WallColor;
            }

            // Drops the room's number from both dictionaries and removes its label from the
            // canvas.
            if (IsContainsPathForPathDictionary(targetRoom))
            {
                var roomNumber = GetRoomNumberForPathDictionary(targetRoom);

                var keyRoomPath = roomNumberPathDic.First(x => (x.Value == roomNumber)).Key;
                roomNumberPathDic.Remove(keyRoomPath);

                roomNumberCtrlDic.Remove(roomNumber);

                ContentControl keyRoomCtrl = GetRoomNumberControl(roomNumber);
                if (null != keyRoomCtrl)
                {
                    mainCanvas.Children.Remove(keyRoomCtrl);
                }
            }

            // The room is replaced by single cells filling its area, with walls in every gap.
            // Example: a merged room (0,0,65,30) gives a 2 by 1 matrix, so cells at x 0 and 35 and
            // one vertical wall at x 32.5 are drawn; a single 30 by 30 cell is just redrawn in
            // place, unnumbered.
            int[] roomMatrix = GetRoomMatrix(targetRoom);
            int intWidth = roomMatrix[0];
            int intHeight = roomMatrix[1];
            Rect b = targetRoom.Data.Bounds;
            mainCanvas.Children.Remove(targetRoom);

            double tempX = b.X;
            double tempY = b.Y;

            double wallX = b.X;
            double wallY = b.Y;

            for (int heightCnt = 0; heightCnt < intHeight; heightCnt++)
            {
                for (int widthCnt = 0; widthCnt < intWidth; widthCnt++)
                {
                    // 部屋を描く
                    Path roomPath = CreateRoom(tempX, tempY, 30, 30, RoomColor);
                    mainCanvas.Children.Add(roomPath);
                    // 壁を描く
                    if (widthCnt != intWidth - 1)
                    {
                        var lineEdition = CreateWall(tempX + 30 + PaddingMarginX, tempY, tempX + 30 + PaddingMarginX, tempY + 30 - PaddingMarginY);
                        mainCanvas.Children.Add(lineEdition);

                        // Pitch 35 is one cell plus the 5-unit gap; the X cursors return to the
                        // room's left edge after each row of horizontal walls.
                        tempX = tempX + 35;
                    }
                }

                if (heightCnt != intHeight - 1)
                {
                    // 壁を描く
                    for (int widthCnt = 0; widthCnt < intWidth; widthCnt++)
                    {
                        // Horizontal walls centred in the gap below the row, one for each column.
                        var lineEdition = CreateWall(wallX, wallY + 30 + PaddingMarginX, wallX + 30 - PaddingMarginY, wallY + 30 + PaddingMarginX);
                        mainCanvas.Children.Add(lineEdition);
                        if (widthCnt != intWidth - 1)
                        {
                            wallX = wallX + 35;
                        }
                    }
                    tempX = b.X;
                    wallX = b.X;
                }

                tempY = tempY + 35;
                wallY = wallY + 35;
            }
        }

        /// <summary>
        /// 設定ツールに表示されているRoomリストに存在しない部屋（左側判断基準）を除去する
        /// </summary>
        public void CheckExistenceOfRoom()
        {
            // Removes rooms whose number label does not sit at any position saved in the nodes'
            // roomNumberControl properties.
            var existingRooms = this.mainCanvas.Children.OfType<ContentControl>().ToList();
            // ToList makes the deserialization happen once; the trailing Select is lazy and only
            // re-projects the saved labels to their top-left points on each Contains.
            var shownRooms =
                    Nodes.GPRC.GetGprcsInSameRcGroup(this.ViewModel.Node, true)
                    .Where(gprc => !gprc.GetPropertyValue("roomNumberControl").ToString().Equals(string.Empty))
                    .Select(gprc => (ContentControl)gprc.DeserializeRoomState(gprc.GetPropertyValue("roomNumberControl").ToString()))
                    .ToList()
                    .Select(ctrl => new Point(Canvas.GetLeft(ctrl), Canvas.GetTop(ctrl)));

            var removedRooms = new List<ContentControl>();

            foreach (var ctrl in existingRooms)
            {
                var ctrlPoint = new Point(Canvas.GetLeft(ctrl), Canvas.GetTop(ctrl));
                if (!shownRooms.Contains(ctrlPoint))
                    removedRooms.Add(ctrl);
            }

            foreach (var ctrl in removedRooms)
            {
                var ctrlPoint = new Point(Canvas.GetLeft(ctrl), Canvas.GetTop(ctrl));

                // The room is the first path whose fill contains the label's top-left point, which
                // lies inside the cell where the label was placed.
                var room = this.mainCanvas.Children.OfType<Path>().FirstOrDefault(
                    room1 => room1.Data.FillContains(ctrlPoint));

                if (room != null)
                {
                    // DeleteRoom acts on the first path in the delete colour, so every other
                    // marked room is unmarked for the call and marked again afterwards; the label
                    // is then removed.
                    var markedRooms = this.mainCanvas.Children.OfType<Path>().Where(p => p != room && p.Fill != null && p.Fill.ToString() == DelSelectedColor.ToString()).ToList();
                    markedRooms.ForEach(p => p.Fill = RoomColor);
                    room.Fill = DelSelectedColor;
                    this.DeleteRoom(this.mainCanvas);
                    markedRooms.ForEach(p => p.Fill = DelSelectedColor);

                    mainCanvas.Children.Remove(ctrl);
                }
            }
        }

        #endregion

        /// <summary>
        /// 複合プロパに設定する部屋
        /// </summary>
        public void CreateCombinePropValue()
        {
            // Builds the bracketed list of the group's room numbers in ascending order, e.g. nodes
            // numbered 3, 1 and 2 give [1][2][3], and stores that same string in roomCombine on
            // every node of the group.
            var combinePropValue = string.Empty;

            var gprcs = Nodes.GPRC.GetGprcsInSameRcGroup(this.ViewModel.Node, true);
            gprcs.Sort((a, b) => (int)a.GetProperty("roomNumber").GetValue() - (int)b.GetProperty("roomNumber").GetValue());
            foreach (var gprc in gprcs)
            {
                var roomNumber = (int)gprc.GetPropertyValue("roomNumber");

                combinePropValue += "[" + roomNumber + "]";
            }

            foreach (var gprc in Nodes.GPRC.GetGprcsInSameRcGroup(this.ViewModel.Node, true))
            {
                gprc.GetProperty("roomCombine").SetValue(combinePropValue);
            }
        }

        private int[] GetRoomMatrix(Path roomPath)
        {
            // Counts how many 30-unit cells with 5-unit gaps fit across and down a room: subtract
            // 30, count if the rest is not negative, then subtract the gap. Width 65 gives 2,
            // width 30 gives 1, width 29.5 gives 0. Returns {across, down}, and {0, 0} for a
            // missing path or geometry.
            int heightCount = 0;
            int weightCount = 0;

            if (null == roomPath || null == roomPath.Data)
            {
                return new int[2] { weightCount, heightCount };
            }

            var curWidth = roomPath.Data.Bounds.Width;
            var curHeight = roomPath.Data.Bounds.Height;

            while (0 <= curWidth)
            {
                curWidth -= 30;

                if (0 <= curWidth)
                {
                    weightCount++;
                    curWidth -= 5;
                }
            }

            while (0 <= curHeight)
            {
                curHeight -= 30;

                if (0 <= curHeight)
                {
                    heightCount++;
                    curHeight -= 5;
                }
            }
            return new int[2] { weightCount, heightCount };
        }


        private void clearAllButton_Click(object sender, RoutedEventArgs e)
        {
            // Empties both dictionaries and the canvas, then builds a fresh grid;
            // InitializeGprcLayoutWindow creates a new canvas object and adds it to baseCanvas.
            roomNumberPathDic.Clear();


            roomNumberCtrlDic.Clear();

            mainCanvas.Children.Clear();

            InitializeGprcLayoutWindow();
        }

        /// <summary>
        /// Order matters here: highlights are cleared and the grid is finalized and copied to
        /// sendCanvas before the layout is serialized into the node properties, and
        /// CreateCombinePropValue runs after ClearRCPropOfBelongingToSameGrp. The window is hidden,
        /// not closed, so its Closed handler does not run and the node keeps its reference to it;
        /// the combine window opens at this window's position.
        /// </summary>
        private void okButton_Click(object sender, RoutedEventArgs e)
        {
            // 強調表示している部屋の色を元に戻す
            foreach (var path in mainCanvas.Children.OfType<Path>().Where(path => path.Fill != null && path.Fill.ToString().Equals(HighlightNomalColor.ToString())).ToList())
            {
                // Highlighted rooms get the plain colour back so that it is the colour that is
                // serialized.
                path.Fill = RoomColor;
            }

            // mainCanvasからsendCanvas生成
            this.CreateCanvasForNextWindow();

            // layout XMLをプロパテについてセットの場所
            this.SetLayoutProperty();

            this.ViewModel.Node.ClearRCPropOfBelongingToSameGrp();

            CreateCombinePropValue();


            this.ViewModel.Node.InitializeRCWindows();

            var combineWindow = this.ViewModel.Node.GprcCombineWindow;
            combineWindow.Top = Top;
            combineWindow.Left = Left;
            combineWindow.Show();
            combineWindow.Activate();
            this.Hide();
        }

        /// <summary>
        /// ウインドウが閉まったとき
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void GprcLayoutControlPanel_Closed(object sender, EventArgs e)
        {
            // Drops the node's reference to this window once the window has closed.
            this.ViewModel.Node.GprcLayoutWindow = null;
        }

        private void deleteButton_Click(object sender, RoutedEventArgs e)
        {
            this.DeleteRoom(mainCanvas);
        }

        private void PART_CLOSE_Click(object sender, RoutedEventArgs e)
        {
            // After closing, the main IDE form is activated when the node's NodeGui is null.
            this.Close();
            if (ViewModel.Node.NodeGui == null)
            {
                Norvivex.Creator.General.IDEForm.Instance.Activate();
            }

        }

        private void PART_MINIMIZE_Click(object sender, RoutedEventArgs e)
        {
            this.WindowState = WindowState.Minimized;
        }

        /// <summary>
        /// ウインドウをドラッグできる様にします。
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void PART_TITLEBAR_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // DragMove must be called while the left mouse button is down, which this handler
            // guarantees.
            this.DragMove();
        }


    }
}
