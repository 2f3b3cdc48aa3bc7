// Stand-in for Microsoft.Ink of the Windows Tablet PC SDK: the ink object model (Ink, Stroke, Strokes, DrawingAttributes); ink space is HIMETRIC (0.01 mm).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("Agilix.Ink")]

namespace Microsoft.Ink
{
    public enum RasterOperation { CopyPen = 13 }

    public enum ApplicationGesture { AllGestures = 0 }

    public enum InkOverlayEraserMode { StrokeErase = 0, PointErase = 1 }

    public class DrawingAttributes
    {
        public Color Color { get; set; } = Color.Black;
        public bool AntiAliased { get; set; } = true;
        public int Width { get; set; } = 53;
        public int Height { get; set; } = 53;
        public RasterOperation RasterOperation { get; set; } = RasterOperation.CopyPen;
        /// <summary>0 (opaque) to 255 (invisible).</summary>
        public int Transparency { get; set; }

        internal DrawingAttributes Clone() => (DrawingAttributes)MemberwiseClone();
    }

    public class Stroke
    {
        internal Point[] Points;
        DrawingAttributes da = new DrawingAttributes();

        internal Stroke(Point[] points, DrawingAttributes attributes)
        {
            Points = points;
            if (attributes != null) da = attributes;
        }

        public DrawingAttributes DrawingAttributes { get => da; set => da = value ?? new DrawingAttributes(); }

        public Point[] GetPoints() => (Point[])Points.Clone();

        internal Stroke Clone() => new Stroke((Point[])Points.Clone(), da.Clone());

        internal Rectangle Bounds
        {
            get
            {
                if (Points.Length == 0) return Rectangle.Empty;
                int x0 = Points.Min(p => p.X), y0 = Points.Min(p => p.Y);
                int pad = Math.Max(da.Width, da.Height) / 2;
                return Rectangle.FromLTRB(x0 - pad, y0 - pad, Points.Max(p => p.X) + pad + 1, Points.Max(p => p.Y) + pad + 1);
            }
        }

        internal void Transform(Matrix m)
        {
            var pts = Points.Select(p => (PointF)p).ToArray();
            m.TransformPoints(pts);
            Points = pts.Select(Point.Round).ToArray();
        }
    }

    public class Strokes : IEnumerable
    {
        internal readonly List<Stroke> List;

        internal Strokes(IEnumerable<Stroke> strokes) { List = new List<Stroke>(strokes); }

        public int Count => List.Count;
        public Stroke this[int index] => List[index];
        public void Add(Stroke stroke) => List.Add(stroke);
        public IEnumerator GetEnumerator() => List.GetEnumerator();

        public void Rotate(int degrees, Point center)
        {
            var m = new Matrix();
            m.RotateAt(degrees, center);
            Transform(m);
        }

        public void Move(float dx, float dy)
        {
            var m = new Matrix();
            m.Translate(dx, dy);
            Transform(m);
        }

        public void Scale(float sx, float sy)
        {
            var m = new Matrix();
            m.Scale(sx, sy);
            Transform(m);
        }

        internal void Transform(Matrix m) { foreach (var s in List) s.Transform(m); }
    }

    public class Ink
    {
        internal List<Stroke> List = new List<Stroke>();

        public Strokes Strokes => new Strokes(List);
        public Strokes CreateStrokes() => new Strokes(new Stroke[0]);

        public Stroke CreateStroke(Point[] points)
        {
            var s = new Stroke((Point[])points.Clone(), null);
            List.Add(s);
            return s;
        }

        public void DeleteStrokes(Strokes strokes)
        {
            foreach (var s in strokes.List.ToArray()) List.Remove(s);
        }
    }

    public class Recognizers
    {
        /// <summary>The handwriting recognizers are components of Windows: none is installed here.</summary>
        public int Count => 0;
    }
}
