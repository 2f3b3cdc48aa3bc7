// Stand-in for Agilix's ink note control library (Agilix.Ink.Serializer, Agilix.Viewer.Ant): the text format records and the stand-in's own .ant document layout.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using Agilix.Ink;
using Agilix.Ink.Scribble;
using Agilix.Ink.Serializer.Data;
using Agilix.Ink.Serializer.Extra;
using Microsoft.Ink;

namespace Agilix.Ink.Serializer.Data
{
    /// <summary>The format of a typed character (size in points).</summary>
    internal sealed class CharFmt : IEquatable<CharFmt>
    {
        internal readonly string Font;
        internal readonly float Size;
        internal readonly FontStyle Style;
        internal readonly Color Color;
        internal readonly string Link;

        internal CharFmt(string font, float size, FontStyle style, Color color, string link)
        {
            Font = font; Size = size; Style = style; Color = color; Link = link;
        }

        internal CharFmt Apply(Format f)
        {
            var a = f.Applied;
            var st = Style;
            if ((a & FormatFlags.Bold) != 0) st = f.Bold ? st | FontStyle.Bold : st & ~FontStyle.Bold;
            if ((a & FormatFlags.Italic) != 0) st = f.Italic ? st | FontStyle.Italic : st & ~FontStyle.Italic;
            if ((a & FormatFlags.Underline) != 0) st = f.Underline ? st | FontStyle.Underline : st & ~FontStyle.Underline;
            return new CharFmt((a & Format.FontNameF) != 0 ? f.FontName : Font, (a & Format.FontSizeF) != 0 ? f.FontSize : Size, st,
                (a & Format.ColorF) != 0 ? f.Color : Color, Link);
        }

        internal CharFmt WithLink(string link) => new CharFmt(Font, Size, Style, Color, link);

        public bool Equals(CharFmt o) => o != null && o.Font == Font && o.Size == Size && o.Style == Style && o.Color.ToArgb() == Color.ToArgb() && o.Link == Link;
        public override bool Equals(object o) => Equals(o as CharFmt);
        public override int GetHashCode() => (Font, Size, Style, Color.ToArgb(), Link).GetHashCode();
    }

    internal struct ParaFmt
    {
        internal Alignment Align;
        internal ListFormat List;

        internal ParaFmt Apply(Format f)
        {
            var p = this;
            if ((f.Applied & Format.AlignmentF) != 0) p.Align = f.Alignment;
            if ((f.Applied & FormatFlags.ListFormat) != 0) p.List = f.ListFormat;
            return p;
        }
    }
}

namespace Agilix.Ink.Serializer.Extra
{
    internal static class ImageData
    {
        internal static byte[] ToPng(Image image)
        {
            using (var ms = new MemoryStream())
            {
                image.Save(ms, ImageFormat.Png);
                return ms.ToArray();
            }
        }

        internal static Image FromPng(byte[] png)
        {
            using (var ms = new MemoryStream(png))
            using (var img = Image.FromStream(ms))
                return new Bitmap(img);
        }
    }
}

namespace Agilix.Ink.Serializer
{
    internal static class Bin
    {
        internal static void Put(this BinaryWriter w, CharFmt f)
        {
            w.Write(f.Font); w.Write(f.Size); w.Write((int)f.Style); w.Write(f.Color.ToArgb());
            w.Write(f.Link != null);
            if (f.Link != null) w.Write(f.Link);
        }

        internal static CharFmt GetFmt(this BinaryReader r) =>
            new CharFmt(r.ReadString(), r.ReadSingle(), (FontStyle)r.ReadInt32(), Color.FromArgb(r.ReadInt32()), r.ReadBoolean() ? r.ReadString() : null);

        internal static void Put(this BinaryWriter w, Rectangle b) { w.Write(b.X); w.Write(b.Y); w.Write(b.Width); w.Write(b.Height); }
        internal static Rectangle GetRect(this BinaryReader r) => new Rectangle(r.ReadInt32(), r.ReadInt32(), r.ReadInt32(), r.ReadInt32());

        internal static void Put(this BinaryWriter w, byte[] b) { w.Write(b.Length); w.Write(b); }
        internal static byte[] GetBytes(this BinaryReader r) => r.ReadBytes(r.ReadInt32());
    }
}

namespace Agilix.Viewer.Ant
{
    using Agilix.Ink.Serializer;

    /// <summary>
    /// The stand-in's document layout: "PXANT1", a compression byte, then (deflated when 1) the pages:
    /// size, stationery text, strokes (attributes and points), elements (text with its formats, pictures as PNG).
    /// </summary>
    internal static class AntFile
    {
        static readonly byte[] Magic = Encoding.ASCII.GetBytes("PXANT1");

