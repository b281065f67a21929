using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;
using Norvivex.Creator.General;
using Norvivex.Creator.Nodes.Shared;
using Norvivex.Creator.Nodes.SPModules.ViewModels.GPRC;
using Norvivex.Creator.Views;

namespace Norvivex.Creator.Nodes.SPModules.Views.GPRC
{
    using GPRC = Norvivex.Creator.Nodes.GPRC;

    /// <summary>
    ///     GprcCombineControlPanel.xaml の相互作用ロジック
    /// </summary>
    public partial class GprcCombineControlPanel : NodeWindow
    {
        /// <summary>
        /// Side length in pixels of one room cell, used by GetBorderSize and GetOriginalWallSize; a
        /// room rectangle this wide shrinks to 27.5 in GetRoomSizeForCombineRect, exactly
        /// MinSizeCombineRoom.
        /// </summary>
        private const int RoomWidth = 30;
        /// <summary>
        /// Gap between neighbouring rooms; GetBorderSize counts one per pair of adjacent cells, and
        /// the vertical wall strip is this plus 10.5, so 15.5 wide.
        /// </summary>
        private const int WallVerticalWidth = 5;
        /// <summary>
        /// Room-count bucket (6, 12 or 16, or 0) chosen by GetRoomCount from maxRoomCount, used
        /// only to size baseBorder.
        /// </summary>
        private int CountOfRoom;
        /// <summary>
        /// GetOriginalRects keeps only leaf rectangles at least this wide and tall, so wall strips
        /// (15.5 wide or 10 tall) drop out and only room rectangles are counted.
        /// </summary>
        private readonly double MinSizeCombineRoom = 27.5;
        private readonly Dictionary<int, Path> RoomNumberCombineDic = new Dictionary<int, Path>();
        /// <summary>
        /// Pads that overlap some room once grown by 5 pixels on each side; filled by
        /// SedAdjacentPadding and read by PaddingCheckForCombine to decide which pads join a new
        /// outline.
        /// </summary>
        public List<Path> AdjacentPaddings = new List<Path>();
        /// <summary>
        /// Canvas handed over by the view model and hosted inside baseCanvas; all rooms, walls,
        /// pads, outlines and combine walls that this class reads and edits live in its Children.
        /// </summary>
        private System.Windows.Controls.Canvas combineCanvas;
        /// <summary>
        /// First side of a split, filled by Journalizing/SetSplitList or PaddingCheckForSplit;
        /// cleared before each split so entries never carry over between splits.
        /// </summary>
        private List<Geometry> splitList1 = new List<Geometry>();
        /// <summary>
        /// Second side of a split, filled in step with splitList1 and holding the rectangles that
        /// are dropped from the rebuilt outline.
        /// </summary>
        private List<Geometry> splitList2 = new List<Geometry>();
        /// <summary>
        /// Combine walls are drawn with a transparent stroke, which WPF still hit-tests, so the
        /// invisible 6-pixel wall remains clickable for splitting.
        /// </summary>
        private readonly Brush combineWallStroke = Brushes.Transparent;
        private List<KeyValuePair<int, Path>> NowLinePair1 = new List<KeyValuePair<int, Path>>();
        private List<KeyValuePair<int, Path>> NowLinePair2 = new List<KeyValuePair<int, Path>>();
        /// <summary>
        /// Leaf rectangles of an outline's union geometry, keyed by "X,Y,Width,Height" so two
        /// leaves with equal bounds collapse into one entry; each user calls Clear and then
        /// SetOriginalRectangleDictionary before reading.
        /// </summary>
        private readonly Dictionary<string, RectangleGeometry> originalRectangleDic = new Dictionary<string, RectangleGeometry>();
        /// <summary>
        /// True only while wall_MouseDown runs; with IsRoomMouseDown it gates
        /// CreateCombinePropValue, so replayed clicks during InitializeCombineColor never rewrite
        /// "roomCombine".
        /// </summary>
        public bool IsWallMouseDown;
        /// <summary>
        /// True only while room_MouseDown runs; see IsWallMouseDown for why it matters.
        /// </summary>
        public bool IsRoomMouseDown;
        /// <summary>
        /// Progress value that InitializeCombineColor accumulates; no shown code resets it, so
        /// later calls start from the earlier total.
        /// </summary>
        private int bar;

        /// <summary>
        ///     Constructor
        /// </summary>
        /// <param name="model"></param>
        public GprcCombineControlPanel(GprcCombineControlPanellViewModel model)
        {
            // The canvas is taken before InitializeComponent so that it is ready when
            // InitializeGUIComponents attaches it to baseCanvas at the end of the constructor.
            combineCanvas = model.CombineCanvas;

            // Initialize components
            InitializeComponent();

            // Add view model to grid
            DataContext = model;

            // ViewModel must be set before anything below, because every later helper reads
            // ViewModel.Node and its property dictionary.
            ViewModel = model;

            // Adjust value of max room count
            if ((int) ViewModel.PropertyDictionary["roomCount"].Value >
                (int) ViewModel.PropertyDictionary["maxRoomCount"].Value)
                ViewModel.PropertyDictionary["maxRoomCount"].Value = (int) ViewModel.PropertyDictionary["roomCount"].Value;

            // maxRoomCount has just been raised to at least roomCount, so the bucket always covers
            // every room; for example, maxRoomCount 8 gives 12 cells and a border of 30*12 + 5*11
            // + 10 = 425.
            var vmRoomCount = (int) ViewModel.PropertyDictionary["maxRoomCount"].Value;
            CountOfRoom = GetRoomCount(vmRoomCount);
            // Width and height get the same value, so the border is always square.
            baseBorder.Width = GetBorderSize(CountOfRoom);
            baseBorder.Height = GetBorderSize(CountOfRoom);

            // Associate with the close event of a window
            Closed += RCControlPanel_Closed;

            // Runs last because it needs combineCanvas, ViewModel and the XAML controls from
            // InitializeComponent.
            InitializeGUIComponents();
        }

        /// <summary>
        /// Source of Node, CombineCanvas and the property dictionary; the code assumes this is set
        /// and never checks it for null.
        /// </summary>
        public GprcCombineControlPanellViewModel ViewModel { get; set; }
        /// <summary>
        /// Non-null only while InitializeGUIComponents replays a saved combine state;
        /// InitializeCombineColor reports progress only when it is set.
        /// </summary>
        public ProgressBarWindow ProgressBarWindow { get; private set; }

        /// <summary>
        /// Swaps in a new canvas and rebuilds everything from the saved "roomCombine" value.
        /// </summary>
        public void Refresh(System.Windows.Controls.Canvas combineCanvas)
        {
            // Detaches the old canvas first; a WPF element can have only one parent panel, so
            // adding the new canvas would fail while the old one was still attached.
            baseCanvas.Children.Clear();
            // Both the view model and this field must point at the new canvas, because every
            // helper reads the field.
            ViewModel.CombineCanvas = this.combineCanvas = combineCanvas;
            ViewModel.UpdateLabelString();
            InitializeGUIComponents();
        }

        /// <summary>
        /// Builds the window in a fixed order: room labels, click handlers and canvas attach, pad
        /// list, then the saved combine replay, which needs AdjacentPaddings to be ready.
        /// </summary>
        private void InitializeGUIComponents()
        {
            // A progress window opens only when there is a saved combine value to replay and none
            // is already open.
            if (ViewModel.Node.GetPropertyValue("roomCombine").ToString() != string.Empty &&
                ProgressBarWindow == null)
            {
                ProgressBarWindow = new ProgressBarWindow();
                ProgressBarWindow.CanClose = false;
                ProgressBarWindow.SetTitle("Open the room combine control panel");
                ProgressBarWindow.ShowDialog(IDEForm.Instance, true);
                ProgressBarWindow.ReductionWindow();
                // Pauses the calling thread for 100 ms after the progress window appears and
                // before the replay begins.
                System.Threading.Thread.Sleep(100);
            }

            // Rebuilds the numbered room-name labels from scratch, sorted by room number.
            InitializeRoomNameArea();
            InitializeRCWindow();
            // Must run before InitializeCombineColor, because replayed combines call
            // PaddingCheckForCombine, which reads AdjacentPaddings.
            SedAdjacentPadding();
            // Replays the saved "roomCombine" value onto the canvas.
            InitializeCombineColor();

            // Generate BGM Src. drop down with the present number of BGMs.
            GenerateBgmSrcDropDown((int) ViewModel.PropertyDictionary["bgmCount"].Value);

            // The window is marked closable just before DoClose.
            if (ProgressBarWindow != null && !ProgressBarWindow.IsDisposed)
            {
                ProgressBarWindow.CanClose = true;
                ProgressBarWindow.DoClose();
            }
            // Cleared so that the next Refresh can open a fresh progress window.
            ProgressBarWindow = null;

        }

        //
        // Get room count with max room count. (6 or 12 or 16)
        private int GetRoomCount(int vmRoomCount)
        {
            // Buckets the count: 1–6 gives 6, 7–12 gives 12, 13 or more gives 16.
            if (1 <= vmRoomCount && vmRoomCount <= 6) return 6;
            if (7 <= vmRoomCount && vmRoomCount <= 12) return 12;
            if (vmRoomCount > 12) return 16;
            // Zero or negative counts give 0, which makes GetBorderSize return 30*0 + 5*(-1) + 10
            // = 5.
            return 0;
        }

        //
        // Clear all combine line.([tag="line"] has Path element)
        private void ClearAllCombineLine()
        {
            // Collects both outline paths ("line") and combine walls ("combine"), so that
            // afterwards only plain rooms, walls and pads stay on the canvas.
            var combineLineAll = (from path in combineCanvas.Children.OfType<Path>()
                                  where path.Tag != null && (path.Tag.Equals("line") || path.Tag.Equals("combine")) 
                                  select path).ToList();
            // The paths were copied into a list first, so removing them from Children does not
            // disturb the enumeration.
            for (var i = combineLineAll.Count; i > 0; i--)
                combineCanvas.Children.Remove(combineLineAll[i - 1]);

            // Resets every room in the group to no outline and LightGray, with the group index
            // that belongs to LightGray, so that the replay starts from an uncombined state.
            foreach (var targetGprc in GPRC.GetGprcsInSameRcGroup(ViewModel.Node, true))
            {
                targetGprc.GetProperty("combineLinePath").SetValue(string.Empty);
                targetGprc.GetProperty("roomPanelColor").SetValue("LightGray");
                targetGprc.GetProperty("combineGroupNumber").SetValue(targetGprc.GetCombineGroupIndex("LightGray"));
            }
        }

        //
        // Generate BGM Src. drop down according to the present number of BGM.
        public void GenerateBgmSrcDropDown(int bgmCount)
        {
            // Rebuilds the list as "None" followed by "BGM 1" to "BGM n"; a count of 0 leaves only
            // "None".
            BgmSrcDropDown.Items.Clear();
            BgmSrcDropDown.Items.Add("None");

            for (var i = 0; i < bgmCount; i++)
                BgmSrcDropDown.Items.Add("BGM " + (i + 1));

            // The lookup uses the text "0", which matches no item, so GetSelectedIndex falls back
            // to 0 and "None" is selected.
            var value = 0;
            BgmSrcDropDown.SelectedIndex = GetSelectedIndex(value.ToString());
        }

        //
        // Returns the index of the selected item.
        // 
        private int GetSelectedIndex(string value)
        {
            // Returns the first item whose text equals value exactly, or 0 when none does.
            for (var i = 0; i < BgmSrcDropDown.Items.Count; i++)
                if (BgmSrcDropDown.Items[i].ToString().Equals(value))
                    return i;
            return 0;
        }

        //
        // Initialize RC Control Window Color and Layout.
        // 
        public void InitializeCombineColor()
        {
            // Starts from a clean canvas so that replaying the saved groups cannot stack on top of
            // earlier outlines.
            ClearAllCombineLine();
            // Parses the saved string. For example, "[1,2][3][4,5,6]" loses its "[" to become
            // "1,2]3]4,5,6]", splits on "]" into "1,2", "3" and "4,5,6", and keeps only the
            // entries with a comma, so single rooms such as "3" are skipped.
            var targetValues = from value in ViewModel.Node.GetPropertyValue("roomCombine").ToString().Replace("[", string.Empty).Split(new[] { ']' }, StringSplitOptions.RemoveEmptyEntries) where value.Split(',').Length > 1 select value;

            foreach (var targetValue in targetValues.ToArray())
            {
                // int.Parse throws on any entry that is not a comma-separated list of integers.
                var roomNumbers = targetValue.Split(',').Select(int.Parse).ToArray();

                if (ProgressBarWindow != null)
                    ProgressBarWindow.SetValue(bar);

                // Links consecutive rooms, so "4,5,6" is replayed as 4 with 5, then 5 with 6.
                for (var i = 0; i < roomNumbers.Length - 1; i++)
                {
                    // Only dashed walls count, because solid walls cannot be combined through.
                    var combineWalls = GetSharedWalls(roomNumbers[i], roomNumbers[i + 1], true);
                    var targetGprc = ViewModel.Node.GetGprcByRoomNumber(roomNumbers[i]);
                    var nextGprc = ViewModel.Node.GetGprcByRoomNumber(roomNumbers[i + 1]);
                    var nowLineBinaryData = targetGprc.GetPropertyValue("combineLinePath").ToString();
                    var nextLineBinaryData = nextGprc.GetPropertyValue("combineLinePath").ToString();
                    // A room that is already in an outline is represented by its saved outline
                    // path; otherwise the plain room path on the canvas is used.
                    var currentRoom = nowLineBinaryData.Equals(string.Empty)
                                          ? GetRoomPath(roomNumbers[i])
                                          : (Path) targetGprc.DeserializeRoomState(nowLineBinaryData);
                    var nextRoom = nextLineBinaryData.Equals(string.Empty)
                                       ? GetRoomPath(roomNumbers[i + 1])
                                       : (Path) nextGprc.DeserializeRoomState(nextLineBinaryData);

                    // Equal bounds mean both rooms already sit inside the same outline, so the
                    // pair is skipped.
                    if (currentRoom.Data.Bounds != nextRoom.Data.Bounds)
                    {
                        // Adjacent rooms are replayed as clicks on each shared wall; the click
                        // flags are false here, so nothing is written back to "roomCombine".
                        if (combineWalls.Count > 0)
                            foreach (var combineWall in combineWalls)
                                WallMouseDown(combineWall);

                        else
                        {
                            // pos is only a placeholder position, which the Ctrl-combine path of
                            // RoomMouseDown does not use.
                            var pos = new Point(0, 0);
                            if (targetGprc == null || nextGprc == null)
                            {
                                continue;
                            }
                            // Rooms without a shared wall are replayed as a Ctrl-click: the first
                            // room is highlighted so that RoomMouseDown treats it as the selection
                            // to join, and the call passes pressedTheCtrlKey as true.
                            if (currentRoom != null && nextRoom != null)
                            {
                                // Maps saved or plain paths to the instances that are actually on
                                // the canvas, because highlighting is detected through the Fill of
                                // canvas children.
                                currentRoom = GetActualPath(currentRoom);
                                nextRoom = GetActualPath(nextRoom);
                                currentRoom.Fill = IsCombined(currentRoom) ? GprcLayoutControlPanel.HighlightCombineColor : GprcLayoutControlPanel.HighlightNomalColor;
                                RoomMouseDown(nextRoom, pos, true, false);
                                // Removes the temporary highlight so the next pair starts from a
                                // neutral canvas.
                                ClearAllHighlight();
                            }
                        }
                            
                            
                        // Integer division: with 3 rooms each linked pair adds 100/3 = 33.
                        if (ProgressBarWindow != null)
                            ProgressBarWindow.SetValue(bar += (100 / roomNumbers.Length));
                    }
                }

                // Precedence gives (100/length) + 4, so a 3-room group adds 37 after its pairs.
                if (ProgressBarWindow != null)
                    ProgressBarWindow.SetValue(bar += (100 / roomNumbers.Length + 4));
            }

            // Final reset, so no room stays highlighted after the replay.
            ClearAllHighlight();
        }

        /// <summary>
        /// Get combineCanvas path from all path. ([tag="line] doesn't exist)
        /// </summary>
        /// <param name="targetPath"></param>
        /// <returns></returns>
        private Path GetCombineCanvasPath(Path targetPath)
        {
            // Maps a path, often one owned by the layout window, to the canvas child with
            // identical bounds, ignoring walls; the first match in child order wins, and null
            // means there is no such child.
            var paths =
                (from path in combineCanvas.Children.OfType<Path>()
                 where !GprcLayoutControlPanel.IsWall(path)
                 select path).ToList();

            foreach (var path in paths)
                if (targetPath.Data.Bounds == path.Data.Bounds)
                    return path;
            return null;
        }

        /// <summary>
        /// Get combineCanvas path from all path. ([tag="line] doesn't exist)
        /// </summary>
        /// <param name="pathes"></param>
        /// <returns></returns>
        private List<Path> GetCombineCanvasPath(List<Path> pathes)
        {
            // Returns matches in canvas order, not in input order, and includes every canvas child
            // whose bounds equal any input's bounds.
            var pathList = new List<Path>();
            var paths =
                (from path in combineCanvas.Children.OfType<Path>()
                 where !GprcLayoutControlPanel.IsWall(path)
                 select path).ToList();

            var rectList = (from path in pathes select path.Data.Bounds).ToList();

            foreach (var path in paths)
                if (rectList.Contains(path.Data.Bounds))
                    pathList.Add(path);
            return pathList;
        }

