/*
 * Renders task JSON like the generic renderer, except that the "type" key goes to a shared enum
 * renderer that shows display text for each task type value. Every other key falls back to the
 * base lookup.
 */
using Melmedex.Rom.Interop.Configuration;
using Melmedex.Core.Locale;
using Newtonsoft.Json.Linq;
using System.Collections.Generic;

namespace Melmedex.Rom.Utilities.Html
{
    internal class TaskRenderer : GenericRenderer
    {
        public TaskRenderer(string label, string singularLabel = null) : base(label, singularLabel) { }

        protected override RendererBase GetChildrenRenderer(string jsonKey)
        {
            switch (jsonKey)
            {
                // Only the exact, case-sensitive key "type" matches here.
                case "type":
                    return _taskTypeRenderer;
                default:
                    return base.GetChildrenRenderer(jsonKey);
            }
        }

        /// <summary>
        /// Static, so one instance is built once and shared by every TaskRenderer. Each listed
        /// TaskType maps to text produced by Message.Format.
        /// </summary>
        private static readonly EnumJRenderer<TaskType>
            _taskTypeRenderer = new EnumJRenderer<TaskType>(
                Message.Format("Type"),
                new Dictionary<TaskType, string>
                {
                    {TaskType.UNKNOWN_TASK_TYPE, Message.Format("Unknown task type")},
                    {TaskType.DOE_PRODUCTION, Message.Format("Design of experiment production")},
                    {TaskType.PROJECT_PRODUCTION, Message.Format("Project production")}
                });
    }
}
