/*
 * Lays out a JSON tree as nested HTML. While the depth counter is at most 3, each child gets a
 * heading whose level equals that counter, and its value is rendered one level deeper. Beyond 3,
 * objects and arrays open a ul and each child becomes an li reading "label: value" at the same
 * depth, so everything below stays a list. Array elements are titled through
 * GetNameForArrayMember, and a key not found in Renderers.List gets a fresh GenericRenderer.
 */
using Melmedex.Core.Locale;
using Newtonsoft.Json.Linq;
using System;
using System.Web.UI;

namespace Melmedex.Rom.Utilities.Html
{
    class GenericRenderer : RendererBase
    {
        private readonly uint _maxTitleDepth = 3;
        
        public GenericRenderer(string label, string singularLabel = null) : base(label, singularLabel)
        {
        }

        protected override void renderObject(JObject jobject, HtmlTextWriter html, uint titleLevel)
        {
            if (titleLevel > _maxTitleDepth)
                html.RenderBeginTag(HtmlTextWriterTag.Ul);

            base.renderObject(jobject, html, titleLevel);

            if (titleLevel > _maxTitleDepth)
                html.RenderEndTag();
        }

        protected override void renderArray(JArray jarray, HtmlTextWriter html, uint titleLevel)
        {
            if (titleLevel > _maxTitleDepth)
                html.RenderBeginTag(HtmlTextWriterTag.Ul);

            base.renderArray(jarray, html, titleLevel);
            
            if (titleLevel > _maxTitleDepth)
                html.RenderEndTag();
        }

        protected override void renderArrayChild(uint position, JToken child, RendererBase renderer, HtmlTextWriter html,
            uint titleLevel)
        {
            // The name is taken before the child is rendered because GetNameForArrayMember removes
            // a caption, solverId or workbenchId property from the object, so that value appears
            // only as the title.
            var label = GetNameForArrayMember(child, position);
            renderObjectChild(label, child, renderer, html, titleLevel);
        }

        protected override void renderObjectChild(string label, JToken child, RendererBase renderer, HtmlTextWriter html,
            uint titleLevel)
        {
            // Starting from Render(root, html, 1), top-level keys become h1, their children h2,
            // then h3. At level 4 the object or array is wrapped in ul and its children become li
            // items, and deeper levels stay lists because renderChildAsList does not raise the
            // level.
            if (titleLevel <= _maxTitleDepth)
                renderChildAsTitle(label, child, renderer, html, titleLevel);
            else
                renderChildAsList(label, child, renderer, html, titleLevel);
        }

        private void renderChildAsTitle(string label, JToken child, RendererBase childRenderer, HtmlTextWriter html, uint titleLevel)
        {
            html.RenderBeginTag($"h{titleLevel}");
            html.WriteEncodedText(label);
            html.RenderEndTag();
            childRenderer.Render(child, html, titleLevel + 1);
        }
        
        private void renderChildAsList(string label, JToken child, RendererBase childRenderer, HtmlTextWriter html,
            uint titleLevel)
        {
            html.RenderBeginTag(HtmlTextWriterTag.Li);
            html.WriteEncodedText(Message.Format("{0}: ", label));
            childRenderer.Render(child, html, titleLevel);
            html.RenderEndTag();
        }

        protected override RendererBase GetDefaultRendererForChildren(String label)
        {
            return new GenericRenderer(label);
        }
    }
}
