// Stand-in for the outside RTDCore library: a radial-inflow turbine meanline. Station 1 is the
// nozzle inlet, 2 the rotor inlet, 3 the rotor exit. Work is the stage efficiency times the
// isentropic drop of the expansion ratio; the Euler equation, continuity and the velocity
// triangles then give the rotor inlet and exit flow, the geometry and the loss split.
using System;
using System.Drawing;
using Melmedex.TurboSystem.VistaCommonTools;

namespace Melmedex.TurboSystem.RTDCore
{
    public class aerodynamics
    {
        // Inputs (K, Pa, kg/s, rev/min, degrees, J/kg/K).
        internal float T01, P01, MassFlow, ExpRatio, Rpm, SpeedRatio, EtaUser, AFR, CpUser, RUser, Alpha2User, Beta2User, Alpha3User, Beta3User, EtaNozzle;
        internal bool RelativeInlet, RelativeExit, ZeroBetaInlet, AirOpt, AFROpt, FixedOpt, EtaUserOpt;
        internal int EtaCorrel;

        // Results.
        public float Mach2, MachRel2, U2, V2, W2, Vw2, Vr2, Alpha2, Beta2;
        public float Mach3rms, MachRel3shroud, U3shroud, V3rms, W3shroud, Vw3rms, Vax3rms, Alpha3, Beta3shroud, Beta3, Beta3hub;
        public float CpMean, GammaMean, RelVelRatShroud, FlowCoeff, ExpRatioTs, OvrChkRatio, MrootToverP, Power, Reaction, SpeedRatioStatic, Loading, Ns;
        public float T2, P2, P02, T3rms, T03, P3rms, P03, EtaStageTT, EtaStageTS, EtaImpTT, EtaImpTS;
        public float FricLoss, LoadLoss, ClearLoss, IncLoss, ExitLoss, TotalLoss, NozChkRatio;

        public aerodynamics(float stagTemp, float stagPressure, float massFlow, float expRatio, float omega, float speedRatio, float etaUser, float afr,
            float cpUser, float rUser, bool relativeInlet, float alpha2User, float beta2User, bool relativeExit, float alpha3User, float beta3User,
            bool zeroBetaInlet, bool siUnits, bool airOpt, bool AFROpt, bool fixedOpt, bool choke, bool etaUserOpt, int etaCorrel, float etaNozzle)
        {
            T01 = stagTemp; P01 = stagPressure; MassFlow = massFlow; ExpRatio = expRatio; Rpm = omega; SpeedRatio = speedRatio; EtaUser = etaUser;
            AFR = afr; CpUser = cpUser; RUser = rUser; RelativeInlet = relativeInlet; Alpha2User = alpha2User; Beta2User = beta2User;
            RelativeExit = relativeExit; Alpha3User = alpha3User; Beta3User = beta3User; ZeroBetaInlet = zeroBetaInlet; AirOpt = airOpt;
            this.AFROpt = AFROpt; FixedOpt = fixedOpt; EtaUserOpt = etaUserOpt; EtaCorrel = etaCorrel; EtaNozzle = etaNozzle;
        }
    }

    public class geometry
    {
        internal float ShroudRatio, HubRatio, Blockage, LengthUser, Thickness, ClearUser, ClearRatioUser, Roughness;
        internal int Blades, NSpan, SpanwiseDist;
        internal bool ClearUserOpt, LengthOpt;

        // Results (metres, degrees).
        public float R2, H2, R3hub, R3shroud, R3rms, ImpellerLength, ClearRatio, NozExitDiameter, NozVlessRatio, NozThtArea, HubImpThk, ShrImpThk;
        public PointF[] Hub, Shr, HubInCtrl, ShrInCtrl, HubCtrl, ShrCtrl, HubOutCtrl, ShrOutCtrl;
        public adef[] SpanAngCurve;
        public mdef[] SpanMerCurve;

