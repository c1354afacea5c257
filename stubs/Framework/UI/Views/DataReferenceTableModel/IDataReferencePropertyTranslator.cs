// Host stand-in: what makes the property table's records of a container's entities.
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;

namespace Melmedex.UI.Views.DataReferenceTableModel
{
    public interface IDataReferencePropertyTranslator
    {
        PropertyRecord GetPropertyRecord(IQueryContext context, DataReference entity, string fullMemberName, object memberValue, int position);
        bool IsPropertyAvailable(IQueryContext context, DataReference entity, string memberName, object memberValue);
        bool OnPropertyMemberSetValue(IProtectedContext context, DataReference entity, string memberName, string memberValue);
    }
}
