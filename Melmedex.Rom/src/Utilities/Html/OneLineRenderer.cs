/*
 * Renders JSON compactly on one line: a non-empty object becomes a parenthesised, comma-separated
 * list of its properties. Each property is written as its label, then a space before values that
 * have content of their own or a colon before others. Object elements in arrays are prefixed with
 * a name from GetNameForArrayMember. Children also get OneLineRenderers by default, so nesting
 * stays inline, e.g. "a: 1, b (x: 2)".
 */
using Newtonsoft.Json.Linq;
using System.Linq;
using System.Web;
using System.Web.UI;

namespace Melmedex.Rom.Utilities.Html
{
    /// <summary>
    /// Renderer that shows object properties on one line.
    /// </summary>
    class OneLineRenderer : RendererBase
    {
        public OneLineRenderer(string label, string singularLabel = null) :
            base(label, singularLabel)
        {
        }

        protected override void renderObject(JObject jobject, HtmlTextWriter html, uint titleLevel)
        {
            // An object with no properties writes nothing at all, not even empty parentheses.
            if (jobject.Properties().Any())
            {
                html.Write("(");
                base.renderObject(jobject, html, titleLevel);
                html.Write(")");
            }
        }

        protected override RendererBase GetDefaultRendererForChildren(string label)
        {
            // roms properties are rendered on one line too
            return new OneLineRenderer(label);
        }

        protected override void renderArrayChild(uint position, JToken child, RendererBase renderer, HtmlTextWriter html, uint titleLevel)
        {
            if (child.Type == JTokenType.Object)
            {
                // Only object elements get a name prefix, HTML-encoded here because Write does not
                // encode.
                var name = GetNameForArrayMember(child, position);
                html.Write("{0} ", HttpUtility.HtmlEncode(name));
            }
            renderer.Render(child, html, titleLevel);
            // Comma only between elements, so none trails the last one.
            if (child.Next != null)
            {
                html.Write(", ");
            }
        }

        protected override void renderObjectChild(string label, JToken child, RendererBase renderer, HtmlTextWriter html, uint titleLevel)
        {
            html.WriteEncodedText(label);
            // Values with content, such as non-empty objects, bring their own parentheses, so a
            // space reads better than a colon; scalars and empty containers get ": ".
            html.Write(child.HasValues ? " " : ": ");
            renderer.Render(child, html, titleLevel);
            // child is the property's value, so its Parent is the JProperty, whose next sibling
            // decides whether a separator follows.
            if (child.Parent.Next != null)
            {
                html.Write(", ");
            }
        }
    }
}
