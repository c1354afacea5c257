using System;
using System.Drawing;

using Melmedex.TurboSystem.VistaCommonTools;

namespace Melmedex.TurboSystem.CPDCore
{
    internal class impeller : component
    {
        #region Private member variables
        private impellerAero _aero;
        private impellerGeom _geom;

        private bool _leanWarning;

        private const double tolerance = 0.0001;
        private const int iterLimit = 100;
        private const float g = 9.81f;
        #endregion

        internal impeller(impellerAero aero, impellerGeom geom)
            : base(aero, geom)
        {
            _aero = (impellerAero)aero;
            _geom = (impellerGeom)geom;

            _leanWarning = false;
        }

        /// <summary>
        /// Completes meanline design of the impeller, placing calculated values in member structures.
        /// </summary>
        internal override void Meanline()
        {
            try
            {
            #region Hydraulic performance predictions
            //Calculate rational speed
            _aero.Omega = (float)(_aero.Speed * 2 * Math.PI / 60);

            //Calculate specific speed using rational speed and volume flow (m^3/hr)
            _aero.Omega_s = _aero.Omega * (float)Math.Sqrt(_aero.Volflow / 3600) / (float)Math.Pow(g * _aero.Head, 0.75);
            
            //Calculate the volumetric, hydraulic, and pump efficiency if required. If user has specified, then those values
            //will be used.
            if (_aero.EffCorrel)
            {
                // Correlated volumetric efficiency is a step: 0.94 below Omega_s 0.7, 0.97 at or
                // above.
                if (_aero.Omega_s < 0.7)
                    _aero.VolEff = (float)0.94;
                else
                    _aero.VolEff = (float)0.97;
            }
            else
                _aero.VolEff = _aero.VolEffUser;

            //Compute the impeller volumetric flow, mass flow, and the flow coefficient
            _aero.QImp = _aero.Volflow / (3600 * _aero.VolEff);
            _aero.Massflow = _aero.Rho * _aero.QImp;
            _aero.QoverN = 60 * _aero.QImp / _aero.Speed;
            
            //Recalculate specific speed using impeller volumetric flow and total head
            _aero.Omega_s = _aero.Omega * (float)Math.Sqrt(_aero.QImp) / (float)Math.Pow(g * _aero.Head, 0.75);

            //Calculate SI and US specific speeds
            _aero.Ns = _aero.Omega_s * 2733.016f;
            _aero.Nq = _aero.Omega_s * 52.919f;
            
            //Compute the efficiencies according to correlation if the user
            //has not specified them
            if (_aero.EffCorrel)
            {
                // Pump efficiency falls off as log10(Omega_s + 0.04) moves away from zero, peaking
                // near Omega_s 0.96, and rises with larger QoverN.
                _aero.PumpEff = (float)((1 - Math.Abs(Math.Pow(Math.Log10(_aero.Omega_s + 0.04), 3))) * (0.93 - 0.03 * Math.Pow(_aero.QoverN, -0.25)));
                _aero.HydEff = (float)(0.945 - 0.017 * Math.Pow(_aero.QoverN, -0.25));
                // Mechanical efficiency is backed out so VolEff*HydEff*MechEff equals PumpEff
                // exactly.
                _aero.MechEff = _aero.PumpEff / (_aero.VolEff * _aero.HydEff);
            }
            else
            {
                _aero.PumpEff = _aero.PumpEffUser;
                _aero.HydEff = _aero.HydEffUser;
                _aero.MechEff = _aero.MechEffUser;
            }
            
            //Approximate the slip factor using Wiesner's formula
            if (_aero.Omega_s > 2.0f)
                _aero.Ks = 0.87f;
            else
                _aero.Ks = 0.1f * _aero.Omega_s * _aero.Omega_s - 0.4f * _aero.Omega_s + 1.27f;

            //The hydraulic power and power at the shaft are important quantities and useful for
            //performing shaft sizing calculations.
            _aero.PowHyd = _aero.Massflow * g * _aero.Head;
            _aero.PowShaft = _aero.PowHyd / _aero.PumpEff;
            #endregion
            #region Initial mechanical parameters
            //Calculate an estimate of the minmium space required for the shaft given the deformation constant and
            //the power at the shaft
            _geom.DShaftMin = _geom.Fmax * (float)Math.Pow(_aero.PowShaft / (1000 * _aero.Speed), 1 / 3.0);

            //An actual user-specified shaft diameter is calculated here, based on its proximity to the minimum shaft
            //diameter (given by Gulich equation).
            _geom.DShaft = _geom.MinDiamFactor * _geom.DShaftMin;

            //Estimate the eye diameter and hub diameters. Recalculate the hub diameter if the hub slope requirement is
            //not met.
            _geom.DEye = (float)(0.74 * Math.Pow(3.69 * _aero.QoverN, 1 / 3.0));
            _geom.DEyeHub = _geom.ShaftDiamRatio * _geom.DShaft;
            #endregion
            #region Calculation of shroud and hub meridional leading edge radii of curvature.
            //Calculate the hub and shroud merdional radii of curvature at the leading edge
            if (_aero.Omega_s < 3)
            {
                _geom.RadHubSL = 0.4f * _geom.DEye * (float)Math.Pow(_aero.Omega_s, 0.6);
                _geom.RadShrSL = _geom.RadHubSL / 2;
            }
            else
            {
                _geom.RadHubSL = 0.37f * _geom.DEye * (float)Math.Pow(_aero.Omega_s, 0.5);
                _geom.RadShrSL = 0.17f * _geom.DEye * (float)Math.Pow(_aero.Omega_s, 0.5);
            }

            //Adjust the hub radius of curvature if it will be in contact with the tangent point
            float val = (_geom.DEye - _geom.DEyeHub) / (2 * (float)Math.Cos(_geom.HubInletDraft * Math.PI / 180));
            if (_geom.RadHubSL < val)
                _geom.RadHubSL = val;
            #endregion
            #region Calculation of skeleton loop based on finite difference techniques.
            //Calculate the shroud leading edge diameter according to the blade angle at the LE
            _geom.D1Shr = 2 * (_geom.DEye / 2 + _geom.RadShrSL * (1 - (float)Math.Cos(_geom.Theta1MerShr * Math.PI / 180)));

            //Estimate the hub leading edge diameter bt interpolating through the Cordier correlation
            float scaleFac = (float)Math.Max(0.0605 * Math.Pow(_aero.Omega_s, 3) - 0.4925 * Math.Pow(_aero.Omega_s, 2) + 1.0124 * _aero.Omega_s + 0.1357, 0);
          
            if (_aero.Omega_s > 1.38)
                scaleFac = 0.7530f;
            
            _geom.D1Hub = scaleFac * _geom.DEyeHub + (1 - scaleFac) * _geom.D1Shr;

            //Calculate the initial mean diameter, and use an iteration to correct
            //the value by computing the areas on the hub and shroud camber lines
            //and using them to interpolate the mean diameter.
            _geom.D1 = 0.5f * (_geom.D1Hub + _geom.D1Shr);

            //Calculate the blade angle at leading edge either using the interpolation
            //in Balje or the incidence angle requirement
            switch(_geom.ShrBeta1Opt)
            {
                //Cordier interpolation when leading edge angle is not user specified
                case VistaCPDOptionTypes.ShrLEBetaType.Corr:
                    _geom.Beta1BladeShr = (float)(22.5);
                    break;
                
                //Specified shroud leading edge angle
                case VistaCPDOptionTypes.ShrLEBetaType.User:
                    _geom.Beta1BladeShr = (float)_geom.Beta1BladeShrUser;
                    break;
            }

            float cBeta1, difCBeta1 = 1, cBeta1Count = 0;
            float cu2, dif;
            float psi;

            // iterate on the shroud LE beta angle since it can be specified or calculated from the incidence, and all calcs are dependent
            while (difCBeta1 >tolerance)
            {
                cBeta1 = _geom.Beta1BladeShr;

                //Calculate blade angle at leading edge by mapping
                switch(_geom.HubBeta1Opt)
                {
                    //Calculate the angle by mapping shroud to hub
                    case VistaCPDOptionTypes.HubLEBetaType.Corr:
                        // Corr keeps D*tan(beta) constant across the leading edge, giving steeper
                        // angles at smaller diameters.
                        _geom.Beta1BladeHub = (float)(Math.Atan(_geom.D1Shr / _geom.D1Hub * Math.Tan(_geom.Beta1BladeShr * Math.PI / 180))) * 180 / (float)Math.PI;
                        _geom.Beta1Blade    = (float)(Math.Atan(_geom.D1Shr / _geom.D1    * Math.Tan(_geom.Beta1BladeShr * Math.PI / 180))) * 180 / (float)Math.PI;
                        break;
                    
                    //Calculate the angle by mapping hub to shroud
                    case VistaCPDOptionTypes.HubLEBetaType.Reverse:
                        // Reverse keeps D*cos(beta) constant; Acos returns NaN if D1Hub or D1
                        // times the cosine exceeds D1Shr.
                        _geom.Beta1BladeHub = (float)(Math.Acos(_geom.D1Hub / _geom.D1Shr * Math.Cos(_geom.Beta1BladeShr * Math.PI / 180))) * 180 / (float)Math.PI;
                        _geom.Beta1Blade    = (float)(Math.Acos(_geom.D1 / _geom.D1Shr * Math.Cos(_geom.Beta1BladeShr * Math.PI / 180))) * 180 / (float)Math.PI;
                        break;

                    //This option does not use mapping, user provides hub and mean LE angles, shroud LE angle
                    //is based on the shroud incidence
                    case VistaCPDOptionTypes.HubLEBetaType.User:
                        _geom.Beta1BladeHub = (float)_geom.Beta1BladeHubUser;
                        _geom.Beta1Blade = (float)_geom.Beta1BladeUser;
                        break;
                }

                //Guess Cu1, Cm1, and the inlet angle Beta1 based on the velocity diagram.
                _aero.Cu1 = (float)0.0;

                //Iterate until the inlet whirl velocity equation converges
                dif = 1.0f;
                int iterCount = 0;
                // Inner loop converges the inlet whirl Cu1, which feeds back into the tip
                // diameter, slip, exit triangle, blade height, meridional layout and inlet area.
                // It starts from Cu1 = 0 and throws after iterLimit passes.
                while (dif > tolerance)
                {
                    cu2 = _aero.Cu1;

                    switch (_geom.D2Opt)
                    {
                        case VistaCPDOptionTypes.TipDiamType.Corr:
                        #region Case 1: Slip factor, head and diameter ratio specified, D2 calculated
                        //Calculate the impeller tip diameter
                        _geom.D2 = _geom.D1 / 2 + (float)Math.Sqrt(Math.Pow(_geom.D1 / 2, 2) + _aero.Ks * (2 / _aero.Omega) * (2 / _aero.Omega * (g * _aero.Head / _aero.HydEff) + _geom.D1 * _aero.Cu1));
                        
                        //Calculate the tip speed
                        _aero.U2 = _geom.D2 / 2 * _aero.Omega;
                        #endregion
                        break;
                        
                        case VistaCPDOptionTypes.TipDiamType.Reverse:
                        #region Case 2: Slip factor and tip diameter specified, head calculated
                        //Calculate the required head coefficient
                        _aero.U2 = (float)Math.Sqrt(g * _aero.Head / _geom.HeadCoeffUser);
                        
                        //Calculate the diameter immediately, based on head coefficient specification
                        _geom.D2 = _aero.U2 / (0.5f * _aero.Omega);
                        
                        //Calculate the actual slip factor that was specified
                        _aero.Ks = _geom.D2 * (_geom.D2 - _geom.D1) / (2f / _aero.Omega * (2f / _aero.Omega * (g * _aero.Head / _aero.HydEff) + _geom.D1 * _aero.Cu1));
                        #endregion
                        break;
                        
                        case VistaCPDOptionTypes.TipDiamType.User:
                        #region case 3: Slip factor and head specified, tip diameter calculated based on user specification
                        //Set the inlet diameter
                        _geom.D2 = _geom.D2User;
                        
                        //Calculate the tip speed given the specified inlet diameter
                        _aero.U2 = _geom.D2 / 2 * _aero.Omega;
                        
                        //Calculate the actual slip factor given the specified head and diameter
                        _aero.Ks = _geom.D2 * (_geom.D2 - _geom.D1) / (2f / _aero.Omega * (2f / _aero.Omega * (g * _aero.Head / _aero.HydEff) + _geom.D1 * _aero.Cu1));
                        #endregion
                        break;
                    }
                    
                    //Calculate slip using model as function of flow coefficient
                    if (_aero.Omega_s < 1.5)
                    {
                        #region Slip factor correlation by Weisner
                        Weisner();
                        #endregion
                    }
                    else
                    {
                        #region Slip factor correlation by Neumann
                        NEL();
                        #endregion
                    }
                    
                    //Comput the impeller exit angles and velocities
                    _aero.Beta2 = (float)(Math.Atan(_aero.Cm2 / (_aero.U2 - _aero.Cu2))) * 180 / (float)Math.PI;
                    _aero.W2 = _aero.Cm2 / (float)Math.Sin(_aero.Beta2 * Math.PI / 180);
                    _aero.C2 = (float)Math.Sqrt(_aero.Cm2 * _aero.Cm2 + _aero.Cu2 * _aero.Cu2);
                    _aero.Alpha2 = (float)Math.Atan(_aero.Cm2 / _aero.Cu2) * 180 / (float)Math.PI;

                    //Compute correction to bond the flow coefficient
                    _geom.Thk = _geom.ThkRatio * _geom.D2;
                    // OC is the open fraction of the exit circumference after subtracting blade
                    // thickness projected at Beta2Blade; it must stay positive or B2 becomes
                    // negative or infinite.
                    _geom.OC = (float)(Math.PI * _geom.D2 - _geom.NumVanes * _geom.Thk / Math.Sin(_geom.Beta2Blade * Math.PI / 180)) / (float)(Math.PI * _geom.D2);

                    //Calculate blade height using the blade blockage approach
                    _geom.B2 = _aero.QImp / (_aero.Cm2 * (float)Math.PI * _geom.D2 * _geom.OC);
                                        
                    //Calculate the theta angle at exit
                    if (_aero.Omega_s < 1)
                        _geom.Theta2 = 0f;
                    else
                        _geom.Theta2 = 25.0f * (_aero.Omega_s - 1);
                    
                    // The shroud exit tilt psi grows linearly with specific speed, zero below
                    // 0.378 and capped at 20 degrees; e.g. Omega_s 1.0 gives 14.35.
                    if (_aero.Omega_s < 0.378)
                        psi = 0;
                    else
                        psi = 23.077f * _aero.Omega_s - 8.723f;
                    
                    if (psi > 20)
                        psi = 20;

                    //Compute the shroud trailing edge control points and coordinates
                    _geom.Shr[4].X = -_geom.B2 * (float)Math.Cos(_geom.Theta2 * Math.PI / 180);
                    _geom.Shr[4].Y = 0.5f * (_geom.D2 + _geom.B2 * (float)Math.Sin(_geom.Theta2 * Math.PI / 180));

                    // iterate on the shroud angles - psi & theta2 - to get a smooth transition on to the cylendrical shroud
                    _geom.Shr[0].Y = 0.5f * _geom.DEye + _geom.RadShrSL;

                    // If the shroud arc from the eye can still reach the trailing edge line at
                    // angle Theta2+psi, a straight run is inserted between the arc end and the
                    // trailing edge; otherwise the arc end sits on the trailing edge.
                    if (_geom.Shr[0].Y < _geom.Shr[4].Y + _geom.RadShrSL * Math.Sin((_geom.Theta2 + psi) * Math.PI / 180))
                    {
                        _geom.Shr[3].Y = 0.5f * _geom.DEye + _geom.RadShrSL * (1 - (float)Math.Sin((_geom.Theta2 + psi) * Math.PI / 180));
                        _geom.Shr[3].X = _geom.Shr[4].X - (_geom.Shr[4].Y - _geom.Shr[3].Y) * (float)Math.Tan((_geom.Theta2 + psi) * Math.PI / 180);
                        _geom.Shr[0].X = _geom.Shr[3].X - _geom.RadShrSL * (float)Math.Cos((_geom.Theta2 + psi) * Math.PI / 180);
                    }
                    else
                    {
                        _geom.Shr[3].Y = _geom.Shr[4].Y;
                        _geom.Shr[3].X = _geom.Shr[4].X;
                        _geom.Shr[0].X = _geom.Shr[4].X - (float)Math.Sqrt(Math.Pow(_geom.RadShrSL, 2) - Math.Pow((_geom.Shr[0].Y - _geom.Shr[4].Y), 2));
                    }                    

                    //Compute remaining shroud coordinates in the inlet
                    //and place the trailing edge on it if it has gone past
                    _geom.Shr[2].Y = 0.5f * _geom.D1Shr;
                    _geom.Shr[2].X = _geom.Shr[0].X + _geom.RadShrSL * (float)Math.Sin(_geom.Theta1MerShr * Math.PI / 180);
                    _geom.Shr[1].Y = 0.5f * _geom.DEye;
                    _geom.Shr[1].X = _geom.Shr[0].X;

                    //Calculate the trailing edge of the hub
                    _geom.Hub[4].X = (float)(0.0);
                    _geom.Hub[4].Y = 0.5f * (_geom.D2 - _geom.B2 * (float)Math.Sin(_geom.Theta2 * Math.PI / 180));

                    //Calculate the hub draft points
                    _geom.Hub[0].Y = 0.5f * _geom.DEyeHub + _geom.RadHubSL * (float)Math.Cos(_geom.HubInletDraft * Math.PI / 180);

                    //Calculate E point of the hub, placed anywhere between 90-theta and 90 degrees from the trailing edge
                    if (_geom.Hub[0].Y < _geom.Hub[4].Y + _geom.RadHubSL * Math.Sin(_geom.Theta2 * Math.PI / 180))
                    {
                        _geom.Hub[3].Y = _geom.Hub[0].Y - _geom.RadHubSL * (float)Math.Sin(_geom.Theta2 * Math.PI / 180);
                        _geom.Hub[3].X = _geom.Hub[4].X - (_geom.Hub[4].Y - _geom.Hub[3].Y) * (float)Math.Tan(_geom.Theta2 * Math.PI / 180);
                        _geom.Hub[0].X = _geom.Hub[3].X - _geom.RadHubSL * (float)Math.Cos(_geom.Theta2 * Math.PI / 180);
                    }
                    else
                    {
                        _geom.Hub[3].Y = _geom.Hub[4].Y;
                        _geom.Hub[3].X = _geom.Hub[4].X;
                        _geom.Hub[0].X = _geom.Hub[4].X - (float)Math.Sqrt(Math.Pow(_geom.RadHubSL, 2) - Math.Pow((_geom.Hub[0].Y - _geom.Hub[4].Y), 2));
                    }

                    _geom.Hub[2].Y = 0.5f * _geom.D1Hub;          //SL Leading edge control point
                    // Clamped at zero so a leading edge radius outside the arc reach yields no
                    // offset instead of NaN.
                    _geom.Hub[2].X = _geom.Hub[0].X + (float)Math.Sqrt(Math.Max(Math.Pow(_geom.RadHubSL, 2) - Math.Pow((_geom.Hub[0].Y - _geom.Hub[2].Y), 2.0f), 0));
                    _geom.Hub[1].Y = 0.5f * _geom.DEyeHub;        //TE of hub
                    _geom.Hub[1].X = _geom.Hub[0].X + _geom.RadHubSL * (float)Math.Sin(_geom.HubInletDraft * Math.PI / 180);

                    //Compute the Bezier control points for the camber line (one degree smoothness)
                    //First for the hub side - satisfying the following point constraints
                    //1. End at 90-Beta2 at the end of a distance equal to the Bezier length
                    //2. Beginning at 90-beta1Blade
                    //3. End with a radial slope
                    //4. Begin with a slope determined by the hub design.
                    float delta = 90 - (_geom.Theta2 + _geom.HubInletDraft);
                    // Control arm length for a cubic Bezier spanning a turn of delta degrees, so
                    // the curve ends with the arc's curvature; for delta 90 and radius 1, t =
                    // 2*sin45/(1+2*cos45) = 0.586.
                    float t = (float)(_geom.RadHubSL * (2 * Math.Sin(delta / 2 * Math.PI / 180)) / (1 + 2 * Math.Cos(delta / 2 * Math.PI / 180)));
                    _geom.HubCtrl[0] = _geom.Hub[1];
                    _geom.HubCtrl[1].X = _geom.Hub[1].X + t * (float)Math.Cos(_geom.HubInletDraft * Math.PI / 180);
                    _geom.HubCtrl[1].Y = _geom.Hub[1].Y + t * (float)Math.Sin(_geom.HubInletDraft * Math.PI / 180);
                    _geom.HubCtrl[2].X = _geom.Hub[3].X - t * (float)Math.Sin(_geom.Theta2 * Math.PI / 180);
                    _geom.HubCtrl[2].Y = _geom.Hub[3].Y - t * (float)Math.Cos(_geom.Theta2 * Math.PI / 180);
                    _geom.HubCtrl[3] = _geom.Hub[4];

                    // now do the shroud - satisfying the following constraints
                    // 1. end at 90 degrees
                    // 2. start at upstream tangent point
                    // 3. start and end with same radius of curvature
                    delta = 90 - (_geom.Theta2 + psi);
                    t = (float)(_geom.RadShrSL * (2 * Math.Sin(delta / 2 * Math.PI / 180)) / (1 + 2 * Math.Cos(delta / 2 * Math.PI / 180)));
                    _geom.ShrCtrl[0] = _geom.Shr[1];
                    _geom.ShrCtrl[1].X = _geom.Shr[1].X + t;
                    _geom.ShrCtrl[1].Y = _geom.Shr[1].Y;
                    _geom.ShrCtrl[2].X = _geom.Shr[3].X - t * (float)Math.Cos(delta * Math.PI / 180);
                    _geom.ShrCtrl[2].Y = _geom.Shr[3].Y - t * (float)Math.Sin(delta * Math.PI / 180);
                    _geom.ShrCtrl[3] = _geom.Shr[4];

                    //Calculate the leading edge coordinates s.t. Leading_Edge(i) = [x(shroud), y(hub)]
                    //for the i-th point of intersection
                    _geom.HubLE = new PointF(VistaCommonTools.BezierUtils.Bezier_CalcX(_geom.HubCtrl, 0.5f * _geom.D1Hub), 0.5f * _geom.D1Hub);
                    _geom.ShrLE = new PointF(VistaCommonTools.BezierUtils.Bezier_CalcX(_geom.ShrCtrl, 0.5f * _geom.D1Shr), 0.5f * _geom.D1Shr);

                    //Calculate the length of the connecting line between the leading edge points, use
                    //this to estimate the inducer/leading edge region length
                    _geom.LEMerLength = (float)Math.Sqrt(Math.Pow((_geom.ShrLE.Y - _geom.HubLE.Y), 2) + Math.Pow((_geom.HubLE.X - _geom.ShrLE.X), 2));

                    //Calculate the blade height timing the hub radial angle by the hub ctrl radius and the shroud
                    //timing the shroud radial angle by the shroud ctrl radius
                    float hubCtrl = B1_Calc(_geom.Hub[0], _geom.RadHubSL, new PointF(0.5f*(_geom.HubLE.X + _geom.ShrLE.X), 0.5f* (_geom.HubLE.Y + _geom.ShrLE.Y)));
                    float shrCtrl = B1_Calc(_geom.Shr[0], _geom.RadShrSL, new PointF(0.5f * (_geom.HubLE.X + _geom.ShrLE.X), 0.5f * (_geom.HubLE.Y +  _geom.ShrLE.Y)));

                    //Approximate the inlet height using the arithmetic mean
                    _geom.B1 = 0.5f * (hubCtrl + shrCtrl);

                    //Calculate the inlet internal contraction (unblocking of the inlet)
                    _geom.IC = IC_Calc(new float[] { _geom.D1Hub, _geom.D1, _geom.D1Shr }, new float[] { _geom.Beta1BladeHub, _geom.Beta1Blade, _geom.Beta1BladeShr }, _geom.Thk, _geom.NumVanes, _geom.LEMerLength);

                    //Compute the inlet area and the inlet meridional velocity
                    _geom.A1 = _geom.IC * (float)Math.PI * _geom.D1 * _geom.B1;

                    //Calculate the meridional velocity at the inlet (assume shockfree flow)
                    float CTan = (float)Math.Tan(_aero.AlphaIn * Math.PI / 180);
                    // Cu1 comes from the inlet absolute flow angle AlphaIn, so AlphaIn of 0 makes
                    // CTan zero and Cu1 infinite.
                    _aero.Cm1 = _aero.QImp / _geom.A1;
                    _aero.Cu1 = _aero.Cm1 / CTan;

                    //Calculate the mean alpha_1 and beta_1 angles (mean gas angle)
                    _aero.Beta1 = (float)Math.Atan(_aero.Cm1 / (_aero.U1 - _aero.Cu1)) * 180 / (float)Math.PI;
                    _aero.Inc = _geom.Beta1Blade - _aero.Beta1;
                    _aero.W1 = _aero.Cm1 / (float)Math.Sin(_aero.Beta1 * Math.PI / 180);

                    //Calculate the alpha_1 and beta_1 angle at the shroud
                    _aero.Cm1Shr = _aero.Cm1 * _aero.MerVelRatio;
                    _aero.Cu1Shr = _aero.Cm1Shr / CTan;
                    _aero.U1Shr = 0.5f * _geom.D1Shr * _aero.Omega;
                    _aero.Beta1Shr = (float)Math.Atan(_aero.Cm1Shr / (_aero.U1Shr - _aero.Cu1Shr)) * 180 / (float)Math.PI;
                    _aero.IncShr = _geom.Beta1BladeShr - _aero.Beta1Shr;
                    _aero.W1Shr = _aero.Cm1Shr / (float)Math.Sin(_aero.Beta1Shr * Math.PI / 180);

                    //Calculate the alpha_1 and beta_1 angle at the hub
                    _aero.Cm1Hub = _aero.Cm1Shr - (_geom.D1Shr - _geom.D1Hub) / (_geom.D1Shr - _geom.D1) * (_aero.Cm1Shr - _aero.Cm1);
                    _aero.Cu1Hub = _aero.Cm1Hub / CTan;
                    _aero.U1Hub = 0.5f * _geom.D1Hub * _aero.Omega;
                    _aero.Beta1Hub = (float)Math.Atan(_aero.Cm1Hub / (_aero.U1Hub - _aero.Cu1Hub)) * 180 / (float)Math.PI;
                    _aero.IncHub = _geom.Beta1BladeHub - _aero.Beta1Hub;
                    _aero.W1Hub = _aero.Cm1Hub / (float)Math.Sin(_aero.Beta1Hub * Math.PI / 180);
                    
                    //Compute the difference between the present inlet whirl velocity and
                    //the previously computed velocity (used to converge on the correct value)
                    dif = (float)Math.Abs(_aero.Cu1 - cu2);
                    iterCount++;
                    if (iterCount > iterLimit)
                        throw new System.ApplicationException("Maximum iterations exceeded finding Cu1. Calculation unconverged.");
                }

                //based on B1 calculation at the shroud, changing the shroud inlet angle is expected to change the 
                //hub blade angle.  Hence we need to satisfy various constraints for the hub vs shroud
                //which are measured by the count below and the values of the hub and shroud B1 angles
                if (_geom.ShrBeta1Opt == VistaCPDOptionTypes.ShrLEBetaType.Corr)
                    _geom.Beta1BladeShr = _aero.Beta1Shr + _geom.IncShrUser;

                difCBeta1 = (float)Math.Abs(_geom.Beta1BladeShr - cBeta1);
                cBeta1Count = cBeta1Count + 1;
                if(cBeta1Count > iterLimit)
                    throw new System.ApplicationException("Unable to achieve specified incidence. Calculation unconverged.");
            }
            #endregion
            #region Other performance quantities including diffusion ratio, flow/head coefficients, and hatchel stability
            //Calculate the 'load' across the blades
            _aero.DiffRatio = (_aero.W1 - _aero.W2) / _aero.W1;

            //Calculate the head/flow coefficients
            _aero.HeadCoeff = g * _aero.Head / (float)Math.Pow(_aero.U2, 2);
            _aero.FlowCoeff = 2 * _aero.QImp / (_aero.Omega * (float)Math.Pow(_geom.D2, 3));

            //Calculate the velocity and area at the eye
            float eyeArea = (float)(Math.PI) * _geom.DEye * _geom.DEye / 4;
            float axialComp = _aero.QImp / eyeArea;
            float tanComp = 0.5f * _geom.DEye * _aero.Omega;
            float recWhirl = (float)Math.Sqrt(Math.Pow(axialComp, 2) + Math.Pow(tanComp, 2));

            //Calculate the low and high incidence rotational coefficients using Hatchel/Pampreen correlations
            float lowIncRot = (float)(1.2f);
            // Tip eye speed is converted to feet per second and scaled by 400 before the fourth
            // power; e.g. 40 m/s gives 131.2 ft/s, ratio 0.328, adding 0.0116 to 0.28.
            float highIncRot = (float)(0.28f + Math.Pow(tanComp / 0.3048f / 400, 4));

            //Calculate NPSHr using a strainght summation of effects
            _aero.NPSHr = (lowIncRot * (float)Math.Pow(axialComp, 2) + highIncRot * (float)Math.Pow(recWhirl, 2)) / (2 * g);

            //Calculate the suction specific speed on USA or metric units
            _aero.Nss = _aero.Omega * (float)Math.Sqrt(_aero.QImp) / (float)Math.Pow((g * _aero.NPSHr), 0.75);

            //Perform the final calculations on the blade geometry
            CalcBladeGeom();
            #endregion
            }
            catch(System.ApplicationException appEx)
            {
                // Rethrows with only the message, so the original stack trace is discarded.
                throw new System.ApplicationException(appEx.Message);
            }
        }

