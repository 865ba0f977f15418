/*
 * Represents a stamp's background figure as a drawable document object: no shape, an ellipse
 * (optionally with one or two centre lines), a narrow ellipse, or a rounded rectangle in full,
 * narrow or landscape proportions, each with a filled twin. SetHankoStyleType stores the shape
 * kind and sets whether the interior is filled. Draw asks the static GetItiStyleGraphicsPath for
 * an outline sized from the current Size and margins, paints grey over the bounding box outside
 * that outline, then fills and strokes it rotated by Curl degrees. ParsingItiXML loads these
 * fields from tagged text, and OnDeserialized rebuilds the centre, size, index, name and angle
 * after binary deserialization. The hanko dialog's document, reached through ItiApp, supplies the
 * background image size, print scale and zoom that sizing and drawing read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Selnodor.Objects;
using Selnodor;
using System.Drawing;
using System.Runtime.Serialization;
using System.Drawing.Drawing2D;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Drawing.Imaging;

namespace Selnodor.Objects
{
    /// <summary>
    /// ハンコの背景図形を表す実体
    /// </summary>
    [SerializableAttribute]
    public class ItiHankoStyle : ItiHankoDrawObject
    {
        /// <summary>
        /// Chosen only through SetHankoStyleType in the shown code; it selects the outline
        /// GetItiStyleGraphicsPath builds and the centre lines Draw adds.
        /// </summary>
        public ItiHankoStyleType m_styleType;//..スタイルの図形タイプ

        /// <summary>
        /// Set only from the m_nLineStyleStart and m_nLineStyleEnd tags in ParsingItiXML.
        /// </summary>
        public int m_nLineStyleBegin;//..線の開始部分のタイプ
        public int m_nLineStyleEnd;//..線の終了部分のタイプ

        /// <summary>
        /// Index read by GetItiStyleBrush: 0 is solid, 1 to 6 are hatch styles, and any other value
        /// gives white. ParsingItiXML stores the file value plus one, floored at 0, so a file value
        /// of -1 becomes 0 (solid).
        /// </summary>
        public int m_nFillPattern;//..充填模様番号

        /// <summary>
        /// Set by SetHankoStyleType: true only for the Fill* shape kinds. Draw fills the outline
        /// only when it is true.
        /// </summary>
        public bool m_isFill;//..バックグラウンドを表示するかどうか。

        /// <summary>
        /// GetItiStylePen applies a dash pattern only when this is true and both m_fDash1 and
        /// m_fDash2 are nonzero.
        /// </summary>
        public bool m_bDashLine;//..破線を表示するかどうか

        /// <summary>
        /// When false, GetItiStyleBrush returns plain white and GetItiStylePen may widen a
        /// selection pen. The m_logbrush tag sets it false only for brush style 1.
        /// </summary>
        public bool m_bFilled;//..中は満たすかどうか

        public int m_nNumberOfBorn = 5; //..要素個数
        /// <summary>
        /// Passed to GetItiStyleGraphicsPath as the side of each corner arc's square, where it is
        /// clamped to at least 5. ParsingItiXML limits it to half the smaller side of the current
        /// size.
        /// </summary>
        public int m_nRoundedSize = 20; //..角丸半径
        /// <summary>
        /// Inset between the shape and its box: an ellipse runs from hspace to width minus hspace,
        /// and the same pattern holds vertically.
        /// </summary>
        public float m_nStyleHSpace = 10f;//..図形の左右隙間
        public float m_nStyleVSpace = 10f;//..図形の上下隙間
        /// <summary>
        /// Draw rewrites the alpha of this colour and of m_colorBrush on every call, so the alpha
        /// stored here is whatever the last Draw chose.
        /// </summary>
        public Color m_colorPen = Color.Red;//..ペンの色　＝ 強調色
        public Color m_colorBrush = Color.Red; // .. ブラシの色

        /// <summary>
        /// Stroke width for Draw and GetItiStylePen. It is also the divisor for the dash pattern,
        /// and ParsingItiXML keeps it at 1 or more.
        /// </summary>
        public float m_fPenWidth = 7f;

        public float m_fSizeBeginPt = 1;//..線の開始部分倍率
        public float m_fSizeEndPt = 1;//..線の終了倍率

        /// <summary>
        /// Dash and gap lengths in drawing units. GetItiStylePen divides them into pen-width
        /// multiples, which is the unit GDI+ DashPattern expects.
        /// </summary>
        public float m_fDash1 = 1;//..点線模様　＋
        public float m_fDash2 = 1;//..点線模様　－

        /// <summary>
        /// Read from the m_bOutline tag, where any nonzero integer means true.
        /// </summary>
        public bool m_bEdged = true;//..図形の枠を描くかどうか。

        /// <summary>
        /// Copied from the background image size in the constructor and used only to size the
        /// initial Region there.
        /// </summary>
        public Size m_styleSize;

        /// <summary>
        /// Left out of binary serialization, so after deserialization it is null until assigned
        /// again.
        /// </summary>
        [NonSerialized]
        public Region m_styleRegion;//..回転後の範囲

        /// <summary>
        /// Read only in OnDeserialized, where a nonzero value fills in _fcurl when _fcurl is zero.
        /// </summary>
        private float _fAngle;

        PointF _centre=new PointF(); //..設定図形移動

        /// <summary>
        /// Fallback source for _szfsize in OnDeserialized when the deserialized size is empty.
        /// </summary>
        SizeF _sizeShape = new SizeF();//..選択図形大きさ

        /// <summary>
        /// ドキュメントオブジェクト。
        /// </summary>
        /// <param name="itiDoc"></param>
        public ItiHankoStyle(ItiHankoDocument itiDoc)
            : base(itiDoc)
        {
            // ItiApp.HankoDlg and its document's BackgroundImage must exist at construction time,
            // because the starting size comes from there rather than from itiDoc.
            m_styleSize = ItiApp.HankoDlg.Document.BackgroundImage.Size;

            // A new object starts with no shape, so Draw paints no grey mask and no fill until a
            // shape kind is set.
            SetHankoStyleType(ItiHankoStyleType.None);

            // The object starts out covering the whole background image, with its origin at the
            // image's top-left corner.
            Region = new RectangleF(0, 0, m_styleSize.Width, m_styleSize.Height);
        }
        /// <summary>
        /// ハンコ背景図形表示を設定する。
        /// </summary>
        /// <param name="styleType">ハンコ図形スタイル</param>
        public void SetHankoStyleType(ItiHankoStyleType styleType)
        {
            m_styleType = styleType;
            // Apart from storing the kind, the only effect is m_isFill: true for the six Fill*
            // kinds, false for None, the other kinds and any unlisted value.
            switch (m_styleType)
            {
                case ItiHankoStyleType.None:
                    m_isFill = false;
                    break;

                case ItiHankoStyleType.NormalEllipseCenterTwoLine:

                    m_isFill = false;

                    break;

                case ItiHankoStyleType.NormalEllipseCenterOneLine:
                    m_isFill = false;

                    break;

                case ItiHankoStyleType.NormalEllipse:

                    m_isFill = false;

                    break;

                case ItiHankoStyleType.FillNormalEllipse:

                    m_isFill = true;

                    break;

                case ItiHankoStyleType.LongishEllipse:

                    m_isFill = false;

                    break;

                case ItiHankoStyleType.FillLongishEllipse:

                    m_isFill = true;

                    break;

                case ItiHankoStyleType.RoundRectangle:

                    m_isFill = false;

                    break;

                case ItiHankoStyleType.FillRoundRectangle:

                    m_isFill = true;

                    break;

                case ItiHankoStyleType.LongishRoundRectangle:

                    m_isFill = false;

                    break;

                case ItiHankoStyleType.FillLongishRoundRectangle:

                    m_isFill = true;

                    break;

                case ItiHankoStyleType.LandscapeRoundRectangle:

                    m_isFill = false;

                    break;

                case ItiHankoStyleType.FillLandscapeRoundRectangle:

                    m_isFill = true;

                    break;

                default:
                    m_isFill = false;

                    break;
            }
            // Requests a repaint so the new outline and fill state appear.
            this.Invalidate();
        }
        /// <summary>
        /// Setting the centre moves _Position so the new point is its middle while keeping its
        /// size. For example, a 100x60 position set to centre (200,150) becomes (150,120,100,60).
        /// The region is not recalculated here, unlike Size and Curl.
        /// </summary>
        public override PointF Center
        {
            get { return _ptfcenter; }

            set
            {
                _ptfcenter = value;
                _Position = new RectangleF(_ptfcenter.X - _Position.Width / 2,
                                             _ptfcenter.Y - _Position.Height / 2, this._Position.Width, this._Position.Height);
            }
        }
        /// <summary>
        /// Setting the size rebuilds the region through ResetRegion but leaves _Position unchanged.
        /// </summary>
        public override SizeF Size
        {
            get
            {
                return _szfsize;
            }
            set
            {
                _szfsize = value;
                ResetRegion();
            }
        }
        /// <summary>
        /// Rotation in degrees that Draw applies with RotateTransform. Setting it rebuilds the
        /// region.
        /// </summary>
        public override float Curl
        {
            get { return _fcurl; }
            set
            {
                _fcurl = value;
                ResetRegion();
            }
        }
        /// <summary>
        /// 描画
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="graphics"></param>
        /// <param name="bprint"></param>
        /// <param name="bPDF"></param>
        public override void Draw(object sender, Graphics graphics, bool bprint, bool bPDF)
        {
            // The container keeps the page unit, smoothing and transforms set below from affecting
            // later drawing; EndContainer at the end restores the previous state.
            GraphicsContainer gc = graphics.BeginContainer();
            if (ItiHankoDocument.DisplaySystemPixelUnit)
                graphics.PageUnit = GraphicsUnit.Pixel;
            else
                graphics.PageUnit = GraphicsUnit.Point;
            graphics.SmoothingMode = SmoothingMode.HighQuality;
            // If rtOldPos has a nonzero location or size and the object is selected, both colours
            // take the m_nMovingClrTrans alpha. Every other case resets alpha to 255. Because the
            // fields themselves are overwritten, GetItiStylePen and GetItiStyleBrush use that
            // alpha until the next Draw.
            if (!rtOldPos.Location.IsEmpty || !rtOldPos.Size.IsEmpty)
            {
                if (this.SetSelection)
                {
                    m_colorBrush = Color.FromArgb(m_nMovingClrTrans, m_colorBrush.R, m_colorBrush.G, m_colorBrush.B);
                    m_colorPen = Color.FromArgb(m_nMovingClrTrans, m_colorPen.R, m_colorPen.G, m_colorPen.B);
                }
                else
                {
                    m_colorBrush = Color.FromArgb(255, m_colorBrush.R, m_colorBrush.G, m_colorBrush.B);
                    m_colorPen = Color.FromArgb(255, m_colorPen.R, m_colorPen.G, m_colorPen.B);
                }
            }
            else
            {
                m_colorBrush = Color.FromArgb(255, m_colorBrush.R, m_colorBrush.G, m_colorBrush.B);
                m_colorPen = Color.FromArgb(255, m_colorPen.R, m_colorPen.G, m_colorPen.B);
            }
            SizeF sizeDraw = new SizeF();
            // Printer output, not PDF, appends the document's print scale. Without the background
            // image, the origin moves to the centre times the scale and the drawing size is
            // multiplied. With it, both are divided. For scale 2, centre (50,40) and size 100x80,
            // that gives a translation of (100,80) and size 200x160, or (25,20) and 50x40.
            if (bprint && !bPDF)//Print
            {
                graphics.ScaleTransform(ItiApp.HankoDlg.Document.m_szfPrintScale.Width, ItiApp.HankoDlg.Document.m_szfPrintScale.Height, MatrixOrder.Append);
                if (!ItiApp.HankoDlg.Document.m_bPrintBackImage)
                {
                    graphics.TranslateTransform(_ptfcenter.X * ItiApp.HankoDlg.Document.m_szfPrintScale.Width, _ptfcenter.Y* ItiApp.HankoDlg.Document.m_szfPrintScale.Height);
                    sizeDraw.Width = _szfsize.Width * ItiApp.HankoDlg.Document.m_szfPrintScale.Width;
                    sizeDraw.Height = _szfsize.Height * ItiApp.HankoDlg.Document.m_szfPrintScale.Height;
                }
                else
                {
                    graphics.TranslateTransform(_ptfcenter.X / ItiApp.HankoDlg.Document.m_szfPrintScale.Width, _ptfcenter.Y / ItiApp.HankoDlg.Document.m_szfPrintScale.Height);
                    sizeDraw.Width = _szfsize.Width / ItiApp.HankoDlg.Document.m_szfPrintScale.Width;
                    sizeDraw.Height = _szfsize.Height / ItiApp.HankoDlg.Document.m_szfPrintScale.Height;
                }
            }
            else
            {
                // On screen the origin moves to the middle of the background image. PDF output
                // gets no translation. In both cases the outline uses the unscaled size.
                if (!bprint)
                    graphics.TranslateTransform(ItiApp.HankoDlg.Document.BackgroundImage.Width / 2,
                                                ItiApp.HankoDlg.Document.BackgroundImage.Height / 2, MatrixOrder.Append);
                sizeDraw = _szfsize;
            }
            // RotateTransform prepends by default, so the outline turns about the translated
            // origin, which is the top-left of its box because the path starts at (0,0).
            graphics.RotateTransform(_fcurl);
            // The centre lines and the grey mask box use the size times the print scale in every
            // mode, whereas the outline uses sizeDraw. For a 200x100 size at scale 1.5, these come
            // to 300x150.
            float width = _szfsize.Width * ItiApp.HankoDlg.Document.m_szfPrintScale.Width,
                  height = _szfsize.Height * ItiApp.HankoDlg.Document.m_szfPrintScale.Height;
            GraphicsPath grppathShape = GetItiStyleGraphicsPath(this.m_styleType, sizeDraw, m_nRoundedSize, m_nStyleHSpace, m_nStyleVSpace);
            Pen pen = new Pen(m_colorPen, m_fPenWidth);

            // The two-line kind draws rules at 2/5 and 3/5 of the height (40 and 60 for a height
            // of 100); the one-line kind draws one at half height. The grey mask is filled
            // afterwards, so any part of a rule outside the outline but inside rtBounds is painted
            // over.
            switch (m_styleType)
            {
                case ItiHankoStyleType.NormalEllipseCenterTwoLine:
                    graphics.DrawLine(pen, m_nStyleHSpace, height * 2 / 5, width - m_nStyleHSpace, height * 2 / 5);
                    graphics.DrawLine(pen, m_nStyleHSpace, height * 3 / 5, width - m_nStyleHSpace, height * 3 / 5);
                    break;
                case ItiHankoStyleType.NormalEllipseCenterOneLine:
                    graphics.DrawLine(pen, m_nStyleHSpace, height / 2, width - m_nStyleHSpace, height / 2);

                    break;

            }
            Brush bs = new SolidBrush(Color.Gray);
            RectangleF rtBounds = new RectangleF(0, 0, width, height);
            Region rg;
            Region rg2;
            // Grey covers the bounding box minus the outline, masking everything outside the stamp
            // shape. This is skipped for None, which has no outline to cut out.
            if (m_styleType != ItiHankoStyleType.None)
            {
                rg = new Region(rtBounds);
                rg2 = new Region(grppathShape);
                rg.Exclude(rg2);
                graphics.FillRegion(bs, rg);
            }
                
            Brush b=new SolidBrush(m_colorBrush);

            // The fill is a plain solid of m_colorBrush; the hatch patterns from GetItiStyleBrush
            // are not used here.
            if (m_isFill) graphics.FillPath(b, grppathShape);

            // The outline is stroked after the fill so the border stays visible on top of it.
            graphics.DrawPath(pen, grppathShape);

            grppathShape.Dispose();
            grppathShape = null;

            graphics.EndContainer(gc);
        }

        /// <summary>
        /// Handle positions come straight from the base class.
        /// </summary>
        public override RectangleF[] GetHandlePoint()
        {
            return base.GetHandlePoint();
        }

        /// <summary>
        /// ハンコ背景図形の輪郭を描く
        /// </summary>
        public override void DrawOutline(object sender, Graphics graphics)
        {
            // A selected object that is not being copied gets no outline while rtOldRegion is
            // non-empty. Otherwise the base outline is drawn, except for None.
            if (!rtOldRegion.Location.IsEmpty || !rtOldRegion.Size.IsEmpty)
            {
                if (this.SetSelection && !this.SetCopying)//图形稳定时，如果被选中说明正在编辑以及正在移动过程中
                    return;
            }
            Pen pen = new Pen(Color.FromArgb(255, 147, 147, 147));
            if (m_styleType != ItiHankoStyleType.None)
                base.DrawOutline(sender, graphics);

        }
        /// <summary>
        /// 移動か縮小か
        /// </summary>
        public override ItiEnumResize IsMouseOnHandle(PointF ptMouseLocation, ref System.Windows.Forms.Cursor cursor)
        {

            return base.IsMouseOnHandle(ptMouseLocation,ref cursor);
        }
        /// <summary>
        /// ファイルに属性をロード
        /// </summary>
        /// <param name="strItiRect"></param>
        /// <returns></returns>
        public override bool ParsingItiXML(string strItiRect)
        {
            // The input is a run of lines separated by "\r\r\n", each normally holding one
            // <tag>value</tag>. Each loop pass removes one line from strItiRectTmp and may set one
            // field.
            string strItiRectTmp = strItiRect, strLine, strAttribute, strValue;
            int nWpos,nWposOld, beginpos, endpos;
            try
            {
                while (strItiRectTmp.Length > 0)
                {
                    // With no separator left, the rest of the text is the final line.
                    endpos = strItiRectTmp.IndexOf("\r\r\n");
                    if (endpos < 0) endpos = strItiRectTmp.Length;
                    strLine = strItiRectTmp.Substring(0, endpos);
                    // Math.Min keeps the removal within bounds for the final line, where endpos +
                    // 3 would run past the end.
                    strItiRectTmp = strItiRectTmp.Remove(0, Math.Min(strItiRectTmp.Length, endpos + 3));

                    // A line without '<' or without a following '>' ends the whole parse instead
                    // of being skipped, so later tags are never read.
                    beginpos = strLine.IndexOf("<");
                    if (beginpos < 0)
                        break;
                    endpos = strLine.IndexOf(">", beginpos);
                    if (endpos < 0)
                        break;

                    // The tag name is the text between the first '<' and '>', and beginpos moves
                    // just past the opening tag. For "<m_fWidth>120.5</m_fWidth>" the name is
                    // m_fWidth and the value is "120.5".
                    strAttribute = strLine.Substring(beginpos + 1, endpos - beginpos - 1);
                    beginpos = strLine.IndexOf("<" + strAttribute + ">") + strAttribute.Length + 2;
                    endpos = strLine.IndexOf("</" + strAttribute + ">");
                    // If the closing tag is on a later line, the value is the rest of this line
                    // plus the remaining text up to that closing tag; m_realRect relies on this
                    // for its nested tags. Those later lines stay in strItiRectTmp and are parsed
                    // again as their own tags. With no closing tag anywhere, the line is skipped.
                    if (endpos < 0)
                    {
                        if (strItiRectTmp.IndexOf("</" + strAttribute + ">") > -1)
                            strValue = strLine.Substring(beginpos, strLine.Length - beginpos) + strItiRectTmp.Substring(0, strItiRectTmp.IndexOf("</" + strAttribute + ">"));
                        else
                            continue;
                    }
                    else
                    {
                        strValue = strLine.Substring(beginpos, endpos - beginpos);
                    }
                    // An empty value leaves the field with its earlier value.
                    if (strValue == "")
                        continue;

                    // Tag names without a case are ignored.
                    switch (strAttribute)
                    {
                        // The value is "left,top,width,height" as integers; negative sizes are
                        // made positive and the centre is derived. For example, "10,20,-100,60"
                        // gives the rectangle (10,20,100,60) with centre (60,50).
                        case "m_curPos":
                            nWposOld = strValue.IndexOf(",");
                            nWpos = strValue.IndexOf(",", nWposOld + 1);
                            int nComma3 = strValue.IndexOf(",", nWpos + 1);
                            int nLeft = Convert.ToInt32(strValue.Substring(0, nWposOld));
                            int nTop = Convert.ToInt32(strValue.Substring(nWposOld + 1, nWpos - nWposOld - 1));
                            int nWidth = Convert.ToInt32(strValue.Substring(nWpos + 1, nComma3 - nWpos - 1));
                            int nHeight = Convert.ToInt32(strValue.Substring(nComma3 + 1, strValue.Length - nComma3 - 1));
                            _Position = new Rectangle(new Point(nLeft, nTop), new Size(Math.Abs(nWidth), Math.Abs(nHeight)));
                            _ptfcenter = new PointF(_Position.Left + _Position.Width / 2, _Position.Top + _Position.Height / 2);
                            break;
                        case "PosW_Invert_BJY":
                            break;
                        case "PosH_Invert_BJY":
                            break;
                        // The stored number is shifted by one before the cast, so file value 0
                        // becomes enum value 1. SetHankoStyleType then sets m_isFill to match.
                        case "m_rectShape":
                            SetHankoStyleType((ItiHankoStyleType)(Convert.ToInt32(strValue) + 1));
                            break;
                        // Width and height come from separate tags; each keeps the other component
                        // as it stands.
                        case "m_fHeight":
                            _szfsize = new SizeF(_szfsize.Width, Convert.ToSingle(strValue));
                            break;
                        case "m_fWidth":
                            _szfsize = new SizeF(Convert.ToSingle(strValue), _szfsize.Height);
                            break;
                        // The value holds <m_realRect0>x,y</m_realRect0> and
                        // <m_realRect1>x,y</m_realRect1>, and 13 is the length of either opening
                        // tag. The angle is atan2 of end minus begin in degrees, plus 180, modulo
                        // 360. Begin (0,0) and end (10,0) give 180; end (0,10) gives 270. The
                        // angle is written to _fcurl directly, so ResetRegion is not called.
                        case "m_realRect":
                            PointF ptBegin = new PointF();
                            PointF ptEnd = new PointF();
                            nWpos = strValue.IndexOf("<m_realRect0>")+13;
                            nWposOld = strValue.IndexOf(",", nWpos + 1);
                            string strcorPoint = strValue.Substring(nWpos, nWposOld - nWpos);
                            ptBegin.X = Convert.ToSingle(strcorPoint);
                            strValue = strValue.Remove(0, nWposOld + 1);
                            nWpos = strValue.IndexOf("</m_realRect0>");
                            strcorPoint = strValue.Substring(0, nWpos);
                            ptBegin.Y = Convert.ToSingle(strcorPoint);
                            strValue = strValue.Remove(0, nWpos);
                            nWpos = strValue.IndexOf("<m_realRect1>")+13;
                            nWposOld = strValue.IndexOf(",", nWpos + 1);
                            strcorPoint = strValue.Substring(nWpos, nWposOld - nWpos);
                            ptEnd.X = Convert.ToSingle(strcorPoint);
                            strValue = strValue.Remove(0, nWposOld + 1);
                            nWpos = strValue.IndexOf("</m_realRect1>");
                            strcorPoint = strValue.Substring(0, nWpos);
                            ptEnd.Y = Convert.ToSingle(strcorPoint);

                            _fcurl = Convert.ToSingle(180 + Math.Atan2(ptEnd.Y - ptBegin.Y, ptEnd.X - ptBegin.X) * 180 / Math.PI) % 360;
                            break;
                        // Only the x of "x,y" is used. It is clamped between 0 and half the
                        // smaller side of the size read so far, so it depends on m_fWidth and
                        // m_fHeight appearing earlier. For a size of 120x80, x = 50 gives 40.
                        case "m_ptRound":
                            nWposOld = strValue.IndexOf(",");
                            float nPointx = Convert.ToSingle(strValue.Substring(0, nWposOld));
                            nWpos = nWposOld;
                            float nPointy = Convert.ToSingle(strValue.Substring(nWpos + 1, strValue.Length - (nWpos + 1)));
                            nWpos = nWposOld;
                            m_nRoundedSize = Convert.ToInt32(Math.Min(this._szfsize.Height / 2, Math.Min(this._szfsize.Width / 2, Math.Max(0, nPointx))));
                            break;
                        case "m_nVertex":
                            m_nNumberOfBorn = Convert.ToInt32(strValue);
                            break;

                        // The value is "red,green,blue,width,second width,style". The fifth field
                        // is parsed but not used, the width is at least 1, and any nonzero style
                        // turns on dashing. For example, "255,0,0,3,3,2" gives a red, 3-wide
                        // dashed pen.
                        case "m_logpen":
                            nWposOld = strValue.IndexOf(",");
                            int nRed = Convert.ToInt32(strValue.Substring(0, nWposOld));
                            nWpos = nWposOld;
                            nWposOld = strValue.IndexOf(",", nWpos + 1);
                            int nGreen = Convert.ToInt32(strValue.Substring(nWpos + 1, nWposOld - nWpos - 1));
                            nWpos = nWposOld;
                            nWposOld = strValue.IndexOf(",", nWpos + 1);
                            int nBrue = Convert.ToInt32(strValue.Substring(nWpos + 1, nWposOld - nWpos - 1));
                            nWpos = nWposOld;
                            nWposOld = strValue.IndexOf(",", nWpos + 1);
                            float nWidth2 = Convert.ToSingle(strValue.Substring(nWpos + 1, nWposOld - nWpos - 1));
                            nWpos = nWposOld;
                            nWposOld = strValue.IndexOf(",", nWpos + 1);
                            Convert.ToSingle(strValue.Substring(nWpos + 1, nWposOld - nWpos - 1));
                            float nHeight2 = nWidth2;
                            nWpos = nWposOld;
                            nWposOld = strValue.IndexOf(",", nWpos + 1);
                            int nStyle = Convert.ToInt32(strValue.Substring(nWpos + 1, strValue.Length - (nWpos + 1)));
                            nWpos = nWposOld;
                            m_colorPen = Color.FromArgb(255, nRed, nGreen, nBrue);
                            m_fPenWidth = Math.Max(1f, Math.Max(nWidth2, nHeight2));
                            m_bDashLine = nStyle == 0 ? false : true;
                            break;
                        // The value is "red,green,blue,pattern,style". For example, "0,0,255,-1,0"
                        // gives a blue, solid (pattern 0), filled brush. Style 1 alone clears
                        // m_bFilled.
                        case "m_logbrush":
                            nWposOld = strValue.IndexOf(",");
                            nRed = Convert.ToInt32(strValue.Substring(0, nWposOld));
                            nWpos = nWposOld;
                            nWposOld = strValue.IndexOf(",", nWpos + 1);
                            nGreen = Convert.ToInt32(strValue.Substring(nWpos + 1, nWposOld - nWpos - 1));
                            nWpos = nWposOld;
                            nWposOld = strValue.IndexOf(",", nWpos + 1);
                            nBrue = Convert.ToInt32(strValue.Substring(nWpos + 1, nWposOld - nWpos - 1));
                            nWpos = nWposOld;
                            nWposOld = strValue.IndexOf(",", nWpos + 1);
                            int nPattern = Convert.ToInt32(strValue.Substring(nWpos + 1, nWposOld - nWpos - 1));
                            nWpos = nWposOld;
                            nWposOld = strValue.IndexOf(",", nWpos + 1);
                            nStyle = Convert.ToInt32(strValue.Substring(nWpos + 1, strValue.Length - nWpos - 1));
                            nWpos = nWposOld;
                            m_colorBrush = Color.FromArgb(255, nRed, nGreen, nBrue);
                            m_nFillPattern = Math.Max(0, nPattern + 1);
                            m_bFilled = !(nStyle == 1);
                            break;
                        // Any nonzero integer turns the border flag on.
                        case "m_bOutline":
                            m_bEdged = Convert.ToInt32(strValue)==0?false:true;
                            break;
                        case "m_bDashLine":
                            m_bDashLine = Convert.ToInt32(strValue) == 0 ? false : true;
                            break;
                        case "m_nDashLength":
                            m_fDash1 = Convert.ToSingle(strValue);
                            break;
                        case "m_nDashGap":
                            m_fDash2 = Convert.ToSingle(strValue);
                            break;
                        case "m_nLineSizeEnd":
                            m_fSizeEndPt = Convert.ToSingle(strValue);
                            break;
                        case "m_nLineSizeStart":
                            m_fSizeBeginPt = Convert.ToSingle(strValue);
                            break;
                        case "m_nLineStyleEnd":
                            m_nLineStyleEnd = Convert.ToInt32(strValue);
                            break;
                        case "m_nLineStyleStart":
                            m_nLineStyleBegin = Convert.ToInt32(strValue);
                            break;

                    }
                }
            }
            catch (Exception ex)
            {
                // Any parse error, such as a bad number or a missing comma that makes Substring
                // fail, is logged and returns false. Fields assigned before the error keep their
                // new values.
                ItiApp.WriteBJYLogFile(ex.ToString());

                return false;
            }

            // The load also fails when position, size or centre is still empty. That happens when
            // m_curPos or both size tags were absent, or when a position such as "-50,-30,100,60"
            // puts the centre exactly at (0,0).
            if (_Position.IsEmpty || _szfsize.IsEmpty || _ptfcenter.IsEmpty)
                return false;
            return true;
        }
       
        /// <summary>
        /// 伸張時の新しい位置を計算　
        /// </summary>
        /// <param name="m_itiResizeState"></param>
        /// <param name="ptMouseDown"></param>
        /// <param name="ptMousePoint"></param>
        public override void Resize(ItiEnumResize m_itiResizeState, PointF ptMouseDown, PointF ptMousePoint, int nIsMovingMode)
        {
            // Resizing is left entirely to the base class.
            base.Resize(m_itiResizeState, ptMouseDown, ptMousePoint, nIsMovingMode);
        }
        /// <summary>
        /// Returns false for every object passed in.
        /// </summary>
        public override bool IsEquals(ItiHankoDrawObject itiObj)//ヒット判定
        {
            return false;
        }
        /// <summary>
        /// Returns the page-space bounds of a path under the graphics' current world transform. The
        /// points are cloned before TransformPoints overwrites them. Convert.ToInt32 rounds the
        /// result: transformed extremes (10.4,5.6) and (50.6,30.2) give the rectangle (10,6,40,25).
        /// For arcs, PathPoints includes Bézier control points, so the box can be larger than the
        /// drawn curve.
        /// </summary>
        public RectangleF MeasureItiStyleRegion(Graphics graphics, GraphicsPath grppathDrawShape)
        {
            PointF[] pStyleGrpPoints = (PointF[])grppathDrawShape.PathPoints.Clone();
            graphics.TransformPoints(CoordinateSpace.Page, CoordinateSpace.World, pStyleGrpPoints);
            float minX = float.MaxValue;
            float maxX = float.MinValue;
            float minY = float.MaxValue;
            float maxY = float.MinValue;
            foreach (PointF point in pStyleGrpPoints)
            {
                minX = Math.Min(point.X, minX);
                maxX = Math.Max(point.X, maxX);
                minY = Math.Min(point.Y, minY);
                maxY = Math.Max(point.Y, maxY);
            }
            RectangleF rectStyleGrpBounds = new Rectangle(Convert.ToInt32(minX),
                Convert.ToInt32(minY), Convert.ToInt32(maxX - minX), Convert.ToInt32(maxY - minY));
            return rectStyleGrpBounds;
        }
        

        /// <summary>
        /// Outside a filled state, and for patterns beyond 6, this returns the shared Brushes.White
        /// instance rather than a new brush. Hatch patterns draw m_colorBrush over white.
        /// </summary>
        public Brush GetItiStyleBrush()
        {
            Brush brush = Brushes.White;

            if (m_bFilled)
            {
                switch (m_nFillPattern)
                {
                    case 0:
                        brush = new SolidBrush(m_colorBrush);
                        break;
                    case 1:
                        brush = new HatchBrush(HatchStyle.Horizontal, m_colorBrush, Color.White);
                        break;
                    case 2:
                        brush = new HatchBrush(HatchStyle.Vertical, m_colorBrush, Color.White);
                        break;
                    case 3:
                        brush = new HatchBrush(HatchStyle.ForwardDiagonal, m_colorBrush, Color.White);
                        break;
                    case 4:
                        brush = new HatchBrush(HatchStyle.BackwardDiagonal, m_colorBrush, Color.White);
                        break;
                    case 5:
                        brush = new HatchBrush(HatchStyle.Cross, m_colorBrush, Color.White);
                        break;
                    case 6:
                        brush = new HatchBrush(HatchStyle.OutlinedDiamond, m_colorBrush, Color.White);
                        break;
                    default:
                        break;
                }
            }
            return brush;
        }
        /// <summary>
        /// For a selection pen on an unfilled shape, the width is at least 10 when zoom is 1 or
        /// more, and 5/zoom otherwise. A zoom of 0.5 gives 10 and 0.25 gives 20, which keeps the
        /// pick band about 5 units wide on screen.
        /// </summary>
        public Pen GetItiStylePen(bool bIsUsedForSelect)
        {
            float width = m_fPenWidth;
            if (bIsUsedForSelect && !m_bFilled)
            {
                if (ItiApp.HankoDlg.Document.m_fZoom >= 1)
                {
                    width = (m_fPenWidth >= 10F) ? m_fPenWidth : 10F;
                }
                else
                {
                    width = 1 / ItiApp.HankoDlg.Document.m_fZoom * 5;
                }
            }
            Pen pen = new Pen(m_colorPen, width);
            float[] fDash;//DashStyle
            float fZoom = 1;
            if (ItiApp.HankoDlg != null)
                fZoom = ItiApp.HankoDlg.Document.m_fZoom;
            // GDI+ dash entries are multiples of the pen width, so the lengths are divided by the
            // larger of the pen width and 1/zoom. A pen 4 wide at zoom 1 with dash 8 and gap 4
            // gives {2,1}; at zoom 0.1 the divisor is 10, giving {0.8,0.4}.
            if (1/ fZoom < m_fPenWidth)//m_fPenWidth是线粗
            {
                fDash = new float[] {
                                            this.m_fDash1 / m_fPenWidth,
                                            this.m_fDash2 / m_fPenWidth };
            }
            else
                fDash = new float[] { this.m_fDash1 / (1/ fZoom), this.m_fDash2 / (1 / fZoom) };

            if (this.m_fDash1 != 0 && this.m_fDash2 != 0 && this.m_bDashLine)
            {               
                pen.DashPattern = fDash;
            }
            // Center alignment puts half the stroke on each side of the path, so a wide border
            // eats into the margins and the interior equally.
            pen.Alignment = PenAlignment.Center;

            return pen;
        }
        /// <summary>
        /// Builds the outline in a box from (0,0) to sizeShape, inset by hspace and vspace, for the
        /// caller to place and rotate. Each Fill* kind yields the same path as its unfilled twin,
        /// since filling is decided by m_isFill. None and unknown kinds return an empty path.
        /// </summary>
        public static GraphicsPath GetItiStyleGraphicsPath(ItiHankoStyleType shape, SizeF sizeShape, float fRoundedSize, float hspace, float vspace)
        {
            GraphicsPath grppathShape = new GraphicsPath();
            float width = sizeShape.Width,
                  height = sizeShape.Height;
            switch (shape)
            {
                case ItiHankoStyleType.NormalEllipseCenterTwoLine:
                    grppathShape.AddEllipse(hspace, vspace, width - 2 * hspace, height - 2 * vspace);
                    break;
                case ItiHankoStyleType.NormalEllipseCenterOneLine:
                    grppathShape.AddEllipse(hspace, vspace, width - 2 * hspace, height - 2 * vspace);
                    break;
                case ItiHankoStyleType.NormalEllipse:
                    grppathShape.AddEllipse(hspace, vspace, width - 2 * hspace, height - 2 * vspace);
                    break;

                case ItiHankoStyleType.FillNormalEllipse:
                    grppathShape.AddEllipse(hspace, vspace, width - 2 * hspace, height - 2 * vspace);
                    break;

                // The narrow ellipse takes the middle half of the width and ignores hspace; for
                // 200x100 with vspace 10 it is (50,10,100,80).
                case ItiHankoStyleType.LongishEllipse:
                    grppathShape.AddEllipse(width/ 4, vspace, width / 2  , height - 2 * vspace);
                    break;
                case ItiHankoStyleType.FillLongishEllipse:
                    grppathShape.AddEllipse(width / 4, vspace, width / 2 , height - 2 * vspace);
                    break;
                case ItiHankoStyleType.RoundRectangle:
                    // The corner square is first raised to at least 5, then capped at one less
                    // than the smaller side. If the shape is about 1 unit or less, the cap goes to
                    // 0 or below and the check further down resets it to 1.
                    fRoundedSize = Math.Max(5, fRoundedSize);
                    fRoundedSize = Math.Min(fRoundedSize, Math.Min(height - 1, width - 1));
                    grppathShape.StartFigure();
                    if (fRoundedSize <= 0) fRoundedSize = 1;
                    //右上
                    grppathShape.AddArc(width - fRoundedSize - hspace, vspace, fRoundedSize, fRoundedSize, 270, 90);
                    //右下
                    grppathShape.AddArc(width - fRoundedSize - hspace, height - fRoundedSize - vspace, fRoundedSize, fRoundedSize, 0, 90);
                    //左下
                    grppathShape.AddArc(hspace, height - fRoundedSize - vspace, fRoundedSize, fRoundedSize, 90, 90);
                    //左上
                    grppathShape.AddArc(hspace, vspace, fRoundedSize, fRoundedSize, 180, 90);
                    grppathShape.CloseFigure();
                    break;
                case ItiHankoStyleType.FillRoundRectangle:
                    fRoundedSize = Math.Max(5, fRoundedSize);
                    fRoundedSize = Math.Min(fRoundedSize, Math.Min(height - 1, width - 1));
                    grppathShape.StartFigure();			
                    if (fRoundedSize <= 0) fRoundedSize = 1;
                    grppathShape.AddArc(width - fRoundedSize - hspace, vspace, fRoundedSize, fRoundedSize, 270, 90);				
                    grppathShape.AddArc(width - fRoundedSize - hspace, height - fRoundedSize - vspace, fRoundedSize, fRoundedSize, 0, 90);								
                    grppathShape.AddArc(hspace, height - fRoundedSize - vspace, fRoundedSize, fRoundedSize, 90, 90);					
                    grppathShape.AddArc(hspace, vspace, fRoundedSize, fRoundedSize, 180, 90);
                    grppathShape.CloseFigure();
                    break;
                case ItiHankoStyleType.LongishRoundRectangle:
                    fRoundedSize = Math.Max(5, fRoundedSize);
                    fRoundedSize = Math.Min(fRoundedSize, Math.Min(height - 1, width - 1));
                    grppathShape.StartFigure();						
                    if (fRoundedSize <= 0) fRoundedSize = 1;
                    // The narrow version spans from width/4 + hspace to 3·width/4 − hspace; for
                    // 200x100 with corner 20 and margins 10 that is x 60 to 140.
                    grppathShape.AddArc(width * 3 / 4 - fRoundedSize - hspace, vspace, fRoundedSize, fRoundedSize, 270, 90);				
                    grppathShape.AddArc(width * 3 / 4 - fRoundedSize - hspace, height - fRoundedSize - vspace, fRoundedSize, fRoundedSize, 0, 90);						
                    grppathShape.AddArc(width / 4 + hspace, height - fRoundedSize - vspace, fRoundedSize, fRoundedSize, 90, 90);				
                    grppathShape.AddArc(width / 4 + hspace, vspace, fRoundedSize, fRoundedSize, 180, 90);
                    grppathShape.CloseFigure();
                    break;
                case ItiHankoStyleType.FillLongishRoundRectangle:
                    fRoundedSize = Math.Max(5, fRoundedSize);
                    fRoundedSize = Math.Min(fRoundedSize, Math.Min(height - 1, width - 1));
                    grppathShape.StartFigure();							
                    if (fRoundedSize <= 0) fRoundedSize = 1;
                    grppathShape.AddArc(width * 3 / 4 - fRoundedSize - hspace, vspace, fRoundedSize, fRoundedSize, 270, 90);			
                    grppathShape.AddArc(width * 3 / 4 - fRoundedSize - hspace, height - fRoundedSize - vspace, fRoundedSize, fRoundedSize, 0, 90);						
                    grppathShape.AddArc(width / 4 + hspace, height - fRoundedSize - vspace, fRoundedSize, fRoundedSize, 90, 90);				
                    grppathShape.AddArc(width / 4 + hspace, vspace, fRoundedSize, fRoundedSize, 180, 90);
                    grppathShape.CloseFigure();
                    break;

                case ItiHankoStyleType.LandscapeRoundRectangle:                   
                    fRoundedSize = Math.Max(5, fRoundedSize);
                    fRoundedSize = Math.Min(fRoundedSize, Math.Min(height - 1, width - 1));
                    grppathShape.StartFigure();							
                    if (fRoundedSize <= 0) fRoundedSize = 1;
                    // The landscape version spans from height/4 + vspace to 3·height/4 − vspace;
                    // for 200x100 with corner 20 and margins 10 that is y 35 to 65.
                    grppathShape.AddArc(width - fRoundedSize - hspace, height / 4 + vspace, fRoundedSize, fRoundedSize, 270, 90);				
                    grppathShape.AddArc(width - fRoundedSize - hspace, height * 3 / 4 - fRoundedSize - vspace, fRoundedSize, fRoundedSize, 0, 90);						
                    grppathShape.AddArc(hspace, height * 3 / 4 - fRoundedSize - vspace, fRoundedSize, fRoundedSize, 90, 90);				
                    grppathShape.AddArc(hspace, height / 4 + vspace, fRoundedSize, fRoundedSize, 180, 90);
                    grppathShape.CloseFigure();                    
                    break;

                case ItiHankoStyleType.FillLandscapeRoundRectangle:
                    fRoundedSize = Math.Max(5, fRoundedSize);
                    fRoundedSize = Math.Min(fRoundedSize, Math.Min(height - 1, width - 1));
                    grppathShape.StartFigure();
                    if (fRoundedSize <= 0) fRoundedSize = 1;
                    grppathShape.AddArc(width - fRoundedSize - hspace, height / 4 + vspace, fRoundedSize, fRoundedSize, 270, 90);					//右上
                    grppathShape.AddArc(width - fRoundedSize - hspace, height * 3 / 4 - fRoundedSize - vspace, fRoundedSize, fRoundedSize, 0, 90);								//右下
                    grppathShape.AddArc(hspace, height * 3 / 4 - fRoundedSize - vspace, fRoundedSize, fRoundedSize, 90, 90);						//左下
                    grppathShape.AddArc(hspace, height / 4 + vspace, fRoundedSize, fRoundedSize, 180, 90);					//左上
                    grppathShape.CloseFigure();
                    break;
                case ItiHankoStyleType.None:

                    break;
                default:
                    break;
            }
            return grppathShape;
        }

        [OnDeserializing]
        void OnDeserializing(StreamingContext context)
        {
        }

        [OnDeserialized]
        void OnDeserialized(StreamingContext context)
        {
            // The centre is rebuilt from the deserialized _Position, as ParsingItiXML does for
            // m_curPos.
            _ptfcenter = new PointF(_Position.Left + _Position.Width / 2, _Position.Top + _Position.Height / 2);
            // An empty size is filled from _sizeShape when that field holds a value.
            if (_szfsize.IsEmpty && !_sizeShape.IsEmpty)
                _szfsize = _sizeShape;
            // An index of -1 is replaced with the next free index for this type from the owning
            // document. This runs before the name step, so a default name uses the new index.
            if (this.Index == -1)
            {
                Index = m_pDocument.GetAvailableObjectIndex(typeof(ItiHankoStyle));
            }
            // An empty name becomes the default shape-object prefix followed by the index, for
            // example the prefix plus "3" for index 3.
            if (this.Name == "")
            {
                Name = ObjectDefaultNameArrray[(int)EDrawObjectType.DrawShape] + Index.ToString();
            }

            // A nonzero _fAngle becomes the rotation only when _fcurl is still zero, so an
            // existing _fcurl value is kept.
            if (_fAngle != 0  && _fcurl == 0)
            {
                _fcurl = _fAngle;
            }
        }

        [OnSerializing]
        void OnSerializing(StreamingContext context)
        {
        }

        [OnSerialized]
        void OnSerialized(StreamingContext context)
        {
        }
    }
}
