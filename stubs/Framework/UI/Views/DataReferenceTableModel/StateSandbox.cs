// Host stand-in: the entity specs the property table works with: each entity's spec has one member spec per [Spec] member.
using System.Reflection;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataSpecs;

namespace Melmedex.UI.Views.DataReferenceTableModel
{
    public class StateSandbox
    {
        private readonly IQueryContext context;

        public StateSandbox(IQueryContext context) { this.context = context; }

        public object GetEntitySpec(DataReference entity)
        {
            var dataObject = (DataObject)context.Project.Bind(entity);
            var spec = new DataSpec(entity.Type, dataObject.GetType());
            foreach (var member in dataObject.GetSpecMembers())
            {
                var attribute = member.GetCustomAttribute<SpecAttribute>(true);
                var type = member is FieldInfo f ? f.FieldType : ((PropertyInfo)member).PropertyType;
                spec.AddMember(new DataSpec(member.Name, type) { Label = attribute.Label ?? member.Name, Group = attribute.Group, Access = attribute.Access, Exposure = attribute.Exposure });
            }
            return spec;
        }
    }
}
