// Stand-in for Agilix's ink note control library (Agilix.Ink.Scribble): the document model — pages, their ink, text and picture elements, selections.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using Agilix.Ink.Serializer.Data;
using Microsoft.Ink;

namespace Agilix.Ink.Scribble
{
    public class Document
    {
        public Document() { Pages.Add(new Page(this)); }

        public PageCollection Pages { get; } = new PageCollection();

        /// <summary>Raised by background ink analysis, which needs a handwriting recognizer: none is installed here.</summary>
        public event PageEventHandler RecognitionChanged;

        /// <summary>Background analysis never runs without a recognizer, so there is nothing to stop.</summary>
        public void StopBackgroundAnalysis() { }

        /// <summary>Writes the document (its own layout, see AntFile); compress deflates the body.</summary>
        public void Save(Stream stream, bool compress) => Viewer.Ant.AntFile.Save(this, stream, compress);

        public void Load(Stream stream) => Viewer.Ant.AntFile.Load(this, stream);
    }

    public class PageCollection : IEnumerable
    {
        internal readonly List<Page> List = new List<Page>();
        public int Count => List.Count;
        public Page this[int index] => List[index];
        public void Add(Page page) => List.Add(page);
        public void Clear() => List.Clear();
        public IEnumerator GetEnumerator() => List.GetEnumerator();
    }

    public class Page
    {
        public Page(Document document) { }

        public Size Size { get; set; } = new Size(21000, 29700);
        public int Width { get => Size.Width; set => Size = new Size(value, Size.Height); }
        public int Height { get => Size.Height; set => Size = new Size(Size.Width, value); }
        public Stationery Stationery { get; set; } = new Stationery();
        public Microsoft.Ink.Ink Ink { get; internal set; } = new Microsoft.Ink.Ink();
        public DrawElementCollection DrawElements { get; } = new DrawElementCollection();

        /// <summary>The text and picture elements of which at least percent % lies in the rectangle.</summary>
        public ICollection DrawElementsInRectangle(Rectangle rect, float percent)
        {
            return DrawElements.List.Where(e =>
            {
                var b = e.Bounds;
                var i = Rectangle.Intersect(b, rect);
                return !i.IsEmpty && 100f * i.Width * i.Height >= percent * Math.Max(1f, (float)b.Width * b.Height);
            }).ToArray();
        }

        /// <summary>Ink words, lines and paragraphs come from ink analysis by a handwriting recognizer: none is installed here.</summary>
        public ICollection InkElementsInRectangle(Rectangle rect, float percent) => new Element[0];

        /// <summary>Grows the page to its stationery's minimum size and to its content.</summary>
        public void UpdateSize()
        {
            var r = new Rectangle(Point.Empty, Size);
            r = Rectangle.Union(r, new Rectangle(Point.Empty, Stationery.MinSize));
            foreach (var s in Ink.List) r = Rectangle.Union(r, s.Bounds);
            foreach (var e in DrawElements.List) r = Rectangle.Union(r, e.Bounds);
            Size = new Size(r.Right, r.Bottom);
        }

        internal Page CloneEmpty() => new Page(null) { Size = Size, Stationery = Stationery.Clone() };
    }

    /// <summary>A part of a page; elements sort top to bottom, then left to right.</summary>
    public abstract class Element : IComparable
    {
        internal Element() { }
        public virtual IEnumerable Elements => new Element[0];
        internal virtual Rectangle Bounds => Rectangle.Empty;

        public int CompareTo(object other)
        {
            Rectangle a = Bounds, b = ((Element)other).Bounds;
            return a.Y != b.Y ? a.Y.CompareTo(b.Y) : a.X.CompareTo(b.X);
        }
    }

    public class InkParagraphElement : Element { internal InkParagraphElement() { } }
    public class InkLineElement : Element { internal InkLineElement() { } }
    public class InkWordElement : Element { internal InkWordElement() { } public string Text { get; } = ""; }

    public abstract class DrawElement : Element
    {
        internal DrawElement() { }
        internal abstract DrawElement Clone();
        internal abstract void Move(int dx, int dy);
    }

    public class DrawElementCollection
    {
        internal readonly List<DrawElement> List = new List<DrawElement>();
        public int Count => List.Count;
        public void CopyTo(DrawElement[] array, int index) => List.CopyTo(array, index);

        /// <summary>Adds the element unless it is on the page already.</summary>
        public void Add(DrawElement element) { if (!List.Contains(element)) List.Add(element); }
    }

    internal sealed class PictureElement : DrawElement
    {
        internal Image Image;
        internal Rectangle Rect;
        internal PictureElement(Image image, Rectangle rect) { Image = image; Rect = rect; }
        internal override Rectangle Bounds => Rect;
        internal override DrawElement Clone() => new PictureElement(Image, Rect);
        internal override void Move(int dx, int dy) => Rect.Offset(dx, dy);
    }

