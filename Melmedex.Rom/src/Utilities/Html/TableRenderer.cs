/*
 * Renders JSON arrays of objects as bordered HTML tables, one table per distinct ordered list of
 * property names. Each table starts with a header row of the renderer labels for those keys. Each
 * object then becomes a Tr row with one Td cell per property value. Arrays that are empty or do
 * not start with an object use the base rendering. Child values get TableRenderers too, so nesting
 * keeps this layout.
 */
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.UI;

namespace Melmedex.Rom.Utilities.Html
{
    /// <summary>
    /// Renderer that displays arrays as tables.
    /// </summary>
    class TableRenderer : RendererBase
    {
        public TableRenderer(string label) :
            base(label)
        {
        }

        protected override void renderObject(JObject jobject, HtmlTextWriter html, uint titleLevel)
        {
            // Wrapping the object in Tr is what makes each array element a table row.
            html.RenderBeginTag(HtmlTextWriterTag.Tr);
            base.renderObject(jobject, html, titleLevel);
            html.RenderEndTag();
        }

        protected override void renderArray(JArray jarray, HtmlTextWriter html, uint titleLevel)
        {
            // apply special render to list of objects only
            if (!jarray.Any() || jarray.First.Type != JTokenType.Object)
            {
                base.renderArray(jarray, html, titleLevel);
                return;
            }

            // Objects are grouped by their property names in order, so [{a,b},{a,b},{b,a}] yields
            // two tables: one with two rows, one with one.
            foreach (var group in jarray.Cast<JObject>().GroupBy((jobject) => jobject.Properties().Select((property) => property.Name), new KeyComparer()))
            {
                html.AddAttribute(HtmlTextWriterAttribute.Border, "1");
                html.RenderBeginTag(HtmlTextWriterTag.Table);

                html.RenderBeginTag(HtmlTextWriterTag.Tr);
                foreach (var key in group.Key)
                {
                    html.RenderBeginTag(HtmlTextWriterTag.Th);
                    // Header text is the Label of the renderer picked for that key, matching the
                    // renderer used for its cells.
                    html.WriteEncodedText(GetChildrenRenderer(key).Label);
                    html.RenderEndTag();
                }
                html.RenderEndTag();

                // Only this group's objects are passed on, so each table holds just the rows that
                // match its header.
                base.renderArray(new JArray(group), html, titleLevel);

                html.RenderEndTag();
            }
        }

        protected override void renderObjectChild(string label, JToken child, RendererBase renderer, HtmlTextWriter html, uint titleLevel)
        {
            // The label is not written here; the header row already names the column.
            html.RenderBeginTag(HtmlTextWriterTag.Td);
            renderer.Render(child, html, titleLevel);
            html.RenderEndTag();
        }

        protected override RendererBase GetDefaultRendererForChildren(string label)
        {
            return new TableRenderer(label);
        }

        /// <summary>
        /// Compares key sequences by content and order, since GroupBy would otherwise compare the
        /// sequence objects by reference.
        /// </summary>
        private class KeyComparer : IEqualityComparer<IEnumerable<string>>
        {
            public bool Equals(IEnumerable<string> x, IEnumerable<string> y)
            {
                if (ReferenceEquals(x, y))
                {
                    return true;
                }
                if (x == null || y == null)
                {
                    return false;
                }
                return x.SequenceEqual(y);
            }

            public int GetHashCode(IEnumerable<string> obj)
            {
                // calculate sequence from the collection. 
                // Collections that have same sequence will have the same hash code.
                int hash = 19;
                // Hash combines elements in order, consistent with SequenceEqual: ["a"] gives
                // 19*31 + hash("a"), while ["a","b"] and ["b","a"] usually differ.
                foreach (var el in obj)
                {
                    hash = hash * 31 + (el == null ? 0 : el.GetHashCode());
                }
                return hash;
            }
        }
    }
}
