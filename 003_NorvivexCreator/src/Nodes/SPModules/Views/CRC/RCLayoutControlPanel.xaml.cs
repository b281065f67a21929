/*
 * Builds and edits a room layout in a WPF window: a square grid of 30-unit room cells on a canvas,
 * separated by clickable wall lines and sized from the room count read from the view model.
 * Clicking a room does one of three things: it gives the room the next free room number, or it
 * marks or unmarks the room for deletion. Clicking a wall merges a numbered room with its
 * unnumbered neighbours. Between two numbered rooms, a wall click instead toggles a dashed link.
 * Room numbers live in two dictionaries, path to number and number to label control, and are
 * matched by geometry bounds or label text rather than by object. OK copies the layout to
 * SendCanvas, serializes it into the group's CRR properties and opens the next window.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;
using Norvivex.Creator.General;
using Norvivex.Creator.Nodes.SPModules.ViewModels.CRC;
using Norvivex.Creator.Properties;

namespace Norvivex.Creator.Nodes.SPModules.Views.CRC
{
    using CRR = Norvivex.Creator.Nodes.CRR;
    public partial class RCLayoutControlPanel
    {
        //ブラシ設定
        public static readonly Brush HighlightCombineColor = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#554169E1")); // ロイヤルブルー
        /// <summary>
        /// Its color string is the same as LightSteelBlue, so Brush.ToString() gives the same text
        /// for this brush and for DelSelectedColor. okButton_Click therefore also clears a pending
        /// delete mark when it resets this highlight.
        /// </summary>
        public static readonly Brush HighlightNomalColor = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#ffB0C4DE")); // ライトスチールブルー
        /// <summary>
        /// Fill of the single room marked for deletion. Room states are read back only by comparing
        /// Fill.ToString() with this brush, so any fill of the same color counts as marked.
        /// RoomMouseDown, DeleteRoom and CheckExistenceOfRoom all rely on that comparison.
        /// </summary>
        public static readonly Brush DelSelectedColor = Brushes.LightSteelBlue;
        public static readonly Brush InitColor = Brushes.White;
        /// <summary>
        /// Background of the number labels from CreateText. A transparent brush still takes hit
        /// tests in WPF, so a click anywhere in the 15 by 15 label box reaches room_MouseDown.
        /// </summary>
        public static readonly Brush InitNonVisibleWallColor = Brushes.Transparent;
        /// <summary>
        /// Stroke of solid walls from CreateWall and CreateNewWall. A dashed link is set back to
        /// this stroke when it is undone.
        /// </summary>
        public static readonly Brush WallColor = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#ff999999")); // Dark Gray
        /// <summary>
        /// Stroke of the cover line laid over a linked wall. WallMouseDown compares the clicked
        /// wall's stroke with this brush by reference to tell a cover line from a real wall.
        /// </summary>
        public static readonly Brush CoverWallColor = Brushes.Transparent;
        /// <summary>
        /// Fill of an unmarked room. RoomMouseDown switches rooms between this fill and
        /// DelSelectedColor, and AddSendCanvas gives every non-pad rectangle this fill.
        /// </summary>
        public static readonly Brush RoomColor = Brushes.Gainsboro;
        
        public static int resizaParameter = 0;
        private enum WallResizingType
        {
            Expanded,
            Collapse
        }
        /// <summary>
        /// Orientation decided by GetWallType from a wall's geometry. WallMouseDown, CreateNewRoom
        /// and CreateNewWall branch on it.
        /// </summary>
        public enum WallType
        {
            Horizontal,
            Vertical
        }
        /// <summary>
        /// Direction for ResizeWallThickness: Expanded widens a thin rectangle wall by 5 on each
        /// side across its thin axis, and Collapse takes that back.
        /// </summary>
        public enum wallResizingType
        {
            Expanded,
            Collapse
        }

        /// <summary>
        /// Drawing cursors shared by InitializeRowRoom and InitializeRowWall, which read and
        /// advance them. Callers must zero the X cursors after each row helper and add 35 to all
        /// three Y cursors before the next row.
        /// </summary>
        private double roomX = 0;
        private double roomY = 0;
        private double wallHorizontalX = 0;
        private double wallHorizontalY = 0;
        private double wallVerticalX = 0;
        private double wallVerticalY = 0;

        /// <summary>
        /// Maps a room number to the label control drawn on mainCanvas. It is kept in step with
        /// roomNumberPathDic, and SetLayoutProperty expects a path entry for every number found
        /// here.
        /// </summary>
        private readonly Dictionary<int, ContentControl> roomNumberCtrlDic = new Dictionary<int, ContentControl>();
        /// <summary>
        /// Maps room geometry to room number. Keys can be deserialized objects rather than the
        /// paths on the canvas, so lookups match on Data.Bounds instead of the key object. Numbers
        /// are added only after a ContainsValue check, so each number appears at most once.
        /// </summary>
        private readonly Dictionary<Path, int> roomNumberPathDic = new Dictionary<Path, int>();

        public ViewModels.CRC.RCLayoutControlPanelViewModel ViewModel;
        /// <summary>
        /// Side length of the square grid in cells: 6, 12 or 16 from GetRoomCount, or 0.
        /// CreateCanvasForNextWindow can raise it, and the fallback numbering in
        /// SetRoomNumberForRoomMouseDown stops at it.
        /// </summary>
        private int CountOfRoom;
        /// <summary>
        /// Upper limit on numbered rooms, read from rmCount. IsSelectedRoomFully compares the count
        /// of numbered rooms against it.
        /// </summary>
        private int ActualCountOfRoom;

        /// <summary>
        /// Together with WallMargin this gives the 35-unit step between cell origins that the grid
        /// builders and DeleteRoom hard-code.
        /// </summary>
        public const double RoomWidth = 30; // ルームの横幅を30
        public const double RoomHeight = 30; // ルームの高さを30
        public const double Radius = 0;
        public const double RoomMargin = 30; // ルーム間の横の距離を30
        /// <summary>
        /// Gap between cells. IsWall also uses it as the shortest length a line needs to count as a
        /// wall, so the 29.5-long wall lines pass and a 5-long line does not.
        /// </summary>
        public const double WallMargin = 5; // ルーム間の横の距離を5
        public const double Thickness = 0; // 枠の線の太さ

        public const double WallHorizontalHeight = 5; // 横、縦を入れ替える
        public const double WallHorizontalWidth = 30; // 横、縦を入れ替える
        public const double WallVerticalheight = 30; // 横、縦を入れ替える
        public const double WallVerticalWidth = 5; // 横、縦を入れ替える
        /// <summary>
        /// Wider than the 5-unit gap, so a wall stroke centred 2.5 into the gap reaches 0.5 over
        /// each neighbouring cell.
        /// </summary>
        public const double WallThickness = 6;

        public const double PaddingMarginX = 2.5; // カーテンハドメの距離のマージン
        public const double PaddingMarginY = 0.5; // カーテンハドメの距離のマージン
        public const double PaddingWidth = 14.5; // カーテンハドメの距離のマージン

        /// <summary>
        /// Tags mark what a path is: CreateWall gives defaultWall, a transparent link overlay gets
        /// cover, and grid corner squares get pad. WallMouseDown removes only defaultWall lines
        /// inside a merged room, and AddSendCanvas keeps pad fills.
        /// </summary>
        public const string WallTagDefault = "defaultWall";
        public const string WallTagCover = "cover";
        public const string WallTagCombine = "combine";
        public const string CombineLineTag = "line";
        public const string PadTag = "pad";

        /// <summary>
        /// Used in two ways: as the extra padding in GetBorderSize, and as the distance the Slide
        /// methods move a wall or pad when probing for neighbours.
        /// </summary>
        private const double margin = 10;

        /// <summary>
        /// Holds the editable layout. InitializeCRCWindow replaces it with a new canvas, so any
        /// reference taken before that still points at the old one.
        /// </summary>
        private Canvas mainCanvas = new Canvas();
        /// <summary>
        /// Receives copies of the finished layout from CreateCanvasForNextWindow. Copies are needed
        /// because a WPF element can belong to only one panel at a time.
        /// </summary>
        private Canvas sendCanvas = new Canvas();
        public Canvas MainCanvas
        {
            get { return mainCanvas; }
            set { mainCanvas = value; }
        }
        public Canvas SendCanvas
        {
            get { return sendCanvas; }
        }

        /// <summary>
        /// Exposes the live dictionary itself, so callers can read and change the numbering
        /// directly.
        /// </summary>
        public Dictionary<Path, int> RoomNumberPathDic
        {
            get { return roomNumberPathDic; }
        }

        /// <summary>
        /// Reads the room counts, sizes the border to the grid, then builds the name inputs and the
        /// grid. The view model must hold int values under rmCount and maxRoomCount, because both
        /// are unboxed directly.
        /// </summary>
        public RCLayoutControlPanel(RCLayoutControlPanelViewModel model)
        {
            this.InitializeComponent();
            this.DataContext = model;

            this.ViewModel = model;

            this.ActualCountOfRoom = (int)this.ViewModel.PropertyDictionary["rmCount"].Value;
            int vmRoomCount = (int)this.ViewModel.PropertyDictionary["maxRoomCount"].Value;

            // maxRoomCount is raised to rmCount when smaller and written back to the view model,
            // so the grid is never sized for fewer rooms than can be numbered. Example: rmCount 8
            // and maxRoomCount 5 give 8, which GetRoomCount turns into a 12 by 12 grid.
            if (this.ActualCountOfRoom > vmRoomCount)
            {
                this.ViewModel.PropertyDictionary["maxRoomCount"].Value =
                    this.ActualCountOfRoom;
                vmRoomCount = (int)this.ViewModel.PropertyDictionary["maxRoomCount"].Value;
            }

            this.CountOfRoom = GetRoomCount(vmRoomCount);
            // Width and height use the same formula because the grid is square.
            this.baseBorder.Width = GetBorderSize(CountOfRoom);
            this.baseBorder.Height = GetBorderSize(CountOfRoom);
            // Lets the node drop its reference to this window once it closes.
            this.Closed += RCLayoutControlPanel_Closed;

            // Runs last because InitializeGUIComponents needs ViewModel and CountOfRoom to be set.
            InitializeGUIComponents();
        }

        private void InitializeGUIComponents()
        {
            InitializeInputNameArea();
            InitializeCRCWindow();
        }

        /// <summary>
        /// Rounds a room count up to one of three grid sizes: 1 to 6 gives 6, 7 to 12 gives 12, and
        /// anything above 12 gives 16.
        /// </summary>
        private int GetRoomCount(int vmRoomCount)
        {
            if (vmRoomCount >= 1 && vmRoomCount <= 6)
            {
                return 6;
            }
            else if (vmRoomCount >= 7 && vmRoomCount <= 12)
            {
                return 12;
            }
            else if (vmRoomCount > 12)
            {
                return 16;
            }
            // Zero or negative counts give an empty grid. GetBorderSize(0) then returns 5, because
            // the gap term becomes -5.
            return 0;
        }

        /// <summary>
        /// Adds up the cells, the gaps between them and the padding margin. Example: 6 cells give
        /// 30*6 + 5*5 + 10 = 215.
        /// </summary>
        private double GetBorderSize(int roomCount)
        {
            return RoomWidth * roomCount + WallMargin * (roomCount - 1) + margin;
        }
        
        /// <summary>
        /// Builds the full CountOfRoom by CountOfRoom grid row by row on a new canvas. Each row is
        /// a row of cells with vertical walls between them, followed (except after the last row) by
        /// a row of horizontal walls with corner pads. Each row sits 35 below the previous one.
        /// </summary>
        private void InitializeCRCWindow()
        {
            // A fresh canvas is created here, so clearAllButton_Click can rebuild the grid after
            // emptying the old children.
            mainCanvas = new Canvas();
            this.roomY = 0;
            this.wallVerticalY = 0;
            this.wallHorizontalY = 0;
            for (int i = 0; i < CountOfRoom; i++)
            {
                // The X cursors must be zeroed after each row helper, since both helpers leave
                // them at the last column's position.
                InitializeRowRoom();
                this.roomX = 0;
                this.wallVerticalX = 0;

                if (i != this.CountOfRoom - 1)
                {
                    InitializeRowWall();
                    this.wallHorizontalX = 0;
                }

                // All three Y cursors move together by the 35 step. Cells of row n therefore start
                // at y = 35n, and its horizontal walls sit at y = 35n + 32.5.
                this.roomY = this.roomY + 35;
                this.wallVerticalY = this.wallVerticalY + 35;
                this.wallHorizontalY = this.wallHorizontalY + 35;
            }

            // The built canvas becomes visible only once it is added to baseCanvas.
            this.baseCanvas.Children.Add(mainCanvas);
        }

        /// <summary>
        /// Adds one row of CountOfRoom cells at roomY, with a vertical wall after every cell but
        /// the last. A path is skipped when one with the same bounds is already on the canvas,
        /// which lets CreateCanvasForNextWindow rerun this on a filled canvas to extend it.
        /// </summary>
        private void InitializeRowRoom()
        {
            for (int i = 0; i < CountOfRoom; i++)
            {
                Path roomPath = this.CreateRoom(roomX, roomY, RoomWidth, RoomHeight, RoomColor);
                // Bounds equality is the duplicate test. A merged room has larger bounds, so the
                // single cells it replaced are added again here, and CreateCanvasForNextWindow
                // strips them afterwards.
                if (!mainCanvas.Children.OfType<Path>().Any(path => path.Data.Bounds == roomPath.Data.Bounds))
                {
                    mainCanvas.Children.Add(roomPath);
                }

                // 縦壁を追加するため、マス目の右端には描画しない
                if (i != this.CountOfRoom - 1)
                {
                    // The wall sits in the gap to the right of the cell. Example: for the cell at
                    // x = 35, the line runs from (67.5, y) to (67.5, y + 29.5).
                    Path wallPath = this.CreateWall(wallVerticalX + RoomWidth + PaddingMarginX,
                                                    wallVerticalY, 
                                                    wallVerticalX + RoomWidth + PaddingMarginX,
                                                    wallVerticalY + RoomHeight - PaddingMarginY);
                    if (!mainCanvas.Children.OfType<Path>().Any(path => path.Data.Bounds == wallPath.Data.Bounds))
                    {
                        mainCanvas.Children.Add(wallPath);
                    }

                    // Cursors advance only when a wall was drawn, so after the loop they point at
                    // the last column, not past it.
                    this.roomX = this.roomX + 35;
                    this.wallVerticalX = this.wallVerticalX + 35;
                }
            }
        }
        
        /// <summary>
        /// Adds the horizontal walls under the row at wallHorizontalY, plus a 4.5 by 4.5 pad in
        /// each gap corner between them. Like InitializeRowRoom, it skips any path whose bounds
        /// already exist on the canvas.
        /// </summary>
        private void InitializeRowWall()
        {
            for (int i = 0; i < CountOfRoom; i++)
            {
                // Example: under the cell at (35, 0), the line runs from (35, 32.5) to (64.5,
                // 32.5).
                Path wallPath = this.CreateWall(wallHorizontalX,
                                                wallHorizontalY + RoomHeight + PaddingMarginX,
                                                wallHorizontalX + RoomWidth - PaddingMarginY,
                                                wallHorizontalY + RoomHeight + PaddingMarginX);
                if (!mainCanvas.Children.OfType<Path>().Any(path => path.Data.Bounds == wallPath.Data.Bounds))
                {
                    mainCanvas.Children.Add(wallPath);
                }

                //パディング部分
                if (i != this.CountOfRoom - 1)
                {
                    // The pad fills the corner where the gaps between four cells meet, at (x + 30,
                    // y + 30). It is transparent and gets no click handler, and IsWall treats it
                    // as a wall because both its sides are under 25.
                    Path pad = this.CreateRoom(wallHorizontalX + RoomWidth,
                                               wallHorizontalY + RoomHeight,
                                               4.5,
                                               4.5,
                                               Brushes.Transparent,
                                               false);
                    
                    // The pad tag lets SetOnMouseDownEvent skip it and lets AddSendCanvas keep its
                    // transparent fill.
                    pad.Tag = PadTag;
                    if (!mainCanvas.Children.OfType<Path>().Any(path => path.Data.Bounds == pad.Data.Bounds))
                    {
                        mainCanvas.Children.Add(pad);
                    }
                }

                // Same condition as the pad block, so the cursor stays on the last column after
                // the loop.
                if (i != this.CountOfRoom - 1)
                {
                    wallHorizontalX = wallHorizontalX + 35;
                }
            }
        }

        /// <summary>
        /// Creates a room rectangle with the room click handler attached.
        /// </summary>
        public Path CreateRoom(double roomX, double roomY, double roomWidth, double roomHeight, Brush roomColor)
        {
            return CreateRoom(roomX, roomY, roomWidth, roomHeight, roomColor, true);
        }

        /// <summary>
        /// Builds a rectangle path with the given fill and an invisible zero-width stroke. With
        /// addEvent false the path gets no room_MouseDown handler, which is how InitializeRowWall
        /// builds pads.
        /// </summary>
        public Path CreateRoom(double roomX, double roomY, double roomWidth, double roomHeight, Brush roomColor, bool addEvent)
        {
            RectangleGeometry roomRectangleGeometry = new RectangleGeometry();
            roomRectangleGeometry.Rect = new Rect(roomX, roomY, roomWidth, roomHeight);
            roomRectangleGeometry.RadiusX = Radius;
            roomRectangleGeometry.RadiusY = Radius;

            Path roomPath = new Path();
            roomPath.Fill = roomColor;
            roomPath.Stroke = Brushes.Transparent;
            roomPath.StrokeThickness = Thickness;
            roomPath.Data = roomRectangleGeometry;
           
            if (addEvent)
            {
                // Removing the handler before adding it keeps a single subscription if this runs
                // again on the same path. The same pattern is used for every handler in this
                // class.
                roomPath.MouseDown -= room_MouseDown;
                roomPath.MouseDown += room_MouseDown;
            }
            return roomPath;
        }

        /// <summary>
        /// Builds a solid default wall as a line path of WallThickness with the wall click handler
        /// attached. Wall positions are later probed by moving this LineGeometry in place.
        /// </summary>
        private Path CreateWall(double startX, double startY, double endX, double endY)
        {
            LineGeometry wallLineGeometry = new LineGeometry();
            wallLineGeometry.StartPoint = new Point(startX, startY);
            wallLineGeometry.EndPoint = new Point(endX, endY);

            Path wallPath = new Path
            {
                Tag = WallTagDefault,
                Stroke = WallColor,
                StrokeThickness = WallThickness,
                Data = wallLineGeometry
            };
            wallPath.MouseDown -= wall_MouseDown;
            wallPath.MouseDown += wall_MouseDown;
            return wallPath;
        }

        /// <summary>
        /// Adds one row per CRR in the node's group: a label with the room number and a text box
        /// for the room name.
        /// </summary>
        private void InitializeInputNameArea()
        {
            List<CRR> crrNodes = CRR.GetCrrsInSameRcGroup(this.ViewModel.Node, true);
            // Sorted ascending by roomNumber so the rows appear in number order.
            crrNodes.Sort((CRR a, CRR b) => (int)a.GetProperty("roomNumber").GetValue() - (int)b.GetProperty("roomNumber").GetValue());
            foreach (CRR crrNode in crrNodes)
            {
                int roomNumber = (int)crrNode.GetProperty("roomNumber").GetValue();
                StackPanel stackPanel = new StackPanel()
                {
                    Margin = new Thickness(5),
                    Orientation = Orientation.Horizontal
                };

                Label numberLabel = new Label()
                {
                    Content = roomNumber,
                    HorizontalAlignment = HorizontalAlignment.Center,
                    VerticalAlignment = VerticalAlignment.Center,
                    Width = RoomWidth
                };

                // Input is capped at 64 characters. The control name includes the room number, so
                // each box has a distinct name.
                TextBox nameTextBox = new TextBox()
                {
                    BorderBrush = Brushes.Black,
                    VerticalContentAlignment = VerticalAlignment.Center,
                    BorderThickness = new Thickness(1),
                    Name = $"InputRoomName{roomNumber}",
                    MaxLength = 64,
                    Width = 150,
                    Height = 25
                };
                
                // Binds two-way to PropertyDictionary[roomName].Value on the CRR's node view
                // model, so edits reach the node without a save step in this window.
                var nameBinding = new System.Windows.Data.Binding
                {
                    Source = crrNode.NodeViewModel,
                    Path = new PropertyPath($"PropertyDictionary[roomName].Value"),
                    Mode = System.Windows.Data.BindingMode.TwoWay,
                };

                nameTextBox.SetBinding(TextBox.TextProperty, nameBinding);

                stackPanel.Children.Add(numberLabel);
                stackPanel.Children.Add(nameTextBox);

                InputRoomNameArea.Children.Add(stackPanel);
            }
        }
        
        /// <summary>
        /// Handles clicks on room paths and on number labels. Mouse events promoted from stylus or
        /// touch input carry a StylusDevice and are ignored here.
        /// </summary>
        private void room_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // マウスイベントのみ処理する。
            if (e.StylusDevice != null)
            {
                return;
            }
            // A label click is mapped to the canvas room it numbers. For a path sender this
            // returns null, and the path itself is used.
            Path selectedRoom = this.GetSelectedRoomPath(sender);
            if (selectedRoom == null)
            {
                selectedRoom = (Path)sender;
            }

            this.RoomMouseDown(selectedRoom);
        }

        /// <summary>
        /// Passing 0 as the number means choose the next free number.
        /// </summary>
        public void RoomMouseDown(Path selectedRoom)
        {
            this.RoomMouseDown(selectedRoom, 0);
        }

        /// <summary>
        /// Picks one of four outcomes for a clicked room. A numbered, unmarked room becomes the
        /// single delete-marked room, and a marked room is unmarked. When ActualCountOfRoom rooms
        /// are already numbered, the click is ignored; otherwise the room gets a number, roomnumber
        /// when non-zero. Fill states are told apart only by Fill.ToString().
        /// </summary>
        public void RoomMouseDown(Path selectedRoom, int roomnumber)
        {
            if (IsContainsPathForPathDictionary(selectedRoom) && selectedRoom.Fill.ToString() == RoomColor.ToString())
            {
                // Any earlier mark is cleared first, so at most one room is marked. DeleteRoom
                // depends on this when it takes the first marked path.
                Path previousRoom = mainCanvas.Children
                                                .OfType<Path>()
                                                .FirstOrDefault(path => !IsWall(path) && path.Fill.ToString() == DelSelectedColor.ToString());

                if (previousRoom != null)
                {
                    previousRoom.Fill = RoomColor;
                }
                selectedRoom.Fill = DelSelectedColor;
            }
            else if (IsContainsPathForPathDictionary(selectedRoom) && selectedRoom.Fill.ToString() == DelSelectedColor.ToString())
            {
                selectedRoom.Fill = RoomColor;
            }
            else if (IsSelectedRoomFully())
            {
                // The limit check comes after the mark checks, so numbered rooms can still be
                // marked and unmarked once the limit is reached.
                return;
            }
            else
            {
                this.SetRoomNumberForRoomMouseDown(selectedRoom, roomnumber);
            }
        }

        /// <summary>
        /// Maps a clicked number label to the live room path on mainCanvas in steps: label text,
        /// then the number from roomNumberCtrlDic, then the dictionary path with that number, then
        /// the canvas path with the same bounds. Returns null for non-label senders or when any
        /// step finds nothing.
        /// </summary>
        public Path GetSelectedRoomPath(Object sender)
        {
            Path selectedRoom = null;
            if (sender is ContentControl)
            {
                ContentControl ctrl = (ContentControl)sender;

                if (!IsContainsCtrlForCtrlDictionary(ctrl))
                {
                    return null;
                }

                int keyRoomNo = GetRoomNumberForCtrlDictionary(ctrl);
                
                if (!roomNumberPathDic.ContainsValue(keyRoomNo))
                {
                    return null;
                }

                // The dictionary key may be a deserialized object, so the canvas is searched for a
                // non-wall path with equal bounds instead of returning the key itself.
                Path keyRoomPath = roomNumberPathDic.First(x => x.Value == keyRoomNo).Key;
                
                selectedRoom = mainCanvas.Children
                                            .OfType<Path>()
                                            .FirstOrDefault(path => !IsWall(path)
                                                                && path.Data.Bounds == keyRoomPath.Data.Bounds);
            }
            return selectedRoom;
        }

        /// <summary>
        /// True when some stored label has the same text as targetCtrl, so labels are identified by
        /// text, not by reference. A control whose content is not a TextBlock yields an empty
        /// string, which matches any other such control.
        /// </summary>
        public bool IsContainsCtrlForCtrlDictionary(ContentControl targetCtrl)
        {
            foreach (KeyValuePair<int, ContentControl> pair in roomNumberCtrlDic)
            {
                ContentControl ctrlDic = pair.Value;
                string targetRoomNumber = RCLayoutControlPanel.RoomNumberToString(targetCtrl);
                string keyRoomNumberStr = RCLayoutControlPanel.RoomNumberToString(ctrlDic);

                if (targetRoomNumber.Equals(keyRoomNumberStr))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Handles clicks on wall lines, ignoring stylus-promoted mouse events in the same way as
        /// room_MouseDown.
        /// </summary>
        private void wall_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // マウスイベントのみ処理する。
            if (e.StylusDevice != null)
            {
                return;
            }

            Path selectedWall = (Path)sender;

            this.WallMouseDown(selectedWall);
        }

        /// <summary>
        /// Acts on a clicked wall according to how many rooms beside it carry numbers. With two or
        /// more, it toggles a dashed link between them, with a transparent cover line on top. With
        /// exactly one, it merges the numbered room and its unnumbered neighbours into one
        /// rectangle. With none, nothing changes. The wall geometry is moved while probing and put
        /// back before anything is decided.
        /// </summary>
        public void WallMouseDown(Path selectedWall)
        {
            RCLayoutControlPanel baseExp = this;

            LineGeometry wallLineGeometry = selectedWall.Data as LineGeometry; //LineGeometryを取得
            RCLayoutControlPanel.WallType wallType = GetWallType(selectedWall);
            // Neighbours are found by sliding the wall 10 to each side and testing which rooms it
            // then touches; see GetAdjacentRooms.
            List<Path> adjacentRooms = GetAdjacentRooms(mainCanvas, selectedWall);

            // Room number 0 means unnumbered, so this counts the numbered neighbours before any
            // widening.
            int prevRoomCount = adjacentRooms.Select(room => baseExp.GetRoomNumberForPathDictionary(room)).Count(roomNumber => roomNumber > 0);
           
            Point orgStartPoint = wallLineGeometry.StartPoint;
            Point orgEndPoint = wallLineGeometry.EndPoint;
            if (wallType == WallType.Horizontal)
            {
                // maxX is the span covered by the neighbours minus 0.5, the same trim a wall line
                // gets. Example: a wall from x 0 to 29.5 under a merged room spanning x 0 to 65
                // gives minX 0 and maxX 64.5, so the wall is shorter than the span.
                double minX = adjacentRooms.Min(room => (room.Data as RectangleGeometry).Bounds.X);
                double maxX = adjacentRooms.Max(room => (room.Data as RectangleGeometry).Bounds.TopRight.X) - minX - PaddingMarginY;
                // Runs only when a neighbour is wider than the wall. The line is stretched across
                // the whole span and probed above and below again, so every cell along the merged
                // edge joins adjacentRooms. Between two single cells the wall is already 29.5
                // long, so this step is skipped.
                if ((wallLineGeometry.Bounds.TopRight.X - wallLineGeometry.Bounds.TopLeft.X) < maxX)
                {
                    wallLineGeometry.StartPoint = new Point(minX, wallLineGeometry.StartPoint.Y);
                    wallLineGeometry.EndPoint = new Point(minX + (maxX), wallLineGeometry.EndPoint.Y);
                    // Up once, down twice, then up once: this probes both sides with a net move of
                    // zero before the endpoints are restored.
                    SlideWallToUp(selectedWall);
                    // Only rooms not yet in the list are appended, so this pass adds no
                    // duplicates.
                    adjacentRooms.AddRange((GetAdjacentRooms(mainCanvas, selectedWall)).Where(room => !adjacentRooms.Contains(room)).ToList());

                    SlideWallToDown(selectedWall);
                    SlideWallToDown(selectedWall);
                    adjacentRooms.AddRange((GetAdjacentRooms(mainCanvas, selectedWall)).Where(room => !adjacentRooms.Contains(room)).ToList());
                    SlideWallToUp(selectedWall);

                    // The original endpoints are restored here, so the stretching never shows on
                    // the canvas.
                    wallLineGeometry.StartPoint = orgStartPoint; //始点座標を設定
                    wallLineGeometry.EndPoint = orgEndPoint; //終点座標を設定
                }
            }
            else
            {
                // Vertical counterpart: the wall is compared with the neighbours' vertical span,
                // stretched to it, and probed left and right.
                double minY = adjacentRooms.Min(room => (room.Data as RectangleGeometry).Bounds.Y);
                double maxY = adjacentRooms.Max(room => (room.Data as RectangleGeometry).Bounds.BottomLeft.Y) - minY - PaddingMarginY;
                if ((wallLineGeometry.Bounds.BottomLeft.Y - wallLineGeometry.Bounds.TopLeft.Y) < maxY)
                {
                    wallLineGeometry.StartPoint = new Point(wallLineGeometry.StartPoint.X, minY);
                    wallLineGeometry.EndPoint = new Point(wallLineGeometry.EndPoint.X, minY + (maxY));
                    SlideWallToLeft(selectedWall);
                    adjacentRooms.AddRange((GetAdjacentRooms(mainCanvas, selectedWall)).Where(room => !adjacentRooms.Contains(room)).ToList());
                    SlideWallToRight(selectedWall);
                    SlideWallToRight(selectedWall);
                    adjacentRooms.AddRange((GetAdjacentRooms(mainCanvas, selectedWall)).Where(room => !adjacentRooms.Contains(room)).ToList());
                    SlideWallToLeft(selectedWall);

                    wallLineGeometry.StartPoint = orgStartPoint; //始点座標を設定
                    wallLineGeometry.EndPoint = orgEndPoint; //終点座標を設定
                }
            }

            // Recounts numbered rooms after the widened probe.
            int afterRoomCount = adjacentRooms.Select(room => baseExp.GetRoomNumberForPathDictionary(room)).Count(roomNumber => roomNumber > 0);
            // A lone numbered room whose widened edge also reaches another numbered room is left
            // as it is: the click neither merges nor links.
            if ((prevRoomCount == 1) && (afterRoomCount > 1))
            {
                return;
            }
            
            // Two numbered neighbours: the click links or unlinks them.
            if (prevRoomCount >= 2)
            {
                // A solid wall has a non-transparent stroke and an empty dash array. It becomes a
                // Gainsboro dashed line, and a transparent copy tagged cover is added on top;
                // later clicks hit that cover, which takes the other branch.
                if (selectedWall.Stroke != CoverWallColor && selectedWall.StrokeDashArray.Count < 1)
                {
                    DoubleCollection dc = new DoubleCollection();
                    dc.Add(0.7);
                    dc.Add(0.7);

                    selectedWall.StrokeDashArray = dc;
                    selectedWall.Stroke = Brushes.Gainsboro;

                    // The cover gets its own LineGeometry built from the same points, so probes
                    // that move one line do not move the other.
                    LineGeometry orgLineGeo = selectedWall.Data as LineGeometry;
                    if (orgLineGeo != null)
                    {
                        LineGeometry lineGeo = new LineGeometry();
                        lineGeo.StartPoint = new Point(orgLineGeo.StartPoint.X, orgLineGeo.StartPoint.Y);
                        lineGeo.EndPoint = new Point(orgLineGeo.EndPoint.X, orgLineGeo.EndPoint.Y);

                        Path wallPath = new Path()
                        {
                            Tag = WallTagCover,
                            Stroke = CoverWallColor,
                            StrokeThickness = WallThickness,
                            Data = lineGeo,
                        };
                        wallPath.MouseDown -= wall_MouseDown;
                        wallPath.MouseDown += wall_MouseDown;
                        // Added last, so it draws above the dashed wall and receives the clicks
                        // along that line.
                        mainCanvas.Children.Add(wallPath);
                    }
                }
                else
                {
                    // Unlinking: the dashed line under the clicked path is found by geometry
                    // overlap and made solid again, and the clicked path is removed.
                    Path coverWall = mainCanvas.Children
                                                .OfType<Path>()
                                                .FirstOrDefault(path => path.Data is LineGeometry
                                                                        && path.StrokeDashArray.Count > 0
                                                                        && path.Data.FillContainsWithDetail(selectedWall.Data) != System.Windows.Media.IntersectionDetail.Empty);

                    if (coverWall != null)
                    {
                        coverWall.StrokeDashArray.Clear();
                        coverWall.Stroke = RCLayoutControlPanel.WallColor;
                    }

                    mainCanvas.Children.Remove(selectedWall);
                }
            }
            else if (prevRoomCount == 1)
            {
                // More than two neighbours only happens after the widening above, when the merge
                // also takes in cells along a merged edge.
                if (adjacentRooms.Count > 2)
                {
                    if (wallType == WallType.Horizontal)
                    {

                        // CreateNewRoom attaches no handler, so the merged rectangle gets the room
                        // click handler here. It also takes over the number of the one numbered
                        // neighbour before the old cells are removed.
                        Path newRoomPath = CreateNewRoom(adjacentRooms, WallType.Horizontal);
                        newRoomPath.MouseDown -= room_MouseDown;
                        newRoomPath.MouseDown += room_MouseDown;
                        mainCanvas.Children.Add(newRoomPath);
                        UpdateRoomNumberPathDictionary(adjacentRooms, newRoomPath);

                        foreach (Path roomPath in adjacentRooms)
                        {
                            mainCanvas.Children.Remove(roomPath);
                        }

                        // Every default wall whose line touches or lies in the merged rectangle is
                        // removed. Walls without the defaultWall tag, such as those from
                        // CreateNewWall, are not matched.
                        var wallPaths = mainCanvas.Children
                                                    .OfType<Path>()
                                                    .Where(path => path.Tag != null
                                                                    && path.Tag.Equals(WallTagDefault)
                                                                    && ((RectangleGeometry)newRoomPath.Data).FillContainsWithDetail((LineGeometry)path.Data) != System.Windows.Media.IntersectionDetail.Empty)
                                                    .ToList();

                        foreach (Path wallPath in wallPaths)
                        {
                            mainCanvas.Children.Remove(wallPath);
                        }
                    }
                    else
                    {
                        // Mirror of the horizontal case for a vertical wall; only the direction
                        // passed to CreateNewRoom differs.
                        Path newRoomPath = CreateNewRoom(adjacentRooms, WallType.Vertical);
                        newRoomPath.MouseDown -= room_MouseDown;
                        newRoomPath.MouseDown += room_MouseDown;
                        mainCanvas.Children.Add(newRoomPath);
                        UpdateRoomNumberPathDictionary(adjacentRooms, newRoomPath);

                        foreach (Path roomPath in adjacentRooms)
                        {
                            mainCanvas.Children.Remove(roomPath);
                        }

                        var wallPaths = mainCanvas.Children
                                                    .OfType<Path>()
                                                    .Where(path => path.Tag != null
                                                                    && path.Tag.Equals(WallTagDefault)
                                                                    && ((RectangleGeometry)newRoomPath.Data).FillContainsWithDetail((LineGeometry)path.Data) != System.Windows.Media.IntersectionDetail.Empty)
                                                        .ToList();

                        foreach (Path wallPath in wallPaths)
                        {
                            mainCanvas.Children.Remove(wallPath);
                        }
                    }
                }
                else
                {
                    // Exactly two neighbours: the two cells become one rectangle, and only the
                    // clicked wall between them is removed.
                    if (wallType == WallType.Horizontal)
                    {

                        Path newRoomPath = CreateNewRoom(adjacentRooms, WallType.Horizontal);
                        newRoomPath.MouseDown -= room_MouseDown;
                        newRoomPath.MouseDown += room_MouseDown;
                        mainCanvas.Children.Add(newRoomPath);
                        this.UpdateRoomNumberPathDictionary(adjacentRooms, newRoomPath);

                        foreach (Path roomPath in adjacentRooms)
                        {
                            mainCanvas.Children.Remove(roomPath);
                        }

                        mainCanvas.Children.Remove(selectedWall);
                    }
                    else
                    {
                        
                        Path newRoomPath = CreateNewRoom(adjacentRooms, WallType.Vertical);
                        newRoomPath.MouseDown -= room_MouseDown;
                        newRoomPath.MouseDown += room_MouseDown;
                        mainCanvas.Children.Add(newRoomPath);
                        this.UpdateRoomNumberPathDictionary(adjacentRooms, newRoomPath);

                        foreach (Path roomPath in adjacentRooms)
                        {
                            mainCanvas.Children.Remove(roomPath);
                        }
                        mainCanvas.Children.Remove(selectedWall);
                    }
                }
            }
        }

        /// <summary>
        /// Moves the number from the first numbered room in adjacentRooms to newRoomPath. At least
        /// one room in the list must be numbered, and WallMouseDown only calls this when exactly
        /// one neighbour is. The label control is not moved and stays where it was drawn for the
        /// old room.
        /// </summary>
        private void UpdateRoomNumberPathDictionary(List<Path> adjacentRooms, Path newRoomPath)
        {
            Path firstRoomPath = adjacentRooms.Where(room => this.GetRoomNumberForPathDictionary(room) > 0).FirstOrDefault();
            int firstRoomNumber = adjacentRooms.Select(room => this.GetRoomNumberForPathDictionary(room)).Where(number => number > 0).FirstOrDefault();
            // Matches by bounds because the dictionary key may not be the canvas path itself.
            // Nothing changes if no key matches.
            KeyValuePair<Path, int> roomPathPair = roomNumberPathDic.FirstOrDefault(pair => pair.Key.Data.Bounds == firstRoomPath.Data.Bounds);
            if (roomPathPair.Key != null)
            {
                roomNumberPathDic.Remove(roomPathPair.Key);
                roomNumberPathDic[newRoomPath] = firstRoomNumber;
            }
        }

        /// <summary>
        /// Rebuilds the walls around a combined room. Adjacent walls are grouped by their shared X
        /// (vertical lines) or shared Y (horizontal lines), and a group is replaced by one line
        /// from CreateNewWall spanning it. Depending on selectedWallType, groups in one direction
        /// are always replaced and groups in the other only when they hold two or more walls.
        /// </summary>
        private void ResizeWalls(Path combineRoom, WallType selectedWallType)
        {
            List<Path> adjacentWalls = this.GetAdjacentWalls(mainCanvas, combineRoom);

            if (selectedWallType == WallType.Horizontal)
            {
                List<Path> adjacentSideWalls = adjacentWalls.Where(wall => GetWallType(wall) == WallType.Vertical).ToList();
                // GroupBy keeps one representative per X, and the inner query below collects the
                // whole group again for that representative.
                List<Path> sideWalls = adjacentSideWalls
                                        .GroupBy(wall => (wall.Data as LineGeometry).StartPoint.X)
                                        .Select(g => g.FirstOrDefault())
                                        .ToList();

                foreach (Path sideWall in sideWalls)
                {
                    List<Path> adjacentSideWall = adjacentSideWalls
                                                                    .Where(wall => (wall.Data as LineGeometry).StartPoint.X == (sideWall.Data as LineGeometry).StartPoint.X)
                                                                    .ToList();
                    // CreateNewWall with Horizontal joins lines stacked along one X into a single
                    // vertical line; the enum names the selected wall, not the result.
                    Path newWall = CreateNewWall(adjacentSideWall, WallType.Horizontal);
                    newWall.MouseDown -= wall_MouseDown;
                    newWall.MouseDown += wall_MouseDown;
                    mainCanvas.Children.Add(newWall);
                    foreach (Path wallPath in adjacentSideWall)
                    {
                        mainCanvas.Children.Remove(wallPath);
                    }
                }

                List<Path> adjacentUpAndDownWalls = adjacentWalls.Where(wall => GetWallType(wall) == WallType.Horizontal).ToList();
                List<Path> upAndDownWalls = adjacentUpAndDownWalls
                                                                    .GroupBy(wall => (wall.Data as LineGeometry).StartPoint.Y)
                                                                    .Select(g => g.FirstOrDefault())
                                                                    .ToList();
                double maxLength = upAndDownWalls.Max(wall => (wall.Data as LineGeometry).EndPoint.X - (wall.Data as LineGeometry).StartPoint.X);
                foreach (Path upAndDownWall in upAndDownWalls)
                {
                    List<Path> adjacentUpAndDownWall = adjacentUpAndDownWalls
                                                                .Where(wall => (wall.Data as LineGeometry).StartPoint.Y == (upAndDownWall.Data as LineGeometry).StartPoint.Y)
                                                                .ToList();

                    // A single wall on a row is left alone; two or more on the same Y are joined.
                    if (adjacentUpAndDownWall.Count >= 2)
                    {
                        Path newWall = CreateNewWall(adjacentUpAndDownWall, WallType.Vertical);
                        newWall.MouseDown -= wall_MouseDown;
                        newWall.MouseDown += wall_MouseDown;
                        mainCanvas.Children.Add(newWall);
                        foreach (Path wallPath in adjacentUpAndDownWall)
                        {
                            mainCanvas.Children.Remove(wallPath);
                        }
                    }
                }
            }
            else
            {
                List<Path> adjacentUpAndDownWalls = adjacentWalls.Where(wall => GetWallType(wall) == WallType.Horizontal).ToList();
                List<Path> upAndDownWalls = adjacentUpAndDownWalls
                                                .GroupBy(wall => (wall.Data as LineGeometry).StartPoint.Y)
                                                .Select(g => g.FirstOrDefault())
                                                .ToList();

                foreach (Path upAndDownWall in upAndDownWalls)
                {
                    List<Path> adjacentUpAndDownWall = adjacentUpAndDownWalls
                                                                .Where(wall => (wall.Data as LineGeometry).StartPoint.Y == (upAndDownWall.Data as LineGeometry).StartPoint.Y)
                                                                .ToList();
                    // Passes selectedWallType, which is Vertical in this branch, so CreateNewWall
                    // joins lines along one Y into one horizontal line.
                    Path newWall = CreateNewWall(adjacentUpAndDownWall, selectedWallType);
                    newWall.MouseDown -= wall_MouseDown;
                    newWall.MouseDown += wall_MouseDown;
                    mainCanvas.Children.Add(newWall);
                    foreach (Path wallPath in adjacentUpAndDownWall)
                    {
                        mainCanvas.Children.Remove(wallPath);
                    }
                }

                List<Path> adjacentSideWalls = adjacentWalls.Where(wall => GetWallType(wall) == WallType.Vertical).ToList();
                List<Path> sideWalls = adjacentSideWalls
                                        .GroupBy(wall => (wall.Data as LineGeometry).StartPoint.X)
                                        .Select(g => g.FirstOrDefault())
                                        .ToList();

                double maxLength = sideWalls.Max(wall => (wall.Data as LineGeometry).EndPoint.X - (wall.Data as LineGeometry).StartPoint.X);
                foreach (Path sideWall in sideWalls)
                {
                    List<Path> adjacentSideWall = adjacentSideWalls
                                                                    .Where(wall => (wall.Data as LineGeometry).StartPoint.X == (sideWall.Data as LineGeometry).StartPoint.X)
                                                                    .ToList();
                    if (adjacentSideWall.Count >= 2)
                    {
                        Path newWall = CreateNewWall(adjacentSideWall, WallType.Horizontal);
                        newWall.MouseDown -= wall_MouseDown;
                        newWall.MouseDown += wall_MouseDown;
                        mainCanvas.Children.Add(newWall);
                        foreach (Path wallPath in adjacentSideWall)
                        {
                            mainCanvas.Children.Remove(wallPath);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Returns an unattached rectangle covering all of adjacentRooms, filled Gainsboro and with
        /// no click handler. For a horizontal wall the rooms are stacked, so the height runs from
        /// the top of the highest room to the bottom of the lowest, and the width is the widest
        /// room's. A vertical wall swaps those roles.
        /// </summary>
        private Path CreateNewRoom(List<Path> adjacentRooms, WallType selectedWallType)
        {
            Path newRoomPath = new Path();

            double preNewRoomX = 0;
            double preNewRoomY = 0;
            double newRoomWidth = 0;
            double newRoomHeight = 0;

            if (selectedWallType == WallType.Horizontal)
            {
                preNewRoomX = adjacentRooms.Min(room => (room.Data as RectangleGeometry).Bounds.X);
                preNewRoomY = adjacentRooms.Min(room => (room.Data as RectangleGeometry).Bounds.Y);
                newRoomWidth = adjacentRooms.Select(room => (room.Data as RectangleGeometry).Bounds.Width).Max();
                double minTopLeftY = adjacentRooms.Min(room => (room.Data as RectangleGeometry).Bounds.TopLeft.Y);
                double maxBottomLeftY = adjacentRooms.Max(room => (room.Data as RectangleGeometry).Bounds.BottomLeft.Y);
                // Example: cells at y 0 to 30 and 35 to 65 give a height of 65. With a 65-wide
                // merged room and two cells below it, the result is a 65 by 65 square at the
                // minimum corner.
                newRoomHeight = maxBottomLeftY - minTopLeftY;
            }
            else
            {
                preNewRoomX = adjacentRooms.Min(room => (room.Data as RectangleGeometry).Bounds.X);
                preNewRoomY = adjacentRooms.Min(room => (room.Data as RectangleGeometry).Bounds.Y);
                double minTopLeftX = adjacentRooms.Min(room => (room.Data as RectangleGeometry).Bounds.TopLeft.X);
                double maxTopRigthX = adjacentRooms.Max(room => (room.Data as RectangleGeometry).Bounds.TopRight.X);
                // Example: cells at x 0 to 30 and 35 to 65 give a width of 65, which covers the
                // gap that held the wall.
                newRoomWidth = maxTopRigthX - minTopLeftX;
                newRoomHeight = adjacentRooms.Select(room => (room.Data as RectangleGeometry).Bounds.Height).Max();
            }

            RectangleGeometry newRoomRectangleGeometry = new RectangleGeometry();
            newRoomRectangleGeometry.Rect = new Rect(preNewRoomX, preNewRoomY, newRoomWidth, newRoomHeight);
            newRoomRectangleGeometry.RadiusX = Radius;
            newRoomRectangleGeometry.RadiusY = Radius;

            newRoomPath.Fill = Brushes.Gainsboro;
            newRoomPath.Stroke = Brushes.Transparent;
            newRoomPath.StrokeThickness = Thickness;
            newRoomPath.Data = newRoomRectangleGeometry;

            return newRoomPath;
        }

        /// <summary>
        /// Joins collinear wall lines into one. With Horizontal, the line starts at the smallest
        /// start X and Y and ends at the first wall's start X and the largest end Y, giving a
        /// vertical line. With Vertical, it ends at the largest end X and the first wall's end Y,
        /// giving a horizontal line. Example: lines at x 32.5 from 0 to 29.5 and from 35 to 64.5
        /// become one line from (32.5, 0) to (32.5, 64.5).
        /// </summary>
        private Path CreateNewWall(List<Path> walls, WallType selectedWallType)
        {
            double preNewStartX = 0;
            double preNewStartY = 0;
            double newEndX = 0;
            double newEndY = 0;
            if (selectedWallType == WallType.Horizontal)
            {
                preNewStartX = walls.Min(wall => (wall.Data as LineGeometry).StartPoint.X);
                preNewStartY = walls.Min(wall => (wall.Data as LineGeometry).StartPoint.Y);
                newEndX = walls.Select(wall => (wall.Data as LineGeometry).StartPoint.X).FirstOrDefault();
                newEndY = walls.Max(wall => (wall.Data as LineGeometry).EndPoint.Y);
            }
            else
            {
                preNewStartX = walls.Min(wall => (wall.Data as LineGeometry).StartPoint.X);
                preNewStartY = walls.Min(wall => (wall.Data as LineGeometry).StartPoint.Y);
                newEndX = walls.Max(wall => (wall.Data as LineGeometry).EndPoint.X);
                newEndY = walls.Select(wall => (wall.Data as LineGeometry).EndPoint.Y).FirstOrDefault();
            }

            LineGeometry newWallLineGeometry = new LineGeometry();
            newWallLineGeometry.StartPoint = new Point(preNewStartX, preNewStartY);
            newWallLineGeometry.EndPoint = new Point(newEndX, newEndY);


            // The new path has no Tag and no handler; callers attach wall_MouseDown themselves.
            Path newWallPath = new Path
            {
                Stroke = WallColor,
                StrokeThickness = WallThickness,
                Data = newWallLineGeometry
            };

            return newWallPath;
        }

        /// <summary>
        /// True for any RectangleGeometry path, whether a single cell or a merged room.
        /// </summary>
        private static bool IsCombine(Path path)
        {
            return path.Data is RectangleGeometry ? true : false;
        }

        /// <summary>
        /// Hands one room number to combinePath when two rooms are united. If both rooms carry
        /// different numbers, the larger number and its label are deleted and the smaller moves to
        /// combinePath; otherwise the larger of the two numbers moves. Example: 2 and 5 leave 2,
        /// while 0 and 3 give 3. At least one room must be numbered, because First throws when no
        /// entry has the number.
        /// </summary>
        private void SetRoomNumberForUnionShapes(Path roomPath1, Path roomPath2, Path combinePath)
        {
            int roomPathNumber1 = this.GetRoomNumberForPathDictionary(roomPath1);
            int roomPathNumber2 = this.GetRoomNumberForPathDictionary(roomPath2);

            int greaterPathNumber = Math.Max(roomPathNumber1, roomPathNumber2);
            int smallerPathNumber = Math.Min(roomPathNumber1, roomPathNumber2);

            if (roomPathNumber1 > 0 && roomPathNumber2 > 0 && roomPathNumber1 != roomPathNumber2)
            {
                Path greaterRoomPath = roomNumberPathDic.First(x => x.Value == greaterPathNumber).Key;
                this.DeleteRoomNumber(greaterRoomPath);

                Path smallerRoomPath = roomNumberPathDic.First(x => x.Value == smallerPathNumber).Key;
                roomNumberPathDic.Remove(smallerRoomPath);
                roomNumberPathDic[combinePath] = smallerPathNumber;
            }
            else
            {
                Path greaterRoomPath = roomNumberPathDic.First(x => x.Value == greaterPathNumber).Key;
                roomNumberPathDic.Remove(greaterRoomPath);
                roomNumberPathDic[combinePath] = greaterPathNumber;
            }
        }

        /// <summary>
        /// Removes a room's number from both dictionaries and its label from mainCanvas, finding
        /// the label by its text. If the number has no entry in roomNumberCtrlDic, the indexer
        /// throws KeyNotFoundException.
        /// </summary>
        private void DeleteRoomNumber(Path delRoomPath)
        {
            if (IsContainsPathForPathDictionary(delRoomPath))
            {
                int delRoomNumber = GetRoomNumberForPathDictionary(delRoomPath);
                ContentControl delCtrl = roomNumberCtrlDic[delRoomNumber];
                IEnumerable children = mainCanvas.Children;
                IEnumerator childrenEnumerator = children.GetEnumerator();

                // Walks the children with a raw enumerator. The break right after removing the
                // label keeps the enumerator from advancing over a collection that has just
                // changed.
                while (childrenEnumerator.MoveNext())
                {
                    if (childrenEnumerator.Current is ContentControl)
                    {
                        ContentControl loopCtrl = (ContentControl)childrenEnumerator.Current;
                        string deleteRoomNumber = RoomNumberToString(delCtrl);
                        string loopRoomNumber = RoomNumberToString(loopCtrl);
                        if (deleteRoomNumber.Equals(loopRoomNumber))
                        {
                            Path delRoom = roomNumberPathDic.First(x => x.Value == delRoomNumber).Key;
                            roomNumberPathDic.Remove(delRoom);
                            roomNumberCtrlDic.Remove(delRoomNumber);
                            mainCanvas.Children.Remove(loopCtrl);
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Passing 0 means take the next free number.
        /// </summary>
        private void SetRoomNumberForRoomMouseDown(Path targetRoomPath)
        {
            this.SetRoomNumberForRoomMouseDown(targetRoomPath, 0);
        }

        /// <summary>
        /// Gives targetRoomPath a number and draws its label. When the group has CRRs, their
        /// numbers are tried in ascending order and the first unused one wins; a non-zero
        /// targetRoomNumber replaces each candidate, so it is used if free. Failing that, and only
        /// if the room is still unnumbered, the smallest free number from 1 to CountOfRoom is used.
        /// Example: CRR numbers 1, 2 and 3, with 1 and 3 taken, give 2.
        /// </summary>
        private void SetRoomNumberForRoomMouseDown(Path targetRoomPath, int targetRoomNumber)
        {
            List<CRR> crrNodes = CRR.GetCrrsInSameRcGroup(this.ViewModel.Node, true);
            bool recentFlag = false;

            if (crrNodes.Count > 0)
            {
                crrNodes.Sort((CRR a, CRR b) => (int)a.GetProperty("roomNumber").GetValue() - (int)b.GetProperty("roomNumber").GetValue());
                foreach (CRR crrNode in crrNodes)
                {
                    int roomNumber = (int)crrNode.GetProperty("roomNumber").GetValue();
                    if (targetRoomNumber != 0)
                    {
                        roomNumber = targetRoomNumber;
                    }

                    if (!roomNumberPathDic.ContainsValue(roomNumber))
                    {
                        // The label sits 8 below the room's top edge, and 11 in from the left for
                        // one digit or 7 for two. Example: a room at x 35 gets its label at x 46
                        // for 2 and at x 42 for 12.
                        ContentControl ctrl = this.CreateText(roomNumber.ToString(),
                            12,
                            Brushes.Black,
                            (roomNumber < 10) ? targetRoomPath.Data.Bounds.X + 11 : targetRoomPath.Data.Bounds.X + 7,
                            targetRoomPath.Data.Bounds.Y + 8,
                            15,
                            15);

                        // Both dictionaries are written together, keeping number, path and label
                        // in step.
                        roomNumberPathDic[targetRoomPath] = roomNumber;
                        roomNumberCtrlDic[roomNumber] = ctrl;
                        mainCanvas.Children.Add(ctrl);

                        // Stops at the first free number; recentFlag keeps the fallback below from
                        // assigning a second number.
                        recentFlag = true;
                        break;
                    }
                }
            }

            // Fallback for when the group has no CRRs or every candidate number is taken.
            if (!recentFlag && !IsContainsPathForPathDictionary(targetRoomPath))
            {
                for (int i = 1; i <= this.CountOfRoom; i++)
                {
                    if (!roomNumberPathDic.ContainsValue(i))
                    {
                        ContentControl ctrl = this.CreateText(i.ToString(),
                            12,
                            Brushes.Black,
                            (i < 10) ? targetRoomPath.Data.Bounds.X + 11 : targetRoomPath.Data.Bounds.X + 7,
                            targetRoomPath.Data.Bounds.Y + 8,
                            15,
                            15);

                        roomNumberPathDic[targetRoomPath] = i;
                        roomNumberCtrlDic[i] = ctrl;
                        mainCanvas.Children.Add(ctrl);
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Creates a positioned number label: a fixed-size ContentControl holding a TextBlock, with
        /// a transparent background for hit testing. ZIndex 1 draws it above the room and wall
        /// paths, and room_MouseDown is attached so a click on the number acts on its room.
        /// </summary>
        private ContentControl CreateText(string text, double fontSize, Brush brush, double x, double y, double widh, double height)
        {
            ContentControl ctrl = new ContentControl();

            Canvas.SetLeft(ctrl, x);
            Canvas.SetTop(ctrl, y);
            ctrl.Width = widh;
            ctrl.Height = height;
            ctrl.MouseDown -= room_MouseDown;
            ctrl.MouseDown += room_MouseDown;

            ctrl.Background = InitNonVisibleWallColor;

            TextBlock textBlock = new TextBlock();
            textBlock.Text = text;
            textBlock.FontSize = fontSize;
            textBlock.Foreground = brush;
            ctrl.Content = textBlock;
            ctrl.SetValue(Panel.ZIndexProperty, 1);

            return ctrl;
        }

        private ContentControl GetRoomNumberControl(int roomNumber)
        {
            return this.GetRoomNumberControl(roomNumber.ToString());
        }

        /// <summary>
        /// Returns the first label on mainCanvas whose text equals roomNumber, or null.
        /// </summary>
        private ContentControl GetRoomNumberControl(string roomNumber)
        {
            return mainCanvas.Children
                                    .OfType<ContentControl>()
                                    .FirstOrDefault(ctrl => ctrl.Content is TextBlock && (ctrl.Content as TextBlock).Text.Equals(roomNumber));
        }

        /// <summary>
        /// Lookup by bounds, not reference: any key whose geometry bounds equal the target's counts
        /// as present.
        /// </summary>
        public bool IsContainsPathForPathDictionary(Path targetRoom)
        {
            // パスディクショナリにすでに存在してるかどうか
            bool isAlreadyDic = roomNumberPathDic.Keys.Any(roomPath => targetRoom.Data.Bounds == roomPath.Data.Bounds);
            return isAlreadyDic;
        }

        /// <summary>
        /// Returns the wall lines around targetRoom. Each non-transparent line, and any path tagged
        /// combine, is slid 10 to each side in turn and kept when the moved line touches the room.
        /// Each slide is undone before the next test, so the walls end where they started, and a
        /// wall is added only once.
        /// </summary>
        public List<Path> GetAdjacentWalls(Canvas targetCanvas, Path targetRoom)
        {
            List<Path> adjacentWalls = new List<Path>();

            // Lines stroked with Brushes.Transparent are left out unless tagged combine. Paths
            // tagged combine are cast to LineGeometry below, so they must hold a line.
            var paths = targetCanvas.Children.OfType<Path>()
                                            .Where(path => (path.Data is LineGeometry
                                                            && path.Stroke != Brushes.Transparent)
                                                            || (path.Tag != null && path.Tag.Equals(WallTagCombine)))
                                            .ToList();

            foreach (Path path in paths)
            {
                LineGeometry pathLinePath = (LineGeometry)path.Data;

                if (RCLayoutControlPanel.GetWallType(path) == WallType.Vertical)
                {
                    // pathLinePath is the same object as path.Data, so the slide moves the
                    // geometry being tested.
                    SlideWallToLeft(path);
                    IntersectionDetail intersectionDetail = pathLinePath.FillContainsWithDetail(targetRoom.Data);
                    SlideWallToRight(path);
                    if (intersectionDetail != System.Windows.Media.IntersectionDetail.Empty)
                    {
                        if (!adjacentWalls.Contains(path))
                        {
                            adjacentWalls.Add(path);
                        }
                    }

                    SlideWallToRight(path);
                    IntersectionDetail intersectionDetail_2 = pathLinePath.FillContainsWithDetail(targetRoom.Data);
                    SlideWallToLeft(path);
                    if (intersectionDetail_2 != System.Windows.Media.IntersectionDetail.Empty)
                    {
                        if (!adjacentWalls.Contains(path))
                        {
                            adjacentWalls.Add(path);
                        }
                    }
                }
                else
                {
                    SlideWallToUp(path);
                    IntersectionDetail intersectionDetail = pathLinePath.FillContainsWithDetail(targetRoom.Data);
                    SlideWallToDown(path);

                    if (intersectionDetail != System.Windows.Media.IntersectionDetail.Empty)
                    {
                        if (!adjacentWalls.Contains(path))
                        {
                            adjacentWalls.Add(path);
                        }
                    }

                    SlideWallToDown(path);
                    IntersectionDetail intersectionDetail_2 = pathLinePath.FillContainsWithDetail(targetRoom.Data);
                    SlideWallToUp(path);


                    if (intersectionDetail_2 != System.Windows.Media.IntersectionDetail.Empty)
                    {
                        if (!adjacentWalls.Contains(path))
                        {
                            adjacentWalls.Add(path);
                        }
                    }
                }
            }
            return adjacentWalls;
        }


        /// <summary>
        /// Variant for layouts whose walls are thin rectangles or combined geometries. Each such
        /// wall other than targetRoom is widened by 5 on each side across its thin axis, tested
        /// against the room's fill, then narrowed back. Only IntersectionDetail.Intersects counts,
        /// so a wall lying wholly inside or wholly around the room is not adjacent.
        /// </summary>
        public List<Path> GetAdjacentWallsForRoundedLayout(Canvas targetCanvas, Path targetRoom)
        {
            List<Path> adjacentWalls = new List<Path>();

            foreach (var item in targetCanvas.Children)
            {
                if (!(item is Path))
                {
                    continue;
                }
                
                Path path = (Path)item;
                // Skips the room itself and every path at least 25 on both sides, since
                // IsWallForRoundedLayout treats those as rooms.
                if (object.Equals(targetRoom, path) || !IsWallForRoundedLayout(path))
                {
                    continue;
                }

                if (path.Data is RectangleGeometry)
                {
                    if (targetRoom.Data is RectangleGeometry)
                    {
                        ResizeWallThickness(path, wallResizingType.Expanded);
                        RectangleGeometry pathLinePath = (RectangleGeometry)path.Data;
                        IntersectionDetail intersectionDetail = ((RectangleGeometry)targetRoom.Data).FillContainsWithDetail(pathLinePath);
                        ResizeWallThickness(path, wallResizingType.Collapse);

                        if (intersectionDetail == IntersectionDetail.Intersects)
                        {
                            adjacentWalls.Add(path);
                        }
                    }
                    else
                    {
                        ResizeWallThickness(path, wallResizingType.Expanded);
                        RectangleGeometry pathLinePath = (RectangleGeometry)path.Data;
                        IntersectionDetail intersectionDetail = ((CombinedGeometry)targetRoom.Data).FillContainsWithDetail(pathLinePath);
                        ResizeWallThickness(path, wallResizingType.Collapse);
                        
                        if (intersectionDetail == IntersectionDetail.Intersects)
                        {
                            adjacentWalls.Add(path);
                        }
                    }
                }
                else
                {
                    if (targetRoom.Data is RectangleGeometry)
                    {
                        ResizeWallThickness(path, wallResizingType.Expanded);
                        CombinedGeometry pathLinePath = (CombinedGeometry)path.Data;
                        IntersectionDetail intersectionDetail = ((RectangleGeometry)targetRoom.Data).FillContainsWithDetail(pathLinePath);
                        ResizeWallThickness(path, wallResizingType.Collapse);

                        if (intersectionDetail == IntersectionDetail.Intersects)
                        {
                            adjacentWalls.Add(path);
                        }
                    }
                    else
                    {
                        ResizeWallThickness(path, wallResizingType.Expanded);
                        CombinedGeometry pathLinePath = (CombinedGeometry)path.Data;
                        IntersectionDetail intersectionDetail = ((CombinedGeometry)targetRoom.Data).FillContainsWithDetail(pathLinePath);
                        ResizeWallThickness(path, wallResizingType.Collapse);

                        if (intersectionDetail == IntersectionDetail.Intersects)
                        {
                            adjacentWalls.Add(path);
                        }
                    }
                }
            }
            return adjacentWalls;
        }

        /// <summary>
        /// Grows or shrinks a rectangle wall by 5 on each side across its thin axis: the width when
        /// the width is smaller than the height, otherwise the height. Expanded also squares the
        /// corners, and Collapse sets a corner radius of 5. An Expanded then Collapse pair restores
        /// the rectangle only if the thin axis is still the thinner one after growing by 10; for
        /// example, 5 by 30 becomes 15 by 30 and then 5 by 30 again.
        /// </summary>
        public static void ResizeWallThickness(Path wallPath, wallResizingType type)
        {
            RectangleGeometry path = (RectangleGeometry)wallPath.Data;
            if (type == wallResizingType.Expanded)
            {
                if (path.Bounds.Width < path.Bounds.Height)
                {
                    path.Rect = new Rect(path.Rect.X - 5, path.Rect.Y, path.Rect.Width + 10, path.Rect.Height);
                }
                else
                {
                    path.Rect = new Rect(path.Rect.X, path.Rect.Y - 5, path.Rect.Width, path.Rect.Height + 10);
                }
                path.RadiusX = 0;
                path.RadiusY = 0;
            }
            else
            {
                if (path.Bounds.Width < path.Bounds.Height)
                {
                    path.Rect = new Rect(path.Rect.X + 5, path.Rect.Y, path.Rect.Width - 10, path.Rect.Height);
                }
                else
                {
                    path.Rect = new Rect(path.Rect.X, path.Rect.Y + 5, path.Rect.Width, path.Rect.Height - 10);
                }
                path.RadiusX = 5;
                path.RadiusY = 5;
            }
        }

        /// <summary>
        /// Returns the walls next to both rooms in a rounded layout, matched by bounds. It goes
        /// through the window stored on ViewModel.Node.RCLayoutWindow, which this class sets to
        /// null when it closes. A wall is added once for every matching pair.
        /// </summary>
        public List<Path> GetSharedWallsForRoundedLayout(Path room_a, Path room_b, Canvas targetCanvas)
        {
            List<Path> adjacentWalls_a = this.ViewModel.Node.RCLayoutWindow.GetAdjacentWallsForRoundedLayout(targetCanvas, room_a);
            List<Path> adjacentWalls_b = this.ViewModel.Node.RCLayoutWindow.GetAdjacentWallsForRoundedLayout(targetCanvas, room_b);

            List<Path> sharedWalls = new List<Path>();

            foreach (Path wall_a in adjacentWalls_a)
            {
                foreach (Path wall_b in adjacentWalls_b)
                {
                    if (wall_a.Data.Bounds == wall_b.Data.Bounds)
                    {
                        sharedWalls.Add(wall_b);
                    }
                }
            }
            return sharedWalls;
        }

        /// <summary>
        /// Turns a number into a live canvas path: first the dictionary path for room_no, then the
        /// canvas room with the same bounds. Returns null if the number is not in use.
        /// </summary>
        private Path GetRoomPath(int room_no)
        {
            if (RoomNumberPathDic.ContainsValue(room_no))
            {
                Path roomPath = RoomNumberPathDic.First(x => x.Value == room_no).Key;
                return this.GetLayoutCanvasPath(roomPath);
            }
            return null;
        }

        /// <summary>
        /// Returns the first non-wall path on mainCanvas with the same bounds as targetPath, or
        /// null.
        /// </summary>
        private Path GetLayoutCanvasPath(Path targetPath)
        {
            var paths = mainCanvas.Children
                                    .OfType<Path>()
                                    .Where(path => !IsWall(path))
                                    .ToList();

            foreach (Path path in paths)
            {
                if (targetPath.Data.Bounds == path.Data.Bounds)
                {
                    return path;
                }
            }
            return null;
        }

        /// <summary>
        /// Walls between two numbered rooms; a number that is not in use gives an empty list.
        /// </summary>
        public List<Path> GetSharedWalls(int room_a, int room_b, bool isDashedLine)
        {
            return this.GetSharedWalls(this.GetRoomPath(room_a), this.GetRoomPath(room_b), isDashedLine);
        }

        /// <summary>
        /// Finds the walls adjacent to both rooms by pairing their GetAdjacentWalls results on
        /// equal bounds. With isDashedLine, only walls that are dashed in both lists count, which
        /// means linked walls. Returns an empty list when either room is null.
        /// </summary>
        public List<Path> GetSharedWalls(Path room_a, Path room_b, bool isDashedLine)
        {
            List<Path> sharedWalls = new List<Path>();

            if (room_a == null || room_b == null)
            {
                return sharedWalls;
            }

            List<Path> adjacentWalls_a = this.GetAdjacentWalls(mainCanvas, room_a);
            List<Path> adjacentWalls_b = this.GetAdjacentWalls(mainCanvas, room_b);

            foreach (Path wall_a in adjacentWalls_a)
            {
                foreach (Path wall_b in adjacentWalls_b)
                {
                    if (isDashedLine)
                    {
                        if (wall_a.Data.Bounds == wall_b.Data.Bounds && wall_a.StrokeDashArray.Count > 0 && wall_b.StrokeDashArray.Count > 0)
                        {
                            if (wall_a.Data.Bounds == wall_b.Data.Bounds)
                            {
                                sharedWalls.Add(wall_b);
                            }
                        }
                    }
                    else if (wall_a.Data.Bounds == wall_b.Data.Bounds)
                    {
                        sharedWalls.Add(wall_b);
                    }
                }
            }
            return sharedWalls;
        }

        /// <summary>
        /// Dispatches on the argument: a Canvas is searched for its rectangle paths, and anything
        /// else is treated as a List&lt;Path&gt; of candidates.
        /// </summary>
        public List<Path> GetAdjacentRooms(Object target, Path targetWall)
        {
            var targetCanvas = target as Canvas;
            if (targetCanvas != null)
            {
                return GetAdjacentRooms(targetCanvas, targetWall);
            }
            
            return GetAdjacentRooms(target as List<Path>, targetWall);
        }

        /// <summary>
        /// Only RectangleGeometry paths are candidates, so wall lines and combined geometries are
        /// never returned from a canvas.
        /// </summary>
        private static List<Path> GetAdjacentRooms(Canvas targetCanvas, Path targetWall)
        {
            List<Path> paths = targetCanvas.Children.OfType<Path>()
                                            .Where(path => path.Data is RectangleGeometry)
                                            .ToList();

            return GetAdjacentRooms(paths, targetWall);
        }

        /// <summary>
        /// Probes targetWall against the candidates. The line is moved 10 to one side and every
        /// room it then touches is collected; it is then moved 10 past its start to the other side,
        /// probed again, and put back. The wall itself, walls, pads and 5-long padding lines are
        /// excluded first.
        /// </summary>
        private static List<Path> GetAdjacentRooms(List<Path> pathes, Path targetWall)
        {
            //ルームに重なっている壁を除外する（内壁の両端は除外する）
            List<Path> paths = new List<Path>();
            List<Path> adjacentRooms = new List<Path>();

            paths = pathes.Where(path => !Object.Equals(targetWall, path) && !IsWall(path) && !IsPadding(path)).ToList();
            // targetGeo is the same object as targetWall.Data, so the slides below move the
            // geometry the queries test. ToList makes each query run while the line is still at
            // that offset.
            LineGeometry targetGeo = (LineGeometry)targetWall.Data;
            if (GetWallType(targetWall) == WallType.Vertical)
            {
                SlideWallToLeft(targetWall);
                adjacentRooms.AddRange(paths.Where(room => targetGeo.FillContainsWithDetail(room.Data) != System.Windows.Media.IntersectionDetail.Empty).ToList());
                SlideWallToRight(targetWall);
                SlideWallToRight(targetWall);
                adjacentRooms.AddRange(paths.Where(room => targetGeo.FillContainsWithDetail(room.Data) != System.Windows.Media.IntersectionDetail.Empty).ToList());
                SlideWallToLeft(targetWall);
            }
            else
            {
                SlideWallToUp(targetWall);
                adjacentRooms.AddRange(paths.Where(room => targetGeo.FillContainsWithDetail(room.Data) != System.Windows.Media.IntersectionDetail.Empty).ToList());
                SlideWallToDown(targetWall);
                SlideWallToDown(targetWall);
                adjacentRooms.AddRange(paths.Where(room => targetGeo.FillContainsWithDetail(room.Data) != System.Windows.Media.IntersectionDetail.Empty).ToList());
                SlideWallToUp(targetWall);
            }
            return adjacentRooms;
        }

        /// <summary>
        /// A rectangle is vertical when it is narrower than it is tall. A line is vertical when
        /// both ends share X and horizontal otherwise, which includes diagonal lines; a zero-length
        /// line counts as vertical.
        /// </summary>
        public static WallType GetWallType(Path wallPath)
        {
            if (wallPath.Data is RectangleGeometry)
            {
                RectangleGeometry path = (RectangleGeometry)wallPath.Data;
                if (path.Bounds.Width < path.Bounds.Height)
                {
                    return WallType.Vertical;
                }
                return WallType.Horizontal;
            }

            //始点と終点のY座標が等しければ「水平」、X座標が等しければ「垂直」
            LineGeometry wallLineGeometry = (LineGeometry)wallPath.Data;
            if (wallLineGeometry.StartPoint.X == wallLineGeometry.EndPoint.X)
            {
                return WallType.Vertical;
            }
            return WallType.Horizontal;
        }

        /// <summary>
        /// The four wall slides move a line by margin (10) in place, and callers in this class pair
        /// each move with its opposite. They cast Data to LineGeometry, so they apply only to line
        /// walls.
        /// </summary>
        private static void SlideWallToLeft(Path wallPath)
        {
            LineGeometry path = (LineGeometry)wallPath.Data;
            path.StartPoint = new Point(path.StartPoint.X - margin, path.StartPoint.Y);
            path.EndPoint = new Point(path.EndPoint.X - margin, path.EndPoint.Y);
        }

        private static void SlideWallToRight(Path wallPath)
        {
            LineGeometry path = (LineGeometry)wallPath.Data;
            path.StartPoint = new Point(path.StartPoint.X + margin, path.StartPoint.Y);
            path.EndPoint = new Point(path.EndPoint.X + margin, path.EndPoint.Y);
        }

        private static void SlideWallToUp(Path wallPath)
        {
            LineGeometry path = (LineGeometry)wallPath.Data;
            path.StartPoint = new Point(path.StartPoint.X, path.StartPoint.Y - margin);
            path.EndPoint = new Point(path.EndPoint.X, path.EndPoint.Y - margin);
        }

        private static void SlideWallToDown(Path wallPath)
        {
            LineGeometry path = (LineGeometry)wallPath.Data;
            path.StartPoint = new Point(path.StartPoint.X, path.StartPoint.Y + margin);
            path.EndPoint = new Point(path.EndPoint.X, path.EndPoint.Y + margin);
        }
        
        /// <summary>
        /// Pad counterparts of the wall slides: they move a pad rectangle by margin (10) without
        /// changing its size.
        /// </summary>
        public static void SlidePadToLeft(Path padPath)
        {
            RectangleGeometry path = (RectangleGeometry)padPath.Data;
            path.Rect = new Rect(path.Rect.X - margin, path.Rect.Y, path.Rect.Width, path.Rect.Height);
        }

        public static void SlidePadToRight(Path padPath)
        {
            RectangleGeometry path = (RectangleGeometry)padPath.Data;
            path.Rect = new Rect(path.Rect.X + margin, path.Rect.Y, path.Rect.Width, path.Rect.Height);
        }

        public static void SlidePadToUp(Path padPath)
        {
            RectangleGeometry path = (RectangleGeometry)padPath.Data;
            path.Rect = new Rect(path.Rect.X, path.Rect.Y - margin, path.Rect.Width, path.Rect.Height);
        }

        public static void SlidePadToDown(Path padPath)
        {
            RectangleGeometry path = (RectangleGeometry)padPath.Data;
            path.Rect = new Rect(path.Rect.X, path.Rect.Y + margin, path.Rect.Width, path.Rect.Height);
        }

        /// <summary>
        /// Classifies a geometry as a wall. An axis-aligned line is a wall when it is longer than
        /// WallMargin (5); a diagonal line gets length 0 here and is not. Any other geometry is a
        /// wall when either side of its bounds is under 25, so pads (4.5) count while 30 by 30
        /// cells and larger merged rooms do not.
        /// </summary>
        public static bool IsWall(Geometry geo)
        {
            if (geo is LineGeometry)
            {
                LineGeometry path = (LineGeometry)geo;
                double x1 = path.StartPoint.X;
                double y1 = path.StartPoint.Y;
                double x2 = path.EndPoint.X;
                double y2 = path.EndPoint.Y;

                double start = 0, end = 0;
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

                double big, small;
                if (start > end)
                {
                    big = start;
                    small = end;
                }
                else
                {
                    big = end;
                    small = start;
                }

                return big - small > WallMargin ? true : false;
            }

            if (geo.Bounds.Width < 25 || geo.Bounds.Height < 25)
            {
                return true;
            }
            return false;
        }

        public static bool IsWall(Path path)
        {
            return IsWall(path.Data);
        }

        public static bool IsWallForRoundedLayout(Path path)
        {
            return IsWallForRoundedLayout(path.Data);
        }

        /// <summary>
        /// Applies the same size rule as the non-line case of IsWall, but to every geometry, lines
        /// included.
        /// </summary>
        public static bool IsWallForRoundedLayout(Geometry geo)
        {
            if (geo.Bounds.Width < 25 || geo.Bounds.Height < 25)
            {
                return true;
            }
            return false;
        }

        public static bool IsPadding(Path path)
        {
            if(path.Data is LineGeometry)
            {
                LineGeometry line = path.Data as LineGeometry;
                if(line.Bounds.Height == 5)
                {
                    return true;
                }
            }
            return false;
        }

        public int GetRoomNumberForPathDictionary(Path targetRoom)
        {
            Geometry path = targetRoom.Data;
            return this.GetRoomNumberForPathDictionary(path);
        }

        /// <summary>
        /// Searches linearly for the first key whose bounds equal targetRoom's and returns its
        /// number. Returns 0 otherwise, which serves throughout this class as "no number".
        /// </summary>
        public int GetRoomNumberForPathDictionary(Geometry targetRoom)
        {
            // パスディクショナリにすでに存在してるかどうか
            foreach (Path roomPath in roomNumberPathDic.Keys)
            {
                if (targetRoom.Bounds == roomPath.Data.Bounds)
                {
                    return roomNumberPathDic[roomPath];
                }
            }
            return 0;
        }

        /// <summary>
        /// Returns the number of the stored label whose text equals targetCtrl's, or 0.
        /// </summary>
        public int GetRoomNumberForCtrlDictionary(ContentControl targetCtrl)
        {
            // ディクショナリにすでに存在してるかどうか
            foreach (KeyValuePair<int, ContentControl> pair in roomNumberCtrlDic)
            {
                ContentControl ctrlDic = pair.Value;
                string targetCtrlNumber = RCLayoutControlPanel.RoomNumberToString(targetCtrl);
                string keyCtrlNumber = RCLayoutControlPanel.RoomNumberToString(ctrlDic);

                if (targetCtrlNumber.Equals(keyCtrlNumber))
                {
                    return pair.Key;
                }
            }
            return 0;
        }

        /// <summary>
        /// Uses the indexer directly, so it throws KeyNotFoundException when the number has no
        /// label.
        /// </summary>
        public ContentControl GetCtrlForCtrlDictionary(int roomNumber)
        {
            return roomNumberCtrlDic[roomNumber];
        }

        /// <summary>
        /// Returns the label text, or an empty string when the content is not a TextBlock.
        /// </summary>
        public static string RoomNumberToString(ContentControl ctrl)
        {
            string roomNumberString = string.Empty;
            if (ctrl.Content is TextBlock)
            {
                roomNumberString = ((TextBlock)ctrl.Content).Text;
            }

            return roomNumberString;
        }

        /// <summary>
        /// True once the canvas holds at least ActualCountOfRoom paths that have a number. Example:
        /// with rmCount 4, once four rooms are numbered, further clicks on unnumbered rooms do
        /// nothing.
        /// </summary>
        private bool IsSelectedRoomFully()
        {
            List<Path> selectedRooms = mainCanvas.Children
                                                    .OfType<Path>()
                                                    .Where(path => this.GetRoomNumberForPathDictionary(path) > 0)
                                                    .ToList();

            return selectedRooms.Count >= this.ActualCountOfRoom;
        }

        /// <summary>
        /// Prepares the layout for the next window. It grows the grid if the group has more CRRs
        /// than the current columns allow, then deletes every path overlapped by a merged room, and
        /// finally copies the remaining paths and labels onto SendCanvas. okButton_Click calls it
        /// before SetLayoutProperty, so the serialized canvas is the stripped one.
        /// </summary>
        public void CreateCanvasForNextWindow()
        {
            double minMarginWidth = mainCanvas.Children
                                                .OfType<Path>()
                                                .Min(path => path.Data.Bounds.TopLeft.X);
            // Estimates the current column count as the rightmost path edge divided by 30,
            // truncated. Example: a 6-grid ends at 5*35 + 30 = 205, giving 6; a 12-grid ends at
            // 415, giving 13.
            int roomColmnCount = (int)(mainCanvas.Children
                                                    .OfType<Path>()
                                                    .Max(path => path.Data.Bounds.TopRight.X) / RoomHeight);
            // Grid size the group needs, using the same 6/12/16 rounding as the constructor but
            // counting CRRs.
            int vmRoomCount = GetRoomCount(CRR.GetCrrsInSameRcGroup(this.ViewModel.Node, true).Count);

            this.roomY = 0;
            this.wallVerticalY = 0;
            this.wallHorizontalY = 0;
            // Growing reruns the row builders for the whole new size on the existing canvas. Cells
            // and walls already present are skipped by their bounds checks, and the X cursors are
            // already zero from the last build.
            if (roomColmnCount < vmRoomCount)
            {
                this.CountOfRoom = vmRoomCount;
                for (int i = 0; i < vmRoomCount; i++)
                {
                    InitializeRowRoom();
                    this.roomX = 0;
                    this.wallVerticalX = 0;

                    if (i != this.CountOfRoom - 1)
                    {
                        InitializeRowWall();
                        this.wallHorizontalX = 0;
                    }

                    this.roomY = this.roomY + 35;
                    this.wallVerticalY = this.wallVerticalY + 35;
                    this.wallHorizontalY = this.wallHorizontalY + 35;
                }
            }

            var mainCanvasPaths = mainCanvas.Children.OfType<Path>().ToList();
            List<Path> overlapArray = new List<Path>();
            // A path wider or taller than a cell is a merged room; the rebuild above may have
            // added single cells and walls back beneath it.
            foreach (Path expansionRoom in mainCanvasPaths.Where(path => path.Data.Bounds.Width > RoomWidth || path.Data.Bounds.Height > RoomHeight).ToList())
            {
                // Collects every path with different bounds that the merged room's fill touches:
                // cells, inner walls and pads under it.
                var tempOverlapUnits = mainCanvas.Children
                                                    .OfType<Path>()
                                                    .Where(path => path.Data.Bounds != expansionRoom.Data.Bounds
                                                                    && expansionRoom.Data.FillContainsWithDetail(path.Data) != System.Windows.Media.IntersectionDetail.Empty)
                                                    .ToList();

                overlapArray.AddRange(tempOverlapUnits);
            }

            foreach (Path overlapUnit in overlapArray)
            {
                mainCanvas.Children.Remove(overlapUnit);
            }

            // Snapshots are taken after stripping, so only the final layout is copied.
            var actualCanvasPaths = mainCanvas.Children.OfType<Path>().ToList();
            var actualCanvasCtrl = mainCanvas.Children.OfType<ContentControl>().ToList();
            
            foreach (Path targetPath in actualCanvasPaths)
            {
                this.AddSendCanvas(targetPath);
            }

            foreach (ContentControl targetCtrl in actualCanvasCtrl)
            {
                this.AddSendCanvas(targetCtrl);
            }
        }

        /// <summary>
        /// Copies one path onto SendCanvas as a new path with new geometry. Rectangles keep their
        /// bounds, get square corners and take RoomColor (pads keep their own fill), so delete
        /// marks do not carry over. Lines keep their points, stroke and dash pattern at
        /// WallThickness. Anything else is treated as a CombinedGeometry and rebuilt as the union
        /// of its two parts with a transparent fill.
        /// </summary>
        private void AddSendCanvas(Path targetPath)
        {
            
            if(targetPath.Data is RectangleGeometry)
            {
                RectangleGeometry TargetRectangle = (RectangleGeometry)targetPath.Data;
                RectangleGeometry rectangle = new RectangleGeometry();
                rectangle.Rect = new Rect(TargetRectangle.Bounds.X, TargetRectangle.Bounds.Y, TargetRectangle.Bounds.Width, TargetRectangle.Bounds.Height);
                rectangle.RadiusX = Radius;
                rectangle.RadiusY = Radius;

                Path path = new Path();
                // The tag is copied so pads and cover lines can still be recognised on SendCanvas.
                path.Fill = ((targetPath.Tag != null) && (targetPath.Tag.Equals(PadTag)) ? targetPath.Fill : RoomColor);
                path.Stroke = targetPath.Stroke;
                path.StrokeThickness = targetPath.StrokeThickness;
                path.Data = rectangle;
                path.Tag = targetPath.Tag;

                sendCanvas.Children.Add(path);
            }
            else if (targetPath.Data is LineGeometry)
            {
                LineGeometry TargetRectangle = (LineGeometry)targetPath.Data;
                LineGeometry line = new LineGeometry();
                line.StartPoint = new Point(TargetRectangle.StartPoint.X, TargetRectangle.StartPoint.Y);
                line.EndPoint = new Point(TargetRectangle.EndPoint.X, TargetRectangle.EndPoint.Y);

                Path path = new Path();
                path.StrokeThickness = WallThickness;
                path.Stroke = targetPath.Stroke;
                path.StrokeDashArray = targetPath.StrokeDashArray;
                path.Data = line;
                path.Tag = targetPath.Tag;
                sendCanvas.Children.Add(path);
            }
            else
            {
                CombinedGeometry TargetRectangle = (CombinedGeometry)targetPath.Data;
                CombinedGeometry combinedGeometry = new CombinedGeometry(GeometryCombineMode.Union,
                                                                        TargetRectangle.Geometry1,
                                                                        TargetRectangle.Geometry2);
                Path path = new Path();
                path.Fill = Brushes.Transparent;
                path.Stroke = Brushes.Black;
                path.StrokeThickness = 0;
                path.Data = combinedGeometry;
                sendCanvas.Children.Add(path);
            }
        }

        /// <summary>
        /// Copies a number label through CreateText with the same position, size, font size and
        /// colour. The label's content must be a TextBlock.
        /// </summary>
        private void AddSendCanvas(ContentControl targetCtrl)
        {
            TextBlock textBlock = (TextBlock)targetCtrl.Content;
            ContentControl ctrl = this.CreateText(textBlock.Text,
                                                    textBlock.FontSize,
                                                    textBlock.Foreground,
                                                    Canvas.GetLeft(targetCtrl),
                                                    Canvas.GetTop(targetCtrl),
                                                    targetCtrl.Width,
                                                    targetCtrl.Height
                                                    );
            // CreateText attaches room_MouseDown, so it is removed here and the copy on SendCanvas
            // does not act on this window's rooms.
            ctrl.MouseDown -= room_MouseDown;
            sendCanvas.Children.Add(ctrl);
        }

        /// <summary>
        /// Writes the layout into every CRR of the group. All CRRs get the same serialized
        /// mainCanvas in roomLayoutState if any label exists, and an empty string otherwise. Each
        /// CRR whose number has a label also gets its room path and label serialized into roomPath
        /// and roomNumberControl; the others get empty strings there.
        /// </summary>
        public void SetLayoutProperty()
        {
            List<CRR> crrNodes = CRR.GetCrrsInSameRcGroup(this.ViewModel.Node, true);
            string roomStateText = this.ViewModel.Node.SerializeRoomState(mainCanvas);
            foreach (CRR crrNode in crrNodes)
            {
                CreatorProperty roomNumberProp = crrNode.GetProperty("roomNumber");

                int roomNumber = (int)roomNumberProp.GetValue();
                CreatorProperty roomLayoutState = crrNode.GetProperty("roomLayoutState");
                if (IsSelectedRoom())
                {
                    roomLayoutState.SetValue(roomStateText);
                }
                else
                {
                    roomLayoutState.SetValue(string.Empty);
                }

                if (roomNumberCtrlDic.ContainsKey(roomNumber))
                {
                    // Needs a path entry for every number in roomNumberCtrlDic, since First throws
                    // otherwise.
                    Path roomPath = roomNumberPathDic.First(x => x.Value == roomNumber).Key;
                    string roomPathText = crrNode.SerializeRoomState(roomPath);
                    crrNode.GetProperty("roomPath").SetValue(roomPathText);

                    ContentControl numberCtrl = roomNumberCtrlDic[roomNumber];
                    string numberCtrlText = crrNode.SerializeRoomState(numberCtrl);
                    crrNode.GetProperty("roomNumberControl").SetValue(numberCtrlText);
                }
                else
                {
                    crrNode.GetProperty("roomPath").SetValue(string.Empty);
                    crrNode.GetProperty("roomNumberControl").SetValue(string.Empty);
                }
            }
        }

        /// <summary>
        /// Inverse of SetLayoutProperty for the dictionaries: it clears both and refills them from
        /// each CRR whose roomPath is not empty. The paths and labels come from
        /// DeserializeRoomState, not from the canvas, which is why lookups elsewhere match on
        /// bounds or text.
        /// </summary>
        public void RoomNumberPropertyToDictionary()
        {
            roomNumberPathDic.Clear();
            roomNumberCtrlDic.Clear();

            List<CRR> crrNodes = CRR.GetCrrsInSameRcGroup(this.ViewModel.Node, true);
            foreach (CRR crrNode in crrNodes)
            {
                CreatorProperty roomNumberProp = crrNode.GetProperty("roomNumber");
                int roomNumber = (int)roomNumberProp.GetValue();
                CreatorProperty roomPathProp = crrNode.GetProperty("roomPath");
                // A CRR with a stored roomPath is expected to hold a roomNumberControl too, since
                // SetLayoutProperty writes both together.
                if (!roomPathProp.GetValue().ToString().Equals(string.Empty))
                {
                    Path roomPath = (Path)crrNode.DeserializeRoomState(roomPathProp.GetValue().ToString());
                    roomNumberPathDic[roomPath] = roomNumber;

                    CreatorProperty roomNumberControl = crrNode.GetProperty("roomNumberControl");
                    ContentControl numberCtrl = (ContentControl)crrNode.DeserializeRoomState(roomNumberControl.GetValue().ToString());
                    roomNumberCtrlDic[roomNumber] = numberCtrl;
                }
            }
        }

        /// <summary>
        /// True when mainCanvas holds at least one ContentControl; number labels are the only
        /// ContentControls this class adds to it.
        /// </summary>
        private bool IsSelectedRoom()
        {
            return mainCanvas.Children.OfType<ContentControl>().ToList().Count > 0 ? true : false;
        }

        /// <summary>
        /// Reattaches click handlers to every path and label on the given canvas, which shadows the
        /// field of the same name. Pads are skipped, and IsWall decides between the wall handler
        /// and the room handler.
        /// </summary>
        public void SetOnMouseDownEvent(Canvas mainCanvas)
        {
            foreach (var item in mainCanvas.Children)
            {
                if (item is Path)
                {
                    Path path = (Path)item;
                    if (path.Tag != null && path.Tag.Equals(PadTag))
                    {
                        continue;
                    }

                    if (RCLayoutControlPanel.IsWall(path))
                    {
                        path.MouseDown -= wall_MouseDown;
                        path.MouseDown += wall_MouseDown;
                    }
                    else
                    {
                        path.MouseDown -= room_MouseDown;
                        path.MouseDown += room_MouseDown;
                    }
                }
                else if (item is ContentControl)
                {
                    ContentControl ctrl = (ContentControl)item;
                    ctrl.MouseDown -= room_MouseDown;
                    ctrl.MouseDown += room_MouseDown;
                }

            }
        }

        /// <summary>
        /// Deletes the room marked with DelSelectedColor. It undoes the dashed links on the room's
        /// walls, drops its number and label, removes it, and fills its bounds with new unnumbered
        /// 30 by 30 cells and default walls. Walls are searched on targetCanvas but removed from
        /// mainCanvas, and both callers pass mainCanvas. Does nothing when no room is marked.
        /// </summary>
        public void DeleteRoom(Canvas targetCanvas)
        {
            // クリックされた部屋を取得
            Path selectedRoom = mainCanvas.Children
                                .OfType<Path>()
                                .FirstOrDefault(path => path.Fill != null && path.Fill.ToString() == RCLayoutControlPanel.DelSelectedColor.ToString());

            if (selectedRoom == null)
            {
                return;
            }

            // クリックされた部屋に隣接する壁を取得
            List<Path> adjacentWalls = GetAdjacentWalls(targetCanvas, selectedRoom);
            foreach (Path wall in adjacentWalls.Where(wall => wall.Tag != null && wall.Tag.Equals(RCLayoutControlPanel.WallTagCover)).ToList())
            {
                mainCanvas.Children.Remove(wall);
            }

            // Links are undone by clearing the dash array on the adjacent dashed walls and
            // restoring WallColor.
            foreach (Path wall in adjacentWalls.Where(path => path.StrokeDashArray.Count > 0).ToList())
            {
                wall.StrokeDashArray.Clear();
                wall.Stroke = RCLayoutControlPanel.WallColor;
            }

            // ルームナンバー用のディクショナリから削除
            if (IsContainsPathForPathDictionary(selectedRoom))
            {
                // The number is found by bounds, then the key is fetched by value, so the exact
                // dictionary key is removed even when it is not the selectedRoom object.
                int roomNumber = GetRoomNumberForPathDictionary(selectedRoom);
                Path delRoom = roomNumberPathDic.First(x => x.Value == roomNumber).Key;
                roomNumberPathDic.Remove(delRoom);
                roomNumberCtrlDic.Remove(roomNumber);

                ContentControl roomNumberControl = GetRoomNumberControl(roomNumber);
                if (roomNumberControl != null)
                {
                    mainCanvas.Children.Remove(roomNumberControl);
                }
            }

            // Bounds are read before removal because they drive the rebuild.
            var bounds = selectedRoom.Data.Bounds;
            mainCanvas.Children.Remove(selectedRoom);

            // The cell counts come from truncating division by the 35 step: a merged room 65 wide
            // gives (65 + 5) / 35 = 2 columns.
            int roomColumnCount = (int)((bounds.Width + WallMargin) / (RoomWidth + WallMargin));
            // Rows use the same truncation on the height. Example: a single 30 by 30 cell gives
            // (30 + 5) / 35 = 1 both ways, so deleting an unmerged room puts back one fresh cell
            // in its place.
            int roomRowCount = (int)((bounds.Height + WallMargin) / (RoomHeight + WallMargin));
            // Here y carries the current cell X and x the current cell Y; boarderStartY and
            // boarderStartX follow the same pattern for the horizontal walls.
            double y = bounds.X;
            double x = bounds.Y;

            double boarderStartY = bounds.X;
            double boarderStartX = bounds.Y;
            // Rows follow the grid builders' layout on the 35 step: cells with vertical walls
            // between them, then horizontal walls under every row but the last. Example: a 65 by
            // 65 room at (0,0) gets cells at (0,0), (35,0), (0,35) and (35,35), with walls at x
            // 32.5 and y 32.5.
            for (int iy = 0; iy < roomRowCount; iy++)
            {
                for (int ix = 0; ix < roomColumnCount; ix++)
                {
                    Path roomPath = this.CreateRoom(y, x, RoomWidth, RoomHeight, RoomColor);
                    mainCanvas.Children.Add(roomPath);

                    if (ix != roomColumnCount - 1)
                    {
                        // 縦壁
                        double wallStartX = y + RoomWidth + PaddingMarginX;
                        double wallStartY = x;
                        double wallEndX = y + RoomWidth + PaddingMarginX;
                        double wallEndY = x + RoomHeight - PaddingMarginY;

                        Path wallPath = this.CreateWall(wallStartX,
                                        wallStartY, 
                                        wallEndX,
                                        wallEndY);

                        mainCanvas.Children.Add(wallPath);
                        // Moves right only after a wall, so the last cell leaves y on the last
                        // column until it is reset after the row.
                        y = y + 35;
                    }
                }

                if (iy != roomRowCount - 1)
                {
                    for (int ix = 0; ix < roomColumnCount; ix++)
                    {
                        // 横壁
                        double wallStartX = boarderStartY;
                        double wallStartY = boarderStartX + RoomHeight + PaddingMarginX;
                        double wallEndX = boarderStartY + RoomWidth - PaddingMarginY;
                        double wallEndY = boarderStartX + RoomHeight + PaddingMarginX;

                        Path wallPath = this.CreateWall(wallStartX,
                                        wallStartY,
                                        wallEndX,
                                        wallEndY);

                        mainCanvas.Children.Add(wallPath);

                        if (ix != roomColumnCount - 1)
                        {
                            boarderStartY = boarderStartY + 35;
                        }
                    }
                    // Both X cursors return to the room's left edge for the next row.
                    y = bounds.X;
                    boarderStartY = bounds.X;
                }
                // Moves on to the next row, 35 lower.
                x = x + 35;
                boarderStartX = boarderStartX + 35;
            }
        }

        /// <summary>
        /// Removes rooms whose label number no longer belongs to a CRR with a stored label. For
        /// each such label on mainCanvas, the room whose fill contains the label's top-left corner
        /// is deleted through DeleteRoom, and the label is removed. A label whose text is not an
        /// integer makes int.Parse throw.
        /// </summary>
        public void CheckExistenceOfRoom()
        {
            List<ContentControl> actualCanvasCtrl = mainCanvas.Children.OfType<ContentControl>().ToList();

            // Numbers of the CRRs whose roomNumberControl property is set.
            List<int> roomNumbers = CRR.GetCrrsInSameRcGroup(this.ViewModel.Node, true)
                                        .Where(crr => !crr.GetPropertyValue("roomNumberControl").ToString().Equals(string.Empty))
                                        .Select(crr => (int)crr.GetPropertyValue("roomNumber"))
                                        .ToList();

            List<ContentControl> notSelectedCtrls = actualCanvasCtrl
                                                    .Where(ctrl => ctrl.Content is TextBlock
                                                                    && !roomNumbers.Contains(int.Parse((ctrl.Content as TextBlock).Text)))
                                                    .ToList();

            foreach (ContentControl notSelectedCtrl in notSelectedCtrls)
            {
                Point ctrlPoint = new Point(Canvas.GetLeft(notSelectedCtrl), Canvas.GetTop(notSelectedCtrl));
                // Labels sit inside their room, 8 down and 7 or 11 across, so their top-left point
                // lies in the room's fill.
                Path delRoomPath = mainCanvas.Children.OfType<Path>().FirstOrDefault(room => room.Data.FillContains(ctrlPoint));
                if(delRoomPath != null)
                {
                    // DeleteRoom acts on the first marked room. Other marks are therefore cleared,
                    // this room is marked on its own, and the other marks are put back afterwards.
                    List<Path> markedRooms = mainCanvas.Children.OfType<Path>().Where(path => path != delRoomPath && path.Fill != null && path.Fill.ToString() == RCLayoutControlPanel.DelSelectedColor.ToString()).ToList();
                    markedRooms.ForEach(path => path.Fill = RoomColor);
                    delRoomPath.Fill = RCLayoutControlPanel.DelSelectedColor;
                    this.DeleteRoom(mainCanvas);
                    markedRooms.ForEach(path => path.Fill = RCLayoutControlPanel.DelSelectedColor);
                    // The label is removed here as well, which covers labels whose number had no
                    // dictionary entry for DeleteRoom to remove.
                    mainCanvas.Children.Remove(notSelectedCtrl);
                }
            }
        }

        /// <summary>
        /// Builds a string of all the group's room numbers in ascending order, each in square
        /// brackets, and stores that same string in roomCombine on every CRR of the group. Example:
        /// numbers 3, 1 and 2 give [1][2][3].
        /// </summary>
        public void CreateCombinePropValue()
        {
            List<int> selectedRoomNumbers = RoomNumberPathDic.Values.ToList();
            selectedRoomNumbers.Sort();
            string value = string.Empty;

            List<CRR> crrNodes = CRR.GetCrrsInSameRcGroup(this.ViewModel.Node, true);
            crrNodes.Sort((CRR a, CRR b) => (int) a.GetProperty("roomNumber").GetValue() - (int) b.GetProperty("roomNumber").GetValue());
            foreach (CRR crrNode in crrNodes)
            {
                int roomNumber = (int)crrNode.GetPropertyValue("roomNumber");
                value += $"[{roomNumber}]";
            }
            foreach (CRR crrNode in CRR.GetCrrsInSameRcGroup(this.ViewModel.Node, true))
            {
                crrNode.GetProperty("roomCombine").SetValue(value);
            }
        }

        /// <summary>
        /// Resets the layout: both dictionaries and all children are cleared, then a new grid is
        /// built on a new canvas.
        /// </summary>
        private void clearAllButton_Click(object sender, RoutedEventArgs e)
        {
            roomNumberPathDic.Clear();
            roomNumberCtrlDic.Clear();

            mainCanvas.Children.Clear();
            this.InitializeCRCWindow();
        }

        /// <summary>
        /// Finishes the layout. Highlighted fills are reset first, and then the steps run in this
        /// order. The canvas is extended, stripped and copied to SendCanvas, then written to the
        /// CRRs. Next the group's RC properties are cleared through the node and roomCombine is
        /// written. Last, the RC windows are built, the node's RC window is shown at this window's
        /// position, and this window is hidden.
        /// </summary>
        private void okButton_Click(object sender, RoutedEventArgs e)
        {
            var pathes = mainCanvas.Children
                                    .OfType<Path>()
                                    .Where(path => path.Fill != null && path.Fill.ToString().Equals(RCLayoutControlPanel.HighlightNomalColor.ToString()))
                                    .ToList();
            
            foreach (Path path in pathes)
            {
                path.Fill = RCLayoutControlPanel.RoomColor;
            }

            CreateCanvasForNextWindow();
            SetLayoutProperty();
            ViewModel.Node.ClearRCPropOfBelongingToSameGrp();
            CreateCombinePropValue();

            ViewModel.Node.InitializeRCWindows();

            RCControlPanel controlWindow = ViewModel.Node.RCWindow;
            controlWindow.Top = this.Top;
            controlWindow.Left = this.Left;
            controlWindow.Show();
            controlWindow.Activate();

            // Hidden rather than closed, so RCLayoutControlPanel_Closed does not run and the node
            // keeps its reference to this window.
            this.Hide();
        }
        /// <summary>
        /// Clears the node's reference once this window has closed.
        /// </summary>
        private void RCLayoutControlPanel_Closed(object sender, EventArgs e)
        {
            ViewModel.Node.RCLayoutWindow = null;
        }
        private void deleteButton_Click(object sender, RoutedEventArgs e)
        {
            this.DeleteRoom(this.mainCanvas);
        }

        /// <summary>
        /// Closes the window and, when the node has no NodeGui, activates the main IDE form.
        /// </summary>
        private void PART_CLOSE_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
            if (this.ViewModel.Node.NodeGui == null)
                IDEForm.Instance.Activate();
        }

        private void PART_MINIMIZE_Click(object sender, RoutedEventArgs e)
        {
            this.WindowState = WindowState.Minimized;
        }

        /// <summary>
        /// Lets the custom title bar drag the window. DragMove requires the left button to be down,
        /// which holds inside this event.
        /// </summary>
        private void PART_TITLEBAR_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            this.DragMove();
        }

    }
}
