/*
 * Handles the IDE form's file dialogs, CSV export, snapshot-based undo history and dock pane
 * bookkeeping. Undo works on a list of snapshots, each a list of StoreHouse boxes built from the
 * live project objects by PushNowData, with m_iNowUndoCountIndex marking the current one;
 * UndoRedoButtonChanged derives the button states from that list and index after each change.
 * ChangeData rebuilds the document from the current snapshot by matching PartIDs, and holds the
 * push lock meanwhile so the rebuild is not itself recorded. DoExport walks the project nodes,
 * groups, presets, parameter sets and timers and writes them as an indented comma-separated
 * outline. The docking methods keep menu check marks and remembered pane sides in step with the
 * docking manager.
 */
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;


using IDE.DocManage;

namespace Norvivex.Creator.View
{
    public partial class IDEForm : System.Windows.Forms.Form
    {
        #region  //註冊 缷載
        //註冊程式
        public void doRegistrit()
        {
            try
            {
            }
            catch (System.Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(this, ex.Message, "");
            }
        }

        //刪除程式組
        public void doUnistallShortCut()
        {
            try
            {
            }
            catch (System.Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(this, ex.Message, "");
            }

        }
        #endregion
        #region //**  表單

        //檔案類型、說明、檔名， 所有
        private bool _AnalyzeSourceFile(out string filename)
        {
            // Shows a modal open-file dialog with four filter entries and reports through the
            // return value whether the user confirmed with OK; filename is copied from the dialog
            // in both cases, so callers must check the result before using it.
            System.Windows.Forms.OpenFileDialog openFileDialog1;
            openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            openFileDialog1.FilterIndex = 0;
            openFileDialog1.RestoreDirectory = true;
            openFileDialog1.Title = "CSDesigner";
            openFileDialog1.Filter = "CSDesigner Project Files (*.cdp)|*.cdp|Old CSDesigner Project Files (*.dmp)|" +
                                     "*.dmp|CSDesigner Server Files (*.css)|*.css|All files (*.*)|*.*";
            bool rt = (openFileDialog1.ShowDialog() == DialogResult.OK);
            filename = openFileDialog1.FileName;
            return rt;
        }
        #endregion

