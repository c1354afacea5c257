// Stand-in for the outside RTDCore library: meridional curves (mdef) and the resampling spline the blade-design cell uses to build its solid-model sections.
using System;
using System.Drawing;
using Melmedex.TurboSystem.VistaCommonTools;

namespace Melmedex.TurboSystem.RTDCore
{
    /// <summary>A meridional curve from leading to trailing edge (X axial, Y radius, metres).</summary>
    public class mdef
    {
        private readonly Func<double, PointF> _at;
        private const int N = 200;
        public float Length { get; private set; }

        public mdef(Func<double, PointF> at)
        {
            _at = at;
            double len = 0;
            for (int i = 1; i <= N; i++) len += Dist(_at((i - 1) / (double)N), _at(i / (double)N));
            Length = (float)len;
        }

        private static double Dist(PointF a, PointF b) { return Math.Sqrt((a.X - b.X) * (a.X - b.X) + (a.Y - b.Y) * (a.Y - b.Y)); }

        /// <summary>Curve parameter at which the arc length is the fraction f of the whole.</summary>
        private double ParamAt(double f)
        {
            double target = f * Length, len = 0;
            for (int i = 1; i <= N; i++)
            {
                double d = Dist(_at((i - 1) / (double)N), _at(i / (double)N));
                if (len + d >= target) return (i - 1 + (d > 0 ? (target - len) / d : 0)) / N;
                len += d;
            }
            return 1.0;
        }

        /// <summary>n points equally spaced in arc length.</summary>
        public PointF[] GetPtsOnCurve(int n)
        {
            var pts = new PointF[n];
            for (int i = 0; i < n; i++) pts[i] = _at(ParamAt(n > 1 ? i / (double)(n - 1) : 0));
            return pts;
        }

        /// <summary>The meridional fractions (0 at LE, 1 at TE) of those points.</summary>
        public float[] GetMpsOnCurve(int n)
        {
            var m = new float[n];
            for (int i = 0; i < n; i++) m[i] = n > 1 ? i / (float)(n - 1) : 0f;
            return m;
        }

        /// <summary>Angle of the curve from the axial direction, in degrees, at those points.</summary>
        public float[] GetAnglesOnCurve(int n)
        {
            var a = new float[n];
            for (int i = 0; i < n; i++)
            {
                double t = ParamAt(n > 1 ? i / (double)(n - 1) : 0);
                PointF p0 = _at(Math.Max(0, t - 1e-3)), p1 = _at(Math.Min(1, t + 1e-3));
                a[i] = (float)(180.0 / Math.PI * Math.Atan2(p1.Y - p0.Y, p1.X - p0.X));
            }
            return a;
        }
    }

    /// <summary>Resamples a curve through the given points at n equally spaced X values.</summary>
    public class spline
    {
        public PointF[] SplPts;

        public spline(PointF[] pts, int n)
        {
            SplPts = new PointF[n];
            for (int j = 0; j < n; j++)
            {
                float x = pts[0].X + (pts[pts.Length - 1].X - pts[0].X) * (n > 1 ? j / (float)(n - 1) : 0f);
                int k = 0;
                while (k < pts.Length - 2 && x > pts[k + 1].X) k++;
                float dx = pts[k + 1].X - pts[k].X;
                SplPts[j] = new PointF(x, dx == 0 ? pts[k].Y : pts[k].Y + (pts[k + 1].Y - pts[k].Y) * (x - pts[k].X) / dx);
            }
        }
    }
}
