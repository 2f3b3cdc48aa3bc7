// Stand-in for Divelements' TD.SandBar renderers (RendererBase, Office2002/2003/2007, Whidbey): the colours that bars, buttons and menus are drawn with.
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace TD.SandBar
{
    public abstract class RendererBase
    {
        internal Color BarLight, BarDark, MenuBack, ImageColumn, HighlightFill, HighlightBorder, PressedFill, CheckedFill;

        internal RendererBase(uint barLight, uint barDark, uint menuBack, uint imageColumn, uint fill, uint border, uint pressed, uint check)
        {
            BarLight = Color.FromArgb((int)barLight);
            BarDark = Color.FromArgb((int)barDark);
            MenuBack = Color.FromArgb((int)menuBack);
            ImageColumn = Color.FromArgb((int)imageColumn);
            HighlightFill = Color.FromArgb((int)fill);
            HighlightBorder = Color.FromArgb((int)border);
            PressedFill = Color.FromArgb((int)pressed);
            CheckedFill = Color.FromArgb((int)check);
        }

        internal void DrawBar(Graphics g, Rectangle r, bool vertical)
        {
            if (r.Width <= 0 || r.Height <= 0)
                return;
            using (var brush = new LinearGradientBrush(r, BarLight, BarDark, vertical ? 0f : 90f))
                g.FillRectangle(brush, r);
        }

        internal void Highlight(Graphics g, Rectangle r, DrawItemState state, bool pressed)
        {
            bool hot = (state & DrawItemState.HotLight) != 0, on = (state & DrawItemState.Checked) != 0;
            if (!hot && !on && !pressed)
                return;
            Color fill = pressed || (hot && on) ? PressedFill : hot ? HighlightFill : CheckedFill;
            if ((state & DrawItemState.Disabled) == 0)
                using (var brush = new SolidBrush(fill))
                    g.FillRectangle(brush, r);
            using (var pen = new Pen(HighlightBorder))
                g.DrawRectangle(pen, r.X, r.Y, r.Width - 1, r.Height - 1);
        }
    }

    public abstract class OfficeRendererBase : RendererBase
    {
        internal OfficeRendererBase(uint barLight, uint barDark, uint menuBack, uint imageColumn, uint fill, uint border, uint pressed, uint check)
            : base(barLight, barDark, menuBack, imageColumn, fill, border, pressed, check) { }

        public void DrawButtonHighlight(Graphics graphics, Rectangle bounds, DrawItemState state, bool pressed)
        {
            Highlight(graphics, bounds, state, pressed);
        }
    }

    public class Office2002Renderer : OfficeRendererBase
    {
        public Office2002Renderer()
            : base(0xFFF3F2EE, 0xFFDBD8D1, 0xFFF9F8F7, 0xFFDBD8D1,
                   0xFFB6BDD2, 0xFF0A246A, 0xFF8592B5, 0xFFD4D5D8) { }
    }

    public class Office2003Renderer : OfficeRendererBase
    {
        public Office2003Renderer()
            : this(0xFFDDECFE, 0xFF81A9E2, 0xFFF6F6F6, 0xFFE3EFFF,
                   0xFFFFEEC2, 0xFF000080, 0xFFFE803E, 0xFFFFC06F) { }

        internal Office2003Renderer(uint barLight, uint barDark, uint menuBack, uint imageColumn, uint fill, uint border, uint pressed, uint check)
            : base(barLight, barDark, menuBack, imageColumn, fill, border, pressed, check) { }
    }

    public class Office2007Renderer : Office2003Renderer
    {
        public Office2007Renderer()
            : base(0xFFE3EFFF, 0xFFADD1FF, 0xFFFAFAFA, 0xFFE9EEEE,
                   0xFFFFE7A2, 0xFFFFBD69, 0xFFFB8C3C, 0xFFFFAB3F) { }
    }

    public class WhidbeyRenderer : OfficeRendererBase
    {
        public WhidbeyRenderer()
            : base(0xFFFAF9F5, 0xFFD8D6C8, 0xFFFCFCF9, 0xFFEEEEE5,
                   0xFFC1D2EE, 0xFF316AC5, 0xFF98B5E2, 0xFFE1E6E8) { }
    }
}
