/*
 * Packet handler with an Enabled flag and a method that takes each string packet.
 */
namespace Melmedex.Addins.Infrastructure.Solving.Interfaces
{
	public interface ISecPacketHandler
	{
		bool Enabled { get; }

		void HandlePacket(string packet);
	}
}