        public geometry(float shroudRatio, float hubRatio, float blockageFactor, int impellerNumber, float impellerLengthUser, float impellerThickness,
            int nSpan, float clearUser, float clearRatioUser, bool clearUserOpt, float roughness, bool impellerLengthOpt, int spanwiseDist)
        {
            ShroudRatio = shroudRatio; HubRatio = hubRatio; Blockage = blockageFactor; Blades = impellerNumber; LengthUser = impellerLengthUser;
            Thickness = impellerThickness; NSpan = Math.Max(2, nSpan); ClearUser = clearUser; ClearRatioUser = clearRatioUser;
            ClearUserOpt = clearUserOpt; Roughness = roughness; LengthOpt = impellerLengthOpt; SpanwiseDist = spanwiseDist;
        }
    }

    public class Turbine
    {
        public aerodynamics Aero { get; private set; }
        public geometry Geom { get; private set; }
        /// <summary>Set when the wrap matching did not converge (the blade lean may be poor).</summary>
        public bool LeanWarning { get; private set; }

        public Turbine(aerodynamics aero, geometry geom) { Aero = aero; Geom = geom; }

        private double Cp(double T)
        {
            if (Aero.FixedOpt) return Aero.CpUser;
            double cp = 1002.5 + 0.11 * Math.Max(0.0, T - 300.0);
            return Aero.AFROpt && Aero.AFR > 0 ? cp + 3600.0 / Aero.AFR : cp;
        }

        private double Rgas { get { return Aero.FixedOpt ? Aero.RUser : (Aero.AFROpt && Aero.AFR > 0 ? 287.05 + 10.0 / Aero.AFR : 287.05); } }

