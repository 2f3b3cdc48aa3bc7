using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Agilix.Ink;
using Agilix.Ink.Scribble;
using Microsoft.Ink;
using Xunit;

namespace Pellabex.Tests
{
    /// <summary>A Scribble that takes mouse and key input the way WinForms hands it to the control.</summary>
    public class InputScribble : Scribble
    {
        public void Drag(params Point[] pts)
        {
            OnMouseDown(new MouseEventArgs(MouseButtons.Left, 1, pts[0].X, pts[0].Y, 0));
            foreach (var p in pts.Skip(1)) OnMouseMove(new MouseEventArgs(MouseButtons.Left, 0, p.X, p.Y, 0));
            OnMouseUp(new MouseEventArgs(MouseButtons.Left, 1, pts.Last().X, pts.Last().Y, 0));
            Application.DoEvents();
        }

        public void Type(string text) { foreach (char c in text) OnKeyPress(new KeyPressEventArgs(c)); }
        public void Press(Keys key) => OnKeyDown(new KeyEventArgs(key));
    }

    public class ScribbleTests : IDisposable
    {
        readonly Form form = new Form { ClientSize = new Size(700, 950) };
        readonly InputScribble s = new InputScribble { Dock = DockStyle.Fill, ForceSwapFont = new Font("DejaVu Sans", 12f) };

        public ScribbleTests()
        {
            form.Controls.Add(s);
            form.Show();
            Application.DoEvents();
        }

        public void Dispose() => form.Dispose();

        static Point[] Line(int x0, int y0, int x1, int y1, int n = 20) =>
            Enumerable.Range(0, n + 1).Select(i => new Point(x0 + (x1 - x0) * i / n, y0 + (y1 - y0) * i / n)).ToArray();

        Bitmap Screen()
        {
            var b = new Bitmap(s.Width, s.Height);
            s.DrawToBitmap(b, new Rectangle(0, 0, s.Width, s.Height));
            return b;
        }

        static TextElement TextOf(Page page) => page.DrawElementsInRectangle(new Rectangle(Point.Empty, page.Size), 0f).OfType<TextElement>().Single();
        TextElement Text() => TextOf(s.Document.Pages[0]);

        static PenMode Pen(Color c)
        {
            var pen = new PenMode { Size = new Size(150, 150) };
            pen.Attributes.Color = c;
            return pen;
        }

        void Bold()
        {
            var fc = new FormatCommand();
            s.GetCommandStatus(fc);
            fc.State.Bold = true;
            fc.State.Mask = FormatFlags.Bold;
            s.ExecuteCommand(fc);
        }

        [Fact]
        public void PenDrawsAStrokeThatUndoAndRedoTakeAwayAndBringBack()
        {
            int added = 0, changed = 0;
            s.StrokesAdded += (o, e) => added++;
            s.Changed += (o, e) => changed++;
            s.StylusMode = Pen(Color.Red);
            s.Drag(Line(100, 200, 400, 200));

            Assert.Equal(1, s.Ink.Strokes.Count);
            Assert.Equal(Color.Red, s.Ink.Strokes[0].DrawingAttributes.Color);
            Assert.True(added == 1 && changed == 1 && s.Modified);
            using (var b = Screen()) Assert.Equal(Color.Red.ToArgb(), b.GetPixel(250, 200).ToArgb());

            Assert.True(s.CanUndo());
            s.ExecuteCommand(new UndoCommand());
            Assert.Equal(0, s.Ink.Strokes.Count);
            using (var b = Screen()) Assert.NotEqual(Color.Red.ToArgb(), b.GetPixel(250, 200).ToArgb());
            Assert.True(s.CanRedo());
            s.ExecuteCommand(new RedoCommand());
            Assert.Equal(1, s.Ink.Strokes.Count);
        }

