using System;
using System.Drawing;
using System.Linq;
using Melmedex.TurboSystem.CPDCore;
using Melmedex.TurboSystem.VistaCommonTools;
using Xunit;
using static Melmedex.TurboSystem.VistaCommonTools.VistaCPDOptionTypes;

// Runs the meanline core the way 005 VistaCPDBladeDesign.Update does, on the defaults of its
// specs: 1450 rev/min, 1000 kg/m^3, 280 m^3/h, 20 m, inlet angle 90, 6 vanes, exit angle 22.5.
public class MeanlineTests
{
    const float g = 9.81f;

    static impeller Impeller(float volflow = 280, float head = 20, TipDiamType d2Opt = TipDiamType.OUTPUTHEADCOEFFUSER,
        float d2User = 280, ShrLEBetaType shrOpt = ShrLEBetaType.UserDefined, float incShr = 0,
        HubLEBetaType hubOpt = HubLEBetaType.INPUTHUBMEANANGLES, float rakeUser = 0)
    {
        var aero = new impellerAero(1450, 1000, volflow, head, 90, 1.10f, true, 0.874f, 0.97f, 0.948f, 0.804f);
        var geom = new impellerGeom(d2Opt, 0.46f, d2User, 6, 1.1f, 1.5f, 0.03f, shrOpt, incShr, 16, 22.5f, 10, 30,
            hubOpt, 27, 19, rakeUser);
        var imp = new impeller(aero, geom);
        imp.Meanline();
        return imp;
    }

    static impellerGeom G(impeller i) { return (impellerGeom)i.Geom; }
    static impellerAero A(impeller i) { return (impellerAero)i.Aero; }

    static float Dist(PointF a, PointF b) { return (float)Math.Sqrt((a.X - b.X) * (a.X - b.X) + (a.Y - b.Y) * (a.Y - b.Y)); }

    [Fact]
    public void ImpellerOnDefaultsMeetsItsDuty()
    {
        var imp = Impeller();
        impellerGeom geom = G(imp);
        impellerAero aero = A(imp);

        // Head coefficient psi = g*H/U2^2 with U2 = omega*D2/2; the default option sizes D2 from it.
        float u2 = (float)(1450 * 2 * Math.PI / 60) * geom.D2 / 2;
        Assert.Equal(u2, aero.U2, 3);
        Assert.Equal(g * 20 / (u2 * u2), aero.HeadCoeff, 4);
        Assert.Equal(0.46f, aero.HeadCoeff, 4);
        Assert.InRange(geom.D2, 0.2f, 0.35f);
        Assert.True(geom.DEye < geom.D2 && geom.D1Hub < geom.D1 && geom.D1 < geom.D1Shr);
        // Shaft power is the hydraulic power over the pump efficiency, which is the product of the parts.
        Assert.Equal(aero.VolEff * aero.HydEff * aero.MechEff, aero.PumpEff, 5);
        Assert.Equal(1000 * g * 20 * 280 / 3600f / aero.VolEff / aero.PumpEff, aero.PowShaft, 0);
        // Euler: the whirl Cu2 does the head over the hydraulic efficiency (no inlet whirl at 90 degrees).
        Assert.Equal(g * 20 / aero.HydEff, aero.U2 * aero.Cu2, 2);
        Assert.InRange(geom.Rake, -0.01f, 0.01f);
        Assert.True(aero.NPSHr > 0 && aero.NPSHr < 20);
    }

    [Fact]
    public void VoluteOnTheDefaultImpellerGrowsWithSectionAngle()
    {
        var imp = Impeller();
        impellerGeom ig = G(imp);
        // As 005 hands it over: radius, width and thickness in mm, the exit whirl Cu2.
        var geom = new voluteGeom(0.5f * ig.D2 * 1000, ig.B2 * 1000, ig.Thk * 1000, 14, ig.Theta2, 9, true, false, 0.7f, false, 200, false, 250);
        new volute(new voluteAero(280, A(imp).Cu2), geom).Meanline();

        Assert.Equal(9, geom.A.Count);
        Assert.Equal(0f, geom.A[0]);
        for (int i = 1; i < 9; i++)
        {
            Assert.True(geom.A[i] > geom.A[i - 1], "area at section " + i);
            Assert.True(geom.Router[i] > geom.Router[i - 1], "outer radius at section " + i);
        }
        Assert.True(geom.R3 > geom.R2 && geom.B3 > geom.B2);
        // Without user values the exit diffuser has twice the last section's area.
        Assert.Equal(2 * geom.A[8], geom.AreaDiff * 4 / Math.PI, 6);
        Assert.InRange(geom.ThetaDiff, 0f, 15f);
    }

