using Melmedex.Addins.Infrastructure.Solving.Sec;
using Melmedex.Addins.Infrastructure.Solving.Sec.Communication;

namespace Melmedex.Addins.Infrastructure.Solving.Updating
{
    /// <summary>
    /// Data from information about created SEC.
    /// </summary>
    internal struct SecCreationData
    {
        /// <summary>
        /// The resultant AddinSecInputWriter.
        /// </summary>
        internal readonly AddinSecInputWriter InputWriter;
        /// <summary>
        /// The resultant Communication channel.
        /// </summary>
        internal readonly SecCommunicationChannelBase CommunicationChannel;

        /// <summary>
        /// Creates an instance of <see cref="SecCreationData"/>
        /// </summary>
        /// <param name="inputWriter">The input writer.</param>
        /// <param name="communicationChannel">The communication channel.</param>
        internal SecCreationData(AddinSecInputWriter inputWriter, SecCommunicationChannelBase communicationChannel)
        {
            // The struct holds references only; the writer and channel stay owned by the caller
            // that started the SEC.
            InputWriter = inputWriter;
            CommunicationChannel = communicationChannel;
        }
    }
}
