// Stand-in for the outside VistaCommonTools library, written from its callers (007 Impeller,
// 005 VistaCCDBladeDesign). Control points are X (axial, or the m' fraction of a beta curve)
// and Y (radius, or the angle from meridional in degrees) of a Bezier curve of any degree.
using System;
using System.Drawing;

namespace Melmedex.TurboSystem.VistaCommonTools
{
    public static class BezierUtils
    {
        private const int Steps = 400;

        /// <summary>The point of the curve at parameter t (de Casteljau).</summary>
        public static PointF BezierPt(PointF[] ctrl, double t)
        {
            double[] x = new double[ctrl.Length], y = new double[ctrl.Length];
            for (int i = 0; i < ctrl.Length; i++) { x[i] = ctrl[i].X; y[i] = ctrl[i].Y; }
            for (int n = ctrl.Length - 1; n > 0; n--)
                for (int i = 0; i < n; i++)
                {
                    x[i] += t * (x[i + 1] - x[i]);
                    y[i] += t * (y[i + 1] - y[i]);
                }
            return new PointF((float)x[0], (float)y[0]);
        }

        /// <summary>The parameter t in [0,1] where the curve's Y equals p.Y, by bisection.</summary>
        public static double Bezier_t(PointF[] ctrl, PointF p)
        {
            double lo = 0, hi = 1;
            bool rising = ctrl[ctrl.Length - 1].Y >= ctrl[0].Y;
            for (int i = 0; i < 60; i++)
            {
                double mid = 0.5 * (lo + hi);
                if ((BezierPt(ctrl, mid).Y < p.Y) == rising) lo = mid; else hi = mid;
            }
            return 0.5 * (lo + hi);
        }

        /// <summary>The X of the curve point whose Y equals y.</summary>
        public static float Bezier_CalcX(PointF[] ctrl, double y)
        {
            return BezierPt(ctrl, Bezier_t(ctrl, new PointF(0, (float)y))).X;
        }

        /// <summary>Arc length of the curve from t0 to t1.</summary>
        public static double Length(PointF[] ctrl, double t0, double t1)
        {
            return Integrate(ctrl, t0, t1, false);
        }

        /// <summary>The m' distance (integral of dm/r) along the meridional curve from t0 to t1.</summary>
        public static double MprimeTE(PointF[] ctrl, double t0, double t1)
        {
            return Integrate(ctrl, t0, t1, true);
        }

        /// <summary>
        /// Wrap angle in degrees at the trailing edge: thetaLE plus the integral of
        /// tan(angle from meridional) dm', the beta curve's X being the fraction of mprime.
        /// </summary>
        public static double ThetaTE(PointF[] betaCtrl, double mprime, double thetaLE)
        {
            double sum = 0;
            PointF a = BezierPt(betaCtrl, 0);
            for (int i = 1; i <= Steps; i++)
            {
                PointF b = BezierPt(betaCtrl, (double)i / Steps);
                sum += Math.Tan(0.5 * (a.Y + b.Y) * Math.PI / 180) * (b.X - a.X);
                a = b;
            }
            return thetaLE + 180 / Math.PI * mprime * sum;
        }

        private static double Integrate(PointF[] ctrl, double t0, double t1, bool overRadius)
        {
            double sum = 0;
            PointF a = BezierPt(ctrl, t0);
            for (int i = 1; i <= Steps; i++)
            {
                PointF b = BezierPt(ctrl, t0 + (t1 - t0) * i / Steps);
                double ds = Math.Sqrt((b.X - a.X) * (b.X - a.X) + (b.Y - a.Y) * (b.Y - a.Y));
                sum += overRadius ? ds / (0.5 * (a.Y + b.Y)) : ds;
                a = b;
            }
            return sum;
        }
    }
}
