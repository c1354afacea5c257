// Host stand-in: the query behind the host's property view: the members of a data entity that apply now, as its
// type's member applicability handler lists them from the entity's current values (all [Spec] members without one), less
// those the applicability evaluators registered for its container's type hide and those its spec hides.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataSpecs;

namespace Melmedex.Core.DataModel
{
    [Query("GetApplicableMembers", Exposure = ExposureLevel.Public)]
    public partial class GetApplicableMembersQuery : IQuery
    {
        [Parameter] public DataReference Entity;
        [Parameter(IsReturnValue = true)] public Output<List<string>> Members;

        public void Execute(IQueryContext context)
        {
            var dataObject = (DataObject)context.Project.Bind(Entity);
            var data = new Dictionary<string, object>();
            foreach (var member in dataObject.GetSpecMembers())
                if (!data.ContainsKey(member.Name)) data[member.Name] = CommandManager.GetValue(member, dataObject);
            System.Type handler = null;
            for (var t = dataObject.GetType(); t != null && handler == null; t = t.BaseType)
            {
                var entity = t.GetCustomAttribute<DataEntityAttribute>(false);
                if (entity != null) { handler = entity.MemberApplicabilityHandler; break; }
            }
            var method = handler == null ? null : handler.GetMethod("GetApplicableMembers", BindingFlags.Public | BindingFlags.Static);
            Members.Set((method == null ? data.Keys.ToList() : ((string[])method.Invoke(null, new object[] { null, Entity, data, context })).ToList()).Except(ApplicabilitySandbox.HiddenMembers(context, Entity))
                .Except(dataObject.TypeSpec.Members.Where(m => m.Exposure == ExposureLevel.Hidden || (m.Usage & SpecUsage.Hidden) != 0).Select(m => m.Name)).ToList());
        }
    }
}
