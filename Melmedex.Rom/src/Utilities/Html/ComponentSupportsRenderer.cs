/*
 * Gives child values a new OneLineRenderer as their default renderer, so component-support entries
 * show their properties on one line.
 */
using Melmedex.Core.Locale;
using System.Web.UI;

namespace Melmedex.Rom.Utilities.Html
{
    class ComponentSupportsRenderer : GenericRenderer
    {
        public ComponentSupportsRenderer(string label, string singularLabel = null) :
            base(label, singularLabel)
        {
        }

        protected override RendererBase GetDefaultRendererForChildren(string label)
        {
            // roms properties are rendered on one line
            return new OneLineRenderer(label);
        }
    }
}