        [Fact]
        public void HighlighterDrawsSeeThroughInk()
        {
            var marker = new HighlighterMode();
            marker.Attributes.Color = Color.Blue;
            s.StylusMode = marker;
            s.Drag(Line(100, 200, 400, 200));

            using (var b = Screen())
            {
                var c = b.GetPixel(250, 200);
                Assert.True(c.B > c.R && c.R > 0, c.ToString());
            }
        }

        [Fact]
        public void EraserRemovesInkUnderItByPointOrWholeStrokes()
        {
            s.StylusMode = Pen(Color.Black);
            s.Drag(Line(100, 200, 500, 200));
            s.Drag(Line(100, 400, 500, 400));

            s.StylusState = new StylusState { StylusMode = new EraserMode(InkOverlayEraserMode.PointErase, 300) };
            s.Drag(Line(300, 150, 300, 250));
            Assert.Equal(3, s.Ink.Strokes.Count);
            using (var b = Screen())
            {
                Assert.NotEqual(Color.Black.ToArgb(), b.GetPixel(300, 200).ToArgb());
                Assert.Equal(Color.Black.ToArgb(), b.GetPixel(150, 200).ToArgb());
            }

            s.StylusMode = new EraserMode();
            s.Drag(new Point(450, 380), new Point(450, 420));
            Assert.Equal(2, s.Ink.Strokes.Count);

            s.Undo();
            Assert.Equal(3, s.Ink.Strokes.Count);
        }

        [Fact]
        public void LassoSelectsStrokesThatCutAndPasteMove()
        {
            s.StylusMode = Pen(Color.Black);
            s.Drag(Line(100, 200, 300, 200));
            s.Drag(Line(100, 500, 300, 500));
            var keep = s.Ink.Strokes[1];
            int selections = 0;
            s.SelectionChanged += (o, e) => selections++;

            s.StylusMode = new LassoMode();
            s.Drag(new Point(50, 150), new Point(350, 150), new Point(350, 250), new Point(50, 250), new Point(50, 150));

            var sel = Assert.IsType<ElementSelection>(s.Selection);
            var picked = sel.fPages.Cast<ElementSelectionPage>().Single().GetStrokes();
            Assert.Equal(1, picked.Count);
            Assert.NotSame(keep, picked[0]);
            Assert.Equal(1, selections);
            Assert.True(s.CanCut() && s.CanCopy() && s.CanDelete());

            s.ExecuteCommand(new CutCommand());
            Assert.Same(keep, s.Ink.Strokes[0]);
            Assert.Equal(1, s.Ink.Strokes.Count);

            s.InsertPage(1);
            Assert.True(s.CanPaste());
            s.ExecuteCommand(new PasteCommand());
            Assert.Equal(1, s.PageIndex);
            Assert.Equal(1, s.Ink.Strokes.Count);
            using (var b = Screen()) Assert.Equal(Color.Black.ToArgb(), b.GetPixel(200, 200).ToArgb());
        }

        [Fact]
        public void DraggingTheSelectionMovesIt()
        {
            s.StylusMode = Pen(Color.Black);
            s.Drag(Line(100, 200, 300, 200));
            s.StylusMode = new MouseMode();
            s.Drag(new Point(200, 200), new Point(200, 300));

            using (var b = Screen())
            {
                Assert.Equal(Color.Black.ToArgb(), b.GetPixel(150, 300).ToArgb());
                Assert.NotEqual(Color.Black.ToArgb(), b.GetPixel(150, 200).ToArgb());
            }
        }