        //
        // Two selected room returns shared wall path.
        // 
        private Path GetSharedWall(Path combineRoom1, Path combineRoom2, bool isDashedLine)
        {
            // Asks the layout window for the walls bordering each room and pairs them by equal
            // bounds; the wall returned is the instance from the second room's list.
            var adjacentRoom1 = ViewModel.Node.GprcLayoutWindow.GetAdjacentWalls(combineCanvas, combineRoom1);
            var adjacentRoom2 = ViewModel.Node.GprcLayoutWindow.GetAdjacentWalls(combineCanvas, combineRoom2);

            foreach (var adjacent1 in adjacentRoom1)
                foreach (var adjacent2 in adjacentRoom2)
                    if (isDashedLine)
                    {
                        // In dashed mode both copies must have a dash pattern, which excludes
                        // solid walls that cannot be merged through.
                        if (adjacent1.Data.Bounds == adjacent2.Data.Bounds && adjacent1.StrokeDashArray.Count > 0 &&
                            adjacent2.StrokeDashArray.Count > 0 && adjacent1.Data.Bounds == adjacent2.Data.Bounds)
                            return adjacent2;
                    }
                    else
                    {
                        if (adjacent1.Data.Bounds == adjacent2.Data.Bounds)
                            return adjacent2;
                    }
            // null means the rooms share no qualifying wall.
            return null;
        }
        private Path GetSharedWall(int room_a, int room_b, bool isDashedLine)
        {
            // First throws inside GetRoomPath when room_a or room_b has no entry in
            // RoomNumberPathDic.
            return GetSharedWall(GetRoomPath(room_a), GetRoomPath(room_b), isDashedLine);
        }
        private List<Path> GetSharedWalls(int room_a, int room_b, bool isDashedLine)
        {
            // Same lookup by number as GetSharedWall, but collecting every shared wall.
            return GetSharedWalls(GetRoomPath(room_a), GetRoomPath(room_b), isDashedLine);
        }

        /// <summary>
        /// Collects every qualifying shared wall, so two rooms that meet along several wall
        /// segments return all of them.
        /// </summary>
        private List<Path> GetSharedWalls(Path room_a, Path room_b, bool isDashedLine)
        {
            var adjacentRoom1 = ViewModel.Node.GprcLayoutWindow.GetAdjacentWalls(combineCanvas, room_a);
            var adjacentRoom2 = ViewModel.Node.GprcLayoutWindow.GetAdjacentWalls(combineCanvas, room_b);
            var sharedWallPathes = new List<Path>();

            foreach (var adjacent1 in adjacentRoom1)
                foreach (var adjacent2 in adjacentRoom2)
                    if (isDashedLine)
                    {
                        if (adjacent1.Data.Bounds == adjacent2.Data.Bounds && adjacent1.StrokeDashArray.Count > 0 &&
                            adjacent2.StrokeDashArray.Count > 0 && adjacent1.Data.Bounds == adjacent2.Data.Bounds)
                            sharedWallPathes.Add(adjacent2);
                    }
                    else
                    {
                        if (adjacent1.Data.Bounds == adjacent2.Data.Bounds)
                            sharedWallPathes.Add(adjacent2);
                    }
            return sharedWallPathes;
        }

        /// <summary>
        /// Returns the path of the room corresponding to room_no.
        /// </summary>
        /// <param name="room_no"></param>
        /// <returns></returns>
        private Path GetRoomPath(int room_no)
        {
            // First throws when no layout path carries this number; the result may still be null
            // when the canvas has no non-wall path with those bounds.
            var originalPath =
                ViewModel.Node.GprcLayoutWindow.RoomNumberPathDic.First(x => x.Value == room_no).Key;
            return GetCombineCanvasPath(originalPath);
        }


        /// <summary>
        /// Returns the room number of the room path.
        /// </summary>
        /// <param name="room_path"></param>
        /// <returns></returns>
        private int GetRoomNumber(Path room_path)
        {
            // Matches by bounds; when nothing matches, FirstOrDefault yields a default pair whose
            // Value is 0, so callers treat 0 as "not a room", for example for wall strips.
            return ViewModel.Node.GprcLayoutWindow.RoomNumberPathDic.FirstOrDefault(pair => pair.Key.Data.Bounds == room_path.Data.Bounds).Value;
        }

        private int GetRoomNumber(Geometry geo)
        {
            // Same bounds match for a bare geometry, again returning 0 when no room matches.
            return ViewModel.Node.GprcLayoutWindow.RoomNumberPathDic.FirstOrDefault(pair => pair.Key.Data.Bounds == geo.Bounds).Value;
        }

        /// <summary>
        /// Initialize dropdown item.
        /// </summary>
        private void InitializeRoomNameArea()
        {
            // Cleared first so that Refresh does not duplicate labels.
            LabelRoomNameArea.Children.Clear();
            var targetGprcs = GPRC.GetGprcsInSameRcGroup(ViewModel.Node, true);
            // Sorted ascending by room number, using subtraction as the comparer.
            targetGprcs.Sort((a, b) => (int) a.GetProperty("roomNumber").GetValue() - (int) b.GetProperty("roomNumber").GetValue());
            foreach (var gprc in targetGprcs)
            {
                var roomNumber = (int) gprc.GetProperty("roomNumber").GetValue();
                string roomName = gprc.GetProperty("roomName").GetValue().ToString();
                var tbPanel = new StackPanel { Margin = new Thickness(5), Orientation = Orientation.Horizontal };
                // Label text has the form "3 - name", with the room number before the room name.
                var lRoomName = new Label
                                    {
                                        Content = roomNumber + " - " + roomName,
                                        HorizontalAlignment = HorizontalAlignment.Center,
                                        VerticalAlignment = VerticalAlignment.Center
                                    };

                tbPanel.Children.Add(lRoomName);
                LabelRoomNameArea.Children.Add(tbPanel);
            }
        }

        /// <summary>
        /// Initialize Room combine control panel.
        /// </summary>
        private void InitializeRCWindow()
        {
            // Handlers are attached before the canvas is hosted, so every child is clickable as
            // soon as it appears.
            SetMouseDown();
            baseCanvas.Children.Add(combineCanvas);
        }

        /// <summary>
        /// Add mouse down event in Path object.
        /// </summary>
        private void SetMouseDown()
        {
            // Pads get no handler; walls route to wall_MouseDown and other paths to
            // room_MouseDown. Removing each handler before adding it keeps repeated Refresh calls
            // from stacking duplicate handlers.
            foreach (var child in combineCanvas.Children)
                if (child is Path)
                {
                    var path = child as Path;
                    if (path.Tag == null || !path.Tag.Equals("pad"))
                        if (GprcLayoutControlPanel.IsWall(path))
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
                else if (child is ContentControl)
                {
                    (child as ContentControl).MouseDown -= room_MouseDown;
                    (child as ContentControl).MouseDown += room_MouseDown;
                }
        }

        /// <summary>
        /// This event is called when a Room is clicked.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void room_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // For smart board, prevent detection of both mouse and stylus events
            if (e.StylusDevice != null)
                return;

            // The click position is taken relative to combineCanvas, because the split branches
            // test it against geometries in canvas coordinates.
            var clickedPoint = e.GetPosition(combineCanvas);
            // The layout window resolves the sender to a room path; when that gives null, the
            // sender itself is treated as the path.
            var selectedRoom = ViewModel.Node.GprcLayoutWindow.GetSelectedRoomPath(sender) ?? (Path) sender;

            if (selectedRoom != null)
            {
                // The flag stays set for the whole RoomMouseDown call, so its final
                // CreateCombinePropValue persists the change.
                IsRoomMouseDown = true;
                RoomMouseDown(selectedRoom, clickedPoint, false, true);
                IsRoomMouseDown = false;
            }
        }

