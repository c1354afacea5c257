// Host stand-in: the standard query reading a data object's property by name.
using Melmedex.Core.DataModel;
using Melmedex.Core.DataSpecs;

namespace Melmedex.Core.Commands.Standard
{
    [Query("GetEntityProperty", Exposure = ExposureLevel.Public)]
    public partial class GetEntityPropertyQuery : IQuery
    {
        [Parameter] public DataReference Entity;
        [Parameter] public string PropertyName;
        [Parameter(IsReturnValue = true)] public Output<object> Value;

        public void Execute(IQueryContext context) { Value.Set(context.Project.GetProperty(Entity, PropertyName)); }

        public static object InvokeAndWait(IQueryContext context, DataReference Entity, string PropertyName)
        {
            var query = new GetEntityPropertyQuery { Entity = Entity, PropertyName = PropertyName };
            context.InvokeAsync(query).Wait();
            return query.Value.Get();
        }
    }
}
