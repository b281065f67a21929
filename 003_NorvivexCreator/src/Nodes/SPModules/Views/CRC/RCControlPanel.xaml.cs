/*
 * Drives the room-combine window. It hosts a canvas of room, wall, pad and combine-outline paths,
 * turns clicks on rooms and walls into merges or splits, and stores the result on the room nodes.
 * Each room keeps its outline as serialized text in its combineLinePath property, and rooms whose
 * outlines share a stroke colour form one group. After a user click, the groups are flattened into
 * the bracketed roomCombine string, e.g. "[2,6][1][3]". Opening or refreshing the window replays
 * that string through the same wall and room click paths. Splits and padding checks share the
 * node's originalRectangleDic and the splitList1/splitList2 fields, so each such pass clears them
 * before refilling.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Controls;
using Norvivex.Creator.Nodes.SPModules.ViewModels.CRC;
using Norvivex.Creator;
using Norvivex.Creator.Nodes;
using Norvivex.Creator.Nodes.Shared;
using System.Threading;
using Norvivex.Creator.General;
using Norvivex.Creator.Views;
using System.Windows.Media.Animation;
using System.Windows.Shapes;

namespace Norvivex.Creator.Nodes.SPModules.Views.CRC
{
    using CRR = Norvivex.Creator.Nodes.CRR;
    /// <summary>
    /// RCControlPanel.xaml の相互作用ロジック
    /// </summary>
    public partial class RCControlPanel : NodeWindow
    {
        /// <summary>
        /// 最小結合サイズのパディングを決定
        /// </summary>
        private double MinSizeCombineRoom = 27.5;

        /// <summary>
        /// Side of a room cell in canvas units. The border size, the combine-wall strips and the
        /// room/strip thresholds are derived from it; e.g. IsCombineWall treats strips thinner than
        /// 30 - 10 = 20 as walls.
        /// </summary>
        private const int RoomWidth = 30;
        /// <summary>
        /// Gap counted between neighbouring cells in GetBorderSize. It is also the half-height of a
        /// horizontal combine-wall strip and the margin added on each side of a pad in
        /// GetPaddingSizeForCombine.
        /// </summary>
        private const int WallVerticalWidth = 5;

        /// <summary>
        /// Grid size taken from the view-model's room count: 6, 12 or 16, or 0 for a count below 1.
        /// It is set in the constructor and only sizes baseBorder.
        /// </summary>
        private int CountOfRoom;
        /// <summary>
        /// True only while a user click on a wall is handled. CreateCombinePropValue writes
        /// roomCombine only while this flag or IsRoomMouseDown is set. The replay in
        /// InitializeCombineColor calls WallMouseDown and RoomMouseDown directly with both flags
        /// false, so it does not rewrite the string it is reading.
        /// </summary>
        public bool IsWallMouseDown;
        /// <summary>
        /// Counterpart of IsWallMouseDown for room clicks; room_MouseDown sets it around its call
        /// to RoomMouseDown.
        /// </summary>
        public bool IsRoomMouseDown;
        /// <summary>
        /// Progress value sent to ProgressBarWindow during the replay. Within this class it is only
        /// ever increased and never reset, so a later replay continues from the value the last one
        /// reached.
        /// </summary>
        private int bar;
        /// <summary>
        /// 結合された部屋のパスからパディングをグループ化するために使用される変数
        /// </summary>
        readonly Dictionary<int, System.Windows.Shapes.Path> RoomNumberCombineDic = new Dictionary<int, System.Windows.Shapes.Path>();
        /// <summary>
        /// 元の canvas をバックアップしておくための変数
        /// </summary>
        private System.Windows.Controls.Canvas combineCanvas;
        /// <summary>
        /// 部屋の隣に配置されているパディングを記録しておく変数
        /// 結合後の壁とパディングの干渉を防ぐ
        /// </summary>
        public List<System.Windows.Shapes.Path> AdjacentPaddings = new List<System.Windows.Shapes.Path>();
        /// <summary>
        /// 結合された画面上の領域から、結合前の領域を保管
        /// </summary>
        List<System.Windows.Media.Geometry> splitList1 = new List<System.Windows.Media.Geometry>();
        /// <summary>
        /// 結合された画面上の領域から、結合前の領域を保管
        /// </summary>
        List<System.Windows.Media.Geometry> splitList2 = new List<System.Windows.Media.Geometry>();
        /// <summary>
        /// 結合する時の壁の色（非表示状態なので色は任意指定）
        /// </summary>
        private Brush combineWallStroke = Brushes.Transparent;
        /// <summary>
        /// 結合する時、壁を削除して結合前の領域に戻す時に使用する変数
        /// </summary>
        private List<KeyValuePair<int, System.Windows.Shapes.Path>> NowLinePair1 = new List<KeyValuePair<int, System.Windows.Shapes.Path>>();
        /// <summary>
        /// 結合する時、壁を削除して結合前の領域に戻す時に使用する変数
        /// </summary>
        private List<KeyValuePair<int, System.Windows.Shapes.Path>> NowLinePair2 = new List<KeyValuePair<int, System.Windows.Shapes.Path>>();

        /// <summary>
        /// Takes the view-model's combine canvas before InitializeComponent. If rmCount exceeds
        /// maxRoomCount, maxRoomCount is raised to match, so the grid always has room for every
        /// room. E.g. rmCount 8 with maxRoomCount 6 becomes 8, which picks a 12-cell grid and a
        /// 425-unit square border.
        /// </summary>
        public RCControlPanel(RCControlPanelViewModel model)
        {
            combineCanvas = model.CombineCanvas;
            InitializeComponent();
            DataContext = model;
            this.ViewModel = model;
            if ((int)this.ViewModel.PropertyDictionary["rmCount"].Value > (int)this.ViewModel.PropertyDictionary["maxRoomCount"].Value)
            {
                this.ViewModel.PropertyDictionary["maxRoomCount"].Value = (int)this.ViewModel.PropertyDictionary["rmCount"].Value;
            }

            // GetRoomCount rounds the count up to a fixed grid size, and GetBorderSize turns that
            // size into the side of the square border.
            int maxroom = (int)this.ViewModel.PropertyDictionary["maxRoomCount"].Value;
            this.CountOfRoom = this.GetRoomCount(maxroom);
            this.baseBorder.Width = GetBorderSize(this.CountOfRoom);
            this.baseBorder.Height = GetBorderSize(this.CountOfRoom);

            // Closing detaches the shared canvas and closes the layout window; see
            // RCControlPanel_Closed.
            this.Closed += RCControlPanel_Closed;
            InitializeGUIComponents();
        }

        public RCControlPanelViewModel ViewModel { get; set; }
        /// <summary>
        /// Set only while InitializeGUIComponents replays a non-empty roomCombine.
        /// InitializeCombineColor reports progress through it, and it is null again once
        /// initialisation ends.
        /// </summary>
        public ProgressBarWindow ProgressBarWindow { get; private set; }

        /// <summary>
        /// Re-hosts a new combine canvas. The old canvas is first removed from baseCanvas, because
        /// a WPF element can have only one parent. The view-model and the field are then pointed at
        /// the new canvas, the label text is refreshed, and the full initialisation runs again,
        /// replaying roomCombine onto the new canvas.
        /// </summary>
        public void Refresh(Canvas combineCanvas)
        {
            this.baseCanvas.Children.Clear();
            this.ViewModel.CombineCanvas = this.combineCanvas = combineCanvas;
            this.ViewModel.UpdateLabelString();
            InitializeGUIComponents();
        }

        /// <summary>
        /// Order matters here. Handlers are attached and the canvas is hosted before the replay.
        /// SedAdjacentPadding must fill AdjacentPaddings before InitializeCombineColor, because
        /// every replayed combine passes through PaddingCheckForCombine, which reads that list.
        /// </summary>
        private void InitializeGUIComponents()
        {
            // A progress window is opened only when there are stored combines to replay and no
            // window is open yet; an empty roomCombine skips it.
            if (this.ViewModel.Node.GetPropertyValue("roomCombine").ToString() != string.Empty)
            {
                if (this.ProgressBarWindow == null)
                {
                    this.ProgressBarWindow = new ProgressBarWindow();
                    this.ProgressBarWindow.CanClose = false;
                    this.ProgressBarWindow.SetTitle("Open the room combine control panel");
                    this.ProgressBarWindow.ShowDialog(IDEForm.Instance, true);
#pragma warning disable CS0618 // 型またはメンバーが旧型式です
                    this.ProgressBarWindow.ReductionWindow();
#pragma warning restore CS0618 // 型またはメンバーが旧型式です
                    // Pauses the calling thread for 100 ms after the progress window is shown and
                    // reduced, before the replay starts.
                    Thread.Sleep(100);
                }
            }

            this.InitializeRoomNameArea();
            this.InitializeRCWindow();
            // Must run before InitializeCombineColor so that pads beside rooms are known when
            // replayed outlines are padded.
            this.SedAdjacentPadding();
            this.InitializeCombineColor();

            // The window could not be closed during the replay (CanClose was false); it is allowed
            // to close now. The property is then cleared so that the next Refresh can open a fresh
            // window.
            if (this.ProgressBarWindow != null && !this.ProgressBarWindow.IsDisposed)
            {
                this.ProgressBarWindow.CanClose = true;
                this.ProgressBarWindow.DoClose();
            }

            this.ProgressBarWindow = null;
        }

        #region 部屋の数取得

        /// <summary>
        /// Rounds a room count up to the grid size the window lays out: 1–6 → 6, 7–12 → 12, 13 and
        /// above → 16. Zero or a negative count gives 0, for which GetBorderSize returns 0 - 5 + 10
        /// = 5.
        /// </summary>
        private int GetRoomCount(int vmRoomCount)
        {
            if (1 <= vmRoomCount && vmRoomCount <= 6)
            {
                return 6;
            }
            else if (7 <= vmRoomCount && vmRoomCount <= 12)
            {
                return 12;
            }
            else if (12 < vmRoomCount)
            {
                return 16;
            }
            return 0;
        }

        #endregion

        #region 部屋結合

        /// <summary>
        /// 部屋結合ウィンドウを開いた時のみの初期化処理
        /// </summary>
        /// 結合線と結合壁をキャンバスから取り除き、各部屋の結合線情報をクリアしておく
        private void ClearAllCombineLine()
        {
            // 結合されている線を解除
            List<System.Windows.Shapes.Path> removeShapes = this.combineCanvas.Children.OfType<System.Windows.Shapes.Path>().Where(path => path.Tag != null && (path.Tag.Equals("line") || path.Tag.Equals("combine"))).ToList();
            // Removes every combine outline ("line") and every combine-wall marker ("combine")
            // from the canvas. Rooms, walls and pads are left. The matches were copied into a list
            // first, so the canvas children are not changed while the query is still enumerating
            // them.
            for (int i = removeShapes.Count; i > 0; i--)
            {
                this.combineCanvas.Children.Remove(removeShapes[i - 1]);
            }

            // ノードのプロパティも初期化
            foreach (CRR crr in CRR.GetCrrsInSameRcGroup(this.ViewModel.Node, true))
            {
                // Each room of the group loses its stored outline too, so the replay starts from
                // plain rooms and properties that agree with the canvas.
                crr.GetProperty("combineLinePath").SetValue(string.Empty);
            }
        }

        /// <summary>
        /// Rebuilds the on-screen combines from the stored roomCombine text by replaying clicks.
        /// For each group it walks consecutive room pairs. It clicks their shared dashed walls, or,
        /// for rooms that do not touch, performs the Ctrl-click that links separated rooms by
        /// colour. The click flags are false here, so outlines and combineLinePath are rebuilt
        /// while roomCombine stays as it was.
        /// </summary>
        public void InitializeCombineColor()
        {
            ClearAllCombineLine();

            // Parses text such as "[2,6][3][1,4,5]". The "[" characters are dropped, the rest is
            // split on "]" into "2,6", "3" and "1,4,5", and single-room entries like "3" are
            // discarded because they need no combine. A non-numeric entry makes int.Parse throw.
            string[] combineRoomCollection = this.ViewModel.Node.GetPropertyValue("roomCombine").ToString().Replace("[", string.Empty).Split(new char[]
            {
                ']'
            },
            StringSplitOptions.RemoveEmptyEntries).Where(value => value.Split(
                new char[] { ',' }).Length > 1).ToArray();
            foreach (string combineList in combineRoomCollection)
            {
                // 1. 結合する部屋を取得 ex. "elements":[2,6],
                int[] combineElements = combineList.Split(new char[] { ',' }).Select(int.Parse).ToArray();

                if(this.ProgressBarWindow != null)
                {
                    this.ProgressBarWindow.SetValue(bar);
                }

                // Pairs are chained, so [1,4,5] is replayed as 1–4 and then 4–5. By the second
                // step, room 4 already has a stored outline, so that outline is grown rather than
                // a new one started.
                for (int i = 0; i < combineElements.Length - 1; i++)
                {
                    // 2. 共有している壁を見つける
                    List<System.Windows.Shapes.Path> sharedWalls = this.GetSharedWalls(combineElements[i], combineElements[i + 1], true);

                    // 3. 各部屋を結合しているlinePathを取得
                    CRR ciChangingRequestRoom1 = this.ViewModel.Node.GetCrrByRoomNumber(combineElements[i]);
                    CRR ciChangingRequestRoom2 = this.ViewModel.Node.GetCrrByRoomNumber(combineElements[i + 1]);
                    var collectionString1 = ciChangingRequestRoom1.GetPropertyValue("combineLinePath").ToString();
                    var collectionString2 = ciChangingRequestRoom2.GetPropertyValue("combineLinePath").ToString();
                    // A room is represented by its stored outline when an earlier pair gave it
                    // one, otherwise by its plain room path on the canvas.
                    System.Windows.Shapes.Path combineLine1 = collectionString1.Equals(string.Empty)
                        ? this.GetRoomPath(combineElements[i])
                        : (System.Windows.Shapes.Path)ciChangingRequestRoom1.DeserializeRoomState(collectionString1);
                    System.Windows.Shapes.Path combineLine2 = collectionString2.Equals(string.Empty)
                        ? this.GetRoomPath(combineElements[i + 1])
                        : (System.Windows.Shapes.Path)ciChangingRequestRoom2.DeserializeRoomState(collectionString2);
                    // Skips a pair that cannot be resolved, or whose two outlines already have
                    // identical bounds, meaning an earlier step put both rooms in the same
                    // outline.
                    if (combineLine1 == null || combineLine2 == null || combineLine1.Data.Bounds == combineLine2.Data.Bounds)
                    {
                        continue;
                    }

                    // 4. 共有している壁のsharedWallsを取得
                    // 4.1.1. sharedWallが存在する場合は、その壁をクリックしたことと同じ動作を行う
                    if (sharedWalls.Count > 0)
                    {
                        // Each shared dashed wall goes through the same WallMouseDown that a user
                        // click reaches. The outline, combine marker and combineLinePath therefore
                        // come out as they would from the UI.
                        foreach (System.Windows.Shapes.Path sharedWall in sharedWalls)
                        {
                            this.WallMouseDown(sharedWall);
                        }
                    }
                    // 4.1.2. sharedWallが存在しない場合は離れて結合されている部屋のため、2つの部屋を部屋結合 
                    else
                    {
                        // Rooms that share no wall are linked the Ctrl-click way. The first room's
                        // canvas shape receives the highlight RoomMouseDown looks for: the combine
                        // highlight if it is already an outline, the normal one otherwise. The
                        // second room is then passed with pressedTheCtrlKey set.
                        System.Windows.Point p = new System.Windows.Point(0,0);
                        System.Windows.Shapes.Path actual1, actual2;
                        if (ciChangingRequestRoom1 == null || ciChangingRequestRoom2 == null)
                        {
                            continue;
                        }
                        if (combineLine1 != null && combineLine2 != null)
                        {
                            actual1 = GetActualPath(combineLine1);
                            actual2 = GetActualPath(combineLine2);
                            actual1.Fill = this.IsCombined(actual1) ? RCLayoutControlPanel.HighlightCombineColor : RCLayoutControlPanel.HighlightNomalColor;
                            this.RoomMouseDown(actual2, p, true, false);
                            // Highlights are the selection state RoomMouseDown reads, so they are
                            // cleared after each pair before the next one is processed.
                            this.ClearAllHighlight();
                        }
                    }

                    // Progress moves by 100 / group size in integer arithmetic for each pair, and
                    // by one more such step plus 4 after each group. For a group of three that is
                    // +33 per pair and +37 after the group.
                    if(this.ProgressBarWindow != null)
                    {
                        this.ProgressBarWindow.SetValue(bar += 100 / combineElements.Length);
                    }
                }
                if (this.ProgressBarWindow != null)
                {
                    this.ProgressBarWindow.SetValue(bar += 100 / combineElements.Length + 4);
                }
            }
            // Leaves the window with nothing highlighted once every group has been replayed.
            this.ClearAllHighlight();
        }

        /// <summary>
        /// Returns the non-wall shape on combineCanvas whose Data.Bounds equal the target's.
        /// Geometry is compared rather than references, so a path taken from RoomNumberPathDic
        /// still finds its shape on this canvas. The first match in child order wins; null means
        /// there is none.
        /// </summary>
        private System.Windows.Shapes.Path GetCombineCanvasPath(System.Windows.Shapes.Path targetPath)
        {
            foreach (System.Windows.Shapes.Path p in this.combineCanvas.Children.OfType<System.Windows.Shapes.Path>().ToList().Where(path => !RCLayoutControlPanel.IsWall(path)).ToList())
            {
                if (targetPath.Data.Bounds == p.Data.Bounds)
                {
                    return p;
                }
            }
            return null;
        }

        /// <summary>
        /// Batch form of the bounds match. It returns, in canvas child order, every non-wall shape
        /// whose bounds equal those of any input path; an empty input gives an empty list.
        /// </summary>
        private List<System.Windows.Shapes.Path> GetCombineCanvasPath(List<System.Windows.Shapes.Path> pathes)
        {
            List<System.Windows.Shapes.Path> retList = new List<System.Windows.Shapes.Path>();

            var paths = combineCanvas.Children.OfType<System.Windows.Shapes.Path>().ToList().Where(path => !RCLayoutControlPanel.IsWall(path)).ToList();
            var bounds = pathes.Select(path => path.Data.Bounds).ToList();
            foreach (System.Windows.Shapes.Path p in paths)
            {
                if (bounds.Contains(p.Data.Bounds))
                {
                    retList.Add(p);
                }
            }

            return retList;
        }

        /// <summary>
        /// 共有している壁を見つける処理
        /// </summary>
        /// <param name="isDashedLine">破線の壁を探すのか？実線の壁を探すのか？</param>
        /// <returns></returns>
        /// 2つの部屋から共有している壁を探す処理
        /// 1.2つの部屋から、それぞれ隣り合っている壁を探しリスト化
        /// 2.そのリストの中から、同じ位置にある壁が見つかれば共有している壁となるので結合可能
        /// 3.共有している壁が見つからなければ、離れて結合している部屋と判断
        private System.Windows.Shapes.Path GetSharedWall(System.Windows.Shapes.Path combineRoom1, System.Windows.Shapes.Path combineRoom2, bool isDashedLine)
        {
            // 2つの部屋から、それぞれ隣り合っている壁リストを取得する
            List<System.Windows.Shapes.Path> yetCombineWalls1 = this.ViewModel.Node.RCLayoutWindow.GetAdjacentWalls(combineCanvas, combineRoom1);
            // Two rooms share a wall when a wall adjacent to one has exactly the same bounds as a
            // wall adjacent to the other. With isDashedLine set, only dashed walls (non-empty
            // StrokeDashArray) count. The first match is returned, and null means the rooms do not
            // meet.
            List<System.Windows.Shapes.Path> yetCombineWalls2 = this.ViewModel.Node.RCLayoutWindow.GetAdjacentWalls(combineCanvas, combineRoom2);
            foreach (System.Windows.Shapes.Path wall1 in yetCombineWalls1)
            {
                foreach (System.Windows.Shapes.Path wall2 in yetCombineWalls2)
                {
                    if (isDashedLine)
                    {
                        if (wall1.Data.Bounds == wall2.Data.Bounds
                            && wall1.StrokeDashArray.Count > 0
                            && wall2.StrokeDashArray.Count > 0
                            && wall1.Data.Bounds == wall2.Data.Bounds)
                        {
                            return wall2;
                        }
                    }
                    else
                    {
                        if (wall1.Data.Bounds == wall2.Data.Bounds)
                        {
                            return wall2;
                        }
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Resolves both room numbers to their canvas shapes through GetRoomPath before searching.
        /// </summary>
        private System.Windows.Shapes.Path GetSharedWall(int room_a, int room_b, bool isDashedLine)
        {
            return GetSharedWall(GetRoomPath(room_a), GetRoomPath(room_b), isDashedLine);
        }

        private List<System.Windows.Shapes.Path> GetSharedWalls(int room_a, int room_b, bool isDashedLine)
        {
            // An unknown room number resolves to null, which makes the path overload return an
            // empty list.
            return GetSharedWalls(GetRoomPath(room_a), GetRoomPath(room_b), isDashedLine);

        }

        /// <summary>
        /// Collects every shared wall rather than the first. This matters when either argument is a
        /// combine outline that borders the other along several wall segments, since each segment
        /// is merged separately.
        /// </summary>
        private List<System.Windows.Shapes.Path> GetSharedWalls(System.Windows.Shapes.Path room_a, System.Windows.Shapes.Path room_b, bool isDashedLine)
        {
            List<System.Windows.Shapes.Path> retSharedWalls= new List<System.Windows.Shapes.Path>();
            // A missing room gives no shared walls instead of querying the layout window with
            // null.
            if(room_a == null || room_b == null)
            {
                return retSharedWalls;
            }
            List<System.Windows.Shapes.Path> yetCombineWalls1 = this.ViewModel.Node.RCLayoutWindow.GetAdjacentWalls(combineCanvas, room_a);
            List<System.Windows.Shapes.Path> yetCombineWalls2 = this.ViewModel.Node.RCLayoutWindow.GetAdjacentWalls(combineCanvas, room_b);
            foreach (System.Windows.Shapes.Path wall1 in yetCombineWalls1)
            {
                foreach (System.Windows.Shapes.Path wall2 in yetCombineWalls2)
                {
                    if (isDashedLine)
                    {
                        if (wall1.Data.Bounds == wall2.Data.Bounds
                            && wall1.StrokeDashArray.Count > 0
                            && wall2.StrokeDashArray.Count > 0
                            && wall1.Data.Bounds == wall2.Data.Bounds)
                        {
                            retSharedWalls.Add(wall2);
                        }
                    }
                    else
                    {
                        if (wall1.Data.Bounds == wall2.Data.Bounds)
                        {
                            retSharedWalls.Add(wall2);
                        }
                    }
                }
            }
            return retSharedWalls;
        }

        /// <summary>
        /// rc番号に対応するパスを取得
        /// </summary>
        /// <param name="room_no"></param>
        /// <returns></returns>
        private System.Windows.Shapes.Path GetRoomPath(int room_no)
        {
            // Reverse lookup in RoomNumberPathDic, whose keys are paths and whose values are
            // numbers. The first key whose value equals room_no is mapped to its canvas shape by
            // bounds. Null is returned for an unknown number or when no canvas shape matches.
            if (this.ViewModel.Node.RCLayoutWindow.RoomNumberPathDic.ContainsValue(room_no))
            {
                System.Windows.Shapes.Path path = this.ViewModel.Node.RCLayoutWindow.RoomNumberPathDic.First(x => x.Value == room_no).Key;
                return GetCombineCanvasPath(path);
            }

            return null;
        }

        /// <summary>
        /// Finds the room number by matching bounds against RoomNumberPathDic keys. When nothing
        /// matches, FirstOrDefault yields a default pair whose Value is 0, so 0 is the "not a room"
        /// result callers test for.
        /// </summary>
        private int GetRoomNumber(System.Windows.Shapes.Path room_path)
        {
            return this.ViewModel.Node.RCLayoutWindow.RoomNumberPathDic.FirstOrDefault(pair => pair.Key.Data.Bounds == room_path.Data.Bounds).Value;
        }

        /// <summary>
        /// Geometry overload. It is used on rectangles taken out of a combined outline, after
        /// GetRoomSizeForOriginalRect has expanded them back to room size.
        /// </summary>
        private int GetRoomNumber(System.Windows.Media.Geometry geo)
        {
            return this.ViewModel.Node.RCLayoutWindow.RoomNumberPathDic.FirstOrDefault(pair => pair.Key.Data.Bounds == geo.Bounds).Value;
        }

        /// <summary>
        /// RCControlPanelの部屋結合ウィンドウ用の部屋名表示設定
        /// </summary>
        private void InitializeRoomNameArea()
        {
            // Rebuilds the side list of rooms from scratch, with one label per room in the group,
            // shown as "number - name". The comparer subtracts room numbers, which sorts the
            // labels in ascending order.
            this.LabelRoomNameArea.Children.Clear();
            List<CRR> crrs = CRR.GetCrrsInSameRcGroup(this.ViewModel.Node, true);
            crrs.Sort((a, b) => (int)a.GetProperty("roomNumber").GetValue() - (int)b.GetProperty("roomNumber").GetValue());
            foreach (CRR c in crrs)
            {
                int roomNumber = (int)c.GetProperty("roomNumber").GetValue();
                string roomName = c.GetProperty("roomName").GetValue().ToString();
                StackPanel hStackPanel = new StackPanel
                {
                    Margin = new Thickness(5.0),
                    Orientation = System.Windows.Controls.Orientation.Horizontal
                };
                Label label = new Label
                {
                    Content = roomNumber + " - " + roomName,
                    HorizontalAlignment = HorizontalAlignment.Center,
                    VerticalAlignment = System.Windows.VerticalAlignment.Center,
                };
                hStackPanel.Children.Add(label);
                this.LabelRoomNameArea.Children.Add(hStackPanel);
            }
        }

        /// <summary>
        /// 初期化処理
        /// baseCanvasにcombineCanvasを貼り付ける
        /// </summary>
        private void InitializeRCWindow()
        {
            // Handlers are wired before the canvas is added to baseCanvas. The same canvas can
            // return here on Refresh, which is why SetMouseDown detaches before it attaches.
            SetMouseDown();
            this.baseCanvas.Children.Add(combineCanvas);
        }

        /// <summary>
        /// 各ボックスに対して、マウスイベントを設定する
        /// </summary>
        private void SetMouseDown()
        {
            // Wires every child of the combine canvas. ContentControls and non-wall paths get the
            // room handler, walls get the wall handler, and paths tagged "pad" get none, so pads
            // are not clickable. Removing a handler that was never added does nothing, so removing
            // before adding leaves exactly one subscription on repeated runs.
            foreach (object child in this.combineCanvas.Children)
            {
                if (!(child is System.Windows.Shapes.Path))
                {
                    if (child is System.Windows.Controls.ContentControl)
                    {
                        (child as System.Windows.Controls.ContentControl).MouseDown -= this.room_MouseDown;
                        (child as System.Windows.Controls.ContentControl).MouseDown += this.room_MouseDown;
                    }
                }
                else
                {
                    System.Windows.Shapes.Path path = child as System.Windows.Shapes.Path;
                    if (path.Tag == null || !path.Tag.Equals("pad"))
                    {
                        if (RCLayoutControlPanel.IsWall(path))
                        {
                            path.MouseDown -= this.wall_MouseDown;
                            path.MouseDown += this.wall_MouseDown;
                        }
                        else
                        {
                            path.MouseDown -= this.room_MouseDown;
                            path.MouseDown += this.room_MouseDown;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 部屋がクリックされた時に呼ばれる
        /// </summary>
        private void room_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // Mouse events promoted from stylus or touch input carry a StylusDevice and are
            // ignored, so only real mouse clicks select rooms.
            if (e.StylusDevice != null)
                return;

            // The point is taken relative to the combine canvas because the multi-room unselect
            // branch of RoomMouseDown tests canvas geometry with it.
            System.Windows.Point clickedPoint = e.GetPosition(this.combineCanvas);
            // The layout window may map the sender to a room path. If it returns nothing, the
            // sender itself is treated as the room.
            System.Windows.Shapes.Path selectedRoom = this.ViewModel.Node.RCLayoutWindow.GetSelectedRoomPath(sender);
            if (selectedRoom == null)
            {
                selectedRoom = (System.Windows.Shapes.Path)sender;
            }
            if (selectedRoom == null)
            {
                return;
            }

            // The flag brackets the call so that CreateCombinePropValue, reached at the end of
            // RoomMouseDown, persists roomCombine for this user click. It is reset afterwards so
            // that direct calls from the replay do not persist.
            IsRoomMouseDown = true;
            RoomMouseDown(selectedRoom, clickedPoint, false, true);
            IsRoomMouseDown = false;
        }

        /// <summary>
        /// Selection logic driven by fill colour: a room filled with HighlightNomalColor is a
        /// selected plain room, and an outline filled with HighlightCombineColor is a selected
        /// combine. Without Ctrl, a click only toggles highlights. With Ctrl (the real key or
        /// pressedTheCtrlKey from the replay), the highlighted item is joined to the clicked one,
        /// through shared walls when they touch and otherwise by sharing a colour. Ctrl-clicking a
        /// highlighted outline removes rooms from it. Unless only highlights changed, single-room
        /// groups are deleted and roomCombine is rewritten at the end.
        /// </summary>
        private void RoomMouseDown(System.Windows.Shapes.Path selectedRoom, System.Windows.Point clickedPoint, bool pressedTheCtrlKey, bool refreshVolumeControlArea)
        {
            // 結合済みかチェック
            if (!this.IsCombined(selectedRoom))
            {
                // 結合済みでない場合は、キャンバス上の実際の部屋に置き換える
                selectedRoom = combineCanvas.Children.OfType<System.Windows.Shapes.Path>().FirstOrDefault(path => path.Data.Bounds == selectedRoom.Data.Bounds);
            }

            // 部屋番号が見つからない場合は処理しない
            if (!this.IsCombined(selectedRoom) && this.ViewModel.Node.RCLayoutWindow.GetRoomNumberForPathDictionary(selectedRoom) == 0)
            {
                // A plain room with no entry in the room-number dictionary is ignored; outlines
                // skip this test.
                return;
            }

            // 1. ハイライトしている部屋はあるかどうか
            System.Windows.Shapes.Path highlightNomalRoom = this.combineCanvas.Children.OfType<System.Windows.Shapes.Path>().FirstOrDefault(path => path.Fill == RCLayoutControlPanel.HighlightNomalColor);
            List<System.Windows.Shapes.Path> highlightCombineRooms = this.combineCanvas.Children.OfType<System.Windows.Shapes.Path>().Where(path => path.Fill == RCLayoutControlPanel.HighlightCombineColor).ToList();
            // 選択した部屋は結合されているかどうか
            bool selectedRoomIsNomal = selectedRoom.Fill == RCLayoutControlPanel.HighlightNomalColor;
            bool selectedRoomIsCombined = selectedRoom.Fill == RCLayoutControlPanel.HighlightCombineColor;

            // Set only by a plain click on an outline. It skips DeleteAloneRoom and
            // CreateCombinePropValue, because only highlights changed.
            bool comboProc = false;
            // 2. 選択した部屋はまだ結合されていない
            if (!this.IsCombined(selectedRoom))
            {
                // 2.0 選択した部屋にCTRLキー使用しての部屋選択かどうかをチェック
                if ((Keyboard.IsKeyDown(Key.LeftCtrl) || Keyboard.IsKeyDown(Key.RightCtrl)) | pressedTheCtrlKey)
                {
                    // 選択した部屋のpropは、Nomalではない
                    if (!selectedRoomIsNomal)
                    {
                        // Ctrl-click on a plain room that is not itself highlighted. sharedWalls
                        // is declared here, so in the outline case it collects walls across all
                        // highlighted outlines.
                        System.Windows.Shapes.Path sharedWall = null;
                        List<System.Windows.Shapes.Path> sharedWalls = new List<System.Windows.Shapes.Path>();
                        if (highlightNomalRoom != null)
                        {
                            // 2.1.1 共有している壁はある → その壁をクリックした時と同じ結合処理
                            sharedWall = GetSharedWall(highlightNomalRoom, selectedRoom, true);
                            // Neighbouring rooms are merged exactly as a click on their shared
                            // dashed wall would merge them. DoRoomCombine builds the outline,
                            // SetCombineFillColor keeps the whole colour group highlighted, and
                            // CombineAfterProcessing absorbs pads and stores combineLinePath.
                            if (sharedWall != null)
                            {
                                System.Windows.Shapes.Path combineLine = this.DoRoomCombine(sharedWall);
                                this.SetCombineFillColor(combineLine, RCLayoutControlPanel.HighlightCombineColor);
                                this.CombineAfterProcessing(combineLine);
                            }
                            else
                            {
                                // 2.1.2 共有している壁はない
                                // ハイライトされている部屋と選択した部屋に同じ色の結合線を引く
                                System.Windows.Media.Brush combineLineColor = this.GetUnusedColor(combineCanvas, this.ViewModel.Node.AdjacentColors);
                                // Rooms that do not touch are linked by colour alone. Each room
                                // gets its own outline in a colour no outline uses yet and stores
                                // that outline, so GetSameColorRoomNumbers later reports the two
                                // rooms as one group.
                                System.Windows.Shapes.Path combineLinePath1 = this.DrowColorLine(highlightNomalRoom, combineLineColor);
                                System.Windows.Shapes.Path combineLinePath2 = this.DrowColorLine(selectedRoom, combineLineColor);
                                this.SetCombineFillColor(combineLinePath1, RCLayoutControlPanel.HighlightCombineColor);
                                this.SetCombineFillColor(combineLinePath2, RCLayoutControlPanel.HighlightCombineColor);
                                this.SetCombineLinePathProperty(highlightNomalRoom, combineLinePath1);
                                this.SetCombineLinePathProperty(selectedRoom, combineLinePath2);
                            }
                        }
                        else if (highlightCombineRooms.Count > 0)
                        {
                            // Records whether the clicked room could be merged into any
                            // highlighted outline through a wall; if not, it is linked by colour
                            // after the loop.
                            bool pathSetCompleted = false;
                            // 2.2 結合された部屋に選択した部屋を結合しようとしている場合
                            System.Windows.Shapes.Path combinePath = new System.Windows.Shapes.Path();
                            foreach (System.Windows.Shapes.Path path in highlightCombineRooms)
                            {
                                List<System.Windows.Media.RectangleGeometry> originalRects = new List<System.Windows.Media.RectangleGeometry>();
                                // A multi-room outline is broken into its original room rectangles
                                // by GetOriginalRects, which also refills the shared
                                // originalRectangleDic, so each rectangle can be tested for a wall
                                // shared with the clicked room.
                                if (path.Data is System.Windows.Media.CombinedGeometry)
                                {
                                    originalRects.AddRange(this.GetOriginalRects(path));
                                    foreach (System.Windows.Media.RectangleGeometry rect in originalRects)
                                    {
                                        sharedWalls.AddRange(GetSharedWalls(this.GetRoomNumber(rect), GetRoomNumber(selectedRoom.Data), true));
                                    }
                                }
                                else
                                {
                                    // A single-rectangle outline has no combined geometry, so its
                                    // room is found by expanding the shrunk rectangle back to room
                                    // size, e.g. (11, 11, 27.5, 27.5) → (10, 10, 30, 30).
                                    sharedWall = GetSharedWall(this.GetRoomNumber(this.GetRoomSizeForOriginalRect(path.Data)), GetRoomNumber(selectedRoom.Data), true);
                                }

                                // Only dashed walls are merged, one after another. The last
                                // resulting outline is post-processed once more after the inner
                                // loop.
                                if (sharedWalls.Count > 0)
                                {
                                    foreach (System.Windows.Shapes.Path sharedwall2 in sharedWalls)
                                    {
                                        if (sharedwall2 != null && sharedwall2.StrokeDashArray.Count > 0)
                                        {
                                            combinePath = this.DoRoomCombine(sharedwall2);
                                            combinePath.Fill = RCLayoutControlPanel.HighlightCombineColor;
                                            this.SetCombineFillColor(combinePath, RCLayoutControlPanel.HighlightCombineColor);
                                            CombineAfterProcessing(combinePath);
                                            pathSetCompleted = true;
                                        }
                                    }
                                    CombineAfterProcessing(combinePath);
                                }
                                else if (sharedWall != null && sharedWall.StrokeDashArray.Count > 0)
                                {
                                    combinePath = this.DoRoomCombine(sharedWall);
                                    this.SetCombineFillColor(combinePath, RCLayoutControlPanel.HighlightCombineColor);
                                    pathSetCompleted = true;
                                    CombineAfterProcessing(combinePath);
                                }
                            }
                            if (!pathSetCompleted)
                            {
                                // No wall connects the clicked room to any highlighted outline, so
                                // the room gets its own outline in the stroke of the first
                                // highlighted outline. That puts it in that outline's colour
                                // group.
                                System.Windows.Shapes.Path combineLinePath = this.DrowColorLine(selectedRoom, highlightCombineRooms[0].Stroke);
                                this.SetCombineFillColor(combineLinePath, RCLayoutControlPanel.HighlightCombineColor);
                                this.SetCombineLinePathProperty(selectedRoom, combineLinePath);
                            }
                        }
                        // Only the normal highlight is reset. The combine fills stay, because
                        // SetCombineFillColor has just applied them to the grown group.
                        this.ClearAllHighlight(highlightNomalRoom, null);
                    }
                }
                else
                {
                    // 【結合されていない部屋 & ctrlなし】その部屋を色を付けるハイライトする処理
                    this.ClearAllHighlight();
                    // Plain click on a plain room. All highlights are cleared first; the room then
                    // receives the normal highlight, unless it had that highlight before the
                    // click, in which case it stays at RoomColor.
                    selectedRoom.Fill = selectedRoomIsNomal ? RCLayoutControlPanel.RoomColor : RCLayoutControlPanel.HighlightNomalColor;
                }
            }
            // 3選択した部屋は結合済み
            else
            {
                // 3.0 選択した部屋にCTRLキー使用しているかどうかをチェック
                if ((Keyboard.IsKeyDown(Key.LeftCtrl) || Keyboard.IsKeyDown(Key.RightCtrl)) | pressedTheCtrlKey)
                {
                   // 3.1 選択した部屋のpropは、Combineではない
                    if (!selectedRoomIsCombined)
                    {
                        // 3.1.1 結合済みの部屋に付ける
                        if (highlightNomalRoom != null)
                        {
                            // 結合済みの隣り合う部屋をクリックした時の処理
                            List<System.Windows.Shapes.Path> sharedWalls = this.GetSharedWalls(highlightNomalRoom, selectedRoom, true);
                            // A highlighted plain room is Ctrl-joined to the clicked outline.
                            // Every dashed wall they share is merged in turn. If they share none,
                            // the plain room gets its own outline in the clicked outline's stroke,
                            // which joins that colour group without changing it.
                            if (sharedWalls.Count > 0)
                            {
                                // 共有している壁をクリックした時の処理
                                System.Windows.Shapes.Path combineLine = new System.Windows.Shapes.Path();
                                foreach (System.Windows.Shapes.Path sharedWall in sharedWalls)
                                {
                                    combineLine = this.DoRoomCombine(sharedWall);
                                    this.SetCombineFillColor(combineLine, RCLayoutControlPanel.HighlightCombineColor);
                                    this.CombineAfterProcessing(combineLine);
                                }
                                this.CombineAfterProcessing(combineLine);
                            }
                            else
                            {
                                // The new outline is stored only on the highlighted plain room;
                                // the clicked group's outlines keep their stored text.
                                System.Windows.Shapes.Path combineLine = this.DrowColorLine(highlightNomalRoom, selectedRoom.Stroke);
                                this.SetCombineLinePathProperty(highlightNomalRoom, combineLine);
                            }
                        }
                        else if (highlightCombineRooms.Count > 0)
                        {
                            System.Windows.Shapes.Path combineLine = new System.Windows.Shapes.Path();
                            foreach (System.Windows.Shapes.Path highlightCombineRoom in highlightCombineRooms)
                            {
                                // A highlighted outline is Ctrl-joined to the clicked outline.
                                // Where the two touch, their shared walls are clicked through
                                // WallMouseDown. Where they do not touch, the two groups are
                                // unified by colour instead.
                                List<System.Windows.Shapes.Path> sharedWalls = this.GetSharedWalls(highlightCombineRoom, selectedRoom, true);
                                if (sharedWalls.Count > 0)
                                {
                                    foreach (System.Windows.Shapes.Path sharedWall in sharedWalls)
                                    {
                                        this.WallMouseDown(sharedWall);
                                    }
                                    continue;
                                }

                                // ハイライトされていた色は【結合境界線】と【選択した部屋】に置き換わってしまっているので
                                // 【選択した部屋】同士を結合させている【結合境界線】の全てに付いて同じ色に置き換えなければならない
                                List<KeyValuePair<int, System.Windows.Shapes.Path>> SelectSameLine = GetSameCombineLine(highlightCombineRoom);

                                // The colour kept for the unified group is the first
                                // AdjacentColors entry used by either outline, so the result does
                                // not depend on which group was clicked. If the two use the third
                                // and fifth palette colours, the third wins.
                                Brush priColor = this.GetPriorityColor(new List<Path>() { highlightCombineRoom, selectedRoom }, true);
                                highlightCombineRoom.Stroke = (priColor);

                                // Every outline of the clicked group is repainted in the kept
                                // colour, given the highlight fill, and stored again, so the room
                                // properties carry the new stroke.
                                foreach (KeyValuePair<int, System.Windows.Shapes.Path> sameLineCombine in this.GetAllSameColorCombineLine(selectedRoom))
                                {
                                    sameLineCombine.Value.Stroke = (priColor);
                                    sameLineCombine.Value.Fill = (RCLayoutControlPanel.HighlightCombineColor);
                                    this.SetCombineLinePathProperty(sameLineCombine.Key, sameLineCombine.Value);
                                }

                                // The highlighted outline's rooms are stored again as well. Its
                                // stroke was changed only on the canvas object, while
                                // combineLinePath holds serialized text.
                                foreach (KeyValuePair<int, System.Windows.Shapes.Path> pair in SelectSameLine)
                                {
                                    this.SetCombineLinePathProperty(pair.Key, highlightCombineRoom);
                                }
                            }
                            this.CombineAfterProcessing(combineLine);
                        }
                        // After groups are unified by colour, outlines of the same colour that now
                        // touch are merged through their shared walls.
                        this.DoAfterCombiningSharedWallPush();
                        this.ClearAllHighlight(highlightNomalRoom, null);
                    }
                    // 3.2 選択した部屋のpropは、Combineである
                    else if (highlightCombineRooms.Count > 0)
                    {
                        // 3.2.1 "結合済みの部屋"の一部を選択解除する処理
                        List<KeyValuePair<int, System.Windows.Shapes.Path>> removeElements = this.GetSameCombineLine(selectedRoom);
                        // Two highlighted outlines holding one room each are the simplest
                        // colour-linked pair. Deselecting either one dissolves the pair, so both
                        // rooms are released and both outlines removed.
                        if (highlightCombineRooms.Count == 2
                            && this.GetSameCombineLine(highlightCombineRooms[0]).Count == 1
                            && this.GetSameCombineLine(highlightCombineRooms[1]).Count == 1)
                        {
                            List<KeyValuePair<int, System.Windows.Shapes.Path>> removeElements0 = this.GetSameCombineLine(highlightCombineRooms[0]);
                            List<KeyValuePair<int, System.Windows.Shapes.Path>> removeElements1 = this.GetSameCombineLine(highlightCombineRooms[1]);
                            ClearCombineLinePathProperty(removeElements0[0].Key);
                            ClearCombineLinePathProperty(removeElements1[0].Key);
                            this.combineCanvas.Children.Remove(removeElements0[0].Value);
                            this.combineCanvas.Children.Remove(removeElements1[0].Value);
                        }
                        //1個だけ選択している場合は、そこだけ個別に結合外す
                        else if (removeElements.Count == 1)
                        {
                            // The clicked outline holds a single room of a larger colour group, so
                            // only that room leaves the group: its property is cleared and its
                            // outline removed.
                            this.ClearCombineLinePathProperty(removeElements[0].Key);
                            this.combineCanvas.Children.Remove(selectedRoom);
                        }
                        // 選択した部屋を結合しているCombineLinePathを消すための処理
                        else
                        {
                            // 選択した部屋は結合されていて、複数の部屋が結合されている
                            System.Windows.Shapes.Path orgObj = combineCanvas.Children.OfType<System.Windows.Shapes.Path>().FirstOrDefault(path=>path.Tag == null && path.Data.FillContains(clickedPoint));
                            // orgObj is the plain room under the click (an untagged path
                            // containing the point). Its dashed walls are candidates for the wall
                            // joining it to the rest of the outline; combineWalls keeps those that
                            // overlap the outline's geometry.
                            List<System.Windows.Shapes.Path> horizontalWalls = this.ViewModel.Node.RCLayoutWindow.GetAdjacentWalls(combineCanvas, orgObj).Where(wall => wall.StrokeDashArray.Count > 0).ToList();
                            List<System.Windows.Shapes.Path> combineWalls = horizontalWalls.Where(wall => wall.Data.FillContainsWithDetail(selectedRoom.Data) != System.Windows.Media.IntersectionDetail.Empty).ToList();
                            // まずは、2つの部屋を結合している壁はあるかどうか
                            if (combineWalls.Count == 1)
                            {
                                // Exactly one joining wall was found. With two rooms in this
                                // outline, the combine marker on that wall is split with orgObj's
                                // number as the room to delete. The other side keeps the outline
                                // and its highlight when the group has further rooms; otherwise
                                // both rooms are released.
                                if (removeElements.Count == 2)
                                {
                                    // The marker to split is the combine marker whose geometry
                                    // intersects the joining wall.
                                    System.Windows.Shapes.Path orgCombine = this.combineCanvas.Children.OfType<System.Windows.Shapes.Path>().ToList()
                                        .Where(path => path.Tag != null && path.Tag.Equals("combine"))
                                        .ToList().FirstOrDefault(wall => wall.Data.FillContainsWithDetail(combineWalls[0].Data) != System.Windows.Media.IntersectionDetail.Empty);

                                    int roomNumber = this.GetRoomNumber(orgObj);
                                    this.DoRoomSplit(orgCombine, roomNumber, RCLayoutControlPanel.HighlightCombineColor);
                                }
                                else
                                {
                                    // More than two rooms: the outline is decomposed again into
                                    // originalRectangleDic. orgRect is the clicked room's
                                    // rectangle, recognised by being wider and taller than 15.5
                                    // (RoomWidth / 2 + 0.5). That excludes vertical wall strips,
                                    // which are exactly 15.5 wide, and horizontal ones, which are
                                    // 10 high.
                                    this.ViewModel.Node.originalRectangleDic.Clear();
                                    this.ViewModel.Node.SetOriginalRectangleDictionary(selectedRoom.Data as System.Windows.Media.CombinedGeometry);
                                    System.Windows.Media.RectangleGeometry orgRect = this.ViewModel.Node.originalRectangleDic.Values.ToList().Where(room => room.Bounds.Width > RCControlPanel.RoomWidth / 2d + 0.5 && room.Bounds.Height > RCControlPanel.RoomWidth / 2d + 0.5).ToList().FirstOrDefault(geo => geo.FillContains(clickedPoint));
                                    // These are the strip rectangles orgObj's dashed walls would
                                    // occupy. Outline rectangles lying inside one of them are
                                    // treated as belonging to the clicked room.
                                    IEnumerable<System.Windows.Media.RectangleGeometry> dasshis = horizontalWalls.Select(path => this.GetCombineWallSize(path, path.Data as System.Windows.Media.LineGeometry));
                                    List<System.Windows.Media.Geometry> orgList = new List<System.Windows.Media.Geometry>();
                                    List<System.Windows.Media.Geometry> splitList = new List<System.Windows.Media.Geometry>();
                                    // Rectangles are partitioned. The clicked room and its
                                    // adjoining strips go to orgList and are released; everything
                                    // else goes to splitList and forms the new outline.
                                    if (orgRect != null && dasshis != null)
                                    {
                                        foreach (System.Windows.Media.RectangleGeometry orgRect2 in this.ViewModel.Node.originalRectangleDic.Values)
                                        {
                                            if (orgRect.Bounds == orgRect2.Bounds || dasshis.Any(wall => wall.Bounds.Contains(orgRect2.Bounds)))
                                            {
                                                orgList.Add(orgRect2);
                                            }
                                            else
                                            {
                                                splitList.Add(orgRect2);
                                            }
                                        }

                                        // クリックした部屋とそれに接する壁を除いた領域で新しい結合線を描く
                                        System.Windows.Shapes.Path combineLine = ReplaceNewCombinedLine(selectedRoom, splitList, orgList, null);
                                        // The rebuilt outline keeps the old stroke and gets the
                                        // highlight fill along with the rest of its colour group.
                                        this.SetCombineFillColor(combineLine, RCLayoutControlPanel.HighlightCombineColor);

                                        // クリックした部屋の横の壁に残っているCombine部分を削除する
                                        var combineAll = this.combineCanvas.Children.OfType<System.Windows.Shapes.Path>().ToList().Where(path => path.Tag != null && path.Tag.Equals("combine")).ToList();
                                        var removeCombines =new List<Path>();
                                        // Combine markers on orgObj's walls are removed, since
                                        // those walls no longer join anything inside the outline.
                                        foreach (System.Windows.Shapes.Path combineWall in combineAll)
                                        {
                                            if(horizontalWalls.Any(dashWall => dashWall.Data.Bounds == combineWall.Data.Bounds))
                                            {
                                                removeCombines.Add(combineWall);
                                            }
                                        }
                                        foreach (Path path in removeCombines)
                                        {
                                            combineCanvas.Children.Remove(path);
                                        }
                                    }
                                }
                            }
                            // もし2つの部屋を結合している壁が見つからない場合
                            else
                            {
                                // No single joining wall was found, so orgObj's own stored outline
                                // decides the case.
                                int roomNumber = this.ViewModel.Node.RCLayoutWindow.GetRoomNumberForPathDictionary(orgObj);
                                CRR orgPRC = this.ViewModel.Node.GetCrrByRoomNumber(roomNumber);

                                var lineString = orgPRC.GetPropertyValue("combineLinePath").ToString();
                                System.Windows.Shapes.Path combineLine = orgPRC.DeserializeRoomState(lineString) as System.Windows.Shapes.Path;
                                // 選択した部屋と同じCombineLinePathを参照している部屋全てが選択され
                                // 新しいCombineLinePathに置き換わっているかどうかを見る。
                                // もし部分的に参照している部屋があれば分割する。
                                if (combineLine != null)
                                {
                                    // orgObj's stored outline is not the clicked one, so instead
                                    // each combine marker lying on one of orgObj's dashed walls is
                                    // split.
                                    if (combineLine.Data.Bounds != selectedRoom.Data.Bounds)
                                    {
                                        // クリックした部屋に接している結合壁を分割
                                        var horisontalWalls = combineCanvas.Children.OfType<System.Windows.Shapes.Path>().ToList().Where(path => path.Tag != null && path.Tag.Equals("combine")).ToList();
                                        List<Path> remainWalls = new List<Path>();
                                        foreach (System.Windows.Shapes.Path combineWall in horisontalWalls)
                                        {
                                            if(horizontalWalls.Any(dashWall => dashWall.Data.Bounds == combineWall.Data.Bounds))
                                            {
                                                remainWalls.Add(combineWall);
                                            }
                                        }

                                        foreach (var remains in remainWalls)
                                        {
                                            DoRoomSplit(remains);
                                        }
                                    }
                                    else
                                    {
                                        // Otherwise the clicked outline is torn down and rebuilt
                                        // without orgObj. Its rectangles are divided into orgObj's
                                        // own rectangle plus the strips touching it (originalList)
                                        // and the remainder.
                                        this.ViewModel.Node.originalRectangleDic.Clear();
                                        this.ViewModel.Node.SetOriginalRectangleDictionary(selectedRoom.Data as System.Windows.Media.CombinedGeometry);
                                        List<System.Windows.Media.Geometry> originalList = new List<System.Windows.Media.Geometry>();
                                        // The clicked room's rectangle is the one whose room-size
                                        // expansion equals orgObj's bounds. The strips touching it
                                        // are collected next.
                                        System.Windows.Media.RectangleGeometry selectCombineRect = this.ViewModel.Node.originalRectangleDic.Values.ToList().FirstOrDefault(combineRect => this.GetRoomSizeForOriginalRect(combineRect).Bounds == orgObj.Data.Bounds);
                                        List<System.Windows.Media.RectangleGeometry> combineRects = this.ViewModel.Node.originalRectangleDic.Values.ToList().Where(combineRect => selectCombineRect.Bounds != combineRect.Bounds && selectCombineRect.FillContainsWithDetail(combineRect) != System.Windows.Media.IntersectionDetail.Empty).ToList();
                                        originalList.Add(selectCombineRect);
                                        originalList.AddRange(combineRects);
                                        List<System.Windows.Media.Geometry> remainder1 = new List<System.Windows.Media.Geometry>();
                                        foreach (System.Windows.Media.RectangleGeometry rect in this.ViewModel.Node.originalRectangleDic.Values)
                                        {
                                            if (!originalList.Contains(rect))
                                            {
                                                remainder1.Add(rect);
                                            }
                                        }
                                        // The remainder is grouped into connected parts, each of
                                        // which will become its own outline.
                                        List<List<System.Windows.Media.Geometry>> combine = new List<List<System.Windows.Media.Geometry>>();
                                        foreach (System.Windows.Media.Geometry remainder2 in remainder1)
                                        {
                                            List<System.Windows.Media.Geometry> list = new List<System.Windows.Media.Geometry>();
                                            list.Add(remainder2);
                                            bool grew;
                                            // Flood fill: starting from one rectangle, each pass
                                            // adds one remainder rectangle that touches the
                                            // growing list, and the loop stops when a pass adds
                                            // nothing. E.g. rooms A–B–C in a row with B removed
                                            // leave A and C as two separate parts, because the
                                            // strips between them touched B.
                                            do
                                            {
                                                grew = false;
                                                foreach (System.Windows.Media.Geometry remainder2inner in remainder1)
                                                {
                                                    if (remainder2.Bounds != remainder2inner.Bounds && !list.Any(geo => geo.Bounds == remainder2inner.Bounds) && list.Any(geo => remainder2inner.FillContainsWithDetail(geo) != System.Windows.Media.IntersectionDetail.Empty))
                                                    {
                                                        grew = true;
                                                        list.Add(remainder2inner);
                                                        break;
                                                    }
                                                }
                                            }
                                            while (grew);

                                            // A part that overlaps an already collected part is
                                            // the same component reached from another starting
                                            // rectangle, so it is dropped.
                                            bool overlapsCollected = false;
                                            foreach (List<System.Windows.Media.Geometry> combInner in combine)
                                            {
                                                if (combInner.Any(org1 => list.Any(org2 => org1.Bounds == org2.Bounds)))
                                                {
                                                    overlapsCollected = true;
                                                    break;
                                                }
                                            }
                                            if (!overlapsCollected && !combine.Any(all => all.SequenceEqual(list)))
                                            {
                                                combine.Add(list);
                                            }
                                        }
                                        // Every room of the old outline is released first; each
                                        // new part stores its own rooms again afterwards.
                                        foreach (KeyValuePair<int, System.Windows.Shapes.Path> nowLinePair in this.GetSameCombineLine(selectedRoom))
                                        {
                                            CRR crr = CRR.GetCrrFromRoomNumber(nowLinePair.Key);
                                            crr.GetProperty("combineLinePath").SetValue(string.Empty);
                                        }
                                        // The old outline and the combine markers around orgObj
                                        // are removed from the canvas before the parts are drawn.
                                        this.combineCanvas.Children.Remove(selectedRoom);
                                        this.ClearCombineLinePathProperty(roomNumber);
                                        List<System.Windows.Shapes.Path> removeElements2 = this.ViewModel.Node.RCLayoutWindow.GetAdjacentWalls(this.combineCanvas, orgObj).Where(path => path.Tag != null && path.Tag.Equals("combine")).ToList();
                                        foreach (System.Windows.Shapes.Path path in removeElements2)
                                        {
                                            this.combineCanvas.Children.Remove(path);
                                        }
                                        // Each connected part becomes a new outline with the old
                                        // stroke and the highlight fill, so the parts remain one
                                        // colour group.
                                        foreach (List<System.Windows.Media.Geometry> connectedPart in combine)
                                        {
                                            // Room numbers come from expanding each rectangle to
                                            // room size. Strips match no room, give 0, and are
                                            // filtered out.
                                            List<int> removeElements3 = (from combineRect in connectedPart
                                                                            select this.GetRoomNumber(this.GetRoomSizeForOriginalRect(combineRect)) into number
                                                                            where number != 0
                                                                            select number).ToList<int>();
                                            System.Windows.Media.Geometry newCombinedGeometry = this.CreateCombinedGermetry(connectedPart);

                                            Path newCombinedPath = new Path();
                                            this.AddCombineLine(newCombinedPath, selectedRoom.Stroke, RCLayoutControlPanel.HighlightCombineColor, newCombinedGeometry);
                                            
                                            foreach (int key in removeElements3)
                                            {
                                                this.SetCombineLinePathProperty(key, newCombinedPath);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        this.ClearAllHighlight(highlightNomalRoom, null);
                    }
                    else
                    {
                        // 3.2.2 結合された部屋をクリックした時の処理 <- その部屋の結合を解除する
                        List<KeyValuePair<int, System.Windows.Shapes.Path>> allSameColorCombineLine = this.GetAllSameColorCombineLine(selectedRoom);
                        // Ctrl-clicking the outline of a group that is not highlighted dissolves
                        // it. A two-room group has both rooms released and both outlines removed.
                        // A larger group loses only the room whose outline has the clicked bounds.
                        if (allSameColorCombineLine.Count == 2)
                        {
                            foreach (KeyValuePair<int, System.Windows.Shapes.Path> pair in allSameColorCombineLine)
                            {
                                this.ClearCombineLinePathProperty(pair.Key);
                                this.combineCanvas.Children.Remove(pair.Value);
                            }
                        }
                        else if (allSameColorCombineLine.Count > 2)
                        {
                            int roomNumber = allSameColorCombineLine.FirstOrDefault<KeyValuePair<int, System.Windows.Shapes.Path>>((KeyValuePair<int, System.Windows.Shapes.Path> pair) => pair.Value.Data.Bounds == selectedRoom.Data.Bounds).Key;
                            this.ClearCombineLinePathProperty(roomNumber);
                            this.combineCanvas.Children.Remove(selectedRoom);
                        }
                        this.ClearAllHighlight(highlightNomalRoom, null);
                    }
                }
                // 3.3 CTRLキー使用せずの部屋選択
                else
                {
                    // 同じ結合線で結ばれている部屋のハイライトを切り替える
                    this.ClearAllHighlight(highlightNomalRoom, highlightCombineRooms);
                    // Plain click on an outline. The highlights found earlier are cleared, then
                    // one outline per distinct bounds in the clicked colour group is toggled, so
                    // colour-linked parts light up together.
                    foreach (IGrouping<Rect, System.Windows.Shapes.Path> sameLines in this.GetAllSameColorCombineLine(selectedRoom).Select(same => same.Value).GroupBy(path => path.Data.Bounds).ToList())
                    {
                        // If the clicked outline was already highlighted, the group goes
                        // transparent instead, which deselects it.
                        sameLines.ElementAt(0).Fill = selectedRoomIsCombined ? Brushes.Transparent : RCLayoutControlPanel.HighlightCombineColor;
                    }
                    comboProc = true;
                }
            }
            // DeleteAloneRoom runs before CreateCombinePropValue, so a colour group left with a
            // single room is written into roomCombine as a plain "[n]" entry rather than as a
            // combine.
            if (!comboProc)
            {
                DeleteAloneRoom();
                CreateCombinePropValue();
            }
        }

        /// <summary>
        /// 結合したパスから必要な情報を抜き出す処理
        /// 結合された画面上の領域から、結合前の領域情報を呼び出し
        /// </summary>
        private List<System.Windows.Media.RectangleGeometry> GetOriginalRects(System.Windows.Shapes.Path combineLinePath)
        {
            // Decomposes an outline into the rooms it covers. The node's shared
            // originalRectangleDic is cleared and refilled from the combined geometry. Only
            // rectangles at least 27.5 in both directions are kept, which passes shrunk rooms (30
            // - 2.5) and drops wall strips (15.5 or 10 across). Each kept rectangle is expanded
            // back to room size. Any caller relying on the previous dictionary contents loses them
            // here.
            List<System.Windows.Media.RectangleGeometry> originalRects = new List<System.Windows.Media.RectangleGeometry>();
            this.ViewModel.Node.originalRectangleDic.Clear();
            this.ViewModel.Node.SetOriginalRectangleDictionary(combineLinePath.Data as System.Windows.Media.CombinedGeometry);
            foreach (System.Windows.Media.RectangleGeometry combineRect in this.ViewModel.Node.originalRectangleDic.Values)
            {
                if (combineRect.Bounds.Width >= this.MinSizeCombineRoom && combineRect.Bounds.Height >= this.MinSizeCombineRoom)
                {
                    originalRects.Add(this.GetRoomSizeForOriginalRect(combineRect));
                }
            }
            return originalRects;
        }

        /// <summary>
        /// Applies a fill to every outline whose stroke text equals the given outline's, i.e. to
        /// the whole colour group including parts linked only by colour. A SolidColorBrush's text
        /// is its colour, so separate brush objects of the same colour match.
        /// </summary>
        private void SetCombineFillColor(System.Windows.Shapes.Path combineLine, Brush color)
        {
            // 結合したい線を取得
            List<System.Windows.Shapes.Path> combineElements = this.combineCanvas.Children.OfType<System.Windows.Shapes.Path>().ToList().Where(path => path.Tag != null && path.Tag.Equals("line")).ToList().Where(line => line.Stroke.ToString().Equals(combineLine.Stroke.ToString())).ToList();
            if (combineElements.Count > 0)
            {
                foreach (System.Windows.Shapes.Path path in combineElements)
                {
                    path.Fill = color;
                }
            }
        }

        /// <summary>
        /// 結合後に共有している壁を引っ張ることに成功した場合は
        /// DoRoomCombineの結合処理と同じことが必要なので、「既に結合されている2つの部屋の隣の壁」を探し
        /// DoRoomCombineと同じマウスイベントを発した場合と同じ結果を残しておく
        /// </summary>
        /// <returns></returns>
        private bool DoAfterCombiningSharedWallPush()
        {
            // Merges same-colour outlines that end up touching. Outlines taken from the stored
            // properties are grouped by bounds, so each outline appears once. Every pair with
            // equal stroke text is checked for shared dashed walls, and each such wall is merged
            // as a wall click would merge it. Returns true when some pair produced an outline,
            // which tells WallMouseDown that post-processing has already run.
            List<IGrouping<Rect, System.Windows.Shapes.Path>> combineGroupList = GetCombineDictionary().Values.ToList().GroupBy(path => path.Data.Bounds).ToList();

            System.Windows.Shapes.Path combinePath = new System.Windows.Shapes.Path();
            bool pathSetCompleted = false;
            for (int i = 0; i < combineGroupList.Count-1; i++)
            {
                for (int j = i + 1; j < combineGroupList.Count; j++)
                {
                    System.Windows.Shapes.Path path1 = combineGroupList[i].ElementAtOrDefault(0);
                    System.Windows.Shapes.Path path2 = combineGroupList[j].ElementAtOrDefault(0);
                    if (path1.Stroke.ToString().Equals(path2.Stroke.ToString()) && path1 != null && path2 != null) {

                        List<System.Windows.Shapes.Path> sharedWalls = this.GetSharedWalls(path1, path2, true);
                        foreach (System.Windows.Shapes.Path sharedWall in sharedWalls)
                        {
                            if (sharedWall != null && sharedWall.StrokeDashArray.Count > 0)
                            {
                                combinePath = this.DoRoomCombine(sharedWall);
                                combinePath.Fill = RCLayoutControlPanel.HighlightCombineColor;
                                this.CombineAfterProcessing(combinePath);
                            }
                        }
                        if (combinePath.Data != null)
                        {
                            CombineAfterProcessing(combinePath);
                            pathSetCompleted = true;
                        }
                    }
                }
            }
            return pathSetCompleted;
        }

        /// <summary>
        /// 結合情報をプロパティに格納
        /// </summary>
        private void CreateCombinePropValue()
        {
            // Only a user click (either flag set) persists. Calls reached from the replay or from
            // code paths outside a click return here, leaving roomCombine untouched.
            if (IsRoomMouseDown == false && IsWallMouseDown == false)
                return;
            // Builds the roomCombine text. Each colour group comes first as "[a,b]", in the order
            // the group lists its rooms. Then every room in no group follows as "[n]", sorted
            // ascending. E.g. rooms 1–4 where 2 and 4 share a colour give "[2,4][1][3]".
            Dictionary<string, List<int>> roomNumberCombineDic = GetSameColorRoomNumbers();
            List<int> roomNumbers = this.ViewModel.Node.RCLayoutWindow.RoomNumberPathDic.Values.ToList<int>();
            roomNumbers.Sort();
            string s = string.Empty;
            foreach (List<int> combineNumbers in roomNumberCombineDic.Values)
            {
                s = s + "[" + string.Join<int>(",", combineNumbers) + "]";
            }
            List<CRR> crrs = CRR.GetCrrsInSameRcGroup(this.ViewModel.Node, true);
            crrs.Sort((a, b) => (int)a.GetProperty("roomNumber").GetValue() - (int)b.GetProperty("roomNumber").GetValue());
            foreach (CRR crr in crrs)
            {
                int roomNumber = (int)crr.GetPropertyValue("roomNumber");
                if (!roomNumberCombineDic.Values.Any(combineNumbers => combineNumbers.Contains(roomNumber)))
                {
                    s = s + "[" + roomNumber + "]";
                }
            }
            // The same text is stored on each room of the group, so every room node carries the
            // full combine description.
            foreach (CRR crr in CRR.GetCrrsInSameRcGroup(this.ViewModel.Node, true))
            {
                crr.GetProperty("roomCombine").SetValue(s);
            }
        }

        /// <summary>
        /// 生成された画面上の領域情報を元に戻して元情報を入力しておく
        /// </summary>
        private void CreateCombinePropValueForSplit(List<System.Windows.Shapes.Path> highlightCombineRooms, System.Windows.Shapes.Path selectedRoom)
        {
            // Collects the numbers of the rooms in every highlighted outline other than the
            // clicked one, and finds the clicked room's number from its expanded rectangle.
            List<int> roomNumbers = new List<int>();
            foreach (System.Windows.Shapes.Path highlightCombineRoom in highlightCombineRooms)
            {
                if (highlightCombineRoom.Data.Bounds != selectedRoom.Data.Bounds)
                {
                    roomNumbers.AddRange(GetSameCombineLine(highlightCombineRoom).Select(pair => pair.Key).ToList());
                }
            }
            Dictionary<int, System.Windows.Shapes.Path> combineDictionary = this.GetCombineDictionary();
            int roomNumber = this.GetRoomNumber(this.GetRoomSizeForOriginalRect(selectedRoom.Data));
            var markedString = this.ViewModel.Node.GetPropertyValue("roomCombine").ToString();
            string[] combineNumbers = Norvivex.Creator.General.Utility.GetStringEnclosedInBrackets(markedString,new string []{"[", "]"});
            string s = string.Empty;
            // Each bracketed entry of the current roomCombine is rewritten inside braces. In
            // entries whose text contains both the clicked room's number and one of the collected
            // numbers, '+' is replaced by '|'. The result is stored on every room.
            foreach (string val in combineNumbers)
            {
                s += (roomNumbers.Any(number => val.Contains(number.ToString()) && val.Contains(roomNumber.ToString()))) ? "{" + val.Replace('+', '|') + "}" : "{"+ val + "}";
            }
            foreach (CRR crr in CRR.GetCrrsInSameRcGroup(this.ViewModel.Node, true))
            {
                crr.GetProperty("roomCombine").SetValue(s);
            }
        }

        /// <summary>
        /// Releases a room from its outline by emptying combineLinePath; numbers with no room node
        /// are ignored.
        /// </summary>
        private void ClearCombineLinePathProperty(int roomNumber)
        {
            CRR crr = this.ViewModel.Node.GetCrrByRoomNumber(roomNumber);
            if (crr != null)
            {
                crr.GetProperty("combineLinePath").SetValue(string.Empty);
            }
        }

        /// <summary>
        /// 色がハイライトされている部屋はないかどうかを確認し、ハイライトされていたらハイライト色を戻す処理
        /// </summary>
        private void ClearAllHighlight()
        {
            // Resets every highlight on the canvas, comparing colour text rather than brush
            // identity. Anything filled with the combine highlight becomes transparent, and
            // anything with the normal highlight returns to RoomColor.
            foreach (System.Windows.Shapes.Path allCombinedPath in this.combineCanvas.Children.OfType<System.Windows.Shapes.Path>().ToList().Where(path => path.Fill != null && path.Fill.ToString().Equals(RCLayoutControlPanel.HighlightCombineColor.ToString())).ToList())
            {
                allCombinedPath.Fill = Brushes.Transparent;
            }
            foreach (System.Windows.Shapes.Path highlightPath in this.combineCanvas.Children.OfType<System.Windows.Shapes.Path>().ToList().Where(path => path.Fill != null && path.Fill.ToString().Equals(RCLayoutControlPanel.HighlightNomalColor.ToString())).ToList())
            {
                highlightPath.Fill = RCLayoutControlPanel.RoomColor;
            }
        }

        /// <summary>
        /// fillプロパティをクリアする処理
        /// </summary>
        /// <param name="highlightNomalRoom"></param>
        /// <param name="highlightCombineRooms"></param>
        private void ClearAllHighlight(System.Windows.Shapes.Path highlightNomalRoom, List<System.Windows.Shapes.Path> highlightCombineRooms)
        {
            // Targeted reset used after Ctrl actions. Only the given room and outlines are
            // touched, so highlights that the action applied to other members of a group remain.
            if (highlightNomalRoom != null)
            {
                highlightNomalRoom.Fill = RCLayoutControlPanel.RoomColor;
            }
            if (highlightCombineRooms != null)
            {
                foreach (System.Windows.Shapes.Path path in highlightCombineRooms)
                {
                    path.Fill = Brushes.Transparent;
                }
            }
        }

        /// <summary>
        /// A path not found in the room dictionary gives number 0. The next overload then finds no
        /// room node and does nothing.
        /// </summary>
        private void SetCombineLinePathProperty(System.Windows.Shapes.Path path, System.Windows.Shapes.Path combineLinePath)
        {
            int roomNumber = this.ViewModel.Node.RCLayoutWindow.GetRoomNumberForPathDictionary(path);
            this.SetCombineLinePathProperty(roomNumber, combineLinePath);
        }

        private void SetCombineLinePathProperty(int roomNumber, System.Windows.Shapes.Path combineLinePath)
        {
            CRR crr = this.ViewModel.Node.GetCrrByRoomNumber(roomNumber);
            if (crr != null)
            {
                this.SetCombineLinePathProperty(crr, combineLinePath);
            }
        }

        private void SetCombineLinePathProperty(CRR gprc, System.Windows.Shapes.Path combineLinePath)
        {
            if (gprc != null)
            {
                // The outline is stored as the text SerializeRoomState produces for this room.
                // GetCombineDictionary and the click handlers turn it back into a Path with
                // DeserializeRoomState.
                string value = gprc.SerializeRoomState(combineLinePath);
                gprc.GetProperty("combineLinePath").SetValue(value);
            }
        }

        /// <summary>
        /// 壁がクリックされた時に呼ばれ、壁を結合処理、分割処理を行う処理
        /// </summary>
        public void wall_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // Stylus-promoted events are ignored, as in room_MouseDown. The flag enables
            // CreateCombinePropValue for this click. DeleteAloneRoom runs before it, so rooms left
            // alone by a split are stored as plain entries.
            if (e.StylusDevice != null)
                return;

            System.Windows.Shapes.Path selectedWall = (System.Windows.Shapes.Path)sender;
            IsWallMouseDown = true;
            WallMouseDown(selectedWall);
            this.DeleteAloneRoom();
            this.CreateCombinePropValue();
            IsWallMouseDown = false;
        }


        /// <summary>
        /// Toggles a wall. A combine marker (tag "combine") is split; any other wall is merged,
        /// after which all rooms covered by the new outline store the same serialized outline. Both
        /// wall clicks and the replay use this method, so it does not write roomCombine itself.
        /// </summary>
        public void WallMouseDown(System.Windows.Shapes.Path selectedWall)
        {
            // Walls tagged "defaultWall" that are drawn solid cannot be combined and are ignored;
            // dashed default walls may be merged.
            if (selectedWall.Tag.Equals("defaultWall"))
            {
                if (selectedWall.StrokeDashArray.Count < 1)
                {
                    return;
                }
            }
            if (this.IsCombineWall(selectedWall))
            {
                this.DoRoomSplit(selectedWall);
            }
            else
            {
                System.Windows.Shapes.Path combineLine = this.DoRoomCombine(selectedWall);
                // Room numbers come from the outline's own rectangles, so every room it covers is
                // updated, not just the two beside the clicked wall.
                int[] roomNumberCollection = this.GetOriginalRects(combineLine).Select(org => this.ViewModel.Node.RCLayoutWindow.GetRoomNumberForPathDictionary(org)).ToArray();

                // The outline is serialized once, by the first room found, and that text is
                // reused, so every room holds an identical string.
                string combineLineString = string.Empty;
                foreach (int roomNumber in roomNumberCollection)
                {
                    CRR crr = this.ViewModel.Node.GetCrrByRoomNumber(roomNumber);
                    if (crr != null)
                    {
                        if (combineLineString.Equals(string.Empty))
                        {
                            combineLineString = crr.SerializeRoomState(combineLine);
                        }
                        crr.GetProperty("combineLinePath").SetValue(combineLineString);
                    }
                }
                // When a same-colour merge happened, that merge has already run
                // CombineAfterProcessing; otherwise the new outline is post-processed here.
                if (!this.DoAfterCombiningSharedWallPush())
                {
                    this.CombineAfterProcessing(combineLine);
                }
            }

            // Any highlight left over from the merge or split is cleared, since a wall click ends
            // with nothing selected.
            this.ClearAllHighlight();
        }

        /// <summary>
        /// 結合ラインが結合している部屋全てを取得する
        /// </summary>
        private List<KeyValuePair<int, System.Windows.Shapes.Path>> GetAllSameColorCombineLine(System.Windows.Shapes.Path combineLinePath)
        {
            // Returns the whole colour group of an outline. The outline is matched by bounds among
            // the stored outlines, and every room whose outline has the same stroke text is
            // returned with that outline. An outline no room stores gives an empty list.
            List<KeyValuePair<int, System.Windows.Shapes.Path>> retKeyValuePairList = new List<KeyValuePair<int, System.Windows.Shapes.Path>>();
            Dictionary<int, System.Windows.Shapes.Path> combineDictionary = this.GetCombineDictionary();
            //combineLinePathが所属している結合線
            System.Windows.Shapes.Path baseCombineLine = combineDictionary.FirstOrDefault(pair => pair.Value.Data.Bounds == combineLinePath.Data.Bounds).Value;
            if (baseCombineLine != null)
            {
                //同じ結合線の色で結合されている部屋全部【部屋結合線に所属している全ての部屋】
                return combineDictionary.Where(pair => pair.Value.Stroke.ToString().Equals(baseCombineLine.Stroke.ToString())).ToList();
            }
            return new List<KeyValuePair<int, System.Windows.Shapes.Path>>();
        }

        /// <summary>
        /// 部屋結合線に所属している部屋リストから、指定した結合線と同じ領域の部屋だけを取得
        /// </summary>
        /// <param name="combineLinePath"></param>
        /// <returns></returns>
        private List<KeyValuePair<int, System.Windows.Shapes.Path>> GetSameCombineLine(System.Windows.Shapes.Path combineLinePath)
        {
            // Narrows the colour group to the rooms inside this one outline (identical bounds).
            // E.g. rooms 2 and 6 linked by colour in separate outlines: the group of 2's outline
            // is {2, 6}, while this returns {2}.
            List<KeyValuePair<int, System.Windows.Shapes.Path>> retKeyValuePairList = this.GetAllSameColorCombineLine(combineLinePath);
            if (retKeyValuePairList != null)
            {
                //リストアップ
                return (from p in retKeyValuePairList
                        where p.Value.Data.Bounds == combineLinePath.Data.Bounds
                        select p).ToList();
            }
            return new List<KeyValuePair<int, System.Windows.Shapes.Path>>();
        }

        /// <summary>
        /// ノードに保存してある結合に所属している部屋、結合線を辞書情報（リスト）として取得
        /// </summary>
        /// <returns></returns>
        private Dictionary<int, System.Windows.Shapes.Path> GetCombineDictionary()
        {
            // Maps each room number to the canvas outline it currently belongs to, by
            // deserialising the room's combineLinePath and resolving it with GetActualPath. Rooms
            // with an empty property, an unreadable value or no matching canvas outline are left
            // out. Rooms sharing an outline map to the same Path.
            Dictionary<int, System.Windows.Shapes.Path> nowCombine = new Dictionary<int, System.Windows.Shapes.Path>();
            List<CRR> crrs = CRR.GetCrrsInSameRcGroup(this.ViewModel.Node, true);
            crrs.Sort((a, b) => (int)a.GetProperty("roomNumber").GetValue() - (int)b.GetProperty("roomNumber").GetValue());
            foreach (CRR crr in crrs)
            {
                string combineLinePath = crr.GetPropertyValue("combineLinePath").ToString();
                if (!combineLinePath.Equals(string.Empty))
                {
                    System.Windows.Shapes.Path path = crr.DeserializeRoomState(combineLinePath) as System.Windows.Shapes.Path;
                    if (path != null)
                    {
                        System.Windows.Shapes.Path actualPath = this.GetActualPath(path);
                        if (actualPath != null)
                        {
                            nowCombine[(int)crr.GetPropertyValue("roomNumber")] = actualPath;
                        }
                    }
                }
            }
            return nowCombine;
        }

        /// <summary>
        /// 結合線の色ごとに、結合されている部屋番号を取得し返す
        /// </summary>
        /// <returns></returns>
        private Dictionary<string, List<int>> GetSameColorRoomNumbers()
        {
            // Groups room numbers by the stroke text of their stored outline, e.g. "#AARRGGBB" →
            // [2, 6]. Unlike GetCombineDictionary, it does not consult the canvas, so it reflects
            // the stored properties alone.
            Dictionary<string, List<int>> roomNumberCombineDic = new Dictionary<string, List<int>>();
            foreach (CRR crr in CRR.GetCrrsInSameRcGroup(this.ViewModel.Node, true))
            {
                string combineLinePath = crr.GetPropertyValue("combineLinePath").ToString();
                if (!combineLinePath.Equals(string.Empty))
                {
                    System.Windows.Shapes.Path path = crr.DeserializeRoomState(combineLinePath) as System.Windows.Shapes.Path;
                    if (path != null)
                    {
                        if (!roomNumberCombineDic.ContainsKey(path.Stroke.ToString()))
                        {
                            var elements = new List<int>();
                            elements.Add((int)crr.GetPropertyValue("roomNumber"));
                            roomNumberCombineDic.Add(path.Stroke.ToString(), elements);
                        }
                        else
                        {
                            roomNumberCombineDic[path.Stroke.ToString()].Add((int)crr.GetPropertyValue("roomNumber"));
                        }
                    }
                }
            }
            return roomNumberCombineDic;
        }
        #endregion

        /// <summary>
        /// キャンバス上の実際のパスを取得する
        /// </summary>
        private System.Windows.Shapes.Path GetActualPath(System.Windows.Shapes.Path targetPath)
        {
            // 結合されているかどうか
            if (this.IsCombined(targetPath))
            {
                // Finds the canvas path matching a stored or detached path. Outlines are matched
                // by exact bounds first.
                List<System.Windows.Shapes.Path> combinePaths = this.combineCanvas.Children.OfType<System.Windows.Shapes.Path>().ToList().Where(path => this.IsCombined(path)).ToList();
                System.Windows.Shapes.Path actualPath = combinePaths.FirstOrDefault(path => path.Data.Bounds == targetPath.Data.Bounds);
                //単体の時
                if (actualPath == null)
                {
                    // Fallback: match by the integer part of the top-left corner. This tolerates
                    // fractional differences and ignores size, e.g. a stored outline at (10.7,
                    // 41.2) matches a canvas outline at (10.1, 41.9).
                    int tagetX = (int)targetPath.Data.Bounds.Location.X;
                    int tagetY = (int)targetPath.Data.Bounds.Location.Y;
                    return combinePaths.FirstOrDefault(path => (int)path.Data.Bounds.Location.X == tagetX && (int)path.Data.Bounds.Location.Y == tagetY);
                }
                return actualPath;
            }
            else
            {
                // Non-outline paths are matched by exact bounds only; null means no match.
                return this.combineCanvas.Children.OfType<System.Windows.Shapes.Path>().FirstOrDefault(path => path.Data.Bounds == targetPath.Data.Bounds);
            }
        }

        /// <summary>
        /// Returns a wall adjacent to both rooms whose bounds agree on both sides and whose fill is
        /// one of the adjacent colours, or null when there is none.
        /// </summary>
        private System.Windows.Shapes.Path GetCombinedWall(int room_a, int room_b)
        {
            System.Windows.Shapes.Path room_a_path = this.GetRoomPath(room_a);
            System.Windows.Shapes.Path room_b_path = this.GetRoomPath(room_b);
            List<System.Windows.Shapes.Path> adjacentWalls_room1 = this.ViewModel.Node.RCLayoutWindow.GetAdjacentWalls(combineCanvas, room_a_path);
            List<System.Windows.Shapes.Path> adjacentWalls_room2 = this.ViewModel.Node.RCLayoutWindow.GetAdjacentWalls(combineCanvas, room_b_path);
            foreach (System.Windows.Shapes.Path wall1 in adjacentWalls_room1)
            {
                foreach (System.Windows.Shapes.Path wall2 in adjacentWalls_room2)
                {
                    if (wall1.Data.Bounds == wall2.Data.Bounds && this.IsColoring(wall2))
                    {
                        return wall2;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// 壁の線から、結合に使用する壁の領域（長方形）を取得
        /// </summary>
        private System.Windows.Media.RectangleGeometry GetCombineWallSize(System.Windows.Shapes.Path targetWallPath, System.Windows.Media.LineGeometry wallGeo)
        {
            // Turns a wall line into the strip of outline that bridges the two rooms on either
            // side of it.
            System.Windows.Media.RectangleGeometry comboWall = new System.Windows.Media.RectangleGeometry();
            if (RCControlPanel.GetWallType(targetWallPath) == RCControlPanel.WallType.Vertical)
            {
                // Vertical wall: the strip is 15.5 wide, starts 7.5 left of the line, and is 1
                // shorter at each end. E.g. a line at x = 100 from y = 0 to 30 gives (92.5, 1,
                // 15.5, 28).
                comboWall.Rect = new System.Windows.Rect(wallGeo.Bounds.X - RCControlPanel.RoomWidth / 4d, wallGeo.Bounds.Y + 1d, RCControlPanel.RoomWidth / 2d + 0.5, wallGeo.Bounds.Height - 2);
            }
            else
            {
                // Horizontal wall: the strip is 10 high, centred on the line, and 1 shorter at
                // each end. E.g. a line at y = 50 from x = 0 to 30 gives (1, 45, 28, 10).
                comboWall.Rect = new System.Windows.Rect(wallGeo.Bounds.X + 1d, wallGeo.Bounds.Y - RCControlPanel.WallVerticalWidth, wallGeo.Bounds.Width - 2, RCControlPanel.WallVerticalWidth * 2);
            }
            return comboWall;
        }

        /// <summary>
        /// 結合に使用した壁の領域から、元の壁の線を取得
        /// </summary>
        private System.Windows.Media.LineGeometry GetOriginalWallSize(System.Windows.Media.RectangleGeometry combineWall)
        {
            // Rebuilds a wall line from a strip one room long.
            System.Windows.Media.LineGeometry wallGeo = new System.Windows.Media.LineGeometry();
            if (RCControlPanel.GetWallType(combineWall) == RCControlPanel.WallType.Vertical)
            {
                // Vertical strip: the line is placed 7.5 right of the strip's left edge and runs
                // from 1 above it for RoomWidth - 0.5. E.g. the strip (92.5, 1, 15.5, 28) gives x
                // = 100 from y = 0 to 29.5.
                wallGeo.StartPoint = new System.Windows.Point(combineWall.Bounds.X + RCControlPanel.RoomWidth / 4d, combineWall.Bounds.Y - 1d);
                wallGeo.EndPoint = new System.Windows.Point(combineWall.Bounds.X + RCControlPanel.RoomWidth / 4d, (combineWall.Bounds.Y - 1d + RCControlPanel.RoomWidth) - 0.5);
            }
            else
            {
                // Horizontal strip: the line lies 5 below the strip's top and runs from 1 left of
                // it for RoomWidth - 0.5.
                wallGeo.StartPoint = new System.Windows.Point(combineWall.Bounds.X - 1d, combineWall.Bounds.Y + RCControlPanel.WallVerticalWidth);
                wallGeo.EndPoint = new System.Windows.Point((combineWall.Bounds.X - 1d + RCControlPanel.RoomWidth) - 0.5, combineWall.Bounds.Y + RCControlPanel.WallVerticalWidth);
            }
            return wallGeo;
        }

        /// <summary>
        /// 壁を分割する処理
        /// </summary>
        private void DoRoomSplit(System.Windows.Shapes.Path targetWallPath)
        {
            // Split without a preferred side. Where a choice arises, the side holding the
            // lower-numbered room keeps the outline, and no fill is forced.
            DoRoomSplit(targetWallPath, 0, null);
        }

        /// <summary>
        /// Undoes a merge at one combine marker. The outline containing the marker is decomposed,
        /// and Journalizing divides its rectangles into the two sides of the marker's strip. The
        /// case is chosen from how many rectangles each side holds (rectangles exactly 14.5 wide
        /// are not counted) and whether the colour group has further rooms. One side keeps the old
        /// colour; the other is released or gets a new colour.
        /// </summary>
        private void DoRoomSplit(System.Windows.Shapes.Path targetWallPath, int deleteRoomNumber, Brush newFillColor)
        {
            // The shared state is cleared first, because Journalizing and SetSplitList build the
            // two sides from empty lists.
            this.ViewModel.Node.originalRectangleDic.Clear();
            this.splitList1.Clear();
            this.splitList2.Clear();

            System.Windows.Media.LineGeometry wallGeo = targetWallPath.Data as System.Windows.Media.LineGeometry;
            List<System.Windows.Shapes.Path> combineLines = this.combineCanvas.Children.OfType<System.Windows.Shapes.Path>().ToList().Where(path => path.Tag != null && path.Tag.Equals("line")).ToList();
            // The outline to split is the first outline whose geometry intersects the marker's
            // line.
            System.Windows.Shapes.Path combineLine = combineLines.FirstOrDefault(line => line.Data.FillContainsWithDetail(wallGeo) != System.Windows.Media.IntersectionDetail.Empty);
            this.ViewModel.Node.SetOriginalRectangleDictionary(combineLine.Data as System.Windows.Media.CombinedGeometry);
            System.Windows.Media.LineGeometry lineGeometry = (System.Windows.Media.LineGeometry)targetWallPath.Data;
            System.Windows.Media.RectangleGeometry rectWall = GetCombineWallSize(targetWallPath, lineGeometry);
            // After this call, splitList1 and splitList2 hold the rectangles on each side of the
            // strip; both stay empty when fewer than two rooms touch it.
            this.Journalizing(this.ViewModel.Node.originalRectangleDic, rectWall);
            List<KeyValuePair<int, System.Windows.Shapes.Path>> sameLines = this.GetAllSameColorCombineLine(combineLine);
            int selectNumber1 = this.splitList1.Count((System.Windows.Media.Geometry geo) => geo.Bounds.Width != 14.5);
            int selectNumber2 = this.splitList2.Count((System.Windows.Media.Geometry geo) => geo.Bounds.Width != 14.5);

            //結合部分によって結ばれている長方形の壁が部屋なのかどうか
            //小さい方の長方形を壁として認識する処理
            if (selectNumber1 > 0 && selectNumber2 < 1)
            {
                // Only side 1 holds counted rectangles. Side 1 minus the marker's strip becomes
                // the new outline, and rooms on side 2 are released.
                List<System.Windows.Media.Geometry> newOrgList = this.splitList1.Where((System.Windows.Media.Geometry geo) => geo.Bounds != rectWall.Bounds).ToList();
                System.Windows.Shapes.Path comboPath = this.ReplaceNewCombinedLine(combineLine, newOrgList, this.splitList2, targetWallPath);
                this.combineCanvas.Children.Remove(combineLine);
                this.combineCanvas.Children.Remove(targetWallPath);

                // 新しくできた線について、パディングが重なっている範囲を分割する
                PaddingCheckForSplit(comboPath, targetWallPath);
                // Pads now only partly covered by the outline have been cut off by
                // PaddingCheckForSplit. This branch returns without persisting; the click handlers
                // persist afterwards.
                return;
            }
            else
            {
                //ここから、内部部屋分割処理
                int roomNumber1 = this.GetRoomNumber(this.GetRoomSizeForOriginalRect(this.splitList1[0]));
                // Each side is identified by the room number of its first rectangle. sameNumer
                // counts group rooms other than these two, whether linked by colour or elsewhere
                // in the outline.
                int roomNumber2 = this.GetRoomNumber(this.GetRoomSizeForOriginalRect(this.splitList2[0]));
                int sameNumer = sameLines.Where((KeyValuePair<int, System.Windows.Shapes.Path> pair) => pair.Key != roomNumber1 && pair.Key != roomNumber2).Count<KeyValuePair<int, System.Windows.Shapes.Path>>();

                // One room on each side.
                if (selectNumber1 == 1 && selectNumber2 == 1)
                {
                    // The group has further rooms, so one side keeps the old outline and colour.
                    if (sameNumer > 0)
                    {
                        List<System.Windows.Media.Geometry> geoList1 = new List<System.Windows.Media.Geometry>();
                        List<System.Windows.Media.Geometry> geoList2 = new List<System.Windows.Media.Geometry>();
                        // With no room to delete, the side whose first room has the lower number
                        // is kept; otherwise the side without that room is kept. E.g. rooms 3 and
                        // 5 keep 3's side, or 5's side when 3 is the room to delete.
                        if (deleteRoomNumber == 0)
                        {
                            geoList1 = roomNumber1 < roomNumber2 ? this.splitList1 : this.splitList2;
                            geoList2 = roomNumber1 < roomNumber2 ? this.splitList2 : this.splitList1;
                        }
                        else
                        {
                            geoList1 = deleteRoomNumber == roomNumber1 ? this.splitList2 : this.splitList1;
                            geoList2 = deleteRoomNumber == roomNumber1 ? this.splitList1 : this.splitList2;
                        }
                        System.Windows.Shapes.Path combineLine3 = this.ReplaceNewCombinedLine(combineLine, geoList1, geoList2, targetWallPath);
                        if (newFillColor != null)
                        {
                            combineLine3.Fill = newFillColor;
                        }
                    }
                    else
                    {
                        //2部屋だけの結合の場合は、結合線と結合壁を削除する
                        combineCanvas.Children.Remove(combineLine);
                        // With only these two rooms, the outline and the marker are removed and
                        // both rooms released.
                        combineCanvas.Children.Remove(targetWallPath);
                        
                        this.ClearCombineLinePathProperty(roomNumber1);
                        this.ClearCombineLinePathProperty(roomNumber2);
                    }
                }
                else
                {
                    if (selectNumber1 > 1 && selectNumber2 == 1)
                    {
                        // Several rooms on side 1 and one on side 2. When no path other than this
                        // outline has its stroke, the group is just this outline, so side 1 keeps
                        // it and side 2 is released.
                        if (this.combineCanvas.Children.OfType<System.Windows.Shapes.Path>().ToList().Where((System.Windows.Shapes.Path path) => path.Stroke.ToString().Equals(combineLine.Stroke.ToString())).ToList().Count <= 1)
                        {
                            this.ReplaceNewCombinedLine(combineLine, this.splitList1, this.splitList2, targetWallPath);
                        }
                        else
                        {
                            // Otherwise the side holding the higher of the two first-room numbers
                            // is the large area. With two or more rectangles, the large area gets
                            // a new colour while the other side keeps the old one; with fewer, one
                            // side is rebuilt as the outline and the other released.
                            int selectRoomNumber = Math.Max(roomNumber1, roomNumber2);
                            List<int> roomNumbers1 = this.splitList1.Select((System.Windows.Media.Geometry geo) => this.GetRoomNumber(this.GetRoomSizeForOriginalRect(geo))).ToList<int>();
                            List<int> roomNumbers2 = this.splitList2.Select((System.Windows.Media.Geometry geo) => this.GetRoomNumber(this.GetRoomSizeForOriginalRect(geo))).ToList<int>();
                            List<System.Windows.Media.Geometry> largeArea = roomNumbers1.Contains(selectRoomNumber) ? this.splitList1 : this.splitList2;
                            List<System.Windows.Media.Geometry> smallArea = roomNumbers1.Contains(selectRoomNumber) ? this.splitList2 : this.splitList1;
                            if (roomNumbers1.Contains(selectRoomNumber))
                            {
                                if (largeArea.Count >= 2)
                                {
                                    System.Windows.Shapes.Path[] combinePathes = this.SplitNewCombinedLine(combineLine, smallArea, largeArea, targetWallPath);
                                    this.UpdateLinePath(combinePathes);
                                }
                                else
                                {
                                    this.ReplaceNewCombinedLine(combineLine, largeArea, smallArea, targetWallPath);
                                }
                            }
                            else
                            {
                                if (largeArea.Count >= 2)
                                {
                                    System.Windows.Shapes.Path[] combinePathes = this.SplitNewCombinedLine(combineLine, smallArea, largeArea, targetWallPath);
                                    this.UpdateLinePath(combinePathes);
                                }
                                else
                                {
                                    ReplaceNewCombinedLine(combineLine, this.splitList1, this.splitList2, targetWallPath);
                                }
                            }
                        }
                    }
                    else
                    {
                        //数が１かどうかによって処理が違う
                        if (selectNumber1 == 1 && selectNumber2 > 1)
                        {
                            // Mirror case with one room on side 1 and several on side 2. Here room
                            // numbers of 0, which come from strips, are filtered out before the
                            // higher number is looked up.
                            if (this.combineCanvas.Children.OfType<System.Windows.Shapes.Path>().ToList().Where((System.Windows.Shapes.Path path) => path.Stroke.ToString().Equals(combineLine.Stroke.ToString())).ToList().Count <= 1)
                            {
                                this.ReplaceNewCombinedLine(combineLine, this.splitList2, this.splitList1, targetWallPath);
                            }
                            else
                            {
                                int selectRoomNumber = Math.Max(roomNumber1, roomNumber2);
                                List<int> roomNumbers1 = this.splitList1.Select((System.Windows.Media.Geometry geo) => this.GetRoomNumber(this.GetRoomSizeForOriginalRect(geo))).Where((int roomNumber) => roomNumber != 0).ToList<int>();
                                List<int> roomNumbers2 = this.splitList2.Select((System.Windows.Media.Geometry geo) => this.GetRoomNumber(this.GetRoomSizeForOriginalRect(geo))).Where((int roomNumber) => roomNumber != 0).ToList<int>();
                                List<System.Windows.Media.Geometry> largeArea = roomNumbers1.Contains(selectRoomNumber) ? this.splitList1 : this.splitList2;
                                List<System.Windows.Media.Geometry> smallArea = roomNumbers1.Contains(selectRoomNumber) ? this.splitList2 : this.splitList1;
                                if (roomNumbers1.Contains(selectRoomNumber))
                                {
                                    if (largeArea.Count >= 2)
                                    {
                                        System.Windows.Shapes.Path[] combinePathes = this.SplitNewCombinedLine(combineLine, smallArea, largeArea, targetWallPath);
                                        this.UpdateLinePath(combinePathes);
                                    }
                                    else
                                    {
                                        this.ReplaceNewCombinedLine(combineLine, this.splitList2, this.splitList1, targetWallPath);
                                    }
                                }
                                else
                                {
                                    if (largeArea.Count >= 2)
                                    {
                                        System.Windows.Shapes.Path[] combinePathes = this.SplitNewCombinedLine(combineLine, smallArea, largeArea, targetWallPath);
                                        this.UpdateLinePath(combinePathes);
                                    }
                                    else
                                    {
                                        this.ReplaceNewCombinedLine(combineLine, this.splitList2, this.splitList1, targetWallPath);
                                    }
                                }
                            }
                        }
                        else
                        {
                            // Several rooms on both sides, decided by summed areas truncated to
                            // int. When side 2 is larger, it keeps the old colour and side 1 gets
                            // a new one; otherwise the side whose first room has the lower number
                            // keeps it. E.g. areas 1800 and 2700 keep side 2's colour.
                            int area1 = (int)RCControlPanel.GetSumOfColorAreas(this.splitList1);
                            int area2 = (int)RCControlPanel.GetSumOfColorAreas(this.splitList2);
                            System.Windows.Shapes.Path[] combinePathes = null;
                            if (area1 < area2)
                            {
                                combinePathes = this.SplitNewCombinedLine(combineLine, this.splitList2, this.splitList1, targetWallPath);
                            }
                            else
                            {
                                List<System.Windows.Media.Geometry> largeArea = new List<System.Windows.Media.Geometry>();
                                List<System.Windows.Media.Geometry> smallArea = new List<System.Windows.Media.Geometry>();
                                largeArea = roomNumber1 < roomNumber2 ? this.splitList1 : this.splitList2;
                                smallArea = roomNumber1 < roomNumber2 ? this.splitList2 : this.splitList1;
                                combinePathes = this.SplitNewCombinedLine(combineLine, largeArea, smallArea, targetWallPath);
                            }
                            // Writes the two new outlines onto the rooms they cover.
                            this.UpdateLinePath(combinePathes);
                        }
                    }
                }
            }
            // Persists the split when called from a user click; the flag check inside makes this a
            // no-op otherwise.
            this.CreateCombinePropValue();
        }

        /// <summary>
        /// 分割された時、各部屋やリストの保持情報を更新する処理
        /// </summary>
        /// <param name="lines"></param>
        private void UpdateLinePath(System.Windows.Shapes.Path[] lines)
        {
            // Stores the two outlines from SplitNewCombinedLine on the rooms they cover. lines[0]
            // (the old colour) goes to the plain room paths intersecting it and lines[1] (the new
            // colour) likewise, so the array must hold both, in that order.
            List<System.Windows.Shapes.Path> combineRooms1 = this.combineCanvas.Children.OfType<System.Windows.Shapes.Path>().Where((System.Windows.Shapes.Path path) => path.Tag == null && lines[0].Data.FillContainsWithDetail(path.Data) != System.Windows.Media.IntersectionDetail.Empty).ToList<System.Windows.Shapes.Path>();
            List<System.Windows.Shapes.Path> combineRooms2 = this.combineCanvas.Children.OfType<System.Windows.Shapes.Path>().Where((System.Windows.Shapes.Path path) => path.Tag == null && lines[1].Data.FillContainsWithDetail(path.Data) != System.Windows.Media.IntersectionDetail.Empty).ToList<System.Windows.Shapes.Path>();
            foreach (System.Windows.Shapes.Path path in combineRooms1)
            {
                CRR crr = this.ViewModel.Node.GetCrrByRoomNumber(this.GetRoomNumber(path));
                if (crr != null)
                {
                    crr.GetProperty("combineLinePath").SetValue(crr.SerializeRoomState(lines[0]));
                }
            }
            foreach (System.Windows.Shapes.Path path in combineRooms2)
            {
                CRR crr = this.ViewModel.Node.GetCrrByRoomNumber(this.GetRoomNumber(path));
                if (crr != null)
                {
                    crr.GetProperty("combineLinePath").SetValue(crr.SerializeRoomState(lines[1]));
                }
            }
        }

        /// <summary>
        /// 対象となる結合壁が縦長かどうか判断するときに使用
        /// </summary>
        private static bool IsCombinedHorizontal(System.Windows.Shapes.Path tagetWall)
        {
            // True when the strip rectangle is taller than wide. The Data must be a
            // RectangleGeometry, or the cast throws.
            System.Windows.Media.RectangleGeometry wallRect = (System.Windows.Media.RectangleGeometry)tagetWall.Data;
            return wallRect.Bounds.Width < wallRect.Bounds.Height;
        }

        /// <summary>
        /// 選択した結合壁に接している2つの領域から、分割後の領域リストを作成する
        /// </summary>
        private void Journalizing(Dictionary<string, System.Windows.Media.RectangleGeometry> dic, System.Windows.Media.RectangleGeometry selectWall)
        {
            // Seeds the split. The marker's strip is found in the dictionary by bounds, and the
            // room rectangles (not strips) touching it are collected. With at least two, the first
            // seeds splitList1 and the second splitList2 through SetSplitList; with fewer, both
            // lists stay empty.
            System.Windows.Media.RectangleGeometry selectCombineWall = dic.Values.ToList().FirstOrDefault(rec => rec.Bounds == selectWall.Bounds);
            List<System.Windows.Media.RectangleGeometry> areaList = dic.Values.ToList().Where(rec => rec.Bounds != selectCombineWall.Bounds && !IsCombineWall(rec) && selectCombineWall.FillContainsWithDetail(rec) != System.Windows.Media.IntersectionDetail.Empty).ToList();
            if (areaList.Count >= 2)
            {
                this.SetSplitList(selectCombineWall, areaList[0], 1);
                this.SetSplitList(selectCombineWall, areaList[1], 2);
            }
        }

        /// <summary>
        /// 指定された領域の合計を取得
        /// </summary>
        private static double GetSumOfColorAreas(List<System.Windows.Media.Geometry> splitList)
        {
            // Total area of one side, using WPF's Geometry.GetArea; strips count towards the
            // total.
            return splitList.Sum(rec => rec.GetArea());
        }

        /// <summary>
        /// 領域とそれにつながる結合壁・領域を再帰的に辿り、指定された分割リストに挿入する
        /// </summary>
        /// <param name="targetWall"></param>
        /// <param name="targetRoom"></param>
        /// <param name="roomParam"></param>
        private void SetSplitList(System.Windows.Media.RectangleGeometry targetWall, System.Windows.Media.RectangleGeometry targetRoom, int roomParam)
        {
            // 指定したリストと同じものがなければ、リストに挿入する
            if (this.splitList1.Contains(targetRoom) || this.splitList2.Contains(targetRoom)) { return; }

            // Depth-first walk over the outline's rectangles. The room is added to its side, then
            // each strip touching it, other than the strip it was reached through, is added, and
            // every room touching that strip is walked in turn. A room already on either side ends
            // the walk, which stops cycles and keeps rooms from landing on both sides.
            if (roomParam == 1)
            {
                this.splitList1.Add(targetRoom);
            }
            else
            {
                this.splitList2.Add(targetRoom);
            }
            // Both the strips and their rooms are read from the shared originalRectangleDic, which
            // must not be refilled while the walk runs.
            foreach (System.Windows.Media.RectangleGeometry wall in this.ViewModel.Node.originalRectangleDic.Values.ToList().Where(rec => rec.Bounds != targetWall.Bounds
                                                                                                                                          && IsCombineWall(rec)
                                                                                                                                          && targetRoom.FillContainsWithDetail(rec) != System.Windows.Media.IntersectionDetail.Empty))
            {
                if (!object.Equals(wall, targetWall))
                {
                    if (roomParam == 1)
                    {
                        this.splitList1.Add(wall);
                    }
                    else
                    {
                        this.splitList2.Add(wall);
                    }
                    foreach (System.Windows.Media.RectangleGeometry rect in this.ViewModel.Node.originalRectangleDic.Values.ToList().Where(rec => rec.Bounds != targetWall.Bounds
                                                                                                                                          && !IsCombineWall(rec)
                                                                                                                                          && wall.FillContainsWithDetail(rec) != System.Windows.Media.IntersectionDetail.Empty))
                    {
                        if (!object.Equals(rect, targetRoom))
                        {
                            this.SetSplitList(wall, rect, roomParam);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Strip test. Tall rectangles count as strips when narrower than 20 (RoomWidth - 10),
        /// other rectangles when shorter than 20. Vertical strips are 15.5 wide and horizontal ones
        /// 10 high, while shrunk rooms are 27.5 both ways. A square room takes the horizontal test
        /// and, at 27.5 high, is not a strip.
        /// </summary>
        private bool IsCombineWall(System.Windows.Media.RectangleGeometry wall)
        {
            if (RCControlPanel.GetWallType(wall) == RCControlPanel.WallType.Vertical)
            {
                return wall.Bounds.Width < RCControlPanel.RoomWidth - 10d;
            }
            else
            {
                return wall.Bounds.Height < RCControlPanel.RoomWidth - 10d;
            }
        }

        /// <summary>
        /// Expands a shrunk outline rectangle back to room size: 1 left and up, 2.5 wider and
        /// taller. This undoes GetRoomSizeForCombineRect, e.g. (11, 11, 27.5, 27.5) → (10, 10, 30,
        /// 30), which is what the bounds lookups in RoomNumberPathDic compare against.
        /// </summary>
        private System.Windows.Media.RectangleGeometry GetRoomSizeForOriginalRect(System.Windows.Media.Geometry geo)
        {
            System.Windows.Media.RectangleGeometry retRect = new System.Windows.Media.RectangleGeometry();
            retRect.Rect = new System.Windows.Rect(geo.Bounds.X - 1d, geo.Bounds.Y - 1d, geo.Bounds.Width + 2.5d, geo.Bounds.Height + 2.5d);
            return retRect;
        }

        /// <summary>
        /// Shrinks a room by 1 at the top-left and 2.5 in size so that an outline sits inside it,
        /// e.g. (10, 10, 30, 30) → (11, 11, 27.5, 27.5).
        /// </summary>
        private System.Windows.Rect GetRoomSizeForCombineRect(System.Windows.Media.Geometry geo)
        {
            return new System.Windows.Rect(geo.Bounds.X + 1d, geo.Bounds.Y + 1d, geo.Bounds.Width - 2.5d, geo.Bounds.Height - 2.5d);
        }

        /// <summary>
        /// Unions rectangles left to right, ((r0 ∪ r1) ∪ r2) …, rebuilding each from its Bounds.
        /// Non-rectangular input therefore contributes its bounding box, and the result shares no
        /// geometry objects with the input. One element gives a plain rectangle; an empty list
        /// gives null.
        /// </summary>
        private System.Windows.Media.Geometry CreateCombinedGermetry(List<System.Windows.Media.Geometry> geoList)
        {
            System.Windows.Media.Geometry ret = null;
            if (geoList.Count == 1)
            {
                ret = new System.Windows.Media.RectangleGeometry
                {
                    Rect = new System.Windows.Rect(geoList[0].Bounds.X, geoList[0].Bounds.Y, geoList[0].Bounds.Width, geoList[0].Bounds.Height)
                };
            }
            else
            {
                for (int j = 0; j < geoList.Count - 1; j++)
                {
                    if (j == 0)
                    {
                        System.Windows.Media.RectangleGeometry rect1 = new System.Windows.Media.RectangleGeometry
                        {
                            Rect = new System.Windows.Rect(geoList[j].Bounds.X, geoList[j].Bounds.Y, geoList[j].Bounds.Width, geoList[j].Bounds.Height)
                        };
                        System.Windows.Media.RectangleGeometry rect2 = new System.Windows.Media.RectangleGeometry
                        {
                            Rect = new System.Windows.Rect(geoList[j + 1].Bounds.X, geoList[j + 1].Bounds.Y, geoList[j + 1].Bounds.Width, geoList[j + 1].Bounds.Height)
                        };
                        ret = new System.Windows.Media.CombinedGeometry(System.Windows.Media.GeometryCombineMode.Union, rect1, rect2);
                    }
                    else
                    {
                        System.Windows.Media.RectangleGeometry rect2 = new System.Windows.Media.RectangleGeometry
                        {
                            Rect = new System.Windows.Rect(geoList[j + 1].Bounds.X, geoList[j + 1].Bounds.Y, geoList[j + 1].Bounds.Width, geoList[j + 1].Bounds.Height)
                        };
                        ret = new System.Windows.Media.CombinedGeometry(System.Windows.Media.GeometryCombineMode.Union, ret, rect2);
                    }
                }
            }
            return ret;
        }

        /// <summary>
        /// 新しくつくる結合線のプロパティを変更し、領域のみ変えた結合線を更新するような動作を行う処理
        /// </summary>
        /// <param name="oldCombinedLine"></param>
        /// <param name="newCombinedGermetryList"></param>
        /// <param name="clearCombineLinePropertyList"></param>
        /// <param name="targetWallPath"></param>
        /// <returns></returns>
        private System.Windows.Shapes.Path ReplaceNewCombinedLine(System.Windows.Shapes.Path oldCombinedLine, List<System.Windows.Media.Geometry> newCombinedGermetryList, List<System.Windows.Media.Geometry> clearCombineLinePropertyList, System.Windows.Shapes.Path targetWallPath)
        {
            // Swaps an outline for one built from the new list, in the same stroke with a
            // transparent fill. The old outline and the marker are removed from the canvas.
            System.Windows.Media.Geometry geo = this.CreateCombinedGermetry(newCombinedGermetryList);
            System.Windows.Shapes.Path newCombinedLine = new System.Windows.Shapes.Path();
            this.AddCombineLine(newCombinedLine, oldCombinedLine.Stroke, geo);
            this.combineCanvas.Children.Remove(oldCombinedLine);
            if (targetWallPath != null)
            {
                this.combineCanvas.Children.Remove(targetWallPath);
            }
            // Rooms in the clear list are released; strips are skipped, since they belong to no
            // room. Releasing happens before storing, so a room in both lists ends up stored.
            if (clearCombineLinePropertyList != null)
            {
                foreach (System.Windows.Media.Geometry inputGeo in clearCombineLinePropertyList)
                {
                    if (!this.IsCombineWall(inputGeo as System.Windows.Media.RectangleGeometry))
                    {
                        int roomNumber = this.ViewModel.Node.RCLayoutWindow.GetRoomNumberForPathDictionary(this.GetRoomSizeForOriginalRect(inputGeo));
                        this.ClearCombineLinePathProperty(roomNumber);
                    }
                }
            }
            foreach (System.Windows.Media.Geometry s in newCombinedGermetryList)
            {
                System.Windows.Media.RectangleGeometry originalRect = this.GetRoomSizeForOriginalRect(s);
                // Only rectangles that expand to a known room get the new outline; strips give 0
                // and are skipped.
                if (GetRoomNumber(originalRect) != 0)
                {
                    this.SetCombineLinePathProperty(GetRoomNumber(originalRect), newCombinedLine);
                }
            }
            return newCombinedLine;
        }

        /// <summary>
        /// Splits one outline into two. The first list keeps the old stroke. The second gets a
        /// colour chosen after the first new outline is on the canvas, so the old colour is still
        /// in use and cannot be picked. Returns [old colour, new colour]; room properties are not
        /// touched here.
        /// </summary>
        private System.Windows.Shapes.Path[] SplitNewCombinedLine(System.Windows.Shapes.Path combineLine, List<System.Windows.Media.Geometry> originalColorSplit, List<System.Windows.Media.Geometry> newColorSplit2, System.Windows.Shapes.Path targetWallPath)
        {
            Brush strokeColor = combineLine.Stroke;
            System.Windows.Media.Geometry geo1 = this.CreateCombinedGermetry(originalColorSplit);
            System.Windows.Shapes.Path newCombinedLine1 = new System.Windows.Shapes.Path();
            this.combineCanvas.Children.Remove(combineLine);
            this.combineCanvas.Children.Remove(targetWallPath);
            AddCombineLine(newCombinedLine1, strokeColor, geo1);
            System.Windows.Media.Geometry geo2 = this.CreateCombinedGermetry(newColorSplit2);
            System.Windows.Shapes.Path newCombinedLine2 = new System.Windows.Shapes.Path();
            this.AddCombineLine(newCombinedLine2, this.GetUnusedColor(this.combineCanvas, this.ViewModel.Node.AdjacentColors), geo2);
            return new System.Windows.Shapes.Path[]
            {
            newCombinedLine1,
            newCombinedLine2
            };
        }

        /// <summary>
        /// 【壁クリック時】部屋同士を結合させる処理
        /// </summary>
        private System.Windows.Shapes.Path DoRoomCombine(System.Windows.Shapes.Path targetWallPath)
        {
            // Merges the two rooms beside a wall. Fewer than two adjacent shapes means there is
            // nothing to merge, and null is returned.
            List<System.Windows.Shapes.Path> adjacentRooms = this.ViewModel.Node.RCLayoutWindow.GetAdjacentRooms(combineCanvas, targetWallPath);
            if (adjacentRooms.Count < 2)
            {
                return null;
            }

            System.Windows.Shapes.Path combineLine = null;
            // When an outline is among the neighbours, it is discarded and two plain rooms are
            // still required, else null. The first two plain rooms go to DrowColorLine.
            if (adjacentRooms.FirstOrDefault(path => path.Tag != null && path.Tag.Equals("line")) != null)
            {
                adjacentRooms = adjacentRooms.Where(path => path.Tag == null || (path.Tag != null && !path.Tag.Equals("line"))).ToList();
                if (adjacentRooms.Count > 1)
                {
                    combineLine = this.DrowColorLine(adjacentRooms[0], adjacentRooms[1], targetWallPath);
                }
            }
            else
            {
                combineLine = this.DrowColorLine(adjacentRooms[0], adjacentRooms[1], targetWallPath);
            }
            return combineLine;
        }

        /// <summary>
        /// 部屋結合後のパディング処理と結合線プロパティの保存
        /// </summary>
        /// <param name="combineLine"></param>
        private void CombineAfterProcessing(System.Windows.Shapes.Path combineLine)
        {
            // Post-processes a new outline. A Path without Data, such as a freshly created Path,
            // stops at once.
            if (combineLine.Data == null)
                return;
            // Room numbers are read from the outline's rectangles before padding is added.
            // PaddingCheckForCombine may replace the outline with a union that also covers pads.
            List<int> roomNumberCollection = this.GetOriginalRects(combineLine).Select(org => this.ViewModel.Node.RCLayoutWindow.GetRoomNumberForPathDictionary(org)).ToList();
            combineLine = PaddingCheckForCombine(combineLine);
            // An empty result means the outline was not on the canvas and no replacement was
            // added, so nothing is stored.
            if (combineLine.Data == null)
                return;

            // The final outline is serialized once, by the first room, and the same text is stored
            // on each room.
            string combineLineString = string.Empty;
            foreach (int roomNumber in roomNumberCollection)
            {
                CRR crr = this.ViewModel.Node.GetCrrByRoomNumber(roomNumber);
                if (crr != null)
                {
                    if (combineLineString.Equals(string.Empty))
                    {
                        combineLineString = crr.SerializeRoomState(combineLine);
                    }
                    crr.GetProperty("combineLinePath").SetValue(combineLineString);
                }
            }
        }

        /// <summary>
        /// 部屋結合時に隣接するパディングをリストに追加しておく処理
        /// </summary>
        private void SedAdjacentPadding()
        {
            // Finds pads next to rooms. Each pad, grown by 5 on every side, is tested against each
            // room, and a pad is recorded on its first hit.
            var collaboPadAll = combineCanvas.Children.OfType<Path>().ToList().Where(path => path.Tag != null && path.Tag.Equals("pad")).ToList();
            var tmpReturn = new Dictionary<Path, KeyValuePair<int, Path>>();
            foreach (System.Windows.Shapes.Path orgRoom in this.ViewModel.Node.RCLayoutWindow.RoomNumberPathDic.Keys)
            {
                foreach (var item in collaboPadAll)
                {
                    if (!tmpReturn.ContainsKey(item))
                    {
                        var pad = GetPaddingSizeForCombine(item);
                        if (((System.Windows.Media.RectangleGeometry)pad.Data).FillContainsWithDetail(orgRoom.Data) != System.Windows.Media.IntersectionDetail.Empty)
                        {
                            var roomNumber = this.ViewModel.Node.RCLayoutWindow.GetRoomNumberForPathDictionary(orgRoom);
                            tmpReturn.Add(item, new KeyValuePair<int, Path>(roomNumber, orgRoom));
                        }
                    }
                }
            }

            // AdjacentPaddings is replaced only when at least one pad was found; otherwise the
            // previous list remains.
            if (tmpReturn.Count > 0)
            {
                AdjacentPaddings = tmpReturn.Keys.ToList();
            }
        }

        /// <summary>
        /// パディングの処理
        /// </summary>
        private System.Windows.Shapes.Path PaddingCheckForCombine(System.Windows.Shapes.Path combineLine)
        {
            // A pad is absorbed into a new outline when four probes all intersect it. The pad is
            // moved with the SlidePad helpers and tested between moves. The calls are balanced,
            // with two of each direction.
            System.Windows.Shapes.Path retPadding = combineLine;
            List<System.Windows.Media.IntersectionDetail> details = new List<System.Windows.Media.IntersectionDetail>();
            List<System.Windows.Shapes.Path> addPads = new List<System.Windows.Shapes.Path>();
            foreach (System.Windows.Shapes.Path combinedPath in AdjacentPaddings)
            {
                details.Clear();
                System.Windows.Media.RectangleGeometry pad = (System.Windows.Media.RectangleGeometry)combinedPath.Data;
                RCLayoutControlPanel.SlidePadToUp(combinedPath);
                details.Add(pad.FillContainsWithDetail(combineLine.Data));
                RCLayoutControlPanel.SlidePadToDown(combinedPath);
                RCLayoutControlPanel.SlidePadToLeft(combinedPath);
                details.Add(pad.FillContainsWithDetail(combineLine.Data));
                RCLayoutControlPanel.SlidePadToRight(combinedPath);
                RCLayoutControlPanel.SlidePadToDown(combinedPath);
                details.Add(pad.FillContainsWithDetail(combineLine.Data));
                RCLayoutControlPanel.SlidePadToUp(combinedPath);
                RCLayoutControlPanel.SlidePadToRight(combinedPath);
                details.Add(pad.FillContainsWithDetail(combineLine.Data));
                RCLayoutControlPanel.SlidePadToLeft(combinedPath);
                // A single probe with no intersection keeps the pad out of the outline.
                if (!details.Contains(System.Windows.Media.IntersectionDetail.Empty))
                {
                    addPads.Add(combinedPath);
                }
            }
            if (addPads.Count > 0)
            {
                // Each absorbed pad's grown rectangle is unioned into the outline geometry.
                System.Windows.Media.Geometry combineLineData = combineLine.Data;
                foreach (var path in addPads)
                {
                    System.Windows.Shapes.Path combinePadding = this.GetPaddingSizeForCombine(path);
                    combineLineData = new System.Windows.Media.CombinedGeometry(System.Windows.Media.GeometryCombineMode.Union, combineLineData, combinePadding.Data);
                }


                retPadding = new System.Windows.Shapes.Path();
                // The replacement is added only when removing the old outline changed the child
                // count, i.e. the old outline was on the canvas. Otherwise the returned Path has
                // no Data, and CombineAfterProcessing stops.
                var tmpCount = combineCanvas.Children.Count;
                this.combineCanvas.Children.Remove(combineLine);
                var newCount = combineCanvas.Children.Count;
                if (tmpCount != newCount)
                {
                    AddCombineLine(retPadding, combineLine.Stroke, combineLine.Fill, combineLineData);
                }
            }
            return retPadding;
        }

        /// <summary>
        /// 結合線にパディングの領域を加えた結合線に置き換える
        /// </summary>
        private void AddPadding(System.Windows.Shapes.Path combineLine, List<System.Windows.Shapes.Path> addPads)
        {
            // The same union as in PaddingCheckForCombine, but unconditional. The new outline
            // keeps a transparent fill and is added before the old one is removed.
            System.Windows.Shapes.Path combinedPath = new System.Windows.Shapes.Path();

            System.Windows.Media.Geometry combineLineData = combineLine.Data;
            foreach (var path in addPads)
            {
                System.Windows.Shapes.Path combinePadding = this.GetPaddingSizeForCombine(path);
                combineLineData = new System.Windows.Media.CombinedGeometry(System.Windows.Media.GeometryCombineMode.Union, combineLineData, combinePadding.Data);
            }
            AddCombineLine(combinedPath, combineLine.Stroke, combineLineData);
            this.combineCanvas.Children.Remove(combineLine);
        }

        /// <summary>
        /// 結合用に一回り大きくしたパディングを作成する
        /// </summary>
        private System.Windows.Shapes.Path GetPaddingSizeForCombine(System.Windows.Shapes.Path orgPad)
        {
            // Grows a pad by 5 (WallVerticalWidth) on each side, e.g. (100, 50, 10, 10) → (95, 45,
            // 20, 20), and builds it through RCLayoutWindow.CreateRoom with the pad's fill. The
            // Data must be a RectangleGeometry.
            System.Windows.Media.RectangleGeometry padRect = orgPad.Data as System.Windows.Media.RectangleGeometry;
            return this.ViewModel.Node.RCLayoutWindow.CreateRoom(
                padRect.Bounds.X - RCControlPanel.WallVerticalWidth,
                padRect.Bounds.Y - RCControlPanel.WallVerticalWidth,
                padRect.Bounds.Width + RCControlPanel.WallVerticalWidth * 2,
                padRect.Bounds.Height + RCControlPanel.WallVerticalWidth * 2,
                orgPad.Fill,
                false);
        }

        /// <summary>
        /// 分割時のパディング処理
        /// </summary>
        private void PaddingCheckForSplit(System.Windows.Shapes.Path combineLine, System.Windows.Shapes.Path targetWall)
        {
            // Counterpart of the combine check for an outline that was just shrunk by a split.
            // Shared state is cleared, and the outline is decomposed into originalRectangleDic.
            this.ViewModel.Node.originalRectangleDic.Clear();
            this.splitList1.Clear();
            this.splitList2.Clear();

            this.ViewModel.Node.SetOriginalRectangleDictionary(combineLine.Data as System.Windows.Media.CombinedGeometry);
            // Only pads that intersect the outline are checked.
            List<System.Windows.Shapes.Path> pads = this.combineCanvas.Children.OfType<System.Windows.Shapes.Path>().ToList().Where((System.Windows.Shapes.Path path) => path.Tag != null && path.Tag.Equals("pad")).ToList().Where((System.Windows.Shapes.Path pad) => combineLine.Data.FillContainsWithDetail(pad.Data) != System.Windows.Media.IntersectionDetail.Empty).ToList<System.Windows.Shapes.Path>();
            List<System.Windows.Media.IntersectionDetail> details = new List<System.Windows.Media.IntersectionDetail>();
            foreach (System.Windows.Shapes.Path pad in pads)
            {
                details.Clear();
                System.Windows.Media.RectangleGeometry padding = (System.Windows.Media.RectangleGeometry)pad.Data;
                RCLayoutControlPanel.SlidePadToUp(pad);
                details.Add(padding.FillContainsWithDetail(combineLine.Data));
                RCLayoutControlPanel.SlidePadToDown(pad);
                RCLayoutControlPanel.SlidePadToLeft(pad);
                details.Add(padding.FillContainsWithDetail(combineLine.Data));
                RCLayoutControlPanel.SlidePadToRight(pad);
                RCLayoutControlPanel.SlidePadToDown(pad);
                details.Add(padding.FillContainsWithDetail(combineLine.Data));
                RCLayoutControlPanel.SlidePadToUp(pad);
                RCLayoutControlPanel.SlidePadToRight(pad);
                details.Add(padding.FillContainsWithDetail(combineLine.Data));
                RCLayoutControlPanel.SlidePadToLeft(pad);
                // A pad failing any of the four probes is cut out: its grown rectangle, found
                // among the outline's rectangles by bounds, goes to splitList2.
                if (details.Contains(System.Windows.Media.IntersectionDetail.Empty))
                {
                    System.Windows.Shapes.Path combinePadding = this.GetPaddingSizeForCombine(pad);

                    System.Windows.Media.RectangleGeometry paddingGeo = this.ViewModel.Node.originalRectangleDic.Values.ToList().FirstOrDefault((System.Windows.Media.RectangleGeometry value) => value.Bounds == combinePadding.Data.Bounds);
                    this.splitList2.Add(paddingGeo);
                }
            }
            // Every other rectangle except the marker's strip stays in the outline, which is
            // rebuilt from splitList1.
            foreach (System.Windows.Media.RectangleGeometry rect in this.ViewModel.Node.originalRectangleDic.Values)
            {
                System.Windows.Media.RectangleGeometry comboWall = this.GetCombineWallSize(targetWall, targetWall.Data as System.Windows.Media.LineGeometry);
                if (!this.splitList2.Contains(rect) && comboWall.Bounds != rect.Bounds)
                {
                    this.splitList1.Add(rect);
                }
            }
            this.ReplaceNewCombinedLine(combineLine, this.splitList1, this.splitList2, targetWall);
        }

        /// <summary>
        /// 1部屋だけになった結合線を削除する処理
        /// </summary>
        private void DeleteAloneRoom()
        {
            //保存してある辞書情報を使い、1部屋だけの結合線があればその線を削除し、結合情報を削除
            foreach (KeyValuePair<string, List<int>> pair in this.GetSameColorRoomNumbers())
            {
                // A colour group with a single room is not a combine. The first canvas path with
                // that stroke text is removed and the room's property cleared. This runs after
                // each click, before the properties are written to roomCombine.
                if (pair.Value.Count == 1)
                {
                    System.Windows.Shapes.Path deletePath = this.combineCanvas.Children.OfType<System.Windows.Shapes.Path>().FirstOrDefault((System.Windows.Shapes.Path path) => path.Stroke != null && path.Stroke.ToString().Equals(pair.Key));
                    if (deletePath != null)
                    {
                        this.combineCanvas.Children.Remove(deletePath);
                        this.ClearCombineLinePathProperty(pair.Value[0]);
                    }
                }
            }
        }

        /// <summary>
        /// 壁の種類
        /// </summary>
        enum WallType { Horizontal, Vertical };

        /// <summary>
        /// 壁の種類を取得する関数
        /// </summary>
        private static WallType GetWallType(System.Windows.Shapes.Path wallPath)
        {
            // Works only for walls whose Data is a LineGeometry; any other Data makes the cast
            // give null and the access throw.
            return GetWallType(wallPath.Data as System.Windows.Media.LineGeometry);
        }

        /// <summary>
        /// A line whose start and end share the same X is vertical; every other line counts as
        /// horizontal.
        /// </summary>
        private static WallType GetWallType(System.Windows.Media.LineGeometry wallGeo)
        {
            if (wallGeo.StartPoint.X == wallGeo.EndPoint.X)
            {
                return WallType.Vertical;
            }
            return WallType.Horizontal;
        }

        /// <summary>
        /// A strip taller than wide is vertical; a square counts as horizontal.
        /// </summary>
        private static WallType GetWallType(System.Windows.Media.RectangleGeometry rect)
        {
            if (rect.Bounds.Height > rect.Bounds.Width)
            {
                return WallType.Vertical;
            }
            return WallType.Horizontal;
        }

        /// <summary>
        /// 部屋結合線を引く
        /// </summary>
        /// <param name="roomPath"></param>
        /// <param name="combineLineColor"></param>
        /// <returns></returns>
        private System.Windows.Shapes.Path DrowColorLine(System.Windows.Shapes.Path roomPath, System.Windows.Media.Brush combineLineColor)
        {
            // Outline around a single plain room: the room's rectangle is shrunk by
            // GetRoomSizeForCombineRect and added to the canvas in the given stroke. The room's
            // Data must be a RectangleGeometry.
            System.Windows.Shapes.Path combineLine = new System.Windows.Shapes.Path();
            System.Windows.Media.RectangleGeometry rect = (System.Windows.Media.RectangleGeometry)roomPath.Data;
            System.Windows.Media.RectangleGeometry combineRect = new System.Windows.Media.RectangleGeometry();
            combineRect.Rect = this.GetRoomSizeForCombineRect(rect);
            this.AddCombineLine(combineLine, combineLineColor, combineRect);
            return combineLine;
        }

        /// <summary>
        /// 2部屋をつなげるパスを描く
        /// </summary>
        /// <param name="roomPath1"></param>
        /// <param name="roomPath2"></param>
        /// <param name="selectedWallPath"></param>
        /// <returns></returns>
        private System.Windows.Shapes.Path DrowColorLine(System.Windows.Shapes.Path roomPath1, System.Windows.Shapes.Path roomPath2, System.Windows.Shapes.Path selectedWallPath)
        {
            // 選択した壁を取得 ---
            System.Windows.Media.LineGeometry selectedWallGeo = (System.Windows.Media.LineGeometry)selectedWallPath.Data;
            // Builds the merged outline of two rooms across a wall. Which rooms already have a
            // stored outline selects the case: neither, both, only the first, or only the second.
            // The wall's strip is unioned between the rooms, other walls they share get strips and
            // combine markers, and the clicked wall gets a combine marker in every case.
            System.Windows.Media.RectangleGeometry roundedWall = this.GetCombineWallSize(selectedWallPath, selectedWallGeo);
            System.Windows.Media.CombinedGeometry combinedRoom;
            System.Windows.Media.CombinedGeometry combinedAll = null;
            // ---
            System.Windows.Shapes.Path combineLinePath = new System.Windows.Shapes.Path();
            System.Windows.Media.LineGeometry combineWall = new System.Windows.Media.LineGeometry();
            System.Windows.Shapes.Path combineWallPath = new System.Windows.Shapes.Path();
            // A fresh colour is picked up front for the case where neither room has an outline;
            // the other cases replace it with an existing outline's stroke.
            System.Windows.Media.Brush anotherColorCandidate = this.GetUnusedColor(this.combineCanvas, this.ViewModel.Node.AdjacentColors);
            int actualRoomNumber1 = this.GetRoomNumber(roomPath1);
            int actualRoomNumber2 = this.GetRoomNumber(roomPath2);
            CRR crr1 = this.ViewModel.Node.GetCrrByRoomNumber(actualRoomNumber1);
            CRR crr2 = this.ViewModel.Node.GetCrrByRoomNumber(actualRoomNumber2);
            string combineLinePathCollection1 = crr1.GetPropertyValue("combineLinePath").ToString();
            string combineLinePathCollection2 = crr2.GetPropertyValue("combineLinePath").ToString();
            // Each room's current outline comes from its stored property, resolved to the canvas
            // path; a room without one is treated as plain.
            System.Windows.Shapes.Path nowLine1 = null, nowLine2 = null;
            if (!combineLinePathCollection1.Equals(string.Empty))
            {
                nowLine1 = this.GetActualPath((System.Windows.Shapes.Path)crr1.DeserializeRoomState(combineLinePathCollection1));
            }
            if (!combineLinePathCollection2.Equals(string.Empty))
            {
                nowLine2 = this.GetActualPath((System.Windows.Shapes.Path)crr2.DeserializeRoomState(combineLinePathCollection2));
            }
            bool noLine1 = nowLine1 == null;
            bool noLine2 = nowLine2 == null;
            // Neither room is combined. The shrunk room 1, the wall strip, strips for any other
            // dashed walls the rooms share, and the shrunk room 2 are unioned into one outline in
            // the fresh colour.
            if (noLine1 & noLine2)
            {
                System.Windows.Media.RectangleGeometry rect1 = (System.Windows.Media.RectangleGeometry)roomPath1.Data;
                System.Windows.Media.RectangleGeometry rect2 = (System.Windows.Media.RectangleGeometry)roomPath2.Data;
                System.Windows.Media.RectangleGeometry comboRoom1 = new System.Windows.Media.RectangleGeometry();
                System.Windows.Media.RectangleGeometry comboRoom2 = new System.Windows.Media.RectangleGeometry();
                comboRoom1.Rect = this.GetRoomSizeForCombineRect(rect1);
                comboRoom2.Rect = this.GetRoomSizeForCombineRect(rect2);
                combinedRoom = new System.Windows.Media.CombinedGeometry(System.Windows.Media.GeometryCombineMode.Union, comboRoom1, roundedWall);
                // 2つの部屋が結合されていないため、２つの部屋の間に選択した壁以外の共有壁がある場合は
                // その壁の数分、結合壁を追加して領域に加える
                foreach (System.Windows.Shapes.Path wall in GetSharedWalls(roomPath1, roomPath2, true).Where(wall => wall.Data.Bounds != selectedWallPath.Data.Bounds))
                {
                    // Each further shared wall also gets a combine marker, so it can later be
                    // clicked to split.
                    System.Windows.Shapes.Path combinedWallPath = new System.Windows.Shapes.Path();
                    System.Windows.Media.LineGeometry combinedWall = new System.Windows.Media.LineGeometry();
                    AddCombineWall(combinedWall, wall.Data as System.Windows.Media.LineGeometry, combinedWallPath);
                    System.Windows.Media.RectangleGeometry wallRect = this.GetCombineWallSize(wall, wall.Data as System.Windows.Media.LineGeometry);
                    combinedRoom = new System.Windows.Media.CombinedGeometry(System.Windows.Media.GeometryCombineMode.Union, combinedRoom, wallRect);
                }
                combinedAll = new System.Windows.Media.CombinedGeometry(System.Windows.Media.GeometryCombineMode.Union, combinedRoom, comboRoom2);
                this.AddCombineLine(combineLinePath, anotherColorCandidate, combinedAll);
                this.AddCombineWall(combineWall, selectedWallGeo, combineWallPath);
            }
            else if (!noLine1 && !noLine2)
            {
                // Both rooms are already combined. The merged group takes the first palette colour
                // used by either outline (priolColor). priolastColor, the last such colour, is
                // used only to collect further outlines of either colour.
                System.Windows.Media.Geometry RoomGeo1 = nowLine1.Data;
                System.Windows.Media.Geometry RoomGeo2 = nowLine2.Data;

                System.Windows.Media.Brush priolColor = GetPriorityColor(new List<Path>() { nowLine1, nowLine2 }, true);
                System.Windows.Media.Brush priolastColor =  GetPriorityColor(new List<Path>() { nowLine1, nowLine2 }, false);
                anotherColorCandidate = priolColor;
                // Rooms inside one outline just gain the strip.
                if (RoomGeo1.Equals(RoomGeo2))
                {
                    //同じ結合線の部屋同士
                    combinedAll = new System.Windows.Media.CombinedGeometry(System.Windows.Media.GeometryCombineMode.Union, RoomGeo1, roundedWall);
                }
                else
                {
                    //別々の結合線の部屋同士
                    combinedAll = new System.Windows.Media.CombinedGeometry(System.Windows.Media.GeometryCombineMode.Union, nowLine1.Data, roundedWall);
                    // Rooms in different outlines: both outlines, the strip, and strips for their
                    // other shared walls are unioned.
                    foreach (System.Windows.Shapes.Path sharedWall in GetSharedWalls(nowLine1, nowLine2, true).Where(wall => wall.Data.Bounds != selectedWallPath.Data.Bounds))
                    {
                        System.Windows.Shapes.Path combinedWallPath = new System.Windows.Shapes.Path();
                        System.Windows.Media.LineGeometry combinedWall = new System.Windows.Media.LineGeometry();
                        AddCombineWall(combinedWall, sharedWall.Data as System.Windows.Media.LineGeometry, combinedWallPath);
                        System.Windows.Media.RectangleGeometry wallRect = this.GetCombineWallSize(sharedWall, sharedWall.Data as System.Windows.Media.LineGeometry);
                        combinedAll = new System.Windows.Media.CombinedGeometry(System.Windows.Media.GeometryCombineMode.Union, combinedAll, wallRect);

                    }
                    combinedAll = new System.Windows.Media.CombinedGeometry(System.Windows.Media.GeometryCombineMode.Union, combinedAll, RoomGeo2);

                    // All other outlines of both colour groups, except those with room 2's outline
                    // bounds, are repainted in the kept colour and stored again.
                    foreach (KeyValuePair<int, System.Windows.Shapes.Path> combineLine in this.GetAllSameColorCombineLine(nowLine1))
                    {
                        if (combineLine.Value.Data.Bounds != nowLine2.Data.Bounds)
                        {
                            combineLine.Value.Stroke = anotherColorCandidate;
                            this.SetCombineLinePathProperty(combineLine.Key, combineLine.Value);
                        }
                    }
                    foreach (KeyValuePair<int, System.Windows.Shapes.Path> combineLine in this.GetAllSameColorCombineLine(nowLine2))
                    {
                        if (combineLine.Value.Data.Bounds != nowLine2.Data.Bounds)
                        {
                            combineLine.Value.Stroke = anotherColorCandidate;
                            this.SetCombineLinePathProperty(combineLine.Key, combineLine.Value);
                        }
                    }
                }
                // The path is set up as AddCombineLine would set it up, but it is not added yet;
                // it is added once the extra walls are known.
                combineLinePath.Tag = "line";
                combineLinePath.Fill = anotherColorCandidate;
                combineLinePath.Stroke = anotherColorCandidate;
                combineLinePath.StrokeThickness = 3d;
                combineLinePath.Data = combinedAll;
                combineLinePath.SetValue(Panel.ZIndexProperty, 3);
                combineLinePath.MouseDown -= this.room_MouseDown;
                combineLinePath.MouseDown += this.room_MouseDown;

                // 壁をクリックした後に主線を伸ばすようにする処理
                List<System.Windows.Shapes.Path> adjacentWalls2 = this.ViewModel.Node.RCLayoutWindow.GetAdjacentWalls(combineCanvas, roomPath2).Where(wall => wall.StrokeDashArray.Count > 0 && wall.Data.Bounds != selectedWallPath.Data.Bounds).ToList();
                // The canvas copy of room 1's old outline is removed before the search for walls
                // inside the new outline.
                System.Windows.Shapes.Path actualPath1 = this.combineCanvas.Children.OfType<System.Windows.Shapes.Path>().ToList().Where(path => path.Tag != null && path.Tag.Equals("line")).ToList().FirstOrDefault(line => line.Data.Bounds == nowLine1.Data.Bounds);
                if (actualPath1 != null)
                {
                    this.combineCanvas.Children.Remove(actualPath1);
                }

                // 見つかった壁を区別し、結合されている部屋を全て見つける
                List<System.Windows.Shapes.Path> orgCombineLine = new List<System.Windows.Shapes.Path>() { combineLinePath };
                // A dashed wall of room 2 is absorbed when the lookup against the new outline
                // alone returns two entries with identical bounds and stroke, meaning the wall
                // lies inside the outline. It gets a strip and a combine marker.
                foreach (System.Windows.Shapes.Path controlWall in adjacentWalls2)
                {
                    List<System.Windows.Shapes.Path> findRoomEachOther = this.ViewModel.Node.RCLayoutWindow.GetAdjacentRooms(orgCombineLine, controlWall);
                    if (findRoomEachOther.Count > 1
                        && findRoomEachOther[0].Data.Bounds == findRoomEachOther[1].Data.Bounds
                        && findRoomEachOther[0].Stroke.ToString().Equals(findRoomEachOther[1].Stroke.ToString()))
                    {
                        combinedAll = new System.Windows.Media.CombinedGeometry(System.Windows.Media.GeometryCombineMode.Union, combinedAll, this.GetCombineWallSize(controlWall, controlWall.Data as System.Windows.Media.LineGeometry));
                        System.Windows.Shapes.Path combinedWallPath = new System.Windows.Shapes.Path();
                        System.Windows.Media.LineGeometry combinedWall = new System.Windows.Media.LineGeometry();
                        AddCombineWall(combinedWall, controlWall.Data as System.Windows.Media.LineGeometry, combinedWallPath);
                    }
                }
                AddCombineLine(combineLinePath, anotherColorCandidate, combinedAll);
                AddCombineWall(combineWall, selectedWallGeo, combineWallPath);

                //古い結合線を削除
                System.Windows.Shapes.Path nowLinePath1 = nowLine1.Stroke == priolColor ? nowLine1 : nowLine2;
                System.Windows.Shapes.Path nowLinePath2 = nowLine1.Stroke != priolColor ? nowLine1 : nowLine2;
                // Both old outlines are removed from the canvas.
                combineCanvas.Children.Remove(nowLinePath1);
                combineCanvas.Children.Remove(nowLinePath2);

                //結合先の最終線を描く
                List<System.Windows.Media.Brush> combineColors = new List<Brush>() { priolColor, priolastColor };
                // The outline is then grown over every outline of either colour that can be
                // reached through dashed walls.
                List<System.Windows.Shapes.Path> RemovePaths = new List<Path>();
                System.Windows.Shapes.Path basePath = combineCanvas.Children.OfType<Path>().FirstOrDefault(path => path.Data.Bounds == combineLinePath.Data.Bounds);
                System.Windows.Media.Geometry lastGeo = basePath.Data;
                // FindCombinePath returns the walls and outlines reached. Walls become strips plus
                // combine markers; outlines are unioned in and removed.
                RemovePaths = FindCombinePath(basePath, combineColors, RemovePaths);

                foreach (Path rePath in RemovePaths)
                {
                    if (rePath.Data is System.Windows.Media.LineGeometry)
                    {
                        System.Windows.Shapes.Path removeWall = new System.Windows.Shapes.Path();
                        System.Windows.Media.LineGeometry orgWall = new System.Windows.Media.LineGeometry();
                        AddCombineWall(orgWall, rePath.Data as System.Windows.Media.LineGeometry, removeWall);
                    }

                    if (rePath.Data is System.Windows.Media.LineGeometry)
                    {
                        System.Windows.Media.RectangleGeometry comboWall = this.GetCombineWallSize(rePath, rePath.Data as System.Windows.Media.LineGeometry);

                        lastGeo = new System.Windows.Media.CombinedGeometry(System.Windows.Media.GeometryCombineMode.Union, lastGeo, comboWall);
                    }
                    else 
                    {
                        lastGeo = new System.Windows.Media.CombinedGeometry(System.Windows.Media.GeometryCombineMode.Union, lastGeo, rePath.Data);
                        combineCanvas.Children.Remove(rePath);
                    }
                    
                }
                // The outline is removed and added again with the final geometry, because
                // AddCombineLine adds to the canvas and a WPF element cannot be added while it is
                // still a child there.
                combineCanvas.Children.Remove(combineLinePath);
                AddCombineLine(combineLinePath, anotherColorCandidate, lastGeo);
            }
            else if (!noLine1)
            {
                // Only room 1 is combined. Room 1's outline, the strip and the shrunk room 2 are
                // unioned, in room 1's colour.
                System.Windows.Media.Geometry firstRoomGeo = nowLine1.Data;
                System.Windows.Media.RectangleGeometry rect2 = (System.Windows.Media.RectangleGeometry)roomPath2.Data;
                System.Windows.Media.RectangleGeometry comboRoom2 = new System.Windows.Media.RectangleGeometry();
                comboRoom2.Rect = this.GetRoomSizeForCombineRect(rect2);
                combinedRoom = new System.Windows.Media.CombinedGeometry(System.Windows.Media.GeometryCombineMode.Union, firstRoomGeo, roundedWall);
                combinedAll = new System.Windows.Media.CombinedGeometry(System.Windows.Media.GeometryCombineMode.Union, combinedRoom, comboRoom2);
                anotherColorCandidate = nowLine1.Stroke;
                combineLinePath.Tag = "line";
                combineLinePath.Fill = anotherColorCandidate;
                combineLinePath.Stroke = anotherColorCandidate;
                combineLinePath.StrokeThickness = 3d;
                combineLinePath.Data = combinedAll;
                combineLinePath.SetValue(Panel.ZIndexProperty, 3);
                combineLinePath.MouseDown -= this.room_MouseDown;
                combineLinePath.MouseDown += this.room_MouseDown;
                #region 選択した部屋を結合しているnowLine1と接している部屋があったら
                // 上記同様
                List<System.Windows.Shapes.Path> adjacentWalls = this.ViewModel.Node.RCLayoutWindow.GetAdjacentWalls(combineCanvas, roomPath2).Where(wall => wall.StrokeDashArray.Count > 0 && wall.Data.Bounds != selectedWallPath.Data.Bounds).ToList();
                // Room 1's old outline is removed before the new one is added, and room 2's dashed
                // walls inside the new outline are absorbed as in the previous case.
                System.Windows.Shapes.Path nowActualPath1 = this.combineCanvas.Children.OfType<System.Windows.Shapes.Path>().ToList().Where(path => path.Tag != null && path.Tag.Equals("line")).ToList().FirstOrDefault(line => line.Data.Bounds == nowLine1.Data.Bounds);
                if (nowActualPath1 != null)
                {
                    this.combineCanvas.Children.Remove(nowActualPath1);
                }
                List<System.Windows.Shapes.Path> orgCombineLine = new List<System.Windows.Shapes.Path>() { combineLinePath };
                foreach (System.Windows.Shapes.Path controlWall in adjacentWalls)
                {
                    List<System.Windows.Shapes.Path> findRoomEachOther = this.ViewModel.Node.RCLayoutWindow.GetAdjacentRooms(orgCombineLine, controlWall);
                    if (findRoomEachOther.Count > 1
                        && findRoomEachOther[0].Data.Bounds == findRoomEachOther[1].Data.Bounds
                        && findRoomEachOther[0].Stroke.ToString().Equals(findRoomEachOther[1].Stroke.ToString()))
                    {
                        combinedAll = new System.Windows.Media.CombinedGeometry(System.Windows.Media.GeometryCombineMode.Union, combinedAll, this.GetCombineWallSize(controlWall, controlWall.Data as System.Windows.Media.LineGeometry));
                        System.Windows.Shapes.Path combinedWallPath = new System.Windows.Shapes.Path();
                        System.Windows.Media.LineGeometry combinedWall = new System.Windows.Media.LineGeometry();
                        AddCombineWall(combinedWall, controlWall.Data as System.Windows.Media.LineGeometry, combinedWallPath);
                    }
                }
                AddCombineLine(combineLinePath, anotherColorCandidate, combinedAll);
                AddCombineWall(combineWall, selectedWallGeo, combineWallPath);
                #endregion
            }
            else
            {
                // Only room 2 is combined. This mirrors the previous case, taking room 2's colour,
                // and removes room 2's old outline at the end.
                System.Windows.Media.RectangleGeometry firstRect = (System.Windows.Media.RectangleGeometry)roomPath1.Data;
                System.Windows.Media.Geometry secondRoomGeo = nowLine2.Data;
                System.Windows.Media.RectangleGeometry comboRoom2 = new System.Windows.Media.RectangleGeometry();
                comboRoom2.Rect = this.GetRoomSizeForCombineRect(firstRect);
                combinedRoom = new System.Windows.Media.CombinedGeometry(System.Windows.Media.GeometryCombineMode.Union, comboRoom2, roundedWall);
                combinedAll = new System.Windows.Media.CombinedGeometry(System.Windows.Media.GeometryCombineMode.Union, combinedRoom, secondRoomGeo);
                anotherColorCandidate = nowLine2.Stroke;
                combineLinePath.Tag = "line";
                combineLinePath.Fill = anotherColorCandidate;
                combineLinePath.Stroke = anotherColorCandidate;
                combineLinePath.StrokeThickness = 3d;
                combineLinePath.Data = combinedAll;
                combineLinePath.SetValue(Panel.ZIndexProperty, 3);
                combineLinePath.MouseDown -= this.room_MouseDown;
                combineLinePath.MouseDown += this.room_MouseDown;
                #region 選択した部屋を結合しているnowLine2と接している部屋があったら
                List<System.Windows.Shapes.Path> adjacentWalls = this.ViewModel.Node.RCLayoutWindow.GetAdjacentWalls(combineCanvas, roomPath1).Where(wall => wall.StrokeDashArray.Count > 0 && wall.Data.Bounds != selectedWallPath.Data.Bounds).ToList();
                System.Windows.Shapes.Path nowActualPath2 = this.combineCanvas.Children.OfType<System.Windows.Shapes.Path>().ToList().Where(path => path.Tag != null && path.Tag.Equals("line")).ToList().FirstOrDefault(line => line.Data.Bounds == nowLine2.Data.Bounds);
                if (nowActualPath2 != null)
                {
                    this.combineCanvas.Children.Remove(nowActualPath2);
                }
                List<System.Windows.Shapes.Path> orgCombineLine = new List<System.Windows.Shapes.Path>() { combineLinePath };
                foreach (System.Windows.Shapes.Path controlWall in adjacentWalls)
                {
                    List<System.Windows.Shapes.Path> findRoomEachOther = this.ViewModel.Node.RCLayoutWindow.GetAdjacentRooms(orgCombineLine, controlWall);
                    if (findRoomEachOther.Count > 1
                        && findRoomEachOther[0].Data.Bounds == findRoomEachOther[1].Data.Bounds
                        && findRoomEachOther[0].Stroke.ToString().Equals(findRoomEachOther[1].Stroke.ToString()))
                    {
                        combinedAll = new System.Windows.Media.CombinedGeometry(System.Windows.Media.GeometryCombineMode.Union, combinedAll, this.GetCombineWallSize(controlWall, controlWall.Data as System.Windows.Media.LineGeometry));
                        System.Windows.Shapes.Path combinedWallPath = new System.Windows.Shapes.Path();
                        System.Windows.Media.LineGeometry combinedWall = new System.Windows.Media.LineGeometry();
                        AddCombineWall(combinedWall, controlWall.Data as System.Windows.Media.LineGeometry, combinedWallPath);
                    }
                }
                AddCombineLine(combineLinePath, anotherColorCandidate, combinedAll);
                AddCombineWall(combineWall, selectedWallGeo, combineWallPath);
                #endregion
                this.combineCanvas.Children.Remove(nowLine2);
            }
            // The returned outline is already on the canvas; the callers store it on the rooms.
            return combineLinePath;
        }

        /// <summary>
        /// Depth-first search from an outline, across its dashed walls, to other outlines whose
        /// stroke is one of the given brushes. The walls and outlines reached are appended to the
        /// shared list, which is also the return value.
        /// </summary>
        private List<System.Windows.Shapes.Path> FindCombinePath(System.Windows.Shapes.Path combineLinePath, List<System.Windows.Media.Brush> colors, List<System.Windows.Shapes.Path> combinePathes)
        {
            foreach (System.Windows.Shapes.Path controlWall in this.ViewModel.Node.RCLayoutWindow.GetAdjacentWalls(combineCanvas, combineLinePath).Where(wall => wall.StrokeDashArray.Count > 0).ToList())
            {
                List<System.Windows.Shapes.Path> findRoomEachOther = this.ViewModel.Node.RCLayoutWindow.GetAdjacentRooms(combineCanvas, controlWall).Where(room => room.Tag != null && room.Tag.Equals("line") && room.Data.Bounds != combineLinePath.Data.Bounds && colors.Contains(room.Stroke)).ToList();
                // A wall or outline already in the list is not followed again, which ends the
                // recursion.
                if (findRoomEachOther.Count > 0 && !combinePathes.Contains(controlWall))
                {
                    combinePathes.Add(controlWall);
                    foreach (System.Windows.Shapes.Path room in findRoomEachOther)
                    {
                        if (!combinePathes.Contains(room))
                        {
                            combinePathes.Add(room);
                            foreach (System.Windows.Shapes.Path tmpRoom in this.FindCombinePath(room, colors, combinePathes))
                            {
                                if (!combinePathes.Contains(tmpRoom))
                                {
                                    combinePathes.Add(tmpRoom);
                                }
                            }
                        }
                    }
                }
            }
            return combinePathes;
        }

        /// <summary>
        /// Outline with a transparent fill.
        /// </summary>
        private void AddCombineLine(System.Windows.Shapes.Path combineLinePath, System.Windows.Media.Brush combineLineColor, System.Windows.Media.Geometry geo)
        {
            this.AddCombineLine(combineLinePath, combineLineColor, null, geo);
        }

        /// <summary>
        /// 結合線を引く処理
        /// </summary>
        private void AddCombineLine(System.Windows.Shapes.Path combineLinePath, System.Windows.Media.Brush combineLineColor, System.Windows.Media.Brush combineFillColor, System.Windows.Media.Geometry geo)
        {
            // Marks the path as an outline (tag "line"), draws it 3 thick at Z-index 3 with the
            // room click handler, and adds it to the canvas. The path must not already be a child
            // there.
            combineLinePath.Tag = "line";
            combineLinePath.Fill = combineFillColor != null ? combineFillColor : Brushes.Transparent;
            combineLinePath.Stroke = combineLineColor;
            combineLinePath.StrokeThickness = 3d;
            combineLinePath.Data = geo;
            combineLinePath.SetValue(Panel.ZIndexProperty, 3);
            combineLinePath.MouseDown -= this.room_MouseDown;
            combineLinePath.MouseDown += this.room_MouseDown;
            this.combineCanvas.Children.Add(combineLinePath);
        }

        /// <summary>
        /// 選択した壁の位置に結合壁を追加する
        /// </summary>
        private void AddCombineWall(System.Windows.Media.LineGeometry combineWall, System.Windows.Media.LineGeometry selectedWallGeo, System.Windows.Shapes.Path combineWallPath)
        {
            // Creates the clickable combine marker on a wall line: a copy of the line's end
            // points, drawn 6 thick at Z-index 4, above outlines at 3, so a click there reaches
            // wall_MouseDown and splits.
            combineWall.StartPoint = new System.Windows.Point(selectedWallGeo.StartPoint.X, selectedWallGeo.StartPoint.Y);
            combineWall.EndPoint = new System.Windows.Point(selectedWallGeo.EndPoint.X, selectedWallGeo.EndPoint.Y);
            // combineWallStroke is transparent. WPF still hit-tests a transparent brush, unlike a
            // null one, so the marker is invisible but clickable.
            combineWallPath.Stroke = this.combineWallStroke;
            combineWallPath.StrokeThickness = 6d;
            combineWallPath.Data = combineWall;
            combineWallPath.MouseDown -= this.wall_MouseDown;
            combineWallPath.MouseDown += this.wall_MouseDown;
            combineWallPath.SetValue(Panel.ZIndexProperty, 4);
            combineWallPath.Tag = "combine";
            // A marker is added only once for the same bounds, so repeated merges over one wall do
            // not stack markers.
            if (!this.combineCanvas.Children.OfType<System.Windows.Shapes.Path>().ToList().Where(path => path.Tag != null && path.Tag.Equals("combine")).ToList().Any((System.Windows.Shapes.Path path) => path.Data.Bounds == combineWallPath.Data.Bounds))
            {
                this.combineCanvas.Children.Add(combineWallPath);
            }
        }

        /// <summary>
        /// An outline is any path tagged "line".
        /// </summary>
        private bool IsCombined(System.Windows.Shapes.Path path)
        {
            return path.Tag != null && path.Tag.Equals("line");
        }

        /// <summary>
        /// A combine marker is any path tagged "combine"; untagged paths are not markers.
        /// </summary>
        private bool IsCombineWall(System.Windows.Shapes.Path wallPath)
        {
            if (wallPath.Tag == null) { return false; }
            return wallPath.Tag.Equals("combine");
        }

        /// <summary>
        /// 結合線に使用する優先色を決定
        /// </summary>
        /// <param name="adjacentRoomsPathList"></param>
        /// <param name="IsAscendingOrder"></param>
        /// <returns></returns>
        private Brush GetPriorityColor(List<System.Windows.Shapes.Path> adjacentRoomsPathList, bool IsAscendingOrder)
        {
            // Walks AdjacentColors in order, or in reverse, and returns the first colour some path
            // strokes with, comparing colour text; null when none match. This gives the same
            // colour whichever group is merged into which.
            List<System.Windows.Media.SolidColorBrush> desiredElement = new List<System.Windows.Media.SolidColorBrush>(this.ViewModel.Node.AdjacentColors);
            if (!IsAscendingOrder)
            {
                desiredElement.Reverse();
            }
            return desiredElement.FirstOrDefault((System.Windows.Media.SolidColorBrush adjacentColor) => adjacentRoomsPathList.Any((System.Windows.Shapes.Path path) => path.Stroke.ToString().Equals(adjacentColor.Color.ToString())));
        }

        /// <summary>
        /// 部屋に色が塗られているかどうか判断する処理
        /// </summary>
        private bool IsColoring(System.Windows.Shapes.Path targetPath)
        {
            // True when the fill's text equals the text of one of the adjacent colours.
            return this.ViewModel.Node.AdjacentColors.Any((System.Windows.Media.SolidColorBrush adjacentColor) => targetPath.Fill.ToString() == adjacentColor.ToString());
        }

        /// <summary>
        /// 部屋結合に使われていない色を探す処理
        /// </summary>
        private Brush GetUnusedColor(System.Windows.Controls.Canvas targetCanvas, List<System.Windows.Media.SolidColorBrush> adjacentColors)
        {
            // Returns the first palette colour that no outline on the canvas strokes with.
            System.Windows.Media.Brush ret = null;
            List<System.Windows.Shapes.Path> combinePaths = targetCanvas.Children.OfType<System.Windows.Shapes.Path>().ToList().Where(path => this.IsCombined(path)).ToList();
            if (combinePaths.Count == 0)
            {
                // With no outlines on the canvas, the first palette entry is returned.
                ret = adjacentColors[0];
            }
            else
            {
                List<System.Windows.Media.Color> usedColors = combinePaths.Select(path => (path.Stroke as System.Windows.Media.SolidColorBrush).Color).ToList();
                // When every palette colour is already in use, the result is null.
                ret = adjacentColors.FirstOrDefault(brush => !usedColors.Contains(brush.Color));
            }
            return ret;
        }

        /// <summary>
        /// 部屋の数によってボーダーサイズが変わる処理
        /// </summary>
        private int GetBorderSize(int roomCount)
        {
            // Border side for a square grid of roomCount cells: cells plus gaps plus a margin of
            // 10. E.g. 6 → 180 + 25 + 10 = 215, 12 → 425, 16 → 480 + 75 + 10 = 565.
            return (RCControlPanel.RoomWidth * roomCount) + (RCControlPanel.WallVerticalWidth * (roomCount - 1)) + 10;
        }

        /// <summary>
        /// On close, the combine canvas is detached from baseCanvas so it can be hosted again, and
        /// the node forgets this window. The layout window's canvas is cleared and that window
        /// closed, and the main form is activated when the node has no GUI open.
        /// </summary>
        private void RCControlPanel_Closed(object sender, EventArgs e)
        {
            this.baseCanvas.Children.Clear();
            this.ViewModel.Node.RCWindow = null;
            if (this.ViewModel.Node.RCLayoutWindow != null)
            {
                this.ViewModel.Node.RCLayoutWindow.SendCanvas.Children.Clear();
                this.ViewModel.Node.RCLayoutWindow.Close();
            }
            if (this.ViewModel.Node.NodeGui == null)
            {
                IDEForm.Instance.Activate();
            }
        }

        /// <summary>
        /// ×ボタンクリック
        /// </summary>
        private void PART_CLOSE_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private void PART_MINIMIZE_Click(object sender, RoutedEventArgs e)
        {
            this.WindowState = WindowState.Minimized;
        }

        /// <summary>
        /// DragMove moves the window while the left button is held; WPF requires that button to be
        /// down when it is called, which this handler guarantees.
        /// </summary>
        private void PART_TITLEBAR_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            this.DragMove();
        }

        /// <summary>
        /// EDITボタンをクリック
        /// </summary>
        private void editRoomLayoutButton_Click(object sender, RoutedEventArgs e)
        {
            // Switches back to the layout editor; the button does nothing while online.
            if (IDEForm.Instance.IsOnline)
                return;

            // If the node's combines are used in parameter sets, the user must confirm, and the
            // combines are removed from those sets.
            if (this.ViewModel.Node.ContainsRoomCombineInPSet(this.ViewModel.Node))
            {
                var result = System.Windows.MessageBox.Show("Changing the room layout will remove this block and its associated blocks from parameter sets. Would you like to continue?",
                    "Confirm Change", MessageBoxButton.OKCancel);
                if (result == MessageBoxResult.Cancel)
                    return;
                this.ViewModel.Node.RemoveCombinedRoomFromPSet();
            }
            // Every room is reset to the all-split value before the windows are rebuilt, so the
            // layout editor starts with no combines.
            string allSplitValue = this.ViewModel.Node.GetAllSplitValue();
            this.ViewModel.Node.SetRoomCombineProperties(allSplitValue);
            this.ViewModel.Node.InitializeRCWindows();

            //前の座標に戻す。
            this.ViewModel.Node.RCLayoutWindow.Top = this.Top;
            // The layout window opens where this window stood, and this window is hidden rather
            // than closed.
            this.ViewModel.Node.RCLayoutWindow.Left = this.Left;

            this.ViewModel.Node.RCLayoutWindow.Show();
            this.ViewModel.Node.RCLayoutWindow.Activate();
            this.Hide();
        }

        /// <summary>
        /// The mouse wheel moves the slider by SmallChange per event: up for a forward or zero
        /// delta, down otherwise. The slider's own Minimum and Maximum bound the value.
        /// </summary>
        private void Slider_OnMouseWheel(object sender, MouseWheelEventArgs e)
        {
            Slider slider = (Slider) sender;
            if (slider == null)
                return;

            if (e.Delta >= 0)
            {
                slider.Value += slider.SmallChange;
            }
            else
            {
                slider.Value -= slider.SmallChange;
            }
        }
    }
}