        /// <summary>
        /// Central room-click logic. It branches on whether the clicked path is a plain room or an
        /// outline, and on Ctrl (held, or simulated through pressedTheCtrlKey): plain click toggles
        /// highlight, Ctrl joins the selection to the highlighted item, and Ctrl on a highlighted
        /// outline splits it. Highlight state is read entirely from the Fill brushes of canvas
        /// children.
        /// </summary>
        private void RoomMouseDown(Path selectedRoom, Point clickedPoint, bool pressedTheCtrlKey, bool refreshVolumeControlArea)
        {
            // A plain room is swapped for the first canvas child with the same bounds, so later
            // Fill checks see the instance on the canvas.
            if (!IsCombined(selectedRoom))
                selectedRoom =
                    combineCanvas.Children.OfType<Path>().FirstOrDefault(path => path.Data.Bounds == selectedRoom.Data.Bounds);

            // Paths with room number 0, which are not registered rooms, are ignored.
            if (!IsCombined(selectedRoom) && ViewModel.Node.GprcLayoutWindow.GetRoomNumberForPathDictionary(selectedRoom) == 0)
                return;

            // At most one highlighted single room is considered; Fill is compared by reference
            // against the shared highlight brushes.
            var highlightNomalRoom =
                combineCanvas.Children.OfType<Path>().FirstOrDefault(path => path.Fill == GprcLayoutControlPanel.HighlightNomalColor);

            var highlightCombineRooms = (from path in combineCanvas.Children.OfType<Path>()
                                         where path.Fill == GprcLayoutControlPanel.HighlightCombineColor
                                         select path).ToList();

            var pressedNomalRoom = selectedRoom.Fill == GprcLayoutControlPanel.HighlightNomalColor;
            var pressedCombineRoom = selectedRoom.Fill == GprcLayoutControlPanel.HighlightCombineColor;
            // Set only by the plain click on an outline, which changes highlight but nothing that
            // needs saving.
            var isPressed = false;

            if (!IsCombined(selectedRoom))
            {
                if ((Keyboard.IsKeyDown(Key.LeftCtrl) || Keyboard.IsKeyDown(Key.RightCtrl)) || pressedTheCtrlKey)
                {
                    // Ctrl-clicking the room that is already highlighted changes nothing here, but
                    // the change is still persisted at the end.
                    if (!pressedNomalRoom)
                    {
                        Path targetPath = null;
                        var combinePathes = new List<Path>();

                        if (highlightNomalRoom != null)
                        {
                            // Adjacent rooms merge geometrically through their dashed wall,
                            // exactly as a wall click would.
                            targetPath = GetSharedWall(highlightNomalRoom, selectedRoom, true);

                            if (targetPath != null)
                            {
                                var combineLine = DoRoomCombine(targetPath);
                                SetCombineFillColor(combineLine, GprcLayoutControlPanel.HighlightCombineColor);
                                CombineAfterProcessing(combineLine);
                            }
                            else
                            {
                                // Rooms that do not touch each get a one-room outline in the same
                                // unused colour; sharing a stroke puts them in one group without
                                // joining their shapes.
                                var combineLine1Color = GetUnusedColor(combineCanvas, ViewModel.Node.AdjacentColors);
                                var combineLinePath1 = DrowColorLine(highlightNomalRoom, combineLine1Color);
                                var combineLinePath2 = DrowColorLine(selectedRoom, combineLine1Color);
                                SetCombineFillColor(combineLinePath1, GprcLayoutControlPanel.HighlightCombineColor);
                                SetCombineFillColor(combineLinePath2, GprcLayoutControlPanel.HighlightCombineColor);

                                SetCombineLinePathProperty(highlightNomalRoom, combineLinePath1);
                                SetCombineLinePathProperty(selectedRoom, combineLinePath2);
                            }
                        }
                        else if (highlightCombineRooms.Count > 0)
                        {
                            var isCombined = false;
                            var combine = new Path();
                            // The selected room is tested against each highlighted outline. For a
                            // union, each leaf room is tested for shared dashed walls; for a
                            // single rectangle, the outline is grown back to room size before
                            // looking up its number.
                            foreach (var combineRoom in highlightCombineRooms)
                            {
                                // combinePathes is declared outside the loop, so walls found for
                                // earlier highlighted outlines stay in it during later iterations.
                                var combineRooms = new List<RectangleGeometry>();

                                if (combineRoom.Data is CombinedGeometry)
                                {
                                    combineRooms.AddRange(GetOriginalRects(combineRoom));
                                    foreach (var combineRect in combineRooms)
                                        combinePathes.AddRange(GetSharedWalls(GetRoomNumber(combineRect), GetRoomNumber(selectedRoom.Data), true));
                                }
                                else
                                {
                                    // GetRoomSizeForOriginalRect turns the inset outline rectangle
                                    // back into the room's own bounds, so that GetRoomNumber can
                                    // match it.
                                    targetPath = GetSharedWall(GetRoomNumber(GetRoomSizeForOriginalRect(combineRoom.Data)), GetRoomNumber(selectedRoom.Data), true);
                                }

                                // Merges through every dashed wall that was found; each merge is
                                // finished with CombineAfterProcessing.
                                if (combinePathes.Count > 0)
                                {
                                    foreach (var combineRoom2 in combinePathes)
                                        if (combineRoom2 != null  && combineRoom2.StrokeDashArray.Count > 0)
                                        {
                                            combine = DoRoomCombine(combineRoom2);
                                            combine.Fill = GprcLayoutControlPanel.HighlightCombineColor;
                                            SetCombineFillColor(combine, GprcLayoutControlPanel.HighlightCombineColor);
                                            CombineAfterProcessing(combine);
                                            isCombined = true;
                                        }
                                    // Runs once more with the last merged outline; if nothing
                                    // merged, combine is still a new Path with null Data and the
                                    // call returns at once.
                                    CombineAfterProcessing(combine);
                                }
                                else if (targetPath != null && targetPath.StrokeDashArray.Count > 0)
                                {
                                    combine = DoRoomCombine(targetPath);
                                    SetCombineFillColor(combine, GprcLayoutControlPanel.HighlightCombineColor);
                                    isCombined = true;
                                    CombineAfterProcessing(combine);
                                }
                            }

                            // With no shared wall, the room joins the first highlighted outline's
                            // group by colour only, through a one-room outline with the same
                            // stroke.
                            if (!isCombined)
                            {
                                var combineLinePath = DrowColorLine(selectedRoom,
                                                                    highlightCombineRooms[0].Stroke);
                                SetCombineFillColor(combineLinePath, GprcLayoutControlPanel.HighlightCombineColor);
                                SetCombineLinePathProperty(selectedRoom, combineLinePath);
                            }
                        }
                        // Only the single-room highlight is reset here; outline highlights were
                        // already set by the combine steps.
                        ClearAllHighlight(highlightNomalRoom, null);
                    }
                }
                else
                {
                    // Plain click: all highlights clear, then the room toggles, so a first click
                    // highlights it and a second click restores RoomColor.
                    ClearAllHighlight();
                    selectedRoom.Fill = pressedNomalRoom ? GprcLayoutControlPanel.RoomColor : GprcLayoutControlPanel.HighlightNomalColor;
                }
            }
            else if ((Keyboard.IsKeyDown(Key.LeftCtrl) || Keyboard.IsKeyDown(Key.RightCtrl)) || pressedTheCtrlKey)
            {
                // Ctrl on an outline that is not highlighted joins it to whatever is highlighted.
                if (!pressedCombineRoom)
                {
                    if (highlightNomalRoom != null)
                    {
                        // A highlighted single room merges into the outline through every dashed
                        // wall they share.
                        var sharedWalls = GetSharedWalls(highlightNomalRoom, selectedRoom, true);

                        if (sharedWalls.Count > 0)
                        {
                            var combineLine = new Path();
                            foreach (var wall in sharedWalls)
                            {
                                combineLine = DoRoomCombine(wall);
                                SetCombineFillColor(combineLine, GprcLayoutControlPanel.HighlightCombineColor);
                                CombineAfterProcessing(combineLine);
                            }
                            CombineAfterProcessing(combineLine);
                        }
                        else
                        {
                            // No shared wall: the room gets a one-room outline in the selected
                            // outline's stroke and so joins its group by colour.
                            var combineLinePath = DrowColorLine(highlightNomalRoom, selectedRoom.Stroke);
                            SetCombineLinePathProperty(highlightNomalRoom, combineLinePath);
                        }
                    }
                    else if (highlightCombineRooms.Count > 0)
                    {
                        var combine = new Path();
                        foreach (var combineRoom in highlightCombineRooms)
                        {
                            // Shared dashed walls are handled as wall clicks, which also take care
                            // of padding and persistence.
                            var sharedWall = GetSharedWalls(combineRoom, selectedRoom, true);

                            if (sharedWall.Count > 0)
                            {
                                foreach (var wall in sharedWall)
                                    WallMouseDown(wall);
                                continue;
                            }

                            // The room list is captured before the stroke changes. Both groups
                            // then adopt the first palette colour that either already uses, so
                            // they become one colour group.
                            var roomPairDic = GetSameCombineLine(combineRoom);
                            var priorityColor = GetPriorityColor(new List<Path> { combineRoom, selectedRoom }, true);
                            combineRoom.Stroke = priorityColor;

                            foreach (var pair in GetAllSameColorCombineLine(selectedRoom))
                            {
                                pair.Value.Stroke = priorityColor;
                                pair.Value.Fill = GprcLayoutControlPanel.HighlightCombineColor;
                                SetCombineLinePathProperty(pair.Key, pair.Value);
                            }

                            foreach (var pair in roomPairDic)
                                SetCombineLinePathProperty(pair.Key, combineRoom);
                        }
                        // combine is never reassigned in this branch, so this call sees null Data
                        // and returns at once.
                        CombineAfterProcessing(combine);
                    }
                    // Merges any same-coloured outlines that now touch through a dashed wall.
                    DoAfterCombiningSharedWallPush();
                    ClearAllHighlight(highlightNomalRoom, null);
                }
                else if (highlightCombineRooms.Count > 0)
                {
                    // Rooms whose saved outline has exactly the selected outline's bounds.
                    List<KeyValuePair<int, Path>> samePathDic = GetSameCombineLine(selectedRoom);

                    // Two highlighted one-room outlines (rooms linked only by colour) are both
                    // removed, and their rooms return to LightGray.
                    if (highlightCombineRooms.Count == 2 && GetSameCombineLine(highlightCombineRooms[0]).Count == 1 &&
                        GetSameCombineLine(highlightCombineRooms[1]).Count == 1)
                    {
                        var combineLine_1 = GetSameCombineLine(highlightCombineRooms[0]);
                        var combineLine_2 = GetSameCombineLine(highlightCombineRooms[1]);

                        ClearCombineLinePathProperty(combineLine_1[0].Key);
                        ClearCombineLinePathProperty(combineLine_2[0].Key);
                        combineCanvas.Children.Remove(combineLine_1[0].Value);
                        combineCanvas.Children.Remove(combineLine_2[0].Value);
                        
                    }
                    else if (samePathDic.Count == 1)
                    {
                        ClearCombineLinePathProperty(samePathDic[0].Key);
                        combineCanvas.Children.Remove(selectedRoom);
                    }
                    else
                    {
                        // The untagged path under the click is the clicked room inside the
                        // outline.
                        var orgObj = combineCanvas.Children.OfType<Path>().FirstOrDefault(path => path.Tag == null && (path.Data.FillContains(clickedPoint)));
                    
                        // Only the dashed walls of that room can be split points.
                        var adjacentWalls =
                            ViewModel.Node.GprcLayoutWindow.GetAdjacentWalls(combineCanvas, orgObj).Where(
                                wall => wall.StrokeDashArray.Count > 0).ToList();
                    
                        // These are the room's dashed walls that lie inside the selected outline;
                        // their count tells whether the room has one merged neighbour or several.
                        var combineWalls =
                            adjacentWalls.Where(
                                wall => wall.Data.FillContainsWithDetail(selectedRoom.Data) != IntersectionDetail.Empty)
                                .ToList();
                    
                        if (combineWalls.Count == 1)
                        {

                            // A two-room outline is split at the combine wall over that wall.
                            // Passing the clicked room's number makes DoRoomSplit keep the other
                            // room and drop the clicked one.
                            if (samePathDic.Count == 2)
                            {
                                var combinedPath = combineCanvas.Children.OfType<Path>().Where(path => path.Tag != null && path.Tag.Equals("combine")).ToList().Where(wall => wall.Data.FillContainsWithDetail(combineWalls[0].Data) != IntersectionDetail.Empty).FirstOrDefault();
                                var roomNumber = GetRoomNumber(orgObj);

                                DoRoomSplit(combinedPath, roomNumber, GprcLayoutControlPanel.HighlightCombineColor);
                            }
                            else
                            {
                                // The outline is broken into leaf rectangles. The clicked leaf
                                // must be larger than 15.5 on both sides, which excludes the
                                // 15.5-wide and 10-tall wall strips.
                                originalRectangleDic.Clear();
                                SetOriginalRectangleDictionary(selectedRoom.Data as CombinedGeometry);
                                var selectCombineRect =
                                    originalRectangleDic.Values.Where(room => room.Bounds.Width > 15.5 && room.Bounds.Height > 15.5).ToList().FirstOrDefault(geo => geo.FillContains(clickedPoint));

                                var allWallPath = adjacentWalls.Select(path => GetCombineWallSize(path, path.Data as LineGeometry));

                                var leftList = new List<Geometry>();
                                var rightList = new List<Geometry>();

                                if (selectCombineRect != null && allWallPath != null)
                                {
                                    foreach (var orgRect in originalRectangleDic.Values)
                                    {
                                        // leftList gets the clicked room plus the wall strips
                                        // around it; every other leaf stays in rightList and forms
                                        // the new outline.
                                        if (selectCombineRect.Bounds == orgRect.Bounds || allWallPath.Any(wall => wall.Bounds.Contains(orgRect.Bounds)))
                                            leftList.Add(orgRect);
                                        else
                                            rightList.Add(orgRect);
                                    }

                                    var combineLine = ReplaceNewCombinedLine(selectedRoom, rightList, leftList, null);
                                    SetCombineFillColor(combineLine, GprcLayoutControlPanel.HighlightCombineColor);

                                    // Combine walls lying on the clicked room's dashed walls are
                                    // removed, so the room is visibly detached.
                                    var removedWall = combineCanvas.Children.OfType<Path>().Where(path => path.Tag != null && path.Tag.Equals("combine")).ToList();
                                    var adjacentWall = new List<Path>();
                                    foreach (var combineWall in removedWall)
                                        if (adjacentWalls.Any(dashWall => dashWall.Data.Bounds == combineWall.Data.Bounds))
                                            adjacentWall.Add(combineWall);

                                    foreach (var remove in adjacentWall)
                                        combineCanvas.Children.Remove(remove);
                                }
                            }
                        }
                        else
                        {
                            // Zero or several combine walls: the decision uses the clicked room's
                            // own saved outline.
                            var roomNumber1 = ViewModel.Node.GprcLayoutWindow.GetRoomNumberForPathDictionary(orgObj);
                            var gprc = ViewModel.Node.GetGprcByRoomNumber(roomNumber1);
                            var lineBinary = gprc.GetPropertyValue("combineLinePath").ToString();
                            var combineLine1 = gprc.DeserializeRoomState(lineBinary) as Path;

                            if (combineLine1 != null)
                            {
                                // The room's saved outline is a different shape of the same
                                // colour, so the outline is split at every combine wall that
                                // borders the room.
                                if (combineLine1.Data.Bounds != selectedRoom.Data.Bounds)
                                {
                                    var removedWall = combineCanvas.Children.OfType<Path>().Where(path => path.Tag != null && path.Tag.Equals("combine")).ToList();
                                    var adjacentWall = new List<Path>();
                                    foreach (var combineWall in removedWall)
                                        if (adjacentWalls.Any(dashWall => dashWall.Data.Bounds == combineWall.Data.Bounds))
                                            adjacentWall.Add(combineWall);

                                    foreach (var remove in adjacentWall)
                                        DoRoomSplit(remove);
                                }
                                else
                                {
                                    originalRectangleDic.Clear();

                                    SetOriginalRectangleDictionary(selectedRoom.Data as CombinedGeometry);
                                    var remainder = new List<Geometry>();
                                    // Picks the leaf that matches the clicked room, then the
                                    // leaves that overlap it (its wall strips), and removes them
                                    // together.
                                    var selectCombineRect = originalRectangleDic.Values.FirstOrDefault(combineRect => GetRoomSizeForOriginalRect(combineRect).Bounds == orgObj.Data.Bounds);
                                    var geoList = originalRectangleDic.Values.Where(combineRect => selectCombineRect.Bounds != combineRect.Bounds && selectCombineRect.FillContainsWithDetail(combineRect) != IntersectionDetail.Empty).ToList();

                                    remainder.Add(selectCombineRect);
                                    remainder.AddRange(geoList);

                                    var allRemainder = new List<Geometry>();

                                    foreach (var combineOrg in originalRectangleDic.Values)
                                        if (!remainder.Contains(combineOrg))
                                            allRemainder.Add(combineOrg);

                                    //残った領域を分ける。関係ない結合解除でしたRectは新たに線を作る
                                    var allRemainder1 = new List<List<Geometry>>();

                                    // Flood fill. Starting from each leftover leaf, it repeatedly
                                    // adds any leaf that overlaps the collected set; the break
                                    // restarts the scan after each addition, and the loop ends
                                    // after a pass that adds nothing.
                                    foreach (var remainder2 in allRemainder)
                                    {
                                        var listWithValue = new List<Geometry>();
                                        listWithValue.Add(remainder2);

                                        var added = true;
                                        while (added)
                                        {
                                            added = false;
                                            foreach (var remainder1 in allRemainder)
                                            {
                                                if (remainder2.Bounds != remainder1.Bounds &&
                                                    !listWithValue.Any(geo => geo.Bounds == remainder1.Bounds) && listWithValue.Any(geo => remainder1.FillContainsWithDetail(geo) != IntersectionDetail.Empty))
                                                {
                                                    listWithValue.Add(remainder1);
                                                    added = true;
                                                    break;
                                                }
                                            }
                                        }

                                        // A component that already shares a leaf with one
                                        // collected earlier is skipped, so each connected piece
                                        // appears once.
                                        var next = false;
                                        foreach (var geos in allRemainder1)
                                        {
                                            if (geos.Any(org1 => listWithValue.Any(org2 => org1.Bounds == org2.Bounds)))
                                            {
                                                next = true;
                                                break;
                                            }
                                        }
                                        if (!next && !allRemainder1.Any(all => all.SequenceEqual(listWithValue)))
                                            allRemainder1.Add(listWithValue);
                                    }

                                    // Every room in the old outline loses its saved outline before
                                    // the pieces are rebuilt.
                                    var samePathDic1 = GetSameCombineLine(selectedRoom);

                                    // Holds the node's rcGroupNumber, which is used with each room
                                    // number to look up that room's node.
                                    var roomCount = (int)ViewModel.Node.GetProperty("rcGroupNumber").GetValue();
                                    foreach (var pair in samePathDic1)
                                        GPRC.GetGprcFromRoomNumber(roomCount, pair.Key).GetProperty("combineLinePath").SetValue(string.Empty);

                                    // The old outline and the clicked room's own settings are
                                    // cleared before the new pieces are added.
                                    combineCanvas.Children.Remove(selectedRoom);
                                    ClearCombineLinePathProperty(roomNumber1);


                                    var roomPath =
                                        ViewModel.Node.GprcLayoutWindow.GetAdjacentWalls(combineCanvas, orgObj)
                                            .Where(path => path.Tag != null && path.Tag.Equals("combine"))
                                            .ToList();

                                    // Combine walls around the removed room are taken off the
                                    // canvas.
                                    foreach (var to in roomPath)
                                        combineCanvas.Children.Remove(to);

                                    // Each connected piece becomes its own highlighted outline in
                                    // the old stroke, so the pieces stay one colour group. For
                                    // example, removing the middle room of a straight row of three
                                    // can leave two one-room outlines.
                                    foreach (var list in allRemainder1)
                                    {
                                        // Wall strips resolve to room number 0 and are filtered
                                        // out, so only real rooms get the outline.
                                        var rooms = list.Select(combineRect => GetRoomSizeForOriginalRect(combineRect))
                                            .Select(rect => GetRoomNumber(rect)).Where(number => number != 0).ToList();
                                        var geometry = CreateCombinedGermetry(list);
                                        var combineline = new Path();
                                        AddCombineLine(combineline, selectedRoom.Stroke, GprcLayoutControlPanel.HighlightCombineColor, geometry);

                                        foreach (var number in rooms)
                                            SetCombineLinePathProperty(number, combineline);
                                    }
                                }
                            }
                        }
                    }
                    ClearAllHighlight(highlightNomalRoom, null);
                }
                else
                {
                    // Colour group of the selected outline; two entries are dissolved completely,
                    // and with more than two only the clicked outline's room leaves the group.
                    var spCombines = GetAllSameColorCombineLine(selectedRoom);

                    if (spCombines.Count == 2)
                    {
                        foreach (var part in spCombines)
                        {
                            ClearCombineLinePathProperty(part.Key);
                            combineCanvas.Children.Remove(part.Value);
                        }
                    }
                    else if (spCombines.Count > 2)
                    {
                        var roomNum = spCombines.FirstOrDefault(pair => pair.Value.Data.Bounds == selectedRoom.Data.Bounds).Key;
                        ClearCombineLinePathProperty(roomNum);
                        combineCanvas.Children.Remove(selectedRoom);
                    }

                    ClearAllHighlight(highlightNomalRoom, null);
                }
            }
            else
            {
                // Plain click on an outline clears the previous selection and then toggles
                // highlight for every outline in its colour group.
                ClearAllHighlight(highlightNomalRoom, highlightCombineRooms);
                // Grouping by bounds fills each distinct outline once, even when several rooms map
                // to it.
                var rooms = GetAllSameColorCombineLine(selectedRoom).Select(same => same.Value).GroupBy(path => path.Data.Bounds).ToList();
                foreach (var room in rooms)
                    room.ElementAt(0).Fill = pressedCombineRoom ? Brushes.Transparent : GprcLayoutControlPanel.HighlightCombineColor;

                isPressed = true;
            }

            // Every branch except the plain outline click removes one-room groups and then
            // persists the grouping; the latter only writes while a click flag is set.
            if (!isPressed)
            {
                DeleteAloneRoom();
                CreateCombinePropValue();
            }

            // The level controls follow the new highlight state.
            RefreshVolumeControlArea(selectedRoom);
        }

        /// <summary>
        /// Returns every leaf room rectangle of a union outline, grown back to room bounds; wall
        /// strips smaller than 27.5 are dropped. The outline's Data must be a CombinedGeometry, and
        /// the call overwrites originalRectangleDic, so it must not run between another method's
        /// fill and its reads.
        /// </summary>
        private List<RectangleGeometry> GetOriginalRects(Path combineLinePath)
        {
            var rectList = new List<RectangleGeometry>();


            originalRectangleDic.Clear();

            SetOriginalRectangleDictionary(combineLinePath.Data as CombinedGeometry);

            foreach (var rect in originalRectangleDic.Values)
                if (!(rect.Bounds.Width < MinSizeCombineRoom) && !(rect.Bounds.Height < MinSizeCombineRoom))
                    rectList.Add(GetRoomSizeForOriginalRect(rect));

            return rectList;
        }

        /// <summary>
        /// Set combine line fill color.
        /// </summary>
        /// <param name="combineLine"></param>
        /// <param name="color"></param>
        private void SetCombineFillColor(Path combineLine, Brush color)
        {
            // Outlines are matched by stroke text, so every outline in the colour group gets the
            // fill, not just the one passed in.
            var sameCombineLines =
                (from line in combineCanvas.Children.OfType<Path>().ToList().Where(path => path.Tag != null && path.Tag.Equals("line")).ToList()
                 where line.Stroke.ToString().Equals(combineLine.Stroke.ToString())
                 select line).ToList();

            if (sameCombineLines.Count > 0)
                foreach (var line in sameCombineLines)
                    line.Fill = color;
        }

        /// <summary>
        /// Merges same-coloured outlines that touch through dashed walls. Outlines are grouped by
        /// bounds so that each appears once, and every pair is compared. It returns true when such
        /// a pair left a merged path, which tells WallMouseDown that finishing was already done
        /// here.
        /// </summary>
        private bool DoAfterCombiningSharedWallPush()
        {
            var combineDic = GetCombineDictionary();
            var groupByList4 = (from entry in combineDic.Values.ToList()
                                group entry by entry.Data.Bounds).ToList();
            // This path is shared by all pairs, so after one merge its Data stays set and later
            // matching pairs are finished again with it.
            var path = new Path();
            var combined = false;
            for (var i = 0; i < groupByList4.Count - 1; i++)
                for (var j = i + 1; j < groupByList4.Count; j++)
                {
                    var pathA = groupByList4[i].ElementAtOrDefault(0);
                    var pathB = groupByList4[j].ElementAtOrDefault(0);
                    if (pathA.Stroke.ToString().Equals(pathB.Stroke.ToString()) && pathA != null &&
                        pathB != null)
                    {
                        foreach (var wall in GetSharedWalls(pathA, pathB, true))
                            if (wall != null && wall.StrokeDashArray.Count > 0)
                            {
                                path = DoRoomCombine(wall);
                                path.Fill = GprcLayoutControlPanel.HighlightCombineColor;
                                CombineAfterProcessing(path);
                            }

                        if (path.Data != null)
                        {
                            CombineAfterProcessing(path);
                            combined = true;
                        }
                    }
                }

            return combined;
        }

