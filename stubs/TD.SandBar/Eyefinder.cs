// Stand-in for Divelements' TD.Eyefinder DocumentPresentation: the frame, with borders and a shadow, around a document view.
using System.Drawing;
using System.Windows.Forms;

namespace TD.Eyefinder
{
    public class DocumentPresentation : Control
    {
        const int Shadow = 3;
        int borderSize = 4;
        Color inactiveInnerBorderColor = SystemColors.ControlDark;
        bool showInnerBorder = true, showOuterBorder = true, showShadow = true;

        public DocumentPresentation()
        {
            SetStyle(ControlStyles.ResizeRedraw | ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint, true);
            // a frame: the focus goes to the document inside
            SetStyle(ControlStyles.Selectable, false);
        }

        public int BorderSize { get { return borderSize; } set { borderSize = value; Changed(); } }
        public Color InactiveInnerBorderColor { get { return inactiveInnerBorderColor; } set { inactiveInnerBorderColor = value; Changed(); } }
        public bool ShowInnerBorder { get { return showInnerBorder; } set { showInnerBorder = value; Changed(); } }
        public bool ShowOuterBorder { get { return showOuterBorder; } set { showOuterBorder = value; Changed(); } }
        public bool ShowShadow { get { return showShadow; } set { showShadow = value; Changed(); } }

        // The document's children lie inside the borders (and clear of the shadow).
        public override Rectangle DisplayRectangle
        {
            get
            {
                Rectangle r = ClientRectangle;
                r.Inflate(-borderSize, -borderSize);
                if (showShadow)
                {
                    r.Width -= Shadow;
                    r.Height -= Shadow;
                }
                return r;
            }
        }

        void Changed()
        {
            PerformLayout();
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Graphics g = e.Graphics;
            Rectangle inner = DisplayRectangle;
            if (showShadow)
                using (var shadow = new SolidBrush(Color.FromArgb(96, Color.Black)))
                {
                    g.FillRectangle(shadow, inner.Right, inner.Top + Shadow, Shadow, inner.Height);
                    g.FillRectangle(shadow, inner.Left + Shadow, inner.Bottom, inner.Width - Shadow, Shadow);
                }
            if (showInnerBorder && borderSize > 0)
                using (var pen = new Pen(inactiveInnerBorderColor))
                    g.DrawRectangle(pen, inner.Left - 1, inner.Top - 1, inner.Width + 1, inner.Height + 1);
            if (showOuterBorder)
                g.DrawRectangle(SystemPens.ControlDarkDark, 0, 0, Width - 1, Height - 1);
        }
    }
}
