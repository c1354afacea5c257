/*
 * Carries the write context and the design point parameter references that
 * NonParametricChangeEventSource reads from a matched event's "AffectedParameters" data.
 */
namespace Melmedex.Rom.Events
{
    using System.Collections.Generic;

    using Melmedex.Core.Commands;
    using Melmedex.Core.DataModel;

    internal class NonParametricChangeEventArgs : CommandEventArgs
    {

        /// <summary>
        /// The Design Point Parameter references that were changed.
        /// </summary>
        public IEnumerable<DataReference> AffectedParameters { get; private set; }

        /// <summary>
        /// Stores the sequence as given; it is not enumerated here.
        /// </summary>
        public NonParametricChangeEventArgs(IFullContext context, IEnumerable<DataReference> affectedParameters) : base(context)
        {
            this.AffectedParameters = affectedParameters;
        }
    }
}
