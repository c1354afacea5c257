/*
 * Delegate types for parameterless calls; one returns nothing and the generic one returns T.
 */
using Melmedex.Addins.Infrastructure.Remoting;

namespace Melmedex.Addins.Infrastructure.Remoting
{
	public delegate void RemotingApiMethod();
	public delegate T RemotingApiMethod<T>();
}
