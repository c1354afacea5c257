/*
 * Writes a version array as its elements joined by dots instead of using the generic array
 * rendering.
 */
using Newtonsoft.Json.Linq;
using System.Web.UI;

namespace Melmedex.Rom.Utilities.Html
{
    internal class WBVersionRenderer : GenericRenderer
    {
        public WBVersionRenderer(string label = null) : base(label) { }
        protected override void renderArray(JArray jarray, HtmlTextWriter html, uint titleLevel)
        {
            // For example, [2, 1, 0] is written as 2.1.0.
            html.Write(string.Join(".", jarray));
        }
    }
}
