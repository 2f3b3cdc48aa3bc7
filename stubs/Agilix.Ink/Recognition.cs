// Stand-in for Agilix's ink note control library (Agilix.Ink.Recognition, Agilix.Ink.Filters): shape recognition of drawn strokes, erasing, hit tests.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Agilix.Ink.Recognition.CoreRecognition;
using Microsoft.Ink;

namespace Agilix.Ink.Recognition.CoreRecognition
{
    internal static class Geo
    {
        internal static double Dist(PointF a, PointF b) => Math.Sqrt((a.X - b.X) * (a.X - b.X) + (a.Y - b.Y) * (a.Y - b.Y));

        internal static double SegDist(PointF p, PointF a, PointF b)
        {
            double dx = b.X - a.X, dy = b.Y - a.Y, l2 = dx * dx + dy * dy;
            double t = l2 == 0 ? 0 : Math.Max(0, Math.Min(1, ((p.X - a.X) * dx + (p.Y - a.Y) * dy) / l2));
            return Dist(p, new PointF((float)(a.X + t * dx), (float)(a.Y + t * dy)));
        }

        internal static double StrokeDist(Stroke s, Point p)
        {
            var pts = s.Points;
            if (pts.Length == 1) return Dist(p, pts[0]);
            double d = double.MaxValue;
            for (int i = 1; i < pts.Length; i++) d = Math.Min(d, SegDist(p, pts[i - 1], pts[i]));
            return d;
        }

        internal static bool Inside(IList<Point> poly, Point p)
        {
            bool c = false;
            for (int i = 0, j = poly.Count - 1; i < poly.Count; j = i++)
                if ((poly[i].Y > p.Y) != (poly[j].Y > p.Y) &&
                    p.X < (double)(poly[j].X - poly[i].X) * (p.Y - poly[i].Y) / (poly[j].Y - poly[i].Y) + poly[i].X) c = !c;
            return c;
        }
    }
}

namespace Agilix.Ink.Recognition
{
    /// <summary>Turns a drawn stroke into the line, rectangle or ellipse it approximates.</summary>
    internal static class ShapeRecognizer
    {
        internal static Point[] Fit(Point[] p)
        {
            if (p.Length < 3) return null;
            int x0 = p.Min(q => q.X), y0 = p.Min(q => q.Y), x1 = p.Max(q => q.X), y1 = p.Max(q => q.Y);
            double diag = Geo.Dist(new Point(x0, y0), new Point(x1, y1)), len = 0;
            if (diag < 300) return null;
            for (int i = 1; i < p.Length; i++) len += Geo.Dist(p[i - 1], p[i]);
            Point a = p[0], b = p[p.Length - 1];
            double chord = Geo.Dist(a, b);
            if (p.Max(q => Geo.SegDist(q, a, b)) < 0.08 * chord) return new[] { a, b };
            if (chord > 0.25 * diag) return null;
            double cx = (x0 + x1) / 2.0, cy = (y0 + y1) / 2.0, rx = (x1 - x0) / 2.0, ry = (y1 - y0) / 2.0;
            if (rx < 50 || ry < 50) return null;
            double ellipse = p.Average(q => Math.Abs(Math.Sqrt(Math.Pow((q.X - cx) / rx, 2) + Math.Pow((q.Y - cy) / ry, 2)) - 1));
            double rect = p.Average(q => Math.Min(Math.Min(q.X - x0, x1 - q.X) / rx, Math.Min(q.Y - y0, y1 - q.Y) / ry));
            if (Math.Min(ellipse, rect) > 0.2) return null;
            if (rect < ellipse) return new[] { new Point(x0, y0), new Point(x1, y0), new Point(x1, y1), new Point(x0, y1), new Point(x0, y0) };
            return Enumerable.Range(0, 49).Select(i => new Point((int)(cx + rx * Math.Cos(i * Math.PI / 24)), (int)(cy + ry * Math.Sin(i * Math.PI / 24)))).ToArray();
        }
    }
}

namespace Agilix.Ink.Filters
{
    internal static class StrokeEraser
    {
        /// <summary>Erases at c with a round eraser of the given diameter: whole strokes, or (points) only the ink under it, splitting strokes.</summary>
        internal static bool Erase(Microsoft.Ink.Ink ink, Point c, int size, bool points)
        {
            bool changed = false;
            for (int i = ink.List.Count - 1; i >= 0; i--)
            {
                var s = ink.List[i];
                double r = size / 2.0 + Math.Max(s.DrawingAttributes.Width, s.DrawingAttributes.Height) / 2.0;
                if (Geo.StrokeDist(s, c) > r) continue;
                changed = true;
                ink.List.RemoveAt(i);
                if (!points) continue;
                var dense = new List<Point> { s.Points[0] };
                for (int k = 1; k < s.Points.Length; k++)
                {
                    Point a = s.Points[k - 1], b = s.Points[k];
                    if (Geo.SegDist(c, a, b) <= r)
                        for (int n = (int)Math.Ceiling(Geo.Dist(a, b) / (r / 3)), j = 1; j < n; j++)
                            dense.Add(new Point(a.X + (b.X - a.X) * j / n, a.Y + (b.Y - a.Y) * j / n));
                    dense.Add(b);
                }
                var pieces = new List<List<Point>>();
                List<Point> cur = null;
                foreach (var q in dense)
                {
                    if (Geo.Dist(q, c) <= r) cur = null;
                    else (cur ?? AddPiece(pieces, out cur)).Add(q);
                }
                foreach (var piece in Enumerable.Reverse(pieces)) ink.List.Insert(i, new Stroke(piece.ToArray(), s.DrawingAttributes.Clone()));
            }
            return changed;
        }

        static List<Point> AddPiece(List<List<Point>> pieces, out List<Point> cur)
        {
            pieces.Add(cur = new List<Point>());
            return cur;
        }
    }
}