        [Fact]
        public void ShapeModeTurnsADrawnStrokeIntoItsShape()
        {
            s.WritingInstruments.Pens[0].Size = new Size(150, 150);
            s.StylusMode = new ShapeMode();
            s.Drag(new Point(100, 100), new Point(250, 115), new Point(400, 100), new Point(400, 300), new Point(100, 300), new Point(102, 104));
            s.Drag(Enumerable.Range(0, 9).Select(i => new Point(250 + (int)(100 * Math.Cos(i * Math.PI / 4)), 550 + (int)(100 * Math.Sin(i * Math.PI / 4)))).ToArray());
            s.Drag(new Point(100, 800), new Point(300, 815), new Point(500, 800));

            Assert.Equal(3, s.Ink.Strokes.Count);
            using (var b = Screen())
            {
                Assert.Equal(Color.Black.ToArgb(), b.GetPixel(250, 100).ToArgb());
                Assert.NotEqual(Color.Black.ToArgb(), b.GetPixel(250, 115).ToArgb());
                Assert.Equal(Color.Black.ToArgb(), b.GetPixel(250 + 92, 550 + 38).ToArgb());
                Assert.Equal(Color.Black.ToArgb(), b.GetPixel(300, 800).ToArgb());
                Assert.NotEqual(Color.Black.ToArgb(), b.GetPixel(300, 815).ToArgb());
            }
        }

        [Fact]
        public void TypedTextTakesFormatsAndReportsThemAtTheCaret()
        {
            s.StylusMode = new MouseMode();
            s.Drag(new Point(100, 100));
            s.Type("Hello world\rSecond");
            Assert.Equal("Hello world" + Environment.NewLine + "Second", Text().GetPlainText());

            s.Press(Keys.Up);
            s.Press(Keys.End);
            for (int i = 0; i < 5; i++) s.Press(Keys.Left | Keys.Shift);
            Assert.False(s.Selection.IsEmpty);
            Bold();
            var fc = new FormatCommand();
            fc.State.Alignment = Alignment.Center;
            s.ExecuteCommand(fc);

            Assert.True(s.GetCommandStatus(fc));
            Assert.True(fc.State.Bold && fc.State.BoldValid && fc.State.AlignmentValid);
            Assert.Equal(Alignment.Center, fc.State.Alignment);
            s.Press(Keys.Left | Keys.Shift);
            s.GetCommandStatus(fc);
            Assert.False(fc.State.BoldValid);
            s.Press(Keys.Home);
            s.GetCommandStatus(fc);
            Assert.False(fc.State.Bold);
            Assert.True(fc.State.BoldValid);

            var list = new FormatCommand();
            list.State.ListFormat = ListFormat.Bullet;
            list.State.Mask = FormatFlags.ListFormat;
            s.ExecuteCommand(list);
            s.GetCommandStatus(fc);
            Assert.Equal(ListFormat.Unordered, fc.State.ListFormat);

            s.Press(Keys.Down);
            s.Press(Keys.End);
            s.Type(" line");
            Assert.EndsWith("Second line", Text().GetPlainText());
            s.Type("\b\b\b\b\b");
            Assert.EndsWith("Second", Text().GetPlainText());
            s.Undo();
            Assert.EndsWith("Second line", Text().GetPlainText());
        }

        [Fact]
        public void SelectedTextCutsAndPastesWithItsFormat()
        {
            s.StylusMode = new MouseMode();
            s.Drag(new Point(100, 100));
            s.Type("one two");
            for (int i = 0; i < 3; i++) s.Press(Keys.Left | Keys.Shift);
            Bold();
            s.ExecuteCommand(new CutCommand());
            Assert.Equal("one ", Text().GetPlainText());
            s.Press(Keys.Home);
            s.ExecuteCommand(new PasteCommand());
            Assert.Equal("twoone ", Text().GetPlainText());
            s.Press(Keys.Home);
            s.Press(Keys.Right | Keys.Shift);
            var fc = new FormatCommand();
            s.GetCommandStatus(fc);
            Assert.True(fc.State.Bold);
        }

