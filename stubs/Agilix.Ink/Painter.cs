// Stand-in for Agilix's ink note control library (Agilix.Displays, Agilix.Viewer, Renderer, Agilix.Ink.Converters): text layout, page drawing and export.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Drawing.Text;
using System.IO;
using System.Linq;
using System.Text;
using Agilix.Displays;
using Agilix.Ink;
using Agilix.Ink.Scribble;
using Agilix.Ink.Serializer.Data;
using Agilix.Viewer;
using Microsoft.Ink;

namespace Agilix.Viewer
{
    /// <summary>Lines of a text element, in ink space relative to its location; sizes in points become ink units.</summary>
    internal sealed class TextLayout
    {
        internal sealed class Line
        {
            internal int Start, End, Para, Number;
            internal bool First;
            internal float Y, H, Base;
            internal float[] X;
        }

        internal const float PtToInk = 2540f / 72f, Indent = 635;
        internal readonly List<Line> Lines = new List<Line>();
        internal readonly float Height;

        static readonly Graphics Measure = Graphics.FromImage(new Bitmap(1, 1));
        internal static readonly StringFormat Typo = MakeFormat();
        static readonly Dictionary<(string, float, FontStyle), Font> Fonts = new Dictionary<(string, float, FontStyle), Font>();
        static readonly Dictionary<(CharFmt, char), float> Widths = new Dictionary<(CharFmt, char), float>();

        static StringFormat MakeFormat()
        {
            var f = (StringFormat)StringFormat.GenericTypographic.Clone();
            f.FormatFlags |= StringFormatFlags.MeasureTrailingSpaces;
            return f;
        }

        internal static Font FontOf(CharFmt f)
        {
            var st = f.Style & ~FontStyle.Underline;
            var key = (f.Font, f.Size, st);
            if (!Fonts.TryGetValue(key, out var font)) Fonts[key] = font = new Font(f.Font, f.Size * PtToInk, st, GraphicsUnit.World);
            return font;
        }

        internal static float Width(CharFmt f, char c)
        {
            if (c == '\n') return 0;
            if (!Widths.TryGetValue((f, c), out var w))
                Widths[(f, c)] = w = Measure.MeasureString(c.ToString(), FontOf(f), PointF.Empty, Typo).Width;
            return w;
        }

        internal static (float Height, float Ascent) Metrics(CharFmt f)
        {
            var font = FontOf(f);
            var ff = font.FontFamily;
            float em = ff.GetEmHeight(font.Style);
            return (font.Size * ff.GetLineSpacing(font.Style) / em, font.Size * ff.GetCellAscent(font.Style) / em);
        }

        internal static TextLayout Of(TextElement t) => t.Layout ?? (t.Layout = new TextLayout(t));

        TextLayout(TextElement t)
        {
            string s = t.Text.ToString();
            float y = 0;
            int ps = 0, number = 0;
            for (int p = 0; p < t.Paras.Count; p++)
            {
                int pe = s.IndexOf('\n', ps);
                if (pe < 0) pe = s.Length;
                var pf = t.Paras[p];
                number = pf.List == ListFormat.Numbered ? number + 1 : 0;
                float ind = pf.List != ListFormat.None ? Indent : 0, avail = Math.Max(t.Width - ind, 1);
                int i = ps;
                do
                {
                    int j = i, brk = -1;
                    float x = 0;
                    while (j < pe)
                    {
                        float w = Width(t.Fmts[j], s[j]);
                        if (x + w > avail && j > i) break;
                        x += w;
                        if (s[j++] == ' ') brk = j;
                    }
                    int end = j < pe && brk > i ? brk : j;
                    var line = new Line { Start = i, End = end, Para = p, Number = number, First = i == ps, Y = y, X = new float[end - i + 1] };
                    var fmts = end > i ? t.Fmts.GetRange(i, end - i) : new List<CharFmt> { pe < s.Length ? t.Fmts[pe] : pe > 0 ? t.Fmts[pe - 1] : t.Tail };
                    foreach (var f in fmts)
                    {
                        var m = Metrics(f);
                        line.H = Math.Max(line.H, m.Height);
                        line.Base = Math.Max(line.Base, m.Ascent);
                    }
                    float cx = 0, used = 0;
                    for (int k = i; k < end; k++)
                    {
                        line.X[k - i] = cx;
                        cx += Width(t.Fmts[k], s[k]);
                        if (s[k] != ' ') used = cx;
                    }
                    line.X[end - i] = cx;
                    float off = ind + Math.Max(0, pf.Align == Alignment.Center ? (avail - used) / 2 : pf.Align == Alignment.Right ? avail - used : 0);
                    for (int k = 0; k < line.X.Length; k++) line.X[k] += off;
                    Lines.Add(line);
                    y += line.H;
                    i = end;
                } while (i < pe);
                ps = pe + 1;
            }
            Height = y;
        }

