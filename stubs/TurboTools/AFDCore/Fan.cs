// Stand-in for the outside AFDCore library: an axial fan (IGV, rotor, OGV) designed as a free
// vortex. Meanline sizes the stage from the static pressure rise and efficiency (work, swirl,
// velocity triangles, de Haller ratios, loadings); Design sets the blade metal angles with
// Carter's deviation; Analysis evaluates the rows at five spans (Lieblein diffusion factor).
// The throughflow solver the product runs from sc90c68.dll is replaced by these relations.
using System;
using System.Drawing;

namespace Melmedex.TurboSystem.AFDCore
{
    public class aerodynamics
    {
        internal float Rpm, Ps, Ms, P0, T0, Alpha1In, Alpha3In, MixLoss, HubVelFactor, HubLoadParam;
        public float EtaInput, EtaTT, EtaTS, EtaTSPipe, Power, Torque, Pdyn, PdynPipe, PhiMean, PhiHub, LoadMean, LoadHub, MaxRotLoadMean, MaxRotLoadHub,
            DeHallerRotMean, DeHallerRotHub, DeHallerOGVMean, DeHallerOGVHub, Alpha2, Alpha2Hub, Alpha3;

        public aerodynamics(float speed, float ps, float ms, float p0, float t0, float alpha1, float alpha3, float etaInput, float mixLoss, float hubVelFactor, float hubLoadParam)
        {
            Rpm = speed; Ps = ps; Ms = ms; P0 = p0; T0 = t0; Alpha1In = alpha1; Alpha3In = alpha3; EtaInput = etaInput; MixLoss = mixLoss;
            HubVelFactor = hubVelFactor; HubLoadParam = hubLoadParam;
        }
    }

    public class geometry
    {
        internal float Do, HtrIn, HtrOut, RatioIGV, RatioRotor, RatioOGV, TrimIGV, TrimRotor, TrimOGV;
        internal bool IGV, OGV;
        internal int VanesIGV, VanesRotor, VanesOGV;
        public PointF[] Hub, Shr, IGVLeading, IGVTrailing, RotorLeading, RotorTrailing, OGVLeading, OGVTrailing;
        public PointF[] IGVHubThick, IGVShrThick, RotorHubThick, RotorShrThick, OGVHubThick, OGVShrThick;
        public float[] IGVThetaLE = new float[5], RotorThetaLE = new float[5], OGVThetaLE = new float[5];

        public geometry(float diameter, float htrIn, float htrOut, bool igv, bool ogv, float ratioIGV, float ratioRotor, float ratioOGV,
            float trimIGV, float trimRotor, float trimOGV, int vanesIGV, int vanesRotor, int vanesOGV)
        {
            Do = diameter; HtrIn = htrIn; HtrOut = htrOut; IGV = igv; OGV = ogv; RatioIGV = ratioIGV; RatioRotor = ratioRotor; RatioOGV = ratioOGV;
            TrimIGV = trimIGV; TrimRotor = trimRotor; TrimOGV = trimOGV; VanesIGV = vanesIGV; VanesRotor = vanesRotor; VanesOGV = vanesOGV;
        }
    }

    public class control
    {
        public int InnerIter, OuterIter, MaxIter;
        public float Tolerance, Relaxation;
        public control(int innerIter, int outerIter, int maxIter, float tolerance, float relaxation)
        { InnerIter = innerIter; OuterIter = outerIter; MaxIter = maxIter; Tolerance = tolerance; Relaxation = relaxation; }
    }

    /// <summary>Row results at five spans; rows 4, 6 and 8 are the IGV, rotor and OGV.</summary>
    public class throughflow
    {
        public float[,] PltAlpha = new float[9, 5], PltDevn = new float[9, 5], PltDf = new float[9, 5], PltDeHal = new float[9, 5], PltLoad = new float[9, 5], PltFspan = new float[9, 5];
        public float[,] AirBet1B = new float[3, 5], AirBet2B = new float[3, 5];
        public int[] AirNbldes = new int[3];
        public float PltPower, PltTorque, PltPdyn, PltPdynPipe, PltEtaAd, PltEtaTT, PltEtaTS, PltEtaTSPipe, PltPhiHub, PltPhiMean;
    }

