/*
 * Computes the volute's cross sections station by station, and then its exit diffuser, from the
 * data held in a voluteAero and a voluteGeom. Meanline reads the flow rate, Cu2 and the geometry
 * inputs. It writes derived widths and radii back into the voluteGeom. It then fills lists of NSec
 * entries in which the area-to-radius ratio grows linearly from zero at station 0 to its full
 * value at the last station. The Elliptic or Rectangular flag sets each section's shape, and the
 * last station is measured from a base radius shifted by ThetaCR and the tongue thickness. The
 * diffuser size and angle come from the last station's area.
 */
using System;
using System.Linq;

namespace Melmedex.TurboSystem.CPDCore
{
	/// <summary>
	/// Keeps the two objects passed to the base constructor as typed fields, so Meanline can read
	/// volute-specific members without casts.
	/// </summary>
	class volute : component
	{
		voluteAero _aero;
		voluteGeom _geom;

		internal volute(voluteAero aero, voluteGeom geom) : base(aero, geom)
		{
			_aero = aero;
			_geom = geom;
		}

        /// <summary>
        /// Squares in double precision; only the rectangular height formulas use it.
        /// </summary>
        double Sqr(double x)
        {
            return x * x;
        }

        /// <summary>
        /// Overwrites all station lists and derived fields of _geom on each call, so it can be run
        /// again after inputs change. NSec must be at least 1, because the code writes index
        /// NSec-1. With NSec 1, the single station gets the last-station formulas.
        /// </summary>
        internal override void Meanline()
        {
            try
            {
                // The tolerance is compared against an area difference, and iterLimit allows up to
                // 101 passes before the best radius so far is taken.
                const double tolerance = 1e-06;
                const int iterLimit = 100;

                // Clearing and then adding NSec zeros gives every list exactly NSec entries, which
                // the indexer assignments below need. Lists that the chosen shape does not use
                // stay zero, for example Height and Width for elliptic sections.
                _geom.AOverR.Clear();
                _geom.R.Clear();
                _geom.A.Clear();
                _geom.Rminor.Clear();
                _geom.Rmajor.Clear();
                _geom.Height.Clear();
                _geom.Width.Clear();
                _geom.Router.Clear();

                for (int i = 0; i < _geom.NSec; i++)
                {
                    _geom.AOverR.Add(0f);
                    _geom.R.Add(0f);
                    _geom.A.Add(0f);
                    _geom.Rminor.Add(0f);
                    _geom.Rmajor.Add(0f);
                    _geom.Height.Add(0f);
                    _geom.Width.Add(0f);
                    _geom.Router.Add(0f);
                }

                // Shroud thickness and axial clearance are both 0.06248·R2. With R2 = 0.1 each is
                // 0.006248.
                _geom.ShrThk = 0.06248f * _geom.R2;
                _geom.AxClear = 0.06248f * _geom.R2;
                // B3 is capped at twice B2. With R2 = 0.1 and B2 = 0.01, B2 + 2·0.006248 +
                // 2·0.006248 = 0.034992 exceeds 0.02, so B3 = 0.02.
                _geom.B3 = Math.Min(_geom.B2 + 2 * _geom.ShrThk + 2 * _geom.AxClear, 2 * _geom.B2);
                _geom.TongueThk = 0.7f * _geom.ImpThk;
                _geom.TongueClear = 0.109f * _geom.R2;
                // R3 works out as 1.109·R2, the base radius that every regular station is built
                // out from.
                _geom.R3 = _geom.R2 + _geom.TongueClear;

                if (_geom.Elliptic)
                {
                    // Station 0 has zero area and sits at R3.
                    _geom.AOverR[0] = 0;
                    _geom.Rminor[0] = 0;
                    _geom.Rmajor[0] = 0.5f * _geom.B3;
                    _geom.A[0] = 0;
                    _geom.R[0] = _geom.R3;
                    _geom.Router[0] = _geom.R3;

                    for (int i = 1; i < _geom.NSec - 1; i++)
                    {
                        // The ratio is scaled by i/(NSec-1). With NSec = 5, station 2 gets half of
                        // the full value that the last station receives.
                        _geom.AOverR[i] = ((float)i / (float)(_geom.NSec - 1)) * (_aero.Volflow / 3600) / (0.95f * _aero.Cu2 * _geom.R2);
                        // Solves A = AOverR·R in closed form for a section with half-width B3/2,
                        // where A = 0.7853982·B3·Rminor and R = (R3 +
                        // 4·Rminor/9.424778)·cos(Theta2). A denominator at or below zero gives a
                        // non-positive or infinite Rminor, which the next test sends to the
                        // iterative branch.
                        _geom.Rminor[i] = _geom.AOverR[i] * _geom.R3 * (float)Math.Cos(_geom.Theta2 * Math.PI / 180) / (0.7853982f * _geom.B3 - (_geom.AOverR[i]) * 4f * (float)Math.Cos(_geom.Theta2 * Math.PI / 180) / 9.424778f);
                        // The closed form is only used while Rminor stays between 0 and B3/2.
                        // Otherwise the section is treated as a circular one, clipped to width B3.
                        if (_geom.Rminor[i] > 0f && _geom.Rminor[i] < 0.5f * _geom.B3)
                        {
                            _geom.A[i] = 0.7853982f * _geom.B3 * _geom.Rminor[i];
                            _geom.R[i] = (_geom.R3 + 4f * _geom.Rminor[i] / 9.424778f) * (float)Math.Cos(_geom.Theta2 * Math.PI / 180);
                            _geom.Router[i] = (_geom.R3 + _geom.Rminor[i]) * (float)Math.Cos(_geom.Theta2 * Math.PI / 180);
                            _geom.Rmajor[i] = 0.5f * _geom.B3;
                        }
                        else
                        {
                            // The iteration starts at Rminor = B3/2, where theta = 2·asin(1) = π
                            // and A = Rminor²·π/2.
                            _geom.R[i] = _geom.R3;
                            float qr = _geom.AOverR[i] * _geom.R[i];

                            _geom.Rminor[i] = 0.5f * _geom.B3;
                            // Theta is the angle subtended by the chord B3. As Rminor grows past
                            // B3/2, theta shrinks and the area A approaches π·Rminor².
                            float theta = 2f * (float)Math.Asin(_geom.B3 / (2f * _geom.Rminor[i]));
                            _geom.A[i] = (float)Math.Pow(_geom.Rminor[i], 2) * (3.1415927f - 0.5f * theta + 0.5f * (float)Math.Sin(theta));
                            float delQ = qr - _geom.A[i];
                            float minDelQ = delQ;
                            float minLocation = _geom.Rminor[i];
                            int iter = 0;

                            // Runs only while the target area qr exceeds A by more than the
                            // tolerance. If delQ starts at or below it, R stays at R3 without the
                            // cos(Theta2) factor.
                            while (delQ > tolerance)
                            {
                                // The radius is recomputed from the current theta and A before
                                // Rminor changes, and qr follows from it.
                                _geom.R[i] = (_geom.R3 + _geom.Rminor[i] * (float)Math.Cos(0.5 * theta) + (float)Math.Pow(_geom.B3, 3) / (12f * _geom.A[i])) * (float)Math.Cos(_geom.Theta2 * Math.PI / 180);
                                qr = _geom.AOverR[i] * _geom.R[i];

                                // Rminor grows by the area shortfall itself, so each step is as
                                // large as the remaining difference in area.
                                _geom.Rminor[i] = _geom.Rminor[i] + delQ;
                                theta = 2f * (float)Math.Asin(_geom.B3 / (2f * _geom.Rminor[i]));
                                _geom.A[i] = (float)Math.Pow(_geom.Rminor[i], 2) * (3.1415927f - 0.5f * theta + 0.5f * (float)Math.Sin(theta));
                                delQ = qr - _geom.A[i];
                                // Remembers the Rminor with the smallest absolute area error, for
                                // use if the loop does not converge.
                                if (Math.Abs(delQ) < Math.Abs(minDelQ))
                                {
                                    minLocation = _geom.Rminor[i];
                                    minDelQ = delQ;
                                }
                                iter++;
                                // After more than iterLimit passes, only Rminor and theta are
                                // reset to the best value found.
                                if (iter > iterLimit)
                                {
                                    // too many iterations, take the radius where the area was closest
                                    _geom.Rminor[i] = minLocation;
                                    theta = 2f * (float)Math.Asin(_geom.B3 / (2f * _geom.Rminor[i]));
                                    break;
                                }
                            }

                            // For this section both radii are the same value.
                            _geom.Rmajor[i] = _geom.Rminor[i];

                            // Router is R3 plus Rminor·(1 + cos(theta/2)), scaled by cos(Theta2).
                            _geom.Router[i] = (_geom.R3 + _geom.Rminor[i] * (1f + (float)Math.Cos(0.5 * theta))) * (float)Math.Cos(_geom.Theta2 * Math.PI / 180);
                        }
                    }

                    // The last station takes the full ratio, with no i/(NSec-1) factor.
                    _geom.AOverR[_geom.NSec - 1] = _aero.Volflow / 3600 / (0.95f * _aero.Cu2 * _geom.R2);
                    // Same closed form as for the regular stations, but with R3·cos(ThetaCR) +
                    // TongueThk as the base radius instead of R3.
                    _geom.Rminor[_geom.NSec - 1] = _geom.AOverR[_geom.NSec - 1] * (_geom.R3 * (float)Math.Cos(_geom.ThetaCR * Math.PI / 180) + _geom.TongueThk) * (float)Math.Cos(_geom.Theta2 * Math.PI / 180) / (0.7853982f * _geom.B3 - (_geom.AOverR[_geom.NSec - 1]) * 4f * (float)Math.Cos(_geom.Theta2 * Math.PI / 180) / 9.424778f);
                    if (_geom.Rminor[_geom.NSec - 1] > 0 && _geom.Rminor[_geom.NSec - 1] < 0.5f * _geom.B3)
                    {
                        _geom.A[_geom.NSec - 1] = 0.7853982f * _geom.B3 * _geom.Rminor[_geom.NSec - 1];
                        _geom.R[_geom.NSec - 1] = (_geom.R3 * (float)Math.Cos(_geom.ThetaCR * Math.PI / 180) + _geom.TongueThk + 4f * _geom.Rminor[_geom.NSec - 1] / 9.424778f) * (float)Math.Cos(_geom.Theta2 * Math.PI / 180);
                        _geom.Router[_geom.NSec - 1] = (_geom.R3 * (float)Math.Cos(_geom.ThetaCR * Math.PI / 180) + _geom.TongueThk + _geom.Rminor[_geom.NSec - 1]) * (float)Math.Cos(_geom.Theta2 * Math.PI / 180);
                        _geom.Rmajor[_geom.NSec - 1] = 0.5f * _geom.B3;
                    }
                    else
                    {
                        // Same iteration as for the regular stations; only the base radius in R
                        // and Router differs.
                        _geom.R[_geom.NSec - 1] = _geom.R3;
                        float qr = _geom.AOverR[_geom.NSec - 1] * _geom.R[_geom.NSec - 1];

                        _geom.Rminor[_geom.NSec - 1] = 0.5f * _geom.B3;
                        float theta = 2f * (float)Math.Asin(_geom.B3 / (2f * _geom.Rminor[_geom.NSec - 1]));
                        _geom.A[_geom.NSec - 1] = (float)Math.Pow(_geom.Rminor[_geom.NSec - 1], 2) * (3.1415927f - 0.5f * theta + 0.5f * (float)Math.Sin(theta));
                        float delQ = qr - _geom.A[_geom.NSec - 1];
                        float minDelQ = delQ;
                        float minLocation = _geom.Rminor[_geom.NSec - 1];
                        int iter = 0;

                        while (delQ > tolerance)
                        {
                            _geom.R[_geom.NSec - 1] = (_geom.R3 * (float)Math.Cos(_geom.ThetaCR * Math.PI / 180) + _geom.TongueThk + _geom.Rminor[_geom.NSec - 1] * (float)Math.Cos(0.5 * theta) + (float)Math.Pow(_geom.B3, 3) / (12f * _geom.A[_geom.NSec - 1])) * (float)Math.Cos(_geom.Theta2 * Math.PI / 180);
                            qr = _geom.AOverR[_geom.NSec - 1] * _geom.R[_geom.NSec - 1];

                            _geom.Rminor[_geom.NSec - 1] = _geom.Rminor[_geom.NSec - 1] + delQ;
                            theta = 2f * (float)Math.Asin(_geom.B3 / (2f * _geom.Rminor[_geom.NSec - 1]));
                            _geom.A[_geom.NSec - 1] = (float)Math.Pow(_geom.Rminor[_geom.NSec - 1], 2) * (3.1415927f - 0.5f * theta + 0.5f * (float)Math.Sin(theta));
                            delQ = qr - _geom.A[_geom.NSec - 1];
                            if (Math.Abs(delQ) < Math.Abs(minDelQ))
                            {
                                minLocation = _geom.Rminor[_geom.NSec - 1];
                                minDelQ = delQ;
                            }
                            iter++;
                            if (iter > iterLimit)
                            {
                                _geom.Rminor[_geom.NSec - 1] = minLocation;
                                theta = 2f * (float)Math.Asin(_geom.B3 / (2f * _geom.Rminor[_geom.NSec - 1]));
                                break;
                            }
                        }

                        _geom.Rmajor[_geom.NSec - 1] = _geom.Rminor[_geom.NSec - 1];
                        _geom.Router[_geom.NSec - 1] = (_geom.R3 * (float)Math.Cos(_geom.ThetaCR * Math.PI / 180) + _geom.TongueThk + _geom.Rminor[_geom.NSec - 1] * (1f + (float)Math.Cos(0.5 * theta))) * (float)Math.Cos(_geom.Theta2 * Math.PI / 180);
                    }
                }

                // Checked separately from Elliptic. If both flags are set, these results replace
                // the elliptic ones in AOverR, A, R and Router.
                if (_geom.Rectangular)
                {
                    _geom.AOverR[0] = 0;
                    _geom.Height[0] = 0;
                    _geom.Width[0] = _geom.B3;
                    _geom.A[0] = 0;
                    _geom.R[0] = _geom.R3;
                    _geom.Router[0] = _geom.R3;

                    for (int i = 1; i < _geom.NSec - 1; i++)
                    {
                        _geom.AOverR[i] = ((float)i / (float)(_geom.NSec - 1)) * (_aero.Volflow / 3600) / (0.95f * _aero.Cu2 * _geom.R2);
                        // Positive root of Height² − b·Height − c = 0, with b =
                        // AOverR·AspectRatio·cos(Theta2)/2 and c =
                        // AOverR·AspectRatio·R3·cos(Theta2). It follows from A =
                        // Height²/AspectRatio = AOverR·(R3 + Height/2)·cos(Theta2), so AspectRatio
                        // is Height over Width.
                        _geom.Height[i] = 0.5f * (_geom.AOverR[i] * 0.5f * _geom.AspectRatio * (float)Math.Cos(_geom.Theta2 * Math.PI / 180) + (float)Math.Sqrt(0.25 * Sqr(_geom.AOverR[i] * _geom.AspectRatio * Math.Cos(_geom.Theta2 * Math.PI / 180)) + 4.0 * _geom.AOverR[i] * _geom.R3 * _geom.AspectRatio * Math.Cos(_geom.Theta2 * Math.PI / 180)));
                        _geom.Width[i] = _geom.Height[i] / _geom.AspectRatio;
                        // Width may not drop below B3. When it does, Width is fixed at B3 and
                        // Height is re-solved from B3·Height = AOverR·(R3 + Height/2)·cos(Theta2).
                        if (_geom.Width[i] < _geom.B3)
                        {
                            _geom.Width[i] = _geom.B3;
                            _geom.Height[i] = _geom.AOverR[i] * _geom.R3 * (float)Math.Cos(_geom.Theta2 * Math.PI / 180) / (_geom.B3 - _geom.AOverR[i] * 0.5f * (float)Math.Cos(_geom.Theta2 * Math.PI / 180));
                        }
                        _geom.A[i] = _geom.Width[i] * _geom.Height[i];
                        _geom.R[i] = (_geom.R3 + 0.5f * _geom.Height[i]) * (float)Math.Cos(_geom.Theta2 * Math.PI / 180);
                        _geom.Router[i] = (_geom.R3 + _geom.Height[i]) * (float)Math.Cos(_geom.Theta2 * Math.PI / 180);
                    }

                    _geom.AOverR[_geom.NSec - 1] = _aero.Volflow / 3600 / (0.95f * _aero.Cu2 * _geom.R2);
                    // Same quadratic as for the regular stations, with R3·cos(ThetaCR) + TongueThk
                    // in place of R3.
                    _geom.Height[_geom.NSec - 1] = 0.5f * (_geom.AOverR[_geom.NSec - 1] * 0.5f * _geom.AspectRatio * (float)Math.Cos(_geom.Theta2 * Math.PI / 180) + (float)Math.Sqrt(0.25 * Sqr(_geom.AOverR[_geom.NSec - 1] * _geom.AspectRatio * Math.Cos(_geom.Theta2 * Math.PI / 180)) + 4.0 * _geom.AOverR[_geom.NSec - 1] * (_geom.R3 * Math.Cos(_geom.ThetaCR * Math.PI / 180) + _geom.TongueThk) * _geom.AspectRatio * Math.Cos(_geom.Theta2 * Math.PI / 180)));
                    _geom.Width[_geom.NSec - 1] = _geom.Height[_geom.NSec - 1] / _geom.AspectRatio;
                    if (_geom.Width[_geom.NSec - 1] < _geom.B3)
                    {
                        _geom.Width[_geom.NSec - 1] = _geom.B3;
                        _geom.Height[_geom.NSec - 1] = _geom.AOverR[_geom.NSec - 1] * (_geom.R3 * (float)Math.Cos(_geom.ThetaCR * Math.PI / 180) + _geom.TongueThk) * (float)Math.Cos(_geom.Theta2 * Math.PI / 180) / (_geom.B3 - _geom.AOverR[_geom.NSec - 1] * 0.5f * (float)Math.Cos(_geom.Theta2 * Math.PI / 180));
                    }
                    _geom.A[_geom.NSec - 1] = _geom.Width[_geom.NSec - 1] * _geom.Height[_geom.NSec - 1];
                    _geom.R[_geom.NSec - 1] = (_geom.R3 * (float)Math.Cos(_geom.ThetaCR * Math.PI / 180) + _geom.TongueThk + 0.5f * _geom.Height[_geom.NSec - 1]) * (float)Math.Cos(_geom.Theta2 * Math.PI / 180);
                    _geom.Router[_geom.NSec - 1] = (_geom.R3 * (float)Math.Cos(_geom.ThetaCR * Math.PI / 180) + _geom.TongueThk + _geom.Height[_geom.NSec - 1]) * (float)Math.Cos(_geom.Theta2 * Math.PI / 180);
                }

                // Diffuser
                if (_geom.UserDiamDiff)
                {
                    _geom.DiamDiff = _geom.DiamDiffUser;
                }
                else
                {
                    // sqrt(2·A) always exceeds 2·sqrt(A/π), the diameter of a circle of area A, so
                    // the growth term used below is positive. If no shape flag is set, A is zero
                    // and so is the diameter.
                    _geom.DiamDiff = (float)Math.Sqrt(2.0 * _geom.A[_geom.NSec - 1]);
                }
                // Circle area from the diameter. For example, a diameter of 0.0632 gives about
                // 0.00314.
                _geom.AreaDiff = 3.1415927f * _geom.DiamDiff * _geom.DiamDiff / 4f;

                if (_geom.UserLengthDiff)
                {
                    _geom.LengthDiff = _geom.LengthDiffUser;
                }
                else
                {
                    // The length comes from the diameter growth divided by 0.122325 and is never
                    // shorter than R3. With A = 0.002, DiamDiff ≈ 0.0632 and 2·sqrt(A/π) ≈ 0.0505,
                    // so the growth is 0.0128 and the length is about 0.1043 or R3, whichever is
                    // larger.
                    _geom.LengthDiff = (float)Math.Max((_geom.DiamDiff - 2 * Math.Sqrt(_geom.A[_geom.NSec - 1] / Math.PI)) / 0.122325, _geom.R3);
                }

                // The angle uses the same diameter growth as above, over the current LengthDiff,
                // whether that length was supplied or computed.
                _geom.ThetaDiff = 114.59155f * (float)Math.Atan((_geom.DiamDiff - 2 * Math.Sqrt(_geom.A[_geom.NSec - 1] / Math.PI)) / (2.0 * _geom.LengthDiff));
                // Elliptic is tested first here, so with both flags set the elliptic height wins,
                // although the station lists hold rectangular values. With neither flag set,
                // HeightDiff keeps its earlier value.
                if (_geom.Elliptic)
                {
                    _geom.HeightDiff = _geom.DiamDiff;
                }
                else if (_geom.Rectangular)
                {
                    _geom.HeightDiff = (float)Math.Sqrt(_geom.AspectRatio * _geom.AreaDiff);
                }
            }
            catch (ApplicationException exc)
            {
                // Only ApplicationException is caught, and it is rethrown as a new one with the
                // same message. Other exception types, such as index errors, pass through
                // unchanged.
                throw new ApplicationException(exc.Message);
            }
        }
    }
}