        internal Line LineOf(int pos) => Lines.Last(l => l.Start <= pos && pos <= l.End);

        internal int PosAt(PointF local)
        {
            var line = Lines.FirstOrDefault(l => local.Y < l.Y + l.H) ?? Lines.Last();
            int best = 0;
            for (int k = 1; k < line.X.Length; k++)
                if (Math.Abs(line.X[k] - local.X) < Math.Abs(line.X[best] - local.X)) best = k;
            return line.Start + best;
        }

        internal void Paint(Graphics g, TextElement t, int selStart, int selEnd)
        {
            string s = t.Text.ToString();
            foreach (var line in Lines)
            {
                float top = t.Loc.Y + line.Y;
                int a = Math.Max(selStart, line.Start), b = Math.Min(selEnd, line.End);
                if (a < b)
                    using (var hb = new SolidBrush(Color.FromArgb(110, SystemColors.Highlight)))
                        g.FillRectangle(hb, t.Loc.X + line.X[a - line.Start], top, line.X[b - line.Start] - line.X[a - line.Start], line.H);
                var pf = t.Paras[line.Para];
                if (pf.List != ListFormat.None && line.First)
                {
                    var f = line.End > line.Start ? t.Fmts[line.Start] : t.Tail;
                    var font = FontOf(f.WithLink(null));
                    using (var br = new SolidBrush(f.Color))
                        g.DrawString(pf.List == ListFormat.Bulleted ? "\u2022" : line.Number + ".", font, br, t.Loc.X + line.X[0] - Indent * 0.8f, top + line.Base - Metrics(f).Ascent, Typo);
                }
                for (int k = line.Start; k < line.End; k++)
                {
                    if (s[k] == '\n') continue;
                    var f = t.Fmts[k];
                    float x = t.Loc.X + line.X[k - line.Start];
                    using (var br = new SolidBrush(f.Link != null ? Color.Blue : f.Color))
                    {
                        g.DrawString(s[k].ToString(), FontOf(f), br, x, top + line.Base - Metrics(f).Ascent, Typo);
                        if ((f.Style & FontStyle.Underline) != 0 || f.Link != null)
                            g.FillRectangle(br, x, top + line.Base + f.Size * PtToInk / 10, line.X[k + 1 - line.Start] - line.X[k - line.Start], f.Size * PtToInk / 16);
                    }
                }
            }
        }
    }
}

namespace Agilix.Displays
{
    /// <summary>Draws a page in ink space (HIMETRIC): stationery, pictures, text, then ink.</summary>
    internal static class PagePainter
    {
        internal const float InkPerPixel = 2540f / 96f;