        internal float B1_Calc(PointF ctrSL, float radSL, PointF ctrB1)
        {
            // Half the inlet height is the distance from the leading edge midpoint to the arc, so
            // the height is twice it.
            float d = (float)Math.Abs(Math.Sqrt(Math.Pow((ctrB1.X - ctrSL.X),2) + Math.Pow((ctrB1.Y - ctrSL.Y), 2)) - radSL);
            return 2 * d;
        }
        
        /// <summary>
        /// Returns the open fraction of the leading edge annulus; diam must be ordered hub to
        /// shroud and have at least two distinct ends, or the diameter span divides by zero.
        /// </summary>
        internal float IC_Calc(float[] diam, float[] betaBlade, float thickness, int numVanes, float leLength)
        {
            float sumPartial, endL;
            int nDiam = diam.Length;
            float[] segArc = new float[nDiam];
            float[] icDiff = new float[nDiam];
            for (int i = 0; i < nDiam; i++)
            {
                segArc[i] = thickness * numVanes / (float)Math.Sin(betaBlade[i] * Math.PI / 180);
            }


            icDiff[0] = (float)(0.0);
            sumPartial = icDiff[0];

            for (int i = 1; i < nDiam; i++)
            {
                // Trapezoid rule over the diameter fraction; for three stations each segment uses
                // the mean blocked arc of its two ends.
                icDiff[i] = 0.5f * (segArc[i - 1] + segArc[i]) * ((diam[i] - diam[i - 1]) / (diam[nDiam - 1] - diam[0])) * leLength;
                sumPartial = sumPartial + icDiff[i];
            }

            endL = (float)(Math.PI / 2) * (diam[nDiam - 1] + diam[0]) * leLength;
            float ic;
            ic = (endL - sumPartial) / endL;
            return ic;
        }

