/*
 * Delegate for polling work that takes an untyped parameter and returns a bool.
 */
namespace Melmedex.Addins.Infrastructure.Threading
{
  public delegate bool ParameterizedPollingWork(object parameter);
}
