/*
 * Keeps one application-wide undo/redo history shared by every open document tab. Add writes a
 * numbered file snapshot of a document's ID and object list into ItiApp.WorkPath. The AddXxx
 * helpers instead build ItiUndoRedoObject entries in memory through InsertAtCurrentIndex. Both
 * kinds advance the same m_currentIndex and cut m_Count to it, which drops any redo branch. Undo
 * and Redo read only the numbered files: they step the position, load the snapshot, switch to the
 * owning tab if needed, re-point the restored objects at the main frame's document and copy them
 * into the caller's document list in place. ClearHistory deletes files numbered below m_Count and
 * resets all counters and the entry list.
 */
using System;
using System.Collections.Generic;
using Selnodor.Objects;
using FarPoint.Win.Spread;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using FarPoint.Win.Spread.Model;

namespace Selnodor.MainClasses
{
    /// <summary>
    /// All state is static, so a single history serves the whole process. Each file name is
    /// WorkPath + "Undo" + AppKey + "_" + step number, so step 3 uses the suffix "_3".
    /// </summary>
    class ItiUndoRedoAction
    {
        /// <summary>
        /// In-memory entries built by the AddXxx helpers; Undo and Redo in this class never read
        /// it, and ClearHistory empties it.
        /// </summary>
        private static List<ItiUndoRedoObject> m_objets = new List<ItiUndoRedoObject>();
        /// <summary>
        /// Number of steps in the history; positions from m_currentIndex up to m_Count-1 can still
        /// be redone. Add, InsertAtCurrentIndex, ClearHistory and the closed-tab branches of Undo
        /// and Redo all set it.
        /// </summary>
        private static int m_Count = 0;
        /// <summary>
        /// Current position, kept between 0 and m_Count by the clamps in Undo and Redo; file number
        /// m_currentIndex-1 holds the state saved before the most recent step.
        /// </summary>
        private static int m_currentIndex = 0;

        /// <summary>
        /// Getter and setter pass straight through to nUndoCount; within this class the value is
        /// only reset to zero by ClearHistory and is never counted up or down.
        /// </summary>
        static public int UndoCount
        {
            get { return nUndoCount; }
            set { nUndoCount = value; }
        }
        /// <summary>
        /// Same pass-through, to nRedoCount, with the same reset-only use in this class.
        /// </summary>
        static public int RedoCount
        {
            get { return nRedoCount; }
            set { nRedoCount = value; }
        }

        private static int nUndoCount = 0;
        private static int nRedoCount = 0;
        /// <summary>
        /// 判断是否能进行撤销指令
        /// </summary>
        /// <returns></returns>
        public static bool CanUndo()
        {
            // Any position above zero has at least one file behind it for Undo to load.
            return !(m_currentIndex == 0);
        }
        /// <summary>
        /// 判断是否能进行恢复指令
        /// </summary>
        /// <returns></returns>
        public static bool CanRedo()
        {
            // True while the position is below m_Count, that is after one or more Undo calls with
            // no new step added; e.g. m_Count 4 and position 2 leave two redo steps.
            return !((m_Count - m_currentIndex) == 0);
        }

