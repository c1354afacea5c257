
namespace Melmedex.Addins.Infrastructure.Solving.Sec.Communication
{
	/// <summary>
	/// Represents a function that handles a received SEC packet.
	/// </summary>
	public delegate void PacketHandlerFunction(string packet);
}
