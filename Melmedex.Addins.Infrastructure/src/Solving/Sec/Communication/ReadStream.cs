/*
 * Generic delegate that reads count bytes into a buffer at offset, given a typed tag, and returns
 * an int.
 */
namespace Melmedex.Addins.Infrastructure.Solving.Sec.Communication
{
    internal delegate int ReadStream<T>(byte[] buffer, int offset, int count, T tag);
}
