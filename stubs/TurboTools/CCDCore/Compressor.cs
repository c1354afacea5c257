// Stand-in for the outside CCDCore library: a centrifugal compressor impeller meanline. Station 0
// is the inlet total state, 3 the blade leading edge (hub, rms, shroud), 5 the impeller exit. The
// stage efficiency and pressure ratio give the work; the Euler equation with the Wiesner slip
// factor, the exit relative-velocity ratio and continuity give the tip speed, diameter and width.
using System;
using System.Drawing;
using Melmedex.TurboSystem.VistaCommonTools;

namespace Melmedex.TurboSystem.CCDCore
{
    public class aerodynamics
    {
        internal float PR, MFlow, Rpm, Tt0, Pt0, VwRatioIn, MerVelGradIn, RelVelRatio, IncShr, EtaIsenUser, EtaPolyUser, EtaIsenImpUser, PIFUser, ChokeUser, Alpha3, Diffloss, Shrloss;
        internal int Preswirl, EtaCorrel;
        internal bool EtaCorrelOpt, ReCorrOpt, TipCorrOpt, EtaPolyOpt, EtaIsenImpOpt, PIFOpt, ChokeOpt;

        public float EtaIsen, EtaPoly, EtaIsenImp, EtaPolyImp, PIF, GammaMean, P05rms, P5rms, T05rms, H05, S5, U5, MachU5, M5rms, W5rms, V5rms,
            Alpha5rms, Beta5rms, RelVelRatioMod, Ns, SzrFlowCoeff, Loading, ChkRatio, AnChkRatio, Power, Reb5, Red5;

        public aerodynamics(float PR, float mFlow, float speed, float Tt0, float Pt0, int preswirl, float vwRatio, float merVelGrad, float relVelRatio, float incShr,
            bool etaCorrelOpt, int etaCorrel, bool reCorrOpt, bool tipCorrOpt, float etaIsen, bool etaPolyOpt, float etaPoly, bool etaIsenImpOpt, float etaIsenImp,
            bool PIFOpt, float PIFUser, bool chokeOpt, float chokeUser, float alpha3, float diffloss, float shrloss)
        {
            this.PR = PR; MFlow = mFlow; Rpm = speed; this.Tt0 = Tt0; this.Pt0 = Pt0; Preswirl = preswirl; VwRatioIn = vwRatio; MerVelGradIn = merVelGrad;
            RelVelRatio = relVelRatio; IncShr = incShr; EtaCorrelOpt = etaCorrelOpt; EtaCorrel = etaCorrel; ReCorrOpt = reCorrOpt; TipCorrOpt = tipCorrOpt;
            EtaIsenUser = etaIsen; EtaPolyOpt = etaPolyOpt; EtaPolyUser = etaPoly; EtaIsenImpOpt = etaIsenImpOpt; EtaIsenImpUser = etaIsenImp;
            this.PIFOpt = PIFOpt; this.PIFUser = PIFUser; ChokeOpt = chokeOpt; ChokeUser = chokeUser; Alpha3 = alpha3; Diffloss = diffloss; Shrloss = shrloss;
        }
    }

    public class geometry
    {
        internal int NMain, NSplit, Stacking, ShrOpt, NSpan;
        internal float Beta5, D3Hub, Beta3Hub, D3Shr, Beta3Shr, ThkHub, ThkShr, ShrLELoc, Clearance, ClearRatioIn, Roughness, ImpLength, RakeAngle;
        internal bool NormalToHub, ClearOpt, ImpLengthOpt;

        public float D5, B5, ClearRatio, ThroatArea, LEInclination, ShrThetaLE;
        public PointF HubLE, ShrLE, SplitterHubLE, SplitterShrLE;
        public PointF[] HubInCtrl, ShrInCtrl, HubCtrl, ShrCtrl, HubOutCtrl, ShrOutCtrl, HubCtrlBspline, ShrCtrlBspline, HubThetaCtrl, ShrBetaCtrl;

