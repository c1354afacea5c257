/*
 * Holds the inputs and results of an impeller flow calculation as plain float fields. The
 * constructor records the operating inputs and user-entered efficiencies and clears every result
 * field to zero. The inputs expose getters only, so they stay fixed for the object's life. Result
 * values have setters so other code can fill them in. This class does no arithmetic and no checks
 * of its own. Members marked internal are reachable only inside the assembly; public ones are also
 * visible to outside callers.
 */
using System.Runtime.CompilerServices;

namespace Melmedex.TurboSystem.CPDCore
{
    /// <summary>
    /// Store the calculated aero properties for the impeller.
    /// </summary>
    class impellerAero : baseAero
    {
        #region instance variables
        /// <summary>
        /// Operating inputs are set once by the parameterized constructor and are readable only,
        /// since their properties have no setters.
        /// </summary>
        private float _speed;
        private float _rho;
        private float _volflow;
        private float _head;
        private float _alphaIn;
        private float _merVelRatio;

        /// <summary>
        /// User-entered efficiencies are kept apart from the computed efficiencies below, so
        /// setting a computed value never overwrites what the user supplied.
        /// </summary>
        private float _hydEffUser;
        private float _volEffUser;
        private float _mechEffUser;
        private float _pumpEffUser;
        /// <summary>
        /// Only stored and returned here; nothing in this class chooses between the user and
        /// computed efficiencies based on this flag.
        /// </summary>
        private bool _effCorrel;
        /// <summary>
        /// Computed efficiencies and every derived result from here down start at zero and are
        /// writable through their properties.
        /// </summary>
        private float _hydEff;
        private float _volEff;
        private float _mechEff;
        private float _pumpEff;
        private float _omega;
        private float _qImp;
        private float _massflow;
        private float _q_over_n;
        private float _omega_s;
        private float _ns;
        private float _nq;
        private float _ks;
        private float _powHyd;
        private float _powShaft;
        /// <summary>
        /// These values come in sets of three: a plain one plus Hub and Shr variants. Each has its
        /// own field and setter, so filling one leaves the other two untouched.
        /// </summary>
        private float _u1;
        private float _u1Hub;
        private float _u1Shr;
        private float _w1;
        private float _w1Hub;
        private float _w1Shr;
        private float _cm1;
        private float _cm1Hub;
        private float _cm1Shr;
        private float _cu1;
        private float _cu1Hub;
        private float _cu1Shr;
        private float _beta1;
        private float _beta1Hub;
        private float _beta1Shr;
        private float _inc;
        private float _incHub;
        private float _incShr;
        private float _u2;
        private float _cus;
        private float _cu2;
        private float _cu2Noslip;
        private float _w2Noslip;
        private float _cm2;
        private float _beta2;
        private float _w2;
        private float _c2;
        private float _alpha2;
        private float _diffRatio;
        private float _headCoeff;
        private float _flowCoeff;
        private float _npshr;
        private float _nss;
        #endregion

