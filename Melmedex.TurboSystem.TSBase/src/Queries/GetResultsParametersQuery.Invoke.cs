using System.CodeDom.Compiler;
using System.Collections.Generic;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.ProgressMonitoring;

// Invoke members written in the shape of the generated ones: the build's generator also writes an
// Invoker class, which this class already has in its own file.
namespace Melmedex.TurboSystem.TSBase.Queries
{
    public partial class GetResultsParametersQuery
    {
        [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static DataReferenceSet InvokeAndWait(IQueryContext context, DataContainerReference ResultsContainer)
        {
            var query = new GetResultsParametersQuery { ResultsContainer = ResultsContainer, ResultsParameterRefs = new Output<DataReferenceSet>() };
            context.InvokeAsync(query).Wait();
            return query.ResultsParameterRefs.Get();
        }
    }
}
