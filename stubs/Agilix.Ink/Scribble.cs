// Stand-in for Agilix's ink note control library (Agilix.Ink.Scribble.Scribble): the ink note control — shows a page, takes pen, highlighter, eraser, lasso, text and shape input, runs commands.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Agilix.Displays;
using Agilix.Ink.Controls;
using Agilix.Ink.Filters;
using Agilix.Ink.Recognition;
using Agilix.Ink.Recognition.CoreRecognition;
using Agilix.Ink.Serializer.Data;
using Agilix.Viewer;
using Microsoft.Ink;
using Fmt = Agilix.Ink.Format;

namespace Agilix.Ink.Scribble
{
    public class EditOperations
    {
        public delegate void UpdateThumbnail(int pageIndex);
    }

    public delegate void UpdateEditPages(bool removeOldThumbs);

    public class ShapeMode : StylusMode { }

    public class WritingInstruments
    {
        /// <summary>Pens[0] draws the shapes of ShapeMode.</summary>
        public PenMode[] Pens { get; } = { new PenMode() };
    }

    public class RtsOverlay
    {
        readonly Control owner;
        Matrix view = new Matrix();
        internal RtsOverlay(Control owner) { this.owner = owner; }

        /// <summary>The mode in effect now (it shows in the cursor); each press sets the Scribble's StylusMode until its release.</summary>
        public StylusMode CurrentMode { get; set; }

        /// <summary>Maps the page at the Scribble's zoom to the control.</summary>
        public Matrix ViewTransform { get => view; set { view = value ?? new Matrix(); owner.Invalidate(); } }
    }

    internal abstract class UndoStep
    {
        internal Page Page;
        /// <summary>Puts the page back and returns the step that goes forward again.</summary>
        internal abstract UndoStep Revert();
    }

    internal sealed class PageState : UndoStep
    {
        // the strokes themselves (the other steps hold them too), with their points and attributes as they were
        readonly List<(Stroke Stroke, Point[] Points, DrawingAttributes Attributes)> strokes;
        readonly List<DrawElement> elements;

        internal PageState(Page page)
        {
            Page = page;
            strokes = page.Ink.List.Select(s => (s, s.Points, s.DrawingAttributes.Clone())).ToList();
            elements = page.DrawElements.List.Select(e => e.Clone()).ToList();
        }

        internal override UndoStep Revert()
        {
            var now = new PageState(Page);
            foreach (var s in strokes)
            {
                s.Stroke.Points = s.Points;
                s.Stroke.DrawingAttributes = s.Attributes;
            }
            Page.Ink.List = strokes.Select(s => s.Stroke).ToList();
            Page.DrawElements.List.Clear();
            Page.DrawElements.List.AddRange(elements);
            return now;
        }
    }

    internal sealed class StrokeStep : UndoStep
    {
        readonly Stroke stroke;
        readonly bool added;
        internal StrokeStep(Page page, Stroke stroke, bool added) { Page = page; this.stroke = stroke; this.added = added; }

        internal override UndoStep Revert()
        {
            if (added) Page.Ink.List.Remove(stroke);
            else Page.Ink.List.Add(stroke);
            return new StrokeStep(Page, stroke, !added);
        }
    }

    public class Scribble : Control
    {
        const int UndoDepth = 100;
        enum Gesture { None, Ink, Erase, Lasso, Move, Text }

        sealed class Clip
        {
            internal List<Stroke> Strokes;
            internal List<DrawElement> Elements;
            internal TextElement Text;
            internal Page From;
            internal bool Cut;
            internal int Pastes;
        }

        static Clip clip;
        Document doc = new Document();
        int pageIndex;
        StylusState state = new StylusState();
        readonly RtsOverlay overlay;
        float zoom = 1;
        Point scroll;
        readonly List<UndoStep[]> undo = new List<UndoStep[]>(), redo = new List<UndoStep[]>();
        ElementSelection sel;
        TextElement tEl;
        int tPos, tAnchor;
        int typingRun;
        CharFmt typing;
        ParaFmt typingPara;
        Font swapFont;
        Gesture gesture;
        StylusMode gMode;
        List<Point> path;
        Point last;
        bool recorded;
        PageState pending;
        EditOperations.UpdateThumbnail thumbnail;
        UpdateEditPages editPages;
        bool editPagesPosted;
        BorderStyle border;

        public FindDialog fFindDialog;

