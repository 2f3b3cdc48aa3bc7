// Stand-in for Agilix's ink note control library (Agilix.Ink): formats, commands, stylus modes, selections and stationery of the Scribble control.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Text;
using Microsoft.Ink;

namespace Agilix.Ink
{
    public enum Alignment { Left, Center, Right }

    /// <summary>The files spell the two list kinds three ways; the aliases share their values.</summary>
    public enum ListFormat { None, Bulleted, Numbered, Bullet = Bulleted, Number = Numbered, Unordered = Bulleted, Ordered = Numbered }

    [Flags]
    public enum FormatFlags { Bold = 1, Italic = 2, Underline = 4, ListFormat = 8 }

    public enum ScrollingDirections { None = 0, Both = 3 }

    public enum SelectionTypes { Strokes = 1 }

    public enum StationeryColorStyle { SOLID = 1, Custom = 2 }

    public enum StationeryImageStyle { Stretch = 1 }

    public enum StationeryLineStyle { Colored = 1 }

    /// <summary>A text format: what was assigned (or, when Mask is set, what Mask names) is what a Format applies.</summary>
    public class Format
    {
        internal const FormatFlags FontNameF = (FormatFlags)16, FontSizeF = (FormatFlags)32, ColorF = (FormatFlags)64, AlignmentF = (FormatFlags)128;
        internal FormatFlags Set;
        string fontName = "Times New Roman";
        float fontSize = 10;
        bool bold, italic, underline;
        Color color = Color.Black;
        Alignment alignment;
        ListFormat listFormat;

        public FormatFlags Mask { get; set; }
        internal FormatFlags Applied => Mask != 0 ? Mask : Set;

        public string FontName { get => fontName; set { fontName = value; Set |= FontNameF; } }
        public float FontSize { get => fontSize; set { fontSize = value; Set |= FontSizeF; } }
        public bool Bold { get => bold; set { bold = value; Set |= FormatFlags.Bold; } }
        public bool Italic { get => italic; set { italic = value; Set |= FormatFlags.Italic; } }
        public bool Underline { get => underline; set { underline = value; Set |= FormatFlags.Underline; } }
        public Color Color { get => color; set { color = value; Set |= ColorF; } }
        public Alignment Alignment { get => alignment; set { alignment = value; Set |= AlignmentF; } }
        public ListFormat ListFormat { get => listFormat; set { listFormat = value; Set |= FormatFlags.ListFormat; } }

        public bool BoldValid { get; internal set; }
        public bool ItalicValid { get; internal set; }
        public bool UnderlineValid { get; internal set; }
        public bool AlignmentValid { get; internal set; }
        public bool ListFormatValid { get; internal set; }

        public Font Font
        {
            get => new Font(fontName, fontSize, (bold ? FontStyle.Bold : 0) | (italic ? FontStyle.Italic : 0) | (underline ? FontStyle.Underline : 0));
            set { FontName = value.Name; FontSize = value.SizeInPoints; Bold = value.Bold; Italic = value.Italic; Underline = value.Underline; }
        }

        internal void Report(string name, float size, FontStyle style, Color c, Alignment a, ListFormat l, FormatFlags valid)
        {
            fontName = name; fontSize = size; color = c; alignment = a; listFormat = l;
            bold = (style & FontStyle.Bold) != 0; italic = (style & FontStyle.Italic) != 0; underline = (style & FontStyle.Underline) != 0;
            BoldValid = (valid & FormatFlags.Bold) != 0; ItalicValid = (valid & FormatFlags.Italic) != 0;
            UnderlineValid = (valid & FormatFlags.Underline) != 0; ListFormatValid = (valid & FormatFlags.ListFormat) != 0;
            AlignmentValid = (valid & AlignmentF) != 0;
            Set = 0;
            Mask = 0;
        }
    }

    internal enum CommandKind { Undo, Redo, Cut, Copy, Paste, Delete, Format }

    public abstract class Command
    {
        internal readonly CommandKind Kind;
        internal Command(CommandKind kind) { Kind = kind; }
    }

