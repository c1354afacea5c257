/*
 * Pairs vane aero and vane geometry records: passes both to the component base and also keeps its
 * own typed references.
 */
using System;

namespace Melmedex.TurboSystem.CPDCore
{
    class vane : component
    {
        private vaneAero _aero;
        private vaneGeom _geom;

        internal vane(vaneAero aero, vaneGeom geom) : base(aero, geom)
        {
            _aero = aero;
            _geom = geom;
        }

        internal override void Meanline()
        {
            throw new Exception("The method or operation is not implemented.");
        }
    }
}