        internal void NEL()
        {
            //Calculate the slip factor using the Neumann-EIselein-Lipkowski (NEL) formula
            float sigma = 1 - (float)Math.Sin((_geom.Beta2Blade + _geom.Beta1Blade) / 2 * (2 - _geom.D1 / _geom.D2 - Math.Pow(_geom.D1 / _geom.D2, 2)) * Math.PI / 180) * (float)Math.PI / _geom.NumVanes;

            //Calculate the amount of slip
            _aero.Cus = (1 - sigma) * _aero.U2;
            
            //Update the whirl velocity exiting the impeller
            _aero.U1 = 0.5f * _geom.D1 * _aero.Omega;
            _aero.Cu2 = (g * _aero.Head / _aero.HydEff + _aero.U1 * _aero.Cu1) / _aero.U2;
            
            //Correct with Neumann's ratio
            _aero.Cu2Noslip = _aero.Cus + _aero.Cu2;
            _aero.W2Noslip = (_aero.U2 - _aero.Cu2Noslip) / (float)Math.Cos(_geom.Beta2Blade * Math.PI / 180);
            _aero.Cm2 = _aero.W2Noslip * (float)Math.Sin(_geom.Beta2Blade * Math.PI / 180);
        }

        internal void Weisner()
        {
            //Calculate the slip in a straightforward manner
            float sigma;
            sigma = 1 - (float)(Math.Sqrt(Math.Sin(_geom.Beta2Blade * Math.PI / 180)) / Math.Pow((float)(_geom.NumVanes), 0.7));

            //Calculate blade cut on coefficient
            float U = (float)Math.Exp(-8.16f * Math.Sin(_geom.Beta2Blade * Math.PI / 180) / (float)_geom.NumVanes);
            float murink; 
            // Wiesner's limiting radius ratio: above U the slip is reduced by the cubic factor,
            // below it is unchanged.
            if (_geom.D1 / _geom.D2 > U)
                murink = 1 - (float)Math.Pow((double)((_geom.D1 / _geom.D2 - U) / (1 - U)), (3));
            else
                murink = 1;

            sigma = sigma * murink;

            //Calculate Balje's correction due to vanelessness
            float correction = (1.37f - 0.25f * _aero.Ks) * 1.05f;

            //Adjust slip into final form
            sigma = 1 - (1 - sigma) * correction;
            _aero.Cus = (1 - sigma) * _aero.U2;
           
            //Update the whirl velocity exiting the impeller
            _aero.U1 = 0.5f * _geom.D1 * _aero.Omega;
            _aero.Cu2 = (g * _aero.Head / _aero.HydEff + _aero.U1 * _aero.Cu1) / _aero.U2;
            
            //Correct with the Weisner ratio
            _aero.Cu2Noslip = _aero.Cus + _aero.Cu2;
            _aero.W2Noslip = (_aero.U2 - _aero.Cu2Noslip) / (float)Math.Cos(_geom.Beta2Blade * Math.PI / 180);
            _aero.Cm2 = _aero.W2Noslip * (float)Math.Sin(_geom.Beta2Blade * Math.PI / 180);
        }