    public class Fan
    {
        public aerodynamics Aero { get; private set; }
        public geometry Geom { get; private set; }
        public control Control { get; private set; }
        public throughflow TFlow { get; private set; }
        public string Name { get; private set; }
        public string Directory { get; private set; }

        private const double D2R = Math.PI / 180.0, Rgas = 287.05;
        private double _rho, _omega, _rt, _rh, _vx, _dh, _vt1m, _rm;
        private readonly double[] _spanR = new double[5], _vt1 = new double[5], _vt2 = new double[5], _vx5 = new double[5];

        public Fan(aerodynamics aero, geometry geom, control control, string name, string dir, string sc90Path)
        {
            Aero = aero; Geom = geom; Control = control; Name = name; Directory = dir; TFlow = new throughflow();
        }

        public void Meanline()
        {
            aerodynamics a = Aero; geometry g = Geom;
            _rho = a.P0 / (Rgas * a.T0); _omega = a.Rpm * 2 * Math.PI / 60; _rt = 0.5 * g.Do; _rh = g.HtrOut * _rt;
            _rm = Math.Sqrt(0.5 * (_rt * _rt + _rh * _rh));
            double A = Math.PI * (_rt * _rt - _rh * _rh), Apipe = Math.PI * _rt * _rt;
            _vx = a.Ms / (_rho * A);
            double pdyn = 0.5 * _rho * _vx * _vx, vPipe = a.Ms / (_rho * Apipe), pdynPipe = 0.5 * _rho * vPipe * vPipe;
            _vt1m = _vx * Math.Tan(a.Alpha1In * D2R);
            double vt3 = g.OGV ? _vx * Math.Tan(a.Alpha3In * D2R) : 0;
            // Total pressure rise: static rise plus the exit dynamic pressure; without an OGV the
            // exit swirl is lost too, so the work rises until the swirl is paid for.
            double eta = Math.Max(0.1, a.EtaInput - a.MixLoss), dPt = a.Ps + pdyn, Um = _omega * _rm;
            _dh = dPt / (_rho * eta);
            for (int i = 0; i < 50 && !g.OGV; i++)
            {
                double vt2 = _vt1m + _dh / Um;
                _dh = (a.Ps + pdyn + 0.5 * _rho * vt2 * vt2) / (_rho * eta);
            }
            double vt2m = _vt1m + _dh / Um, Uh = _omega * _rh, vxh = _vx * a.HubVelFactor, vt1h = _vt1m * _rm / _rh, vt2h = vt2m * _rm / _rh;
            a.EtaTT = (float)eta; a.Power = (float)(a.Ms * _dh); a.Torque = (float)(a.Power / _omega);
            a.EtaTS = (float)(a.Ps / (_rho * _dh)); a.EtaTSPipe = (float)((a.Ps + pdyn - pdynPipe) / (_rho * _dh));
            a.Pdyn = (float)pdyn; a.PdynPipe = (float)pdynPipe;
            a.PhiMean = (float)(_vx / Um); a.PhiHub = (float)(vxh / Uh); a.LoadMean = (float)(_dh / (Um * Um)); a.LoadHub = (float)(_dh / (Uh * Uh));
            a.MaxRotLoadMean = (float)MaxLoad(Um, _vx, _vt1m); a.MaxRotLoadHub = (float)(MaxLoad(Uh, vxh, vt1h) * (a.HubLoadParam > 0 ? a.HubLoadParam : 1));
            a.DeHallerRotMean = (float)DeHaller(Um, _vx, _vt1m, vt2m); a.DeHallerRotHub = (float)DeHaller(Uh, vxh, vt1h, vt2h);
            a.Alpha2 = (float)(Math.Atan2(vt2m, _vx) / D2R); a.Alpha2Hub = (float)(Math.Atan2(vt2h, vxh) / D2R);
            a.Alpha3 = g.OGV ? a.Alpha3In : a.Alpha2;
            a.DeHallerOGVMean = (float)(Math.Sqrt(_vx * _vx + vt3 * vt3) / Math.Sqrt(_vx * _vx + vt2m * vt2m));
            a.DeHallerOGVHub = (float)(Math.Sqrt(vxh * vxh + vt3 * vt3) / Math.Sqrt(vxh * vxh + vt2h * vt2h));
            for (int j = 0; j < 5; j++)
            {
                _spanR[j] = _rh + (_rt - _rh) * j / 4.0;
                _vt1[j] = _vt1m * _rm / _spanR[j]; _vt2[j] = vt2m * _rm / _spanR[j];
                _vx5[j] = _vx * (1 + (a.HubVelFactor - 1) * (1 - j / 4.0));
            }
            BuildGeometry();
        }

