/*
 * Turns a JSON summary into a standalone HTML page string. The summary is parsed into a JObject,
 * an html/head/style block with collapsed, bordered table cells is written, and the body is handed
 * to GenericRenderer, which renders the parsed object starting at level 1.
 */
using System.IO;
using System.Web.UI;

using Melmedex.Rom.Utilities.Html;

using Newtonsoft.Json.Linq;

namespace Melmedex.Rom.Utilities
{
    public static class ConfigToHtmlConverter
    {
        public static string BuildHtml(string jsonSummary)
        {
            var stringWriter = new StringWriter();
            using (var writer = new HtmlTextWriter(stringWriter))
            {
                // JObject.Parse throws on malformed JSON or on a root that is not an object, and
                // this happens before any markup is written.
                var config = JObject.Parse(jsonSummary);

                writer.RenderBeginTag(HtmlTextWriterTag.Html);
                writer.RenderBeginTag(HtmlTextWriterTag.Head);

                writer.RenderBeginTag(HtmlTextWriterTag.Style);
                writer.Write(@"

        table {
            border-collapse: collapse;
        }

        td, th {
            border: 1px solid #9e9e9e;
            padding: 4px;
        }
                ");
                writer.RenderEndTag();

                writer.RenderEndTag();
                writer.RenderBeginTag(HtmlTextWriterTag.Body);

                var renderer = new GenericRenderer("", null);
                renderer.Render(config, writer, 1);

                writer.RenderEndTag();

                writer.RenderEndTag();
            }

            // The string is read after the using block, by which point every begun tag has been
            // closed.
            return stringWriter.ToString();
        }
    }
}