        internal static void Paint(Graphics g, Page page, bool title, Func<Stroke, bool> selected = null, TextElement selIn = null, int selStart = 0, int selEnd = 0)
        {
            var st = page.Stationery;
            var size = page.Size;
            g.SmoothingMode = SmoothingMode.AntiAlias;
            g.TextRenderingHint = TextRenderingHint.AntiAlias;
            using (var b = new SolidBrush(st.Fill)) g.FillRectangle(b, 0, 0, size.Width, size.Height);
            var img = st.BackgroundImage;
            if (img != null && st.BackgroundImageTransparency > 0)
            {
                Size s = st.BackgroundImageStyle != StationeryImageStyle.Stretch ? new Size((int)(img.Width * InkPerPixel), (int)(img.Height * InkPerPixel))
                    : !st.BackgroundImageSize.IsEmpty ? st.BackgroundImageSize : st.AlignImageWithMinSize && !st.MinSize.IsEmpty ? st.MinSize : size;
                using (var ia = new ImageAttributes())
                {
                    ia.SetColorMatrix(new ColorMatrix { Matrix33 = Math.Min(1f, st.BackgroundImageTransparency) });
                    g.DrawImage(img, new Rectangle(Point.Empty, s), 0, 0, img.Width, img.Height, GraphicsUnit.Pixel, ia);
                }
            }
            using (var pen = new Pen(st.LineColor, 12))
            {
                if (st.LineSpacing > 0)
                    for (int y = st.TopMargin + st.LineSpacing; y < size.Height; y += st.LineSpacing) g.DrawLine(pen, 0, y, size.Width, y);
                if (st.ColumnSpacing > 0)
                    for (int x = st.ColumnSpacing; x < size.Width; x += st.ColumnSpacing) g.DrawLine(pen, x, st.TopMargin, x, size.Height);
            }
            using (var pen = new Pen(st.MarginColor, 20))
            {
                if (st.LeftMarginLineStyle == StationeryLineStyle.Colored) g.DrawLine(pen, st.LeftMarginLineSpacing, 0, st.LeftMarginLineSpacing, size.Height);
                if (st.RightMarginLineStyle == StationeryLineStyle.Colored) g.DrawLine(pen, st.RightMarginLineSpacing, 0, st.RightMarginLineSpacing, size.Height);
            }
            if (title)
                using (var f = new Font(SystemFonts.DefaultFont.FontFamily, 420, GraphicsUnit.World))
                    g.DrawString(st.DisplayName, f, Brushes.Gray, size.Width - 300 - g.MeasureString(st.DisplayName, f).Width, 200);
            foreach (var e in page.DrawElements.List)
            {
                if (e is PictureElement p) g.DrawImage(p.Image, p.Rect);
                else if (e is TextElement t) TextLayout.Of(t).Paint(g, t, t == selIn ? selStart : 0, t == selIn ? selEnd : 0);
            }
            foreach (var s in page.Ink.List)
            {
                if (selected != null && selected(s)) DrawStroke(g, s, Color.FromArgb(140, Color.DeepSkyBlue), 160);
                DrawStroke(g, s, Color.Empty, 0);
            }
        }

        internal static void DrawStroke(Graphics g, Stroke s, Color halo, int extra)
        {
            var a = s.DrawingAttributes;
            var c = halo.IsEmpty ? Color.FromArgb(255 - Math.Max(0, Math.Min(255, a.Transparency)), a.Color) : halo;
            float w = Math.Max(a.Width, a.Height) + extra;
            g.SmoothingMode = a.AntiAliased ? SmoothingMode.AntiAlias : SmoothingMode.None;
            if (s.Points.Length == 1)
                using (var b = new SolidBrush(c)) g.FillEllipse(b, s.Points[0].X - w / 2, s.Points[0].Y - w / 2, w, w);
            else if (s.Points.Length > 1)
                using (var pen = new Pen(c, w) { StartCap = LineCap.Round, EndCap = LineCap.Round, LineJoin = LineJoin.Round })
                    g.DrawLines(pen, s.Points);
        }

        internal static Bitmap PageImage(Page page)
        {
            var bmp = new Bitmap(Math.Max(1, (int)(page.Size.Width / InkPerPixel)), Math.Max(1, (int)(page.Size.Height / InkPerPixel)));
            using (var g = Graphics.FromImage(bmp))
            {
                g.ScaleTransform(1 / InkPerPixel, 1 / InkPerPixel);
                Paint(g, page, false);
            }
            return bmp;
        }

        internal static IEnumerable<TextElement> Texts(Page page) => page.DrawElements.List.OfType<TextElement>().OrderBy(t => t);
    }
}

namespace Agilix.Ink.Scribble
{
    public class Renderer
    {
        readonly Document doc;
        public Renderer(Document document) { doc = document; }

        /// <summary>Draws the page so that an area of pageArea (ink space, from the page's corner) fills dest; nothing for a page not in the document.</summary>
        public void Draw(Graphics g, int pageIndex, Rectangle dest, Size pageArea)
        {
            if (pageIndex < 0 || pageIndex >= doc.Pages.Count)
                return;
            var state = g.Save();
            g.TranslateTransform(dest.X, dest.Y);
            g.ScaleTransform(dest.Width / (float)pageArea.Width, dest.Height / (float)pageArea.Height);
            g.IntersectClip(new Rectangle(Point.Empty, pageArea));
            PagePainter.Paint(g, doc.Pages[pageIndex], false);
            g.Restore(state);
        }
    }
}