        public Scribble()
        {
            SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer |
                     ControlStyles.ResizeRedraw | ControlStyles.Selectable, true);
            overlay = new RtsOverlay(this);
            fFindDialog = new FindDialog(FindNext);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing) fFindDialog.Dispose();
            base.Dispose(disposing);
        }

        public event EventHandler PageChanged;
        public event EventHandler Changed;
        public event SelectionEventHandler SelectionChanged;
        public event StrokeSelectionEventHandler StrokesAdded;

        /// <summary>Background ink analysis needs a handwriting recognizer, which is not installed here: the setting is kept only.</summary>
        public bool BackgroundAnalyze { get; set; }
        public BorderStyle BorderStyle { get => border; set { border = value; Invalidate(); } }
        /// <summary>The font of typed text until a format is chosen.</summary>
        public Font ForceSwapFont { get => swapFont; set { swapFont = value; typing = null; } }
        /// <summary>Both: the mouse wheel scrolls the page.</summary>
        public ScrollingDirections ScrollingDirections { get; set; }
        /// <summary>Draws the stationery's name in the page's corner.</summary>
        public bool RenderStationeryTitle { get; set; }
        /// <summary>A click near a text element puts the caret in it.</summary>
        public bool SnapToElement { get; set; } = true;
        /// <summary>New text sits on the stationery's ruled lines.</summary>
        public bool SnapToLine { get; set; } = true;
        /// <summary>Keeps drawn ink inside the page.</summary>
        public bool m_bLimitBounds { get; set; }
        public bool Modified { get; set; }
        public WritingInstruments WritingInstruments { get; } = new WritingInstruments();
        public RtsOverlay Overlay => overlay;
        public StylusState StylusState { get => state; set { state = value ?? new StylusState(); ModeChanged(); } }
        public StylusMode StylusMode { get => state.StylusMode; set { state.StylusMode = value; ModeChanged(); } }

        void ModeChanged()
        {
            overlay.CurrentMode = null;
            if (!(StylusMode is MouseMode)) EndText();
            Invalidate();
        }

        public void SetUpdateTumbnail(EditOperations.UpdateThumbnail update) => thumbnail = update;
        public void SetEditPages(UpdateEditPages update) => editPages = update;

        /// <summary>No gestures are recognized here, so there is none to disable.</summary>
        public void DisableApplicationGesture(ApplicationGesture gesture) { }

        /// <summary>Converting ink to text needs a handwriting recognizer, which is not installed here.</summary>
        public void ConvertToText() => throw new NotSupportedException("No handwriting recognizer is installed.");

        // ---- document, pages, view

        public Document Document
        {
            get => doc;
            set
            {
                if (value == doc) { Invalidate(); return; }
                doc = value ?? new Document();
                pageIndex = 0;
                tEl = null;
                sel = null;
                ClearUndoRedoBuffer();
                Invalidate();
            }
        }

        public int PageIndex
        {
            get => doc.Pages.Count == 0 ? -1 : Math.Max(0, Math.Min(pageIndex, doc.Pages.Count - 1));
            set => GoTo(value, false);
        }

        void GoTo(int index, bool otherPage)
        {
            int old = PageIndex;
            if (index == old && !otherPage) { pageIndex = index; return; }
            EndText();
            sel = null;
            pageIndex = index;
            if (otherPage || PageIndex != old) PageChanged?.Invoke(this, EventArgs.Empty);
            Invalidate();
        }

        Page CurrentPage(bool create)
        {
            if (doc.Pages.Count == 0)
            {
                if (!create) return null;
                doc.Pages.Add(new Page(doc));
                pageIndex = 0;
                PagesEdited();
            }
            return doc.Pages[PageIndex];
        }

        public Page Page => CurrentPage(true);
        public Microsoft.Ink.Ink Ink { get => CurrentPage(true).Ink; set { CurrentPage(true).Ink = value; Invalidate(); } }
        public Stationery Stationery { get => CurrentPage(true).Stationery; set { CurrentPage(true).Stationery = value ?? new Stationery(); Invalidate(); } }

        /// <summary>Inserts a page like the current one (size, stationery) and shows it.</summary>
        public void InsertPage(int index)
        {
            var cur = CurrentPage(false);
            EndText();
            doc.Pages.List.Insert(index, cur?.CloneEmpty() ?? new Page(doc));
            Modified = true;
            GoTo(index, true);
            PagesEdited();
        }

        public void DeletePage(int index)
        {
            EndText();
            sel = null;
            doc.Pages.List.RemoveAt(index);
            Modified = true;
            PagesEdited();
            Invalidate();
        }

        /// <summary>Tells the owner, once the current event is done, that pages were added or removed.</summary>
        void PagesEdited()
        {
            if (editPages == null || editPagesPosted) return;
            if (!IsHandleCreated) { editPages(true); return; }
            editPagesPosted = true;
            BeginInvoke((Action)(() => { editPagesPosted = false; editPages(true); }));
        }

        public float Zoom { get => zoom; set { zoom = value > 0 ? value : 1; Invalidate(); } }
        public Point ScrollPosition { get => scroll; set { scroll = value; Invalidate(); } }
        public Size ScrollSize => new Size(PixelToInkSpaceX(ClientSize.Width), PixelToInkSpaceY(ClientSize.Height));
        public int PixelToInkSpaceX(int pixels) => (int)Math.Round(pixels * PagePainter.InkPerPixel / zoom);
        public int PixelToInkSpaceY(int pixels) => (int)Math.Round(pixels * PagePainter.InkPerPixel / zoom);

        Matrix View()
        {
            var m = overlay.ViewTransform.Clone();
            float s = zoom / PagePainter.InkPerPixel;
            m.Scale(s, s);
            m.Translate(-scroll.X, -scroll.Y);
            return m;
        }

        Point ToInk(Point pixel)
        {
            var m = View();
            m.Invert();
            var a = new PointF[] { pixel };
            m.TransformPoints(a);
            return Point.Round(a[0]);
        }

        // ---- undo

        void Push(params UndoStep[] step)
        {
            undo.Add(step);
            if (undo.Count > UndoDepth) undo.RemoveAt(0);
            redo.Clear();
            typingRun = 0;
        }

        void Record() => Push(new PageState(CurrentPage(true)));

        void Done()
        {
            Modified = true;
            thumbnail?.Invoke(PageIndex);
            Changed?.Invoke(this, EventArgs.Empty);
            Invalidate();
        }

        public bool CanUndo() => undo.Count > 0;
        public bool CanRedo() => redo.Count > 0;
        public void Undo() => Revert(undo, redo);
        public void Redo() => Revert(redo, undo);

        public void ClearUndoRedoBuffer()
        {
            undo.Clear();
            redo.Clear();
        }

        void Revert(List<UndoStep[]> from, List<UndoStep[]> to)
        {
            EndText();
            sel = null;
            while (from.Count > 0)
            {
                var step = from[from.Count - 1];
                from.RemoveAt(from.Count - 1);
                if (step.Any(s => !doc.Pages.List.Contains(s.Page))) continue;
                to.Add(step.Reverse().Select(s => s.Revert()).ToArray());
                GoTo(doc.Pages.List.IndexOf(step[0].Page), false);
                typingRun = 0;
                Done();
                return;
            }
        }

        // ---- commands

        public bool GetCommandStatus(Command command)
        {
            switch (command.Kind)
            {
                case CommandKind.Undo: return CanUndo();
                case CommandKind.Redo: return CanRedo();
                case CommandKind.Paste: return CanPaste();
                case CommandKind.Format: Report(((FormatCommand)command).State); return true;
                default: return !Selection.IsEmpty;
            }
        }

        public void ExecuteCommand(Command command)
        {
            switch (command.Kind)
            {
                case CommandKind.Undo: Undo(); break;
                case CommandKind.Redo: Redo(); break;
                case CommandKind.Cut: if (Selection.IsEmpty) break; Copy(); clip.Cut = true; Delete(); break;
                case CommandKind.Copy: Copy(); break;
                case CommandKind.Paste: Paste(); break;
                case CommandKind.Delete: Delete(); break;
                case CommandKind.Format: Format(((FormatCommand)command).State); break;
            }
        }

        public bool CanCut() => !Selection.IsEmpty;
        public bool CanCopy() => !Selection.IsEmpty;
        public bool CanDelete() => !Selection.IsEmpty;
        public bool CanPaste() => clip != null;

        void Copy()
        {
            if (TextRange) clip = new Clip { Text = tEl.Slice(SelA, SelB) };
            else if (sel != null) clip = new Clip { Strokes = sel.Strokes.Select(s => s.Clone()).ToList(), Elements = sel.Elements.Select(e => e.Clone()).ToList(), From = sel.Page };
        }

        public void Delete()
        {
            if (TextRange)
            {
                Record();
                int a = SelA;
                tEl.Remove(a, SelB);
                SetCaret(tEl, a, a);
                Done();
            }
            else if (sel != null)
            {
                Record();
                foreach (var s in sel.Strokes) sel.Page.Ink.List.Remove(s);
                foreach (var e in sel.Elements) sel.Page.DrawElements.List.Remove(e);
                sel = null;
                Done();
                SelectionChanged?.Invoke(this, new SelectionEventArgs(Selection));
            }
        }

        void Paste()
        {
            if (clip == null) return;
            var page = CurrentPage(true);
            if (clip.Text != null)
            {
                if (tEl == null) NewText(Inside(page, ToInk(new Point(20, 20))));
                Record();
                int a = SelA;
                tEl.Remove(a, SelB);
                page.DrawElements.Add(tEl);
                tEl.InsertRich(a, clip.Text);
                SetCaret(tEl, a + clip.Text.Text.Length, a + clip.Text.Text.Length);
                Done();
                return;
            }
            int off = clip.From == page && !clip.Cut ? 300 * ++clip.Pastes : 0;
            var m = new Matrix();
            m.Translate(off, off);
            var strokes = clip.Strokes.Select(s => { var c = s.Clone(); c.Transform(m); return c; }).ToList();
            var elements = clip.Elements.Select(e => { var c = e.Clone(); c.Move(off, off); return c; }).ToList();
            EndText();
            Record();
            page.Ink.List.AddRange(strokes);
            foreach (var e in elements) page.DrawElements.Add(e);
            Done();
            SetSelection(new ElementSelection(page, strokes, elements));
            if (strokes.Count > 0) StrokesAdded?.Invoke(this, new StrokeSelectionEventArgs());
        }

        // ---- selection

        public Selection Selection
        {
            get => sel != null ? sel : TextRange ? new TextSelection(tEl, SelA, SelB) : new Selection();
            set
            {
                if (value is TextSelection ts) { sel = null; SetCaret(ts.Element, ts.End, ts.Start); }
                else
                {
                    sel = value is ElementSelection es && !es.IsEmpty && es.Page == CurrentPage(false) ? es : null;
                    if (sel != null) EndText();
                    else if (tEl != null) tAnchor = tPos;
                }
                Invalidate();
            }
        }

        void SetSelection(ElementSelection s)
        {
            sel = s.IsEmpty ? null : s;
            Invalidate();
            SelectionChanged?.Invoke(this, new SelectionEventArgs(Selection));
        }

        public void SelectNone()
        {
            bool had = !Selection.IsEmpty;
            sel = null;
            if (tEl != null) tAnchor = tPos;
            Invalidate();
            if (had) SelectionChanged?.Invoke(this, new SelectionEventArgs(Selection));
        }

        public void SelectAll()
        {
            var page = CurrentPage(false);
            if (page == null) return;
            if (tEl != null && page.DrawElements.List.Contains(tEl))
            {
                SetCaret(tEl, tEl.Text.Length, 0);
                SelectionChanged?.Invoke(this, new SelectionEventArgs(Selection));
                return;
            }
            EndText();
            SetSelection(new ElementSelection(page, page.Ink.List, page.DrawElements.List));
        }

        public void SelectStrokes(Strokes strokes)
        {
            EndText();
            SetSelection(new ElementSelection(CurrentPage(true), strokes.List, new DrawElement[0]));
        }

        // ---- formats

        CharFmt Typing => typing ?? (typing = new CharFmt((swapFont ?? Font).Name, (swapFont ?? Font).SizeInPoints, (swapFont ?? Font).Style, Color.Black, null));

        void Report(Format f)
        {
            var c = Typing;
            var pf = tEl != null ? tEl.Paras[tEl.ParaAt(tPos)] : typingPara;
            var valid = FormatFlags.Bold | FormatFlags.Italic | FormatFlags.Underline | FormatFlags.ListFormat | Fmt.AlignmentF;
            if (TextRange)
            {
                var fmts = tEl.Fmts.GetRange(SelA, SelB - SelA);
                c = fmts[0];
                foreach (var (flag, style) in new[] { (FormatFlags.Bold, FontStyle.Bold), (FormatFlags.Italic, FontStyle.Italic), (FormatFlags.Underline, FontStyle.Underline) })
                    if (fmts.Any(x => (x.Style & style) != (c.Style & style))) valid &= ~flag;
                var paras = tEl.Paras.GetRange(tEl.ParaAt(SelA), tEl.ParaAt(SelB) - tEl.ParaAt(SelA) + 1);
                pf = paras[0];
                if (paras.Any(p => p.Align != pf.Align)) valid &= ~Fmt.AlignmentF;
                if (paras.Any(p => p.List != pf.List)) valid &= ~FormatFlags.ListFormat;
            }
            f.Report(c.Font, c.Size, c.Style, c.Color, pf.Align, pf.List, valid);
        }

        /// <summary>Applies the format to the selected text (or the caret's paragraph), to selected strokes (colour) and text elements, and to what is typed next;
        /// while a writing mode is current (the overlay's), to the selected strokes only.</summary>
        public void Format(Format format)
        {
            var page = CurrentPage(false);
            bool para = (format.Applied & (Fmt.AlignmentF | FormatFlags.ListFormat)) != 0;
            bool inkOnly = overlay.CurrentMode is WritingInstrumentMode;
            if (!inkOnly && tEl != null && (TextRange || para))
            {
                bool onPage = page != null && page.DrawElements.List.Contains(tEl);
                if (onPage) Record();
                tEl.Apply(SelA, SelB, format);
                if (onPage) Done();
            }
            else if (sel != null)
            {
                Record();
                if ((format.Applied & Fmt.ColorF) != 0) foreach (var s in sel.Strokes) s.DrawingAttributes.Color = format.Color;
                if (!inkOnly) foreach (var t in sel.Elements.OfType<TextElement>()) t.Apply(0, t.Text.Length, format);
                Done();
            }
            if (!inkOnly)
            {
                typing = Typing.Apply(format);
                typingPara = typingPara.Apply(format);
            }
            Invalidate();
        }

        // ---- text

        bool TextRange => tEl != null && tPos != tAnchor;
        int SelA => Math.Min(tPos, tAnchor);
        int SelB => Math.Max(tPos, tAnchor);

        void SetCaret(TextElement el, int pos, int anchor)
        {
            if (el != tEl) EndText();
            tEl = el;
            tPos = pos;
            tAnchor = anchor;
            typingRun = 0;
            typing = el.FmtAt(pos).WithLink(null);
            typingPara = el.Paras[el.ParaAt(pos)];
            Invalidate();
        }

        void EndText()
        {
            if (tEl != null && tEl.Text.Length == 0) CurrentPage(false)?.DrawElements.List.Remove(tEl);
            tEl = null;
        }

        static Point Inside(Page page, Point p) => new Point(Math.Max(0, Math.Min(p.X, page.Size.Width - 1000)), Math.Max(0, Math.Min(p.Y, page.Size.Height - 500)));

        void NewText(Point p)
        {
            var page = CurrentPage(true);
            var st = page.Stationery;
            int right = st.RightMarginLineStyle == StationeryLineStyle.Colored && st.RightMarginLineSpacing > p.X + 1000 ? st.RightMarginLineSpacing : page.Size.Width - 300;
            if (SnapToLine && st.LineSpacing > 0)
                p.Y = st.TopMargin + st.LineSpacing * Math.Max(1, (int)Math.Ceiling((p.Y - st.TopMargin) / (double)st.LineSpacing)) - (int)TextLayout.Metrics(Typing).Height;
            SetCaret(new TextElement(p, Math.Max(right - p.X, 1000), Typing, typingPara), 0, 0);
        }

        /// <summary>Starts an undo step unless this continues a run of typing (run 1) or of deleting (run 2).</summary>
        void BeginTyping(int run)
        {
            if (typingRun == run && !TextRange) return;
            Record();
            typingRun = run;
        }

        void Type(string s)
        {
            BeginTyping(1);
            int a = SelA;
            tEl.Remove(a, SelB);
            CurrentPage(true).DrawElements.Add(tEl);
            tEl.Insert(a, s, Typing);
            tPos = tAnchor = a + s.Length;
            Done();
        }

        void EraseText(bool forward)
        {
            int a = SelA, b = SelB;
            if (a == b) { if (forward) b = Math.Min(b + 1, tEl.Text.Length); else a = Math.Max(a - 1, 0); }
            if (a == b) return;
            BeginTyping(2);
            tEl.Remove(a, b);
            tPos = tAnchor = a;
            Done();
        }

        void MoveCaret(Keys key, bool shift)
        {
            var lay = TextLayout.Of(tEl);
            var line = lay.LineOf(tPos);
            int p = tPos, li = lay.Lines.IndexOf(line);
            switch (key)
            {
                case Keys.Left: p = !shift && TextRange ? SelA : Math.Max(0, p - 1); break;
                case Keys.Right: p = !shift && TextRange ? SelB : Math.Min(tEl.Text.Length, p + 1); break;
                case Keys.Home: p = line.Start; break;
                case Keys.End: p = line.End; break;
                default:
                    li += key == Keys.Up ? -1 : 1;
                    if (li >= 0 && li < lay.Lines.Count)
                        p = lay.PosAt(new PointF(line.X[p - line.Start], lay.Lines[li].Y + lay.Lines[li].H / 2));
                    break;
            }
            SetCaret(tEl, p, shift ? tAnchor : p);
        }

        (TextElement El, int Pos)? HitText(Point p)
        {
            int pad = SnapToElement ? 250 : 0;
            foreach (var t in CurrentPage(true).DrawElements.List.OfType<TextElement>().Reverse())
            {
                var b = t.Bounds;
                b.Inflate(pad, pad);
                if (b.Contains(p)) return (t, TextLayout.Of(t).PosAt(new PointF(p.X - t.Loc.X, p.Y - t.Loc.Y)));
            }
            return null;
        }

        public void EditHyperlink()
        {
            if (tEl == null) return;
            string url = LinkDialog.Ask(FindForm(), tEl.FmtAt(SelB).Link);
            if (url == null) return;
            Record();
            CurrentPage(true).DrawElements.Add(tEl);
            if (TextRange)
            {
                for (int i = SelA; i < SelB; i++) tEl.Fmts[i] = tEl.Fmts[i].WithLink(url.Length > 0 ? url : null);
                tEl.Layout = null;
            }
            else if (url.Length > 0)
            {
                tEl.Insert(tPos, url, Typing.WithLink(url));
                tPos = tAnchor = tPos + url.Length;
            }
            Done();
        }

        public void Find()
        {
            if (TextRange) fFindDialog.fFindText.Text = tEl.Text.ToString(SelA, SelB - SelA);
            if (fFindDialog.Owner == null) fFindDialog.Owner = FindForm();
            fFindDialog.Show();
            fFindDialog.Activate();
        }

        public void FindNext()
        {
            string what = fFindDialog.fFindText.Text;
            if (what.Length == 0) { Find(); return; }
            if (!Search(what, fFindDialog.fMatchCase.Checked, fFindDialog.fMatchWholeWord.Checked, fFindDialog.fSearchUp.Checked))
                MessageBox.Show(fFindDialog.Visible ? fFindDialog : (IWin32Window)FindForm(), "Cannot find \"" + what + "\".", fFindDialog.Text);
        }

        bool Search(string what, bool matchCase, bool whole, bool up)
        {
            var all = new List<(int Page, TextElement El)>();
            for (int i = 0; i < doc.Pages.Count; i++) all.AddRange(PagePainter.Texts(doc.Pages[i]).Select(t => (i, t)));
            int n = all.Count, k = all.FindIndex(x => x.El == tEl);
            var cmp = matchCase ? StringComparison.Ordinal : StringComparison.OrdinalIgnoreCase;
            for (int j = 0; j <= n && n > 0; j++)
            {
                int idx = k < 0 ? (up ? n - 1 - j % n : j % n) : ((up ? k - j : k + j) % n + n) % n;
                string s = all[idx].El.Text.ToString();
                int from = j == 0 && k >= 0 ? (up ? SelA - 1 : SelB) : (up ? s.Length - 1 : 0);
                while (from >= 0 && from <= s.Length && s.Length > 0)
                {
                    int at = up ? s.LastIndexOf(what, Math.Min(from, s.Length - 1), cmp) : s.IndexOf(what, from, cmp);
                    if (at < 0) break;
                    bool wordOk = !whole || ((at == 0 || !char.IsLetterOrDigit(s[at - 1])) && (at + what.Length == s.Length || !char.IsLetterOrDigit(s[at + what.Length])));
                    if (wordOk)
                    {
                        GoTo(all[idx].Page, false);
                        SetCaret(all[idx].El, at + what.Length, at);
                        return true;
                    }
                    from = up ? at - 1 : at + 1;
                }
            }
            return false;
        }

        // ---- ink and pictures

        public void OnOverlayStrokeAdded(Stroke stroke)
        {
            Push(new StrokeStep(CurrentPage(true), stroke, true));
            Done();
            StrokesAdded?.Invoke(this, new StrokeSelectionEventArgs());
        }

        /// <summary>Rotates the ink of the given pages (indices) by angle degrees about each page's centre.</summary>
        public void RotateInk(float angle, ArrayList pages)
        {
            var ps = pages.Cast<object>().Select(Convert.ToInt32).Where(i => i >= 0 && i < doc.Pages.Count).Distinct().Select(i => doc.Pages[i]).ToList();
            if (ps.Count == 0) return;
            Push(ps.Select(p => (UndoStep)new PageState(p)).ToArray());
            foreach (var p in ps)
            {
                var m = new Matrix();
                m.RotateAt(angle, new PointF(p.Size.Width / 2f, p.Size.Height / 2f));
                p.Ink.Strokes.Transform(m);
            }
            sel = null;
            Done();
        }

        public void InsertPicture()
        {
            using (var d = new OpenFileDialog { Filter = "Pictures|*.bmp;*.gif;*.jpg;*.jpeg;*.png;*.tif;*.tiff|All files|*.*" })
            {
                if (d.ShowDialog(FindForm()) != DialogResult.OK) return;
                Image img;
                using (var s = File.OpenRead(d.FileName))
                using (var i = Image.FromStream(s))
                    img = new Bitmap(i);
                var page = CurrentPage(true);
                var at = Inside(page, ToInk(new Point(20, 20)));
                float k = Math.Min(1f, (page.Size.Width - at.X - 300) / (img.Width * PagePainter.InkPerPixel));
                var pic = new PictureElement(img, new Rectangle(at, Size.Round(new SizeF(img.Width * PagePainter.InkPerPixel * k, img.Height * PagePainter.InkPerPixel * k))));
                EndText();
                Record();
                page.DrawElements.Add(pic);
                Done();
                SetSelection(new ElementSelection(page, new Stroke[0], new[] { pic }));
            }
        }

        DrawingAttributes Attributes(StylusMode mode) => (mode as WritingInstrumentMode ?? WritingInstruments.Pens[0]).Attributes;

        Point Clamp(Point p)
        {
            if (!m_bLimitBounds) return p;
            var s = CurrentPage(true).Size;
            return new Point(Math.Max(0, Math.Min(p.X, s.Width)), Math.Max(0, Math.Min(p.Y, s.Height)));
        }

        void FinishStroke()
        {
            var page = CurrentPage(true);
            var pts = path.ToArray();
            if (gMode is ShapeMode) pts = ShapeRecognizer.Fit(pts) ?? pts;
            var s = page.Ink.CreateStroke(pts);
            s.DrawingAttributes = Attributes(gMode).Clone();
            Push(new StrokeStep(page, s, true));
            Done();
            StrokesAdded?.Invoke(this, new StrokeSelectionEventArgs());
        }

        void EraseAt(Point p)
        {
            var em = (EraserMode)gMode;
            if (!StrokeEraser.Erase(CurrentPage(true).Ink, p, em.Size, em.Mode == InkOverlayEraserMode.PointErase)) return;
            if (!recorded) { Push(pending); recorded = true; }
            Invalidate();
        }

        void MoveSelection(int dx, int dy)
        {
            if (!recorded) { Record(); recorded = true; }
            var m = new Matrix();
            m.Translate(dx, dy);
            foreach (var s in sel.Strokes) s.Transform(m);
            foreach (var e in sel.Elements) e.Move(dx, dy);
            Invalidate();
        }

        object HitObject(Page page, Point p)
        {
            double tol = 4 * PagePainter.InkPerPixel / zoom;
            return (object)page.Ink.List.LastOrDefault(s => Geo.StrokeDist(s, p) <= tol + Math.Max(s.DrawingAttributes.Width, s.DrawingAttributes.Height) / 2.0)
                ?? page.DrawElements.List.OfType<PictureElement>().LastOrDefault(e => e.Rect.Contains(p));
        }

        // ---- input

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            if (!Focused) Focus();
            var page = CurrentPage(false);
            if (e.Button != MouseButtons.Left || page == null) return;
            var p = ToInk(e.Location);
            gMode = overlay.CurrentMode = StylusMode;
            last = p;
            recorded = false;
            path = new List<Point> { Clamp(p) };
            bool onSel = sel != null && sel.Bounds.Contains(p);
            if (gMode is WritingInstrumentMode || gMode is ShapeMode)
            {
                SelectNone();
                gesture = Gesture.Ink;
            }
            else if (gMode is EraserMode)
            {
                pending = new PageState(page);
                gesture = Gesture.Erase;
                EraseAt(p);
            }
            else if (onSel) gesture = Gesture.Move;
            else if (gMode is LassoMode)
            {
                SelectNone();
                gesture = Gesture.Lasso;
            }
            else if (HitText(p) is var hit && hit != null)
            {
                sel = null;
                SetCaret(hit.Value.El, hit.Value.Pos, (ModifierKeys & Keys.Shift) != 0 && hit.Value.El == tEl ? tAnchor : hit.Value.Pos);
                gesture = Gesture.Text;
            }
            else if (HitObject(page, p) is object obj)
            {
                EndText();
                SetSelection(new ElementSelection(page, obj is Stroke s ? new[] { s } : new Stroke[0], obj is DrawElement d ? new[] { d } : new DrawElement[0]));
                gesture = Gesture.Move;
            }
            else
            {
                SelectNone();
                NewText(p);
            }
            Invalidate();
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            var p = ToInk(e.Location);
            switch (gesture)
            {
                case Gesture.None:
                    var c = CursorAt(p);
                    if (Cursor != c) Cursor = c;
                    return;
                case Gesture.Ink:
                    p = Clamp(p);
                    if (p == last) return;
                    using (var g = CreateGraphics())
                    {
                        g.Transform = View();
                        PagePainter.DrawStroke(g, new Stroke(new[] { last, p }, Attributes(gMode)), Color.Empty, 0);
                    }
                    path.Add(p);
                    break;
                case Gesture.Erase:
                    int size = ((EraserMode)gMode).Size, n = (int)Math.Ceiling(Geo.Dist(last, p) / Math.Max(1, size / 2.0));
                    for (int i = 1; i <= n; i++) EraseAt(new Point(last.X + (p.X - last.X) * i / n, last.Y + (p.Y - last.Y) * i / n));
                    break;
                case Gesture.Lasso:
                    path.Add(p);
                    Invalidate();
                    break;
                case Gesture.Move:
                    MoveSelection(p.X - last.X, p.Y - last.Y);
                    break;
                case Gesture.Text:
                    tPos = TextLayout.Of(tEl).PosAt(new PointF(p.X - tEl.Loc.X, p.Y - tEl.Loc.Y));
                    Invalidate();
                    break;
            }
            last = p;
        }

        Cursor CursorAt(Point p)
        {
            var mode = overlay.CurrentMode ?? StylusMode;
            if (mode is WritingInstrumentMode || mode is ShapeMode) return Cursors.Cross;
            if (mode is EraserMode) return Cursors.Hand;
            if (sel != null && sel.Bounds.Contains(p)) return Cursors.SizeAll;
            return mode is MouseMode && CurrentPage(false) != null && HitText(p) != null ? Cursors.IBeam : Cursors.Default;
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            var g = gesture;
            gesture = Gesture.None;
            overlay.CurrentMode = null;
            switch (g)
            {
                case Gesture.Ink: FinishStroke(); break;
                case Gesture.Erase:
                case Gesture.Move: if (recorded) Done(); break;
                case Gesture.Lasso:
                    var page = CurrentPage(true);
                    var poly = path;
                    SetSelection(new ElementSelection(page,
                        page.Ink.List.Where(s => s.Points.Count(q => Geo.Inside(poly, q)) * 2 > s.Points.Length),
                        page.DrawElements.List.Where(el => { var b = el.Bounds; return Geo.Inside(poly, new Point(b.X + b.Width / 2, b.Y + b.Height / 2)); })));
                    break;
                case Gesture.Text: if (TextRange) SelectionChanged?.Invoke(this, new SelectionEventArgs(Selection)); break;
            }
            path = null;
            Invalidate();
            base.OnMouseUp(e);
        }

        protected override void OnMouseWheel(MouseEventArgs e)
        {
            base.OnMouseWheel(e);
            var page = CurrentPage(false);
            if (ScrollingDirections == ScrollingDirections.None || page == null) return;
            int y = scroll.Y - PixelToInkSpaceY(e.Delta * 40 / 120);
            ScrollPosition = new Point(scroll.X, Math.Max(0, Math.Min(y, page.Size.Height - ScrollSize.Height)));
        }

        /// <summary>Typed characters are text, not the window's mnemonics.</summary>
        protected override bool IsInputChar(char charCode) => true;

        protected override bool IsInputKey(Keys keyData)
        {
            switch (keyData & Keys.KeyCode)
            {
                case Keys.Left: case Keys.Right: case Keys.Up: case Keys.Down: case Keys.Home: case Keys.End: case Keys.Delete: return true;
            }
            return base.IsInputKey(keyData);
        }

        /// <summary>The control takes its keys first; KeyDown then tells with Handled that it moved the caret or deleted.</summary>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            if (!e.Control && !e.Alt)
            {
                if (tEl == null)
                {
                    if (e.KeyCode == Keys.Delete && sel != null) Delete();
                }
                else
                {
                    switch (e.KeyCode)
                    {
                        case Keys.Left: case Keys.Right: case Keys.Up: case Keys.Down: case Keys.Home: case Keys.End: MoveCaret(e.KeyCode, e.Shift); e.Handled = true; break;
                        case Keys.Delete: EraseText(true); e.Handled = true; break;
                    }
                }
            }
            base.OnKeyDown(e);
        }

        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            base.OnKeyPress(e);
            if (e.Handled || tEl == null) return;
            char c = e.KeyChar;
            if (c == '\b') EraseText(false);
            else if (c == '\r') Type("\n");
            else if (c >= ' ' && c != 127) Type(c.ToString());
            else return;
            e.Handled = true;
        }

        // ---- drawing

        protected override void OnPaint(PaintEventArgs e)
        {
            var g = e.Graphics;
            g.Clear(BackColor);
            var page = CurrentPage(false);
            if (page != null)
            {
                var saved = g.Save();
                g.Transform = View();
                var selected = sel?.Strokes;
                PagePainter.Paint(g, page, RenderStationeryTitle, selected == null ? null : (Func<Stroke, bool>)selected.Contains, tEl, tEl == null ? 0 : SelA, tEl == null ? 0 : SelB);
                float px = PagePainter.InkPerPixel / zoom;
                using (var pen = new Pen(Color.DimGray, px) { DashStyle = DashStyle.Dash })
                {
                    if (sel != null) foreach (var el in sel.Elements) g.DrawRectangle(pen, el.Bounds);
                    if (gesture == Gesture.Lasso && path.Count > 1) g.DrawLines(pen, path.ToArray());
                }
                if (gesture == Gesture.Ink) PagePainter.DrawStroke(g, new Stroke(path.ToArray(), Attributes(gMode)), Color.Empty, 0);
                if (tEl != null)
                {
                    var line = TextLayout.Of(tEl).LineOf(tPos);
                    float x = tEl.Loc.X + line.X[tPos - line.Start], y = tEl.Loc.Y + line.Y;
                    using (var pen = new Pen(Color.Black, 1.5f * px)) g.DrawLine(pen, x, y, x, y + line.H);
                }
                g.Restore(saved);
            }
            if (border == BorderStyle.FixedSingle) ControlPaint.DrawBorder(g, ClientRectangle, Color.Black, ButtonBorderStyle.Solid);
            else if (border == BorderStyle.Fixed3D) ControlPaint.DrawBorder3D(g, ClientRectangle, Border3DStyle.Sunken);
            base.OnPaint(e);
        }
    }
}