        /// <summary>
        /// Leaves every field at its C# default: floats at 0 and the flag false. The result is the
        /// same as the other constructor given all-zero inputs and a false flag.
        /// </summary>
        internal impellerAero() { }
        /// <summary>
        /// Arguments are stored exactly as given, with no range checks, so zero, negative or NaN
        /// values are kept as they are.
        /// </summary>
        internal impellerAero(float speed, float rho, float volflow, float head, float alphaIn, float merVelRatio, bool effCorrel, float hydEffUser, float volEffUser, float mechEffUser, float pumpEffUser)
        {
            _speed = speed;
            _rho = rho;
            _volflow = volflow;
            _head = head;
            _alphaIn = alphaIn;
            _merVelRatio = merVelRatio;
            _effCorrel = effCorrel;
            _hydEffUser = hydEffUser;
            _volEffUser = volEffUser;
            _mechEffUser = mechEffUser;
            _pumpEffUser = pumpEffUser;
            // These explicit zeros repeat the C# default for float fields. They make each result's
            // starting value visible but change nothing.
            _hydEff = 0;
            _volEff = 0;
            _mechEff = 0;
            _pumpEff = 0;
            _omega = 0;
            _qImp = 0;
            _massflow = 0;
            _q_over_n = 0;
            _omega_s = 0;
            _ns = 0;
            _nq = 0;
            _ks = 0;
            _powHyd = 0;
            _powShaft = 0;
            _u1 = 0;
            _u1Hub = 0;
            _u1Shr = 0;
            _w1 = 0;
            _w1Hub = 0;
            _w1Shr = 0;
            _cm1 = 0;
            _cm1Hub = 0;
            _cm1Shr = 0;
            _cu1 = 0;
            _cu1Hub = 0;
            _cu1Shr = 0;
            _beta1 = 0;
            _beta1Hub = 0;
            _beta1Shr = 0;
            _inc = 0;
            _incHub = 0;
            _incShr = 0;
            _u2 = 0;
            _cus = 0;
            _cu2 = 0;
            _cu2Noslip = 0;
            _w2Noslip = 0;
            _cm2 = 0;
            _beta2 = 0;
            _w2 = 0;
            _c2 = 0;
            _alpha2 = 0;
            _diffRatio = 0;
            _headCoeff = 0;
            _flowCoeff = 0;
            _npshr = 0;
            _nss = 0;
        }


        /// <summary>
        /// Input properties from here to PumpEffUser have getters only, so after construction the
        /// inputs can't be changed through this class.
        /// </summary>
        public float Speed
        {
            get { return _speed; }
        }

        public float Rho
        {
            get { return _rho; }
        }

        public float Volflow
        {
            get { return _volflow; }
        }

        public float Head
        {
            get { return _head; }
        }

        public float AlphaIn
        {
            get { return _alphaIn; }
        }

        public float MerVelRatio
        {
            get { return _merVelRatio; }
        }

        public bool EffCorrel
        {
            get { return _effCorrel; }
        }

        public float HydEffUser
        {
            get { return _hydEffUser; }
        }

        public float VolEffUser
        {
            get { return _volEffUser; }
        }

        public float MechEffUser
        {
            get { return _mechEffUser; }
        }

        public float PumpEffUser
        {
            get { return _pumpEffUser; }
        }

        /// <summary>
        /// From here on, properties are read-write with no validation; a setter accepts any float,
        /// including NaN or infinity.
        /// </summary>
        public float HydEff
        {
            get { return _hydEff; }
            set { _hydEff = value; }
        }

        public float VolEff
        {
            get { return _volEff; }
            set { _volEff = value; }
        }

        public float MechEff
        {
            get { return _mechEff; }
            set { _mechEff = value; }
        }

        public float PumpEff
        {
            get { return _pumpEff; }
            set { _pumpEff = value; }
        }

        /// <summary>
        /// Internal, so visible only inside this assembly, unlike the public results around it.
        /// </summary>
        internal float Omega
        {
            get { return _omega; }
            set { _omega = value; }
        }

        internal float QImp
        {
            get { return _qImp; }
            set { _qImp = value; }
        }

        internal float Massflow
        {
            get { return _massflow; }
            set { _massflow = value; }
        }

        internal float QoverN
        {
            get { return _q_over_n; }
            set { _q_over_n = value; }
        }

        public float Omega_s
        {
            get { return _omega_s; }
            set { _omega_s = value; }
        }

        public float Ns
        {
            get { return _ns; }
            set { _ns = value; }
        }

        public float Nq
        {
            get { return _nq; }
            set { _nq = value; }
        }

        public float Ks
        {
            get { return _ks; }
            set { _ks = value; }
        }

        /// <summary>
        /// Internal like Omega, QImp, Massflow and QoverN; PowShaft next to it is public.
        /// </summary>
        internal float PowHyd
        {
            get { return _powHyd; }
            set { _powHyd = value; }
        }

