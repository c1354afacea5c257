/*
 * Generic delegate that decides from a typed tag whether to read.
 */
namespace Melmedex.Addins.Infrastructure.Solving.Sec.Communication
{
    internal delegate bool ShouldRead<T>(T tag);
}