        [Fact]
        public void SavedDocumentLoadsBackTheSame()
        {
            s.Stationery.BackgroundColor = Color.LightYellow;
            s.Stationery.BackgroundColorStyle = StationeryColorStyle.Custom;
            s.StylusMode = Pen(Color.Green);
            s.Drag(Line(100, 600, 300, 650));
            s.StylusMode = new MouseMode();
            s.Drag(new Point(100, 100));
            s.Type("Title\rbody");
            s.Press(Keys.Shift | Keys.Home);
            Bold();
            s.InsertPage(1);
            s.StylusMode = Pen(Color.Black);
            s.Drag(Line(200, 200, 200, 400));
            s.PageIndex = 0;

            foreach (bool compress in new[] { false, true })
            {
                var ms = new MemoryStream();
                s.Document.Save(ms, compress);
                ms.Position = 0;
                var doc = new Document();
                doc.Load(ms);

                Assert.Equal(2, doc.Pages.Count);
                Assert.Equal(Color.LightYellow, doc.Pages[0].Stationery.BackgroundColor);
                Assert.Equal("Title" + Environment.NewLine + "body", TextOf(doc.Pages[0]).GetPlainText());
                Assert.Equal(Color.Green.ToArgb(), doc.Pages[0].Ink.Strokes[0].DrawingAttributes.Color.ToArgb());
                Assert.Equal(1, doc.Pages[1].Ink.Strokes.Count);

                var viewer = new InputScribble { Size = s.Size, Document = doc };
                form.Controls.Add(viewer);
                using (Bitmap a = Screen(), b = new Bitmap(viewer.Width, viewer.Height))
                {
                    viewer.DrawToBitmap(b, new Rectangle(Point.Empty, b.Size));
                    for (int y = 0; y < b.Height; y += 5)
                        for (int x = 0; x < b.Width; x += 5)
                            Assert.Equal(a.GetPixel(x, y), b.GetPixel(x, y));
                }
                viewer.Dispose();
            }
            Assert.Throws<InvalidDataException>(() => new Document().Load(new MemoryStream(Encoding.ASCII.GetBytes("not a document"))));
        }

        [Fact]
        public void ExportsThePageImageAndTheText()
        {
            s.StylusMode = Pen(Color.Red);
            s.Drag(Line(100, 300, 300, 300));
            s.StylusMode = new MouseMode();
            s.Drag(new Point(100, 100));
            s.Type("plain {bold}");
            for (int i = 0; i < 6; i++) s.Press(Keys.Left | Keys.Shift);
            Bold();

            var ms = new MemoryStream();
            Agilix.Ink.Converters.Image.ExportPage(s.Document, 0, ms);
            using (var img = new Bitmap(System.Drawing.Image.FromStream(ms)))
            {
                Assert.Equal(s.Page.Size.Width * 96 / 2540, img.Width);
                Assert.Equal(Color.Red.ToArgb(), img.GetPixel(200, 300).ToArgb());
            }

            string path = Path.GetTempFileName();
            try
            {
                using (var f = new FileStream(path, FileMode.Create)) Agilix.Ink.Converters.PlainText.ExportScribble(s.Document, f);
                Assert.Equal("plain {bold}", File.ReadAllText(path).Trim());
                using (var f = new FileStream(path, FileMode.Create)) Agilix.Ink.Converters.RichText.ExportScribble(s.Document, f);
                string rtf = File.ReadAllText(path);
                Assert.StartsWith("{\\rtf1", rtf);
                Assert.Contains(" plain }", rtf);
                Assert.Contains("\\b\\cf1 \\{bold\\}}", rtf);
            }
            finally { File.Delete(path); }
        }

        [Fact]
        public void PageEditsCallTheOwnersBack()
        {
            var thumbs = new List<int>();
            int pageLists = 0;
            s.SetUpdateTumbnail(i => thumbs.Add(i));
            s.SetEditPages(removeOld => pageLists++);

            s.InsertPage(1);
            Assert.Equal(0, pageLists);
            Application.DoEvents();
            Assert.Equal(1, pageLists);
            Assert.Equal(2, s.Document.Pages.Count);

            s.StylusMode = Pen(Color.Black);
            s.Drag(Line(100, 100, 200, 100));
            Assert.Equal(new[] { 1 }, thumbs);
            s.DeletePage(0);
            Application.DoEvents();
            Assert.Equal(2, pageLists);
            Assert.Equal(1, s.Ink.Strokes.Count);
        }
    }
}