        public float PowShaft
        {
            get { return _powShaft; }
            set { _powShaft = value; }
        }

        public float U1
        {
            get { return _u1; }
            set { _u1 = value; }
        }

        public float U1Hub
        {
            get { return _u1Hub; }
            set { _u1Hub = value; }
        }

        public float U1Shr
        {
            get { return _u1Shr; }
            set { _u1Shr = value; }
        }

        public float W1
        {
            get { return _w1; }
            set { _w1 = value; }
        }

        public float W1Hub
        {
            get { return _w1Hub; }
            set { _w1Hub = value; }
        }

        public float W1Shr
        {
            get { return _w1Shr; }
            set { _w1Shr = value; }
        }

        public float Cm1
        {
            get { return _cm1; }
            set { _cm1 = value; }
        }

        public float Cm1Hub
        {
            get { return _cm1Hub; }
            set { _cm1Hub = value; }
        }

        public float Cm1Shr
        {
            get { return _cm1Shr; }
            set { _cm1Shr = value; }
        }

        public float Cu1
        {
            get { return _cu1; }
            set { _cu1 = value; }
        }

        public float Cu1Hub
        {
            get { return _cu1Hub; }
            set { _cu1Hub = value; }
        }

        public float Cu1Shr
        {
            get { return _cu1Shr; }
            set { _cu1Shr = value; }
        }

        public float Beta1
        {
            get { return _beta1; }
            set { _beta1 = value; }
        }

        public float Beta1Hub
        {
            get { return _beta1Hub; }
            set { _beta1Hub = value; }
        }

        public float Beta1Shr
        {
            get { return _beta1Shr; }
            set { _beta1Shr = value; }
        }

        public float Inc
        {
            get { return _inc; }
            set { _inc = value; }
        }

        public float IncHub
        {
            get { return _incHub; }
            set { _incHub = value; }
        }

        public float IncShr
        {
            get { return _incShr; }
            set { _incShr = value; }
        }

        public float U2
        {
            get { return _u2; }
            set { _u2 = value; }
        }

        public float Cus
        {
            get { return _cus; }
            set { _cus = value; }
        }

        public float Cu2
        {
            get { return _cu2; }
            set { _cu2 = value; }
        }

        /// <summary>
        /// Cu2Noslip, W2Noslip and Cm2 are internal, unlike the public U2, Cus and Cu2 before them
        /// and Beta2 after them.
        /// </summary>
        internal float Cu2Noslip
        {
            get { return _cu2Noslip; }
            set { _cu2Noslip = value; }
        }

        internal float W2Noslip
        {
            get { return _w2Noslip; }
            set { _w2Noslip = value; }
        }

        internal float Cm2
        {
            get { return _cm2; }
            set { _cm2 = value; }
        }

        public float Beta2
        {
            get { return _beta2; }
            set { _beta2 = value; }
        }

        public float W2
        {
            get { return _w2; }
            set { _w2 = value; }
        }

        public float C2
        {
            get { return _c2; }
            set { _c2 = value; }
        }

        public float Alpha2
        {
            get { return _alpha2; }
            set { _alpha2 = value; }
        }

        public float DiffRatio
        {
            get { return _diffRatio; }
            set { _diffRatio = value; }
        }

        public float HeadCoeff
        {
            get { return _headCoeff; }
            set { _headCoeff = value; }
        }

        public float FlowCoeff
        {
            get { return _flowCoeff; }
            set { _flowCoeff = value; }
        }

        public float NPSHr
        {
            get { return _npshr; }
            set { _npshr = value; }
        }

        /// <summary>
        /// Last result field; like the others it stays 0 until a caller sets it.
        /// </summary>
        public float Nss
        {
            get { return _nss; }
            set { _nss = value; }
        }
        
    }
}
