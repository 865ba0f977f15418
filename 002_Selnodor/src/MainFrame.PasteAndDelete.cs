/*
 * Implements the Edit menu's Paste and Delete commands for the drawing workspace. Paste reads the
 * objects held by ItiClipboard and refuses the whole batch if it would exceed the object limit or
 * break the rules that tie table links and label tables to the document's table data. It then
 * places, renames, indexes and adds each object, and writes each rect's text or formula into that
 * rect's row of the formula sheet. Delete walks the view's selection, blanks the formula-sheet
 * cells the removed objects owned, and takes them out of the document, their group or the label
 * table's new-cell lists. It also removes any selected guides. Both commands can record an undo
 * snapshot before the object list changes, and both read the forced-edit label table, whose
 * EDITING state decides where objects go.
 */
using System;
using System.Windows.Forms;
using System.Collections;
using System.Drawing;
using System.Collections.Generic;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using Microsoft.Win32;
using FarPoint.Win.Spread;

using Selnodor.Objects;
using Selnodor.MainClasses;
using MagicLibrary;
using Selnodor.Properties;
using Selnodor.PropSheet;
using Selnodor.PropSheet.Commons;

namespace Selnodor
{
    internal partial class MainFrame : System.Windows.Forms.Form, IMessageFilter
    {
        #region 편집 메뉴 단락