    public class UndoCommand : Command { public UndoCommand() : base(CommandKind.Undo) { } }
    public class RedoCommand : Command { public RedoCommand() : base(CommandKind.Redo) { } }
    public class CutCommand : Command { public CutCommand() : base(CommandKind.Cut) { } }
    public class CopyCommand : Command { public CopyCommand() : base(CommandKind.Copy) { } }
    public class PasteCommand : Command { public PasteCommand() : base(CommandKind.Paste) { } }
    public class DeleteCommand : Command { public DeleteCommand() : base(CommandKind.Delete) { } }

    public class FormatCommand : Command
    {
        public FormatCommand() : base(CommandKind.Format) { }
        public Format State { get; } = new Format();
    }

    public abstract class StylusMode { }

    public abstract class WritingInstrumentMode : StylusMode
    {
        public DrawingAttributes Attributes { get; set; } = new DrawingAttributes();

        /// <summary>The tip's width and height in ink space.</summary>
        public Size Size
        {
            get => new Size(Attributes.Width, Attributes.Height);
            set { Attributes.Width = value.Width; Attributes.Height = value.Height; }
        }
    }

    public class PenMode : WritingInstrumentMode { }

    public class HighlighterMode : WritingInstrumentMode
    {
        public HighlighterMode()
        {
            Attributes.Color = Color.Yellow;
            Attributes.Width = 200;
            Attributes.Height = 600;
            Attributes.Transparency = 128;
        }
    }

    public class EraserMode : StylusMode
    {
        public EraserMode() { }
        public EraserMode(InkOverlayEraserMode mode, int size) { Mode = mode; Size = size; }
        public InkOverlayEraserMode Mode { get; set; }
        /// <summary>The eraser's diameter in ink space.</summary>
        public int Size { get; set; } = 300;
    }

    public class LassoMode : StylusMode { }

    public class MouseMode : StylusMode { }

    public class StylusState
    {
        public StylusMode StylusMode { get; set; } = new MouseMode();
    }

    public class Selection
    {
        internal Selection() { }
        public virtual bool IsEmpty => true;
    }

    public class SelectionEventArgs : EventArgs
    {
        internal SelectionEventArgs(Selection selection) { Selection = selection; }
        public Selection Selection { get; }
    }

    public delegate void SelectionEventHandler(object sender, SelectionEventArgs e);

    public class StrokeSelectionEventArgs : EventArgs { }

    public delegate void StrokeSelectionEventHandler(object sender, StrokeSelectionEventArgs e);

    public class PageEventArgs : EventArgs { }

    public delegate void PageEventHandler(object sender, PageEventArgs e);

    /// <summary>
    /// The look of a page: background colour or image, ruled lines and grid, margin lines.
    /// Saved as "Key=Value" lines (see Keys); LineSpacing/ColumnSpacing draw the rules and grid.
    /// </summary>
    public class Stationery
    {
        public string DisplayName { get; set; } = "Blank";
        public Color BackgroundColor { get; set; } = Color.White;
        public StationeryColorStyle BackgroundColorStyle { get; set; }
        public Image BackgroundImage { get; set; }
        public StationeryImageStyle BackgroundImageStyle { get; set; }
        public Size BackgroundImageSize { get; set; }
        /// <summary>How much of the background image shows, as the callers use it: 1 shows it, 0 hides it.</summary>
        public float BackgroundImageTransparency { get; set; } = 1f;
        public bool AlignImageWithMinSize { get; set; } = true;
        public Size MinSize { get; set; }
        public float MinWidth => MinSize.Width;
        public float MinHeight => MinSize.Height;
        public StationeryLineStyle LeftMarginLineStyle { get; internal set; }
        public StationeryLineStyle RightMarginLineStyle { get; internal set; }
        public int RightMarginLineSpacing { get; set; }
        internal int LeftMarginLineSpacing, LineSpacing, ColumnSpacing, TopMargin;
        internal Color LineColor = Color.LightSteelBlue, MarginColor = Color.LightCoral;

        internal Color Fill => BackgroundColorStyle != 0 ? BackgroundColor : Color.White;

        internal Stationery Clone() => (Stationery)MemberwiseClone();

        public void Load(Stream stream)
        {
            using (var r = new StreamReader(stream, Encoding.UTF8, true, 4096, true)) FromText(r.ReadToEnd());
        }

        public void Save(Stream stream)
        {
            var b = Encoding.UTF8.GetBytes(ToText());
            stream.Write(b, 0, b.Length);
            stream.Flush();
        }

