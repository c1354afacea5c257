/*
 * Delegate run against a sandbox, given its directory path and an untyped tag.
 */
namespace Melmedex.Addins.Infrastructure.Solving.Data
{
    public delegate void OperationToInvokeOnSandbox(string sandboxDirectory, object tag);
}
