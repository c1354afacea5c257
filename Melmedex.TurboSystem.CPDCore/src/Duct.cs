/*
 * Builds a duct from a ductAero and a ductGeom, passing both objects up to component.
 */
using System;

namespace Melmedex.TurboSystem.CPDCore
{
    class duct : component
    {
        ductAero _aero;
        ductGeom _geom;

        internal duct(ductAero aero, ductGeom geom)
            : base(aero, geom)
        {
            // These fields shadow the base ones, so duct code can use the derived types directly
            // without casting from Aero or Geom.
            _aero = aero;
            _geom = geom;
        }

        internal override void Meanline()
        {
            throw new System.Exception("The method or operation is not implemented.");
        }
    }
}
