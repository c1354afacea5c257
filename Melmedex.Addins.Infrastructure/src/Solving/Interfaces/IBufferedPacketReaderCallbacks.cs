/*
 * Callbacks for checking end of stream and whether to read, reading count bytes into a buffer at
 * offset, and handing over each complete packet string.
 */
using Melmedex.Addins.Infrastructure.Solving.Sec.Communication;

namespace Melmedex.Addins.Infrastructure.Solving.Interfaces
{
    public interface IBufferedPacketReaderCallbacks
    {
        bool EndOfStream();

        bool ShouldRead();

        int ReadStream(byte[] buffer, int offset, int count);

        void ProcessCompletePacket(string packet);
    }
}