        /// <summary>
        /// Iterates Wiesner slip with the flow coefficient phi = Cm2/U2 until it changes by under
        /// the tolerance; throws after iterLimit passes.
        /// </summary>
        internal void Weisner_Dixon()
        {
            //Calculate the impeller flow coefficient
            float phi = 2 * _aero.QImp / (_aero.Omega * (float)Math.Pow(_geom.D2, 3));

            float oldPhi, sigma, murink, U;
            float dif = 1;
            int iterCount = 0;
            while (dif > tolerance)
            {
                oldPhi = phi;

                //Calculate the blade blockage and geometry due to spherical logarithmic blade
                sigma = 1 - (float)(Math.Sqrt(Math.Sin(_geom.Beta2Blade * Math.PI / 180)) / (Math.Pow((float)(_geom.NumVanes), 0.7) * (1 - phi / (float)Math.Tan(_geom.Beta2Blade * Math.PI / 180))));
                
                //Calculate blade cut on coefficient
                U = (float)Math.Exp(-8.16f * Math.Sin(_geom.Beta2Blade * Math.PI / 180) / (float)_geom.NumVanes);
                if (_geom.D1 / _geom.D2 > U)
                    murink = 1 - (float)Math.Pow((double)((_geom.D1 / _geom.D2 - U) / (1 - U)), (3));
                else
                    murink = 1;

                sigma = sigma * murink;

                //Calculate the amount of slip
                _aero.Cus = (1 - sigma) * _aero.U2;
                
                //Update the whirl velocity exiting the impeller
                _aero.U1 = 0.5f * _geom.D1 * _aero.Omega;
                _aero.Cu2 = (g * _aero.Head / _aero.HydEff + _aero.U1 * _aero.Cu1) / _aero.U2;
                
                //Correct with the Weisner method
                _aero.Cu2Noslip = _aero.Cus + _aero.Cu2;
                _aero.W2Noslip = (_aero.U2 - _aero.Cu2Noslip) / (float)Math.Cos(_geom.Beta2Blade * Math.PI / 180);
                _aero.Cm2 = _aero.W2Noslip * (float)Math.Sin(_geom.Beta2Blade * Math.PI / 180);
                
                //Recalculate phi
                phi = _aero.Cm2 / _aero.U2;
                dif = (float)Math.Abs(phi - oldPhi);
                iterCount++;

                if (iterCount > iterLimit)
                {
                    throw new System.ApplicationException("Maximum iterations exceeded calculating slip factor. Calculation unconverged.");
                }
            }
        }