        //圖存
        public bool DoExport()
        {
            // Asks for a .csv path and writes the project as an indented outline: each section
            // header sits one comma deep and each entry one or more commas deeper, e.g. a group
            // named G gives the row ,,Group,"G". Sections go in the order Project, Devices,
            // Groups, Presets, Parameter Set, Timers.
            bool rt = false;
            SaveFileDialog saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
            saveFileDialog1.RestoreDirectory = true;
            saveFileDialog1.Filter = "ExportFiles (*.csv)|*.csv";
            // When the dialog is cancelled no file is created and nothing is written.
            if (saveFileDialog1.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                string strFile = saveFileDialog1.FileName;
                System.IO.FileStream fs = null;

                string strContainer;
                byte[] aryContainer;
                int i;

                try
                {
                    // FileMode.Create truncates an existing file; if opening fails the user sees
                    // the message and the method returns before any write.
                    fs = System.IO.File.Open(strFile, System.IO.FileMode.Create);
                }
                catch (System.Exception ex)
                {
                    System.Windows.Forms.MessageBox.Show(this, ex.Message, "Error export graph as a file");
                    return false;
                }

                // 產生容器
                strContainer = "\"Project\"\r\n";
                // The cast keeps only the low 8 bits of each UTF-16 char, so the array length
                // equals the string length and each char becomes one byte; the same conversion is
                // repeated for every row below.
                aryContainer = new byte[strContainer.Length];
                for (i = 0; i < strContainer.Length; i++)
                {
                    aryContainer[i] = (byte)strContainer[i];
                }
                // 將容器寫出去
                fs.Write(aryContainer, 0, strContainer.Length);

                // Everything after the Project header shares one try block: an exception in any
                // section shows a message and skips the remaining sections, but the rows already
                // written stay in the file, which is closed afterwards.
                try
                {
                    strContainer = ",\"Devices\"\r\n";
                    aryContainer = new byte[strContainer.Length];
                    for (i = 0; i < strContainer.Length; i++)
                    {
                        aryContainer[i] = (byte)strContainer[i];
                    }
                    // 將容器寫出去
                    fs.Write(aryContainer, 0, strContainer.Length);
                    // Device rows are not built here; each project node writes its own rows
                    // through ExportData, receiving 2 and the open stream.
                    Norvivex.Creator.Nodes.AbstractNode[] aryProjectNodes = Norvivex.Creator.Nodes.AbstractNode.GetProjectNodes();
                    foreach (Norvivex.Creator.Nodes.AbstractNode x in aryProjectNodes)
                    {
                        x.ExportData(2, fs);
                    }

                    strContainer = ",\"Groups\"\r\n";
                    aryContainer = new byte[strContainer.Length];
                    for (i = 0; i < strContainer.Length; i++)
                    {
                        aryContainer[i] = (byte)strContainer[i];
                    }
                    // 將容器寫出去
                    fs.Write(aryContainer, 0, strContainer.Length);

                    // Null entries in the group list are skipped, and so are null members inside
                    // each group.
                    ArrayList gl = Norvivex.Creator.General.AppProject.Instance.GROUPS.Containts();
                    foreach (Norvivex.Creator.Groups.Group gno in gl)
                    {
                        if (gno != null)
                        {
                            strContainer = ",,";
                            strContainer = strContainer + "Group";
                            strContainer = strContainer + ",";
                            strContainer = strContainer + "\"" + gno.Name + "\"\r\n";
                            aryContainer = new byte[strContainer.Length];
                            for (i = 0; i < strContainer.Length; i++)
                            {
                                aryContainer[i] = (byte)strContainer[i];
                            }
                            // 將容器寫出去
                            fs.Write(aryContainer, 0, strContainer.Length);

                            // bFirst makes the parent ESP row appear once per group, taken from
                            // the first non-null member; after that every member row, the first
                            // included, is written four commas deep. Example: members A and B give
                            // one parent row at three commas, then rows for A and B at four
                            // commas.
                            bool bFirst = false;
                            foreach (Norvivex.Creator.Nodes.AbstractNode _node in gno.Nodes)
                            {
                                if (_node != null)
                                {
                                    if (!bFirst)
                                    {
                                        strContainer = ",,,";
                                        // ParentESP is used without a null test, so a group member
                                        // without a parent ESP throws. The catch below then shows a
                                        // message and ends the export early, keeping the rows already written.
                                        strContainer = strContainer + _node.ParentESP.Title;
                                        strContainer = strContainer + ",";
                                        strContainer = strContainer + "\"" + _node.ParentESP["Name"] + "\"\r\n";
                                        aryContainer = new byte[strContainer.Length];
                                        for (i = 0; i < strContainer.Length; i++)
                                        {
                                            aryContainer[i] = (byte)strContainer[i];
                                        }
                                        // 將容器寫出去
                                        fs.Write(aryContainer, 0, strContainer.Length);
                                        bFirst = true;
                                    }

                                    if (bFirst)
                                    {
                                        strContainer = ",,,,";
                                    }
                                    else
                                    {
                                        strContainer = ",,,";
                                    }
                                    // Member rows put the node title unquoted and the node's Name
                                    // entry in quotes.
                                    strContainer = strContainer + _node.Title;
                                    strContainer = strContainer + ",";
                                    strContainer = strContainer + "\"" + _node["Name"] + "\"\r\n";
                                    aryContainer = new byte[strContainer.Length];
                                    for (i = 0; i < strContainer.Length; i++)
                                    {
                                        aryContainer[i] = (byte)strContainer[i];
                                    }
                                    // 將容器寫出去
                                    fs.Write(aryContainer, 0, strContainer.Length);
                                }
                            }
                        }
                    }

                    strContainer = ",\"Presets\"\r\n";
                    aryContainer = new byte[strContainer.Length];
                    for (i = 0; i < strContainer.Length; i++)
                    {
                        aryContainer[i] = (byte)strContainer[i];
                    }
                    // 將容器寫出去
                    fs.Write(aryContainer, 0, strContainer.Length);

                    // Presets are enumerated straight from the project instance, while groups,
                    // parameter sets and timers are read through Containts().
                    foreach (Norvivex.Creator.Presets.Preset preset in Norvivex.Creator.General.AppProject.Instance.Presets)
                    {
                        if (preset != null)
                        {
                            strContainer = ",,";
                            strContainer = strContainer + "Presets";
                            strContainer = strContainer + ",";
                            strContainer = strContainer + "\"" + preset.Name + "\"\r\n";
                            aryContainer = new byte[strContainer.Length];
                            for (i = 0; i < strContainer.Length; i++)
                            {
                                aryContainer[i] = (byte)strContainer[i];
                            }
                            // 將容器寫出去
                            fs.Write(aryContainer, 0, strContainer.Length);
                        }
                    }

                    strContainer = ",\"Parameter Set\"\r\n";
                    aryContainer = new byte[strContainer.Length];
                    for (i = 0; i < strContainer.Length; i++)
                    {
                        aryContainer[i] = (byte)strContainer[i];
                    }
                    // 將容器寫出去
                    fs.Write(aryContainer, 0, strContainer.Length);

                    ArrayList pl = Norvivex.Creator.General.AppProject.Instance.PSETS.Containts();
                    foreach (Norvivex.Creator.ParameterSets.ParameterSet pno in pl)
                    {
                        if (pno != null)
                        {
                            strContainer = ",,";
                            strContainer = strContainer + "Parameter Set";
                            strContainer = strContainer + ",";
                            strContainer = strContainer + "\"" + pno.Name + "\"\r\n";
                            aryContainer = new byte[strContainer.Length];
                            for (i = 0; i < strContainer.Length; i++)
                            {
                                aryContainer[i] = (byte)strContainer[i];
                            }
                            // 將容器寫出去
                            fs.Write(aryContainer, 0, strContainer.Length);
                        }
                    }

                    strContainer = ",\"Timers\"\r\n";
                    aryContainer = new byte[strContainer.Length];
                    for (i = 0; i < strContainer.Length; i++)
                    {
                        aryContainer[i] = (byte)strContainer[i];
                    }
                    // 將容器寫出去
                    fs.Write(aryContainer, 0, strContainer.Length);

                    ArrayList tl = Norvivex.Creator.General.AppProject.Instance.TIMERS.Containts();
                    foreach (Norvivex.Creator.Timers.Timer tno in tl)
                    {
                        if (tno != null)
                        {
                            strContainer = ",,";
                            strContainer = strContainer + "Timer";
                            strContainer = strContainer + ",";
                            // Timer rows have no name column; the quoted cell holds the text
                            // returned by TimeRepeat.Serialize().
                            strContainer = strContainer + "\"" + tno.TimeRepeat.Serialize() + "\"\r\n";
                            aryContainer = new byte[strContainer.Length];
                            for (i = 0; i < strContainer.Length; i++)
                            {
                                aryContainer[i] = (byte)strContainer[i];
                            }
                            // 將容器寫出去
                            fs.Write(aryContainer, 0, strContainer.Length);
                        }
                    }
                }
                catch (System.Exception ex)
                {
                    System.Windows.Forms.MessageBox.Show(this, ex.Message, "Error export graph as a file");
                }
                // 將檔案關掉
                fs.Close();
            }
            return rt;
        }

