/*
 * Holds an impeller's geometry: option choices and user-entered sizes given to the constructor,
 * plus derived values and PointF arrays that other code writes back through setters. Inputs are
 * read-only after construction, and the tip diameter input is the only one rescaled on entry, from
 * millimetres to metres. The constructor also fixes an internal constant, zeroes every derived
 * value and allocates the point arrays at fixed lengths of five and four. Nothing is computed
 * here; the class only stores what its callers set.
 */
using System.Drawing;
using System.Runtime.CompilerServices;
using MelvirenVis = Melmedex.TurboSystem.VistaCommonTools;

namespace Melmedex.TurboSystem.CPDCore
{
    /// <summary>
    /// Store all geometric properties for an impeller.
    /// </summary>
    class impellerGeom : baseGeom
    {
        #region instance variables
        /// <summary>
        /// Option enums from the shared tools library are stored as given and exposed read-only.
        /// </summary>
        private MelvirenVis.VistaCPDOptionTypes.TipDiamType _d2Opt;
        private int _numVanes;
        private float _minDiamFactor;
        private float _shaftDiamRatio;
        private float _thkRatio;
        private MelvirenVis.VistaCPDOptionTypes.ShrLEBetaType _shrBeta1Opt;
        private float _beta1BladeShrUser;
        private float _incShrUser;
        private float _beta2Blade;
        private float _theta1MerShr;
        private float _hubInletDraft;
        private MelvirenVis.VistaCPDOptionTypes.HubLEBetaType _hubBeta1Opt;
        private float _beta1BladeHubUser;
        private float _beta1BladeUser;
        private float _rakeUser;

        /// <summary>
        /// Set to 0.1 by the parameterized constructor and exposed read-only. No argument sets it,
        /// and the parameterless constructor leaves it at 0.
        /// </summary>
        private float _fmax;
        private float _headCoeffUser;
        /// <summary>
        /// Held in metres: the constructor divides the argument by 1000, so 250 passed in becomes
        /// 0.25 stored. No other argument is rescaled.
        /// </summary>
        private float _d2User;
        private float _dShaftMin;
        private float _dShaft;
        private float _dEye;
        private float _dEyeHub;
        private float _d1Hub;
        private float _d1;
        private float _d1Shr;
        private float _d2;
        private float _b1;
        private float _b2;
        private float _thk;
        private float _leMerLength;
        private float _a1;
        private float _ic;
        private float _oc;
        private float _beta1Blade;
        private float _beta1BladeHub;
        private float _beta1BladeShr;
        private float _radHubSL;
        private float _radShrSL;
        private float _theta2;
        /// <summary>
        /// Getters hand out the same array instance, so writing an element through a property
        /// changes this object's data directly.
        /// </summary>
        private PointF[] _hub;
        private PointF[] _shr;
        private PointF[] _hubCtrl;
        private PointF[] _shrCtrl;
        private PointF[] _hubBetaCtrl;
        private PointF[] _shrBetaCtrl;
        /// <summary>
        /// PointF is a struct, so HubLE and ShrLE return copies. To change one, assign a whole new
        /// point rather than setting X or Y on the returned value.
        /// </summary>
        private PointF _hubLE;
        private PointF _shrLE;
        private float _hubThetaLE;
        private float _shrThetaLE;
        private float _rake;
        #endregion
 

