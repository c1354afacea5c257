using System.Collections.Generic;
using System.Linq;

namespace Melmedex.Addins.Infrastructure.Xml.TemplatesLoader.Detail
{
    /// <summary>
    /// List of input transfer types for a solver.
    /// The solver may be able to parse data from any one of these transfer types.
    /// </summary>
    internal class ComponentInputList
    {
        /// <summary>
        /// The list of component inputs to be updated per discovery.
        /// </summary>
        public List<ComponentInput> ListComponentInputs
        {
            // The setter can replace the list with null, which would break CellTemplate's loading
            // and copying loops.
            get { return _listComponentInputs; }
            set { _listComponentInputs = value; }
        }

        /// <summary>
        /// Whether or not the inputs can be empty, i.e. in limbo until they are
        /// able to be bound to a source.
        /// </summary>
        public bool AllowEmptyInputs
        {
            // Read from the InputList's AllowEmptyInputs attribute; false when that attribute is
            // absent.
            get;
            set;
        }

        /// <summary>
        /// Storage for list of component inputs.
        /// </summary>
        private List<ComponentInput> _listComponentInputs = new List<ComponentInput>();

    }
}
