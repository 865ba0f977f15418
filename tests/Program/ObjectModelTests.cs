/*
 * Builds pages and form objects in throwaway temp work folders and checks how ItiDocument handles
 * them. The tests cover numbered default names, renames that reach formulas, groups carrying their
 * members, a BinaryFormatter round trip of every kind of object, and an undo snapshot. NewWorkPath
 * is shared with the other test classes and runs first in NewPage and ShowFrame. The tests that
 * need the main window's page take frame.Document from ShowFrame. The others build a detached page
 * with NewPage.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows.Forms;
using Selnodor.MainClasses;
using Selnodor.Objects;
using Xunit;

namespace Selnodor.Tests
{
    /// <summary>
    /// The form objects (ItiDrawObject and its kinds) with the page (ItiDocument) that names,
    /// saves and restores them. Naming and undo read the main window's page, so those tests show
    /// a MainFrame.
    /// </summary>
    public class ObjectModelTests
    {
        /// <summary>
        /// Each call points ItiApp.WorkPath at a new unique temp folder and creates it. The path
        /// ends in "/" because callers build file paths by appending a name directly.
        /// </summary>
        internal static void NewWorkPath()
        {
            ItiApp.WorkPath = Path.Combine(Path.GetTempPath(), "selnodor-" + Guid.NewGuid().ToString("N")) + "/";
            Directory.CreateDirectory(ItiApp.WorkPath);
        }

        /// <summary>
        /// A page in a new work folder, over a 400 x 400 background at 96 dpi.
        /// </summary>
        internal static ItiDocument NewPage()
        {
            NewWorkPath();
            ItiDocument doc = new ItiDocument();
            Bitmap back = new Bitmap(400, 400);
            back.SetResolution(96, 96);
            doc.BackgroundImage = back;
            return doc;
        }

        internal static MainFrame ShowFrame()
        {
            NewWorkPath();
            MainFrame frame = new MainFrame();
            frame.Show();
            // DoEvents lets the messages queued by Show run before the test reads frame.Document.
            Application.DoEvents();
            return frame;
        }

        /// <summary>
        /// Region is set before the object joins m_listObjects. The object comes back typed as T so
        /// that calls can be chained, such as LoadImage on the ItiImage.
        /// </summary>
        private static T Add<T>(ItiDocument doc, T obj, RectangleF rt) where T : ItiDrawObject
        {
            obj.Region = rt;
            doc.m_listObjects.Add(obj);
            return obj;
        }

        [Fact]
        public void NewObjects_GetFreeNumberedNames_AndRenameReachesFormulas()
        {
            using (MainFrame frame = ShowFrame())
            {
                ItiDocument doc = frame.Document;
                ItiRect first = Add(doc, new ItiRect(doc), new RectangleF(10, 10, 50, 20));
                ItiRect second = Add(doc, new ItiRect(doc), new RectangleF(10, 40, 50, 20));
                // The numbers count per kind. The first ItiShape is "図形1" even after two text
                // frames, and it is never added to the list.
                Assert.Equal("文字1", first.Name);
                Assert.Equal("文字2", second.Name);
                Assert.Equal("図形1", new ItiShape(doc).Name);
                // a used number gives the nearest free one
                Assert.Equal("文字3", doc.GetProperName(typeof(ItiRect), 1));

                // IsUsedName fills nIdx with the number of the name it finds, here 2 for "文字2".
                int nIdx = -1;
                Assert.True(doc.IsUsedName("文字2", ref nIdx));
                Assert.Equal(2, nIdx);

                first.TextMode = ItiRectTextMode.Formula;
                first.FormulaText = "文字2*2";
                // The stored Formula names a frame by "SG" plus its number and not by its name. So
                // after the rename, only FormulaText changes and Formula stays "SG2*2".
                Assert.Equal("SG2*2", first.Formula);
                Assert.True(doc.IsNameChangable(second, "合計"));
                Assert.Equal("合計", second.Name);
                Assert.Equal("合計*2", first.FormulaText);
                Assert.Equal("SG2*2", first.Formula);
            }
        }

        [Fact]
        public void Group_MovedOrDragged_TakesItsMembersAlong()
        {
            ItiDocument doc = NewPage();
            ItiShape a = new ItiShape(doc) { Region = new RectangleF(10, 10, 20, 20) };
            ItiShape b = new ItiShape(doc) { Region = new RectangleF(50, 40, 30, 30) };
            ItiGroup group = new ItiGroup(doc);
            group.m_listGroupObject.AddRange(new ItiDrawObject[] { a, b });
            // The bounding box, from 10,10 to 80,70, is set with m_bChildResize on. The flag is
            // switched off before the move below.
            group.m_bChildResize = true;
            group.Region = new RectangleF(10, 10, 70, 60);
            group.m_bChildResize = false;

            // This move shifts the group by 100,50. So a goes from 10,10 to 110,60, b goes from
            // 50,40 to 150,90, and both keep their sizes.
            group.Region = new RectangleF(110, 60, 70, 60);
            Assert.Equal(new RectangleF(110, 60, 20, 20), a.Region);
            Assert.Equal(new RectangleF(150, 90, 30, 30), b.Region);

            // dragging the right-bottom handle by the group's size doubles it and its members
            group.Resize(ItiEnumResize.resizeRightBottom, new PointF(180, 120), new PointF(250, 180), 2);
            // Here the right-bottom corner goes from 180,120 to 250,180, which turns 70x60 into
            // 140x120, a factor of 2. The member a sits at offset 0,0, so it keeps 110,60 and
            // grows to 40x40. The member b sits at offset 40,30, which becomes 80,60, giving
            // 190,120 at 60x60.
            group.EndResize();
            Assert.Equal(new RectangleF(110, 60, 140, 120), group.Region);
            Assert.Equal(new RectangleF(110, 60, 40, 40), a.Region);
            Assert.Equal(new RectangleF(190, 120, 60, 60), b.Region);
        }

        [Fact]
        public void Document_WithEveryKindOfObject_SurvivesSerialization()
        {
            using (MainFrame frame = ShowFrame())
            {
                ItiDocument doc = frame.Document;
                ItiRect rect = Add(doc, new ItiRect(doc), new RectangleF(10, 10, 80, 20));
                rect.Text = "abc";
                Add(doc, new ItiShape(doc) { m_shape = ItiKindShape.star }, new RectangleF(10, 40, 40, 40));
                // An 8x6 PNG in the work folder gives the image object a known size to compare
                // after the round trip.
                new Bitmap(8, 6).Save(ItiApp.WorkPath + "picture.png", System.Drawing.Imaging.ImageFormat.Png);
                Add(doc, new ItiImage(doc), new RectangleF(60, 40, 40, 30)).LoadImage(ItiApp.WorkPath + "picture.png");
                Add(doc, new ItiCheck(doc) { TableFieldIndex = 2 }, new RectangleF(110, 40, 10, 10));
                Add(doc, new ItiQRCode(doc) { m_strText = "qr" }, new RectangleF(130, 40, 30, 30));
                ItiGroup group = Add(doc, new ItiGroup(doc), new RectangleF(10, 100, 40, 20));
                // The member is only in the group's list and not in m_listObjects. The round trip
                // must therefore keep its m_itiGroupParent link through the group alone.
                ItiRect member = new ItiRect(doc) { Region = new RectangleF(10, 100, 40, 20), m_bIsGroupMember = true, m_itiGroupParent = group };
                group.m_listGroupObject.Add(member);
                ItiLabelTable label = Add(doc, new ItiLabelTable(doc) { m_nNumRows = 2, m_nNumColumns = 1 }, new RectangleF(100, 100, 50, 50));
                label.m_listRects.Add(new ItiRect(doc));
                label.m_listRects.Add(new ItiRect(doc));
                ItiTableLink link = Add(doc, new ItiTableLink(doc) { m_nNumRows = 2 }, new RectangleF(200, 100, 100, 40));
                link.m_listSelectOrder.AddRange(new[] { 1, 2 });
                // The 100x40 link with 2 rows and the select order {1, 2} yields four 50x20 cells.
                // The last one is the right half of the second row, at 250,120.
                link.AssignCellLabel();

                ItiDocument loaded;
                BinaryFormatter formatter = new BinaryFormatter();
                using (MemoryStream stream = new MemoryStream())
                {
                    formatter.Serialize(stream, doc);
                    stream.Position = 0;
                    loaded = (ItiDocument)formatter.Deserialize(stream);
                }

                // Comparing the type lists checks both the order and the kinds of the top-level
                // objects. There are eight of them, because the group member is not counted.
                Assert.Equal(doc.m_listObjects.ConvertAll(o => o.GetType()), loaded.m_listObjects.ConvertAll(o => o.GetType()));
                // Every deserialized object must point at the loaded document and not at the one
                // that was serialized.
                Assert.All(loaded.m_listObjects, o => Assert.Same(loaded, o.m_pDocument));
                Assert.Equal("abc", ((ItiRect)loaded.m_listObjects[0]).Text);
                Assert.Equal(rect.Name, loaded.m_listObjects[0].Name);
                Assert.Equal(doc.m_listObjects[1].Region, loaded.m_listObjects[1].Region);
                Assert.Equal(new Size(8, 6), ((ItiImage)loaded.m_listObjects[2]).Image.Size);
                Assert.Equal(2, ((ItiCheck)loaded.m_listObjects[3]).TableFieldIndex);
                ItiGroup loadedGroup = (ItiGroup)loaded.m_listObjects[5];
                Assert.Same(loadedGroup, Assert.Single(loadedGroup.m_listGroupObject).m_itiGroupParent);
                Assert.Equal(2, ((ItiLabelTable)loaded.m_listObjects[6]).m_listRects.Count);
                ItiTableLink loadedLink = (ItiTableLink)loaded.m_listObjects[7];
                Assert.Equal(4, loadedLink.m_listLinkRect.Count);
                Assert.Same(loaded, loadedLink.m_listLinkRect[3].m_pDocument);
                Assert.Equal(new RectangleF(250, 120, 50, 20), loadedLink.m_listLinkRect[3].Region);
            }
        }

        [Fact]
        public void UndoSnapshot_BringsBackADeletedObject()
        {
            using (MainFrame frame = ShowFrame())
            {
                ItiDocument doc = frame.Document;
                ItiShape kept = Add(doc, new ItiShape(doc), new RectangleF(10, 10, 40, 40));
                ItiRect deleted = Add(doc, new ItiRect(doc), new RectangleF(60, 10, 80, 20));
                deleted.Text = "gone";

                // Clearing the history first means the single Undo below can only return the
                // snapshot taken here.
                ItiUndoRedoAction.ClearHistory();
                ItiUndoRedoAction.Add(doc);
                doc.m_listObjects.Remove(deleted);

                // Undo replaces doc through the ref with the snapshot's document. The next assert
                // checks that the frame now holds that same instance, with the deleted frame
                // restored in second place and the first object's ID kept.
                Assert.True(ItiUndoRedoAction.Undo(ref doc));
                Assert.Same(frame.Document, doc);
                Assert.Equal(2, doc.m_listObjects.Count);
                ItiRect restored = Assert.IsType<ItiRect>(doc.m_listObjects[1]);
                Assert.Equal("gone", restored.Text);
                Assert.Equal(deleted.Region, restored.Region);
                Assert.Same(doc, restored.m_pDocument);
                Assert.Equal(kept.ID, doc.m_listObjects[0].ID);
            }
        }
    }
}