        public geometry(int nMain, int nSplit, float beta5, float d3Hub, int stacking, float beta3Hub, int shrOpt, float d3Shr, float beta3Shr, float thkHub,
            float thkShr, float shrLELoc, bool normalToHub, float leInclination, bool clearOpt, float clearRatio, float clearance, float roughness,
            bool impLengthOpt, float impLength, float rakeAngle, int nSpan)
        {
            NMain = nMain; NSplit = nSplit; Beta5 = beta5; D3Hub = d3Hub; Stacking = stacking; Beta3Hub = beta3Hub; ShrOpt = shrOpt; D3Shr = d3Shr;
            Beta3Shr = beta3Shr; ThkHub = thkHub; ThkShr = thkShr; ShrLELoc = shrLELoc; NormalToHub = normalToHub; LEInclination = leInclination;
            ClearOpt = clearOpt; ClearRatioIn = clearRatio; Clearance = clearance; Roughness = roughness; ImpLengthOpt = impLengthOpt; ImpLength = impLength;
            RakeAngle = rakeAngle; NSpan = nSpan;
        }
    }

    /// <summary>Flow at one span of the leading edge (diameter m, velocities m/s, angles degrees).</summary>
    public class LEStation
    {
        public float D, Vw, Vm, V, M, Mrel, Beta, BetaBlade, Deviation, H0, S;
    }

    public class LeadingEdgeData
    {
        public LEStation Hub = new LEStation(), RMS = new LEStation(), Shr = new LEStation();
        public float MerVelGrad, VwRatio;
    }

    public class Compressor
    {
        public aerodynamics Aero { get; private set; }
        public gasProps Props { get; private set; }
        public geometry Geom { get; private set; }
        public LeadingEdgeData LeadingEdge { get; private set; }
        public bool LeanWarning { get; private set; }
        /// <summary>Exit flow coefficient above 0.22.</summary>
        public bool PhiWarning { get; private set; }
        /// <summary>Specific speed above 1.5.</summary>
        public bool NsWarning { get; private set; }

        public Compressor(aerodynamics aero, gasProps props, geometry geom) { Aero = aero; Props = props; Geom = geom; LeadingEdge = new LeadingEdgeData(); }

        private const double D2R = Math.PI / 180.0;

        private static double Entropy(double cp, double R, double T, double P) { return cp * Math.Log(T / 298.15) - R * Math.Log(P / 101325.0); }