        private static double DeHaller(double U, double vx, double vt1, double vt2)
        { return Math.Sqrt(vx * vx + (U - vt2) * (U - vt2)) / Math.Sqrt(vx * vx + (U - vt1) * (U - vt1)); }

        /// <summary>Loading at the de Haller limit W2/W1 = 0.72.</summary>
        private static double MaxLoad(double U, double vx, double vt1)
        {
            double w1 = Math.Sqrt(vx * vx + (U - vt1) * (U - vt1)), w2 = Math.Max(vx, 0.72 * w1);
            return (U - Math.Sqrt(w2 * w2 - vx * vx) - vt1) / U;
        }

        private void BuildGeometry()
        {
            geometry g = Geom;
            double span = _rt - _rh, x = 0, gapF = 0.5;
            Func<float, int, double> chord = (ratio, n) => span / Math.Max(0.2, ratio);
            double cIGV = chord(g.RatioIGV, g.VanesIGV), cRot = chord(g.RatioRotor, g.VanesRotor), cOGV = chord(g.RatioOGV, g.VanesOGV);
            double xIGV = cRot * gapF, xRot = xIGV + (g.IGV ? cIGV * (1 + gapF) : 0), xOGV = xRot + cRot * (1 + gapF), xEnd = xOGV + (g.OGV ? cOGV : 0) + cRot * gapF;
            double rhIn = g.HtrIn * _rt;
            g.Hub = new PointF[12]; g.Shr = new PointF[12];
            for (int i = 0; i < 12; i++)
            {
                x = xEnd * i / 11.0;
                double f = Math.Max(0, Math.Min(1, (x - xRot) / cRot));
                g.Hub[i] = new PointF((float)x, (float)(rhIn + (_rh - rhIn) * f)); g.Shr[i] = new PointF((float)x, (float)_rt);
            }
            Func<double, double, PointF[]> edge = (xe, c) => { var p = new PointF[5]; for (int j = 0; j < 5; j++) p[j] = new PointF((float)xe, (float)_spanR[j]); return p; };
            g.IGVLeading = edge(xIGV, cIGV); g.IGVTrailing = edge(xIGV + cIGV, cIGV);
            g.RotorLeading = edge(xRot, cRot); g.RotorTrailing = edge(xRot + cRot, cRot);
            g.OGVLeading = edge(xOGV, cOGV); g.OGVTrailing = edge(xOGV + cOGV, cOGV);
            // NACA four-digit thickness over the chord fraction; the trim is the maximum t/c at the
            // hub, two thirds of it at the shroud.
            Func<double, double, PointF[]> thick = (c, tc) =>
            {
                var p = new PointF[21];
                for (int k = 0; k < 21; k++)
                {
                    double xc = k / 20.0;
                    double t = 5 * tc * (0.2969 * Math.Sqrt(xc) - 0.126 * xc - 0.3516 * xc * xc + 0.2843 * xc * xc * xc - 0.1036 * Math.Pow(xc, 4));
                    p[k] = new PointF((float)xc, (float)(2 * t * c));
                }
                return p;
            };
            Func<float, double> tcOf = trim => trim > 0 && trim < 0.5 ? trim : 0.1;
            g.IGVHubThick = thick(cIGV, tcOf(g.TrimIGV)); g.IGVShrThick = thick(cIGV, tcOf(g.TrimIGV) * 2 / 3);
            g.RotorHubThick = thick(cRot, tcOf(g.TrimRotor)); g.RotorShrThick = thick(cRot, tcOf(g.TrimRotor) * 2 / 3);
            g.OGVHubThick = thick(cOGV, tcOf(g.TrimOGV)); g.OGVShrThick = thick(cOGV, tcOf(g.TrimOGV) * 2 / 3);
        }

