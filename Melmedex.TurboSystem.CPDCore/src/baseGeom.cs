/*
 * Empty abstract base for the geom object that each component receives.
 */
namespace Melmedex.TurboSystem.CPDCore
{
    abstract class baseGeom
    {
        internal baseGeom() 
        { }
    }
}
