// Stand-in for the outside VistaCommonTools library: a blade-angle definition curve through its
// control points, with the scale factors applied to its abscissa and ordinate.
using System.Drawing;

namespace Melmedex.TurboSystem.VistaCommonTools
{
    public class adef
    {
        public PointF[] Points { get; private set; }
        public float XScale { get; private set; }
        public float YScale { get; private set; }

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
    }
}
