/*
 * Holds the volume flow and Cu2 values that volute.Meanline reads.
 */
namespace Melmedex.TurboSystem.CPDCore
{
	class voluteAero : baseAero
	{
		float _volflow;
		float _cu2;

		internal voluteAero()
		{}

		internal voluteAero(float volflow, float cu2)
		{
			_volflow = volflow;
			_cu2 = cu2;
		}

		public float Volflow
		{
			get
			{ return _volflow; }
		}

		public float Cu2
		{
			get
			{ return _cu2; }
		}
	}
}