        /// <summary>
        /// Leaves all fields at defaults: numbers 0, enums at their zero value, Fmax 0 and every
        /// point array null. The arrays must therefore be assigned through their setters before any
        /// indexing.
        /// </summary>
        internal impellerGeom() { }
        internal impellerGeom(MelvirenVis.VistaCPDOptionTypes.TipDiamType d2Opt, float headCoeffUser, float d2User, int numVanes, float minDiamFactor, float shaftDiamRatio, float thkRatio, MelvirenVis.VistaCPDOptionTypes.ShrLEBetaType shrBeta1Opt, float incShrUser, float beta1BladeShrUser, float beta2Blade, float theta1MerShr, float hubInletDraft, MelvirenVis.VistaCPDOptionTypes.HubLEBetaType hubBeta1Opt, float beta1BladeHubUser, float beta1BladeUser, float rakeUser)
        {
            _d2Opt = d2Opt;
            _headCoeffUser = headCoeffUser;
            _d2User = d2User / 1000f; // convert input in mm to m
            _numVanes = numVanes;
            _minDiamFactor = minDiamFactor;
            _shaftDiamRatio = shaftDiamRatio;
            _thkRatio = thkRatio;
            _shrBeta1Opt = shrBeta1Opt;
            _incShrUser = incShrUser;
            _beta1BladeShrUser = beta1BladeShrUser;
            _beta2Blade = beta2Blade;
            _theta1MerShr = theta1MerShr;
            _hubInletDraft = hubInletDraft;
            _hubBeta1Opt = hubBeta1Opt;
            _beta1BladeHubUser = beta1BladeHubUser;
            _beta1BladeUser = beta1BladeUser;
            _rakeUser = rakeUser;

            _fmax = 0.1F;
            _dShaftMin = 0f;
            _dShaft = 0f;
            _dEye = 0f;
            _dEyeHub = 0f;
            _d1Hub = 0f;
            _d1 = 0f;
            _d1Shr = 0f;
            _d2 = 0f;
            _b1 = 0f;
            _b2 = 0f;
            _thk = 0f;
            _leMerLength = 0f;
            _a1 = 0f;
            _ic = 0f;
            _oc = 0f;
            _beta1BladeHub = 0f;
            _beta1Blade = 0f;
            _beta1BladeShr = 0f;
            _radHubSL = 0f;
            _radShrSL = 0f;
            _theta2 = 0f;
            // Five points each for Hub and Shr; an index above 4 throws IndexOutOfRangeException.
            _hub = new PointF[5];
            _shr = new PointF[5];
            for (int i = 0; i < 5; i++)
            {
                // new PointF() is (0,0), the same as the array's default, so these loops store
                // origin points without changing the initial contents.
                _hub[i] = new PointF();
                _shr[i] = new PointF();
            }
            // Four points each for both pairs of control arrays; valid indices are 0 to 3.
            _hubCtrl = new PointF[4];
            _shrCtrl = new PointF[4];
            _hubBetaCtrl = new PointF[4];
            _shrBetaCtrl = new PointF[4];
            for (int i = 0; i < 4; i++)
            {
                _hubCtrl[i] = new PointF();
                _shrCtrl[i] = new PointF();
                _hubBetaCtrl[i] = new PointF();
                _shrBetaCtrl[i] = new PointF();
            }
            _hubLE = new PointF();
            _shrLE = new PointF();
            _hubThetaLE = 0f;
            _shrThetaLE = 0f;
            _rake = 0f;
        }


        /// <summary>
        /// Input getters from here to RakeUser return constructor arguments unchanged, except
        /// D2User, which returns the metre value.
        /// </summary>
        public MelvirenVis.VistaCPDOptionTypes.TipDiamType D2Opt
        {
            get { return _d2Opt; }
        }

        public float HeadCoeffUser
        {
            get { return _headCoeffUser; }
        }

        public float D2User
        {
            get { return _d2User; }
        }

        public int NumVanes
        {
            get { return _numVanes; }
        }

        public float MinDiamFactor
        {
            get { return _minDiamFactor; }
        }

        public float ShaftDiamRatio
        {
            get { return _shaftDiamRatio; }
        }

        public float ThkRatio
        {
            get { return _thkRatio; }
        }

        public MelvirenVis.VistaCPDOptionTypes.ShrLEBetaType ShrBeta1Opt
        {
            get { return _shrBeta1Opt; }
        }

        public float Beta1BladeShrUser
        {
            get { return _beta1BladeShrUser; }
        }

        public float IncShrUser
        {
            get { return _incShrUser; }
        }

        public float Beta2Blade
        {
            get { return _beta2Blade; }
        }

        public float Theta1MerShr
        {
            get{ return _theta1MerShr; }
        }

        public float HubInletDraft
        {
            get { return _hubInletDraft; }
        }

        public MelvirenVis.VistaCPDOptionTypes.HubLEBetaType HubBeta1Opt
        {
            get { return _hubBeta1Opt; }
        }

        public float Beta1BladeHubUser
        {
            get { return _beta1BladeHubUser; }
        }

        public float Beta1BladeUser
        {
            get { return _beta1BladeUser; }
        }

