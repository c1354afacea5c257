/*
 * Delegate type for a callback that takes no arguments and returns nothing.
 */
namespace Melmedex.Addins.Infrastructure.Remoting
{
	public delegate void FrameworkEventHandler();
}
