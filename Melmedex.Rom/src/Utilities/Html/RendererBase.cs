/*
 * Turns a Newtonsoft JSON token into HTML by dispatching on its token type. Objects walk their
 * properties and pick each child's renderer from the shared Renderers.List by property name, or
 * from the subclass default. Arrays render every element with the current renderer, and scalars
 * are written through overridable hooks. Subclasses change the layout by overriding these hooks
 * and must supply GetDefaultRendererForChildren; titleLevel is passed down unchanged here, and
 * only subclasses advance it.
 */
using Melmedex.Core.Locale;
using Newtonsoft.Json.Linq;
using System;
using System.Globalization;
using System.Web.UI;

namespace Melmedex.Rom.Utilities.Html
{
    abstract class RendererBase
    {
        public readonly string Label;

        public readonly string SingularLabel;

        protected abstract RendererBase GetDefaultRendererForChildren(String label);

        protected RendererBase(string label, string singularLabel = null)
        {
            Label = label;
            // Without an explicit singular label, array members are named from
            // Message.Format("Item") followed by their 1-based position.
            SingularLabel = singularLabel ?? Message.Format("Item");
        }

        public void Render(JToken jtoken, HtmlTextWriter html, uint titleLevel)
        {
            switch (jtoken.Type)
            {
                case JTokenType.Object:
                    renderObject((JObject)jtoken, html, titleLevel);
                    break;
                case JTokenType.Array:
                    renderArray((JArray)jtoken, html, titleLevel);
                    break;
                case JTokenType.Integer:
                    // Integers outside int range are written as their JSON text.
                    var integerText = jtoken.ToString(Newtonsoft.Json.Formatting.None);
                    // For example, 3000000000 fails to parse and is written as its digits,
                    // bypassing renderIntValue and with it any enum label lookup.
                    if (int.TryParse(integerText, NumberStyles.Integer, CultureInfo.InvariantCulture, out var intValue))
                        renderIntValue(intValue, html);
                    else
                        html.Write(integerText);
                    break;
                case JTokenType.Float:
                    renderFloatValue(jtoken.ToObject<double>(), html);
                    break;
                case JTokenType.String:
                case JTokenType.Guid:
                case JTokenType.TimeSpan:
                case JTokenType.Raw:
                case JTokenType.Bytes:
                case JTokenType.Date:
                case JTokenType.Uri:
                    // Each of these token kinds is converted to a string and passed to
                    // renderStringValue, so all of them appear in quotes and HTML-encoded.
                    renderStringValue(jtoken.ToObject<string>(), html);
                    break;
                case JTokenType.Boolean:
                    renderBoolValue(jtoken.ToObject<bool>(), html);
                    break;
                case JTokenType.Null:
                case JTokenType.Undefined:
                    renderNoValue(html);
                    break;
                case JTokenType.None: // ignore
                case JTokenType.Property: // ignore
                case JTokenType.Constructor: // ignore
                case JTokenType.Comment: // ignore
                    break;
                default:
                    // A token type not listed above throws rather than being silently skipped.
                    throw new ArgumentOutOfRangeException();
            }
        }

        protected virtual void renderObject(JObject jobject, HtmlTextWriter html, uint titleLevel)
        {
            foreach (var childJToken in jobject.Properties())
            {
                // The label comes from the chosen renderer, not from the JSON key. A registered
                // key shows its table label, while an unknown key foo shows as foo wrapped in
                // double quotes by FormatRawString.
                var childRenderer = GetChildrenRenderer(childJToken.Name);
                renderObjectChild(childRenderer.Label, childJToken.Value, childRenderer, html, titleLevel);
            }
        }

        protected virtual void renderObjectChild(string label, JToken child, RendererBase renderer, HtmlTextWriter html,
            uint titleLevel)
        {
            html.WriteEncodedText(label);
            renderer.Render(child, html, titleLevel);
        }

        protected virtual void renderArray(JArray jarray, HtmlTextWriter html, uint titleLevel)
        {
            uint position = 0;
            foreach (var child in jarray)
            {
                // Elements are rendered with this same renderer, so the renderer registered for an
                // array also formats each element. Position starts at 0 and becomes the 1-based
                // suffix in GetNameForArrayMember.
                renderArrayChild(position, child, this, html, titleLevel);
                position++;
            }
        }

        protected virtual void renderArrayChild(uint position, JToken child, RendererBase renderer, HtmlTextWriter html,
            uint titleLevel)
        {
            renderer.Render(child, html, titleLevel);
        }

        protected virtual void renderFloatValue(double value, HtmlTextWriter html)
        {
            html.Write(value);
        }

        protected virtual void renderIntValue(int value, HtmlTextWriter html)
        {
            html.Write(value);
        }

        protected virtual void renderStringValue(string value, HtmlTextWriter html)
        {
            html.WriteEncodedText(FormatRawString(value));
        }

        protected virtual void renderBoolValue(bool value, HtmlTextWriter html)
        {
            html.Write(value ? Message.Format("True") : Message.Format("False"));
        }

        protected virtual void renderNoValue(HtmlTextWriter html)
        {
            html.Write(Message.Format("No value"));
        }

        protected string FormatRawString(string str)
        {
            // Adds double quotes around the text without escaping any inner quote; HTML encoding
            // happens where callers write the result.
            return $"\"{str}\"";
        }

        protected virtual RendererBase GetChildrenRenderer(string jsonKey)
        {
            if (Renderers.List.TryGetValue(jsonKey, out var result))
            {
                return result;
            }
            else
            {
                return GetDefaultRendererForChildren(FormatRawString(jsonKey));
            }
        }

        protected string GetNameForArrayMember(JToken jtoken, uint position)
        {
            if (jtoken.Type == JTokenType.Object)
            {
                var jobject = (JObject)jtoken;
                // The first key present among caption, solverId and workbenchId, checked in that
                // order, names the element and is removed from the JObject itself, so it is not
                // rendered again as a child. This changes the caller's JSON, and a second call on
                // the same object yields the next key or the positional name.
                if (jobject.TryGetValue("caption", out var value))
                {
                    jobject.Remove("caption");
                    return FormatRawString(value.ToString());
                }
                if (jobject.TryGetValue("solverId", out value))
                {                    
                    jobject.Remove("solverId");
                    return FormatRawString(value.ToString());
                }
                if (jobject.TryGetValue("workbenchId", out value))
                {
                    jobject.Remove("workbenchId");
                    return FormatRawString(value.ToString());
                }
            }

            // This is the fallback name, also used for elements that are not objects: position 2
            // with SingularLabel "Task" gives "Task 3".
            return $"{SingularLabel} {position + 1}";
        }

    }
}