        #region Undo Redo 函式
        /// <summary>
        /// m_bUndoRedo is the push lock: while it is true PushNowData returns without taking a
        /// snapshot. ChangeData sets it during a restore so rebuilding the document cannot record
        /// new undo steps.
        /// </summary>
        public bool IsLockedPushData()
        {
            return m_bUndoRedo;
        }
        public void LockPushData()
        {
            m_bUndoRedo = true;
        }
        public void UnLockPushData()
        {
            m_bUndoRedo = false;
        }
        /// <summary>
        /// Empties the history and resets the position to 0, then refreshes the buttons, which both
        /// turn off because the list is empty.
        /// </summary>
        public void ClearUndoData()
        {
            m_ArrayUndoList.Clear();
            m_iNowUndoCountIndex = 0;
            UndoRedoButtonChanged();
        }
        public void UndoRedoButtonChanged()
        {
            // Buttons follow the current graph view: when there is none or it is not active, both
            // are disabled whatever the history holds.
            GraphView gl = this.GetCurrentGraphView();
            if ((gl != null) && (gl.IsActive()))
            {
                // Undo needs an earlier snapshot to step to, so it is off at index 0. Example:
                // three snapshots with the index at 2 enable undo and disable redo; at index 0
                // undo is off and redo on.
                if ((m_ArrayUndoList.Count > 0) && (m_iNowUndoCountIndex > 0))
                {
                    undo.Enabled = true;
                }
                else
                {
                    undo.Enabled = false;
                }
                // Redo needs a later snapshot, so the index must be at most Count - 2; an index of
                // -1 also disables it.
                if ((m_iNowUndoCountIndex >= 0) && (m_iNowUndoCountIndex < m_ArrayUndoList.Count - 1))
                {
                    redo.Enabled = true;
                }
                else
                {
                    redo.Enabled = false;
                }
            }
            else
            {
                undo.Enabled = false;
                redo.Enabled = false;
            }
        }

        /// <summary>
        /// Returns the IsConnectedToDevice value of the first ESP flagged MainESP, or false when no
        /// such ESP exists; the value is unboxed directly, so it must be stored as a bool.
        /// </summary>
        public bool CheckMainESPConnectedState()
        {
            Norvivex.Creator.Nodes.AbstractNode[] aryObjects = Norvivex.Creator.Nodes.AbstractNode.GetProjectNodes();
            foreach (Norvivex.Creator.Nodes.AbstractNode node in aryObjects)
            {
                if (node is Norvivex.Creator.Nodes.ESP &&
                    ((Norvivex.Creator.Nodes.ESP)node).MainESP)
                {
                    return ((bool)node["IsConnectedToDevice"]);
                }
            }
            return false;
        }
        public void PushNowData()
        {
            // Snapshots are skipped in online mode, while the push lock is held, and while the
            // main ESP is connected to its device; in each of those cases the history and buttons
            // are left untouched.
            if (m_OnlineMode) return;

            if (IsLockedPushData()) return;

            if (CheckMainESPConnectedState()) return;

            // SetESPInfoFromView runs first so the snapshot reflects what the views currently
            // show.
            SetESPInfoFromView();

            object[] tt;
            // Each project object goes into its own StoreHouse, so a snapshot is a list with one
            // box per object.
            tt = Norvivex.Creator.Nodes.AbstractNode.GetProjectAllObject();
            System.Collections.ArrayList arList = new System.Collections.ArrayList();

            // An empty project still yields a snapshot holding one empty box, so no snapshot list
            // is empty.
            if (tt.Length == 0)
            {
                Norvivex.Creator.General.AppProject.StoreHouse _box = new Norvivex.Creator.General.AppProject.StoreHouse();
                arList.Add(_box);
            }
            foreach (object o in tt)
            {
                Norvivex.Creator.General.AppProject.StoreHouse _box = new Norvivex.Creator.General.AppProject.StoreHouse();
                _box.Add(o);
                arList.Add(_box);
            }
            // Any redo tail past the current index is discarded before appending. Example:
            // snapshots A,B,C,D with the index at 1 keep A,B; appending E gives A,B,E with the
            // index at 2.
            if (m_iNowUndoCountIndex > 0)
            {
                System.Collections.ArrayList newUndoList = new System.Collections.ArrayList();
                for (int i = 0; i <= m_iNowUndoCountIndex; i++)
                {
                    newUndoList.Add(m_ArrayUndoList[i]);
                }
                m_ArrayUndoList.Clear();
                m_ArrayUndoList = newUndoList;
            }
            else
                if ((m_iNowUndoCountIndex == 0) && (m_ArrayUndoList.Count >= 2))
                {
                    m_ArrayUndoList.RemoveRange(1, m_ArrayUndoList.Count - 1);
                }

            // The new snapshot always becomes current. When the list then holds m_iUndoCountMax +
            // 1 entries the oldest is dropped; with a limit of 3, a fourth push leaves three
            // entries and the index at 2.
            m_ArrayUndoList.Add(arList);
            m_iNowUndoCountIndex = m_ArrayUndoList.Count - 1;
            if (m_ArrayUndoList.Count >= m_iUndoCountMax + 1) PopFront_UndoList();

            // 運用上述的判斷進行處理
            UndoRedoButtonChanged();
        }

