// Host stand-in: a property translator that makes its records with the entity specs of a state sandbox.
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;

namespace Melmedex.UI.Views.DataReferenceTableModel
{
    public interface IDataReferencePropertyTranslatorStateSandboxExtension
    {
        PropertyRecord GetPropertyRecord(IQueryContext context, DataReference entity, string fullMemberName, object memberValue, StateSandbox sandbox, int position);
    }
}