        public void Calculate()
        {
            aerodynamics a = Aero; geometry g = Geom;
            double R = Props.R, T0 = a.Tt0, P0 = a.Pt0, m = a.MFlow, omega = a.Rpm * 2.0 * Math.PI / 60.0;
            double cp = Props.Cp(T0), gam = cp / (cp - R);
            double tau = Math.Pow(a.PR, (gam - 1.0) / gam);
            cp = Props.Cp(0.5 * (T0 + T0 * (1 + (tau - 1) / 0.8))); gam = cp / (cp - R); tau = Math.Pow(a.PR, (gam - 1.0) / gam);
            double ex = gam / (gam - 1.0), a01 = Math.Sqrt(gam * R * T0), rho0 = P0 / (R * T0), Q0 = m / rho0;
            double dhIs = cp * T0 * (tau - 1.0), Ns0 = omega * Math.Sqrt(Q0) / Math.Pow(dhIs, 0.75);

            // Stage efficiency: user isentropic, user polytropic, or a specific-speed correlation.
            double etaIs;
            if (a.EtaPolyOpt)
                etaIs = (tau - 1.0) / (Math.Pow(a.PR, (gam - 1.0) / (gam * a.EtaPolyUser)) - 1.0);
            else if (a.EtaCorrelOpt)
                etaIs = Math.Max(0.5, Math.Min(0.9, 0.87 - 0.35 * (Ns0 - 0.75) * (Ns0 - 0.75) - (a.EtaCorrel == 0 ? 0 : 0.01)));
            else
                etaIs = a.EtaIsenUser;
            double dh0 = dhIs / etaIs, T05 = T0 + dh0 / cp;
            double etaImp = a.EtaIsenImpOpt ? a.EtaIsenImpUser : Math.Min(0.97, etaIs + 0.07);
            double P05 = P0 * Math.Pow(1.0 + etaImp * dh0 / (cp * T0), ex);
            double PIF = a.PIFOpt ? a.PIFUser : 1.04;

            // Leading edge: hub diameter given, shroud diameter given or chosen for the least shroud
            // relative velocity; preswirl as a fraction of the rms blade speed in a free vortex.
            double r3h = 0.5 * g.D3Hub, grad = a.MerVelGradIn;
            Func<double, double[]> le = r3s =>
            {
                double A = Math.PI * (r3s * r3s - r3h * r3h), rrms = Math.Sqrt(0.5 * (r3s * r3s + r3h * r3h));
                double vw = a.Preswirl == 0 ? 0.0 : a.VwRatioIn * omega * rrms, vm = m / (rho0 * A), T = T0, rho = rho0;
                for (int i = 0; i < 50; i++)
                {
                    T = T0 - (vm * vm + vw * vw) / (2 * cp); rho = P0 * Math.Pow(T / T0, ex) / (R * T);
                    vm = 0.5 * (vm + m / (rho * A));
                }
                double vmS = vm * (1 + 0.5 * grad), vwS = vw * rrms / r3s, wS = Math.Sqrt(vmS * vmS + Math.Pow(omega * r3s - vwS, 2));
                return new[] { wS, vm, vw, T, rho, A, rrms };
            };
            double r3sUser = 0.5 * g.D3Shr, r3s = r3sUser;
            if (g.ShrOpt == 0)
            {
                double best = double.MaxValue;
                for (double r = r3h * 1.2 + 0.001; r < r3h * 8 + 0.2; r *= 1.01)
                {
                    double wS = le(r)[0];
                    if (wS < best) { best = wS; r3s = r; }
                }
            }
            double[] L3 = le(r3s);
            double Vm3 = L3[1], Vw3 = L3[2], T3 = L3[3], rho3 = L3[4], A3 = L3[5], r3rms = L3[6], a3 = Math.Sqrt(gam * R * T3), P3 = rho3 * R * T3;
            Action<LEStation, double, double> station = (st, r, vmf) =>
            {
                double vw = Vw3 * r3rms / r, vm = Vm3 * vmf, u = omega * r, w = Math.Sqrt(vm * vm + (u - vw) * (u - vw));
                st.D = (float)(2 * r); st.Vw = (float)vw; st.Vm = (float)vm; st.V = (float)Math.Sqrt(vm * vm + vw * vw); st.M = (float)(st.V / a3);
                st.Mrel = (float)(w / a3); st.Beta = (float)(Math.Atan2(u - vw, vm) / D2R);
                st.Deviation = a.IncShr; st.BetaBlade = st.Beta + a.IncShr;
                st.H0 = (float)(cp * T0); st.S = (float)Entropy(cp, R, T3, P3);
            };
            station(LeadingEdge.Hub, r3h, 1 - 0.5 * grad); station(LeadingEdge.RMS, r3rms, 1.0); station(LeadingEdge.Shr, r3s, 1 + 0.5 * grad);
            if (g.ShrOpt != 0) { LeadingEdge.Shr.BetaBlade = g.Beta3Shr; LeadingEdge.Shr.Deviation = LeadingEdge.Shr.BetaBlade - LeadingEdge.Shr.Beta; }
            LeadingEdge.MerVelGrad = (float)grad; LeadingEdge.VwRatio = (float)(Vw3 / (omega * r3rms));
            double W3s = Math.Sqrt(Math.Pow(LeadingEdge.Shr.Vm, 2) + Math.Pow(omega * r3s - LeadingEdge.Shr.Vw, 2));

            // Exit: slip, backsweep and the relative velocity ratio W5/W3shroud fix the triangle; the
            // Euler equation fixes the tip speed.
            int Z = g.NMain + g.NSplit;
            double b5 = Math.Abs(g.Beta5) * D2R, t5 = Math.Tan(b5);
            double sigma = 1.0 - Math.Sqrt(Math.Cos(b5)) / Math.Pow(Math.Max(1, Z), 0.7);
            double W5 = a.RelVelRatio * W3s, U5 = Math.Sqrt(dh0 / PIF / sigma), Vm5 = 0, Vw5 = 0;
            for (int it = 0; it < 200; it++)
            {
                // W5^2 = Vm5^2 + (U5 (1 - sigma) + Vm5 tan b5)^2, solved for Vm5.
                double c = U5 * (1 - sigma), A = 1 + t5 * t5, B = 2 * c * t5, C = c * c - W5 * W5;
                double disc = B * B - 4 * A * C;
                Vm5 = disc > 0 ? (-B + Math.Sqrt(disc)) / (2 * A) : 0.1 * U5;
                if (Vm5 <= 0) Vm5 = 0.1 * U5;
                Vw5 = U5 * sigma - Vm5 * t5;
                double next = (dh0 / PIF + omega * r3rms * Vw3) / Vw5;
                if (Math.Abs(next - U5) < 1e-7 * U5) { U5 = next; break; }
                U5 = 0.5 * (U5 + next);
            }
            double V5 = Math.Sqrt(Vm5 * Vm5 + Vw5 * Vw5), T5 = T05 - V5 * V5 / (2 * cp), P5 = P05 * Math.Pow(T5 / T05, ex), rho5 = P5 / (R * T5);
            double D5 = 2 * U5 / omega, B5 = m / (rho5 * Vm5 * Math.PI * D5 * 0.95), a5 = Math.Sqrt(gam * R * T5);
            W5 = Math.Sqrt(Vm5 * Vm5 + (U5 - Vw5) * (U5 - Vw5));

            a.EtaIsen = (float)etaIs; a.EtaPoly = (float)(Math.Log(tau) / Math.Log(1 + (tau - 1) / etaIs));
            a.EtaIsenImp = (float)etaImp;
            double tauImp = Math.Pow(P05 / P0, 1 / ex);
            a.EtaPolyImp = (float)(Math.Log(tauImp) / Math.Log(T05 / T0));
            a.PIF = (float)PIF; a.GammaMean = (float)gam; a.P05rms = (float)P05; a.P5rms = (float)P5; a.T05rms = (float)T05; a.H05 = (float)(cp * T05);
            a.S5 = (float)Entropy(cp, R, T5, P5); a.U5 = (float)U5; a.MachU5 = (float)(U5 / a01); a.M5rms = (float)(V5 / a5);
            a.W5rms = (float)W5; a.V5rms = (float)V5; a.Alpha5rms = (float)(Math.Atan2(Vw5, Vm5) / D2R); a.Beta5rms = (float)(-Math.Atan2(U5 - Vw5, Vm5) / D2R);
            a.RelVelRatioMod = (float)(W5 / W3s); a.Ns = (float)Ns0; a.SzrFlowCoeff = (float)(Q0 / (U5 * D5 * D5)); a.Loading = (float)(dh0 / (U5 * U5));
            a.Power = (float)(m * dh0);
            double mu = Props.Mu > 0 ? Props.Mu : 1.8e-5;
            a.Reb5 = (float)(rho5 * W5 * B5 / mu); a.Red5 = (float)(rho0 * U5 * D5 / mu);

            // Choking: throat and annulus areas against the sonic area in the relative frame.
            double T0rel = T3 + W3s * W3s / (2 * cp), rhoStar = rho3 * Math.Pow(2 / (gam + 1) * T0rel / T3, 1 / (gam - 1));
            double aStar = Math.Sqrt(2 * gam * R * T0rel / (gam + 1)), Astar = m / (rhoStar * aStar);
            double throat = A3 * Math.Cos(LeadingEdge.RMS.BetaBlade * D2R) - g.NMain * 0.5 * (g.ThkHub + g.ThkShr) * (r3s - r3h);
            g.ThroatArea = (float)throat; a.ChkRatio = (float)(throat / Astar); a.AnChkRatio = (float)(A3 / Astar);
            PhiWarning = a.SzrFlowCoeff > 0.22f; NsWarning = Ns0 > 1.5;

            g.D5 = (float)D5; g.B5 = (float)B5; g.ClearRatio = g.ClearOpt ? (float)(g.Clearance / B5) : g.ClearRatioIn; g.LEInclination = g.LEInclination;
            BuildGeometry(g, r3h, r3s, 0.5 * D5, B5, LeadingEdge.Hub.BetaBlade, LeadingEdge.Shr.BetaBlade, g.Beta5);
        }

