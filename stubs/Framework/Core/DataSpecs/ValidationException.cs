// Host stand-in: a value a spec rejects.
using System;

namespace Melmedex.Core.DataSpecs
{
    public class ValidationException : Exception
    {
        public ValidationException(string message) : base(message) { }
    }
}