        private void CreateCombinePropValue()
        {
            // Writes nothing unless a real click is running, so replays and internal splits leave
            // "roomCombine" alone.
            if (!IsRoomMouseDown && !IsWallMouseDown)
                return;

            // Groups rooms by outline stroke text; each group is written in the order the nodes
            // were read. For example, group {1,2} with rooms 1–4 gives "[1,2][3][4]".
            var samePathDic = GetSameColorRoomNumbers();
            var allRoomList = ViewModel.Node.GprcLayoutWindow.RoomNumberPathDic.Values.ToList();
            allRoomList.Sort();
            var propValue = string.Empty;

            foreach (var combine in samePathDic.Values)
                propValue += "[" + string.Join(",", combine) + "]";

            var orderList = GPRC.GetGprcsInSameRcGroup(ViewModel.Node, true);
            orderList.Sort((a, b) => (int)a.GetProperty("roomNumber").GetValue() - (int)b.GetProperty("roomNumber").GetValue());
            // Rooms in no group are appended one bracket each, in ascending room order.
            foreach (var gprc in orderList)
            {
                var roomNumber = (int)gprc.GetPropertyValue("roomNumber");
                if (!samePathDic.Values.Any(combineNumbers => combineNumbers.Contains(roomNumber)))
                    propValue += "[" + roomNumber + "]";
            }

            // Every node in the group stores the same string, which InitializeCombineColor later
            // parses.
            foreach (var gprc in GPRC.GetGprcsInSameRcGroup(ViewModel.Node, true))
                gprc.GetProperty("roomCombine").SetValue(propValue);
        }

        /// <summary>
        /// Rebuilds the bracketed segments in braces, and in each segment that mentions both the
        /// split room and a room of another highlighted outline, replaces '+' with '|'.
        /// </summary>
        private void CreateCombinePropValueForSplit(List<Path> highlightCombineRooms, Path selectedRoom)
        {
            var allCombineNumbers = new List<int>();

            foreach (var combineRoom in
                highlightCombineRooms.Where(combineRoom => combineRoom.Data.Bounds != selectedRoom.Data.Bounds))
            {
                allCombineNumbers.AddRange(GetSameCombineLine(combineRoom).Select(pair => pair.Key).ToList());
            }

            var combineDic = GetCombineDictionary();
            var splitRoomNumber = GetRoomNumber(GetRoomSizeForOriginalRect(selectedRoom.Data));
            var splitPropValues = Utility.GetStringEnclosedInBrackets(ViewModel.Node.GetPropertyValue("roomCombine").ToString(), "[", "]");
            var propValue = string.Empty;

            foreach (var splitPropValue in splitPropValues)
                propValue += allCombineNumbers.Any(number => splitPropValue.Contains(number.ToString()) && splitPropValue.Contains(splitRoomNumber.ToString())) ? "{" + splitPropValue.Replace('+', '|') + "}" : "{" + splitPropValue + "}";

            foreach (var gprc in GPRC.GetGprcsInSameRcGroup(ViewModel.Node, true))
                gprc.GetProperty("roomCombine").SetValue(propValue);
        }

        /// <summary>
        /// Returns a single room to uncombined LightGray, with the group index for that colour; an
        /// unknown room number is ignored.
        /// </summary>
        private void ClearCombineLinePathProperty(int roomNumber)
        {
            var gprc = ViewModel.Node.GetGprcByRoomNumber(roomNumber);

            if (gprc != null)
            {
                gprc.GetProperty("combineLinePath").SetValue(string.Empty);
                gprc.GetProperty("roomPanelColor").SetValue("LightGray");
                gprc.GetProperty("combineGroupNumber").SetValue(gprc.GetCombineGroupIndex("LightGray"));
            }
        }

        /// <summary>
        /// Clear all room highlight.
        /// </summary>
        private void ClearAllHighlight()
        {
            // Compares the brushes' colour text rather than references, so equal colours from
            // other brush instances are reset too; outlines become transparent and single rooms
            // return to RoomColor.
            foreach (var removeCombineRoom in
                combineCanvas.Children.OfType<Path>()
                             .ToList()
                             .Where(path => path.Fill != null && path.Fill.ToString().Equals(GprcLayoutControlPanel.HighlightCombineColor.ToString()))
                             .ToList())
                removeCombineRoom.Fill = Brushes.Transparent;

            foreach (var removeNomalRoom in
                combineCanvas.Children.OfType<Path>()
                             .ToList()
                             .Where(path => path.Fill != null && path.Fill.ToString().Equals(GprcLayoutControlPanel.HighlightNomalColor.ToString()))
                             .ToList())
                removeNomalRoom.Fill = GprcLayoutControlPanel.RoomColor;
        }

        /// <summary>
        /// Resets only the paths passed in, leaving the fills of others alone.
        /// </summary>
        private void ClearAllHighlight(Path highlightNomalRoom, List<Path> highlightCombineRooms)
        {
            if (highlightNomalRoom != null)
                highlightNomalRoom.Fill = GprcLayoutControlPanel.RoomColor;

            if (highlightCombineRooms != null)
                foreach (var path in highlightCombineRooms)
                    path.Fill = Brushes.Transparent;
        }
        private void SetCombineLinePathProperty(Path path, Path combineLinePath)
        {
            // Resolves the room number from the path through the layout window's lookup.
            var roomNumber = ViewModel.Node.GprcLayoutWindow.GetRoomNumberForPathDictionary(path);
            SetCombineLinePathProperty(roomNumber,combineLinePath);
        }
        private void SetCombineLinePathProperty(int roomNumber, Path combineLinePath)
        {
            // A number without a node, such as 0, is silently skipped.
            var gprc = ViewModel.Node.GetGprcByRoomNumber(roomNumber);
            if (gprc != null)
                SetCombineLinePathProperty(gprc,combineLinePath);
        }
        private void SetCombineLinePathProperty(GPRC gprc, Path combineLinePath)
        {
            if (gprc != null)
            {
                // Stores the serialized outline, its stroke text as panel colour, and the group
                // index derived from that colour, so that all three stay consistent.
                string serializedLine = gprc.SerializeRoomState(combineLinePath);
                gprc.GetProperty("combineLinePath").SetValue(serializedLine);
                gprc.GetProperty("roomPanelColor").SetValue(combineLinePath.Stroke.ToString());
                gprc.GetProperty("combineGroupNumber").SetValue(gprc.GetCombineGroupIndex(combineLinePath.Stroke.ToString()));
            }
        }

        /// <summary>
        /// This event is called when a Wall is clicked.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void wall_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // For smart board, prevent detection of both mouse and stylus events
            if (e.StylusDevice != null)
                return;

            // The sender is assumed to be a Path, which holds because only paths receive this
            // handler.
            var selectedWall = (Path) sender;
            IsWallMouseDown = true;
            // The order matters: combine or split first, then drop groups left with one room, then
            // persist while the flag is set.
            WallMouseDown(selectedWall);
            DeleteAloneRoom();
            CreateCombinePropValue();
            IsWallMouseDown = false;
        }

        public void WallMouseDown(Path selectedWall)
        {
            // Solid default walls cannot be combined; Tag must be non-null here.
            if (selectedWall.Tag.Equals("defaultWall") && selectedWall.StrokeDashArray.Count < 1)
                return;
                        

            // A combine wall is an existing split point, so clicking it splits; any other dashed
            // wall merges its two rooms.
            if (IsCombineWall(selectedWall))
            {
                DoRoomSplit(selectedWall);
            }
            else
            {
                var combineLine = DoRoomCombine(selectedWall); //新しい線ができた
                // Room numbers come from the leaf rectangles of the new outline.
                var roomNumbers =
                    GetOriginalRects(combineLine)
                        .Select(org => ViewModel.Node.GprcLayoutWindow.GetRoomNumberForPathDictionary(org))
                        .ToList();
                var lineBinary = string.Empty;

                foreach (var roomNumber in roomNumbers)
                {
                    var gprc = ViewModel.Node.GetGprcByRoomNumber(roomNumber);

                    if (gprc != null)
                    {
                        // Serialized once and reused, so every room in the outline stores the same
                        // text.
                        if (lineBinary.Equals(string.Empty))
                            lineBinary = gprc.SerializeRoomState(combineLine);

                        gprc.GetProperty("combineLinePath").SetValue(lineBinary);
                        gprc.GetProperty("roomPanelColor").SetValue(combineLine.Stroke.ToString());
                        gprc.GetProperty("combineGroupNumber").SetValue(gprc.GetCombineGroupIndex(combineLine.Stroke.ToString()));
                    }
                }

                // When no same-coloured neighbour merge took place, the new outline is finished
                // here with padding and persistence.
                if (!DoAfterCombiningSharedWallPush())
                    CombineAfterProcessing(combineLine);
            }

            // Highlights and level bindings are cleared after any wall click.
            ClearAllHighlight();
            ClearRoomVolumeControl();
        }

        //
        // Returns all combine line dictionary. (key=room number, value=combine line)
        // And the value has the same combine color.
        // 
        private List<KeyValuePair<int, Path>> GetAllSameColorCombineLine(Path combineLinePath)
        {
            // Finds the saved outline whose bounds equal the given path, then returns every room
            // whose outline has the same stroke text, i.e. the whole colour group; it returns an
            // empty list when no saved outline matches.
            var pathDic = new List<KeyValuePair<int, Path>>();
            var allCombines = GetCombineDictionary();
            
            // Get base line
            var baseCombineLine = allCombines.FirstOrDefault(pair => pair.Value.Data.Bounds == combineLinePath.Data.Bounds).Value;
            
            if (baseCombineLine != null)
            {
                return allCombines.Where(pair => pair.Value.Stroke.ToString().Equals(baseCombineLine.Stroke.ToString())).ToList();
            }
            else
            {
                return new List<KeyValuePair<int, Path>>();
            }
        }

        /// <summary>
        /// Narrows the colour group to the rooms whose outline has these exact bounds.
        /// </summary>
        private List<KeyValuePair<int, Path>> GetSameCombineLine(Path combineLinePath)
        {
            var sameLineDic = GetAllSameColorCombineLine(combineLinePath);
            if (sameLineDic != null)
                return sameLineDic.Where(p => p.Value.Data.Bounds == combineLinePath.Data.Bounds).ToList();
            else
                return new List<KeyValuePair<int, Path>>();
        }

        /// <summary>
        /// Get combine dictionary【key = roomNumber, vlue = combine line】
        /// </summary>
        /// <returns></returns>
        private Dictionary<int, Path> GetCombineDictionary()
        {
            // Room number mapped to the canvas outline, built from each node's saved outline;
            // rooms of one outline map to the same canvas path, and rooms whose outline is no
            // longer on the canvas are left out.
            var combineRoomDic = new Dictionary<int, Path>();
            var targetGprcs = GPRC.GetGprcsInSameRcGroup(ViewModel.Node, true);
            targetGprcs.Sort((a, b) => (int) a.GetProperty("roomNumber").GetValue() - (int) b.GetProperty("roomNumber").GetValue());

            foreach (var gprc in targetGprcs)
            {
                var lineBinary = gprc.GetPropertyValue("combineLinePath").ToString();

                if (!lineBinary.Equals(string.Empty))
                {
                    var combineRoomLine = gprc.DeserializeRoomState(lineBinary) as Path;

                    if (combineRoomLine != null)
                    {
                        var combinedPath = GetActualPath(combineRoomLine);
                        if (combinedPath != null)
                            combineRoomDic[(int) gprc.GetPropertyValue("roomNumber")] = combinedPath;
                    }
                }
            }
            return combineRoomDic;
        }

        /// <summary>
        /// Key is the outline's stroke text and value the rooms in that group, in node order; a key
        /// with one room marks a group that DeleteAloneRoom removes.
        /// </summary>
        private Dictionary<string, List<int>> GetSameColorRoomNumbers()
        {
            var roomDic = new Dictionary<string, List<int>>();

            foreach (var gprc in GPRC.GetGprcsInSameRcGroup(ViewModel.Node, true))
            {
                var lineBinary = gprc.GetPropertyValue("combineLinePath").ToString();
                if (!lineBinary.Equals(string.Empty))
                {
                    var combineRoomLine = gprc.DeserializeRoomState(lineBinary) as Path;
                    if (combineRoomLine != null)
                        if (!roomDic.ContainsKey(combineRoomLine.Stroke.ToString()))
                        {
                            var roomList = new List<int>();
                            roomList.Add((int)gprc.GetPropertyValue("roomNumber"));
                            roomDic.Add(combineRoomLine.Stroke.ToString(), roomList);
                        }
                        else
                            roomDic[combineRoomLine.Stroke.ToString()].Add((int) gprc.GetPropertyValue("roomNumber"));
                }
            }

            return roomDic;
        }

        /// <summary>
        /// Returns the path of combination in this combination line.
        /// (If this method is not used, it will become sometimes "count = 0".)
        /// Combined line stores the path of adjacent room.
        /// Therefore, it is necessary to search the actual combination path.
        /// </summary>
        /// <param name="targetPath"></param>
        /// <returns></returns>
        private Path GetActualPath(Path targetPath)
        {
            // For an outline: exact bounds first, then a fallback on the top-left corner truncated
            // to whole pixels, so an outline at X 10.4 still matches one at 10.9; for any other
            // path, exact bounds only.
            if (IsCombined(targetPath))
            {
                var combinedPath =
                    combineCanvas.Children.OfType<Path>().Where(path => IsCombined(path)).ToList();
                var path1 = combinedPath.FirstOrDefault(path => path.Data.Bounds == targetPath.Data.Bounds);

                if (path1 == null)
                {
                    var tagetX = (int) targetPath.Data.Bounds.Location.X;
                    var tagetY = (int) targetPath.Data.Bounds.Location.Y;
                    return combinedPath.FirstOrDefault(path => (int) path.Data.Bounds.Location.X == tagetX && (int) path.Data.Bounds.Location.Y == tagetY);
                }
                return path1;
            }
            return combineCanvas.Children.OfType<Path>().FirstOrDefault(path => path.Data.Bounds == targetPath.Data.Bounds);
        }

        /// <summary>
        /// Update room volume area.
        /// </summary>
        /// <param name="room"></param>
        private void RefreshVolumeControlArea(Path room)
        {
            GPRC roomNumber1Gprc = null;
            var roomNumbers = new List<int>();

            // Highlight is detected by Fill reference against the shared brushes.
            var highlightNomalRoom =
                combineCanvas.Children.OfType<Path>()
                             .ToList()
                             .Where(path => path.Fill == GprcLayoutControlPanel.HighlightNomalColor)
                             .ToList();

            var highlightCombineRooms =
                combineCanvas.Children.OfType<Path>()
                             .ToList()
                             .Where(path => path.Fill == GprcLayoutControlPanel.HighlightCombineColor)
                             .ToList();

            // With nothing highlighted, the controls are unbound and the room labels are cleared.
            if (highlightNomalRoom.Count() < 1 && highlightCombineRooms.Count() < 1)
            {
                ClearRoomVolumeControl();
                return;
            }

            // Highlighted single rooms give their numbers directly; otherwise the colour group of
            // the first highlighted outline is used.
            if (0 < highlightNomalRoom.Count())
            {
                foreach (var path in highlightNomalRoom)
                    roomNumbers.Add(GetRoomNumber(path));
            }
            else
            {
                var pathList = GetAllSameColorCombineLine(highlightCombineRooms[0]);
                if (pathList == null || pathList.Count < 1)
                {
                    ClearRoomVolumeControl();
                    return;
                }
                roomNumbers.AddRange(pathList.Select(pair => pair.Key).ToList());
                if (roomNumbers.Count < 1)
                {
                    ClearRoomVolumeControl();
                    return;
                }
            }
            
            if (0 < roomNumbers.Count)
            {
                // The lowest room number decides which room node the controls edit.
                roomNumbers.Sort();
                roomNumber1Gprc = ViewModel.Node.GetGprcByRoomNumber(roomNumbers[0]);
            }

            // Without that room's view model, the previous bindings are left in place.
            if (roomNumber1Gprc == null || roomNumber1Gprc.NodeViewModel == null)
                return;

            //＝＝＝＝＝＝＝＝＝＝Get value from NodeViewModel of rooms corresponding to the number＝＝＝＝＝＝＝＝＝＝
            var bgmSrcBinding = new Binding
            {
                Source = roomNumber1Gprc.NodeViewModel,
                Path = new PropertyPath("PropertyDictionary[bgmSrc].Value"),
                Mode = BindingMode.TwoWay
            };

            var bgmLevelBinding = new Binding
            {
                Source = roomNumber1Gprc.NodeViewModel,
                Path = new PropertyPath("PropertyDictionary[bgmLevel].Value"),
                Mode = BindingMode.TwoWay,
                Converter = new DoubleInfinityConverter()
            };

            var inputSliderBinding = new Binding
            {
                Source = roomNumber1Gprc.NodeViewModel,
                Path = new PropertyPath("PropertyDictionary[inputLevel].Value"),
                Mode = BindingMode.TwoWay,
                Converter = new DoubleInfinityConverter()
            };

            var outputSliderBinding = new Binding
            {
                Source = roomNumber1Gprc.NodeViewModel,
                Path = new PropertyPath("PropertyDictionary[level].Value"),
                Mode = BindingMode.TwoWay,
                Converter = new DoubleInfinityConverter()
            };

            var bgmIconBinding = new Binding
            { 
                Source = roomNumber1Gprc.NodeViewModel, 
                Path = new PropertyPath("IconBgmMute"),
                Mode = BindingMode.TwoWay
            };

            var inputIconBinding = new Binding
            { 
                Source = roomNumber1Gprc.NodeViewModel,
                Path = new PropertyPath("IconInputMute"),
                Mode = BindingMode.TwoWay
            };

            var outputIconBinding = new Binding
            {
                Source = roomNumber1Gprc.NodeViewModel,
                Path = new PropertyPath("IconOutputMute"),
                Mode = BindingMode.TwoWay
            };

            // Slider bindings carry the "0.0" format, and the text boxes use
            // DoubleInfinityConverter instead.
            var bgmValueBinding = new Binding
                                   {
                                       Source = roomNumber1Gprc.NodeViewModel,
                                       Path = new PropertyPath("PropertyDictionary[bgmLevel].Value"),
                                       Mode = BindingMode.TwoWay,
                                       StringFormat = "0.0"
                                   };

            var inputValueBinding = new Binding
                                     {
                                         Source = roomNumber1Gprc.NodeViewModel,
                                         Path = new PropertyPath("PropertyDictionary[inputLevel].Value"),
                                         Mode = BindingMode.TwoWay,
                                         StringFormat = "0.0"
                                     };

            var outputValueBinding = new Binding
                                      {
                                          Source = roomNumber1Gprc.NodeViewModel,
                                          Path = new PropertyPath("PropertyDictionary[level].Value"),
                                          Mode = BindingMode.TwoWay,
                                          StringFormat = "0.0"
                                      };

            BgmSrcDropDown.SetBinding(Selector.SelectedValueProperty, bgmSrcBinding);
            BgmLevelDisplay.SetBinding(TextBox.TextProperty, bgmLevelBinding);
            InputLevelDisplay.SetBinding(TextBox.TextProperty, inputSliderBinding);
            OutputLevelDisplay.SetBinding(TextBox.TextProperty, outputSliderBinding);
            BgmSlider.SetBinding(RangeBase.ValueProperty, bgmValueBinding);
            InputSlider.SetBinding(RangeBase.ValueProperty, inputValueBinding);
            OutputSlider.SetBinding(RangeBase.ValueProperty, outputValueBinding);

            IconBgmMute.SetBinding(Image.SourceProperty, bgmIconBinding);
            IconInputMute.SetBinding(Image.SourceProperty, inputIconBinding);
            IconOutputMute.SetBinding(Image.SourceProperty, outputIconBinding);

            //Set the room number to the label
            CombinedRoomsLabelArea1.Children.Clear();
            // Labels are rebuilt for every room in the selection.
            CombinedRoomsLabelArea2.Children.Clear();

            foreach (var number in roomNumbers)
            {
                var targetGprc = ViewModel.Node.GetGprcByRoomNumber(number);
                var label = new Label
                                {
                                    Height = 22,
                                    Width = 62,
                                    HorizontalAlignment = HorizontalAlignment.Center,
                                    VerticalAlignment = VerticalAlignment.Center
                                };

                var roomNameBinding = new Binding
                {
                    Source = targetGprc.NodeViewModel, 
                    Path = new PropertyPath("PropertyDictionary[roomName].Value"),
                    Mode = BindingMode.TwoWay
                };

                label.SetBinding(ContentProperty, roomNameBinding);

                // The first 8 room labels go to the first area and the rest to the second; 10
                // rooms give 8 and 2.
                if (CombinedRoomsLabelArea1.Children.Count < 8)
                    CombinedRoomsLabelArea1.Children.Add(label);
                else
                    CombinedRoomsLabelArea2.Children.Add(label);
            }
        }

