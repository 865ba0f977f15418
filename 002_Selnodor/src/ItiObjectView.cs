using System;
using System.Collections.Generic;

namespace Selnodor
{
    partial class ItiObjectView : IDisposable
    {
        /// <summary>
        /// Returns false only when an object being created in a forced-edit label-table cell would
        /// reach outside that cell; that object is then removed and the selection cleared. Every
        /// other path returns true, including the early exits that change nothing. nIsMovingMode is
        /// handed to CalcHW and Resize, and the values 0 and 1 also make each processed object
        /// finish with EndResize.
        /// </summary>
        public bool ResizeObject(object sender, System.Drawing.PointF ptMousePoint, int nIsMovingMode)
        {
            int docwidth = Document.BackgroundImage.Width, docheight = Document.BackgroundImage.Height;

            // A press further than half the document left of or above the origin ends the step
            // unchanged. Example: with an 800x600 background the limit is X = -400, so a press at
            // X = -450 is ignored.
            if (m_ptLBtnDown.X < (-docwidth / 2) || m_ptLBtnDown.Y < (-docheight / 2))
                return true;

            bool isObjInRect = false;
            int nRotationObjCount = 0;

            // Rotatable objects are counted. A selected ItiRectSet that cannot rotate sets
            // isObjInRect, which later limits both passes to RectSet objects only.
            foreach (Selnodor.Objects.ItiDrawObject obj in _selected_objects)
            {
                if (obj.CanRotate)
                    nRotationObjCount++;
                else if (obj is Selnodor.Objects.ItiRectSet) 
                    isObjInRect = true;
            }

            if (m_itiResizeState == ItiEnumResize.resizeRotate)
            {
                // Rotation goes ahead only when the rotatable count equals ObjectCount and is at
                // most one; two rotatable objects, or one beside a fixed object, end the step with
                // nothing changed.
                if (nRotationObjCount > 1 || nRotationObjCount != ObjectCount)
                    return true;
            }

            for (int i = 0; i < ObjectCount; i++)
            {
                // obj may be replaced by its group parent further down, so the object resized in
                // this pass can differ from the list entry.
                var obj = _selected_objects[i];

                // 라벨테이블이 편집중이면 패스..
                if (obj is Selnodor.Objects.ItiLabelTable && (obj as Objects.ItiLabelTable).State
                    == Selnodor.Objects.ItiLabelTable.ItiLabelTableState.EDITING)
                {
                    // A label table being edited keeps its region while the drag goes on.
                    continue;
                }

                if (obj.m_bIsGroupMember)
                {
                    // On every step the parent's SetLockRegion is recomputed as true if any member
                    // of the group has it and false otherwise, so one locked member freezes the
                    // whole group. The parent is expected to be an ItiGroup for the cast.
                    bool lock_region = false;
                    foreach (Objects.ItiDrawObject subobj in
                        (obj.m_itiGroupParent as Objects.ItiGroup).m_listGroupObject)
                    {
                        if (subobj.SetLockRegion)
                        {
                            lock_region = true;
                            break;
                        }
                    }
                    obj.m_itiGroupParent.SetLockRegion = lock_region;
                }

                if (obj.SetLockRegion) 
                    continue;
                if (obj.m_bIsGroupMember && obj.m_itiGroupParent.SetLockRegion)
                    continue;

                if (obj.m_bIsGroupMember)
                {
                    // Only the first selected member of a group, in list order, stands for it, so
                    // the parent is not resized twice. Example: members of one group at indexes 1
                    // and 4; index 4 finds index 1 and is skipped.
                    bool overlapped = false;
                    for (int k = 0; k < i; k++)
                    {
                        if (_selected_objects[k].m_bIsGroupMember
                            && obj.m_itiGroupParent == _selected_objects[k].m_itiGroupParent)
                        {
                            overlapped = true;
                            break;
                        }
                    }
                    if (overlapped) continue;

                    // From here on the group parent, not the member, is resized.
                    obj = obj.m_itiGroupParent;
                }

                if (isObjInRect && !(obj is Selnodor.Objects.ItiRectSet))
                    continue;

                // Objects still being created are not resized in this pass; the second pass builds
                // their region from the press point.
                if (obj.m_bIsCreating)
                    continue;
                // CalcHW is run before each Resize with the same moving mode, here and again when
                // the snap is replayed.
                obj.CalcHW(nIsMovingMode);

                // For a real handle drag the grabbed handle is first mapped onto the unrotated
                // shape; a move (resizeNone) or a rotation passes the state on unchanged.
                if (m_itiResizeState != ItiEnumResize.resizeNone && m_itiResizeState != ItiEnumResize.resizeRotate
                    && m_itiRealResizePos != ItiEnumResize.resizeNone)
                {
                    obj.Resize(HandleOnUnrotatedShape(obj), m_ptLBtnDown, ptMousePoint, nIsMovingMode);
                    continue;
                }

                obj.Resize(m_itiResizeState, m_ptLBtnDown, ptMousePoint, nIsMovingMode);
            }

            for (int i = 0; i < ObjectCount; i++)
            {
                // This pass repeats the filters of the first one but does not skip objects being
                // created, so their region is set here.
                var obj = _selected_objects[i];

                System.Drawing.PointF ptSnapGrid = System.Drawing.PointF.Empty;
                System.Drawing.PointF ptSnapGuide = System.Drawing.PointF.Empty;
                System.Drawing.PointF ptObjectLocation = System.Drawing.PointF.Empty;
                System.Drawing.PointF ptSnapVirtualGuide = System.Drawing.PointF.Empty;

                // ThroughSnapVirtual packs two codes into this value: the low byte for the
                // vertical guide and the next byte for the horizontal guide.
                int nSnapVirtTypeResult = 0; //공통스냅 사용여부
                // hrect and vrect receive the objects that the virtual guide snapped against; they
                // place the drawn guide lines.
                Selnodor.Objects.ItiDrawObject hrect = null;
                Selnodor.Objects.ItiDrawObject vrect = null;

                if (obj is Selnodor.Objects.ItiLabelTable && (obj as Objects.ItiLabelTable).State
                    == Selnodor.Objects.ItiLabelTable.ItiLabelTableState.EDITING)
                {
                    continue;
                }

                // 컨텐츠 속성에 LockRegion이 적용되어 있으면 region의 변경이 없게 한다.
                if (obj.m_bIsGroupMember)
                {
                    bool lock_region = false;
                    foreach (Objects.ItiDrawObject subobj in
                        (obj.m_itiGroupParent as Objects.ItiGroup).m_listGroupObject)
                    {
                        if (subobj.SetLockRegion)
                        {
                            lock_region = true;
                            break;
                        }
                    }
                    obj.m_itiGroupParent.SetLockRegion = lock_region;
                }

                if (obj.SetLockRegion) continue;
                if (obj.m_bIsGroupMember && obj.m_itiGroupParent.SetLockRegion) continue;

                if (obj.m_bIsGroupMember)
                {
                    bool overlapped = false;
                    for (int k = 0; k < i; k++)
                    {
                        if (_selected_objects[k].m_bIsGroupMember
                            && obj.m_itiGroupParent == _selected_objects[k].m_itiGroupParent)
                        {
                            overlapped = true;
                            break;
                        }
                    }
                    if (overlapped) continue;

                    obj = obj.m_itiGroupParent;
                }

                if (isObjInRect && !(obj is Selnodor.Objects.ItiRectSet))
                    continue;

                // While rotating, tempregion stays empty and the whole snap-and-apply block is
                // skipped, so the object keeps what Resize produced in the first pass.
                System.Drawing.RectangleF tempregion = new System.Drawing.RectangleF();

                if (m_itiResizeState != ItiEnumResize.resizeRotate)
                {
                    // tempregion starts as the region the first pass just produced. Each snap
                    // below builds a candidate location from it, and one candidate is picked
                    // later.
                    tempregion = obj.Region;

                    Selnodor.ItiGridSnapDirection det_snap_dir = ItiGridSnapDirection.NONE;

                    switch (m_itiResizeState)
                    {
                        // A move (resizeNone) uses the document's own snap direction. Each resize
                        // handle maps to the matching corner or edge, and any other state leaves
                        // NONE.
                        case ItiEnumResize.resizeNone: det_snap_dir = Document.m_itiGridSnapDirect; break;
                        case ItiEnumResize.resizeLeftTop: det_snap_dir = ItiGridSnapDirection.LeftTop; break;
                        case ItiEnumResize.resizeLeftBottom: det_snap_dir = ItiGridSnapDirection.LeftBottom; break;
                        case ItiEnumResize.resizeRightTop: det_snap_dir = ItiGridSnapDirection.RightTop; break;
                        case ItiEnumResize.resizeRightBottom: det_snap_dir = ItiGridSnapDirection.RightBottom; break;
                        case ItiEnumResize.resizeTop: det_snap_dir = ItiGridSnapDirection.Top; break;
                        case ItiEnumResize.resizeBottom: det_snap_dir = ItiGridSnapDirection.Bottom; break;
                        case ItiEnumResize.resizeLeft: det_snap_dir = ItiGridSnapDirection.Left; break;
                        case ItiEnumResize.resizeRight: det_snap_dir = ItiGridSnapDirection.Right; break;
                        default:
                            break;
                    }


                    #region 공통스냅 가이드라인 활성화시
                    // Holding Alt turns the virtual guides off for this step.
                    if (ItiRegistry.AutoValue.UseVirtualGuide
                        && (System.Windows.Forms.Control.ModifierKeys & System.Windows.Forms.Keys.Alt) == 0)
                    {
                        // When m_itiPrevObjCopy is set and is a different object, snapping is
                        // measured on that copy instead of obj; the grid and guide snaps below
                        // make the same choice. The last argument tells ThroughSnapVirtual whether
                        // exactly one object is selected.
                        if (m_itiPrevObjCopy == null || obj == m_itiPrevObjCopy)
                        {
                            ptSnapVirtualGuide = Document.ThroughSnapVirtual(tempregion, m_itiResizeState
                                , ref hrect, ref vrect
                                , ref nSnapVirtTypeResult, _selected_objects.Count == 1);
                        }
                        else
                        {
                            ptSnapVirtualGuide = Document.ThroughSnapVirtual(m_itiPrevObjCopy.Region, m_itiResizeState
                                , ref hrect, ref vrect
                                , ref nSnapVirtTypeResult, _selected_objects.Count == 1);
                        }

                        // ThroughSnapVirtual returns an offset, and the candidate is tempregion's
                        // corner shifted by it. A zero offset keeps the virtual guide out of the
                        // final choice.
                        ptObjectLocation = new System.Drawing.PointF(tempregion.Location.X + ptSnapVirtualGuide.X, tempregion.Location.Y + ptSnapVirtualGuide.Y);
                    }
                    #endregion

                    #region 그리드 스냅이 활성화 시
                    if (Document.m_bIsSnapeToGrid && Document.m_bIsGridOn)
                    {
                        if (m_itiPrevObjCopy == null || obj == m_itiPrevObjCopy)
                        {
                            // The reference point for the grid is the corner or edge point named
                            // by det_snap_dir.
                            ptSnapGrid = obj.GetCornerPoint(det_snap_dir);
                        }
                        else
                        {
                            ptSnapGrid = m_itiPrevObjCopy.GetCornerPoint(det_snap_dir);
                        }
                        System.Drawing.PointF nTempSnap = System.Drawing.Point.Empty;
                        switch (det_snap_dir)
                        {
                            case ItiGridSnapDirection.Left:
                            case ItiGridSnapDirection.Right:
                            case ItiGridSnapDirection.Top:
                            case ItiGridSnapDirection.Bottom:
                                // For edge handles the mouse point itself is snapped; for corners
                                // and moves the object's reference point is snapped.
                                nTempSnap = Document.ThroughSnap(ptMousePoint, "GRID");
                                break;
                            default:
                                nTempSnap = Document.ThroughSnap(ptSnapGrid, "GRID");
                                break;
                        }
                        // The grid candidate shifts tempregion's top-left by the distance from the
                        // reference point to its snapped point. Example: a point at (13,27) snaps
                        // to (10,30), a delta of (-3,3), so a region at (5,20) gives (2,23).
                        ptSnapGrid = new System.Drawing.PointF(tempregion.Left + (nTempSnap.X - ptSnapGrid.X), tempregion.Top + (nTempSnap.Y - ptSnapGrid.Y));
                    }
                    #endregion

                    #region 가이드 라인 스냅이 활성화 시
                    if (Document.m_bIsSnapeToGuide && Document.m_bIsGuideOn)
                    {
                        System.Drawing.PointF nTempValue, nTempResult;
                        System.Drawing.PointF ptTempSnap;
                        // nTempResult holds the chosen guide offset for each axis and starts at
                        // zero.
                        ptSnapGuide = System.Drawing.PointF.Empty;
                        nTempValue = System.Drawing.PointF.Empty;
                        nTempResult = System.Drawing.PointF.Empty;

                        // A resize tests only the grabbed point, so the first test always takes
                        // its offset. A move tests all four corners.
                        if (m_itiResizeState != ItiEnumResize.resizeNone)
                        {
                            //가이드 라인을 확인 한다
                            if (m_itiPrevObjCopy == null || obj == m_itiPrevObjCopy)
                            {
                                nTempValue = obj.GetCornerPoint(det_snap_dir);
                            }
                            else
                            {
                                nTempValue = m_itiPrevObjCopy.GetCornerPoint(det_snap_dir);
                            }
                            ptTempSnap = Document.ThroughSnap(nTempValue, "GUIDE");
                            // A new offset is taken while nothing nonzero has been found, and
                            // after that only a smaller nonzero one, so each axis ends with its
                            // smallest nonzero offset. Example: X offsets 4, -2, 0, 6 give 4, then
                            // -2, and then stay -2.
                            if (nTempResult.X == 0 || (nTempResult.X != 0 && (ptTempSnap.X - nTempValue.X != 0)
                                        && (Math.Abs(nTempResult.X) > Math.Abs(ptTempSnap.X - nTempValue.X))))
                            {
                                nTempResult.X = ptTempSnap.X - nTempValue.X;
                            }

                            if (nTempResult.Y == 0 || (nTempResult.Y != 0 && (ptTempSnap.Y - nTempValue.Y != 0)
                                        && (Math.Abs(nTempResult.Y) > Math.Abs(ptTempSnap.Y - nTempValue.Y))))
                            {
                                nTempResult.Y = ptTempSnap.Y - nTempValue.Y;
                            }
                        }
                        else
                        {
                            if (m_itiPrevObjCopy == null || obj == m_itiPrevObjCopy)
                            {
                                // The corners are tried in the order LeftTop, RightTop,
                                // LeftBottom, RightBottom. X and Y are chosen independently, so
                                // they may come from different corners.
                                nTempValue = obj.GetCornerPoint(ItiGridSnapDirection.LeftTop);
                            }
                            else
                            {
                                nTempValue = m_itiPrevObjCopy.GetCornerPoint(ItiGridSnapDirection.LeftTop);
                            }
                            ptTempSnap = Document.ThroughSnap(nTempValue, "GUIDE");
                            if (nTempResult.X == 0 || (nTempResult.X != 0 && (ptTempSnap.X - nTempValue.X != 0)
                                        && (Math.Abs(nTempResult.X) > Math.Abs(ptTempSnap.X - nTempValue.X))))
                            {
                                nTempResult.X = ptTempSnap.X - nTempValue.X;
                            }

                            if (nTempResult.Y == 0 || (nTempResult.Y != 0 && (ptTempSnap.Y - nTempValue.Y != 0)
                                        && (Math.Abs(nTempResult.Y) > Math.Abs(ptTempSnap.Y - nTempValue.Y))))
                            {
                                nTempResult.Y = ptTempSnap.Y - nTempValue.Y;
                            }

                            if (m_itiPrevObjCopy == null || obj == m_itiPrevObjCopy)
                            {
                                nTempValue = obj.GetCornerPoint(ItiGridSnapDirection.RightTop);
                            }
                            else
                            {
                                nTempValue = m_itiPrevObjCopy.GetCornerPoint(ItiGridSnapDirection.RightTop);
                            }
                            ptTempSnap = Document.ThroughSnap(nTempValue, "GUIDE");
                            if (nTempResult.X == 0 || (nTempResult.X != 0 && (ptTempSnap.X - nTempValue.X != 0)
                                        && (Math.Abs(nTempResult.X) > Math.Abs(ptTempSnap.X - nTempValue.X))))
                            {
                                nTempResult.X = ptTempSnap.X - nTempValue.X;
                            }

                            if (nTempResult.Y == 0 || (nTempResult.Y != 0 && (ptTempSnap.Y - nTempValue.Y != 0)
                                        && (Math.Abs(nTempResult.Y) > Math.Abs(ptTempSnap.Y - nTempValue.Y))))
                            {
                                nTempResult.Y = ptTempSnap.Y - nTempValue.Y;
                            }

                            if (m_itiPrevObjCopy == null || obj == m_itiPrevObjCopy)
                            {
                                nTempValue = obj.GetCornerPoint(ItiGridSnapDirection.LeftBottom);
                            }
                            else
                            {
                                nTempValue = m_itiPrevObjCopy.GetCornerPoint(ItiGridSnapDirection.LeftBottom);
                            }
                            ptTempSnap = Document.ThroughSnap(nTempValue, "GUIDE");
                            if (nTempResult.X == 0 || (nTempResult.X != 0 && (ptTempSnap.X - nTempValue.X != 0)
                                        && (Math.Abs(nTempResult.X) > Math.Abs(ptTempSnap.X - nTempValue.X))))
                            {
                                nTempResult.X = ptTempSnap.X - nTempValue.X;
                            }

                            if (nTempResult.Y == 0 || (nTempResult.Y != 0 && (ptTempSnap.Y - nTempValue.Y != 0)
                                        && (Math.Abs(nTempResult.Y) > Math.Abs(ptTempSnap.Y - nTempValue.Y))))
                            {
                                nTempResult.Y = ptTempSnap.Y - nTempValue.Y;
                            }

                            if (m_itiPrevObjCopy == null || obj == m_itiPrevObjCopy)
                            {
                                nTempValue = obj.GetCornerPoint(ItiGridSnapDirection.RightBottom);
                            }
                            else
                            {
                                nTempValue = m_itiPrevObjCopy.GetCornerPoint(ItiGridSnapDirection.RightBottom);
                            }

                            ptTempSnap = Document.ThroughSnap(nTempValue, "GUIDE");
                            if (nTempResult.X == 0 || (nTempResult.X != 0 && (ptTempSnap.X - nTempValue.X != 0)
                                        && (Math.Abs(nTempResult.X) > Math.Abs(ptTempSnap.X - nTempValue.X))))
                            {
                                nTempResult.X = ptTempSnap.X - nTempValue.X;
                            }

                            if (nTempResult.Y == 0 || (nTempResult.Y != 0 && (ptTempSnap.Y - nTempValue.Y != 0)
                                        && (Math.Abs(nTempResult.Y) > Math.Abs(ptTempSnap.Y - nTempValue.Y))))
                            {
                                nTempResult.Y = ptTempSnap.Y - nTempValue.Y;
                            }
                        }

                        // When no guide is near, both offsets stay zero and the guide candidate
                        // equals the current location.
                        ptSnapGuide = new System.Drawing.PointF(tempregion.Location.X + nTempResult.X, tempregion.Location.Y + nTempResult.Y);
                    }
                    #endregion

                    #region 단일스냅(오브젝트 자기자신끼리 붙을 때) 이 활성화 시
                    System.Drawing.PointF ptTempLocation = new System.Drawing.PointF();

                    if (obj.m_bSnapOneself)
                    {
                        // The self-snap candidate starts at the current location. Each axis on
                        // which the mouse is still less than 8 units from the press point is
                        // pinned back to OldRegion.
                        ptTempLocation = tempregion.Location;

                        // 오브젝트의 원래 위치에서 8 만큼 마우스가 이동 하였을 경우 Flag를 Disable시킨다.
                        if (Math.Abs(ptMousePoint.X - m_ptLBtnDown.X) >= 8f
                        || Math.Abs(ptMousePoint.Y - m_ptLBtnDown.Y) >= 8f)
                        {
                            // Clearing the flag here also stops the self snap being chosen below
                            // in this same step, so the object follows the mouse as soon as it
                            // leaves the 8-unit range on either axis.
                            obj.m_bSnapOneself = false;
                        }

                        // 마우스가 x 방향으로 8 만큼 이동하지 않았으면 단일스냅
                        if (Math.Abs(ptMousePoint.X - m_ptLBtnDown.X) < 8f)
                        {
                            ptTempLocation.X = obj.OldRegion.Location.X;
                        }

                        // 마우스가 y 방향으로 8 만큼 이동하지 않았으면 단일스냅
                        if (Math.Abs(ptMousePoint.Y - m_ptLBtnDown.Y) < 8f)
                        {
                            ptTempLocation.Y = obj.OldRegion.Location.Y;
                        }
                    }
                    #endregion

                    #region 그리드 스냅과 가이드 라인 스냅이 활성화 시

                    // Order of choice: a nonzero virtual-guide offset wins; otherwise grid and
                    // guide together, then grid alone, then guide alone, then self snap. With none
                    // of them the first pass's location stays.
                    if (ItiRegistry.AutoValue.UseVirtualGuide
                        && (ptSnapVirtualGuide.X != 0 || ptSnapVirtualGuide.Y != 0))
                    {
                        //regions value set
                        tempregion.Location = ptObjectLocation;
                    }
                    else
                    {
                        if (Document.m_bIsGridOn && Document.m_bIsSnapeToGrid
                && Document.m_bIsSnapeToGuide && Document.m_bIsGuideOn)
                        {
                            // With both snaps on, the candidate nearer the current location wins,
                            // but a guide at zero distance (no guide nearby) loses to the grid.
                            // Example: grid 3 units away and guide 1.5 away gives the guide; a
                            // guide 0 away gives the grid.
                            double dGridDist = Math.Sqrt((ptSnapGrid.X - tempregion.X) * (ptSnapGrid.X - tempregion.X) + (ptSnapGrid.Y - tempregion.Y) * (ptSnapGrid.Y - tempregion.Y));
                            double dGuideDist = Math.Sqrt((ptSnapGuide.X - tempregion.X) * (ptSnapGuide.X - tempregion.X) + (ptSnapGuide.Y - tempregion.Y) * (ptSnapGuide.Y - tempregion.Y));

                            tempregion.Location = (dGridDist > dGuideDist && dGuideDist > 0) ? ptSnapGuide : ptSnapGrid;
                        }
                        else if (Document.m_bIsGridOn && Document.m_bIsSnapeToGrid)
                        {
                            tempregion.Location = ptSnapGrid;
                        }
                        else if (Document.m_bIsSnapeToGuide && Document.m_bIsGuideOn)
                        {
                            if (ptSnapGuide.X != 10000)
                            {
                                tempregion.Location = ptSnapGuide;
                            }
                        }
                        else if (obj.m_bSnapOneself)
                        {
                            tempregion.Location = ptTempLocation;
                        }
                    }
                    #endregion

                    #region 사각형이나 원을 생성 시킬 때 shift 키가 눌러져 있을 경우 1:1 비율(정사각형, 원) 생성

                    // A new object's region is rebuilt so that Location is the press point and
                    // Width and Height are signed toward the side that was dragged.
                    if (obj.m_bIsCreating)
                    {
                        if (!obj.Region.IsEmpty)
                        {
                            // The comparison with == means Shift must be held alone; Shift with
                            // Ctrl, for example, takes the free-form branch.
                            if (System.Windows.Forms.Control.ModifierKeys == System.Windows.Forms.Keys.Shift)
                            {
                                float newwidth = 0, newheight = 0, newfactor = 1, temparea;

                                // newwidth and newheight are signed distances from the press point
                                // to the dragged left or right edge and to the dragged top or
                                // bottom edge.
                                if (obj.Region.Left < m_ptLBtnDown.X)
                                    newwidth = -m_ptLBtnDown.X + tempregion.Left;
                                else if (obj.Region.Right > m_ptLBtnDown.X)
                                    newwidth = -m_ptLBtnDown.X + tempregion.Right;

                                if (obj.Region.Top < m_ptLBtnDown.Y)
                                    newheight = -m_ptLBtnDown.Y + tempregion.Top;
                                else if (obj.Region.Bottom > m_ptLBtnDown.Y)
                                    newheight = -m_ptLBtnDown.Y + tempregion.Bottom;

                                // Scaling by the ratio makes both sizes as large as the bigger one
                                // while each keeps its sign. Example: width 40 and height -10 give
                                // factor 4, so the height becomes -40, a 40 by 40 square toward
                                // negative Y.
                                newfactor = Math.Abs(newwidth / newheight);

                                if (newfactor > 1)
                                {
                                    temparea = newheight * newfactor;
                                    newheight = temparea;
                                }
                                else
                                {
                                    temparea = newwidth / newfactor;
                                    newwidth = temparea;
                                }

                                tempregion.Width = newwidth;
                                tempregion.Height = newheight;
                                tempregion.Location = new System.Drawing.PointF(m_ptLBtnDown.X, m_ptLBtnDown.Y);
                            }
                            else
                            {
                                // Example: press at X 100 and the region dragged left to 60 gives
                                // Width = 60 - 100 = -40 with X staying 100.
                                if (obj.Region.Left < m_ptLBtnDown.X)
                                {
                                    tempregion.Width = -m_ptLBtnDown.X + tempregion.Left;
                                    tempregion.Location = new System.Drawing.PointF(m_ptLBtnDown.X, tempregion.Top);
                                }
                                else if (obj.Region.Right > m_ptLBtnDown.X)
                                {
                                    float nRectTemp;
                                    // The right edge is saved before Location moves, because
                                    // changing X would also move Right.
                                    nRectTemp = tempregion.Right;
                                    tempregion.Location = new System.Drawing.PointF(m_ptLBtnDown.X, tempregion.Top);
                                    tempregion.Width = nRectTemp - m_ptLBtnDown.X;
                                }

                                if (obj.Region.Top < m_ptLBtnDown.Y)
                                {
                                    tempregion.Height = -m_ptLBtnDown.Y + tempregion.Top;
                                    tempregion.Location = new System.Drawing.PointF(tempregion.Left, m_ptLBtnDown.Y);
                                }
                                else if (obj.Region.Bottom > m_ptLBtnDown.Y)
                                {
                                    float nRectTemp;
                                    nRectTemp = tempregion.Bottom;
                                    tempregion.Location = new System.Drawing.PointF(tempregion.Left, m_ptLBtnDown.Y);
                                    tempregion.Height = nRectTemp - m_ptLBtnDown.Y;
                                }
                            }
                        }
                    }
                    #endregion

                    #region 스케치를 생성할 때 문서 밖으로 빠져 나가면 생성 취소

                    // With a create option set, the far edge of the region is clamped into an
                    // allowed area. By default this is the document plus half its size on every
                    // side. Example: 800x600 gives (-400,-300) to (1200,900).
                    if (m_itiCreateOption != ItiEnumCreateOption.createNone)
                    {
                        System.Drawing.RectangleF effectivePos = new System.Drawing.RectangleF(
                            -docwidth/2, -docheight/2, 
                            docwidth*2, docheight*2);

                        bool forced = false;

                        // 라벨 테이블 강제 편집 모드
                        if (ItiApp.MainFrame.ForcedEdit_LabelTable != null
                            && ItiApp.MainFrame.ForcedEdit_LabelTable.State
                            == Selnodor.Objects.ItiLabelTable.ItiLabelTableState.EDITING)
                        {
                            // During forced label-table editing the allowed area is the forced
                            // cell, taken as an equal share of the table without margins. Example:
                            // a table 300 wide with 3 columns and ForcedColIdx 2 gives a cell from
                            // Left + 200, 100 wide.
                            var _table = ItiApp.MainFrame.ForcedEdit_LabelTable;
                            // 강제 편집 모드일때 편집영역 라벨테이블 셀 영역내로 제한
                            effectivePos = new System.Drawing.RectangleF(
                                _table.Region.Left + _table.Region.Width / _table.m_nNumColumns * _table.ForcedColIdx,
                                _table.Region.Top + _table.Region.Height / _table.m_nNumRows * _table.ForcedRowIdx,
                                _table.Region.Width / _table.m_nNumColumns,
                                _table.Region.Height / _table.m_nNumRows);
                            forced = true;
                        }

                        // Only Width and Height change, so Location (the press point for new
                        // objects) stays and just the far edge is pulled back. Signed sizes work
                        // because the far edge is Left + Width either way.
                        if (tempregion.Left + tempregion.Width < effectivePos.Left)
                            tempregion.Width = effectivePos.Left - tempregion.Left;
                        if (tempregion.Top + tempregion.Height < effectivePos.Top)
                            tempregion.Height = effectivePos.Top - tempregion.Top;

                        if (tempregion.Left + tempregion.Width > effectivePos.Right)
                            tempregion.Width = effectivePos.Right - tempregion.Left;
                        if (tempregion.Top + tempregion.Height > effectivePos.Bottom)
                            tempregion.Height = effectivePos.Bottom - tempregion.Top;

                        if (forced && obj.m_bIsCreating)
                        {
                            // 강제 편집일 경우 선은 제외
                            if (!(obj is Selnodor.Objects.ItiShape)
                                || (obj as Selnodor.Objects.ItiShape).m_shape != Selnodor.Objects.ItiKindShape.line)
                            {
                                // For shapes other than lines, a copy with positive size is
                                // intersected with the cell. If any part lies outside the cell,
                                // for example when the press was outside it, creation is
                                // cancelled.
                                System.Drawing.RectangleF tempregion2 = new System.Drawing.RectangleF(
                                        tempregion.Width > 0 ? tempregion.Left : tempregion.Left + tempregion.Width,
                                        tempregion.Height > 0 ? tempregion.Top : tempregion.Top + tempregion.Height,
                                        Math.Abs(tempregion.Width),
                                        Math.Abs(tempregion.Height));

                                // 테이블 계산
                                tempregion2.Intersect(effectivePos);
                                if (tempregion2.Width != Math.Abs(tempregion.Width) ||
                                    tempregion2.Height != Math.Abs(tempregion.Height))
                                {
                                    // The object is taken out of the document's list before the
                                    // selection is cleared. Returning false here also skips the
                                    // repaint at the end.
                                    Document.m_listObjects.Remove(obj);

                                    ClearSelectObjectList(sender, true);

                                    return false;
                                }
                            }
                        }
                    }
                    #endregion

                    // 리사이즈 방향을 정해준다.
                    if (m_itiCreateOption != ItiEnumCreateOption.createShap)
                    {
                        // New objects and the createShap option take tempregion directly. For an
                        // existing object that the snap moved by half a unit or more, Resize is
                        // run again from the press point with the mouse point shifted by the snap
                        // offset, so the object's own resize logic produces the snapped result.
                        // Smaller differences assign tempregion directly.
                        if (m_itiResizeState != ItiEnumResize.resizeNone || m_itiResizeState != ItiEnumResize.resizeRotate
                            || m_itiResizeState != ItiEnumResize.resizeRound)
                        {
                            if (!obj.m_bIsCreating)
                            {
                                if (Math.Abs(tempregion.X - obj.Region.X) >= 0.5 || Math.Abs(tempregion.Y - obj.Region.Y) >= 0.5)
                                {
                                    // Example: mouse at (200,150) and a snapped region 2 units
                                    // left of the current one give ptAdd (198,150).
                                    System.Drawing.PointF ptAdd = new System.Drawing.PointF(ptMousePoint.X + tempregion.Location.X - obj.Region.X,
                                                                                            ptMousePoint.Y + tempregion.Location.Y - obj.Region.Y);
                                    obj.CalcHW(nIsMovingMode);
                                    // The replay resizes by the same handle as the first pass.
                                    obj.Resize(m_itiResizeState != ItiEnumResize.resizeNone && m_itiRealResizePos != ItiEnumResize.resizeNone
                                        ? HandleOnUnrotatedShape(obj) : m_itiResizeState, m_ptLBtnDown, ptAdd, nIsMovingMode);
                                }
                                else
                                {
                                    obj.Region = tempregion;
                                }
                            }
                            else
                            {
                                obj.Region = tempregion;
                            }
                        }
                        else
                        {
                            obj.Region = tempregion;
                        }
                    }
                    else
                    {
                        obj.Region = tempregion;
                    }

                    // The guide rectangles are reset for each object that reaches here, so after
                    // the loop they describe the last such object.
                    rtVirtualGuideHorizontal = System.Drawing.RectangleF.Empty;
                    rtVirtualGuideVertial = System.Drawing.RectangleF.Empty;

                    if(ItiRegistry.AutoValue.UseVirtualGuide)
                    {
                        if (ptSnapVirtualGuide.X != 0 || ptSnapVirtualGuide.Y != 0)
                        {
                            // Low-byte codes 1 and 3 place the vertical guide on vrect's left
                            // edge, 2 and 4 on its right edge, and 5 on its centre; any other code
                            // leaves X at 0. The guide starts 10 units above the higher top of the
                            // two objects.
                            if ((nSnapVirtTypeResult & 0xFF) > 0)
                            {
                                float nTop = vrect.Region.Top < tempregion.Top ? vrect.Region.Top : tempregion.Top;
                                float nBottom = vrect.Region.Bottom > tempregion.Bottom ? vrect.Region.Bottom : tempregion.Bottom;
                                rtVirtualGuideVertial = new System.Drawing.RectangleF(0, nTop - 10, 0, nBottom + 10);

                                switch (nSnapVirtTypeResult & 0xFF)
                                {
                                    case 0: break;
                                    case 1:
                                    case 3: rtVirtualGuideVertial.X = vrect.Region.Left; break;
                                    case 2:
                                    case 4: rtVirtualGuideVertial.X = vrect.Region.Right; break;
                                    case 5: rtVirtualGuideVertial.X = vrect.Region.Left + (vrect.Region.Width / 2); break;
                                }
                            }

                            // The second byte works the same way for the horizontal guide, using
                            // hrect's top, bottom or middle and starting 10 units left of the
                            // leftmost edge.
                            if (((nSnapVirtTypeResult & 0xFF00) >> 8) > 0)
                            {
                                float nLeft = hrect.Region.Left < tempregion.Left ? hrect.Region.Left : tempregion.Left;
                                float nRight = hrect.Region.Right > tempregion.Right ? hrect.Region.Right : tempregion.Right;
                                rtVirtualGuideHorizontal = new System.Drawing.RectangleF(nLeft - 10, 0, nRight + 10, 0);
                                switch ((nSnapVirtTypeResult & 0xFF00) >> 8)
                                {
                                    case 0: break;
                                    case 1:
                                    case 3: rtVirtualGuideHorizontal.Y = hrect.Region.Top; break;
                                    case 2:
                                    case 4: rtVirtualGuideHorizontal.Y = hrect.Region.Bottom; break;
                                    case 5: rtVirtualGuideHorizontal.Y = hrect.Region.Top + (hrect.Region.Height / 2); break;
                                }
                            }
                        }
                    }
                }

                // EndResize runs for moving modes 0 and 1, including objects that were rotated.
                if (nIsMovingMode == 0 || nIsMovingMode == 1)
                {
                    obj.EndResize();
                }

                // 테이블위에서 스케치의 근처에 와서 칸채움가능한지 확인
                Selnodor.Objects.ItiLabelTable ftable = ItiApp.MainFrame.ForcedEdit_LabelTable;

                // While a label table is in forced edit, new objects, and lines that are not being
                // rotated, are kept inside the forced cell.
                if (ftable != null && ftable.State
                    == Selnodor.Objects.ItiLabelTable.ItiLabelTableState.EDITING)
                {
                    //스케치 생성시 테이블 좌표 구하기
                    if ((obj.m_bIsCreating == true) ||
                        (obj is Selnodor.Objects.ItiShape && (obj as Selnodor.Objects.ItiShape).m_shape == Selnodor.Objects.ItiKindShape.line && m_itiResizeState != ItiEnumResize.resizeRotate))
                    {                                                
                        // The cell size here accounts for margins. Example: width 320, 3 columns
                        // and m_hMargin 10 give (320 - 20) / 3 = 100, and ForcedColIdx 2 starts at
                        // X + 220.
                        System.Drawing.SizeF temp_tablesize = new System.Drawing.SizeF(
                            (ftable.Region.Width - ftable.m_hMargin * (ftable.m_nNumColumns - 1)) / ftable.m_nNumColumns,
                            (ftable.Region.Height - ftable.m_vMargin * (ftable.m_nNumRows - 1)) / ftable.m_nNumRows);
                        float nTempTop = ftable.Region.Y + (temp_tablesize.Height + ftable.m_vMargin) * ftable.ForcedRowIdx;    //세로
                        float nTempLeft = ftable.Region.X + (temp_tablesize.Width + ftable.m_hMargin) * ftable.ForcedColIdx;     //가로

                        System.Drawing.RectangleF rtTempTableRect = new System.Drawing.RectangleF(nTempLeft, nTempTop, temp_tablesize.Width, temp_tablesize.Height);

                        System.Drawing.RectangleF rtTempObj = obj.Region;
                        // A copy with negative width or height is flipped to positive size over
                        // the same area, so the clamping below can compare plain edges.
                        if (rtTempObj.Width < 0)
                        {
                            rtTempObj.Offset(rtTempObj.Width, 0);
                            rtTempObj.Size = new System.Drawing.SizeF(-rtTempObj.Width, rtTempObj.Height);
                        }
                        if (rtTempObj.Height < 0)
                        {
                            rtTempObj.Offset(0, rtTempObj.Height);
                            rtTempObj.Size = new System.Drawing.SizeF(rtTempObj.Width, -rtTempObj.Height);
                        }

                        if (m_itiResizeState != ItiEnumResize.resizeNone && m_itiResizeState != ItiEnumResize.resizeRotate)
                        {
                            // 크기변경시 - 스케치가 라벨테이블 경계선에서 걸치지 못함
                            float nLeft = Math.Min(rtTempTableRect.Right, Math.Max(rtTempTableRect.Left, rtTempObj.Left));
                            // When resizing, each edge is clamped into the cell separately, so the
                            // object shrinks where it crossed the border.
                            float nTop = Math.Min(rtTempTableRect.Bottom, Math.Max(rtTempTableRect.Top, rtTempObj.Top));
                            float nRight = Math.Max(Math.Min(rtTempTableRect.Right, rtTempObj.Right), rtTempTableRect.Left);
                            float nBottom = Math.Max(Math.Min(rtTempTableRect.Bottom, rtTempObj.Bottom), rtTempTableRect.Top);
                            rtTempObj = new System.Drawing.RectangleF(nLeft, nTop, nRight - nLeft, nBottom - nTop);
                        }
                        else
                        {
                            // 이동시 - 스케치가 라벨테이블 경계선을 넘어가도 사이즈 유지
                            float nLeft = Math.Min(rtTempTableRect.Right - rtTempObj.Width, Math.Max(rtTempTableRect.Left, rtTempObj.Left));
                            // When moving, the position is clamped and the size kept. Example:
                            // cell 100 to 200 and an object 30 wide at 190 gives left 170. An
                            // object wider than the cell ends with its right edge on the cell's
                            // right edge.
                            float nTop = Math.Min(rtTempTableRect.Bottom - rtTempObj.Height, Math.Max(rtTempTableRect.Top, rtTempObj.Top));
                            rtTempObj = new System.Drawing.RectangleF(nLeft, nTop, rtTempObj.Width, rtTempObj.Height);
                        }

                        // The clamped rectangle is accepted only if it matches its overlap with
                        // the cell to within 0.1. An object wider than the cell in a move fails
                        // this test and keeps its region.
                        rtTempTableRect.Intersect(rtTempObj);

                        //테이블 밖에서 생성?
                        if (Math.Abs(rtTempTableRect.Width - rtTempObj.Width) < 0.1 && 
                            Math.Abs(rtTempTableRect.Height - rtTempObj.Height) < 0.1)
                        {
                            // The original orientation is restored. Example: X 10 with width 30
                            // becomes X 40 with width -30, the same signed form the object had.
                            if (obj.Region.Width < 0)
                            {
                                rtTempObj.Offset(rtTempObj.Width, 0);
                                rtTempObj.Size = new System.Drawing.SizeF(-rtTempObj.Width, rtTempObj.Height);
                            }
                            if (obj.Region.Height < 0)
                            {
                                rtTempObj.Offset(0, rtTempObj.Height);
                                rtTempObj.Size = new System.Drawing.SizeF(rtTempObj.Width, -rtTempObj.Height);
                            }

                            obj.Region = rtTempObj;
                        }
                    }
                }
            }


            // 텍스트 편집중이면, 텍스트 편집창 위치 갱신
            if (ItiApp.MainFrame.TextEditor.State == Selnodor.Objects.EDITOR_STATE.EDITING)
                ItiApp.MainFrame.UpdateItiRectRegion();

            ((System.Windows.Forms.PictureBox)sender).Invalidate();

            // Normal end, reached after the text editor position update and the repaint.
            return true;
        }