    [Fact]
    public void RectangularVoluteKeepsItsAspectRatioOrTheInletWidth()
    {
        var imp = Impeller();
        impellerGeom ig = G(imp);
        var geom = new voluteGeom(0.5f * ig.D2 * 1000, ig.B2 * 1000, ig.Thk * 1000, 14, ig.Theta2, 9, false, true, 0.7f, false, 200, false, 250);
        new volute(new voluteAero(280, A(imp).Cu2), geom).Meanline();

        for (int i = 1; i < 9; i++)
        {
            Assert.Equal(geom.Width[i] * geom.Height[i], geom.A[i], 7);
            Assert.True(geom.A[i] > geom.A[i - 1]);
            Assert.True(geom.Width[i] >= geom.B3 - 1e-6);
            if (geom.Width[i] > geom.B3)
                Assert.Equal(0.7f, geom.Height[i] / geom.Width[i], 4);
        }
    }

    [Fact]
    public void UserTipDiameterIsKeptAndGivesTheCorrelatedSlipBack()
    {
        // Corr sizes D2 from the slip factor Ks; User with that D2 must find the same Ks.
        var corr = Impeller(d2Opt: TipDiamType.KerronyStanitz);
        var user = Impeller(d2Opt: TipDiamType.USER, d2User: G(corr).D2 * 1000);

        Assert.Equal(G(corr).D2, G(user).D2, 5);
        Assert.Equal(A(corr).Ks, A(user).Ks, 3);
        Assert.Equal(0.25f, G(Impeller(d2Opt: TipDiamType.USER, d2User: 250)).D2, 6);
    }

    [Theory]
    [InlineData(HubLEBetaType.COT)]
    [InlineData(HubLEBetaType.COS)]
    public void HubAnglesAreMappedFromTheShroud(HubLEBetaType opt)
    {
        impellerGeom geom = G(Impeller(hubOpt: opt));
        Func<float, float, double> rule = opt == HubLEBetaType.COT
            ? (Func<float, float, double>)((d, b) => d * Math.Tan(b * Math.PI / 180))
            : (d, b) => Math.Cos(b * Math.PI / 180) / d;

        Assert.Equal(rule(geom.D1Shr, geom.Beta1BladeShr), rule(geom.D1Hub, geom.Beta1BladeHub), 3);
        Assert.Equal(rule(geom.D1Shr, geom.Beta1BladeShr), rule(geom.D1, geom.Beta1Blade), 3);
    }

    [Fact]
    public void ShroudAngleFromIncidenceFollowsTheFlowAngle()
    {
        var imp = Impeller(shrOpt: ShrLEBetaType.INCIDENCE, incShr: 3);
        Assert.Equal(A(imp).Beta1Shr + 3, G(imp).Beta1BladeShr, 3);
        Assert.Equal(3f, A(imp).IncShr, 3);
    }

    [Theory]
    [InlineData(280, 20)]
    [InlineData(280, 10)]   // the shroud arc reaches the trailing edge itself
    [InlineData(600, 10)]   // both arcs do
    public void LeadingEdgeArcsEndOnTheirRadius(float volflow, float head)
    {
        impellerGeom geom = G(Impeller(volflow, head));
        // Point 0 is the arc centre and point 3 the arc end, on the trailing edge or before a straight run.
        Assert.Equal(geom.RadShrSL, Dist(geom.Shr[0], geom.Shr[3]), 5);
        Assert.Equal(geom.RadHubSL, Dist(geom.Hub[0], geom.Hub[3]), 5);
        Assert.Equal(geom.ShrCtrl[3], geom.Shr[4]);
    }

    [Theory]
    [InlineData(0)]
    [InlineData(5)]
    [InlineData(10)]
    [InlineData(20)]
    public void RakeConvergesToTheUserValue(float rakeUser)
    {
        // The m' and wrap integrals the rake uses, on a line from r=1 to r=4 at 45 degrees:
        // m' = sqrt(2) ln 4, and a constant 45 degree beta curve wraps m' radians.
        var line = new[] { new PointF(0, 1), new PointF(1, 2), new PointF(2, 3), new PointF(3, 4) };
        double mp = BezierUtils.MprimeTE(line, BezierUtils.Bezier_t(line, new PointF(0, 1)), 1);
        Assert.Equal(Math.Sqrt(2) * Math.Log(4), mp, 4);
        Assert.Equal(1.5, BezierUtils.Bezier_CalcX(line, 2.5), 4);
        var beta45 = new[] { new PointF(0, 45), new PointF(0.3f, 45), new PointF(1, 45) };
        Assert.Equal(5 + mp * 180 / Math.PI, BezierUtils.ThetaTE(beta45, mp, 5), 3);

        impellerGeom geom = G(Impeller(rakeUser: rakeUser));
        Assert.InRange(geom.Rake, rakeUser - 0.01f, rakeUser + 0.01f);
        // The leading edges lie on the meridional curves at their diameters.
        Assert.Equal(geom.HubLE.X, BezierUtils.BezierPt(geom.HubCtrl, BezierUtils.Bezier_t(geom.HubCtrl, geom.HubLE)).X, 5);
        Assert.Equal(geom.D1Shr / 2, geom.ShrLE.Y, 6);
    }
}