        /// <summary>
        /// Get shared wall between two rooms. 
        /// </summary>
        /// <param name="room_a"></param>
        /// <param name="room_b"></param>
        /// <returns></returns>
        private Path GetCombinedWall(int room_a, int room_b)
        {
            // Returns the first wall shared by both rooms whose Fill text matches a palette
            // colour, or null.
            var room1Path = GetRoomPath(room_a);
            var room2Path = GetRoomPath(room_b);
            var adjacentWall1 = ViewModel.Node.GprcLayoutWindow.GetAdjacentWalls(combineCanvas, room1Path);
            var adjacentWall2 = ViewModel.Node.GprcLayoutWindow.GetAdjacentWalls(combineCanvas, room2Path);

            foreach (var adjacent1 in adjacentWall1)
                foreach (var adjacent2 in adjacentWall2)
                    if (adjacent1.Data.Bounds == adjacent2.Data.Bounds && IsColoring(adjacent2))
                        return adjacent2;
            return null;
        }

        /// <summary>
        /// Get rectangle size of combine wall path.
        /// </summary>
        /// <param name="targetWallPath"></param>
        /// <param name="wallGeo"></param>
        /// <returns></returns>
        private RectangleGeometry GetCombineWallSize(Path targetWallPath, LineGeometry wallGeo)
        {
            // Turns a wall line into the strip that bridges the gap between rooms. For example, a
            // vertical line at x 45 from y 10 to y 40 becomes (37.5, 11, 15.5, 28), and a
            // horizontal line at y 45 from x 10 to x 40 becomes (11, 40, 28, 10).
            var geo = new RectangleGeometry();
            if (GetWallType(targetWallPath) == WallType.Vertical)
                geo.Rect = new Rect(wallGeo.Bounds.X - 7.5, wallGeo.Bounds.Y + 1, WallVerticalWidth + 10.5,
                                    wallGeo.Bounds.Height - 2);
            else
                geo.Rect = new Rect(wallGeo.Bounds.X + 1, wallGeo.Bounds.Y - 5, wallGeo.Bounds.Width - 2, 10);
            return geo;
        }

        /// <summary>
        /// Set combine wall size.
        /// </summary>
        /// <param name="combineWall"></param>
        /// <returns></returns>
        private LineGeometry GetOriginalWallSize(RectangleGeometry combineWall)
        {
            // Turns a strip rectangle back into a wall line RoomWidth - 0.5 long; the strip (37.5,
            // 11, 15.5, 28) gives x 45 from y 10 to y 39.5.
            var combinePath = new LineGeometry();
            if (GetWallType(combineWall) == WallType.Vertical)
            {
                combinePath.StartPoint = new Point(combineWall.Bounds.X + 7.5, combineWall.Bounds.Y - 1);
                combinePath.EndPoint = new Point(combineWall.Bounds.X + 7.5, combineWall.Bounds.Y - 1 + RoomWidth - 0.5);
                return combinePath;
            }
            combinePath.StartPoint = new Point(combineWall.Bounds.X - 1, combineWall.Bounds.Y + 5);
            combinePath.EndPoint = new Point(combineWall.Bounds.X - 1 + RoomWidth - 0.5, combineWall.Bounds.Y + 5);
            return combinePath;
        }

        /// <summary>
        /// This event process the wall for room split.
        /// </summary>
        /// <param name="targetWallPath"></param>
        private void DoRoomSplit(Path targetWallPath)
        {
            // Splits with no room to drop and no new fill.
            DoRoomSplit(targetWallPath, 0, null);
        }

        /// <summary>
        /// Finds the outline that contains the wall, breaks it into leaf rectangles, and partitions
        /// them into the two sides of the wall's strip. It then rebuilds outlines according to how
        /// many rooms each side holds, keeping the colour group consistent and persisting the
        /// result.
        /// </summary>
        private void DoRoomSplit(Path targetWallPath, int deleteRoomNumber, Brush newFillColor)
        {
            var wallGeo = targetWallPath.Data as LineGeometry;
            var combinedPath =
                combineCanvas.Children.OfType<Path>()
                    .Where(path => path.Tag != null && path.Tag.Equals("line"))
                    .ToList();
            // Only "line" outlines that overlap the wall are candidates, and the first one in
            // child order is used.
            var combineLine = combinedPath.FirstOrDefault(line => line.Data.FillContainsWithDetail(wallGeo) != IntersectionDetail.Empty);
            
            if (combineLine == null) return;

            // Scratch state is reset because Journalizing and SetSplitList only ever add to it.
            originalRectangleDic.Clear();
            splitList1.Clear();
            splitList2.Clear();

            SetOriginalRectangleDictionary(combineLine.Data as CombinedGeometry);

            var combineWall = (LineGeometry) targetWallPath.Data;
            var rectWall = GetCombineWallSize(targetWallPath, combineWall);

            // Fills splitList1 and splitList2 by flooding outward from the two rooms next to the
            // strip.
            Journalizing(originalRectangleDic, rectWall);

            var allCombineLine = GetAllSameColorCombineLine(combineLine);

            // Counts entries whose width is not 14.5.
            var roomCount1 = splitList1.Count(geo => geo.Bounds.Width != 14.5);
            var roomCount2 = splitList2.Count(geo => geo.Bounds.Width != 14.5);

            // If everything ended on one side, the outline is rebuilt without this strip and pads
            // on its edge are rechecked.
            if (roomCount1 > 0 && roomCount2 < 1)
            {
                var terget1 = splitList1.Where(geo => geo.Bounds != rectWall.Bounds).ToList();
                var combine = ReplaceNewCombinedLine(combineLine, terget1, splitList2, targetWallPath);
                combineCanvas.Children.Remove(combineLine);
                combineCanvas.Children.Remove(targetWallPath);
                PaddingCheckForSplit(combine, targetWallPath);
            }
            else
            {
                // Journalizing seeds each list with a room first, so index 0 is that side's room
                // next to the wall.
                var roomNumber1 = GetRoomNumber(GetRoomSizeForOriginalRect(splitList1[0]));
                var roomNumber2 = GetRoomNumber(GetRoomSizeForOriginalRect(splitList2[0]));
                var otherCombinedCount = allCombineLine.Count(pair => pair.Key != roomNumber1 && pair.Key != roomNumber2);

                // One room per side: if other rooms share the colour, one room keeps the outline;
                // otherwise the outline and wall go, and both rooms are cleared.
                if (roomCount1 == 1 && roomCount2 == 1)
                {
                    if (otherCombinedCount > 0)
                    {
                        List<Geometry> target;
                        List<Geometry> remainder;

                        if (deleteRoomNumber == 0)
                        {
                            // With no room to drop, the lower-numbered room keeps the outline; for
                            // rooms 3 and 5, room 3 stays.
                            target = roomNumber1 < roomNumber2 ? splitList1 : splitList2;
                            remainder = roomNumber1 < roomNumber2 ? splitList2 : splitList1;
                        }
                        else
                        {
                            // With a room to drop, the other side keeps the outline.
                            target = deleteRoomNumber == roomNumber1 ? splitList2 : splitList1;
                            remainder = deleteRoomNumber == roomNumber1 ? splitList1 : splitList2;
                        }

                        var combine = ReplaceNewCombinedLine(combineLine, target, remainder,
                                                             targetWallPath);

                        if (newFillColor != null)
                            combine.Fill = newFillColor;
                    }
                    else
                    {
                        combineCanvas.Children.Remove(combineLine);
                        combineCanvas.Children.Remove(targetWallPath);
                        ClearCombineLinePathProperty(roomNumber1);
                        ClearCombineLinePathProperty(roomNumber2);
                    }
                }
                else if (roomCount1 > 1 && roomCount2 == 1)
                {
                    // Other outlines of this colour exist; the side holding the higher of the two
                    // seed numbers is split off into a new colour if it has at least two entries.
                    if (combineCanvas.Children.OfType<Path>().ToList().Where(
                        path => path.Stroke.ToString().Equals(combineLine.Stroke.ToString())).ToList().Count > 1)
                    {
                        var targetRoom = Math.Max(roomNumber1, roomNumber2);
                        var targetNumbers = splitList1.Select(geo => GetRoomNumber(GetRoomSizeForOriginalRect(geo))).ToList();
                        var remainderNumbers = splitList2.Select(geo => GetRoomNumber(GetRoomSizeForOriginalRect(geo))).ToList();
                        var target = targetNumbers.Contains(targetRoom) ? splitList1 : splitList2;
                        var remainder = targetNumbers.Contains(targetRoom) ? splitList2 : splitList1;

                        if (target.Count >= 2)
                        {
                            var paths = SplitNewCombinedLine(combineLine, remainder, target, targetWallPath);
                            UpdateLinePath(paths);
                        }
                        else
                            ReplaceNewCombinedLine(combineLine, splitList1, splitList2,
                                                   targetWallPath);
                    }
                    else
                    {
                        ReplaceNewCombinedLine(combineLine, splitList1, splitList2,
                                               targetWallPath);
                    }
                }
                else if (roomCount1 == 1 && roomCount2 > 1)
                {
                    // Mirror of the branch above, with the single room on side 1.
                    if (combineCanvas.Children.OfType<Path>().ToList().Where(
                        path => path.Stroke.ToString().Equals(combineLine.Stroke.ToString())).ToList().Count > 1)
                    {
                        var targetRoom = Math.Max(roomNumber1, roomNumber2);
                        var targetNumbers = splitList1.Select(geo => GetRoomNumber(GetRoomSizeForOriginalRect(geo))).Where(roomNumber => roomNumber != 0).ToList();
                        var remainderNumbers = splitList2.Select(geo => GetRoomNumber(GetRoomSizeForOriginalRect(geo))).Where(roomNumber => roomNumber != 0).ToList();
                        var target = targetNumbers.Contains(targetRoom) ? splitList1 : splitList2;
                        var remainder = targetNumbers.Contains(targetRoom) ? splitList2 : splitList1;
                        var isPaired = targetNumbers.Contains(targetRoom);
                        if (target.Count >= 2)
                        {
                            var paths = SplitNewCombinedLine(combineLine, remainder, target, targetWallPath);
                            UpdateLinePath(paths);
                        }
                        else
                            ReplaceNewCombinedLine(combineLine, splitList2, splitList1,
                                                   targetWallPath);
                    }
                    else
                    {
                        ReplaceNewCombinedLine(combineLine, splitList2, splitList1,
                                               targetWallPath);
                    }
                }
                else  // roomCount1 > 0 && roomCount2 > 0
                {
                    // Both sides hold several rooms: areas are compared as truncated integers.
                    var space1 = (int) GetSumOfColorAreas(splitList1);
                    var space2 = (int) GetSumOfColorAreas(splitList2);

                    Path[] paths = null;

                    // A larger side 2 keeps the original colour, and side 1 gets a new unused
                    // colour.
                    if (space1 < space2)
                    {
                        paths = SplitNewCombinedLine(combineLine, splitList2, splitList1, targetWallPath);
                    }
                    else
                    {
                        List<Geometry> target;
                        List<Geometry> remainder;

                        // Otherwise the side with the lower-numbered seed room keeps the colour.
                        target = roomNumber1 < roomNumber2 ? splitList1 : splitList2;
                        remainder = roomNumber1 < roomNumber2 ? splitList2 : splitList1;

                        paths = SplitNewCombinedLine(combineLine, target, remainder, targetWallPath);
                    }

                    UpdateLinePath(paths);
                }

                // Persistence only happens while a click flag is set, and the level controls are
                // unbound afterwards.
                CreateCombinePropValue();
                ClearRoomVolumeControl();
            }
        }

        /// <summary>
        /// Stores each of the two new outlines on every untagged room path that overlaps it; lines
        /// must hold at least two paths.
        /// </summary>
        private void UpdateLinePath(Path[] lines)
        {
            var allNewCombinePath1 =
                combineCanvas.Children.OfType<Path>()
                    .Where(path => path.Tag == null && !lines[0].Data.FillContainsWithDetail(path.Data).Equals(IntersectionDetail.Empty))
                    .ToList();
            var allNewCombinePath2 =
                combineCanvas.Children.OfType<Path>()
                    .Where(path => path.Tag == null && !lines[1].Data.FillContainsWithDetail(path.Data).Equals(IntersectionDetail.Empty))
                    .ToList();

            foreach (var combinePath1 in allNewCombinePath1)
            {
                var selectedRoomNumber = GetRoomNumber(combinePath1);
                var targetGprc = ViewModel.Node.GetGprcByRoomNumber(selectedRoomNumber);

                if (targetGprc != null)
                {
                    targetGprc.GetProperty("combineLinePath").SetValue(targetGprc.SerializeRoomState(lines[0]));
                    targetGprc.GetProperty("roomPanelColor").SetValue(lines[0].Stroke.ToString());
                    targetGprc.GetProperty("combineGroupNumber").SetValue(targetGprc.GetCombineGroupIndex(lines[0].Stroke.ToString()));
                }
            }

            foreach (var combinePath2 in allNewCombinePath2)
            {
                var targetGprc = ViewModel.Node.GetGprcByRoomNumber(GetRoomNumber(combinePath2));

                if (targetGprc != null)
                {
                    targetGprc.GetProperty("combineLinePath").SetValue(targetGprc.SerializeRoomState(lines[1]));
                    targetGprc.GetProperty("roomPanelColor").SetValue(lines[1].Stroke.ToString());
                    targetGprc.GetProperty("combineGroupNumber").SetValue(targetGprc.GetCombineGroupIndex(lines[1].Stroke.ToString()));
                }
            }
        }

        private static bool IsCombinedHorizontal(Path tagetWall)
        {
            var targetWallGeo = (RectangleGeometry)tagetWall.Data;
            // A strip rectangle taller than it is wide counts as horizontal here.
            return targetWallGeo.Bounds.Width < targetWallGeo.Bounds.Height;
        }