        /// <summary>
        /// Compute the geometry of the blades based on current velocity triangles
        /// and current hub and shroud geometry
        /// </summary>
        internal void CalcBladeGeom()
        {
            //Get leading edge t value on the shroud, calculate length and the meridional derivative at the TE point
            VistaCommonTools.BezierUtils.Length(_geom.ShrCtrl, VistaCommonTools.BezierUtils.Bezier_t(_geom.ShrCtrl, _geom.ShrLE), 1);
            double shrMprimeTE = VistaCommonTools.BezierUtils.MprimeTE(_geom.ShrCtrl, VistaCommonTools.BezierUtils.Bezier_t(_geom.ShrCtrl, _geom.ShrLE), 1);

            //Get theta at LE
            _geom.ShrThetaLE = 0;

            //Calculate BetaCtrl points
            _geom.ShrBetaCtrl[0] = new System.Drawing.PointF(0, 90 - _geom.Beta1BladeShr);
            _geom.ShrBetaCtrl[1] = new System.Drawing.PointF(0.6f, 90 - _geom.Beta2Blade);
            // Chosen so the last two control points form a line whose end slope matches the shroud
            // leading edge to trailing edge rise; for Beta1BladeShr 30 and Beta2Blade 25 the value
            // is (4*65 - 60)/3 = 66.7.
            _geom.ShrBetaCtrl[2] = new System.Drawing.PointF(0.8f, (4 * (90 - _geom.Beta2Blade) - (90 - _geom.Beta1BladeShr)) / 3);
            _geom.ShrBetaCtrl[3] = new System.Drawing.PointF(1, 90 - _geom.Beta2Blade);
            
            //Calculate derivative of Beta function at t of TE
            double shrThetaTE = VistaCommonTools.BezierUtils.ThetaTE(_geom.ShrBetaCtrl, shrMprimeTE, _geom.ShrThetaLE);

            //Get leading edge t value on the hub, calculate length and the meridional derivative at the TE point
            VistaCommonTools.BezierUtils.Length(_geom.HubCtrl, VistaCommonTools.BezierUtils.Bezier_t(_geom.HubCtrl, _geom.HubLE), 1);
            double hubMprimeTE = VistaCommonTools.BezierUtils.MprimeTE(_geom.HubCtrl, VistaCommonTools.BezierUtils.Bezier_t(_geom.HubCtrl, _geom.HubLE), 1);

            //Get theta at LE
            _geom.HubThetaLE = 0.0f;

            // The hub trailing-edge angle is offset by a third of the requested rake, capped at 10
            // degrees; e.g. RakeUser 45 gives deltaRake 10, RakeUser 12 gives 4.
            double deltaRake = Math.Min(_geom.RakeUser / 3, 10);

            //Calculate BetaCtrl points
            _geom.HubBetaCtrl[0] = new System.Drawing.PointF(0f, (float)(90 - _geom.Beta1BladeHub));
            _geom.HubBetaCtrl[3] = new System.Drawing.PointF(1, (float)(90 - _geom.Beta2Blade - deltaRake));

            double percent = 0.75f;
            //Calculate incrementally for rake angle
            double deltaY = percent * (90 - _geom.Beta2Blade - deltaRake);

            _geom.HubBetaCtrl[1] = new System.Drawing.PointF(0.15f, (float)(_geom.HubBetaCtrl[3].Y - deltaY));
            // Places the third control point so that 0.85*y2 = 0.7*y1 + 0.15*y3, keeping it on a
            // straight line between points 1 and 3 weighted by their t spacing (0.15, 0.30, 1).
            _geom.HubBetaCtrl[2] = new System.Drawing.PointF(0.30f, (float)((0.7 * _geom.HubBetaCtrl[1].Y + 0.15 * _geom.HubBetaCtrl[3].Y) / (0.85)));

            //Calculate derivative of Beta function at t of TE
            double hubThetaTE = VistaCommonTools.BezierUtils.ThetaTE(_geom.HubBetaCtrl, hubMprimeTE, _geom.HubThetaLE);

            // Rake is the blade lean at the trailing edge: the hub-to-shroud wrap difference
            // (degrees, converted to radians) times the hub trailing edge radius, divided by the
            // exit height B2.
            _geom.Rake = (float)(180 / Math.PI * Math.Atan((0.5f * (_geom.D2 - _geom.B2 * (float)Math.Sin(_geom.Theta2 * Math.PI/180) )* (hubThetaTE - shrThetaTE) * (Math.PI/180)) / _geom.B2));
            double difRake = _geom.Rake - _geom.RakeUser;
            double prevDifRake = difRake;
            double incrDelta = 0.1;

            int iterCount = 0;
            // Searches the fraction of the hub angle drop placed at the second control point until
            // the computed rake is within 0.01 degrees of RakeUser. The step starts at 0.1 and is
            // halved and reversed whenever the error grows, so the search oscillates inward toward
            // the target.
            while (Math.Abs(difRake) > 0.01)
            {
                prevDifRake = difRake;
                percent = percent + incrDelta;

                //Calculate incrementally for rake angle
                deltaY = percent * (90 - _geom.Beta2Blade - deltaRake);
                _geom.HubBetaCtrl[1] = new System.Drawing.PointF(0.15f, (float)(_geom.HubBetaCtrl[3].Y - deltaY));
                _geom.HubBetaCtrl[2] = new System.Drawing.PointF(0.30f, (float)((0.7 * _geom.HubBetaCtrl[1].Y + 0.15 * _geom.HubBetaCtrl[3].Y) / (0.85)));

                //Calculate derivative of Beta function at t of TE
                hubThetaTE = VistaCommonTools.BezierUtils.ThetaTE(_geom.HubBetaCtrl, hubMprimeTE, _geom.HubThetaLE);

                _geom.Rake = (float)(180 / Math.PI * Math.Atan((0.5f * (_geom.D2 - _geom.B2 * (float)Math.Sin(_geom.Theta2 * Math.PI/180) )* (hubThetaTE - shrThetaTE) * (Math.PI/180)) / _geom.B2));
                difRake = _geom.Rake - _geom.RakeUser;
                iterCount++;
                // Failing to reach the rake is not an error: the loop stops, the last rake is kept
                // and _leanWarning is set instead of throwing.
                if (iterCount > iterLimit)
                {
                    _leanWarning = true;
                    break;
                }
                else if (Math.Abs(difRake) > Math.Abs(prevDifRake))
                    incrDelta = -0.5 * incrDelta;
            }
        }
    }
}
