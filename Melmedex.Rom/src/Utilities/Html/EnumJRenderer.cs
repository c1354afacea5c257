/*
 * Shows a JSON integer as a label from a fixed table built from enum members, so a stored number
 * appears as a name. A value missing from the table falls back to GenericRenderer's plain number
 * output.
 */
using Melmedex.Core.Locale;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.UI;

namespace Melmedex.Rom.Utilities.Html
{
    class EnumJRenderer<T> : GenericRenderer where T : struct, IConvertible
    {
        private readonly Dictionary<int, string> _subLabels;
        
        public EnumJRenderer(string label, IDictionary<T, string> subLabels) : base(label)
        {
            // Keys are converted to int once, so lookups match the int that RendererBase.Render
            // parses from the JSON. Two enum members that share a numeric value make ToDictionary
            // throw.
            _subLabels = subLabels.ToDictionary(k => Convert.ToInt32(k.Key), k => k.Value);
        }

        protected override void renderIntValue(int value, HtmlTextWriter html)
        {
            if (_subLabels.TryGetValue(value, out var label))
                html.Write(label);
            else
                base.renderIntValue(value, html);
        }
    }
}