        /// <summary>
        /// Seeds the split: finds the leaf equal to the wall strip, then the first two non-strip
        /// leaves that overlap it, and floods one into side 1 and the other into side 2. The strip
        /// must be one of the leaves; with fewer than two neighbours nothing is added.
        /// </summary>
        private void Journalizing(Dictionary<string, RectangleGeometry> dic,
                                         RectangleGeometry selectWall)
        {
            var selectCombineWall = dic.Values.FirstOrDefault(rec => rec.Bounds == selectWall.Bounds);
            var geoList =
                dic.Values.Where(
                    rec => rec.Bounds != selectCombineWall.Bounds && !IsCombineWall(rec) &&
                           selectCombineWall.FillContainsWithDetail(rec) != IntersectionDetail.Empty).ToList();
            if (geoList.Count >= 2)
            {
                SetSplitList(selectCombineWall, geoList[0], 1);
                SetSplitList(selectCombineWall, geoList[1], 2);
            }
        }

        private static double GetSumOfColorAreas(List<Geometry> splitList)
        {
            // Uses the WPF geometric area of each rectangle, strips included.
            return splitList.Sum(rec => rec.GetArea());
        }

        /// <summary>
        /// Recursive flood. It adds the room, then each strip touching it other than the one it
        /// came through, then the rooms touching those strips. For rooms A|B|C with strips s1 and
        /// s2, seeding from s1 gives one side {A} and the other {B, s2, C}.
        /// </summary>
        private void SetSplitList(RectangleGeometry targetWall, RectangleGeometry targetRoom, int roomParam)
        {
            // A room already on either side stops the recursion, which prevents endless cycles.
            if (splitList1.Contains(targetRoom) || splitList2.Contains(targetRoom))
                return;

            // targetRoomの分割領域一時格納場所にtarget情報を代入
            if (roomParam == 1)
                splitList1.Add(targetRoom);
            else
                splitList2.Add(targetRoom);
            
             var wallList = originalRectangleDic.Values.ToList().Where(rec => rec.Bounds != targetWall.Bounds && IsCombineWall(rec) && targetRoom.FillContainsWithDetail(rec) != IntersectionDetail.Empty).ToList();

             foreach (var wall in wallList)
            {
                if (!ReferenceEquals(wall, targetWall))
                {
                    if (roomParam == 1)
                        splitList1.Add(wall);
                    else
                        splitList2.Add(wall);

                    var roomList = originalRectangleDic.Values.Where(rec => rec.Bounds != targetWall.Bounds && !IsCombineWall(rec) && wall.FillContainsWithDetail(rec) != IntersectionDetail.Empty).ToList();

                    foreach (var room in roomList)
                        if (!ReferenceEquals(room, targetRoom))
                            SetSplitList(wall, room, roomParam);
                }
            }
        }

        /// <summary>
        /// Strip or room by thickness: a vertical strip of width 15.5 or a horizontal strip of
        /// height 10 is a wall; a 27.5 room rectangle is not.
        /// </summary>
        private bool IsCombineWall(RectangleGeometry wall)
        {
            if (GetWallType(wall) == WallType.Vertical) return wall.Bounds.Width < 20;
            return wall.Bounds.Height < 20;
        }

        /// <summary>
        /// Inverse of GetRoomSizeForCombineRect: the outline rectangle (11, 11, 27.5, 27.5) becomes
        /// the room bounds (10, 10, 30, 30).
        /// </summary>
        private RectangleGeometry GetRoomSizeForOriginalRect(Geometry geo)
        {
            var rectangle = new RectangleGeometry();
            rectangle.Rect = new Rect(geo.Bounds.X-1, geo.Bounds.Y-1, geo.Bounds.Width + 2.5, geo.Bounds.Height + 2.5);

            return rectangle;
        }

        private Rect GetRoomSizeForCombineRect(Geometry geo)
        {
            // Insets a room for its outline: the room (10, 10, 30, 30) becomes (11, 11, 27.5,
            // 27.5).
            return new Rect(geo.Bounds.X + 1, geo.Bounds.Y + 1, geo.Bounds.Width - 2.5, geo.Bounds.Height - 2.5);
        }

        /// <summary>
        /// Replaces an outline with the union of the given rectangles, in the same stroke and with
        /// a transparent fill. The listed rooms are cleared first and the new members set
        /// afterwards, so a room in both lists ends up set.
        /// </summary>
        private Path ReplaceNewCombinedLine(Path oldCombinedLine, List<Geometry> newCombinedGermetryList,List<Geometry> clearCombineLinePropertyList, Path targetWallPath)
        {
            var geometry = CreateCombinedGermetry(newCombinedGermetryList);
            var combineLinePath = new Path();
            AddCombineLine(combineLinePath, oldCombinedLine.Stroke, geometry);
            combineCanvas.Children.Remove(oldCombinedLine);
            
            if (targetWallPath != null)
                combineCanvas.Children.Remove(targetWallPath);

            if (clearCombineLinePropertyList != null)
            {
                foreach (var clearPropertyRoom in clearCombineLinePropertyList)
                {
                    var combineWall = clearPropertyRoom as RectangleGeometry;
                    // Wall strips in the clear list are skipped; only rooms are reset.
                    if (!IsCombineWall(combineWall))
                    {
                        var splitRoomNumber =
                            ViewModel.Node.GprcLayoutWindow.GetRoomNumberForPathDictionary(
                                GetRoomSizeForOriginalRect(clearPropertyRoom));
                        ClearCombineLinePathProperty(splitRoomNumber);
                    }
                }
            }

            foreach (var combineRoom in newCombinedGermetryList)
            {
                var rectangle = GetRoomSizeForOriginalRect(combineRoom);

                // Strips resolve to room number 0 and are skipped.
                if (GetRoomNumber(rectangle) != (0))
                    SetCombineLinePathProperty(GetRoomNumber(rectangle), combineLinePath);
            }

            return combineLinePath;
        }

        /// <summary>
        /// Splits into two outlines: the first keeps the old stroke, and the second gets an unused
        /// colour. That colour is chosen after the first is added, so it differs from every outline
        /// on the canvas, or is null if the palette is exhausted.
        /// </summary>
        private Path[] SplitNewCombinedLine(Path combineLine, List<Geometry> originalColorSplit, List<Geometry> newColorSplit2, Path targetWallPath)
        {
            var oldFillColor = combineLine.Stroke;
            var geometry = CreateCombinedGermetry(originalColorSplit);
            var combineLinePath = new Path();
            combineCanvas.Children.Remove(combineLine);
            combineCanvas.Children.Remove(targetWallPath);
            AddCombineLine(combineLinePath, oldFillColor, geometry);

            var geometry2 = CreateCombinedGermetry(newColorSplit2);
            var combineLinePath2 = new Path();
            AddCombineLine(combineLinePath2, GetUnusedColor(combineCanvas, ViewModel.Node.AdjacentColors), geometry2);

            return new[] { combineLinePath, combineLinePath2 };
        }

        /// <summary>
        /// Copies each rectangle's bounds into a fresh rectangle and unions them left-deep, so
        /// three items become ((r0 ∪ r1) ∪ r2), the shape SetOriginalRectangleDictionary walks; an
        /// empty list returns null.
        /// </summary>
        private Geometry CreateCombinedGermetry(List<Geometry> geoList)
        {
            Geometry combineGeomertry = null;
            if (geoList.Count == 1)
            {
                var rect = new RectangleGeometry();
                rect.Rect = new Rect(geoList[0].Bounds.X, geoList[0].Bounds.Y, geoList[0].Bounds.Width,geoList[0].Bounds.Height);
                combineGeomertry = rect;
            }
            else
            {
                for (var i = 0; i < geoList.Count - 1; i++)
                {
                    if (i == 0)
                    {
                        var rect1 = new RectangleGeometry();
                        var rect2 = new RectangleGeometry();
                        rect1.Rect = new Rect(geoList[i].Bounds.X, geoList[i].Bounds.Y, geoList[i].Bounds.Width,
                                              geoList[i].Bounds.Height);
                        rect2.Rect = new Rect(geoList[i + 1].Bounds.X, geoList[i + 1].Bounds.Y, geoList[i + 1].Bounds.Width,
                                              geoList[i + 1].Bounds.Height);
                        combineGeomertry = new CombinedGeometry(GeometryCombineMode.Union, rect1, rect2);
                    }
                    else
                    {
                        var rect = new RectangleGeometry();
                        rect.Rect = new Rect(geoList[i + 1].Bounds.X, geoList[i + 1].Bounds.Y, geoList[i + 1].Bounds.Width,
                                             geoList[i + 1].Bounds.Height);
                        combineGeomertry = new CombinedGeometry(GeometryCombineMode.Union, combineGeomertry, rect);
                    }
                }
            }
            return combineGeomertry;
        }

        //
        // Combine two rooms.
        // 
        private Path DoRoomCombine(Path targetWallPath)
        {
            // Looks up the rooms on both sides of the wall; fewer than two gives null.
            var adjacentRooms = ViewModel.Node.GprcLayoutWindow.GetAdjacentRooms(combineCanvas, targetWallPath);

            if (adjacentRooms.Count < 2)
                return null;

            Path combineLine1 = null;

            // If an outline is among the neighbours it is dropped, and the first two plain rooms
            // are used.
            if (adjacentRooms.FirstOrDefault(path => path.Tag != null && path.Tag.Equals("line")) != null)
            {
                adjacentRooms = adjacentRooms.Where(path => path.Tag == null || (path.Tag != null && !path.Tag.Equals("line"))).ToList();
                if (adjacentRooms.Count > 1)
                    combineLine1 = DrowColorLine(adjacentRooms[0], adjacentRooms[1], targetWallPath);
            }
            else
                combineLine1 = DrowColorLine(adjacentRooms[0], adjacentRooms[1], targetWallPath);

            return combineLine1;
        }

        /// <summary>
        /// This event process the combining room.
        /// </summary>
        /// <param name="combineLine"></param>
        private void CombineAfterProcessing(Path combineLine)
        {
            // Finishes an outline: it reads the room numbers before padding, because padding
            // reshapes the geometry, merges enclosed pads, and then stores the result on each
            // room.
            if (combineLine.Data == null)
                return;

            var roomNumbers
                = GetOriginalRects(combineLine)
                    .Select(org => ViewModel.Node.GprcLayoutWindow.GetRoomNumberForPathDictionary(org))
                    .ToList();

            // This may return a different path, or an empty one when the original was not on the
            // canvas.
            combineLine = PaddingCheckForCombine(combineLine);

            if (combineLine.Data == null)
                return;

            var lineBinary = string.Empty;

            foreach (var roomNumber in roomNumbers)
            {
                var gprc = ViewModel.Node.GetGprcByRoomNumber(roomNumber);

                if (gprc != null)
                {
                    // Serialized once and shared, as in WallMouseDown.
                    if (lineBinary.Equals(string.Empty))
                        lineBinary = gprc.SerializeRoomState(combineLine);

                    gprc.GetProperty("combineLinePath").SetValue(lineBinary);
                    gprc.GetProperty("roomPanelColor").SetValue(combineLine.Stroke.ToString());
                    gprc.GetProperty("combineGroupNumber").SetValue(gprc.GetCombineGroupIndex(combineLine.Stroke.ToString()));
                }
            }
        }

        /// <summary>
        /// After a split, pads that are now on the outline's edge are moved to side 2 and dropped;
        /// the rest of the leaves, except the wall's strip, rebuild the outline.
        /// </summary>
        private void PaddingCheckForSplit(Path combineLine, Path targetWall)
        {
            originalRectangleDic.Clear();
            splitList1.Clear();
            splitList2.Clear();

            SetOriginalRectangleDictionary(combineLine.Data as CombinedGeometry);
            var combinePadList =
                (from path in combineCanvas.Children.OfType<Path>().ToList().Where(path => path.Tag != null && path.Tag.Equals("pad")).ToList()
                 where combineLine.Data.FillContainsWithDetail(path.Data) != IntersectionDetail.Empty
                 select path).ToList();

            var resultList = new List<IntersectionDetail>();

            foreach (var combinePad in combinePadList)
            {
                resultList.Clear();

                // Check whether the border lines on the four sides hit the wall
                var combinePadRect = (RectangleGeometry)combinePad.Data;
                // Each probe moves the pad one way, tests overlap with the outline, and moves it
                // back by the slide named for the opposite direction; the pad's rectangle is
                // probed up, left, down and right in turn.
                GprcLayoutControlPanel.SlidePadToUp(combinePad);
                resultList.Add(combinePadRect.FillContainsWithDetail(combineLine.Data));
                GprcLayoutControlPanel.SlidePadToDown(combinePad);
                GprcLayoutControlPanel.SlidePadToLeft(combinePad);
                resultList.Add(combinePadRect.FillContainsWithDetail(combineLine.Data));
                GprcLayoutControlPanel.SlidePadToRight(combinePad);
                GprcLayoutControlPanel.SlidePadToDown(combinePad);
                resultList.Add(combinePadRect.FillContainsWithDetail(combineLine.Data));
                GprcLayoutControlPanel.SlidePadToUp(combinePad);
                GprcLayoutControlPanel.SlidePadToRight(combinePad);
                resultList.Add(combinePadRect.FillContainsWithDetail(combineLine.Data));
                GprcLayoutControlPanel.SlidePadToLeft(combinePad);

                // Any probe that misses the outline means the pad is no longer enclosed.
                if (resultList.Contains(IntersectionDetail.Empty))
                {
                    var combinePadding = GetPaddingSizeForCombine(combinePad);
                    var orgRect = originalRectangleDic.Values.FirstOrDefault(value => value.Bounds == combinePadding.Data.Bounds);
                    splitList2.Add(orgRect);
                }
            }

            foreach (var org in originalRectangleDic.Values)
            {
                var wallRect = GetCombineWallSize(targetWall, targetWall.Data as LineGeometry);
                if (!splitList2.Contains(org) && wallRect.Bounds != org.Bounds)
                    splitList1.Add(org);
            }

            ReplaceNewCombinedLine(combineLine, splitList1, splitList2, targetWall);
        }

        /// <summary>
        /// Pads whose 5-pixel grown rectangle overlaps any room; when none match, the previous list
        /// is kept.
        /// </summary>
        private void SedAdjacentPadding()
        {
            var paddingAll = combineCanvas.Children.OfType<Path>().ToList().Where(path => path.Tag != null && path.Tag.Equals("pad")).ToList();
            var adjacentPad = new List<Path>();

            foreach (var rect in ViewModel.Node.GprcLayoutWindow.RoomNumberPathDic.Keys)
            {
                foreach (var pad in paddingAll)
                {
                    if (!adjacentPad.Contains(pad) && ( GetPaddingSizeForCombine(pad).Data as RectangleGeometry).FillContainsWithDetail(rect.Data) != IntersectionDetail.Empty)
                        adjacentPad.Add(pad);
                }
            }
            
            if (adjacentPad.Count > 0)
                AdjacentPaddings = adjacentPad;
        }

        /// <summary>
        /// This event process the combining room for paddings.
        /// </summary>
        /// <param name="combineLine"></param>
        private Path PaddingCheckForCombine(Path combineLine)
        {
            var hitCheckLine = combineLine;
            var resultList = new List<IntersectionDetail>();
            var targetPadding = new List<Path>();

            foreach (var path in AdjacentPaddings)
            {
                resultList.Clear();
                // Check whether the border lines on the four sides hit the wall
                var combinePadRect = (RectangleGeometry)path.Data;
                GprcLayoutControlPanel.SlidePadToUp(path);
                resultList.Add(combinePadRect.FillContainsWithDetail(combineLine.Data));
                GprcLayoutControlPanel.SlidePadToDown(path);
                GprcLayoutControlPanel.SlidePadToLeft(path);
                resultList.Add(combinePadRect.FillContainsWithDetail(combineLine.Data));
                GprcLayoutControlPanel.SlidePadToRight(path);
                GprcLayoutControlPanel.SlidePadToDown(path);
                resultList.Add(combinePadRect.FillContainsWithDetail(combineLine.Data));
                GprcLayoutControlPanel.SlidePadToUp(path);
                GprcLayoutControlPanel.SlidePadToRight(path);
                resultList.Add(combinePadRect.FillContainsWithDetail(combineLine.Data));
                GprcLayoutControlPanel.SlidePadToLeft(path);

                if (!resultList.Contains(IntersectionDetail.Empty))
                    targetPadding.Add(path);
            }

            if (targetPadding.Count > 0)
            {
                Geometry mergeGeo = combineLine.Data;
                foreach (var path in targetPadding)
                {
                    var combinePadding = GetPaddingSizeForCombine(path);
                    mergeGeo = new CombinedGeometry(GeometryCombineMode.Union, mergeGeo, combinePadding.Data);
                }

                hitCheckLine = new Path();
                // The replacement is added only if removing the old outline actually changed the
                // child count; otherwise the returned path has null Data and callers stop.
                var currentChildlren = combineCanvas.Children.Count;
                combineCanvas.Children.Remove(combineLine);
                var afterChildlren = combineCanvas.Children.Count;
                if (currentChildlren != afterChildlren)
                    AddCombineLine(hitCheckLine, combineLine.Stroke, combineLine.Fill,mergeGeo);
            }

            return hitCheckLine;
        }