        /// <summary>
        /// Pastes the clipboard's objects into the current document. The whole batch is validated
        /// in a separate loop first, so a rejected paste returns before any object reaches
        /// Document.m_listObjects.
        /// </summary>
        private void menuEditPaste_Click(object sender, EventArgs e)
        {
            // Paste is refused while ItiPrpRect.m_bInputSettle is false; deleteSelectedObject sets
            // it back to true at its end.
            if (ItiPrpRect.m_bInputSettle == false)
            {
                MessageBox.Show(Properties.Resources.MsgEquInputSettle, Application.ProductName);
                return;
            }

            ItiRect childRect;

            // Without a background image there is nothing to paste onto, and the edge clamp
            // further down needs the image's width and height.
            if (Document.BackgroundImage == null)
            {
                return;
            }

            // When the current selection is a rect set, the paste command opens that rect set's
            // dialog instead, and no clipboard objects are pasted.
            if ((this.View.ObjectCount > 0) && (this.View.SelctedObject is ItiRectSet))
            {
                ItiRectSet itiRectSet = (ItiRectSet)this.View.SelctedObject;
                this.View.RectSetDlgFunction(sender, itiRectSet);
                return;
            }

            // A visible in-place text editor is hidden and disabled first, so focus is back on the
            // workspace before objects are added.
            if (this.TextEditor.Visible)
            {
                this.TextEditor.Visible = false;
                this.TextEditor.Enabled = false;
                this.Workspace.Focus();
            }

            // Holds the last column index of the first spreadsheet sheet, or -1 when there are no
            // sheets. Group child rects whose TableFieldIndex lies past it lose their field link
            // below; for example, ColumnCount 6 gives 5.
            int nSheetViewColCount = -1;
            if (this.SpreadMain.Sheets.Count > 0)
            {
                nSheetViewColCount = this.SpreadMain.Sheets[0].ColumnCount - 1; // 원본 데이터
            }

            // IsDeserializing stays true while the clipboard is read for the size check and the
            // ContainsObjects test. Each of the three paths that follow (refusal, paste, empty
            // clipboard) sets it back to false.
            ItiApp.IsDeserializing = true;

            // Counts both the document's objects and the clipboard's. When their sum would exceed
            // ItiDocument.MaxObjects, the paste is refused as a whole rather than done in part.
            if (ItiClipboard.GetObjects() != null && ItiDocument.GetObjectsCount(Document.m_listObjects) + ItiDocument.GetObjectsCount(ItiClipboard.GetObjects()) > ItiDocument.MaxObjects)
            {
                System.Windows.Forms.MessageBox.Show(Properties.Resources.ErrorOverloadObject, Application.ProductName);
                ItiApp.IsDeserializing = false;
                return;
            }

            if (ItiClipboard.ContainsObjects())
            {
                // The undo snapshot is taken before the selection is cleared and before any object
                // is added, so the recorded state is the document as it was before the paste.
                ItiUndoRedoAction.Add(Document, 0, int.MaxValue);

                this.View.ClearSelectObjectList(this.Workspace, true);

                List<ItiDrawObject> pasteObjects = ItiClipboard.GetObjects();

                ItiApp.IsDeserializing = false;

                int j = 0;
                // With a forced-edit label table set, only rects, checks, shapes, images and QR
                // codes may be pasted, and anything else is dropped from the list. After a removal
                // j steps back so the element that shifted into slot j is tested too: for [rect,
                // group, shape] the group goes at j = 1, and the shape, now at 1, is still
                // checked.
                if (ItiApp.MainFrame.ForcedEdit_LabelTable != null)
                { 
                    for (j = 0; j < pasteObjects.Count; j++)
                    {
                        if (!(pasteObjects[j] is ItiRect) && !(pasteObjects[j] is ItiCheck) && !(pasteObjects[j] is ItiShape) && !(pasteObjects[j] is ItiImage) && !(pasteObjects[j] is ItiQRCode))
                        {
                            pasteObjects.Remove(pasteObjects[j]);
                            j--;
                        }
                    }
                }

                // Scans what the document already holds, one group level deep. bFlagTable means a
                // table link is present and bFlagCard means a label table is present; the checks
                // below compare these with what is being pasted.
                bool bFlagTable = false, bFlagCard = false;
                foreach (ItiDrawObject obj in Document.m_listObjects)
                {
                    if (obj is ItiTableLink)
                        bFlagTable = true;
                    else if (obj is ItiLabelTable)
                        bFlagCard = true;
                    else if (obj is ItiGroup)
                    {
                        ItiGroup pGrp = (ItiGroup)obj;
                        foreach (ItiDrawObject src in pGrp.m_listGroupObject)
                        {
                            if (src is ItiTableLink)
                                bFlagTable = true;
                            else if (src is ItiLabelTable)
                                bFlagCard = true;
                        }
                    }
                }

                if (pasteObjects == null)
                    return;

                // Formula and value cells are written to the main frame's formula sheet, or to
                // ItiApp.fpSheetForFormula when the program runs from the command line.
                // deleteSelectedObject picks its sheet the same way.
                FarPoint.Win.Spread.SheetView fpSheetForFormula = !ItiApp.IsProcessCommandLine ? ItiApp.MainFrame.SheetForFormula : ItiApp.fpSheetForFormula;

                bool bFlagtableLink = false, bFlagLabelTable = false;

                // Validation pass. For each pasted object, whether direct or a group member, it
                // notes whether the object carries a table link or a label table. It stops the
                // paste at the first broken rule: a table link cannot join a document that has a
                // label table or the reverse, a second label table is refused, and either kind
                // needs the document's table sheet.
                for (int i = 0; i < pasteObjects.Count; i++)
                {
                    ItiDrawObject obj = pasteObjects[i];
                    ItiTableLink copyTablelink = null;
                    bFlagLabelTable = false;
                    bFlagtableLink = false;

                    if (obj is ItiTableLink)
                    {
                        bFlagtableLink = true;
                        copyTablelink = obj as ItiTableLink;
                    }
                    else if (obj is ItiLabelTable)
                        bFlagLabelTable = true;
                    else if (obj is ItiGroup)
                    {
                        ItiGroup pGrp = (ItiGroup)obj;
                        foreach (var src in pGrp.m_listGroupObject)
                        {
                            if (src is ItiTableLink)
                            {
                                bFlagtableLink = true;
                                copyTablelink = src as ItiTableLink;
                            }
                            else if (src is ItiLabelTable)
                                bFlagLabelTable = true;
                        }
                    }

                    if ((bFlagtableLink && bFlagCard) || (bFlagLabelTable && bFlagTable))
                    {
                        MessageBox.Show(Properties.Resources.TableLinkAndLabelTableCantExist, Application.ProductName);
                        return;
                    }

                    if (bFlagLabelTable)
                    {
                        if (bFlagCard)
                        {
                            MessageBox.Show(Properties.Resources.LabelTableCantDuplicate, Application.ProductName);
                            return;
                        }
                    }

                    if (bFlagtableLink || bFlagLabelTable)
                    {
                        if (this.Document.m_itiTable.m_sheet == null)
                        {
                            MessageBox.Show(Properties.Resources.TableLinkAndLabelTableCantCreateWithOutTableData, Application.ProductName);
                            return;
                        }
                    }

                    // A table link fits only a table whose sheet has one more column than its
                    // field order. For example, six sheet columns need exactly five fields, and
                    // any other count stops the paste.
                    if (bFlagtableLink && this.Document.m_itiTable.m_sheet != null && copyTablelink.m_listFieldOrder.Count != this.Document.m_itiTable.m_sheet.ColumnCount - 1)
                    {
                        MessageBox.Show(Properties.Resources.TableLinkCantCreateWithoutDifferentTable, Application.ProductName);
                        return;
                    }
                }

                // Placement pass. Each object is bound to this document, moved to its target
                // rectangle and selected, then indexed, named and added according to its type.
                for (int i = 0; i < pasteObjects.Count; i++)
                {
                    ItiDrawObject obj = pasteObjects[i];

                    obj.SetDocument(this.Document);

                    RectangleF rt = new RectangleF();

                    // In forced edit mode objects go into the cell at ForcedRowIdx and
                    // ForcedColIdx of the label table. Each one sits 10 units further right and
                    // down than the one before and is shrunk to fit. With a region 300 wide, 3
                    // columns and ForcedColIdx 1, the first object lands at Left + 110 with width
                    // at most 90, and the second at Left + 120 with width at most 80.
                    if (ItiApp.MainFrame.ForcedEdit_LabelTable != null)
                    {
                        ItiLabelTable itLabelTable = ItiApp.MainFrame.ForcedEdit_LabelTable;

                        float nWidth = itLabelTable.Region.Width / itLabelTable.m_nNumColumns - 10 * (i + 1);
                        float nHeitht = itLabelTable.Region.Height / itLabelTable.m_nNumRows - 10 * (i + 1);

                        rt = new RectangleF(itLabelTable.Region.Left + itLabelTable.Region.Width / itLabelTable.m_nNumColumns * itLabelTable.ForcedColIdx + 10 * (i + 1),
                                              itLabelTable.Region.Top + itLabelTable.Region.Height / itLabelTable.m_nNumRows * itLabelTable.ForcedRowIdx + 10 * (i + 1),
                                              obj.Region.Width > nWidth ? nWidth : obj.Region.Width, obj.Region.Height > nHeitht ? nHeitht : obj.Region.Height);

                    }
                    else if (m_nIdentificationOfDocumentinClipboad == Document.m_nIdentificationOfDocument)
                    {
                        // Pasting back into the document the clipboard came from shifts the copy
                        // 10 units right and down so it does not cover its source. Objects from
                        // another document keep their position.
                        rt = new RectangleF(obj.Region.Left + 10, obj.Region.Top + 10, obj.Region.Width, obj.Region.Height);
                    }
                    else
                    {
                        rt = obj.Region;
                    }

                    // Objects are kept within one and a half times the background image size by
                    // moving them back, not by shrinking them. With an image 1000 wide the
                    // right-edge limit is 1500, so a rect at X 1450 and 100 wide moves to X 1400.
                    if (rt.Left + rt.Width > Document.BackgroundImage.Width * 3 / 2)
                    {
                        rt.X = Document.BackgroundImage.Width * 3 / 2 - rt.Width;
                    }
                    if (rt.Top + rt.Height > Document.BackgroundImage.Height * 3 / 2)
                    {
                        rt.Y = Document.BackgroundImage.Height * 3 / 2 - rt.Height;
                    }

                    obj.Region = rt;
                    obj.SetSelection = true;

                    int nDuplicationIndex = 0;

                    if (obj is ItiRect)
                    {
                        ItiRect itiRect = obj as ItiRect;

                        // Outside forced edit mode a pasted rect is not treated as a label table
                        // member, which also decides its formula-sheet column below.
                        if (ItiApp.MainFrame.ForcedEdit_LabelTable == null)
                        {
                            itiRect.IsInLabelTable = false;
                        }

                        // A paste into the same document, or a name already in use, gets a fresh
                        // index and the name that goes with it, so two objects never share a name
                        // or a formula-sheet row.
                        if (m_nIdentificationOfDocumentinClipboad == Document.m_nIdentificationOfDocument ||
                            Document.IsUsedName(itiRect.Name, ref nDuplicationIndex, 1))
                        {
                            itiRect.Index = Document.GetAvailableObjectIndex(typeof(ItiRect));
                            itiRect.Name = Document.GetProperName(typeof(ItiRect), itiRect.Index);
                        }
                        // The field link is dropped, set to -1, when this document has no table
                        // sheet to link to.
                        if (itiRect.TableFieldIndex > 0 && itiRect.m_pDocument.m_itiTable.m_sheet == null)
                        {
                            itiRect.TableFieldIndex = -1;
                        }
                        // Each rect owns one row of the formula sheet, row Index - 1, in column
                        // ItiDocument.MaxColumns, or one column to the left when the rect is in a
                        // label table. For example, Index 5 writes row 4. A failing write is
                        // logged and the paste carries on.
                        try
                        {
                            // A formula rect gets its formula. Otherwise the formula is cleared
                            // first, and the cell gets the text for date rects or when
                            // m_strNumerical is empty, and m_strNumerical in every other case.
                            if (itiRect.TextMode == ItiRectTextMode.Formula)
                            {
                                fpSheetForFormula.SetFormula(itiRect.Index - 1, itiRect.IsInLabelTable == true ? ItiDocument.MaxColumns - 1 : ItiDocument.MaxColumns, itiRect.Formula);
                            }
                            else
                            {
                                fpSheetForFormula.SetFormula(itiRect.Index - 1, itiRect.IsInLabelTable == true ? ItiDocument.MaxColumns - 1 : ItiDocument.MaxColumns, "");
                                if (itiRect.TextMode == ItiRectTextMode.Date || itiRect.m_strNumerical == "")
                                {
                                    fpSheetForFormula.SetValue(itiRect.Index - 1, itiRect.IsInLabelTable == true ? ItiDocument.MaxColumns - 1 : ItiDocument.MaxColumns, itiRect.Text);
                                }
                                else
                                {
                                    fpSheetForFormula.SetValue(itiRect.Index - 1, itiRect.IsInLabelTable == true ? ItiDocument.MaxColumns - 1 : ItiDocument.MaxColumns, itiRect.m_strNumerical);
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            ItiApp.WriteBJYLogFile(ex.ToString());
                        }
                        Document.m_listObjects.Add(itiRect);

                        // While a label table is being edited, the rect becomes its member and is
                        // listed in NewCellRects, the same list deleteSelectedObject updates.
                        ItiLabelTable itLabelTable = ForcedEdit_LabelTable;
                        if (itLabelTable != null && itLabelTable.State == ItiLabelTable.ItiLabelTableState.EDITING)
                        {
                            itiRect.IsInLabelTable = true;
                            itLabelTable.NewCellRects.Add(itiRect);
                        }
                    }
                    else if (obj is ItiGroup)
                    {
                        ((ItiGroup)obj).m_bDrawOutLine = true;

                        // Each child rect is added to the document's top-level list while it and
                        // the following children are renamed and written to the formula sheet. The
                        // next loop takes every child rect out again, so at the end only the group
                        // itself sits at top level.
                        foreach (ItiDrawObject itDrawObject in ((ItiGroup)obj).m_listGroupObject)
                        {
                            if (itDrawObject is ItiRect)
                            {
                                childRect = itDrawObject as ItiRect;

                                Document.m_listObjects.Add(itDrawObject);

                                if (m_nIdentificationOfDocumentinClipboad == Document.m_nIdentificationOfDocument ||
                                    Document.IsUsedName(childRect.Name, ref nDuplicationIndex, 1))
                                {
                                    childRect.Index = Document.GetAvailableObjectIndex(typeof(ItiRect));
                                    childRect.Name = Document.GetProperName(typeof(ItiRect), childRect.Index);
                                }
                                // A top-level rect loses its field link only when no table sheet
                                // exists. A child keeps its link unless it points past the first
                                // sheet's last column, nSheetViewColCount.
                                if (childRect.TableFieldIndex > 0 && childRect.TableFieldIndex > nSheetViewColCount)
                                {
                                    childRect.TableFieldIndex = -1;
                                }
                                try
                                {
                                    if (childRect.TextMode == ItiRectTextMode.Formula)
                                    {
                                        fpSheetForFormula.SetFormula(childRect.Index - 1, childRect.IsInLabelTable == true ? ItiDocument.MaxColumns - 1 : ItiDocument.MaxColumns, childRect.Formula);
                                    }
                                    else
                                    {

                                        fpSheetForFormula.SetFormula(childRect.Index - 1, childRect.IsInLabelTable == true ? ItiDocument.MaxColumns - 1 : ItiDocument.MaxColumns, "");
                                        if (childRect.TextMode == ItiRectTextMode.Date || childRect.m_strNumerical == "")
                                        {
                                            fpSheetForFormula.SetValue(childRect.Index - 1, childRect.IsInLabelTable == true ? ItiDocument.MaxColumns - 1 : ItiDocument.MaxColumns, childRect.Text);
                                        }
                                        else
                                        {
                                            fpSheetForFormula.SetValue(childRect.Index - 1, childRect.IsInLabelTable == true ? ItiDocument.MaxColumns - 1 : ItiDocument.MaxColumns, childRect.m_strNumerical);
                                        }
                                    }

                                }
                                catch (Exception ex)
                                {
                                    ItiApp.WriteBJYLogFile(ex.ToString());
                                }
                            }
                            else if (itDrawObject is ItiTableLink)
                            {
                                if (bFlagCard)
                                {
                                    pasteObjects.Remove(obj);
                                    i--;
                                    break;
                                }
                            }
                        }
                        foreach (ItiDrawObject itDrawObject in ((ItiGroup)obj).m_listGroupObject)
                        {
                            if (itDrawObject is ItiRect)
                                Document.m_listObjects.Remove(itDrawObject);
                        }

                        Document.m_listObjects.Add(obj);
                    }
                    else if (obj is ItiTableLink && bFlagCard == true)
                    {
                        pasteObjects.Remove(obj);
                        i--;
                    }
                    else if (obj is ItiLabelTable && (bFlagCard == true || bFlagTable == true))
                    {
                        pasteObjects.Remove(obj);
                        i--;
                    }
                    else if (!(obj is ItiQRCode || obj is ItiCheck || obj is ItiShape || obj is ItiImage || obj is ItiTableLink || obj is ItiLabelTable)) // 아무것도 아님
                    {

                    }
                    else
                    {
                        // QR codes, checks, shapes, images, table links and label tables get the
                        // next free index for their own type. The name is regenerated only when
                        // pasting into the clipboard's source document, so a copy from another
                        // document keeps its name.
                        obj.Index = Document.GetAvailableObjectIndex(obj.GetType());

                        if (m_nIdentificationOfDocumentinClipboad == Document.m_nIdentificationOfDocument)
                        {
                            obj.Name = Document.GetProperName(obj.GetType(), obj.Index);
                        }

                        ItiLabelTable itLabelTable = ForcedEdit_LabelTable;
                        // While the label table is in EDITING state, each object is marked as
                        // inside the table and added both to the document and to the table's
                        // new-cell list for its type. The filter near the top leaves only these
                        // types when a forced-edit label table is set.
                        if (itLabelTable != null && itLabelTable.State == ItiLabelTable.ItiLabelTableState.EDITING) // Card Edit mode
                        {
                            ItiCheck itiCheck = null;

                            if (obj is ItiCheck)
                            {
                                itiCheck = obj as ItiCheck;
                                itiCheck.IsInLabelTable = true;
                                Document.m_listObjects.Add(itiCheck);
                                itLabelTable.NewCellChecks.Add(itiCheck);
                            }
                            else if (obj is ItiShape)
                            {
                                ItiShape itiShape = obj as ItiShape;
                                itiShape.IsInLabelTable = true;
                                Document.m_listObjects.Add(itiShape);
                                itLabelTable.NewCellShapes.Add(itiShape);
                            }
                            else if (obj is ItiImage)
                            {
                                ItiImage itImage = obj as ItiImage;
                                itImage.IsInLabelTable = true;
                                Document.m_listObjects.Add(itImage);
                                itLabelTable.NewCellImages.Add(itImage);
                            }
                            else if (obj is ItiQRCode)
                            {
                                ItiQRCode itiQrcode = obj as ItiQRCode;
                                itiQrcode.IsInLabelTable = true;
                                Document.m_listObjects.Add(itiQrcode);
                                itLabelTable.NewCellQrcode.Add(itiQrcode);
                            }
                        }
                        else
                        {
                            obj.Index = Document.GetAvailableObjectIndex(obj.GetType());

                            if (m_nIdentificationOfDocumentinClipboad == Document.m_nIdentificationOfDocument)
                            {
                                obj.Name = Document.GetProperName(obj.GetType(), obj.Index);
                            }

                            // Assigning BeginRow to itself runs its setter with the current value,
                            // after SetDocument has bound the table link to this document.
                            if (obj is ItiTableLink)
                            {
                                (obj as ItiTableLink).BeginRow = (obj as ItiTableLink).BeginRow;
                            }

                            Document.m_listObjects.Add(obj);
                        }
                    }
                    // CuttenObject is cleared on every object that goes through this loop,
                    // including ones removed from the paste list.
                    obj.CuttenObject = false;
                }
                // bFlagtableLink still holds the value from the last object of the validation
                // pass. Unless that object was or held a table link, the clipboard is marked as
                // coming from this document, so pasting it here again shifts the copy by 10 and
                // renames it.
                if (bFlagtableLink == false)
                {
                    this.m_nIdentificationOfDocumentinClipboad = this.Document.m_nIdentificationOfDocument;
                }

                // The clipboard is given the final paste list, after the objects dropped above
                // were removed from it.
                ItiClipboard.SetData(pasteObjects);

                // Group members are flagged selected and appended after their groups, so the
                // view's selection holds both the groups and their children.
                List<ItiDrawObject> lstPasteGroupChild = new List<ItiDrawObject>();

                foreach (var data in pasteObjects)
                {
                    if (data is ItiGroup)
                    {
                        lstPasteGroupChild.AddRange((data as ItiGroup).m_listGroupObject);
                    }
                }

                foreach (var data in lstPasteGroupChild)
                {
                    data.SetSelection = true;
                }
                pasteObjects.AddRange(lstPasteGroupChild);

                this.View.SelctedObjectAll.AddRange(pasteObjects);
                ItiApp.MainFrame._iti6document.IsModified = true;
                UpdateToolStrip();

                this.Workspace.Invalidate();
                pasteObjects.Clear();
                pasteObjects = null;

                lstPasteGroupChild.Clear();
                lstPasteGroupChild = null;

                ShowProperty();
            }
            else
            {
                // The clipboard holds no objects, so the flag set before the check is reset and
                // the document is left unchanged.
                ItiApp.IsDeserializing = false;
            }
        }

        /// <summary>
        /// Delete from the menu asks for an undo snapshot.
        /// </summary>
        private void menuEditDelete_Click(object sender, System.EventArgs e)
        {
            deleteSelectedObject(true);
        }
        /// <summary>
        /// Deletes everything in the view's selection, plus any selected guides. undoFlag decides
        /// whether a snapshot is recorded first. Afterwards it clears the selection and properties,
        /// marks the document modified, re-allows pasting and rebuilds the lists of open find and
        /// replace dialogs.
        /// </summary>
        public void deleteSelectedObject(bool undoFlag)
        {
            if (this.TextEditor.Visible)
            {
                this.TextEditor.Visible = false;
                this.TextEditor.Enabled = false;
                this.Workspace.Invalidate();
                this.Workspace.Focus();
            }

            if (this.View.ObjectCount != 0)
            {
                // In forced edit mode the selected label table members are remembered by their
                // position in their type's new-cell list and by a type tag. The table is switched
                // to NORMAL and back to EDITING around the undo snapshot, with ForcedRowIdx and
                // ForcedColIdx saved and restored, and the selection is then rebuilt from the
                // remembered positions.
                if (ItiApp.MainFrame.ForcedEdit_LabelTable != null)
                {
                    ItiLabelTable itLabelTable = ItiApp.MainFrame.ForcedEdit_LabelTable;

                    ArrayList arrSelectedIndex = new ArrayList();
                    ArrayList arrSelectedType = new ArrayList();

                    // Each in-table object adds one index and one tag, so the two lists stay
                    // aligned by position. An object not found in its list records -1.
                    foreach (var obj in this.View.SelctedObjectAll)
                    {
                        if (obj is ItiRect && (obj as ItiRect).IsInLabelTable)
                        {
                            arrSelectedIndex.Add(itLabelTable.NewCellRects.IndexOf(obj as ItiRect));
                            arrSelectedType.Add("rect");
                        }
                        if (obj is ItiCheck && (obj as ItiCheck).IsInLabelTable)
                        {
                            arrSelectedIndex.Add(itLabelTable.NewCellChecks.IndexOf(obj as ItiCheck));
                            arrSelectedType.Add("check");
                        }
                        if (obj is ItiShape && (obj as ItiShape).IsInLabelTable)
                        {
                            arrSelectedIndex.Add(itLabelTable.NewCellShapes.IndexOf(obj as ItiShape));
                            arrSelectedType.Add("shape");
                        }
                        if (obj is ItiImage && (obj as ItiImage).IsInLabelTable)
                        {
                            arrSelectedIndex.Add(itLabelTable.NewCellImages.IndexOf(obj as ItiImage));
                            arrSelectedType.Add("image");
                        }
                        if (obj is ItiQRCode && (obj as ItiQRCode).IsInLabelTable)
                        {
                            arrSelectedIndex.Add(itLabelTable.NewCellQrcode.IndexOf(obj as ItiQRCode));
                            arrSelectedType.Add("qr");
                        }
                    }
                    int nRowIdx = itLabelTable.ForcedRowIdx;
                    int nColIdx = itLabelTable.ForcedColIdx;
                    itLabelTable.State = ItiLabelTable.ItiLabelTableState.NORMAL;
                    if (undoFlag)
                    {
                        ItiUndoRedoAction.Add(Document, 0, int.MaxValue);
                    }
                    itLabelTable.ForcedColIdx = nColIdx;
                    itLabelTable.ForcedRowIdx = nRowIdx;
                    itLabelTable.State = ItiLabelTable.ItiLabelTableState.EDITING;
                    int recCount = 0;
                    // recCount walks arrSelectedType in step with arrSelectedIndex. For a
                    // selection of the second rect and the first check the lists are [1, 0] and
                    // ["rect", "check"], so NewCellRects[1] and NewCellChecks[0] are re-added to
                    // the selection and flagged selected.
                    foreach (object i in arrSelectedIndex)
                    {
                        if (arrSelectedType[recCount].ToString() == "rect")
                        {
                            this.View.SelctedObjectAll.Add(itLabelTable.NewCellRects[(int)i]);
                        }
                        if (arrSelectedType[recCount].ToString() == "check")
                        {
                            this.View.SelctedObjectAll.Add(itLabelTable.NewCellChecks[(int)i]);
                        }
                        if (arrSelectedType[recCount].ToString() == "shape")
                        {
                            this.View.SelctedObjectAll.Add(itLabelTable.NewCellShapes[(int)i]);
                        }
                        if (arrSelectedType[recCount].ToString() == "image")
                        {
                            this.View.SelctedObjectAll.Add(itLabelTable.NewCellImages[(int)i]);
                        }
                        if (arrSelectedType[recCount].ToString() == "qr")
                        {
                            this.View.SelctedObjectAll.Add(itLabelTable.NewCellQrcode[(int)i]);
                        }
                        if (arrSelectedType[recCount].ToString() == "rect")
                        {
                            itLabelTable.NewCellRects[(int)i].SetSelection = true;
                        }
                        if (arrSelectedType[recCount].ToString() == "shape")
                        {
                            itLabelTable.NewCellShapes[(int)i].SetSelection = true;
                        }
                        if (arrSelectedType[recCount].ToString() == "check")
                        {
                            itLabelTable.NewCellChecks[(int)i].SetSelection = true;
                        }
                        if (arrSelectedType[recCount].ToString() == "image")
                        {
                            itLabelTable.NewCellImages[(int)i].SetSelection = true;
                        }
                        if (arrSelectedType[recCount].ToString() == "qr")
                        {
                            itLabelTable.NewCellQrcode[(int)i].SetSelection = true;
                        }
                        recCount++;
                    }
                }
                else if (undoFlag)
                {
                    // Without a forced-edit label table the snapshot is a plain call, again made
                    // only when something is selected and undoFlag is set.
                    ItiUndoRedoAction.Add(Document, 0, int.MaxValue);
                }
            }

            FarPoint.Win.Spread.SheetView fpSheetForFormula = !ItiApp.IsProcessCommandLine ? ItiApp.MainFrame.SheetForFormula : ItiApp.fpSheetForFormula;



            // nOtherTableSelected ends as the number of table links in the document's top-level
            // list minus the selected ones. Only when it is zero are the table links'
            // formula-sheet cells cleared below. With two table links and both selected it is 0;
            // with one selected it is 1 and the cells stay.
            int nOtherTableSelected = 0;
            foreach (ItiDrawObject obj in this.Document.m_listObjects)
            {
                if (obj is ItiTableLink)
                {
                    nOtherTableSelected++;
                }
            }
            foreach (ItiDrawObject obj in this.View.SelctedObjectAll)
            {
                if (obj is ItiTableLink)
                {
                    nOtherTableSelected--;
                }
            }


            //지워질려는 데이터가 있는지 확인
            foreach (ItiDrawObject obj in this.View.SelctedObjectAll)
            {
                // A deleted rect's formula-sheet cell, at the same row and column paste uses,
                // loses its formula and gets the value "0". Write failures are only logged.
                if (obj is ItiRect)
                {
                    ItiRect itiRect = obj as ItiRect;
                    try
                    {
                        fpSheetForFormula.SetFormula(itiRect.Index - 1, itiRect.IsInLabelTable == true ? ItiDocument.MaxColumns - 1 : ItiDocument.MaxColumns, "");
                        fpSheetForFormula.SetValue(itiRect.Index - 1, itiRect.IsInLabelTable == true ? ItiDocument.MaxColumns - 1 : ItiDocument.MaxColumns, "0");
                    }
                    catch (Exception ex)
                    {
                        ItiApp.WriteBJYLogFile(ex.ToString());
                    }

                    // In edit mode the rect also leaves NewCellRects; the check, shape, image and
                    // QR branches below do the same with their own lists.
                    if (ForcedEdit_LabelTable != null && ForcedEdit_LabelTable.State == ItiLabelTable.ItiLabelTableState.EDITING)
                    {
                        ForcedEdit_LabelTable.NewCellRects.Remove(itiRect);
                    }
                }
                else if ((obj is ItiTableLink) && nOtherTableSelected == 0)
                {
                    ItiTableLink rect = obj as ItiTableLink;

                    // Clears every row of the table link for each column in m_listSelectOrder,
                    // whose entries are one-based. Select order [1, 3] over 2 rows blanks cells
                    // (0,0), (0,2), (1,0) and (1,2), each set to "0".
                    for (int i = 0; i < rect.m_nNumRows; i++)
                    {
                        for (int nCol = 0; nCol < rect.m_listSelectOrder.Count; nCol++)
                        {
                            try
                            {
                                fpSheetForFormula.SetFormula(i, rect.m_listSelectOrder[nCol] - 1, "");
                                fpSheetForFormula.SetValue(i, rect.m_listSelectOrder[nCol] - 1, "0");
                            }
                            catch (Exception ex)
                            {
                                ItiApp.WriteBJYLogFile(ex.ToString());
                            }
                        }
                    }
                }
                else if (obj is ItiCheck)
                {
                    ItiCheck itiCheck = obj as ItiCheck;
                    if (ForcedEdit_LabelTable != null && ForcedEdit_LabelTable.State == ItiLabelTable.ItiLabelTableState.EDITING)
                    {
                        ForcedEdit_LabelTable.NewCellChecks.Remove(itiCheck);
                    }
                }
                else if (obj is ItiShape)
                {
                    ItiShape itiShape = obj as ItiShape;
                    if (ForcedEdit_LabelTable != null && ForcedEdit_LabelTable.State == ItiLabelTable.ItiLabelTableState.EDITING)
                    {
                        ForcedEdit_LabelTable.NewCellShapes.Remove(itiShape);
                    }
                }
                else if (obj is ItiImage)
                {
                    ItiImage itiImage = obj as ItiImage;
                    if (ForcedEdit_LabelTable != null && ForcedEdit_LabelTable.State == ItiLabelTable.ItiLabelTableState.EDITING)
                    {
                        ForcedEdit_LabelTable.NewCellImages.Remove(itiImage);
                    }
                }
                else if (obj is ItiQRCode)
                {
                    ItiQRCode itiQRCode = obj as ItiQRCode;
                    if (ForcedEdit_LabelTable != null && ForcedEdit_LabelTable.State == ItiLabelTable.ItiLabelTableState.EDITING)
                    {
                        ForcedEdit_LabelTable.NewCellQrcode.Remove(itiQRCode);
                    }
                }


                // Whatever the type, the object is then removed from where it lives and disposed.
                // A group member leaves its parent group's list, anything else leaves the
                // document's top-level list, and a label table is set to NORMAL first.
                if (obj.m_bIsGroupMember && obj.m_itiGroupParent != null)
                {
                    ItiGroup itiGroup = obj.m_itiGroupParent as ItiGroup;
                    if (obj is ItiLabelTable)
                    {
                        ItiLabelTable itLabelTable2 = obj as ItiLabelTable;
                        itLabelTable2.State = ItiLabelTable.ItiLabelTableState.NORMAL;
                        itiGroup.m_listGroupObject.Remove(obj);

                        obj.Dispose();
                    }
                    else
                    {
                        itiGroup.m_listGroupObject.Remove(obj);

                        obj.Dispose();
                    }

                    // m_bChildResize is on while the group's region is recomputed from the
                    // remaining members. A group left empty is removed. A group left with one
                    // member is removed too, and that member moves to the top level and is no
                    // longer marked as a group member.
                    itiGroup.m_bChildResize = true;
                    itiGroup.SetSelection = false;
                    itiGroup.Region = this.View.CalcGroupRegion(itiGroup.m_listGroupObject);
                    itiGroup.m_bChildResize = false;
                    if (itiGroup.m_listGroupObject.Count == 0)
                    {
                        this.Document.m_listObjects.Remove(itiGroup);
                    }
                    else if (itiGroup.m_listGroupObject.Count == 1)
                    {
                        this.Document.m_listObjects.Remove(itiGroup);
                        this.Document.m_listObjects.Add(itiGroup.m_listGroupObject[0]);
                        itiGroup.m_listGroupObject[0].m_itiGroupParent = null;
                        itiGroup.m_listGroupObject[0].m_bIsGroupMember = false;
                        itiGroup.m_listGroupObject.Clear();
                    }
                }
                else if (obj is ItiLabelTable)
                {
                    ItiLabelTable labelTable = obj as ItiLabelTable;
                    labelTable.State = ItiLabelTable.ItiLabelTableState.NORMAL;

                    this.Document.m_listObjects.Remove(obj);

                    obj.Dispose();
                }
                else
                {
                    this.Document.m_listObjects.Remove(obj);

                    obj.Dispose();
                }
            }

            // Selected guides are removed from the document's guide lists by value. When no
            // horizontal or vertical guide remains, snapping to guides is switched off.
            if (this.View.m_listSelectedHGuide.Count > 0 || this.View.m_listSelectedVGuide.Count > 0)
            {
                foreach (object obj in this.View.m_listSelectedHGuide)
                {
                    float nGuidePt = (float)obj;
                    this.Document.m_listHGuide.Remove(nGuidePt);
                }
                foreach (object obj in this.View.m_listSelectedVGuide)
                {
                    float nGuidePt = (float)obj;
                    this.Document.m_listVGuide.Remove(nGuidePt);
                }

                if (this.Document.m_listHGuide.Count == 0 && this.Document.m_listVGuide.Count == 0)
                {
                    this.Document.m_bIsSnapeToGuide = false;
                }
            }

            fpSheetForFormula = null;

            this.View.ClearSelectObjectList(this.Workspace, true);
            // The table is cycled through NORMAL back to EDITING again. The locals' names are
            // swapped, but each index is written back to the property it was read from, so
            // ForcedRowIdx and ForcedColIdx both keep their values.
            if (ForcedEdit_LabelTable != null && ForcedEdit_LabelTable.State == ItiLabelTable.ItiLabelTableState.EDITING)
            {
                ItiLabelTable itLabelTable = ForcedEdit_LabelTable;

                int nRowIdx = itLabelTable.ForcedColIdx;
                int nColIdx = itLabelTable.ForcedRowIdx;
                itLabelTable.State = ItiLabelTable.ItiLabelTableState.NORMAL;
                itLabelTable.ForcedRowIdx = nColIdx;
                itLabelTable.ForcedColIdx = nRowIdx;
                itLabelTable.State = ItiLabelTable.ItiLabelTableState.EDITING;
            }
            this.Workspace.Focus();
            this.Workspace.Invalidate();
            ItiApp.MainFrame.ClearProperty();
            ItiApp.MainFrame._iti6document.IsModified = true;
            UpdateToolStrip();
            // Re-allows pasting, which menuEditPaste_Click refuses while this flag is false.
            ItiPrpRect.m_bInputSettle = true;
            // Open find and replace dialogs are asked to rebuild their lists after the deletion.
            if (this.finddlg != null)
            {
                this.finddlg.makeFindList();
            }
            if (this.replacedlg != null)
            {
                this.replacedlg.makeFindAndReplaceList();
            }
        }
        #endregion
    }
}
