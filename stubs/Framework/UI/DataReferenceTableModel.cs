// Host stand-in: the property table of the selected entity; add-ins register translators that make the records of
// a container's entities (GetPropertyRecord is what the table asks for each member it shows).
using System.Collections.Generic;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.UI.Views.DataReferenceTableModel;

namespace Melmedex.UI
{
    public static class DataReferenceTableModel
    {
        private static readonly Dictionary<DataContainerReference, IDataReferencePropertyTranslator> translators = new Dictionary<DataContainerReference, IDataReferencePropertyTranslator>();

        public static void RegisterPropertyTranslator(DataContainerReference container, IDataReferencePropertyTranslator translator) { translators[container] = translator; }

        public static IDataReferencePropertyTranslator GetPropertyTranslator(DataContainerReference container)
        {
            IDataReferencePropertyTranslator translator;
            return translators.TryGetValue(container, out translator) ? translator : null;
        }

        /// <summary>The record the table shows for a member of the entity, from the translator of its container; null when
        /// there is none or it does not offer the member.</summary>
        public static PropertyRecord GetPropertyRecord(IQueryContext context, DataReference entity, string member)
        {
            var translator = GetPropertyTranslator(entity.Container);
            object value = context.Project.GetProperty(entity, member);
            if (translator == null || !translator.IsPropertyAvailable(context, entity, member, value)) return null;
            var sandboxed = translator as IDataReferencePropertyTranslatorStateSandboxExtension;
            return sandboxed != null ? sandboxed.GetPropertyRecord(context, entity, member, value, new StateSandbox(context), 0)
                                     : translator.GetPropertyRecord(context, entity, member, value, 0);
        }
    }
}
