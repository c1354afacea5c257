/*
 * Chooses which follow-up query should answer a request about an entity and returns that query and
 * its arguments through the two output parameters. Execute switches on the entity's type string
 * and hands its local query reference and argument dictionary to one of two helpers, which fill
 * them in. Material-property and curve-fit-data entities are resolved to an entity under a read
 * lock and then answered by a property query. Curve-fit entities are answered by a curve-fit query
 * that gets the fit's source data.
 */
using Melmedex.Core.Commands;
using Melmedex.Core.Commands.Standard;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.EngineeringData.Commands
{
    [DataContainerMethodForJournaling("ignore:Engineering Data Curve Fit Container", "GetDataEntityQueryInfo")]
    [Query("GetCurveFitDataEntityQueryInfo")]
    public class GetCurveFitDataEntityQueryInfo : IQuery
    {
        [Parameter]
        public DataContainerReference Container = null;

        [Parameter]
        public DataReference Entity;

        [Parameter]
        public Output<CommandReference> Query;

        [Parameter]
        public Output<ArgumentDictionary> QueryArguments;

        /// <summary>
        /// Both outputs are always set, so for a type the switch does not list, Query receives null
        /// and QueryArguments an empty dictionary.
        /// </summary>
        public void Execute(IQueryContext context)
        {
            CommandReference _query = null;
            ArgumentDictionary _queryArguments = new ArgumentDictionary();

            string type = Entity.Type;
            switch (type) { // case statements for determining which query should be run
                    case "MaterialProperty":
                    case "MaterialPropertyData":
                    // Material property entities take the same path as CurveFitData entities.
                    GetCurveFitData(context, ref _query, _queryArguments);
                    break;
                    case "CurveFit":
                    GetCurveFit(context, ref _query, _queryArguments);
                    break;
                    case "CurveFitData":
                    GetCurveFitData(context, ref _query, _queryArguments);
                    break;
            }
            Query.Set(_query);
            QueryArguments.Set(_queryArguments);
        }

        private void GetCurveFitData(IQueryContext context, ref CommandReference query, ArgumentDictionary args)
        {
            DataReference _entity;
            // The lookup runs inside the container's read lock, and the using block releases the
            // lock before the arguments are built.
            using (LockingHelper.CurveFitContainerReadLock(context))
            {
                _entity = CurveFitManager.Instance.GetCurveFitFromCurveFitData(context, Entity);
            }

            query = new CommandReference(typeof(GetEntityPropertyQuery));
            args.Add("Entity", _entity);
            args.Add("Name", "CurveFitData"); // property being queried
        }

        private void GetCurveFit(IQueryContext context, ref CommandReference query, ArgumentDictionary args)
        {
            // Unlike GetCurveFitData, this takes no lock around the CurveFitManager call.
            query = new CommandReference(typeof(GetCurveFitQuery));
            args.Add("MaterialPropertyData", CurveFitManager.Instance.GetSourceDataFromCurveFit(Entity));
        }
    }
}