        private void AddPadding(Path combineLine, List<Path> addPads)
        {
            var combinePathTemp = new Path();
            Geometry addPadding = combineLine.Data;

            foreach (var path in addPads)
            {
                var combinePadding = GetPaddingSizeForCombine(path);

                addPadding = new CombinedGeometry(GeometryCombineMode.Union, addPadding, combinePadding.Data);
            }

            AddCombineLine(combinePathTemp, combineLine.Stroke, addPadding);

            combineCanvas.Children.Remove(combineLine);
        }

        /// <summary>
        /// Grows the pad by 5 on each side, so (100, 100, 10, 10) becomes (95, 95, 20, 20).
        /// </summary>
        private Path GetPaddingSizeForCombine(Path orgPad)
        {
            var orgPadRect = orgPad.Data as RectangleGeometry;
            return ViewModel.Node.GprcLayoutWindow.CreateRoom(orgPadRect.Bounds.X - 5, orgPadRect.Bounds.Y - 5,orgPadRect.Bounds.Width + 10, orgPadRect.Bounds.Height + 10, orgPad.Fill, false);
        }

        /// <summary>
        /// Delete room which can not be combined alone.
        /// </summary>
        private void DeleteAloneRoom()
        {
            // Colour groups with a single room are dissolved: the first canvas path with that
            // stroke is removed, and the room returns to LightGray.
            foreach (var rooms in GetSameColorRoomNumbers())
            {
                if (rooms.Value.Count == 1)
                {
                    var deletePath = combineCanvas.Children.OfType<Path>().FirstOrDefault(path => path.Stroke != null && path.Stroke.ToString().Equals(rooms.Key));
                    if (deletePath != null)
                    {
                        combineCanvas.Children.Remove(deletePath);
                        ClearCombineLinePathProperty(rooms.Value[0]);
                    }
                }
            }
        }

        private static WallType GetWallType(Path wallPath)
        {
            // The cast throws unless the wall's Data is a LineGeometry.
            return GetWallType((LineGeometry)wallPath.Data);
        }

        private static WallType GetWallType(LineGeometry wallGeo)
        {
            // A line with equal X at both ends is vertical; every other line counts as horizontal.
            if (wallGeo.StartPoint.X == wallGeo.EndPoint.X) return WallType.Vertical;
            return WallType.Horizontal;
        }

        private static WallType GetWallType(RectangleGeometry rect)
        {
            // Taller than wide is vertical; a square counts as horizontal.
            if (rect.Bounds.Height > rect.Bounds.Width) return WallType.Vertical;
            return WallType.Horizontal;
        }

        /// <summary>
        /// Drow color line for a single room.
        /// </summary>
        /// <param name="roomPath"></param>
        /// <param name="combineLineColor"></param>
        /// <returns></returns>
        private Path DrowColorLine(Path roomPath, Brush combineLineColor)
        {
            // Draws a one-room outline; the room's Data must be a RectangleGeometry.
            var combineLinePath = new Path();
            var roomRect = (RectangleGeometry) roomPath.Data;
            var rect = new RectangleGeometry();
            rect.Rect = GetRoomSizeForCombineRect(roomRect);
            AddCombineLine(combineLinePath, combineLineColor, rect);

            return combineLinePath;
        }

        /// <summary>
        /// Drow color line for two rooms shared wall.
        /// (When combine, call this method.)
        /// </summary>
        /// <param name="roomPath1"></param>
        /// <param name="roomPath2"></param>
        /// <param name="selectedWallPath"></param>
        /// <returns></returns>
        private Path DrowColorLine(Path roomPath1, Path roomPath2, Path selectedWallPath)
        {
            // Merges two rooms across a wall. There are four cases, depending on which rooms
            // already have a saved outline: neither, both, only the first, or only the second.
            // Each builds a union from room rectangles or existing outlines plus wall strips, adds
            // combine walls, and removes superseded outlines.
            var selectedWall = (LineGeometry) selectedWallPath.Data;
            const double vertivalWall = WallVerticalWidth + 10.5;
            var wallRect = GetCombineWallSize(selectedWallPath, selectedWall);
            CombinedGeometry customGeo;

            var combineLinePath = new Path();
            var wallLine = new LineGeometry();
            var wallLinePath = new Path();
            var combineColor = GetUnusedColor(combineCanvas, ViewModel.Node.AdjacentColors);

            //*************** Set combine line and wall line  ***************
            var roomNumber1 = GetRoomNumber(roomPath1);
            var roomNumber2 = GetRoomNumber(roomPath2);
            var gprc1 = ViewModel.Node.GetGprcByRoomNumber(roomNumber1);
            var gprc2 = ViewModel.Node.GetGprcByRoomNumber(roomNumber2);
            var lineBinary1 = gprc1.GetPropertyValue("combineLinePath").ToString();
            var lineBinary2 = gprc2.GetPropertyValue("combineLinePath").ToString();
            Path nowLine1 = null;
            Path nowLine2 = null;
            if (!lineBinary1.Equals(string.Empty))
                nowLine1 = GetActualPath((Path)gprc1.DeserializeRoomState(lineBinary1));
            if (!lineBinary2.Equals(string.Empty))
                nowLine2 = GetActualPath((Path)gprc2.DeserializeRoomState(lineBinary2));

            var isNotCombineLine1 = nowLine1 == null;
            var isNotCombineLine2 = nowLine2 == null;

            // Neither room is combined: the union is room 1, the selected strip, strips for any
            // other dashed walls the two share, then room 2, in a new unused colour.
            if (isNotCombineLine1 && isNotCombineLine2)
            {
                var room1Rect = (RectangleGeometry)roomPath1.Data;
                var room2Rect = (RectangleGeometry)roomPath2.Data;
                var roomGeo1 = new RectangleGeometry();
                var roomGeo2 = new RectangleGeometry();
                roomGeo1.Rect = GetRoomSizeForCombineRect(room1Rect);
                roomGeo2.Rect = GetRoomSizeForCombineRect(room2Rect);
                customGeo = new CombinedGeometry(GeometryCombineMode.Union, roomGeo1, wallRect);

                foreach (var otherWallPath in
                    GetSharedWalls(roomPath1, roomPath2, true).Where(wall => wall.Data.Bounds != selectedWallPath.Data.Bounds).ToList())
                {
                    var wallPath = new Path();
                    var wallLineGeo = new LineGeometry();
                    AddCombineWall(wallLineGeo, otherWallPath.Data as LineGeometry, wallPath);
                    //Wall shape in combined state
                    var wallRect2 = GetCombineWallSize(otherWallPath, otherWallPath.Data as LineGeometry);
                    customGeo = new CombinedGeometry(GeometryCombineMode.Union, customGeo, wallRect2);
                }

                customGeo = new CombinedGeometry(GeometryCombineMode.Union, customGeo, roomGeo2);

                AddCombineLine(combineLinePath, combineColor, customGeo);
                AddCombineWall(wallLine, selectedWall, wallLinePath);
            }
            else if (!isNotCombineLine1 && !isNotCombineLine2)
            {
                // Both rooms already have outlines: the new colour is the first palette colour
                // either one uses.
                var geo1 = nowLine1.Data;
                var geo2 = nowLine2.Data;

                var combineColor1 = GetPriorityColor(new List<Path>() { nowLine1, nowLine2 }, true);
                var combineColor2 = GetPriorityColor(new List<Path>() { nowLine1, nowLine2 }, false);
                combineColor = combineColor1;

                // Geometry equality is reference equality here, so this holds only when both rooms
                // carry the same geometry object; then only the strip is added.
                if (geo1.Equals(geo2))
                    customGeo = new CombinedGeometry(GeometryCombineMode.Union, geo1, wallRect);
                else
                {
                    customGeo = new CombinedGeometry(GeometryCombineMode.Union, geo1, wallRect);
                    foreach (var wall in GetSharedWalls(nowLine1, nowLine2, true).Where(wall => wall.Data.Bounds != selectedWallPath.Data.Bounds).ToList())
                    {
                        var wallPath = new Path();
                        var wallLineGeo = new LineGeometry();
                        AddCombineWall(wallLineGeo, wall.Data as LineGeometry, wallPath);
                        var wallRect2 = GetCombineWallSize(wall, wall.Data as LineGeometry);
                        customGeo = new CombinedGeometry(GeometryCombineMode.Union, customGeo, wallRect2);
                    }

                    customGeo = new CombinedGeometry(GeometryCombineMode.Union, customGeo, geo2);

                    //****************** Update combine line******************
                    foreach (var pair in GetAllSameColorCombineLine(nowLine1))
                    {
                        //ここで、nowLine1, nowLine2は違うオブジェクトなので、nowLine1を指定して全てのSameLineを持ってきても、その中には、nowLine2のデータは必ず入っていないように
                        if (pair.Value.Data.Bounds != nowLine2.Data.Bounds)
                        {
                            pair.Value.Stroke = combineColor;
                            SetCombineLinePathProperty(pair.Key, pair.Value);
                        }
                    }

                    foreach (var pair in GetAllSameColorCombineLine(nowLine2))
                    {
                        if (pair.Value.Data.Bounds != nowLine2.Data.Bounds)
                        {
                            pair.Value.Stroke = combineColor;
                            SetCombineLinePathProperty(pair.Key,pair.Value);
                        }
                    }
                }

                //****************** Update selected wall******************
                combineLinePath.Tag = "line";
                combineLinePath.Fill = combineColor;
                combineLinePath.Stroke = combineColor;
                combineLinePath.StrokeThickness = 3;
                combineLinePath.Data = customGeo;
                combineLinePath.SetValue(Panel.ZIndexProperty, 3);
                combineLinePath.MouseDown -= room_MouseDown;
                combineLinePath.MouseDown += room_MouseDown;

                //***交点に四角形を足す*********************
                var otherWallPathes1 = ViewModel.Node.GprcLayoutWindow.GetAdjacentWalls(combineCanvas, roomPath2)
                                                .Where(wall => wall.StrokeDashArray.Count > 0 && wall.Data.Bounds != selectedWallPath.Data.Bounds)
                                                .ToList();
                var oldLine = combineCanvas.Children.OfType<Path>().Where(path => path.Tag != null && path.Tag.Equals("line")).ToList().FirstOrDefault(line => line.Data.Bounds == nowLine1.Data.Bounds);
                if (oldLine != null)
                    combineCanvas.Children.Remove(oldLine);

                var allPath = new List<Path> { combineLinePath };
                foreach (var wallPath in otherWallPathes1)
                {
                    var sharedRoom = ViewModel.Node.GprcLayoutWindow.GetAdjacentRooms(allPath, wallPath);
                    // A dashed wall with the new outline on both of its sides lies inside it, so
                    // its strip is filled in and a combine wall is placed there.
                    if (sharedRoom.Count > 1 &&
                        sharedRoom[0].Data.Bounds == sharedRoom[1].Data.Bounds &&
                        sharedRoom[0].Stroke.ToString().Equals(sharedRoom[1].Stroke.ToString()))
                    {
                        customGeo = new CombinedGeometry(GeometryCombineMode.Union, customGeo,
                                                         GetCombineWallSize(wallPath, wallPath.Data as LineGeometry));
                        var wallPath2 = new Path();
                        var wallLineGeo = new LineGeometry();
                        AddCombineWall(wallLineGeo, wallPath.Data as LineGeometry, wallPath2);
                    }
                }

                AddCombineLine(combineLinePath, combineColor, customGeo);
                AddCombineWall(wallLine, selectedWall, wallLinePath);

                // Both previous outlines are removed, whichever one supplied the colour.
                var removePath1 = nowLine1.Stroke == combineColor ? nowLine1 : nowLine2;
                var removePath2 = nowLine1.Stroke != combineColor ? nowLine1 : nowLine2;
                combineCanvas.Children.Remove(removePath1);
                combineCanvas.Children.Remove(removePath2);

                var combineColors = new List<Brush>() { combineColor1, combineColor2 };
                var targetPathes = new List<Path>();
                var basePath = combineCanvas.Children.OfType<Path>().FirstOrDefault(p => p.Data.Bounds == combineLinePath.Data.Bounds);
                var basePathGeo = basePath.Data;
                var newbasePath = new Path();
                // Other outlines of either priority colour that connect through dashed walls are
                // gathered; their geometry and the connecting strips are unioned in, and those
                // outlines are removed.
                targetPathes = FindCombinePath(basePath, combineColors, targetPathes);
                foreach (var path in targetPathes)
                {
                    if(path.Data is LineGeometry)
                    {
                        var newPath = new Path();
                        var newWall = new LineGeometry();
                        AddCombineWall(newWall, path.Data as LineGeometry, newPath);
                    }

                    if(path.Data is LineGeometry)
                    {
                        var newWallRect = GetCombineWallSize(path, path.Data as LineGeometry);
                        basePathGeo = new CombinedGeometry(GeometryCombineMode.Union, basePathGeo, newWallRect);
                    }
                    else
                    {
                        basePathGeo = new CombinedGeometry(GeometryCombineMode.Union, basePathGeo, path.Data);
                        combineCanvas.Children.Remove(path);
                    }
                }

                // The outline is re-added with the enlarged geometry.
                combineCanvas.Children.Remove(combineLinePath);
                AddCombineLine(combineLinePath, combineColor, basePathGeo);
            }
            else if (!isNotCombineLine1)
            {
                // Only room 1 is combined: room 2 and the strip extend room 1's outline, which
                // keeps its colour.
                var geo1 = nowLine1.Data;
                var room2Rect = (RectangleGeometry) roomPath2.Data;
                var roomGeo2 = new RectangleGeometry();
                roomGeo2.Rect = GetRoomSizeForCombineRect(room2Rect);

                customGeo = new CombinedGeometry(GeometryCombineMode.Union, geo1, wallRect);
                customGeo = new CombinedGeometry(GeometryCombineMode.Union, customGeo, roomGeo2);
                combineColor = nowLine1.Stroke;


                //*************新たな交点のパットを足す***************************************************
                combineLinePath.Tag = "line";
                combineLinePath.Fill = combineColor;
                combineLinePath.Stroke = combineColor;
                combineLinePath.StrokeThickness = 3;
                combineLinePath.Data = customGeo;
                combineLinePath.SetValue(Panel.ZIndexProperty, 3);
                combineLinePath.MouseDown -= room_MouseDown;
                combineLinePath.MouseDown += room_MouseDown;

                var otherWallPathes = ViewModel.Node.GprcLayoutWindow.GetAdjacentWalls(combineCanvas, roomPath2)
                                                       .Where(wall => wall.StrokeDashArray.Count > 0 && wall.Data.Bounds != selectedWallPath.Data.Bounds)
                                                       .ToList();
                var oldLine = combineCanvas.Children.OfType<Path>().Where(path => path.Tag != null && path.Tag.Equals("line")).ToList().FirstOrDefault(line => line.Data.Bounds == nowLine1.Data.Bounds);
                if (oldLine != null)
                    combineCanvas.Children.Remove(oldLine);

                var allPath = new List<Path> { combineLinePath };
                foreach (var combinePath in otherWallPathes)
                {
                    var sharedRoom = ViewModel.Node.GprcLayoutWindow.GetAdjacentRooms(allPath, combinePath);
                    if (sharedRoom.Count > 1 &&
                        sharedRoom[0].Data.Bounds == sharedRoom[1].Data.Bounds &&
                        sharedRoom[0].Stroke.ToString().Equals(sharedRoom[1].Stroke.ToString()))
                    {
                        customGeo = new CombinedGeometry(GeometryCombineMode.Union, customGeo,
                                                         GetCombineWallSize(combinePath, combinePath.Data as LineGeometry));
                        var wallPath2 = new Path();
                        var wallLineGeo = new LineGeometry();
                        AddCombineWall(wallLineGeo, combinePath.Data as LineGeometry, wallPath2);
                    }
                }

                AddCombineLine(combineLinePath, combineColor, customGeo);
                AddCombineWall(wallLine, selectedWall, wallLinePath);
            }
            else
            {
                // Only room 2 is combined: the mirror case, extending room 2's outline.
                var room1Rect = (RectangleGeometry) roomPath1.Data;
                var geo2 = nowLine2.Data;
                var roomGeo1 = new RectangleGeometry();
                roomGeo1.Rect = GetRoomSizeForCombineRect(room1Rect);

                customGeo = new CombinedGeometry(GeometryCombineMode.Union, roomGeo1, wallRect);
                customGeo = new CombinedGeometry(GeometryCombineMode.Union, customGeo, geo2);
                combineColor = nowLine2.Stroke;

                //*************新たな交点のパットを足す***************************************************

                combineLinePath.Tag = "line";
                combineLinePath.Fill = combineColor;
                combineLinePath.Stroke = combineColor;
                combineLinePath.StrokeThickness = 3;
                combineLinePath.Data = customGeo;
                combineLinePath.SetValue(Panel.ZIndexProperty, 3);
                combineLinePath.MouseDown -= room_MouseDown;
                combineLinePath.MouseDown += room_MouseDown;

                var otherWallPathes = ViewModel.Node.GprcLayoutWindow.GetAdjacentWalls(combineCanvas, roomPath1)
                                                       .Where(wall => wall.StrokeDashArray.Count > 0 && wall.Data.Bounds != selectedWallPath.Data.Bounds)
                                                       .ToList();

                var oldLine = combineCanvas.Children.OfType<Path>().Where(path => path.Tag != null && path.Tag.Equals("line")).ToList().FirstOrDefault(line => line.Data.Bounds == nowLine2.Data.Bounds);
                if (oldLine != null)
                    combineCanvas.Children.Remove(oldLine);


                var allPath = new List<Path> { combineLinePath };
                foreach (var combinePath in otherWallPathes)
                {
                    var sharedRoom = ViewModel.Node.GprcLayoutWindow.GetAdjacentRooms(allPath, combinePath);
                    if (sharedRoom.Count > 1 &&
                        sharedRoom[0].Data.Bounds == sharedRoom[1].Data.Bounds &&
                        sharedRoom[0].Stroke.ToString().Equals(sharedRoom[1].Stroke.ToString()))
                    {
                        customGeo = new CombinedGeometry(GeometryCombineMode.Union, customGeo,
                                                         GetCombineWallSize(combinePath, combinePath.Data as LineGeometry));
                        var wallPath2 = new Path();
                        var wallLineGeo = new LineGeometry();
                        AddCombineWall(wallLineGeo, combinePath.Data as LineGeometry, wallPath2);
                    }
                }

                AddCombineLine(combineLinePath, combineColor, customGeo);
                AddCombineWall(wallLine, selectedWall, wallLinePath);
                combineCanvas.Children.Remove(nowLine2);
            }

            return combineLinePath;
        }

