/*
 * Holds the volute inputs, the derived station and diffuser values, and the per-station lists.
 * volute.Meanline reads the inputs, which are read-only after construction, and writes everything
 * else through setters. The full constructor divides the lengths R2, B2, ImpThk and the user
 * diffuser sizes by 1000. It leaves the angles ThetaCR and Theta2 as given, in degrees, as
 * volute.cs converts them with π/180. All derived values start at zero, and the eight lists start
 * empty. The parameterless constructor creates no lists, so Meanline needs an object from the full
 * constructor. Each list is indexed by station, 0 to NSec-1.
 */
using System.Collections.Generic;

namespace Melmedex.TurboSystem.CPDCore
{
	class voluteGeom : baseGeom
	{
		float _r2, _b2, _impThk, _thetaCR, _theta2, _aspectRatio, _diamDiffUser, _lengthDiffUser;
		bool _userDiamDiff, _userLengthDiff;
		int _nSec;
		bool _elliptic, _rectangular;

		// stations
		float _shrThk, _axClear, _b3, _tongueThk, _tongueClear, _r3;

		// diffuser
		float _diamDiff, _lengthDiff, _thetaDiff, _areaDiff, _heightDiff;

		List<float> _aOverR;
		List<float> _r, _a, _rminor, _rmajor, _height, _width, _router;

		internal voluteGeom()
		{}

		internal voluteGeom(float r2, float b2, float impThk, float thetaCR, float theta2, int nSec, bool elliptic, bool rectangular, float aspectRatio,
			bool userDiamDiff, float diamDiffUser, bool userLengthDiff, float lengthDiffUser)
		{
			// Only lengths are scaled; AspectRatio, NSec and the flags are kept as given.
			_r2 = r2/1000; _b2 = b2/1000; _impThk = impThk/1000; _thetaCR = thetaCR; _theta2 = theta2; 
			_nSec = nSec; _elliptic = elliptic; _rectangular = rectangular; 
			_aspectRatio = aspectRatio; _userDiamDiff = userDiamDiff;
			_diamDiffUser = diamDiffUser/1000; _userLengthDiff = userLengthDiff;
			_lengthDiffUser = lengthDiffUser/1000;

			// Zero until Meanline runs.
			_shrThk = 0; _axClear = 0; _b3 = 0; _tongueThk = 0; _tongueClear = 0; _r3 = 0;
			_diamDiff = 0; _lengthDiff = 0; _thetaDiff = 0; _areaDiff = 0; _heightDiff = 0;

			// The lists stay empty until Meanline fills each of them with NSec entries.
			_aOverR = new List<float>();
			_r = new List<float>();
			_a = new List<float>();
			_rminor = new List<float>();
			_rmajor = new List<float>();
			_height = new List<float>();
			_width = new List<float>();
			_router = new List<float>();
		}

		public float R2
		{
			get
			{ return _r2; }
		}

		public float B2
		{
			get
			{ return _b2; }
		}

		public float ImpThk
		{
			get
			{ return _impThk; }
		}

		public float ThetaCR
		{
			get
			{ return _thetaCR; }
		}

		public float Theta2
		{
			get
			{ return _theta2; }
		}

		/// <summary>
		/// Sets how many stations Meanline computes; it must be at least 1.
		/// </summary>
		public int NSec
		{
			get
			{ return _nSec; }
		}

		public bool Elliptic
		{
			get
			{ return _elliptic; }
		}

		public bool Rectangular
		{
			get
			{ return _rectangular; }
		}

		/// <summary>
		/// Used by Meanline as section height divided by width, for rectangular stations and for
		/// HeightDiff.
		/// </summary>
		public float AspectRatio
		{
			get
			{ return _aspectRatio; }
		}

		/// <summary>
		/// When true, Meanline copies DiamDiffUser into DiamDiff instead of deriving it from the
		/// last station's area.
		/// </summary>
		public bool UserDiamDiff
		{
			get
			{ return _userDiamDiff; }
		}

		public float DiamDiffUser
		{
			get
			{ return _diamDiffUser; }
		}

		/// <summary>
		/// When true, Meanline copies LengthDiffUser into LengthDiff instead of computing it.
		/// </summary>
		public bool UserLengthDiff
		{
			get
			{ return _userLengthDiff; }
		}

		public float LengthDiffUser
		{
			get
			{ return _lengthDiffUser; }
		}

		public float ShrThk
		{
			get
			{ return _shrThk; }
			set
			{ _shrThk = value; }
		}

		public float AxClear
		{
			get
			{ return _axClear; }
			set
			{ _axClear = value; }
		}

		/// <summary>
		/// Meanline sets this to B2 plus shroud thickness and clearance on both sides, capped at
		/// twice B2.
		/// </summary>
		public float B3
		{
			get
			{ return _b3; }
			set
			{ _b3 = value; }
		}

		public float TongueThk
		{
			get
			{ return _tongueThk; }
			set
			{ _tongueThk = value; }
		}

		public float TongueClear
		{
			get
			{ return _tongueClear; }
			set
			{ _tongueClear = value; }
		}

		public float R3
		{
			get
			{ return _r3; }
			set
			{ _r3 = value; }
		}

		public float DiamDiff
		{
			get
			{ return _diamDiff; }
			set
			{ _diamDiff = value; }
		}

		public float LengthDiff
		{
			get
			{ return _lengthDiff; }
			set
			{ _lengthDiff = value; }
		}

		public float ThetaDiff
		{
			get
			{ return _thetaDiff; }
			set
			{ _thetaDiff = value; }
		}

		public float AreaDiff
		{
			get
			{ return _areaDiff; }
			set
			{ _areaDiff = value; }
		}

		public float HeightDiff
		{
			get
			{ return _heightDiff; }
			set
			{ _heightDiff = value; }
		}

		/// <summary>
		/// Area-to-radius ratio per station, zero at station 0.
		/// </summary>
		public List<float> AOverR
		{
			get
			{ return _aOverR; }
			set
			{ _aOverR= value; }
		}

		/// <summary>
		/// Radius of each station's section, set together with A.
		/// </summary>
		public List<float> R
		{
			get
			{ return _r; }
			set
			{ _r = value; }
		}

		public List<float> A
		{
			get
			{ return _a; }
			set
			{ _a = value; }
		}

		public List<float> Rminor
		{
			get
			{ return _rminor; }
			set
			{ _rminor = value; }
		}

		/// <summary>
		/// For elliptic stations only; half of B3 or equal to Rminor, depending on the branch
		/// Meanline took.
		/// </summary>
		public List<float> Rmajor
		{
			get
			{ return _rmajor; }
			set
			{ _rmajor = value; }
		}

		/// <summary>
		/// Height and Width are only filled for rectangular stations; for elliptic ones they stay
		/// zero.
		/// </summary>
		public List<float> Height
		{
			get
			{ return _height; }
			set
			{ _height = value; }
		}

		public List<float> Width
		{
			get
			{ return _width; }
			set
			{ _width = value; }
		}

		public List<float> Router
		{
			get
			{ return _router; }
			set
			{ _router = value; }
		}
	}
}