        /// <summary>
        /// Drops the newest snapshot when it matches the one before it: same box count, and every
        /// box in the last snapshot has an IsEqual partner in the previous one. With fewer than two
        /// snapshots or any mismatch nothing changes.
        /// </summary>
        public void CheckLastPushDataIsUnique()
        {
            if (m_ArrayUndoList.Count < 2) return;
            System.Collections.ArrayList aryLast = (System.Collections.ArrayList)m_ArrayUndoList[m_ArrayUndoList.Count - 1];
            System.Collections.ArrayList aryBeforeLast = (System.Collections.ArrayList)m_ArrayUndoList[m_ArrayUndoList.Count - 2];
            //檢查 aryLast 是否與 aryBeforeLast , 若相同才做 pop back ,  不相同則不做 pop back
            if (aryLast.Count != aryBeforeLast.Count)
            {
                return;
            }
            bool bFindMatch;
            // Matching goes one way only; one box in the previous snapshot may serve as partner
            // for several boxes in the last.
            foreach (Norvivex.Creator.General.AppProject.StoreHouse _box in aryLast)
            {
                bFindMatch = false;
                for (int i = 0; i < aryBeforeLast.Count; i++)
                {
                    Norvivex.Creator.General.AppProject.StoreHouse other = (Norvivex.Creator.General.AppProject.StoreHouse)aryBeforeLast[i];
                    if (_box.IsEqual(ref other))
                    {
                        bFindMatch = true;
                        break;
                    }
                }
                if (!bFindMatch)
                {
                    return;
                }
            }
            PopBack_UndoList();
        }
        /// <summary>
        /// Removing the front shifts every entry down one, so the index is decremented to keep
        /// pointing at the same snapshot; a single remaining snapshot is never removed, but the
        /// buttons are refreshed either way.
        /// </summary>
        public void PopFront_UndoList()
        {
            if (m_ArrayUndoList.Count > 1)
            {
                m_iNowUndoCountIndex--;
                m_ArrayUndoList.RemoveAt(0);
            }
            UndoRedoButtonChanged();
        }
        //唯一儲存例外!!
        public void PopBack_UndoList()
        {
            // Removes the newest snapshot; if the index pointed at it, the index moves back one.
            // Example: three entries at index 2 become two at index 1. Removing the only entry
            // leaves the index at -1 and both buttons off.
            if (m_ArrayUndoList.Count < 1) return;
            m_ArrayUndoList.RemoveAt(m_ArrayUndoList.Count - 1);
            if (m_iNowUndoCountIndex == m_ArrayUndoList.Count) m_iNowUndoCountIndex--;
            UndoRedoButtonChanged();
        }
        public int GetUndoListCount()
        {
            return m_ArrayUndoList.Count;
        }
        public int GetUndoListCurrentIndex()
        {
            return m_iNowUndoCountIndex;
        }
        //  * 暫無作用
        public void Undo()
        {
        }
        //同上
        public void Redo()
        {
        }
        //讓工作區回復到特定資料 GraphAPP 要走的路
        public void ChangeData()
        {
            // Restores the project document to the snapshot at m_iNowUndoCountIndex by comparing
            // it with the live objects by PartID. The caller's lock state is remembered here and
            // restored in finally, while the lock itself keeps the rebuild from pushing snapshots.
            bool _NeedLockPushData = IsLockedPushData();
            try
            {
                LockPushData();
                lock (SingleLock)
                {
                    int nReflushESPCount = 0;
                    // The index must point inside m_ArrayUndoList; an out-of-range index makes the
                    // ArrayList indexer throw here, and the finally block still restores the push
                    // lock.
                    System.Collections.ArrayList arLoad = (System.Collections.ArrayList)m_ArrayUndoList[m_iNowUndoCountIndex];
                    Norvivex.Creator.Nodes.AbstractNode[] aryNodes = Norvivex.Creator.Nodes.AbstractNode.GetProjectNodes();
                    // tt is the list of live objects captured before any change; the removal and
                    // creation passes compare against it, not against the document as it is being
                    // edited.
                    object[] tt = Norvivex.Creator.Nodes.AbstractNode.GetProjectAllObject();

                    // These lists are created once per call and are not cleared per ESP, so
                    // entries gathered for one matched ESP remain for the ones after it.
                    System.Collections.ArrayList aryOtherClassLong = new System.Collections.ArrayList();
                    System.Collections.ArrayList aryOtherClassInt = new System.Collections.ArrayList();

                    // The R lists receive part IDs written by CopyStorageAllDataToObject; the last
                    // pass clears them before each matched node's copy.
                    System.Collections.ArrayList aryOtherClassLongR = new System.Collections.ArrayList();
                    System.Collections.ArrayList aryOtherClassIntR = new System.Collections.ArrayList();

                    // 清除所有 view 的所有選取的元件
                    foreach (Crownwood.DotNetMagic.Controls.TabPage page in tbc.TabPages)
                    {
                        // Selections in every open graph tab are cleared and redrawn before any
                        // object is removed or replaced.
                        if ((page.Control != null) && (page.Control is GraphViewWindow))
                        {
                            GraphViewWindow gvw = (GraphViewWindow)page.Control;
                            GraphView gv = gvw.View;
                            if (gv != null)
                            {
                                gv.Selection.Clear();
                                gv.UpdateView();
                            }
                        }
                    }

                    //===========新增或刪除 Node， 並 使用 AbstractNode 物件的 Data 介面參考 Parameter data == (因為刪除後舊的 Temp 不見)
                    foreach (object o in tt)//delete
                    {
                        // A live object survives only if some bottle in the snapshot carries its
                        // PartID; nodes and links are checked, and an object of any other type
                        // never matches, so it is removed too.
                        bool bFindMatch = false;
                        foreach (Norvivex.Creator.General.AppProject.StoreHouse _box in arLoad)
                        {
                            System.Collections.ArrayList _bottles = _box.GetArrayBottle();
                            foreach (Norvivex.Creator.General.AppProject.StoreHouse.StorageBottle bottle in _bottles)
                            {
                                if (o is Norvivex.Creator.Nodes.AbstractNode)
                                {
                                    if (bottle.GetPartsID() != ((Norvivex.Creator.Nodes.AbstractNode)o).PartID)
                                        continue;
                                    else
                                    {
                                        bFindMatch = true;
                                        break;
                                    }
                                }
                                else
                                    if ((o is GraphLink) &&
                                        (bottle.GetPartsID() == ((GraphLink)o).PartID))
                                    {
                                        bFindMatch = true;
                                        break;
                                    }
                            }
                            if (bFindMatch) break;
                        }
                        if (!bFindMatch)
                        {
                            //RemoveNode
                            if (o is Norvivex.Creator.Nodes.ESP)
                            {
                                // A removed ESP also loses its tab page before it leaves the
                                // document.
                                RemoveTabPage((Norvivex.Creator.Nodes.ESP)o);
                            }

                            m_ProjectView.Doc.Remove((Northwoods.Go.GoObject)o);
                            // nReflushESPCount counts adds and removes; any nonzero total triggers
                            // RefreshPresets at the end.
                            nReflushESPCount++;
                        }
                    }

                    foreach (Norvivex.Creator.General.AppProject.StoreHouse _box in arLoad)
                    {
                        System.Collections.ArrayList _bottles = _box.GetArrayBottle();
                        foreach (Norvivex.Creator.General.AppProject.StoreHouse.StorageBottle bottle in _bottles)
                        {
                            // Second pass: a bottle with no live object of the same PartID is
                            // recreated, except link bottles, which are rebuilt wholesale
                            // afterwards.
                            bool bFindMatch = false;
                            foreach (object o in tt)
                            {
                                if (o is Norvivex.Creator.Nodes.AbstractNode)
                                {
                                    if (bottle.GetPartsID() != ((Norvivex.Creator.Nodes.AbstractNode)o).PartID)
                                        continue;
                                    else
                                    {
                                        bFindMatch = true;
                                        break;
                                    }
                                }
                                else
                                    if ((o is GraphLink) &&
                                        (bottle.GetPartsID() == ((GraphLink)o).PartID))
                                    {
                                        bFindMatch = true;
                                        break;
                                    }
                            }
                            if (!bFindMatch)
                                if (bottle.GetDataType() != typeof(GraphLink))
                                {
                                    // GetBottleNode already fills the node; the data is copied
                                    // again after the node joins the document.
                                    Norvivex.Creator.Nodes.AbstractNode __Node = GetBottleNode(bottle);
                                    if (__Node != null)
                                    {
                                        nReflushESPCount++;
                                        System.Collections.ArrayList aryOwnClassLongR = new System.Collections.ArrayList();
                                        System.Collections.ArrayList aryOwnClassIntR = new System.Collections.ArrayList();
                                        m_ProjectView.Doc.Add((Northwoods.Go.GoObject)__Node);
                                        bottle.CopyStorageAllDataToObject(__Node, ref aryOwnClassIntR, ref aryOwnClassLongR);
                                        m_ProjectView.Doc.InvalidateViews();
                                        if (__Node is Norvivex.Creator.Nodes.ESP)
                                        {
                                            ((Norvivex.Creator.Nodes.ESP)__Node).OnResize(null, null);
                                            ((Norvivex.Creator.Nodes.ESP)__Node).MakeESPView();

                                            // A new ESP builds its own inner I/O nodes in
                                            // MakeESPView, so their PartIDs are reassigned to
                                            // match the snapshot: the nth inner node of a type
                                            // takes the PartID of the nth inner bottle of that
                                            // type. Example: the second Input node counted (nn =
                                            // 2) gets the PartID of the second Input bottle (_jj =
                                            // 2).
                                            System.Collections.Hashtable hnMapping = new System.Collections.Hashtable();
                                            Northwoods.Go.GoLayerCollectionObjectEnumerator enumer = ((Norvivex.Creator.Nodes.ESP)__Node).Doc.GetEnumerator();
                                            while (enumer.MoveNext())
                                            {
                                                Norvivex.Creator.Nodes.AbstractNode node = enumer.Current as Norvivex.Creator.Nodes.AbstractNode;
                                                if (node is Norvivex.Creator.Nodes.Input || node is
                                                    Norvivex.Creator.Nodes.Output || node is
                                                    Norvivex.Creator.Nodes.GPI || node is
                                                    Norvivex.Creator.Nodes.GPO || node is
                                                    Norvivex.Creator.Nodes.Serialin || node is
                                                    Norvivex.Creator.Nodes.Serialout)
                                                {
                                                    int nn;
                                                    if (!hnMapping.Contains(node.GetType().ToString()))
                                                    {
                                                        hnMapping.Add(node.GetType().ToString(), 1);
                                                        nn = 1;
                                                    }
                                                    else
                                                    {
                                                        hnMapping[node.GetType().ToString()] = (int)hnMapping[node.GetType().ToString()] + 1;
                                                        nn = (int)hnMapping[node.GetType().ToString()];
                                                    }
                                                    // If there are fewer inner bottles of a type than
                                                    // nodes of it, the extra node keeps the PartID it
                                                    // was created with.
                                                    System.Collections.ArrayList _bottles2 = bottle.GetArray_InnerBottle();
                                                    int _jj = 0;
                                                    foreach (Norvivex.Creator.General.AppProject.StoreHouse.StorageBottle bt in _bottles2)
                                                    {
                                                        if (((System.Type)bt.GetDataType()) == (node.GetType()))
                                                        {
                                                            _jj++;
                                                            if (_jj == nn)
                                                                node.PartID = bt.GetPartsID();
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                        }
                    }
                    // Links are not compared: every top-level link in tt is removed, and every
                    // link bottle in the snapshot is recreated as a new GraphLink.
                    System.Collections.ArrayList tt2 = new System.Collections.ArrayList();
                    foreach (object o in tt)
                    {
                        if (o is GraphLink)
                        {
                            tt2.Add(o);
                        }
                    }
                    foreach (object o in tt2)
                    {
                        m_ProjectView.Doc.Remove((Northwoods.Go.GoObject)o);
                    }
                    foreach (Norvivex.Creator.General.AppProject.StoreHouse _box in arLoad)
                    {
                        System.Collections.ArrayList _bottles = _box.GetArrayBottle();
                        foreach (Norvivex.Creator.General.AppProject.StoreHouse.StorageBottle bottle in _bottles)
                        {
                            if (bottle.GetDataType() == typeof(GraphLink))
                            {
                                {
                                    GraphLink __Node = new GraphLink();
                                    if (__Node != null)
                                    {
                                        m_ProjectView.Doc.Add((Northwoods.Go.GoObject)__Node);
                                        bottle.CopyStorageAllDataToObject(__Node, ref aryOtherClassIntR, ref aryOtherClassLongR);
                                    }
                                }
                            }
                        }
                    }
                    // The node list is reread so nodes added above take part in the final pass.
                    aryNodes = m_ProjectView.Doc.Nodes;
                    foreach (Norvivex.Creator.General.AppProject.StoreHouse _box in arLoad)
                    {
                        System.Collections.ArrayList _bottles = _box.GetArrayBottle();
                        foreach (Norvivex.Creator.General.AppProject.StoreHouse.StorageBottle bottle in _bottles)
                        {
                            bool bFindMatch = false;
                            foreach (Norvivex.Creator.Nodes.AbstractNode node in aryNodes)
                            {
                                // Last pass: each bottle that IsMatch pairs with a node overwrites
                                // that node's data; for an ESP the copy also reports child part
                                // IDs through the two R lists.
                                if (bottle.IsMatch(node))
                                {
                                    aryOtherClassIntR.Clear();
                                    aryOtherClassLongR.Clear();
                                    bottle.CopyStorageAllDataToObject(node, ref aryOtherClassIntR, ref aryOtherClassLongR);
                                    if (node is Norvivex.Creator.Nodes.ESP)
                                    {
                                        System.Collections.ArrayList _bottlesR = bottle.GetArray_InnerBottle();
                                        // Long IDs select inner bottles of the matched bottle; Int
                                        // IDs select children already present in the ESP's own
                                        // document.
                                        foreach (int nPartsR in aryOtherClassLongR)
                                        {
                                            foreach (Norvivex.Creator.General.AppProject.StoreHouse.StorageBottle bt in _bottlesR)
                                            {
                                                if (nPartsR == bt.GetPartsID())
                                                {
                                                    aryOtherClassLong.Add(bt);
                                                }
                                            }
                                        }
                                        foreach (int nPartsR in aryOtherClassIntR)
                                        {
                                            Northwoods.Go.GoLayerCollectionObjectEnumerator enumer = ((Norvivex.Creator.Nodes.ESP)node).Doc.GetEnumerator();
                                            while (enumer.MoveNext())
                                            {
                                                Northwoods.Go.GoObject _o = enumer.Current;
                                                if (_o is Norvivex.Creator.Nodes.AbstractNode)
                                                {
                                                    if (nPartsR == ((Norvivex.Creator.Nodes.AbstractNode)_o).PartID)
                                                    {
                                                        aryOtherClassInt.Add(_o);
                                                    }
                                                }
                                                else
                                                    if ((_o is GraphLink) &&
                                                        (nPartsR == ((GraphLink)_o).PartID))
                                                    {
                                                        aryOtherClassInt.Add(_o);
                                                    }
                                            }
                                        }
                                        //先把子物件移除
                                        foreach (Northwoods.Go.GoObject obj in aryOtherClassInt)
                                        {
                                            // Collected children other than the six I/O types are
                                            // removed, so I/O nodes keep their identity while the
                                            // rest are rebuilt from bottles.
                                            if (!((obj is Norvivex.Creator.Nodes.GPI) ||
                                                    (obj is Norvivex.Creator.Nodes.GPO) ||
                                                    (obj is Norvivex.Creator.Nodes.Input) ||
                                                    (obj is Norvivex.Creator.Nodes.Output) ||
                                                    (obj is Norvivex.Creator.Nodes.Serialin)
                                                    || (obj is Norvivex.Creator.Nodes.Serialout)
                                                ))
                                            {
                                                ((Norvivex.Creator.Nodes.ESP)(node)).Doc.Remove(obj);
                                                nReflushESPCount++;
                                            }
                                        }
                                        // Children are re-added only from non-link, non-I/O
                                        // bottles whose PartID divided by 1000 equals the ESP's;
                                        // integer division makes 3012 and 3047 both give 3 and
                                        // match, while 4001 gives 4 and is skipped.
                                        foreach (Norvivex.Creator.General.AppProject.StoreHouse.StorageBottle bt in aryOtherClassLong)
                                        {
                                            if ((!(bt.GetDataType() == typeof(GraphLink))) &&
                                                (!(bt.GetDataType() == typeof(Norvivex.Creator.Nodes.GPI))) &&
                                                (!(bt.GetDataType() == typeof(Norvivex.Creator.Nodes.GPO))) &&
                                                (!(bt.GetDataType() == typeof(Norvivex.Creator.Nodes.Input))) &&
                                                (!(bt.GetDataType() == typeof(Norvivex.Creator.Nodes.Output))) &&
                                                (!(bt.GetDataType() == typeof(Norvivex.Creator.Nodes.Serialin))) &&
                                                (!(bt.GetDataType() == typeof(Norvivex.Creator.Nodes.Serialout))) &&
                                                (((Norvivex.Creator.Nodes.ESP)node).PartID / 1000 == bt.GetPartsID() / 1000))
                                            {
                                                Norvivex.Creator.Nodes.AbstractNode __Node = GetBottleNode(bt);
                                                if (__Node != null)
                                                {
                                                    // ESP and Duplo children keep whatever ParentESP the
                                                    // copy gives them; other children are bound to the
                                                    // ESP found by their parent part ID.
                                                    if ((__Node is Norvivex.Creator.Nodes.ESP) || (__Node is Norvivex.Creator.Nodes.Duplo))
                                                    {
                                                    }
                                                    else
                                                    {
                                                        __Node.ParentESP = (Norvivex.Creator.Nodes.ESP)Norvivex.Creator.General.AppProject.Instance.GetTargetObject(
                                                            "ESPNode",
                                                            bt.GetParentPartsID().ToString()
                                                            );
                                                    }
                                                    ((Norvivex.Creator.Nodes.ESP)node).Doc.Add(__Node);
                                                    System.Collections.ArrayList aryOwnClassLongR = new System.Collections.ArrayList();
                                                    System.Collections.ArrayList aryOwnClassIntR = new System.Collections.ArrayList();
                                                    bt.CopyStorageAllDataToObject(__Node, ref aryOwnClassIntR, ref aryOwnClassLongR);
                                                    nReflushESPCount++;
                                                }
                                            }
                                        }
                                        // Inner links pass the same PartID / 1000 test and are
                                        // recreated as new objects in the ESP's document.
                                        foreach (Norvivex.Creator.General.AppProject.StoreHouse.StorageBottle bt in aryOtherClassLong)
                                        {
                                            if ((bt.GetDataType() == typeof(GraphLink))
                                              && (((Norvivex.Creator.Nodes.ESP)node).PartID / 1000 == (bt.GetPartsID()) / 1000))
                                            {
                                                GraphLink __Node = new GraphLink();
                                                bt.CopyStorageAllDataToObject(__Node, ref aryOtherClassIntR, ref aryOtherClassLongR);
                                                if (__Node != null)
                                                {
                                                    ((Norvivex.Creator.Nodes.ESP)node).Doc.Add(__Node);
                                                }
                                            }
                                        }
                                    }
                                    bFindMatch = true;
                                    break;
                                }
                            }
                            // A bottle with no matching node is added to aryOtherClassLong, so a
                            // later ESP in the same PartID block can re-add it as a child.
                            if (!bFindMatch)
                            {
                                aryOtherClassLong.Add(bottle);
                            }
                        }
                    }
                }
                // These follow-up calls run after the monitor lock is released but while the push
                // lock is still held.
                UndoRedoButtonChanged();
                if (nReflushESPCount > 0) Norvivex.Creator.General.AppProject.Instance.RefreshPresets();
                FormalizeFromNowProjectNode();
                Norvivex.Creator.General.AppProject.Instance.CheckMainESP();
            }
            finally
            {
                // Restores the lock state the caller had, so a restore started under the lock
                // leaves it locked.
                if (_NeedLockPushData) LockPushData();
                else UnLockPushData();
            }
        }
        public Norvivex.Creator.Nodes.AbstractNode GetBottleNode(Norvivex.Creator.General.AppProject.StoreHouse.StorageBottle Bottle)
        {
            // Creates a node from the bottle's type name and type number and returns null when the
            // factory gives none. PartID is set before the data copy, and the child ID lists
            // filled by the copy are discarded.
            Norvivex.Creator.Nodes.AbstractNode __Node = null;
            __Node = Norvivex.Creator.Nodes.AbstractNode.CreateInstance(Bottle.GetDataType().ToString(),Bottle.GetTypeNumber(),null);
            if (__Node == null) return null;
            System.Collections.ArrayList aryOwnClassIntR = new System.Collections.ArrayList();
            System.Collections.ArrayList aryOwnClassLongR = new System.Collections.ArrayList();
            __Node.PartID = (Bottle.GetPartsID());
            Bottle.CopyStorageAllDataToObject(__Node, ref aryOwnClassIntR, ref aryOwnClassLongR);
            return __Node;
        }
        //===========================================
        #endregion

        #region //更改草稿視窗隱藏時候的事件
        //更改草稿視窗隱藏時候的事件
        private void UpdateWindowCheckState()
        {
            // Refreshes the menu check for each of the seven dock panes.
            UpdateWindowCheckState(m_Content_DeviceList);
            UpdateWindowCheckState(m_Content_ProjectDirectory);
            UpdateWindowCheckState(m_Content_Presets);
            UpdateWindowCheckState(m_Content_ParameterSets);
            UpdateWindowCheckState(m_Content_Groups);
            UpdateWindowCheckState(m_Content_Timers);
            UpdateWindowCheckState(m_Content_Scan);
        }
        //更改草稿視窗隱藏時候的事件
        private void UpdateWindowCheckState(Crownwood.DotNetMagic.Docking.Content content)
        {
            // Each pane maps to a fixed item under mainForm's sixth top-level menu; item 2 is not
            // touched here, so inserting or reordering those menu items shifts the mapping.
            if (content == m_Content_DeviceList)
            {
                mainForm.Menu.MenuItems[5].MenuItems[0].Checked = m_Content_DeviceList.Visible;
            }
            else if (content == m_Content_ProjectDirectory)
                mainForm.Menu.MenuItems[5].MenuItems[1].Checked = m_Content_ProjectDirectory.Visible;
            else if (content == m_Content_Presets)
                mainForm.Menu.MenuItems[5].MenuItems[3].Checked = m_Content_Presets.Visible;
            else if (content == m_Content_ParameterSets)
                mainForm.Menu.MenuItems[5].MenuItems[4].Checked = m_Content_ParameterSets.Visible;
            else if (content == m_Content_Groups)
                mainForm.Menu.MenuItems[5].MenuItems[5].Checked = m_Content_Groups.Visible;
            else if (content == m_Content_Timers)
                mainForm.Menu.MenuItems[5].MenuItems[6].Checked = m_Content_Timers.Visible;
            else if (content == m_Content_Scan)
                mainForm.Menu.MenuItems[5].MenuItems[7].Checked = m_Content_Scan.Visible;
        }

        //內容視窗出現時候
        private void OnContentShown(Crownwood.DotNetMagic.Docking.Content c, System.EventArgs cea)
        {
            // Shown and hidden events both resync the check mark from the pane's current Visible
            // value.
            UpdateWindowCheckState(c);
        }
        //內容視窗消失時候
        private void OnContentHidden(Crownwood.DotNetMagic.Docking.Content c, System.EventArgs cea)
        {
            UpdateWindowCheckState(c);
        }
        //from state to string
        protected string GetPositionNameFromState(Crownwood.DotNetMagic.Docking.State TargetState)
        {
            // Any state other than the four dock sides, such as floating, gives N; for example
            // DockLeft gives L.
            string ss = "N";
            switch (TargetState)
            {
                case Crownwood.DotNetMagic.Docking.State.DockTop:
                    ss = "T";
                    break;
                case Crownwood.DotNetMagic.Docking.State.DockLeft:
                    ss = "L";
                    break;
                case Crownwood.DotNetMagic.Docking.State.DockBottom:
                    ss = "B";
                    break;
                case Crownwood.DotNetMagic.Docking.State.DockRight:
                    ss = "R";
                    break;
            }
            return ss;
        }
        //將所有video方向一致
        protected void FormalizePosition()
        {
            // Re-docks each visible pane on its current side: that side's area field is passed by
            // reference to DockingCheck, then the pane is hidden with recording and reordering and
            // shown again through dm. Panes in other states skip DockingCheck but are still hidden
            // and reshown.
            foreach (Crownwood.DotNetMagic.Docking.Content c in m_ArrayContentList)
            {
                if (c.Visible)
                {
                    Crownwood.DotNetMagic.Docking.WindowContent wc = null;
                    switch (c.ParentWindowContent.State)
                    {
                        case Crownwood.DotNetMagic.Docking.State.DockLeft:
                            wc = m_AreaLeft;
                            DockingCheck(c, ref wc, c.ParentWindowContent.State);
                            break;
                        case Crownwood.DotNetMagic.Docking.State.DockTop:
                            wc = m_AreaTop;
                            DockingCheck(c, ref wc, c.ParentWindowContent.State);
                            break;
                        case Crownwood.DotNetMagic.Docking.State.DockRight:
                            wc = m_AreaRight;
                            DockingCheck(c, ref wc, c.ParentWindowContent.State);
                            break;
                        case Crownwood.DotNetMagic.Docking.State.DockBottom:
                            wc = m_AreaBottom;
                            DockingCheck(c, ref wc, c.ParentWindowContent.State);
                            break;
                    }
                    HideTargetWindow(c, true, true);
                    dm.ShowContent(c);
                }
            }
        }

        protected void SetContentLastShowPositionFromPosition(Crownwood.DotNetMagic.Docking.Content TargetContent)
        {
            // Stores the pane's current side letter at its slot in m_ArrayLastShowPosition;
            // unregistered panes and panes without a parent window are left unchanged.
            if (!m_MapContentShowPositionIndex.Contains(TargetContent))
            {
                return;
            }
            int mm = (int)m_MapContentShowPositionIndex[TargetContent];
            if (TargetContent.ParentWindowContent == null)
            {
                return;
            }
            m_ArrayLastShowPosition[mm] = GetPositionNameFromState(TargetContent.ParentWindowContent.State);
        }

        private void OnContentHidding(Crownwood.DotNetMagic.Docking.Content TargetContent, CancelEventArgs Event)
        {
        }

        public void HideTargetWindow(Crownwood.DotNetMagic.Docking.Content TargetContent, bool bRecord, bool bReorder)
        {
            dm.HideContent(TargetContent, bRecord, bReorder);
        }
        public System.Windows.Forms.Form GetDummyWindow()
        {
            // Returns a borderless topmost form sized like this one and placed at the negated
            // location, e.g. this form at (100, 50) gives (-100, -50); it is not shown here,
            // leaving showing and disposal to the caller.
            System.Windows.Forms.Form rt = new Form();
            rt.FormBorderStyle = FormBorderStyle.None;
            rt.Width = this.Width;
            rt.Height = this.Height;
            rt.TopMost = true;
            rt.Left = -this.Left;
            rt.Top = -this.Top;
            return rt;
        }

        public System.Collections.ArrayList GetContentFromDockingState(Crownwood.DotNetMagic.Docking.State TargetState)
        {
            // Collects panes whose parent window is in the given state and visible; null panes and
            // panes without a parent window are skipped, and an empty list comes back when none
            // match.
            System.Collections.ArrayList rt = new System.Collections.ArrayList();
            foreach (Crownwood.DotNetMagic.Docking.Content c in m_ArrayContentList)
            {
                if (c != null
                  && c.ParentWindowContent != null
                  && c.ParentWindowContent.State == TargetState
                  && c.ParentWindowContent.Visible
                  )
                {
                    rt.Add(c);
                }
            }
            return rt;
        }

        #endregion
    }
}