namespace Agilix.Ink.Converters
{
    public class Image
    {
        /// <summary>Writes the page as a PNG at 96 dpi and rewinds the stream for reading.</summary>
        public static void ExportPage(Document document, int pageIndex, Stream stream)
        {
            using (var bmp = PagePainter.PageImage(document.Pages[pageIndex])) bmp.Save(stream, ImageFormat.Png);
            if (stream.CanSeek) stream.Position = 0;
        }
    }

    public class PlainText
    {
        /// <summary>Writes the typed text, page by page (pages apart by a form feed), in UTF-8.</summary>
        public static void ExportScribble(Document document, Stream stream)
        {
            var pages = document.Pages.List.Select(p => string.Join(Environment.NewLine, PagePainter.Texts(p).Select(t => t.GetPlainText())));
            var b = Encoding.UTF8.GetBytes(string.Join(Environment.NewLine + "\f", pages) + Environment.NewLine);
            stream.Write(b, 0, b.Length);
        }
    }

    public class RichText
    {
        /// <summary>Writes the typed text as RTF: fonts, sizes, styles, colours, alignment, lists, links; a page break between pages.</summary>
        public static void ExportScribble(Document document, Stream stream)
        {
            var fonts = new List<string>();
            var colors = new List<Color>();
            var body = new StringBuilder();
            int Index<T>(List<T> list, T v) { int i = list.IndexOf(v); if (i < 0) { list.Add(v); i = list.Count - 1; } return i; }
            for (int pi = 0; pi < document.Pages.Count; pi++)
            {
                if (pi > 0) body.Append("\\page\n");
                foreach (var t in PagePainter.Texts(document.Pages[pi]))
                {
                    string s = t.Text.ToString();
                    int start = 0, number = 0;
                    for (int p = 0; p < t.Paras.Count; p++)
                    {
                        int end = s.IndexOf('\n', start);
                        if (end < 0) end = s.Length;
                        var pf = t.Paras[p];
                        number = pf.List == ListFormat.Numbered ? number + 1 : 0;
                        body.Append(pf.Align == Alignment.Center ? "\\pard\\qc" : pf.Align == Alignment.Right ? "\\pard\\qr" : "\\pard\\ql");
                        if (pf.List != ListFormat.None) body.Append("\\fi-360\\li360 ").Append(pf.List == ListFormat.Bulleted ? "\\bullet" : number + ".").Append("\\tab");
                        for (int i = start; i < end;)
                        {
                            var f = t.Fmts[i];
                            int j = i;
                            while (j < end && t.Fmts[j].Equals(f)) j++;
                            var run = new StringBuilder("{\\f").Append(Index(fonts, f.Font)).Append("\\fs").Append((int)Math.Round(f.Size * 2))
                                .Append((f.Style & FontStyle.Bold) != 0 ? "\\b" : "").Append((f.Style & FontStyle.Italic) != 0 ? "\\i" : "")
                                .Append((f.Style & FontStyle.Underline) != 0 ? "\\ul" : "").Append("\\cf").Append(Index(colors, Color.FromArgb(f.Color.ToArgb())) + 1)
                                .Append(' ').Append(Escape(s.Substring(i, j - i))).Append('}');
                            if (f.Link != null) body.Append("{\\field{\\*\\fldinst HYPERLINK \"").Append(Escape(f.Link)).Append("\"}{\\fldrslt ").Append(run).Append("}}");
                            else body.Append(run);
                            i = j;
                        }
                        body.Append("\\par\n");
                        start = end + 1;
                    }
                }
            }
            var rtf = new StringBuilder("{\\rtf1\\ansi\\deff0{\\fonttbl");
            for (int i = 0; i < fonts.Count; i++) rtf.Append("{\\f").Append(i).Append(' ').Append(Escape(fonts[i])).Append(";}");
            rtf.Append("}{\\colortbl;");
            foreach (var c in colors) rtf.Append("\\red").Append(c.R).Append("\\green").Append(c.G).Append("\\blue").Append(c.B).Append(';');
            rtf.Append("}\n").Append(body).Append('}');
            var b = Encoding.ASCII.GetBytes(rtf.ToString());
            stream.Write(b, 0, b.Length);
        }

        static string Escape(string s)
        {
            var sb = new StringBuilder();
            foreach (char c in s)
            {
                if (c == '\\' || c == '{' || c == '}') sb.Append('\\').Append(c);
                else if (c > 127) sb.Append("\\u").Append((short)c).Append('?');
                else sb.Append(c);
            }
            return sb.ToString();
        }
    }
}
