/*
 * Holds a pump's components and runs each one's Meanline in list order; the list is the caller's
 * own instance, kept by reference.
 */
using System.Collections.Generic;

namespace Melmedex.TurboSystem.CPDCore
{
    class pump
    {
        private List<component> _components;

        internal pump(List<component> components)
        {
            _components = components;
        }

        internal void Calculate()
        {
            foreach (component comp in _components)
            {
                comp.Meanline();
            }
        }

        public List<component> Components
        {
            get { return _components; }
        }
    }
}