        public float RakeUser
        {
            get { return _rakeUser; }
        }

        /// <summary>
        /// Internal and get-only: code outside the assembly can't read it, and nothing can change
        /// it after construction.
        /// </summary>
        internal float Fmax
        {
            get { return _fmax; }
        }

        /// <summary>
        /// Among the derived values, only this one and B1, LEMerLength, A1, IC, OC, RadHubSL,
        /// RadShrSL, Hub and Shr are internal; the rest are public.
        /// </summary>
        internal float DShaftMin
        {
            get { return _dShaftMin; }
            set { _dShaftMin = value; }
        }

        public float DShaft
        {
            get { return _dShaft; }
            set { _dShaft = value; }
        }

        public float DEye
        {
            get { return _dEye; }
            set { _dEye = value; }
        }

        public float DEyeHub
        {
            get { return _dEyeHub; }
            set { _dEyeHub = value; }
        }

        public float D1Hub
        {
            get { return _d1Hub; }
            set { _d1Hub = value; }
        }

        public float D1
        {
            get { return _d1; }
            set { _d1 = value; }
        }

        public float D1Shr
        {
            get { return _d1Shr; }
            set { _d1Shr = value; }
        }

        public float D2
        {
            get { return _d2; }
            set { _d2 = value; }
        }

        internal float B1
        {
            get { return _b1; }
            set { _b1 = value; }
        }

        public float B2
        {
            get { return _b2; }
            set { _b2 = value; }
        }

        public float Thk
        {
            get { return _thk; }
            set { _thk = value; }
        }

        internal float LEMerLength
        {
            get { return _leMerLength; }
            set { _leMerLength = value; }
        }

        internal float A1
        {
            get { return _a1; }
            set { _a1 = value; }
        }

        internal float IC
        {
            get { return _ic; }
            set { _ic = value; }
        }

        internal float OC
        {
            get { return _oc; }
            set { _oc = value; }
        }

        public float Beta1BladeHub
        {
            get { return _beta1BladeHub; }
            set { _beta1BladeHub = value; }
        }

        public float Beta1Blade
        {
            get { return _beta1Blade; }
            set { _beta1Blade = value; }
        }

        public float Beta1BladeShr
        {
            get { return _beta1BladeShr; }
            set { _beta1BladeShr = value; }
        }

        internal float RadHubSL
        {
            get { return _radHubSL; }
            set { _radHubSL = value; }
        }

        internal float RadShrSL
        {
            get { return _radShrSL; }
            set { _radShrSL = value; }
        }

        public float Theta2
        {
            get { return _theta2; }
            set { _theta2 = value; }
        }

        /// <summary>
        /// The setter replaces the array reference with no length check, so a caller can store an
        /// array of any size, or null.
        /// </summary>
        internal PointF[] Hub
        {
            get { return _hub; }
            set { _hub = value; }
        }

        internal PointF[] Shr
        {
            get { return _shr; }
            set { _shr = value; }
        }

        public PointF[] HubCtrl
        {
            get { return _hubCtrl; }
            set { _hubCtrl = value; }
        }

        public PointF[] ShrCtrl
        {
            get { return _shrCtrl; }
            set { _shrCtrl = value; }
        }

        public PointF[] HubBetaCtrl
        {
            get { return _hubBetaCtrl; }
            set { _hubBetaCtrl = value; }
        }

        public PointF[] ShrBetaCtrl
        {
            get { return _shrBetaCtrl; }
            set { _shrBetaCtrl = value; }
        }

        public PointF HubLE
        {
            get { return _hubLE; }
            set { _hubLE = value; }
        }

        public PointF ShrLE
        {
            get { return _shrLE; }
            set { _shrLE = value; }
        }

        public float HubThetaLE
        {
            get { return _hubThetaLE; }
            set { _hubThetaLE = value; }
        }

        public float ShrThetaLE
        {
            get { return _shrThetaLE; }
            set { _shrThetaLE = value; }
        }

        /// <summary>
        /// Last derived value; it stays 0 until a caller sets it and is held apart from the
        /// RakeUser input.
        /// </summary>
        public float Rake
        {
            get { return _rake; }
            set { _rake = value; }
        }
    }
}
