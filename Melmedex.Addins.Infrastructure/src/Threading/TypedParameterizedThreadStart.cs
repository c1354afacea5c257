namespace Melmedex.Addins.Infrastructure.Threading
{
    /// <summary>
    /// Describes an entry point of a thread executing code in parameterized form.
    /// A standard ParameterizedThreadStart can only take an object and the client is responsible for performing the casting to their type.
    /// This is a convenience delegate to internalize such things and is meant as a best practice when executing such threads.
    /// </summary>
    /// <typeparam name="T">The parameter type that the addin client has complete control over.</typeparam>
    /// <param name="parameter">The typed value passed to the thread.</param>
    public delegate void TypedParameterizedThreadStart<T>(T parameter);
}
