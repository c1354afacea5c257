/*
 * Holds the baseAero and baseGeom objects passed in at construction and exposes them through
 * read-only properties, while each subclass supplies its own Meanline.
 */
namespace Melmedex.TurboSystem.CPDCore
{
    abstract class component
    {
        baseAero _aero;
        baseGeom _geom;
        internal abstract void Meanline();

        internal component(baseAero aero, baseGeom geom)
        {
            _aero = aero;
            _geom = geom;
        }
        internal baseAero Aero { get { return _aero; } }
        internal baseGeom Geom { get { return _geom; } }
    }
}
