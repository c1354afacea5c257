// Host stand-in: the result of a call that may find nothing: whether it succeeded, and what it gives.
namespace Melmedex.Utilities
{
    public class MethodResult<T>
    {
        public MethodResult(bool success, T resultObject) { Success = success; ResultObject = resultObject; }
        public bool Success { get; private set; }
        public T ResultObject { get; private set; }
    }
}