    /// <summary>Typed text at a place on the page: characters with their formats, '\n' between paragraphs.</summary>
    public class TextElement : DrawElement
    {
        internal Point Loc;
        internal int Width;
        internal readonly StringBuilder Text = new StringBuilder();
        internal readonly List<CharFmt> Fmts = new List<CharFmt>();
        internal readonly List<ParaFmt> Paras = new List<ParaFmt>();
        internal CharFmt Tail;
        internal Viewer.TextLayout Layout;

        internal TextElement(Point loc, int width, CharFmt fmt, ParaFmt para) { Loc = loc; Width = width; Tail = fmt; Paras.Add(para); }

        public string GetPlainText() => Text.ToString().Replace("\n", Environment.NewLine);

        internal override Rectangle Bounds => new Rectangle(Loc, new Size(Width, (int)Viewer.TextLayout.Of(this).Height));

        internal override DrawElement Clone()
        {
            var t = new TextElement(Loc, Width, Tail, default);
            t.Paras.Clear();
            t.Paras.AddRange(Paras);
            t.Text.Append(Text);
            t.Fmts.AddRange(Fmts);
            return t;
        }

        internal override void Move(int dx, int dy) => Loc.Offset(dx, dy);

        internal int ParaAt(int pos)
        {
            int n = 0;
            for (int i = 0; i < pos; i++) if (Text[i] == '\n') n++;
            return n;
        }

        internal CharFmt FmtAt(int pos) => pos > 0 ? Fmts[pos - 1] : Fmts.Count > 0 ? Fmts[0] : Tail;

        internal void Insert(int pos, string s, CharFmt f)
        {
            int p = ParaAt(pos);
            for (int i = 0; i < s.Length; i++) if (s[i] == '\n') Paras.Insert(p + 1, Paras[p]);
            Text.Insert(pos, s);
            Fmts.InsertRange(pos, Enumerable.Repeat(f, s.Length));
            Tail = f;
            Layout = null;
        }

        internal void InsertRich(int pos, TextElement t)
        {
            int p = ParaAt(pos);
            for (int i = 1; i < t.Paras.Count; i++) Paras.Insert(p + i, t.Paras[i]);
            Text.Insert(pos, t.Text.ToString());
            Fmts.InsertRange(pos, t.Fmts);
            Layout = null;
        }

        internal void Remove(int start, int end)
        {
            if (end <= start) return;
            int p = ParaAt(start), n = 0;
            for (int i = start; i < end; i++) if (Text[i] == '\n') n++;
            Paras.RemoveRange(p + 1, n);
            Tail = Fmts[start];
            Text.Remove(start, end - start);
            Fmts.RemoveRange(start, end - start);
            Layout = null;
        }

        internal TextElement Slice(int start, int end)
        {
            var t = new TextElement(Point.Empty, Width, FmtAt(start + 1), Paras[ParaAt(start)]);
            for (int i = start; i < end; i++) if (Text[i] == '\n') t.Paras.Add(Paras[ParaAt(i + 1)]);
            t.Text.Append(Text.ToString(start, end - start));
            t.Fmts.AddRange(Fmts.GetRange(start, end - start));
            return t;
        }

        internal void Apply(int start, int end, Format f)
        {
            for (int i = start; i < end; i++) Fmts[i] = Fmts[i].Apply(f);
            if (start == end || end == Text.Length) Tail = Tail.Apply(f);
            for (int p = ParaAt(start), last = ParaAt(end); p <= last; p++) Paras[p] = Paras[p].Apply(f);
            Layout = null;
        }
    }

    public class ElementSelection : Selection
    {
        internal readonly Page Page;
        internal readonly List<Stroke> Strokes;
        internal readonly List<DrawElement> Elements;

        internal ElementSelection(Page page, IEnumerable<Stroke> strokes, IEnumerable<DrawElement> elements)
        {
            Page = page;
            Strokes = strokes.ToList();
            Elements = elements.ToList();
        }

        public override bool IsEmpty => Strokes.Count == 0 && Elements.Count == 0;
        public SelectionTypes SelectionTypes => Strokes.Count > 0 ? SelectionTypes.Strokes : 0;
        public IEnumerable fPages => new[] { new ElementSelectionPage(this) };

        internal Rectangle Bounds
        {
            get
            {
                var all = Strokes.Select(s => s.Bounds).Concat(Elements.Select(e => e.Bounds)).ToList();
                return all.Count == 0 ? Rectangle.Empty : all.Aggregate(Rectangle.Union);
            }
        }
    }

    public class ElementSelectionPage
    {
        readonly ElementSelection sel;
        internal ElementSelectionPage(ElementSelection selection) { sel = selection; }
        public Microsoft.Ink.Strokes GetStrokes() => new Microsoft.Ink.Strokes(sel.Strokes);
    }

    /// <summary>A selected range of a text element's characters.</summary>
    internal sealed class TextSelection : Selection
    {
        internal readonly TextElement Element;
        internal readonly int Start, End;
        internal TextSelection(TextElement element, int start, int end) { Element = element; Start = start; End = end; }
        public override bool IsEmpty => End <= Start;
    }
}
