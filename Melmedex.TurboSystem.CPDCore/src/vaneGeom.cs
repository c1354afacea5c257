/*
 * Vane geometry record with no members beyond its base geometry type.
 */
namespace Melmedex.TurboSystem.CPDCore
{
    class vaneGeom : baseGeom
    {
        internal vaneGeom() { }
    }
}