        static readonly CultureInfo Inv = CultureInfo.InvariantCulture;
        static string C(Color c) => c.IsNamedColor ? c.Name : "#" + c.ToArgb().ToString("X8");
        static Color C(string s) => s.StartsWith("#") ? Color.FromArgb(int.Parse(s.Substring(1), NumberStyles.HexNumber)) : Color.FromName(s);
        static string S(Size s) => s.Width + "," + s.Height;
        static Size S(string s) { var p = s.Split(','); return new Size(int.Parse(p[0]), int.Parse(p[1])); }
        static T E<T>(string s) => (T)Enum.Parse(typeof(T), s, true);

        /// <summary>The keys of the saved layout, each with how it is written and read.</summary>
        static readonly (string Key, Func<Stationery, string> Get, Action<Stationery, string> Put)[] Keys =
        {
            ("DisplayName", s => s.DisplayName, (s, v) => s.DisplayName = v),
            ("BackgroundColor", s => C(s.BackgroundColor), (s, v) => s.BackgroundColor = C(v)),
            ("BackgroundColorStyle", s => s.BackgroundColorStyle.ToString(), (s, v) => s.BackgroundColorStyle = E<StationeryColorStyle>(v)),
            ("LineSpacing", s => s.LineSpacing.ToString(), (s, v) => s.LineSpacing = int.Parse(v)),
            ("ColumnSpacing", s => s.ColumnSpacing.ToString(), (s, v) => s.ColumnSpacing = int.Parse(v)),
            ("TopMargin", s => s.TopMargin.ToString(), (s, v) => s.TopMargin = int.Parse(v)),
            ("LineColor", s => C(s.LineColor), (s, v) => s.LineColor = C(v)),
            ("LeftMarginLineStyle", s => s.LeftMarginLineStyle.ToString(), (s, v) => s.LeftMarginLineStyle = E<StationeryLineStyle>(v)),
            ("LeftMarginLineSpacing", s => s.LeftMarginLineSpacing.ToString(), (s, v) => s.LeftMarginLineSpacing = int.Parse(v)),
            ("RightMarginLineStyle", s => s.RightMarginLineStyle.ToString(), (s, v) => s.RightMarginLineStyle = E<StationeryLineStyle>(v)),
            ("RightMarginLineSpacing", s => s.RightMarginLineSpacing.ToString(), (s, v) => s.RightMarginLineSpacing = int.Parse(v)),
            ("MarginColor", s => C(s.MarginColor), (s, v) => s.MarginColor = C(v)),
            ("MinSize", s => S(s.MinSize), (s, v) => s.MinSize = S(v)),
            ("BackgroundImageStyle", s => s.BackgroundImageStyle.ToString(), (s, v) => s.BackgroundImageStyle = E<StationeryImageStyle>(v)),
            ("BackgroundImageSize", s => S(s.BackgroundImageSize), (s, v) => s.BackgroundImageSize = S(v)),
            ("BackgroundImageTransparency", s => s.BackgroundImageTransparency.ToString(Inv), (s, v) => s.BackgroundImageTransparency = float.Parse(v, Inv)),
            ("AlignImageWithMinSize", s => s.AlignImageWithMinSize.ToString(), (s, v) => s.AlignImageWithMinSize = bool.Parse(v)),
            ("BackgroundImage", s => s.BackgroundImage == null ? null : Convert.ToBase64String(Serializer.Extra.ImageData.ToPng(s.BackgroundImage)),
                (s, v) => s.BackgroundImage = Serializer.Extra.ImageData.FromPng(Convert.FromBase64String(v))),
        };

        internal string ToText()
        {
            var sb = new StringBuilder();
            foreach (var k in Keys)
            {
                string v = k.Get(this);
                if (v != null) sb.Append(k.Key).Append('=').Append(v).Append('\n');
            }
            return sb.ToString();
        }

        internal void FromText(string text)
        {
            foreach (var line in text.Split('\n'))
            {
                int i = line.IndexOf('=');
                if (i <= 0) continue;
                string key = line.Substring(0, i).Trim();
                foreach (var k in Keys) if (k.Key == key) k.Put(this, line.Substring(i + 1).Trim());
            }
        }
    }
}