        /// <summary>Meridional channel (X axial, Y radius): axial inlet, quartic Bezier passage turning to
        /// radial, radial outlet; blade wrap and shroud blade-angle curves over the meridional fraction.</summary>
        private void BuildGeometry(geometry g, double r3h, double r3s, double r5, double B5, double betaHub, double betaShr, double beta5)
        {
            double L = g.ImpLengthOpt ? g.ImpLength * 2 * r5 : 0.7 * (r3s - r3h) + B5 + 0.2 * r5;
            float h = (float)r3h, s = (float)r3s, R5 = (float)r5, l = (float)L, b = (float)B5;
            float xs = (float)(g.ShrLELoc * (r3s - r3h) * Math.Tan(g.LEInclination * D2R));
            g.HubCtrl = new[] { new PointF(0, h), new PointF(0.45f * l, h), new PointF(l, h + 0.2f * (R5 - h)), new PointF(l, h + 0.6f * (R5 - h)), new PointF(l, R5) };
            g.ShrCtrl = new[] { new PointF(xs, s), new PointF(xs + 0.4f * (l - b - xs), s), new PointF(l - b, s + 0.15f * (R5 - s)), new PointF(l - b, s + 0.6f * (R5 - s)), new PointF(l - b, R5) };
            g.HubCtrlBspline = (PointF[])g.HubCtrl.Clone(); g.ShrCtrlBspline = (PointF[])g.ShrCtrl.Clone();
            Func<PointF, float, PointF[]> inlet = (p, dx) => new[] { new PointF(p.X - dx, p.Y), new PointF(p.X - 2 * dx / 3, p.Y), new PointF(p.X - dx / 3, p.Y), p };
            g.HubInCtrl = inlet(g.HubCtrl[0], 0.5f * l); g.ShrInCtrl = inlet(g.ShrCtrl[0], 0.5f * l + xs);
            g.HubOutCtrl = new[] { g.HubCtrl[4], new PointF(l, 1.2f * R5) }; g.ShrOutCtrl = new[] { g.ShrCtrl[4], new PointF(l - b, 1.2f * R5) };
            g.HubLE = g.HubCtrl[0]; g.ShrLE = g.ShrCtrl[0];
            g.SplitterHubLE = BezierUtils.BezierPt(g.HubCtrl, 0.3); g.SplitterShrLE = BezierUtils.BezierPt(g.ShrCtrl, 0.3);
            g.ShrThetaLE = 0f;
            g.ShrBetaCtrl = new PointF[5]; g.HubThetaCtrl = new PointF[5];
            double theta = 0, rake = g.RakeAngle;
            for (int i = 0; i < 5; i++)
            {
                float f = i / 4f;
                double beta = betaShr + (beta5 - betaShr) * (3 * f * f - 2 * f * f * f);
                g.ShrBetaCtrl[i] = new PointF(100f * f, (float)beta);
                if (i > 0)
                {
                    PointF p0 = BezierUtils.BezierPt(g.HubCtrl, (i - 1) / 4.0), p1 = BezierUtils.BezierPt(g.HubCtrl, i / 4.0);
                    double dm = Math.Sqrt(Math.Pow(p1.X - p0.X, 2) + Math.Pow(p1.Y - p0.Y, 2)), fm = (i - 0.5) / 4.0;
                    double bh = betaHub + (beta5 - betaHub) * (3 * fm * fm - 2 * fm * fm * fm);
                    theta += Math.Tan(bh * D2R) * dm / (0.5 * (p0.Y + p1.Y)) / D2R;
                }
                g.HubThetaCtrl[i] = new PointF(100f * f, (float)(theta + (i == 4 ? rake : 0)));
            }
            LeanWarning = Math.Abs(theta) > 180;
        }
    }
}
