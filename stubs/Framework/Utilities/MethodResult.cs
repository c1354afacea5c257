// Host stand-in: the result of a Try... call (success flag and value); converts to its value.
namespace Melmedex.Utilities
{
    public class MethodResult<T>
    {
        public MethodResult(bool success, T resultObject) { Success = success; ResultObject = resultObject; }
        public bool Success { get; private set; }
        public T ResultObject { get; private set; }
        public static implicit operator T(MethodResult<T> result) { return result == null ? default(T) : result.ResultObject; }
    }
}