        /// <summary>
        /// Depth-first search from an outline through dashed walls to other outlines whose stroke
        /// is one of the given brushes, compared by reference. The shared list both collects the
        /// results and stops revisits.
        /// </summary>
        private List<Path> FindCombinePath(Path combineLinePath, List<Brush> colors, List<Path> combinePathes)
        {
            foreach (var otherWalls in
                ViewModel.Node.GprcLayoutWindow.GetAdjacentWalls(combineCanvas, combineLinePath).Where(wall => wall.StrokeDashArray.Count > 0).ToList())
            {
                var rooms =
                    ViewModel.Node.GprcLayoutWindow.GetAdjacentRooms(combineCanvas, otherWalls).Where(
                        room =>
                        room.Tag != null && room.Tag.Equals("line") && room.Data.Bounds != combineLinePath.Data.Bounds &&
                        colors.Contains(room.Stroke)).ToList();

                if (rooms.Count > 0 && !combinePathes.Contains(otherWalls))
                {
                    combinePathes.Add(otherWalls);

                    foreach (var path in rooms)
                    {
                        if (!combinePathes.Contains(path))
                        {
                            combinePathes.Add(path);

                            foreach (var path2 in FindCombinePath(path, colors, combinePathes))
                            {
                                if (!combinePathes.Contains(path2))
                                {
                                    combinePathes.Add(path2);
                                }
                            }
                        }
                    }
                }
            }
            return combinePathes;
        }

        /// <summary>
        /// Fill the inner point with a color to make it look more.
        /// </summary>
        /// <param name="combineLinePath"></param>
        /// <param name="combineLineColor"></param>
        /// <param name="geo"></param>
        private void AddCombineLine(Path combineLinePath, Brush combineLineColor, Geometry geo)
        {
            AddCombineLine(combineLinePath, combineLineColor, null, geo);
        }
        /// <summary>
        /// Outlines sit at Z-index 3, below combine walls at 4, so clicks on a wall reach the wall
        /// even where an outline covers it.
        /// </summary>
        private void AddCombineLine(Path combineLinePath, Brush combineLineColor, Brush combineFillColor, Geometry geo)
        {
            combineLinePath.Tag = "line";
            combineLinePath.Fill = (combineFillColor != null ? combineFillColor : Brushes.Transparent);
            combineLinePath.Stroke = combineLineColor;
            combineLinePath.StrokeThickness = 3;
            combineLinePath.Data = geo;
            combineLinePath.SetValue(Panel.ZIndexProperty, 3);
            combineLinePath.MouseDown -= room_MouseDown;
            combineLinePath.MouseDown += room_MouseDown;
            combineCanvas.Children.Add(combineLinePath);
        }

        /// <summary>
        ///Draw walls that divide rooms that have been combined.
        /// </summary>
        /// <param name="combineWall"></param>
        /// <param name="selectedWallGeo"></param>
        /// <param name="combineWallPath"></param>
        private void AddCombineWall(LineGeometry combineWall, LineGeometry selectedWallGeo, Path combineWallPath)
        {
            // The points are copied into the passed geometry, and the wall is added only if no
            // combine wall with the same bounds exists, so repeated merges never stack duplicates.
            combineWall.StartPoint = new Point(selectedWallGeo.StartPoint.X, selectedWallGeo.StartPoint.Y);
            combineWall.EndPoint = new Point(selectedWallGeo.EndPoint.X, selectedWallGeo.EndPoint.Y);
            combineWallPath.Stroke = combineWallStroke;
            combineWallPath.StrokeThickness = 6;
            combineWallPath.Data = combineWall;
            combineWallPath.MouseDown -= wall_MouseDown;
            combineWallPath.MouseDown += wall_MouseDown;
            combineWallPath.SetValue(Panel.ZIndexProperty, 4);
            combineWallPath.Tag = "combine";

            if (!combineCanvas.Children.OfType<Path>()
                .ToList()
                .Where(path => path.Tag != null && path.Tag.Equals("combine")).ToList()
                .Any(path => path.Data.Bounds == combineWallPath.Data.Bounds))
            combineCanvas.Children.Add(combineWallPath);
        }

        private bool IsCombined(Path path)
        {
            // An outline is any path tagged "line".
            return path.Tag != null && path.Tag.Equals("line");
        }

        /// <summary>
        /// A property that indicates whether the wall has been used to divide the combined room.
        /// </summary>
        /// <param name="wallPath"></param>
        /// <returns></returns>
        private bool IsCombineWall(Path wallPath)
        {
            if (wallPath.Tag == null)
            {
                return false;
            }
            return wallPath.Tag.Equals("combine");
        }

        private Brush GetPriorityColor(List<Path> adjacentRoomsPathList, bool IsAscendingOrder)
        {
            // Walks the palette in order, or in reverse, and returns the first colour that any of
            // the given paths uses as its stroke, by colour text. For palette [red, blue, green]
            // and paths in blue and green, ascending gives blue and descending gives green; null
            // if none match.
            var priorityColors = new List<SolidColorBrush>(ViewModel.Node.AdjacentColors);
            if (!IsAscendingOrder) priorityColors.Reverse();

            var unUsableColors =
                (from adjacentColor in priorityColors
                where adjacentRoomsPathList.Any(path => path.Stroke.ToString().Equals(adjacentColor.Color.ToString()))
                select adjacentColor).ToList();

            return unUsableColors.FirstOrDefault(adjacentColor => adjacentRoomsPathList.Any(path => path.Stroke.ToString().Equals(adjacentColor.Color.ToString())));
        }

        /// <summary>
        /// Determine whether the color specified by Fill of the received Path has been used.
        /// </summary>
        /// <param name="targetPath"></param>
        /// <returns></returns>
        private bool IsColoring(Path targetPath)
        {
            // Compares the path's Fill text with each palette brush's text.
            return ViewModel.Node.AdjacentColors.Any(adjacentColor => targetPath.Fill.ToString() == adjacentColor.ToString());
        }

        /// <summary>
        /// Returns an unnecessary color for the given canvas.
        /// </summary>
        private Brush GetUnusedColor(System.Windows.Controls.Canvas targetCanvas, List<SolidColorBrush> adjacentColors)
        {
            // Returns the first palette colour that no outline stroke uses; an empty canvas gives
            // the first colour, and a fully used palette gives null. Strokes must be
            // SolidColorBrush.
            Brush unusedColor = null;
            var combinePathes = targetCanvas.Children.OfType<Path>().Where(path => IsCombined(path)).ToList();

            if (combinePathes.Count == 0)
            {
                unusedColor = adjacentColors[0];
            }
            else
            {
                var usedColors = combinePathes.Select(path => (path.Stroke as SolidColorBrush).Color).ToList();
                unusedColor = adjacentColors.FirstOrDefault(brush => !usedColors.Contains(brush.Color));
            }

            return unusedColor;
        }

        private int GetBorderSize(int roomCount)
        {
            // Rooms plus the gaps between them plus 10: 6 cells give 180 + 25 + 10 = 215, and 16
            // give 480 + 75 + 10 = 565.
            return RoomWidth * roomCount +  
                WallVerticalWidth * (roomCount - 1) + 10;
        }

        /// <summary>
        /// Walks the left-deep union tree and records each rectangle leaf by its bounds text. Each
        /// while loop runs once because of its break; the same object on both sides is recorded
        /// once, and a leaf that is not a RectangleGeometry throws on the cast.
        /// </summary>
        private void SetOriginalRectangleDictionary(CombinedGeometry combineRoomGeo)
        {
            if (combineRoomGeo.Geometry1 is CombinedGeometry)
            {
                while (combineRoomGeo.Geometry1 is CombinedGeometry)
                {
                    var geo = (CombinedGeometry) combineRoomGeo.Geometry1;
                    SetOriginalRectangleDictionary(geo);
                    break;
                }
            }
            else
            {
                originalRectangleDic[
                    combineRoomGeo.Geometry1.Bounds.X + "," + combineRoomGeo.Geometry1.Bounds.Y + "," +
                    combineRoomGeo.Geometry1.Bounds.Width +
                    "," + combineRoomGeo.Geometry1.Bounds.Height] = (RectangleGeometry) combineRoomGeo.Geometry1;
            }

            if (!ReferenceEquals(combineRoomGeo.Geometry1, combineRoomGeo.Geometry2))
            {
                if (combineRoomGeo.Geometry2 is CombinedGeometry)
                {
                    while (combineRoomGeo.Geometry2 is CombinedGeometry)
                    {
                        var geo = (CombinedGeometry) combineRoomGeo.Geometry2;
                        SetOriginalRectangleDictionary(geo);

                        break;
                    }
                }
                else
                {
                    originalRectangleDic[
                        combineRoomGeo.Geometry2.Bounds.X + "," + combineRoomGeo.Geometry2.Bounds.Y + "," +
                        combineRoomGeo.Geometry2.Bounds.Width + "," +
                        combineRoomGeo.Geometry2.Bounds.Height] = (RectangleGeometry) combineRoomGeo.Geometry2;
                }
            }
        }

        /// <summary>
        /// Discolor the canvas.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void RCControlPanel_Closed(object sender, EventArgs e)
        {
            // Release own canvas object
            baseCanvas.Children.Clear();

            // The node drops its reference to this window, and the layout window's canvas is
            // cleared and the window closed.
            ViewModel.Node.GprcCombineWindow = null;

            if (ViewModel.Node.GprcLayoutWindow != null)
            {
                // Clear out send canvas
                ViewModel.Node.GprcLayoutWindow.SendCanvas.Children.Clear();

                // Close floorlayout control panel to close already open windows
                ViewModel.Node.GprcLayoutWindow.Close();
            }

            // The main window is activated only when the node has no GUI of its own.
            if (ViewModel.Node.NodeGui == null)
            {
                // Activate main window. 
                IDEForm.Instance.Activate();
            }
        }

        //
        // Event called when tapping window close button.
        // 
        private void PART_CLOSE_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        //
        // Event called when tapping window minimize button.
        // 
        private void PART_MINIMIZE_Click(object sender, RoutedEventArgs e)
        {
            WindowState = WindowState.Minimized;
        }

        //
        // Event called when holding down left button over title bar.
        // Window can move while holding down.
        // 
        private void PART_TITLEBAR_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // DragMove only works while the left button is down, which this handler's event
            // ensures.
            DragMove();
        }

        //
        // Event call when edit room layout button is clicked.
        // 
        private void editRoomLayoutButton_Click(object sender, RoutedEventArgs e)
        {
            // Layout editing is blocked while online.
            if (IDEForm.Instance.IsOnline)
                return;

            // Rooms combined inside parameter sets are removed from them only after the user
            // confirms; Cancel aborts with nothing changed.
            if (ViewModel.Node.ContainsRoomCombineInPSet(ViewModel.Node))
            {
                var result = System.Windows.MessageBox.Show("Changing the room layout will remove this block and its associated blocks from parameter sets. Would you like to continue?",
                                                            "Confirm Change", MessageBoxButton.OKCancel);
                if (result == MessageBoxResult.Cancel)
                {
                    return;
                }
                ViewModel.Node.RemoveCombinedRoomFromPSet();
            }

            // Resets all rooms to split, clears their colours, rebuilds the windows, and shows the
            // layout window at this window's position in its place.
            var combineAll = ViewModel.Node.GetAllSplitValue();
            ViewModel.Node.SetRoomCombineProperties(combineAll);

            ViewModel.Node.ClearRoomPanelColor();
            ViewModel.Node.InitializeRCWindows();
            ViewModel.Node.GprcLayoutWindow.Top = Top;
            ViewModel.Node.GprcLayoutWindow.Left = Left;
            ViewModel.Node.GprcLayoutWindow.Show();
            ViewModel.Node.GprcLayoutWindow.Activate();
            Hide();
            ClearRoomVolumeControl();
        }

        private void ClearRoomVolumeControl()
        {
            // Detaches every level control from the previously selected room, so later edits do
            // not reach it; ClearBinding also clears the controls' current local values.
            BindingOperations.ClearBinding(BgmSrcDropDown, Selector.SelectedValueProperty);
            BindingOperations.ClearBinding(BgmLevelDisplay, TextBox.TextProperty);
            BindingOperations.ClearBinding(InputLevelDisplay, TextBox.TextProperty);
            BindingOperations.ClearBinding(OutputLevelDisplay, TextBox.TextProperty);
            BindingOperations.ClearBinding(BgmSlider, RangeBase.ValueProperty);
            BindingOperations.ClearBinding(InputSlider, RangeBase.ValueProperty);
            BindingOperations.ClearBinding(OutputSlider, RangeBase.ValueProperty);
            BindingOperations.ClearBinding(IconBgmMute, Image.SourceProperty);
            BindingOperations.ClearBinding(IconInputMute, Image.SourceProperty);
            BindingOperations.ClearBinding(IconOutputMute, Image.SourceProperty);
            CombinedRoomsLabelArea1.Children.Clear();
            CombinedRoomsLabelArea2.Children.Clear();
        }

        //
        // Expand and collapse the volume control.
        // 
        private void RoomVolumeControlTitle_MouseDown(object sender, MouseButtonEventArgs e)
        {

            var actualHeight = RoomVolumeControlArea.ActualHeight;

            // Toggles the panel, with the arrow showing the next action.
            if (RoomVolumeControlArea.Visibility == Visibility.Visible)
            {
                RoomVolumeControlArea.Visibility = Visibility.Collapsed;
                OpeningAndClosing.Content = "∨";
            }
            else
            {
                RoomVolumeControlArea.Visibility = Visibility.Visible;
                OpeningAndClosing.Content = "∧";
            }
        }

        //
        // Event called when BGM mute icon is clicked.
        // 
        private void IconBgmMute_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // One handler serves all three icons, told apart by Name. The room's view model is
            // taken from the source of the icon's current binding, which RefreshVolumeControlArea
            // set.
            var image = (Image) sender;
            if (image == null) return;

            var viewModel = image.GetBindingExpression(Image.SourceProperty).ResolvedSource as GprcViewModel;
            if (viewModel == null) return;

            if (image.Name.Equals("IconBgmMute"))
            {
                var bgmMute = (bool) viewModel.PropertyDictionary["bgmMute"].Value;
                viewModel.PropertyDictionary["bgmMute"].Value = !bgmMute;
            }
            else if (image.Name.Equals("IconInputMute"))
            {
                var inputMute = (bool) viewModel.PropertyDictionary["inputMute"].Value;
                viewModel.PropertyDictionary["inputMute"].Value = !inputMute;
            }
            else if (image.Name.Equals("IconOutputMute"))
            {
                // The output mute key is "mute", not "outputMute".
                var outputMute = (bool) viewModel.PropertyDictionary["mute"].Value;
                viewModel.PropertyDictionary["mute"].Value = !outputMute;
            }
        }

        //
        // Event of mouse wheel is rotated while hovering over slider.
        // 
        private void Slider_OnMouseWheel(object sender, MouseWheelEventArgs e)
        {
            var slider = (Slider) sender;
            if (slider == null) return;

            // Each wheel event moves the slider by one SmallChange whatever the Delta size, and a
            // zero Delta counts as up; the slider keeps its value within Minimum and Maximum.
            if (e.Delta >= 0)
            {
                slider.Value += slider.SmallChange;
            }
            else
            {
                slider.Value -= slider.SmallChange;
            }
        }

        /// <summary>
        /// Orientation of a wall line or strip, as decided by the GetWallType overloads.
        /// </summary>
        private enum WallType
        {
            Horizontal = 0,
            Vertical = 1
        }
    }
}
