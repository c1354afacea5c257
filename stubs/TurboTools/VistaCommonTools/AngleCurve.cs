// Stand-in for the outside VistaCommonTools library: a blade-angle definition curve, either through
// control points with scale factors on abscissa and ordinate, or as blade angle and wrap at five
// meridional stations (fractions 0, .25, .5, .75, 1) as the meanline cores fill it.
using System;
using System.Drawing;

namespace Melmedex.TurboSystem.VistaCommonTools
{
    public class adef
    {
        public PointF[] Points { get; private set; }
        public float XScale { get; private set; }
        public float YScale { get; private set; }

        public float[] Beta = new float[5];
        public float[] Theta = new float[5];

        public adef() { Points = new PointF[0]; XScale = 1f; YScale = 1f; }

        public adef(PointF[] points, float xScale, float yScale)
        {
            Points = (PointF[])points.Clone(); XScale = xScale; YScale = yScale;
        }

        /// <summary>The scaled curve value at x (linear between the control points).</summary>
        public float ValueAt(float x)
        {
            float u = x / XScale;
            for (int i = 1; i < Points.Length; i++)
                if (u <= Points[i].X || i == Points.Length - 1)
                {
                    PointF a = Points[i - 1], b = Points[i];
                    float t = b.X == a.X ? 0f : (u - a.X) / (b.X - a.X);
                    return YScale * (a.Y + t * (b.Y - a.Y));
                }
            return Points.Length > 0 ? YScale * Points[0].Y : 0f;
        }

        private static float Interp(float[] v, float m)
        {
            float x = Math.Max(0f, Math.Min(1f, m)) * 4f;
            int i = Math.Min(3, (int)x);
            return v[i] + (v[i + 1] - v[i]) * (x - i);
        }

        public float[] GetBetasAtMps(float[] mps) { return Array.ConvertAll(mps, m => Interp(Beta, m)); }
        public float[] GetThetasAtMps(float[] mps) { return Array.ConvertAll(mps, m => Interp(Theta, m)); }
    }
}
