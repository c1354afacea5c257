/*
 * Empty concrete baseGeom that a duct takes at construction.
 */
namespace Melmedex.TurboSystem.CPDCore
{
    class ductGeom : baseGeom
    {

        internal ductGeom() { }
    }
}