        /// <summary>Blade metal angles (degrees from axial) with zero incidence and Carter's rule for
        /// the deviation, at five spans of each row.</summary>
        public void Design()
        {
            throughflow t = TFlow; geometry g = Geom;
            t.AirNbldes[0] = g.IGV ? g.VanesIGV : 0; t.AirNbldes[1] = g.VanesRotor; t.AirNbldes[2] = g.OGV ? g.VanesOGV : 0;
            double vt3 = g.OGV ? _vx * Math.Tan(Aero.Alpha3 * D2R) : 0;
            for (int j = 0; j < 5; j++)
            {
                double U = _omega * _spanR[j], vx = _vx5[j];
                Row(0, j, 0, Math.Atan2(_vt1[j], vx), g.VanesIGV, g.RatioIGV);
                Row(1, j, Math.Atan2(U - _vt1[j], vx), Math.Atan2(U - _vt2[j], vx), g.VanesRotor, g.RatioRotor);
                Row(2, j, Math.Atan2(_vt2[j], vx), Math.Atan2(vt3, vx), g.VanesOGV, g.RatioOGV);
            }
        }

        private void Row(int row, int j, double b1, double b2, int blades, float ratio)
        {
            double c = (_rt - _rh) / Math.Max(0.2, ratio), sigma = Math.Max(0.1, blades * c / (2 * Math.PI * _spanR[j]));
            double camber = Math.Abs(b1 - b2), dev = 0.23 * camber / Math.Sqrt(sigma) * Math.Sign(b2 - b1 == 0 ? 1 : b1 - b2);
            TFlow.AirBet1B[row, j] = (float)(b1 / D2R);
            TFlow.AirBet2B[row, j] = (float)((b2 - dev) / D2R);
        }

        /// <summary>Row-exit flow at five spans: absolute angle, deviation, diffusion factor, de
        /// Haller ratio and loading, and the stage performance.</summary>
        public void Analysis()
        {
            throughflow t = TFlow; aerodynamics a = Aero; geometry g = Geom;
            double vt3 = g.OGV ? _vx * Math.Tan(a.Alpha3 * D2R) : 0;
            for (int j = 0; j < 5; j++)
            {
                double U = _omega * _spanR[j], vx = _vx5[j];
                for (int row = 0; row < 9; row++) t.PltFspan[row, j] = j / 4f;
                Fill(4, 0, j, 0, 0, _vt1[j], vx, g.VanesIGV, g.RatioIGV, 0);
                Fill(6, 1, j, U, _vt1[j], _vt2[j], vx, g.VanesRotor, g.RatioRotor, _dh);
                Fill(8, 2, j, 0, _vt2[j], vt3, vx, g.VanesOGV, g.RatioOGV, 0);
            }
            t.PltPower = a.Power; t.PltTorque = a.Torque; t.PltPdyn = a.Pdyn; t.PltPdynPipe = a.PdynPipe;
            t.PltEtaAd = a.EtaTT; t.PltEtaTT = a.EtaTT; t.PltEtaTS = a.EtaTS; t.PltEtaTSPipe = a.EtaTSPipe; t.PltPhiHub = a.PhiHub; t.PltPhiMean = a.PhiMean;
        }

        private void Fill(int plt, int row, int j, double U, double vt1, double vt2, double vx, int blades, float ratio, double dh)
        {
            double w1 = Math.Sqrt(vx * vx + (U - vt1) * (U - vt1)), w2 = Math.Sqrt(vx * vx + (U - vt2) * (U - vt2));
            double c = (_rt - _rh) / Math.Max(0.2, ratio), sigma = Math.Max(0.1, blades * c / (2 * Math.PI * _spanR[j]));
            TFlow.PltAlpha[plt, j] = (float)(Math.Atan2(vt2, vx) / D2R);
            double flowExit = U > 0 ? Math.Atan2(U - vt2, vx) : Math.Atan2(vt2, vx);
            TFlow.PltDevn[plt, j] = (float)(flowExit / D2R - TFlow.AirBet2B[row, j]);
            TFlow.PltDeHal[plt, j] = (float)(w2 / w1);
            TFlow.PltDf[plt, j] = (float)(1 - w2 / w1 + Math.Abs(vt2 - vt1) / (2 * sigma * w1));
            TFlow.PltLoad[plt, j] = U > 0 ? (float)(dh / (U * U)) : 0f;
        }
    }
}