        /// <summary>
        /// 清空撤销恢复历史
        /// </summary>
        public static void ClearHistory()
        {
            // Only files numbered below m_Count are deleted; a failed delete is logged and the
            // loop goes on, so the counters below are still reset.
            for (int i = 0; i < m_Count; i++)
            {
                string filename = ItiApp.WorkPath + "Undo" + ItiApp.AppKey.ToString() + "_" + Convert.ToString(i);
                try
                {
                    File.Delete(filename);
                }
                catch (Exception ex)
                {
                    ItiApp.WriteBJYLogFile(ex.ToString());
                }
            }
            // Counters are reset after the files are gone, so CanUndo and CanRedo both report
            // false afterwards.
            nUndoCount = 0;
            nRedoCount = 0;
            m_currentIndex = 0;
            m_Count = 0;
            m_objets.Clear();
        }
        /// <summary>
        /// Takes a file snapshot of doctosave before a change: the document ID, then the objects
        /// from nListStart on, at most nListCount of them, stored at the current position.
        /// </summary>
        public static void Add(ItiDocument doctosave, int nListStart = 0, int nListCount = Int32.MaxValue)
        {
            // While the forced-edit label table is being edited, calls are ignored and no step is
            // recorded; the null test comes first so State is read only on a real table.
            if (ItiApp.MainFrame.ForcedEdit_LabelTable != null && ItiApp.MainFrame.ForcedEdit_LabelTable.State == ItiLabelTable.ItiLabelTableState.EDITING)
            {
                return;
            }
            try
            {
                // FileMode.Create overwrites any file already at this number, for example one left
                // by a branch that was undone.
                string filename = ItiApp.WorkPath + "Undo" + ItiApp.AppKey.ToString() + "_" + Convert.ToString(m_currentIndex);
                FileStream _savefile = File.Open(filename, FileMode.Create, FileAccess.Write);
                //先保存当前标签的ID
                BinaryFormatter bFormat = new BinaryFormatter();
                // The ID is written first because Undo and Redo read it first to find the owning
                // tab before they read the list.
                bFormat.Serialize(_savefile, doctosave.ID);
                // Example of the range below: with 10 objects and nListStart 3, nListCount 5 saves
                // items 3 to 7, and nListCount 20 is cut to 7 items, 3 to 9. An nListStart past
                // the end gives a negative count, GetRange throws, and the catch logs it without
                // advancing the position.
                List<ItiDrawObject> newlist = new List<ItiDrawObject>();
                // nListCount is capped at the items remaining from nListStart; with the default
                // arguments the whole list is saved.
                newlist = doctosave.m_listObjects.GetRange(nListStart, (nListCount > doctosave.m_listObjects.Count - nListStart ? doctosave.m_listObjects.Count - nListStart : nListCount));
                bFormat.Serialize(_savefile, newlist);
                _savefile.Close();
                // The position moves past the new snapshot only after the file is written and
                // closed, so a failure above leaves position and count unchanged.
                m_currentIndex++;
                // Files after the new position belong to the redo branch this step replaces; e.g.
                // m_Count 5 and position 2 write file 2, move to 3, and delete files 3 and 4.
                for (int i = m_currentIndex; i < m_Count; i++)
                {
                    filename = ItiApp.WorkPath + "Undo" + ItiApp.AppKey.ToString() + "_" + Convert.ToString(i);
                    try
                    {
                        File.Delete(filename);
                    }
                    catch (Exception ex)
                    {
                        ItiApp.WriteBJYLogFile(ex.ToString());
                    }
                }
                // Cutting m_Count to the position makes CanRedo false until the next Undo.
                m_Count = m_currentIndex;
            }
            catch (System.Exception ex)
            {
                ItiApp.WriteBJYLogFile(ex.ToString());
            }
        }
        /// <summary>
        /// Records an in-memory step. For each live object in _newList it stores that object's
        /// position in the document list, where IndexOf gives -1 for an absent object, and it
        /// stores the objects of _oldList as the entry's objects. DocID is the value
        /// GetIndexOfDocument returns, the same kind of value Undo compares with the selected tab
        /// index. Neither ref list is reassigned or changed.
        /// </summary>
        public static void AddByObject(ItiDocument itidoc, ref List<ItiDrawObject> _oldList, ref List<ItiDrawObject> _newList, UndoRedoState state)
        {
            ItiUndoRedoObject _undoredoObj = new ItiUndoRedoObject();
            int docindex = ItiApp.MainFrame._iti6document.GetIndexOfDocument(itidoc);
            _undoredoObj.DocID = docindex;
            _undoredoObj.Action = state;
            _undoredoObj._newIndexList.Clear();
            _undoredoObj._newObjList.Clear();
            foreach (ItiDrawObject d in _newList)
            {
                // A group member is recorded by its group parent's index, so several members of
                // one group repeat the same index.
                if (d.m_bIsGroupMember)
                {
                    int id = itidoc.m_listObjects.IndexOf(d.m_itiGroupParent);
                    _undoredoObj._newIndexList.Add(id);
                }
                else
                {
                    int id = itidoc.m_listObjects.IndexOf(d);
                    _undoredoObj._newIndexList.Add(id);
                }
            }

            _undoredoObj._newObjList.AddRange(_oldList);
            InsertAtCurrentIndex(_undoredoObj);
        }
        /// <summary>
        /// Records a Delete step from indexes and objects the caller already gathered; they are
        /// copied as given, with no lookup or cloning.
        /// </summary>
        public static void AddDeleteObject(ItiDocument itidoc, ref List<int> _indexList, ref List<ItiDrawObject> _newList)
        {
            ItiUndoRedoObject _undoredoObj = new ItiUndoRedoObject();
            _undoredoObj.Action = UndoRedoState.Delete;
            int docindex = ItiApp.MainFrame._iti6document.GetIndexOfDocument(itidoc);
            _undoredoObj.DocID = docindex;
            _undoredoObj._newIndexList.Clear();
            _undoredoObj._newObjList.Clear();
            _undoredoObj._newIndexList.AddRange(_indexList);
            _undoredoObj._newObjList.AddRange(_newList);
            InsertAtCurrentIndex(_undoredoObj);
        }
        /// <summary>
        /// The entry goes in at the current position, the loop removes entries after it, and
        /// m_Count is cut to the new position, so the old redo branch can no longer be reached.
        /// File snapshots (Add) move the position without an entry here, so the list is first
        /// filled up to m_Count.
        /// </summary>
        private static void InsertAtCurrentIndex(ItiUndoRedoObject undoredoObj)
        {
            while (m_objets.Count < m_Count) m_objets.Add(null);
            // When the position equals m_Count the insert appends: with m_Count 2 and position 2
            // the list grows to three entries, and both counters become 3.
            m_objets.Insert(m_currentIndex, undoredoObj);
            if (m_currentIndex < m_Count)
            {
                for (int i = m_currentIndex + 1; i < m_Count; i++)
                {
                    m_objets.RemoveAt(m_currentIndex + 1);
                }
            }
            m_currentIndex++;
            m_Count = m_currentIndex;
        }
        /// <summary>
        /// Records a step only when at least one object is selected, but then it stores every
        /// object in the active document, not just the selected ones. The clones hold the objects
        /// as they are at this call, and the live objects supply the indexes.
        /// </summary>
        public static void AddSelectedObject(UndoRedoState state = UndoRedoState.Change)
        {

            if (ItiApp.MainFrame.View.SelctedObjectAll.Count > 0)
            {
                List<ItiDrawObject> _oldList = new List<ItiDrawObject>();
                List<ItiDrawObject> _newList = new List<ItiDrawObject>();
                ItiDrawObject _objectClone;
                foreach (ItiDrawObject d in ItiApp.MainFrame.Document.m_listObjects)
                {
                    // The clone, not the live object, goes into the list that AddByObject stores;
                    // the result is cast with as, so a clone of another type would be stored as
                    // null.
                    _objectClone = d.Clone() as ItiDrawObject;
                    _oldList.Add(_objectClone);
                    _newList.Add(d);
                }
                AddByObject(ItiApp.MainFrame.Document, ref _oldList, ref _newList, state);
            }
        }



