/*
 * Empty concrete baseAero that a duct takes at construction.
 */
namespace Melmedex.TurboSystem.CPDCore
{
    class ductAero : baseAero
    {
        internal ductAero(){}

    }
}
