using System.Collections.Generic;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.Addins.Infrastructure.Applicability
{
    /// <summary>
    /// Function pointer that takes the DataModel
    /// as an argument and returns whatever is
    /// passed to a ChangeSpecCondition delegate.
    /// </summary>
    /// <param name="containerKey">Data Model access.</param>
    /// <returns>
    /// Whatever you want to be returned to a
    /// ChangeSpecCondition, nothing less, nothing
    /// more.  The previous sentence clearly specifies
    /// what you should return, and the general nature
    /// of what you should do.
    /// </returns>
    public delegate object ExtractConditionInput(ContainerKey containerKey, DataReference entity, IDictionary<string,object> entityState);
}