        /// <summary>
        /// Stores a clone of every object together with its index. IndexOf returns the first match,
        /// so the indexes run 0 to n-1 unless one object reference appears twice in the list.
        /// </summary>
        public static void AddAllObject(ItiDocument itidoc, UndoRedoState state)
        {
            ItiUndoRedoObject _undoredoObj = new ItiUndoRedoObject();
            int docindex = ItiApp.MainFrame._iti6document.GetIndexOfDocument(itidoc);
            _undoredoObj.DocID = docindex;
            _undoredoObj.Action = state;
            _undoredoObj._newIndexList.Clear();
            _undoredoObj._newObjList.Clear();
            foreach (ItiDrawObject d in itidoc.m_listObjects)
            {
                int id = itidoc.m_listObjects.IndexOf(d);
                _undoredoObj._newIndexList.Add(id);
                ItiDrawObject clone = d.Clone() as ItiDrawObject;
                _undoredoObj._newObjList.Add(clone);
            }
            InsertAtCurrentIndex(_undoredoObj);
        }
        /// <summary>
        /// Like AddAllObject but tagged AllState and with no index list; only the clones are
        /// stored.
        /// </summary>
        public static void AddDocState(ItiDocument itidoc)
        {
            ItiUndoRedoObject _undoredoObj = new ItiUndoRedoObject();
            int docindex = ItiApp.MainFrame._iti6document.GetIndexOfDocument(itidoc);
            _undoredoObj.DocID = docindex;
            _undoredoObj.Action = UndoRedoState.AllState;
            _undoredoObj._newObjList.Clear();
            foreach (ItiDrawObject d in itidoc.m_listObjects)
            {
                ItiDrawObject clone = d.Clone() as ItiDrawObject;
                _undoredoObj._newObjList.Add(clone);
            }
            InsertAtCurrentIndex(_undoredoObj);
        }
        /// <summary>
        /// Packs a Group step: the deleted objects and their indexes go into the _new lists, and
        /// the added objects and their indexes go into the _assist lists.
        /// </summary>
        public static void AddGroupObject(ItiDocument itidoc, ref List<int> _deleteIndexList, ref List<ItiDrawObject> _deleteObjList,
            ref List<int> _addIndexList, ref List<ItiDrawObject> _addObjList)
        {
            ItiUndoRedoObject _undoredoObj = new ItiUndoRedoObject();
            int docindex = ItiApp.MainFrame._iti6document.GetIndexOfDocument(itidoc);
            _undoredoObj.DocID = docindex;
            _undoredoObj.Action = UndoRedoState.Group;
            _undoredoObj._newIndexList.Clear();
            _undoredoObj._newObjList.Clear();
            _undoredoObj._assistIndexList.Clear();
            _undoredoObj._assistObjList.Clear();
            _undoredoObj._newObjList.AddRange(_deleteObjList);
            _undoredoObj._newIndexList.AddRange(_deleteIndexList);
            _undoredoObj._assistObjList.AddRange(_addObjList);
            _undoredoObj._assistIndexList.AddRange(_addIndexList);
            InsertAtCurrentIndex(_undoredoObj);
        }
        /// <summary>
        /// Steps back one position and restores the document from file number m_currentIndex, which
        /// holds the state saved before that step. Returns false only when already at position 0;
        /// every other path returns true, including one whose exception was caught and logged.
        /// </summary>
        public static bool Undo(ref ItiDocument itidoc)
        {

            try
            {

        
                // The clamp also pulls a negative position back to 0.
                if (m_currentIndex <= 0)
                {
                    m_currentIndex = 0;
                    return false;
                }
                // Decrement first: from position 3 the file read is number 2.
                m_currentIndex--;
                FileStream _savefile;
                string filename = ItiApp.WorkPath + "Undo" + ItiApp.AppKey.ToString() + "_" + Convert.ToString(m_currentIndex);
                _savefile = File.Open(filename, FileMode.Open, FileAccess.Read);
                BinaryFormatter bFormat = new BinaryFormatter();
                // The formula sheet comes from ItiApp when running from the command line,
                // otherwise from the main frame.
                SheetView sheetFormula = ItiApp.IsProcessCommandLine ? ItiApp.fpSheetForFormula : ItiApp.MainFrame.SheetForFormula;
                // ClearRange takes row, column, row count and column count: this clears the single
                // column ItiDocument.MaxColumns for MaxObjects rows, with dataOnly false.
                sheetFormula.ClearRange(0, ItiDocument.MaxColumns, ItiDocument.MaxObjects, 1, false);
                if (ItiApp.MainFrame.Document.m_itiTable != null && ItiApp.MainFrame.Document.m_itiTable.SheetView != null)
                {
                    // Only when the active document has a table with a sheet; the cleared block
                    // matches that sheet's row and column counts.
                    sheetFormula.ClearRange(0, 0, ItiApp.MainFrame.Document.m_itiTable.SheetView.RowCount, ItiApp.MainFrame.Document.m_itiTable.SheetView.ColumnCount, false);
                }

            
                // A throwaway document carries the stored ID so that GetIndexOfDocument can locate
                // the tab that owns the snapshot.
                ItiDocument newditidoc = new ItiDocument();
                newditidoc.ID = (int)bFormat.Deserialize(_savefile);
                int docindex = ItiApp.MainFrame._iti6document.GetIndexOfDocument(newditidoc);
                // Owner no longer open: position and count drop to 0, which ends both undo and
                // redo, while the files and m_objets are left as they are.
                if ((docindex < 0))//如果标签已被关闭
                {
                    m_currentIndex = 0;
                    m_Count = 0;
                    newditidoc.m_listObjects = null;
                    _savefile.Close();
                    return true;
                }
                // The snapshot belongs to another tab: that tab is selected with IsTabAddNewing
                // set around the change, the decrement is taken back, and the main frame's Undo
                // menu handler is called so the step is handled from there with that tab active.
                if (ItiApp.MainFrame.tabControl.SelectedIndex != docindex)
                {
                    ItiApp.IsTabAddNewing = true;
                    ItiApp.MainFrame.tabControl.SelectedIndex = docindex;
                    ItiApp.IsTabAddNewing = false;
                    m_currentIndex++;
                    _savefile.Close();
                    ItiApp.MainFrame.menuEditUndo_Click(null, new EventArgs());
                    return true;
                }
                else
                {
                    // Undoing the newest step saves the live state of itidoc as file number
                    // m_Count, which is the file Redo opens to come back here. E.g. with m_Count
                    // 3, undo from 3 reads file 2 and writes file 3; Redo from 2 then reads file
                    // 3.
                    if (m_currentIndex == m_Count - 1)
                    {
                        string filename1 = ItiApp.WorkPath + "Undo" + ItiApp.AppKey.ToString() + "_" + Convert.ToString(m_Count);
                        FileStream _savefile1 = File.Open(filename1, FileMode.Create, FileAccess.Write);
                        BinaryFormatter bFormat1 = new BinaryFormatter();
                        bFormat1.Serialize(_savefile1, itidoc.ID);
                        // Unlike Add, the whole object list is written here, with no range.
                        bFormat1.Serialize(_savefile1, itidoc.m_listObjects);
                        _savefile1.Close();
                    }
                }
                // The list is read from the same stream after the ID, so the read order must match
                // the write order in Add.
                newditidoc.m_listObjects = bFormat.Deserialize(_savefile) as List<ItiDrawObject>;
                _savefile.Close();
                foreach (ItiDrawObject d in newditidoc.m_listObjects)
                {
                    // Each restored object, and the objects held inside table links, label tables
                    // and groups, is re-pointed at the main frame's current document.
                    d.m_pDocument = ItiApp.MainFrame.Document;
                    if (d is ItiTableLink)
                    {
                        foreach (ItiRect r in (d as ItiTableLink).m_listLinkRect)
                        {
                            r.m_pDocument = ItiApp.MainFrame.Document;
                        }
                    }
                    else if (d is ItiLabelTable)
                    {
                        ItiLabelTable labelTable = d as ItiLabelTable;
                        foreach (ItiRect r in labelTable.m_listRects)
                        {
                            r.m_pDocument = ItiApp.MainFrame.Document;
                        }
                        foreach (ItiCheck c in labelTable.m_listChecks)
                        {
                            c.m_pDocument = ItiApp.MainFrame.Document;
                        }
                        foreach (ItiImage ii in labelTable.m_listImages)
                        {
                            ii.m_pDocument = ItiApp.MainFrame.Document;
                        }
                        foreach (ItiShape s in labelTable.m_listShapes)
                        {
                            s.m_pDocument = ItiApp.MainFrame.Document;
                        }
                        foreach (ItiQRCode q in labelTable.m_listQrcode)
                        {
                            q.m_pDocument = ItiApp.MainFrame.Document;
                        }
                        // For a label table in EDITING state, each of its ten lists (new-cell and
                        // regular rects, shapes, checks, images and QR codes) is rebuilt to hold
                        // the objects of the same type and ID found in the restored top-level
                        // list. An entry with no match is dropped, and the order follows the
                        // table's old list.
                        if (labelTable._state == ItiLabelTable.ItiLabelTableState.EDITING)
                        {
                            // Copy first, then clear, because the loop refills the same list it
                            // reads from.
                            List<ItiRect> _TempRectList = new List<ItiRect>();
                            _TempRectList.AddRange(labelTable.NewCellRects);
                            labelTable.NewCellRects.Clear();
                            foreach (ItiRect ri in _TempRectList)
                            {
                                // Linear search where the first match wins; with n restored
                                // objects and m table entries this costs up to n×m comparisons per
                                // list.
                                foreach (ItiDrawObject dii in newditidoc.m_listObjects)
                                {
                                    if (dii is ItiRect && dii.ID == ri.ID)
                                    {
                                        labelTable.NewCellRects.Add(dii as ItiRect);
                                        break;
                                    }
                                }

                            }
                            _TempRectList = new List<ItiRect>();
                            _TempRectList.AddRange(labelTable.m_listRects);
                            labelTable.m_listRects.Clear();
                            foreach (ItiRect ri in _TempRectList)
                            {
                                foreach (ItiDrawObject dii in newditidoc.m_listObjects)
                                {
                                    if (dii is ItiRect && dii.ID == ri.ID)
                                    {
                                        labelTable.m_listRects.Add(dii as ItiRect);
                                        break;
                                    }
                                }

                            }
                            List<ItiShape> _TempShapeList = new List<ItiShape>();
                            _TempShapeList.AddRange(labelTable.NewCellShapes);
                            labelTable.NewCellShapes.Clear();
                            foreach (ItiShape ri in _TempShapeList)
                            {
                                foreach (ItiDrawObject dii in newditidoc.m_listObjects)
                                {
                                    if (dii is ItiShape && dii.ID == ri.ID)
                                    {
                                        labelTable.NewCellShapes.Add(dii as ItiShape);
                                        break;
                                    }
                                }

                            }
                            _TempShapeList = new List<ItiShape>();
                            _TempShapeList.AddRange(labelTable.m_listShapes);
                            labelTable.m_listShapes.Clear();
                            foreach (ItiShape ri in _TempShapeList)
                            {
                                foreach (ItiDrawObject dii in newditidoc.m_listObjects)
                                {
                                    if (dii is ItiShape && dii.ID == ri.ID)
                                    {
                                        labelTable.m_listShapes.Add(dii as ItiShape);
                                        break;
                                    }
                                }

                            }
                            List<ItiCheck> _TempCheckList = new List<ItiCheck>();
                            _TempCheckList.AddRange(labelTable.NewCellChecks);
                            labelTable.NewCellChecks.Clear();
                            foreach (ItiCheck ri in _TempCheckList)
                            {
                                foreach (ItiDrawObject dii in newditidoc.m_listObjects)
                                {
                                    if (dii is ItiCheck && dii.ID == ri.ID)
                                    {
                                        labelTable.NewCellChecks.Add(dii as ItiCheck);
                                        break;
                                    }
                                }

                            }
                            _TempCheckList = new List<ItiCheck>();
                            _TempCheckList.AddRange(labelTable.m_listChecks);
                            labelTable.m_listChecks.Clear();
                            foreach (ItiCheck ri in _TempCheckList)
                            {
                                foreach (ItiDrawObject dii in newditidoc.m_listObjects)
                                {
                                    if (dii is ItiCheck && dii.ID == ri.ID)
                                    {
                                        labelTable.m_listChecks.Add(dii as ItiCheck);
                                        break;
                                    }
                                }

                            }
                            List<ItiImage> _TempImageList = new List<ItiImage>();
                            _TempImageList.AddRange(labelTable.NewCellImages);
                            labelTable.NewCellImages.Clear();
                            foreach (ItiImage ri in _TempImageList)
                            {
                                foreach (ItiDrawObject dii in newditidoc.m_listObjects)
                                {
                                    if (dii is ItiImage && dii.ID == ri.ID)
                                    {
                                        labelTable.NewCellImages.Add(dii as ItiImage);
                                        break;
                                    }
                                }

                            }
                            _TempImageList = new List<ItiImage>();
                            _TempImageList.AddRange(labelTable.m_listImages);
                            labelTable.m_listImages.Clear();
                            foreach (ItiImage ri in _TempImageList)
                            {
                                foreach (ItiDrawObject dii in newditidoc.m_listObjects)
                                {
                                    if (dii is ItiImage && dii.ID == ri.ID)
                                    {
                                        labelTable.m_listImages.Add(dii as ItiImage);
                                        break;
                                    }
                                }

                            }
                            List<ItiQRCode> _TempQrcodeList = new List<ItiQRCode>();
                            _TempQrcodeList.AddRange(labelTable.NewCellQrcode);
                            labelTable.NewCellQrcode.Clear();
                            foreach (ItiQRCode ri in _TempQrcodeList)
                            {
                                foreach (ItiDrawObject dii in newditidoc.m_listObjects)
                                {
                                    if (dii is ItiQRCode && dii.ID == ri.ID)
                                    {
                                        labelTable.NewCellQrcode.Add(dii as ItiQRCode);
                                        break;
                                    }
                                }

                            }
                            _TempQrcodeList = new List<ItiQRCode>();
                            _TempQrcodeList.AddRange(labelTable.m_listQrcode);
                            labelTable.m_listQrcode.Clear();
                            foreach (ItiQRCode ri in _TempQrcodeList)
                            {
                                foreach (ItiDrawObject dii in newditidoc.m_listObjects)
                                {
                                    if (dii is ItiQRCode && dii.ID == ri.ID)
                                    {
                                        labelTable.m_listQrcode.Add(dii as ItiQRCode);
                                        break;
                                    }
                                }

                            }
                            // The last editing label table met in the list becomes the forced-edit
                            // table, and while its state stays EDITING, Add records nothing.
                            ItiApp.MainFrame.ForcedEdit_LabelTable = labelTable;
                        }

                    }
                    else if (d is ItiGroup)
                    {
                        // Group members get a shallower pass: inside a group only table-link rects
                        // and label-table rects are re-pointed, besides the members themselves.
                        foreach (ItiDrawObject gobj in (d as ItiGroup).m_listGroupObject)
                        {
                            gobj.m_pDocument = ItiApp.MainFrame.Document;
                            if (gobj is ItiTableLink)
                            {
                                ItiTableLink _temptablelink = gobj as ItiTableLink;
                                foreach (ItiRect r in _temptablelink.m_listLinkRect)
                                {
                                    r.m_pDocument = ItiApp.MainFrame.Document;
                                }
                            }
                            else if (gobj is ItiLabelTable)
                            {
                                ItiLabelTable labelTable = gobj as ItiLabelTable;
                                foreach (ItiRect r in labelTable.m_listRects)
                                {
                                    r.m_pDocument = ItiApp.MainFrame.Document;
                                }
                            }
                        }
                    }
                }
                foreach (ItiDrawObject d in itidoc.m_listObjects)
                {
                    if ((d is ItiRect) || (d is ItiTableLink) || d is ItiGroup)
                    {
                        int index2 = newditidoc.m_listObjects.IndexOf(d);
                    }
                }
                // The caller's list is emptied and refilled rather than replaced, so itidoc keeps
                // the same List instance and any other holder of it sees the restored objects.
                itidoc.m_listObjects.Clear();
                itidoc.m_listObjects.AddRange(newditidoc.m_listObjects);
                // Clearing the throwaway list does not affect itidoc, which now holds its own
                // references to the objects.
                newditidoc.m_listObjects.Clear();
                newditidoc.m_listObjects = null;
            }
            catch (Exception ex)
            {
                // Any failure is only logged, and the method still returns true.
                ItiApp.WriteBJYLogFile(ex.ToString());
            }
            return true;


        }
        /// <summary>
        /// Steps forward one position and loads file number m_currentIndex after the increment;
        /// e.g. from position 2 with m_Count 3 it reads file 3, the one Undo wrote. It has no
        /// try/catch, so a missing file or unreadable data throws to the caller with the position
        /// already advanced.
        /// </summary>
        public static bool Redo(ref ItiDocument itidoc)
        {

            // Returns false only at or past m_Count, clamping the position back to m_Count.
            if (m_currentIndex >= m_Count)
            {
                m_currentIndex = m_Count;
                return false;
            }
            m_currentIndex++;
            FileStream _savefile;
            string filename = ItiApp.WorkPath + "Undo" + ItiApp.AppKey.ToString() + "_" + Convert.ToString(m_currentIndex);
            _savefile = File.Open(filename, FileMode.Open, FileAccess.Read);
            BinaryFormatter bFormat = new BinaryFormatter();
            SheetView sheetFormula = ItiApp.IsProcessCommandLine ? ItiApp.fpSheetForFormula : ItiApp.MainFrame.SheetForFormula;
            sheetFormula.ClearRange(0, ItiDocument.MaxColumns, ItiDocument.MaxObjects, 1, false);
            if (ItiApp.MainFrame.Document.m_itiTable != null && ItiApp.MainFrame.Document.m_itiTable.SheetView != null)
            {
                sheetFormula.ClearRange(0, 0, ItiApp.MainFrame.Document.m_itiTable.SheetView.RowCount, ItiApp.MainFrame.Document.m_itiTable.SheetView.ColumnCount, false);
            }
            ItiDocument newditidoc = new ItiDocument();
            // Both the ID and the list are read before the owner check, so the file is fully read
            // and closed before any tab switch.
            newditidoc.ID = (int)bFormat.Deserialize(_savefile);
            newditidoc.m_listObjects = bFormat.Deserialize(_savefile) as List<ItiDrawObject>;
            _savefile.Close();
            int docindex = ItiApp.MainFrame._iti6document.GetIndexOfDocument(newditidoc);
            // The same closed-tab reset as in Undo: both counters go to 0.
            if ((docindex < 0))//如果标签已被关闭
            {
                m_currentIndex = 0;
                m_Count = 0;
                newditidoc.m_listObjects.Clear();
                newditidoc.m_listObjects = null;
                return true;
            }
            // Another tab owns the snapshot: switch to it, take back the increment and hand over
            // to the main frame's Redo menu handler.
            if (ItiApp.MainFrame.tabControl.SelectedIndex != docindex)
            {
                ItiApp.IsTabAddNewing = true;
                ItiApp.MainFrame.tabControl.SelectedIndex = docindex;
                ItiApp.IsTabAddNewing = false;
                m_currentIndex--;
                _savefile.Close();
                ItiApp.MainFrame.menuEditRedo_Click(null, new EventArgs());
                return true;
            }
            // The same re-pointing and label-table rebuild as in Undo; a change to either copy
            // needs the same change in the other.
            foreach (ItiDrawObject d in newditidoc.m_listObjects)
            {
                d.m_pDocument = ItiApp.MainFrame.Document;
                if (d is ItiTableLink)
                {
                    foreach (ItiRect r in (d as ItiTableLink).m_listLinkRect)
                    {
                        r.m_pDocument = ItiApp.MainFrame.Document;
                    }
                }
                else if (d is ItiLabelTable)
                {
                    ItiLabelTable labelTable = d as ItiLabelTable;
                    foreach (ItiRect r in labelTable.m_listRects)
                    {
                        r.m_pDocument = ItiApp.MainFrame.Document;
                    }
                    foreach (ItiCheck c in labelTable.m_listChecks)
                    {
                        c.m_pDocument = ItiApp.MainFrame.Document;
                    }
                    foreach (ItiImage ii in labelTable.m_listImages)
                    {
                        ii.m_pDocument = ItiApp.MainFrame.Document;
                    }
                    foreach (ItiShape s in labelTable.m_listShapes)
                    {
                        s.m_pDocument = ItiApp.MainFrame.Document;
                    }
                    foreach (ItiQRCode q in labelTable.m_listQrcode)
                    {
                        q.m_pDocument = ItiApp.MainFrame.Document;
                    }
                    if (labelTable._state == ItiLabelTable.ItiLabelTableState.EDITING)
                    {
                        List<ItiRect> _TempRectList = new List<ItiRect>();
                        _TempRectList.AddRange(labelTable.NewCellRects);
                        labelTable.NewCellRects.Clear();
                        foreach (ItiRect ri in _TempRectList)
                        {
                            foreach (ItiDrawObject dii in newditidoc.m_listObjects)
                            {
                                if (dii is ItiRect && dii.ID == ri.ID)
                                {
                                    labelTable.NewCellRects.Add(dii as ItiRect);
                                    break;
                                }
                            }

                        }
                        _TempRectList = new List<ItiRect>();
                        _TempRectList.AddRange(labelTable.m_listRects);
                        labelTable.m_listRects.Clear();
                        foreach (ItiRect ri in _TempRectList)
                        {
                            foreach (ItiDrawObject dii in newditidoc.m_listObjects)
                            {
                                if (dii is ItiRect && dii.ID == ri.ID)
                                {
                                    labelTable.m_listRects.Add(dii as ItiRect);
                                    break;
                                }
                            }

                        }
                        List<ItiShape> _TempShapeList = new List<ItiShape>();
                        _TempShapeList.AddRange(labelTable.NewCellShapes);
                        labelTable.NewCellShapes.Clear();
                        foreach (ItiShape ri in _TempShapeList)
                        {
                            foreach (ItiDrawObject dii in newditidoc.m_listObjects)
                            {
                                if (dii is ItiShape && dii.ID == ri.ID)
                                {
                                    labelTable.NewCellShapes.Add(dii as ItiShape);
                                    break;
                                }
                            }

                        }
                        _TempShapeList = new List<ItiShape>();
                        _TempShapeList.AddRange(labelTable.m_listShapes);
                        labelTable.m_listShapes.Clear();
                        foreach (ItiShape ri in _TempShapeList)
                        {
                            foreach (ItiDrawObject dii in newditidoc.m_listObjects)
                            {
                                if (dii is ItiShape && dii.ID == ri.ID)
                                {
                                    labelTable.m_listShapes.Add(dii as ItiShape);
                                    break;
                                }
                            }

                        }
                        List<ItiCheck> _TempCheckList = new List<ItiCheck>();
                        _TempCheckList.AddRange(labelTable.NewCellChecks);
                        labelTable.NewCellChecks.Clear();
                        foreach (ItiCheck ri in _TempCheckList)
                        {
                            foreach (ItiDrawObject dii in newditidoc.m_listObjects)
                            {
                                if (dii is ItiCheck && dii.ID == ri.ID)
                                {
                                    labelTable.NewCellChecks.Add(dii as ItiCheck);
                                    break;
                                }
                            }

                        }
                        _TempCheckList = new List<ItiCheck>();
                        _TempCheckList.AddRange(labelTable.m_listChecks);
                        labelTable.m_listChecks.Clear();
                        foreach (ItiCheck ri in _TempCheckList)
                        {
                            foreach (ItiDrawObject dii in newditidoc.m_listObjects)
                            {
                                if (dii is ItiCheck && dii.ID == ri.ID)
                                {
                                    labelTable.m_listChecks.Add(dii as ItiCheck);
                                    break;
                                }
                            }

                        }
                        List<ItiImage> _TempImageList = new List<ItiImage>();
                        _TempImageList.AddRange(labelTable.NewCellImages);
                        labelTable.NewCellImages.Clear();
                        foreach (ItiImage ri in _TempImageList)
                        {
                            foreach (ItiDrawObject dii in newditidoc.m_listObjects)
                            {
                                if (dii is ItiImage && dii.ID == ri.ID)
                                {
                                    labelTable.NewCellImages.Add(dii as ItiImage);
                                    break;
                                }
                            }

                        }
                        _TempImageList = new List<ItiImage>();
                        _TempImageList.AddRange(labelTable.m_listImages);
                        labelTable.m_listImages.Clear();
                        foreach (ItiImage ri in _TempImageList)
                        {
                            foreach (ItiDrawObject dii in newditidoc.m_listObjects)
                            {
                                if (dii is ItiImage && dii.ID == ri.ID)
                                {
                                    labelTable.m_listImages.Add(dii as ItiImage);
                                    break;
                                }
                            }

                        }
                        List<ItiQRCode> _TempQrcodeList = new List<ItiQRCode>();
                        _TempQrcodeList.AddRange(labelTable.NewCellQrcode);
                        labelTable.NewCellQrcode.Clear();
                        foreach (ItiQRCode ri in _TempQrcodeList)
                        {
                            foreach (ItiDrawObject dii in newditidoc.m_listObjects)
                            {
                                if (dii is ItiQRCode && dii.ID == ri.ID)
                                {
                                    labelTable.NewCellQrcode.Add(dii as ItiQRCode);
                                    break;
                                }
                            }
                        }
                        _TempQrcodeList = new List<ItiQRCode>();
                        _TempQrcodeList.AddRange(labelTable.m_listQrcode);
                        labelTable.m_listQrcode.Clear();
                        foreach (ItiQRCode ri in _TempQrcodeList)
                        {
                            foreach (ItiDrawObject dii in newditidoc.m_listObjects)
                            {
                                if (dii is ItiQRCode && dii.ID == ri.ID)
                                {
                                    labelTable.m_listQrcode.Add(dii as ItiQRCode);
                                    break;
                                }
                            }
                        }
                        ItiApp.MainFrame.ForcedEdit_LabelTable = labelTable;
                    }

                }
                else if (d is ItiGroup)
                {
                    foreach (ItiDrawObject gobj in (d as ItiGroup).m_listGroupObject)
                    {
                        gobj.m_pDocument = ItiApp.MainFrame.Document;
                        if (gobj is ItiTableLink)
                        {
                            ItiTableLink _temptablelink = gobj as ItiTableLink;
                            foreach (ItiRect r in _temptablelink.m_listLinkRect)
                            {
                                r.m_pDocument = ItiApp.MainFrame.Document;
                            }
                        }
                        else if (gobj is ItiLabelTable)
                        {
                            ItiLabelTable labelTable = gobj as ItiLabelTable;
                            foreach (ItiRect r in labelTable.m_listRects)
                            {
                                r.m_pDocument = ItiApp.MainFrame.Document;
                            }
                        }
                    }
                }
            }
            foreach (ItiDrawObject d in itidoc.m_listObjects)
            {
                if ((d is ItiRect) || (d is ItiTableLink) || (d is ItiGroup))
                {
                    int index2 = newditidoc.m_listObjects.IndexOf(d);
                }
            }
            // In-place refill as in Undo, so itidoc keeps its List instance.
            itidoc.m_listObjects.Clear();
            itidoc.m_listObjects.AddRange(newditidoc.m_listObjects);
            newditidoc.m_listObjects.Clear();
            newditidoc.m_listObjects = null;
            return true;


        }
    }
}