        /// <summary>
        /// The handle that sits under the mouse on the unrotated shape, for the grabbed handle
        /// (m_itiRealResizePos) of a turned object.
        /// </summary>
        private ItiEnumResize HandleOnUnrotatedShape(Selnodor.Objects.ItiDrawObject obj)
        {
            // Handles are counted in 45-degree steps, so the object's rotation (Curl) is
            // turned into a step count and subtracted from the grabbed handle. Convert.ToInt32
            // rounds to the nearest step (halves go to even), so a Curl of 100 gives 2.
            int minus = Convert.ToInt32((obj.Curl/45));
            // Example: grabbed handle 1 on an object turned 90 degrees gives minus 2 and (8 + 1 -
            // 2) % 8 = 7. Adding 8 keeps the sum from going negative for small turns, and a result
            // of 0 is mapped to 8; for example, handle 2 with minus 2 gives 8.
            int position = ((8 + Convert.ToInt32(m_itiRealResizePos) - minus) % 8);
            position = (position == 0) ? 8 : position;
            return (ItiEnumResize)position;
        }

        // 화면 좌표를 1/72인치 단위 값으로 환산
        public static System.Drawing.PointF ConvertToUnitPoint(System.Drawing.Point ptPhysical)
        {
            System.Drawing.PointF ptVirtual = System.Drawing.Point.Empty;

            // X and Y use their own screen resolution. Example: 96 dpi, zoom 2 and pixel X 192
            // give 72 * 192 / 96 / 2 = 72 units.
            ptVirtual.X = 72f * Convert.ToSingle(ptPhysical.X) /
                ItiApp.ScreenResolution.X / CurrentZoom;
            ptVirtual.Y = 72f * Convert.ToSingle(ptPhysical.Y) /
                ItiApp.ScreenResolution.Y / CurrentZoom;

            return ptVirtual;
        }
    }

}
