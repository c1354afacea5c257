/*
 * Returns the parameter references of a results container, reading them repeatedly until a read
 * yields no more references than the one before, so parameters still being added are included
 * before the set is output.
 */
namespace Melmedex.TurboSystem.TSBase.Queries
{

using System.Diagnostics;
using System.Threading;
using Melmedex.Core.Commands;
using Melmedex.Core.ProgressMonitoring;
using Melmedex.Core.DataModel;

using Melmedex.ParameterManager.Queries;
using Melmedex.Core.Locale;
using Melmedex.Core.DataModel.ProjectSystem;

	[Query(Name="GetResultsParameters", Exposure=Melmedex.Core.DataSpecs.ExposureLevel.Hidden, Namespace="Turbo")]
	public partial class GetResultsParametersQuery : IQuery
	{

            [Parameter()]
	    public DataContainerReference ResultsContainer;

            [Parameter(IsReturnValue=true)]
	    public Output<DataReferenceSet> ResultsParameterRefs;
       
		public void Execute(IQueryContext context)
		{
			DataReferenceSet resultsRefs = null;
			Stopwatch sw = new Stopwatch();
			sw.Start();
			resultsRefs = GetAllParametersForContainerQuery.InvokeAndWait(context,ResultsContainer);
			int numrefs = 0;
			// Reads of 5, 8, 8 end the loop after the third read, while an empty or shrinking read
			// ends it at once.
			while (numrefs < resultsRefs.Count)
			{
				numrefs = resultsRefs.Count;
				Thread.Sleep(10);
				// If the count keeps growing for over 30 seconds, the query fails instead of
				// outputting a partial set.
				if (sw.Elapsed.TotalSeconds > 30)
					throw new UserReadableFailureException(Message.Format("Error creating performance map. Timeout trying to find results parameters."));
				resultsRefs = GetAllParametersForContainerQuery.InvokeAndWait(context,ResultsContainer);
			}
			sw.Stop();
			ResultsParameterRefs.Set(resultsRefs);
		}

	}

}
