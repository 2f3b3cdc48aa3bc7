/*
 * Drives the running editor through its Edit, Insert, ink-tool, colour, width and formatting
 * commands, and checks the page's strokes, text elements and exported RTF or picture after each
 * one. Every test runs its steps inside RunMain's callback on the live form. Most tests first wait
 * with EditorInput.Loaded, so the first load cannot overwrite what the test draws. Answers to the
 * dialogs a command opens are queued with Answer before the command is activated. The pen-receiver
 * tests feed a points file named in PELLABEX_PEN_POINTS and clear that variable in finally, so
 * later tests start without it.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Agilix.Ink;
using Agilix.Ink.Scribble;
using Microsoft.Win32;
using PenInkEditor;
using TD.SandBar;
using welleZa;
using Xunit;

public class EditorDrawingTests : EditorTestBase
{
    /// <summary>The pen with its own memory (PRODUCT2): the mouse inks with the pen and marker, as the pen is not live.</summary>
    static void Product2()
    {
        // Each test here calls this before RunMain, so these machine and user values are already
        // in place when the editor starts.
        using (RegistryKey key = Registry.LocalMachine.CreateSubKey(@"Software\Pellabex Technologies"))
            key.SetValue("Product", 1, RegistryValueKind.DWord);
        using (RegistryKey key = Registry.CurrentUser.CreateSubKey(@"Software\Pellabex Technologies\PenInkEditorP2"))
        {
            key.SetValue("First Time", 1, RegistryValueKind.DWord);
            key.SetValue("Maximize", 1, RegistryValueKind.DWord);
        }
    }

    /// <summary>
    /// Reads a private toolbar menu field of the form by name through EditorInput.Field; a misspelt
    /// name makes the reflection call throw.
    /// </summary>
    static T Menu<T>(Form1 form, string name) where T : MenuItemBase
    {
        return EditorInput.Field<T>(form, name);
    }

    /// <summary>
    /// Takes the first item of the given type among the menu's items that matches the predicate;
    /// First throws when none matches, so a missing colour or width fails the test at once.
    /// </summary>
    static T Item<T>(MenuItemBase menu, Func<T, bool> which) where T : ToolbarItemBase
    {
        return menu.Items.Cast<ToolbarItemBase>().OfType<T>().First(which);
    }

    /// <summary>
    /// Exports the whole document as RTF into memory and reads the bytes as ASCII, which is enough
    /// for the control words and colour-table entries the asserts search for.
    /// </summary>
    static string Rtf(Form1 form)
    {
        using (MemoryStream stream = new MemoryStream())
        {
            Agilix.Ink.Converters.RichText.ExportScribble(form.m_scribble.Document, stream);
            return Encoding.ASCII.GetString(stream.ToArray());
        }
    }

    /// <summary>
    /// Copies the current page's strokes into an array so the tests can index them and query them
    /// with LINQ.
    /// </summary>
    static Microsoft.Ink.Stroke[] Strokes(Form1 form)
    {
        return form.m_scribble.Ink.Strokes.Cast<Microsoft.Ink.Stroke>().ToArray();
    }

    /// <summary>
    /// Four points sloping down to the right; the pen is dragged along them, the marker along the
    /// same points 100 pixels lower, and the Edit tool grabs the line at its second point.
    /// </summary>
    static readonly Point[] Line = { new Point(80, 150), new Point(150, 170), new Point(220, 190), new Point(290, 210) };

    [Fact]
    public void UndoAndRedoTakeBackAndRepeatAnEdit()
    {
        RunMain(new string[0], form =>
        {
            EditorInput.Loaded(form);
            // A stroke added through the overlay path is the single edit here, so undo and redo
            // take the stroke count from 1 to 0 and back to 1.
            EditorInput.Draw(form);
            Assert.True(form.menuItemUndo.Enabled);
            form.menuItemUndo.PerformActivate();
            Assert.Equal(0, form.m_scribble.Ink.Strokes.Count);
            Assert.True(form.menuItemRedo.Enabled);
            form.menuItemRedo.PerformActivate();
            Assert.Equal(1, form.m_scribble.Ink.Strokes.Count);
        });
    }

    [Fact]
    public void CutCopyPasteAndDeleteMoveTheSelectedInk()
    {
        RunMain(new string[0], form =>
        {
            EditorInput.Loaded(form);
            EditorInput.Draw(form);
            // Selecting everything gives copy something to put on the clipboard; paste then adds a
            // second stroke, cut removes one, and a paste followed by delete leaves the count at
            // one.
            form.m_scribble.SelectStrokes(form.m_scribble.Ink.Strokes);
            form.menuItemCopy.PerformActivate();
            Assert.True(form.menuItemPaste.Enabled);
            form.menuItemPaste.PerformActivate();
            Assert.Equal(2, form.m_scribble.Ink.Strokes.Count);
            form.menuItemCut.PerformActivate();
            Assert.Equal(1, form.m_scribble.Ink.Strokes.Count);
            form.menuItemPaste.PerformActivate();
            form.menuItemDelete.PerformActivate();
            Assert.Equal(1, form.m_scribble.Ink.Strokes.Count);
        });
    }

    [Fact]
    public void SelectAllSelectsTheWholeText()
    {
        RunMain(new string[0], form =>
        {
            EditorInput.Loaded(form);
            EditorInput.Type(form, "all of it");
            // Select all over the typed text enables copy, and cutting it must leave no plain text
            // in any text element.
            form.menuButtonItemSelectAll.PerformActivate();
            Assert.True(form.menuItemCopy.Enabled);
            form.menuItemCut.PerformActivate();
            Assert.Equal("", EditorInput.Text(form));
        });
    }

    [Fact]
    public void FindAndFindNextSelectEachPlaceOfTheText()
    {
        RunMain(new string[0], form =>
        {
            EditorInput.Loaded(form);
            EditorInput.Type(form, "hello world hello");
            // With nothing selected, the first find next in "hello world hello" picks the first
            // hello, whose cut leaves " world hello"; the second find next picks the other one,
            // leaving " world ".
            form.m_scribble.SelectNone();
            form.menuButtonItemFind.PerformActivate();
            Assert.True(form.m_scribble.fFindDialog.Visible);
            Assert.Equal(form.strFindNext, form.m_scribble.fFindDialog.fFindNext.Text);
            // The find dialog must hold exactly one text box, the search text, or Single throws.
            form.m_scribble.fFindDialog.Controls.OfType<TextBox>().Single().Text = "hello";
            form.menuButtonItemFindNext.PerformActivate();
            form.menuItemCut.PerformActivate();
            Assert.Equal(" world hello", EditorInput.Text(form));
            form.menuButtonItemFindNext.PerformActivate();
            form.menuItemCut.PerformActivate();
            Assert.Equal(" world ", EditorInput.Text(form));
            // The find dialog is hidden so it is not left open after the test.
            form.m_scribble.fFindDialog.Hide();
        });
    }

    /// <summary>
    /// Each row names the rotate dialog's radio button field, the page range typed, and whether the
    /// first and second pages' strokes must change: all turns both pages, current turns only the
    /// second page (the current one after AddPages), and range 1 turns only the first.
    /// </summary>
    [Theory]
    [InlineData("radioButtonAll", "", true, true)]
    [InlineData("radioButtonCurrent", "", false, true)]
    [InlineData("radioButtonPageRange", "1", true, false)]
    public void RotateInkTurnsTheInkOfThePagesChosen(string pages, string range, bool first, bool second)
    {
        RunMain(new string[0], form =>
        {
            EditorInput.Loaded(form);
            EditorInput.Draw(form);
            EditorInput.AddPages(form, 1);
            EditorInput.Draw(form);
            // Reads the first stroke's points on a given page; comparing them before and after the
            // command shows whether that page's ink was turned.
            Func<int, Point[]> points = page => form.m_scribble.Document.Pages[page].Ink.Strokes[0].GetPoints();
            Point[] before1 = points(0), before2 = points(1);
            // The handler returns false for any dialog that is not the rotate dialog; for that
            // dialog it fetches the row's radio button by reflection (public instance fields
            // only), checks it, types the range and clicks accept.
            Answer(dialog =>
            {
                RotateInk rotate = dialog as RotateInk;
                if (rotate == null)
                    return false;
                ((RadioButton)typeof(RotateInk).GetField(pages).GetValue(rotate)).Checked = true;
                rotate.textBoxPageRange.Text = range;
                ((Button)rotate.AcceptButton).PerformClick();
                return true;
            });
            form.menuButtonItemRotateInk.PerformActivate();
            // A page counts as turned when its points differ from the ones read before.
            Assert.Equal(first, !before1.SequenceEqual(points(0)));
            Assert.Equal(second, !before2.SequenceEqual(points(1)));
        });
    }

    [Fact]
    public void InsertPicturePutsThePictureOnThePage()
    {
        // in a folder that stays: Mono's file dialogs go on showing the folder they showed last
        string picture = Path.Combine(Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "PenInkEditorTests")).FullName, "picture.png");
        // A blank 40 by 30 bitmap saved as PNG is enough, since the test checks only that a
        // picture element lands on the page.
        using (Bitmap bitmap = new Bitmap(40, 30))
            bitmap.Save(picture);
        // The picture is deleted even when the run fails, so the shared folder is left empty for
        // the next test.
        try
        {
            RunMain(new string[0], form =>
            {
                EditorInput.Loaded(form);
                AnswerFileDialog(picture);
                form.menuButtonItemInsertPicture.PerformActivate();
                // The page must then hold exactly one drawing element, and that element's runtime
                // type name must be PictureElement.
                Assert.Equal("PictureElement", EditorInput.Elements(form.m_scribble.Page).Single().GetType().Name);
            });
        }
        finally
        {
            File.Delete(picture);
        }
    }

    [Fact]
    public void InsertHyperlinkLinksTheSelectedText()
    {
        RunMain(new string[0], form =>
        {
            EditorInput.Loaded(form);
            EditorInput.Type(form, "pellabex");
            form.menuButtonItemSelectAll.PerformActivate();
            // The handler answers the first dialog that holds a text box by typing the link
            // address and accepting; dialogs without a text box are passed over.
            Answer(dialog =>
            {
                TextBox address = dialog.Controls.OfType<TextBox>().FirstOrDefault();
                if (address == null)
                    return false;
                address.Text = "http://www.example.com/";
                ((Button)dialog.AcceptButton).PerformClick();
                return true;
            });
            form.menuButtonItemInsertHyperLink.PerformActivate();
            // The RTF export must carry a HYPERLINK field with that address in quotes.
            Assert.Contains("HYPERLINK \"http://www.example.com/\"", Rtf(form));
        });
    }

    [Fact]
    public void ConvertToTextIsDisabledWhileNoRecognizerIsInstalled()
    {
        RunMain(new string[0], form =>
        {
            // There is no wait for the first load here, because the three recognise commands must
            // be disabled from the very start.
            Assert.False(form.menuButtonItemConvertToText.Enabled);
            Assert.False(form.menuButtonItemConvertToTextContext.Enabled);
            Assert.False(form.buttonItemRecognizeAsText.Enabled);
        });
    }

    [Fact]
    public void PenMarkerEraserEditAndShapeToolsDrawEraseAndSelect()
    {
        Product2();
        RunMain(new string[0], form =>
        {
            EditorInput.Loaded(form);
            // Activating the width menu itself picks the pen tool at its current width; a pen
            // stroke is opaque, so its transparency is zero.
            Menu<WidthMenu>(form, "widthMenu").PerformActivate();
            EditorInput.Drag(form, Line);
            Assert.Equal(0, Strokes(form).Single().DrawingAttributes.Transparency);

            // The marker's stroke, drawn 100 pixels lower, must have some transparency.
            Menu<WidthMenu>(form, "markerWidthMenu").PerformActivate();
            EditorInput.Drag(form, Line.Select(p => new Point(p.X, p.Y + 100)).ToArray());
            Assert.True(Strokes(form)[1].DrawingAttributes.Transparency > 0);

            form.buttonItemShapeRecognizer.PerformActivate();
            // Thirteen points at i times 30 degrees, for i from 0 to 12, go once round a circle of
            // radius 40 about (200, 400), with the last point meeting the first; for example, i =
            // 3 gives (200, 440). The shape tool must replace the circle with a stroke of more
            // than 13 points.
            EditorInput.Drag(form, Enumerable.Range(0, 13).Select(i => new Point(200 + (int)(40 * Math.Cos(i * Math.PI / 6)), 400 + (int)(40 * Math.Sin(i * Math.PI / 6)))).ToArray());
            Assert.True(Strokes(form)[2].GetPoints().Length > 13);

            // Gathers all points of all strokes, so any stroke the eraser cuts or shortens shows
            // up as a change.
            Func<Point[]> inked = () => Strokes(form).SelectMany(stroke => stroke.GetPoints()).ToArray();
            Point[] circle = inked();
            Menu<WidthMenu>(form, "eraserWidthMenu").PerformActivate();
            // The eraser runs straight down x = 200 from y 300 to y 500, through the circle's
            // centre, crossing the circle at y 360 and y 440.
            EditorInput.Drag(form, new Point(200, 300), new Point(200, 500));
            Assert.NotEqual(circle, inked());

            // the Edit tool takes the pen's line and moves it
            int before = Strokes(form).Length;
            // The Edit tool is dragged from a point on the pen's line; the stroke count must stay
            // the same, so the line was moved rather than copied or erased.
            Point[] line = Strokes(form)[0].GetPoints();
            form.buttonItemMouseMode.PerformActivate();
            EditorInput.Drag(form, Line[1], new Point(170, 400));
            Assert.Equal(before, Strokes(form).Length);
            Assert.NotEqual(line, Strokes(form)[0].GetPoints());
        });
    }

    [Fact]
    public void ColourAndWidthMenusSetThePenMarkerEraserAndText()
    {
        Product2();
        RunMain(new string[0], form =>
        {
            EditorInput.Loaded(form);
            // Text is typed low on the page, below where the strokes go, then all of it is
            // selected so the text colour menu applies to it; blue appears in the RTF colour table
            // as red 0, green 0, blue 255.
            EditorInput.Type(form, "coloured", 60, 450);
            form.menuButtonItemSelectAll.PerformActivate();
            Item<ColorMenuItem>(Menu<ColorMenu>(form, "textColorMenu"), i => i.Color == Color.Blue).PerformActivate();
            Assert.Contains(@"\red0\green0\blue255;", Rtf(form));
            ColorMenu colors = Menu<ColorMenu>(form, "colorMenu");
            WidthMenu pen = Menu<WidthMenu>(form, "widthMenu"), marker = Menu<WidthMenu>(form, "markerWidthMenu");
            // Width and colour are chosen before each drag: pen width 5 in red, then marker width
            // 3 in lime.
            Item<WidthMenuItem>(pen, i => i.Width == 5).PerformActivate();
            Item<ColorMenuItem>(colors, i => i.Color == Color.Red).PerformActivate();
            EditorInput.Drag(form, Line);
            Item<WidthMenuItem>(marker, i => i.Width == 3).PerformActivate();
            Item<ColorMenuItem>(colors, i => i.Color == Color.Lime).PerformActivate();
            EditorInput.Drag(form, Line.Select(p => new Point(p.X, p.Y + 100)).ToArray());
            // The pen's width and the marker's height are both expected to be 350 ink units; each
            // colour and size pair is compared as one array, so a failure shows both values.
            Microsoft.Ink.DrawingAttributes penInk = Strokes(form)[0].DrawingAttributes, markerInk = Strokes(form)[1].DrawingAttributes;
            Assert.Equal(new object[] { Color.Red.ToArgb(), 350 }, new object[] { penInk.Color.ToArgb(), penInk.Width });
            Assert.Equal(new object[] { Color.Lime.ToArgb(), 350 }, new object[] { markerInk.Color.ToArgb(), markerInk.Height });

            // Choosing an eraser width also puts the page's stylus mode into eraser mode, which
            // the cast below relies on; any other mode would throw an InvalidCastException.
            Item<WidthMenuItem>(Menu<WidthMenu>(form, "eraserWidthMenu"), i => i.Width == 3).PerformActivate();
            Assert.Equal(150, ((EraserMode)form.m_scribble.StylusMode).Size);
        });
    }

    [Fact]
    public void AtTheFirstStartTheToolbarShowsThePenAndItsColourChosen()
    {
        RunMain(new string[0], form =>
        {
            EditorInput.Loaded(form);
            // Without Product2, on a plain first start, the first width menu on the design toolbar
            // is checked and exactly one colour item is checked: medium blue.
            Assert.True(form.toolBarDesign.Items.OfType<WidthMenu>().First().Checked);
            ColorMenu colors = form.toolBarDesign.Items.OfType<ColorMenu>().Single();
            Assert.Equal(Color.MediumBlue.ToArgb(), colors.Items.OfType<ColorMenuItem>().Single(i => i.Checked).Color.ToArgb());
        });
    }

    [Fact]
    public void ThePensColourLeavesTheTextColourAsChosen()
    {
        Product2();
        RunMain(new string[0], form =>
        {
            EditorInput.Loaded(form);
            // A pen stroke comes first, then the text colour is set to blue, and only after that
            // the pen colour to green; the typed text must stay blue, and green (red 0, green 128,
            // blue 0 in the RTF colour table) must not appear at all.
            Menu<WidthMenu>(form, "widthMenu").PerformActivate();
            EditorInput.Drag(form, Line);
            Item<ColorMenuItem>(Menu<ColorMenu>(form, "textColorMenu"), i => i.Color == Color.Blue).PerformActivate();
            Item<ColorMenuItem>(Menu<ColorMenu>(form, "colorMenu"), i => i.Color == Color.Green).PerformActivate();
            EditorInput.Type(form, "blue", 60, 450);
            Assert.Contains(@"\red0\green0\blue255;", Rtf(form));
            Assert.DoesNotContain(@"\red0\green128\blue0;", Rtf(form));
        });
    }

    [Fact]
    public void FormattingToolbarFormatsTheSelectionAndFollowsTheCaret()
    {
        RunMain(new string[0], form =>
        {
            EditorInput.Loaded(form);
            EditorInput.Type(form, "plain");
            // The first page is rendered to an image and scanned pixel by pixel, with index i
            // giving column i % width and row i / width; any pixel whose channels sum below 150
            // counts as the dark text.
            using (MemoryStream page = new MemoryStream())
            {
                // at first the text is typed in black
                Agilix.Ink.Converters.Image.ExportPage(form.m_scribble.Document, 0, page);
                using (Bitmap image = new Bitmap(page))
                    Assert.Contains(Enumerable.Range(0, image.Width * image.Height).Select(i => image.GetPixel(i % image.Width, i / image.Width)), c => c.R + c.G + c.B < 150);
            }
            // Bold is turned on at the caret, so only " bold" is typed in bold; Home and End then
            // move the caret into the plain part and the bold part, and the button must follow
            // within a second each time.
            form.buttonItemBold.PerformActivate();
            EditorInput.Chars(form, " bold");
            EditorInput.Key(form, Keys.Home);
            Assert.True(EditorInput.WaitFor(() => !form.buttonItemBold.Checked, 1000));
            EditorInput.Key(form, Keys.End);
            Assert.True(EditorInput.WaitFor(() => form.buttonItemBold.Checked, 1000));
            // the size box follows the caret as it moves
            for (int i = 0; i < 4; i++)
                EditorInput.Key(form, Keys.Left | Keys.Shift);
            // Four shift+left presses select the last four characters, "bold", which get size 20;
            // with the caret at the start the box then shows 12, and at the end 20.
            form.comboBoxItemFontSize.ComboBox.SelectedItem = "20";
            EditorInput.Key(form, Keys.Home);
            Assert.Equal("12", form.comboBoxItemFontSize.ComboBox.Text);
            EditorInput.Key(form, Keys.End);
            Assert.Equal("20", form.comboBoxItemFontSize.ComboBox.Text);

            // With all text selected, italic, underline, centring and bullets are applied, and
            // size 20 and the second font are chosen. In the RTF, \fs40 is 20 points counted in
            // half points, \qc is centred, and \fi-360\li360 is a hanging indent of 360 twips for
            // the bullet.
            form.menuButtonItemSelectAll.PerformActivate();
            foreach (ButtonItem button in new[] { form.buttonItemItalic, form.buttonItemUnderLine, form.buttonItemCenterJustify, form.buttonItemTextBullets })
                button.PerformActivate();
            form.comboBoxItemFontSize.ComboBox.SelectedItem = "20";
            form.comboBoxItemFonts.ComboBox.SelectedIndex = 1;
            string rtf = Rtf(form);
            Assert.Contains(@"\qc\fi-360\li360 \bullet", rtf);
            Assert.Contains(@"\fs40\b\i\ul", rtf);
            Assert.Contains(form.comboBoxItemFonts.ComboBox.Items[1].ToString(), rtf);
            // Switching to numbering after bullets must write a numbered item: "1." followed by a
            // tab.
            form.buttonItemTextNumbers.PerformActivate();
            Assert.Contains(@"1.\tab", Rtf(form));
        });
    }

    [Fact]
    public void TheCaretMovingThroughANumberedLineOfTwoSizesLeavesItNumbered()
    {
        RunMain(new string[0], form =>
        {
            EditorInput.Loaded(form);
            EditorInput.Type(form, "plain");
            // The line is numbered first, then its last four characters, "lain", are set to size
            // 20, so the line holds two sizes; moving Home then End must leave the numbering on
            // and the caret in the 20-point part.
            form.buttonItemTextNumbers.PerformActivate();
            for (int i = 0; i < 4; i++)
                EditorInput.Key(form, Keys.Left | Keys.Shift);
            form.comboBoxItemFontSize.ComboBox.SelectedItem = "20";
            EditorInput.Key(form, Keys.Home);
            EditorInput.Key(form, Keys.End);
            Assert.Equal("20", form.comboBoxItemFontSize.ComboBox.Text);
            Assert.True(form.buttonItemTextNumbers.Checked);
            Assert.Contains(@"1.\tab", Rtf(form));
        });
    }

    [Fact]
    public void PenPointsBecomeStrokesWhileTheWindowIsInFrontAndTheConnectionClosesAtExit()
    {
        // a hover (while the pen's colour and width are chosen), a stroke, a long hover, a second stroke, then out
        // of range; x, y in tenths of a mm
        StringBuilder text = new StringBuilder();
        // The 1500 hover lines at one spot hold back the first stroke while red and width 3 are
        // chosen.
        for (int i = 0; i < 1500; i++)
            text.Append("300 600 1\n");
        // Thirty pen-down points run from x 300 and y 600 in steps of 10 and 5; for example, i =
        // 10 gives 400 650.
        for (int i = 0; i < 30; i++)
            text.AppendFormat("{0} {1} 3\n", 300 + 10 * i, 600 + 5 * i);
        // The 2000 hover lines hold back the second stroke while another window is in front.
        for (int i = 0; i < 2000; i++)
            text.Append("700 1000 1\n");
        // the second stroke, hovered over first, at the foot of the page below the screen
        text.Append("300 2800 1\n");
        for (int i = 0; i < 30; i++)
            text.AppendFormat("{0} {1} 3\n", 300 + 10 * i, 2800);
        // A last hover, then the line that takes the pen out of range and ends the points.
        text.Append("700 2850 1\n0 0 0\n");
        // The temporary file holds the points and the variable points the editor's receiver at it;
        // both are undone in finally.
        string points = Path.GetTempFileName();
        File.WriteAllText(points, text.ToString());
        Environment.SetEnvironmentVariable("PELLABEX_PEN_POINTS", points);
        // Declared outside RunMain so its device count can still be read after the editor has
        // closed.
        AxJalvaRex.AxPellabexX receiver = null;
        try
        {
            RunMain(new string[0], form =>
            {
                receiver = EditorInput.Field<AxJalvaRex.AxPellabexX>(form, "axPellabexX1");
                Item<ColorMenuItem>(Menu<ColorMenu>(form, "colorMenu"), i => i.Color == Color.Red).PerformActivate();
                Item<WidthMenuItem>(Menu<WidthMenu>(form, "widthMenu"), i => i.Width == 3).PerformActivate();
                Assert.Equal("Connected", form.statusBarItemConnection.Text);
                // The first stroke must arrive while the editor is in front, drawn in red at three
                // times DEF_INK_SIZE.
                Assert.True(EditorInput.WaitFor(() => form.m_scribble.Ink.Strokes.Count == 1));
                Microsoft.Ink.Stroke first = form.m_scribble.Ink.Strokes[0];
                Microsoft.Ink.DrawingAttributes ink = first.DrawingAttributes;
                Assert.Equal(new object[] { Color.Red.ToArgb(), 3 * GraphicsUtils.DEF_INK_SIZE }, new object[] { ink.Color.ToArgb(), ink.Width });
                // While another form has the focus, 1.5 seconds of message loop pass with the
                // count still at one; WaitFor with a condition that is never true just runs the
                // loop for that long.
                using (Form other = new Form())
                {
                    // another window in front: the pen's points wait
                    other.Show();
                    other.Focus();
                    EditorInput.WaitFor(() => false, 1500);
                    Assert.Equal(1, form.m_scribble.Ink.Strokes.Count);
                }
                // Putting the focus back on the page lets the waiting points through as the second
                // stroke; undo then removes it, leaving the very same first stroke object.
                form.m_scribble.Focus();
                Assert.True(EditorInput.WaitFor(() => form.m_scribble.Ink.Strokes.Count == 2));
                form.menuItemUndo.PerformActivate();
                Assert.Same(first, Strokes(form).Single());
            });
        }
        finally
        {
            Environment.SetEnvironmentVariable("PELLABEX_PEN_POINTS", null);
            File.Delete(points);
        }
        // RunMain has returned, so the editor is closed and the receiver must report no devices.
        Assert.Equal(0, receiver.GetDeviceCount());
    }

    [Fact]
    public void APenStrokeAfterAVeryLongOneStillBecomesAStroke()
    {
        // a stroke of more points than the page's point buffer holds, a hover, then a short level stroke
        StringBuilder text = new StringBuilder("300 600 1\n");
        // 4200 points in rows of 1200, with x = 300 + i % 1200 and y = 600 + 10 * (i / 1200); for
        // example, i = 2500 gives 400 620, and the four rows lie at y 600 to 630.
        for (int i = 0; i < 4200; i++)
            text.AppendFormat("{0} {1} 3\n", 300 + i % 1200, 600 + 10 * (i / 1200));
        text.Append("700 1100 1\n");
        // The short stroke lies flat at y 1200, lower on the page than every row of the long
        // stroke.
        for (int i = 0; i < 30; i++)
            text.AppendFormat("{0} {1} 3\n", 300 + 10 * i, 1200);
        text.Append("700 1300 1\n0 0 0\n");
        string points = Path.GetTempFileName();
        File.WriteAllText(points, text.ToString());
        Environment.SetEnvironmentVariable("PELLABEX_PEN_POINTS", points);
        try
        {
            RunMain(new string[0], form =>
            {
                // Done once some stroke has more than 20 points with Y above 9500 in ink units, a
                // height meant to be reached only by the flat stroke; up to a minute is allowed
                // for the long stroke's points to pass through.
                Func<bool> level = () => Strokes(form).Any(stroke => stroke.GetPoints().Count(p => p.Y > 9500) > 20);
                Assert.True(EditorInput.WaitFor(level, 60000));
            });
        }
        finally
        {
            Environment.SetEnvironmentVariable("PELLABEX_PEN_POINTS", null);
            File.Delete(points);
        }
    }

    [Fact]
    public void StatusBarSaysNotConnectedWhenThereIsNoReceiver()
    {
        // the receiver's points file named but not there: no receiver is plugged in
        Environment.SetEnvironmentVariable("PELLABEX_PEN_POINTS", Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N")));
        try
        {
            RunMain(new string[0], form =>
            {
                EditorInput.Loaded(form);
                // The status bar must show the form's own not-connected label.
                Assert.Equal(form.notConnectedLabel, form.statusBarItemConnection.Text);
            });
        }
        finally
        {
            Environment.SetEnvironmentVariable("PELLABEX_PEN_POINTS", null);
        }
    }
}