        public void Calculate()
        {
            aerodynamics a = Aero; geometry g = Geom;
            double d2r = Math.PI / 180.0, omega = a.Rpm * 2.0 * Math.PI / 60.0, m = a.MassFlow, T01 = a.T01, P01 = a.P01, R = Rgas;

            // Gas properties at the mean of inlet and exit temperature (two passes).
            double cp = Cp(T01), gam = cp / (cp - R), dhIs = 0, P3 = P01 / a.ExpRatio;
            for (int pass = 0; pass < 2; pass++)
            {
                dhIs = cp * T01 * (1.0 - Math.Pow(1.0 / a.ExpRatio, (gam - 1.0) / gam));
                cp = Cp(T01 - 0.5 * dhIs / cp);
                gam = cp / (cp - R);
            }
            double C0 = Math.Sqrt(2.0 * dhIs), ex = gam / (gam - 1.0);

            // Stage total-to-static efficiency: the user value or a speed-ratio correlation.
            double nu = a.SpeedRatio;
            double etaTs = a.EtaUserOpt ? a.EtaUser : Math.Max(0.3, Math.Min(0.92, (a.EtaCorrel == 0 ? 0.88 : 0.86) - 1.5 * (nu - 0.7) * (nu - 0.7)));
            double w = etaTs * dhIs;

            double U2 = nu * C0, R2 = U2 / omega;
            double R3s = g.ShroudRatio * R2, R3h = g.HubRatio * R3s, R3rms = Math.Sqrt(0.5 * (R3s * R3s + R3h * R3h));
            double A3 = Math.PI * (R3s * R3s - R3h * R3h) * (1.0 - g.Blockage);

            // Exit: continuity with the exit swirl of the chosen angle.
            double T03 = T01 - w / cp, Vax3 = 0.3 * U2, Vw3 = 0, T3 = T03, rho3 = P3 / (R * T3);
            for (int it = 0; it < 200; it++)
            {
                double U3 = omega * R3rms;
                Vw3 = a.RelativeExit ? U3 - Vax3 * Math.Tan(a.Beta3User * d2r) : Vax3 * Math.Tan(a.Alpha3User * d2r);
                T3 = T03 - (Vax3 * Vax3 + Vw3 * Vw3) / (2.0 * cp);
                rho3 = P3 / (R * T3);
                double next = m / (rho3 * A3);
                if (Math.Abs(next - Vax3) < 1e-6 * (1 + Vax3)) { Vax3 = next; break; }
                Vax3 = 0.5 * (Vax3 + next);
            }

            // Rotor inlet: the Euler equation fixes the inlet swirl; with zero inlet blade angle the
            // tip speed is what matches the work instead.
            double U3rms = omega * R3rms;
            if (a.ZeroBetaInlet)
            {
                double k = R3rms / R2 * Vw3;
                U2 = 0.5 * (k + Math.Sqrt(k * k + 4.0 * w));
                R2 = U2 / omega;
                R3s = g.ShroudRatio * R2; R3h = g.HubRatio * R3s; R3rms = Math.Sqrt(0.5 * (R3s * R3s + R3h * R3h)); U3rms = omega * R3rms;
            }
            double Vw2 = (w + U3rms * Vw3) / U2, Vr2;
            if (a.ZeroBetaInlet || (a.RelativeInlet && Math.Abs(a.Beta2User) < 0.5)) Vr2 = Vax3 * R3rms / R2 * 1.2;
            else if (a.RelativeInlet) Vr2 = (Vw2 - U2) / Math.Tan(a.Beta2User * d2r);
            else Vr2 = Vw2 / Math.Tan(a.Alpha2User * d2r);
            Vr2 = Math.Abs(Vr2);
            double V2 = Math.Sqrt(Vw2 * Vw2 + Vr2 * Vr2), T2 = T01 - V2 * V2 / (2.0 * cp);
            double T2s = T01 - (T01 - T2) / Math.Max(0.5, Math.Min(1.0, a.EtaNozzle));
            double P2 = P01 * Math.Pow(T2s / T01, ex), P02 = P2 * Math.Pow(T01 / T2, ex), rho2 = P2 / (R * T2);
            double H2 = m / (rho2 * Vr2 * 2.0 * Math.PI * R2 * (1.0 - g.Blockage));
            double a2 = Math.Sqrt(gam * R * T2), a3 = Math.Sqrt(gam * R * T3);
            double W2 = Math.Sqrt((Vw2 - U2) * (Vw2 - U2) + Vr2 * Vr2);

            double V3 = Math.Sqrt(Vax3 * Vax3 + Vw3 * Vw3), U3s = omega * R3s, U3h = omega * R3h;
            double W3s = Math.Sqrt(Vax3 * Vax3 + (U3s - Vw3) * (U3s - Vw3));
            double P03 = P3 * Math.Pow(T03 / T3, ex);
            double etaTt = w / (cp * T01 * (1.0 - Math.Pow(P03 / P01, 1.0 / ex)));

            a.U2 = (float)U2; a.V2 = (float)V2; a.W2 = (float)W2; a.Vw2 = (float)Vw2; a.Vr2 = (float)Vr2;
            a.Alpha2 = (float)(Math.Atan2(Vw2, Vr2) / d2r); a.Beta2 = (float)(Math.Atan2(Vw2 - U2, Vr2) / d2r);
            a.Mach2 = (float)(V2 / a2); a.MachRel2 = (float)(W2 / a2);
            a.U3shroud = (float)U3s; a.V3rms = (float)V3; a.W3shroud = (float)W3s; a.Vw3rms = (float)Vw3; a.Vax3rms = (float)Vax3;
            a.Alpha3 = (float)(Math.Atan2(Vw3, Vax3) / d2r);
            a.Beta3 = (float)(Math.Atan2(U3rms - Vw3, Vax3) / d2r);
            a.Beta3shroud = (float)(Math.Atan2(U3s - Vw3, Vax3) / d2r);
            a.Beta3hub = (float)(Math.Atan2(U3h - Vw3, Vax3) / d2r);
            a.Mach3rms = (float)(V3 / a3); a.MachRel3shroud = (float)(W3s / a3);
            a.CpMean = (float)cp; a.GammaMean = (float)gam; a.RelVelRatShroud = (float)(W3s / W2);
            a.FlowCoeff = (float)(Vax3 / U2); a.ExpRatioTs = (float)(P01 / P3); a.MrootToverP = (float)(m * Math.Sqrt(T01) / P01);
            a.Power = (float)(m * w); a.Reaction = (float)((T2 - T3) / (T01 - T3)); a.Loading = (float)(w / (U2 * U2));
            a.SpeedRatioStatic = (float)(U2 / Math.Sqrt(2.0 * cp * T01 * (1.0 - Math.Pow(P3 / P01, 1.0 / ex))));
            a.Ns = (float)(omega * Math.Sqrt(m / rho3) / Math.Pow(dhIs, 0.75));
            a.T2 = (float)T2; a.P2 = (float)P2; a.P02 = (float)P02; a.T3rms = (float)T3; a.T03 = (float)T03; a.P3rms = (float)P3; a.P03 = (float)P03;
            a.EtaStageTS = (float)etaTs; a.EtaStageTT = (float)etaTt;
            a.EtaImpTS = (float)(w / (cp * T01 * (1.0 - Math.Pow(P3 / P02, 1.0 / ex))));
            a.EtaImpTT = (float)(w / (cp * T01 * (1.0 - Math.Pow(P03 / P02, 1.0 / ex))));
            // Choking: exit relative Mach number at the shroud and the nozzle exit Mach number.
            a.OvrChkRatio = (float)(W3s / a3); a.NozChkRatio = (float)(V2 * R2 / (R2 + 0.1 * R2) / a2);

            // Geometry.
            double L = g.LengthOpt ? g.LengthUser * 2.0 * R2 : 1.5 * (R2 - R3h) * 0.6 + 0.5 * (R3s - R3h);
            double clear = g.ClearUserOpt ? g.ClearUser : g.ClearRatioUser * H2;
            g.R2 = (float)R2; g.H2 = (float)H2; g.R3hub = (float)R3h; g.R3shroud = (float)R3s; g.R3rms = (float)R3rms;
            g.ImpellerLength = (float)L; g.ClearRatio = (float)(clear / H2);
            double gap = 0.1 * R2, Rn = R2 + gap, Vwn = Vw2 * R2 / Rn, Vrn = Vr2 * R2 / Rn, Tn = T01 - (Vwn * Vwn + Vrn * Vrn) / (2.0 * cp);
            double rhoN = P01 * Math.Pow(Tn / T01, ex) / (R * Tn);
            g.NozExitDiameter = (float)(2.0 * Rn); g.NozVlessRatio = (float)gap;
            g.NozThtArea = (float)(m / (rhoN * Math.Sqrt(Vwn * Vwn + Vrn * Vrn)));
            g.ShrImpThk = g.Thickness; g.HubImpThk = 1.5f * g.Thickness;
            BuildCurves(g, R2, H2, R3h, R3s, L, omega, Vax3, Vw3);

            // Loss split of the total-to-static loss, as fractions of the isentropic drop.
            double exitL = 0.5 * V3 * V3 / dhIs;
            double Vw2opt = U2 * (1.0 - 0.63 * Math.PI / (2.0 * Math.Max(1, g.Blades)));
            double inc = 0.5 * (Vw2 - Vw2opt) * (Vw2 - Vw2opt);
            double Dh = 2.0 * H2 * (R3s - R3h) / (H2 + R3s - R3h);
            double fric = (0.004 + 0.1 * g.Roughness / Math.Max(1e-6, Dh)) * L / Math.Max(1e-6, Dh) * 0.5 * (W2 * W2 + W3s * W3s) * 0.5;
            double load = 0.05 * w * w / (U2 * U2);
            double clr = 0.4 * w * clear / (0.5 * (H2 + R3s - R3h));
            double internalL = Math.Max(0.0, 1.0 - etaTs - exitL), raw = inc + fric + load + clr;
            double s = raw > 0 ? internalL / (raw / dhIs) : 0;
            a.IncLoss = (float)(s * inc / dhIs); a.FricLoss = (float)(s * fric / dhIs); a.LoadLoss = (float)(s * load / dhIs); a.ClearLoss = (float)(s * clr / dhIs);
            a.ExitLoss = (float)exitL; a.TotalLoss = (float)(1.0 - etaTs);
        }