        internal static void Save(Document doc, Stream stream, bool compress)
        {
            stream.Write(Magic, 0, Magic.Length);
            stream.WriteByte(compress ? (byte)1 : (byte)0);
            var body = compress ? new DeflateStream(stream, CompressionMode.Compress, true) : stream;
            using (var w = new BinaryWriter(body, Encoding.UTF8, true))
            {
                w.Write(doc.Pages.Count);
                foreach (Page p in doc.Pages) WritePage(w, p);
            }
            if (compress) body.Dispose();
            stream.Flush();
        }

        internal static void Load(Document doc, Stream stream)
        {
            var head = new byte[Magic.Length + 1];
            if (stream.Read(head, 0, head.Length) != head.Length || !head.Take(Magic.Length).SequenceEqual(Magic))
                throw new InvalidDataException("Not an ink document.");
            var body = head[Magic.Length] == 1 ? new DeflateStream(stream, CompressionMode.Decompress, true) : stream;
            using (var r = new BinaryReader(body, Encoding.UTF8, true))
            {
                var pages = new List<Page>();
                for (int n = r.ReadInt32(); n > 0; n--) pages.Add(ReadPage(r, doc));
                doc.Pages.List.Clear();
                doc.Pages.List.AddRange(pages);
            }
        }

        static void WritePage(BinaryWriter w, Page p)
        {
            w.Write(p.Size.Width); w.Write(p.Size.Height);
            w.Write(p.Stationery.ToText());
            w.Write(p.Ink.List.Count);
            foreach (var s in p.Ink.List)
            {
                var a = s.DrawingAttributes;
                w.Write(a.Color.ToArgb()); w.Write(a.Width); w.Write(a.Height); w.Write(a.Transparency); w.Write(a.AntiAliased); w.Write((int)a.RasterOperation);
                w.Write(s.Points.Length);
                foreach (var pt in s.Points) { w.Write(pt.X); w.Write(pt.Y); }
            }
            w.Write(p.DrawElements.Count);
            foreach (var e in p.DrawElements.List)
            {
                if (e is PictureElement pic)
                {
                    w.Write((byte)2); w.Put(pic.Rect); w.Put(ImageData.ToPng(pic.Image));
                    continue;
                }
                var t = (TextElement)e;
                w.Write((byte)1); w.Write(t.Loc.X); w.Write(t.Loc.Y); w.Write(t.Width);
                w.Write(t.Paras.Count);
                foreach (var pf in t.Paras) { w.Write((byte)pf.Align); w.Write((byte)pf.List); }
                w.Write(t.Text.ToString());
                var fmts = t.Fmts.Append(t.Tail).Distinct().ToList();
                w.Write(fmts.Count);
                foreach (var f in fmts) w.Put(f);
                foreach (var f in t.Fmts.Append(t.Tail)) w.Write(fmts.IndexOf(f));
            }
        }

        static Page ReadPage(BinaryReader r, Document doc)
        {
            var p = new Page(doc) { Size = new Size(r.ReadInt32(), r.ReadInt32()) };
            p.Stationery.FromText(r.ReadString());
            for (int n = r.ReadInt32(); n > 0; n--)
            {
                var a = new DrawingAttributes
                {
                    Color = Color.FromArgb(r.ReadInt32()), Width = r.ReadInt32(), Height = r.ReadInt32(), Transparency = r.ReadInt32(),
                    AntiAliased = r.ReadBoolean(), RasterOperation = (RasterOperation)r.ReadInt32()
                };
                var pts = new Point[r.ReadInt32()];
                for (int i = 0; i < pts.Length; i++) pts[i] = new Point(r.ReadInt32(), r.ReadInt32());
                p.Ink.CreateStroke(pts).DrawingAttributes = a;
            }
            for (int n = r.ReadInt32(); n > 0; n--)
            {
                if (r.ReadByte() == 2)
                {
                    var rect = r.GetRect();
                    p.DrawElements.Add(new PictureElement(ImageData.FromPng(r.GetBytes()), rect));
                    continue;
                }
                var t = new TextElement(new Point(r.ReadInt32(), r.ReadInt32()), r.ReadInt32(), null, default);
                t.Paras.Clear();
                for (int i = r.ReadInt32(); i > 0; i--) t.Paras.Add(new ParaFmt { Align = (Alignment)r.ReadByte(), List = (ListFormat)r.ReadByte() });
                t.Text.Append(r.ReadString());
                var fmts = new CharFmt[r.ReadInt32()];
                for (int i = 0; i < fmts.Length; i++) fmts[i] = r.GetFmt();
                for (int i = 0; i < t.Text.Length; i++) t.Fmts.Add(fmts[r.ReadInt32()]);
                t.Tail = fmts[r.ReadInt32()];
                p.DrawElements.Add(t);
            }
            return p;
        }
    }
}
