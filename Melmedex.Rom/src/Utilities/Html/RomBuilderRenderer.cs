/*
 * Renders a ROM builder's JSON with the generic layout, except that the "type" key goes through a
 * shared enum renderer. That renderer shows readable names for the listed RomBuilderType values.
 */
using Melmedex.Core.Locale;
using Melmedex.Rom.Interop.Configuration;
using System.Collections.Generic;

namespace Melmedex.Rom.Utilities.Html
{
    class RomBuilderRenderer : GenericRenderer
    {
        public RomBuilderRenderer(string label) :
            base(label)
        {
        }

        /// <summary>
        /// Only the exact key "type" is intercepted; every other key keeps the base choice.
        /// </summary>
        protected override RendererBase GetChildrenRenderer(string jsonKey)
        {
            switch (jsonKey)
            {
                case "type":
                    return _romBuilderTypeRenderer;
                default:
                    return base.GetChildrenRenderer(jsonKey);
            }
        }

        /// <summary>
        /// Static, so one instance and its Message.Format labels serve every RomBuilderRenderer.
        /// The dictionary maps three enum values to display text.
        /// </summary>
        readonly private static EnumJRenderer<RomBuilderType> _romBuilderTypeRenderer =
            new EnumJRenderer<RomBuilderType>(
                label: Message.Format("Type"),
                subLabels: new Dictionary<RomBuilderType, string>
                {
                    { RomBuilderType.Unknown, Message.Format("Unknown ROM builder type") },
                    { RomBuilderType.SVD_Surrogate, Message.Format("SVD surrogate") },
                    { RomBuilderType.SVD_Surrogate_Refinement, Message.Format("SVD surrogate with refinement") },
                    });
    }
}