        /// <summary>Hub and shroud: radial inlet, quarter-ellipse blade passage, axial exit; the blade
        /// angle rises from zero (radial fibre) at the LE to the exit relative flow angle at the TE.</summary>
        private void BuildCurves(geometry g, double R2, double H2, double R3h, double R3s, double L, double omega, double Vax3, double Vw3)
        {
            float r2 = (float)R2, h2 = (float)H2, l = (float)L, exitLen = (float)(0.5 * (R3s - R3h));
            Func<double, double, float, Func<double, PointF>> blade = (x0, r3, sign) => t =>
                new PointF((float)(x0 + (L - x0) * (1.0 - Math.Cos(t * Math.PI / 2))), (float)(R2 - (R2 - r3) * Math.Sin(t * Math.PI / 2)));
            var hubC = blade(0.0, R3h, 1f); var shrC = blade(H2, R3s, 1f);
            Func<Func<double, PointF>, float, float, PointF[]> seven = (c, x0, r3) => new[] {
                new PointF(x0, 1.15f * r2), c(0), c(0.25), c(0.5), c(0.75), c(1), new PointF(l + exitLen, r3) };
            g.Hub = seven(hubC, 0f, (float)R3h); g.Shr = seven(shrC, h2, (float)R3s);
            g.HubInCtrl = new[] { g.Hub[0], g.Hub[1] }; g.ShrInCtrl = new[] { g.Shr[0], g.Shr[1] };
            const float k = 0.5523f;
            g.HubCtrl = new[] { new PointF(0, r2), new PointF(0, r2 - k * (r2 - (float)R3h)), new PointF(l - k * l, (float)R3h), new PointF(l, (float)R3h) };
            g.ShrCtrl = new[] { new PointF(h2, r2), new PointF(h2, r2 - k * (r2 - (float)R3s)), new PointF(l - k * (l - h2), (float)R3s), new PointF(l, (float)R3s) };
            Func<PointF, PointF, PointF[]> line = (p, q) => new[] { p, new PointF(p.X + (q.X - p.X) / 3, p.Y + (q.Y - p.Y) / 3), new PointF(p.X + 2 * (q.X - p.X) / 3, p.Y + 2 * (q.Y - p.Y) / 3), q };
            g.HubOutCtrl = line(g.Hub[5], g.Hub[6]); g.ShrOutCtrl = line(g.Shr[5], g.Shr[6]);

            int n = g.NSpan;
            g.SpanMerCurve = new mdef[n]; g.SpanAngCurve = new adef[n];
            LeanWarning = false;
            for (int i = 0; i < n; i++)
            {
                double f = i / (double)(n - 1);
                var curve = new mdef(t => { PointF p = hubC(t), q = shrC(t); return new PointF((float)(p.X + f * (q.X - p.X)), (float)(p.Y + f * (q.Y - p.Y))); });
                g.SpanMerCurve[i] = curve;
                PointF te = curve.GetPtsOnCurve(2)[1];
                double beta3 = Math.Atan2(omega * te.Y - Vw3, Vax3);
                var ang = new adef();
                PointF[] pts = curve.GetPtsOnCurve(5);
                double theta = 0;
                for (int j = 0; j < 5; j++)
                {
                    double mf = j / 4.0, beta = beta3 * mf * mf;
                    if (j > 0)
                    {
                        double dm = Math.Sqrt(Math.Pow(pts[j].X - pts[j - 1].X, 2) + Math.Pow(pts[j].Y - pts[j - 1].Y, 2));
                        double bMid = beta3 * Math.Pow((j - 0.5) / 4.0, 2);
                        theta += Math.Tan(bMid) * dm / (0.5 * (pts[j].Y + pts[j - 1].Y));
                    }
                    ang.Beta[j] = (float)(beta * 180.0 / Math.PI);
                    ang.Theta[j] = (float)(theta * 180.0 / Math.PI);
                }
                if (Math.Abs(ang.Theta[4]) > 180f) LeanWarning = true;
                g.SpanAngCurve[i] = ang;
            }
        }
    }
}
