/*
 * Answers which query and arguments fetch chart data for a given entity. Execute checks the
 * entity's type string. For a material property it has GetChartData point the output at
 * GetChartDataQuery, with the entity's source key from GraphingManager as its argument. Any other
 * type yields a null query and an empty argument dictionary.
 */
using System;
using Melmedex.Core.ProgressMonitoring;
using Melmedex.Core.DataModel;
using Melmedex.EngineeringData.DataModel;
using Melmedex.Utilities;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.EngineeringData.Commands
{
    [Melmedex.Core.DataModel.ProjectSystem.DataContainerMethodForJournaling("ignore:Engineering Data Generated Chart Data Container", "GetDataEntityQueryInfo")]
    [Melmedex.Core.Commands.Query("GetGeneratedChartDataEntityQueryInfo")]
    public partial class GetGeneratedChartDataEntityQueryInfo : Melmedex.Core.Commands.IQuery
    {
        [Melmedex.Core.Commands.Parameter]
        public DataContainerReference Container;
        [Melmedex.Core.Commands.Parameter]
        public DataReference Entity;
        [Melmedex.Core.Commands.Parameter]
        public Melmedex.Core.Commands.Output<Melmedex.Core.Commands.CommandReference> Query;
        [Melmedex.Core.Commands.Parameter]
        public Melmedex.Core.Commands.Output<Melmedex.Core.Commands.ArgumentDictionary> QueryArguments;

        public void Execute( Melmedex.Core.Commands.IQueryContext context )
        {
            // Stays null unless a matching type sets it; the dictionary starts empty so unmatched
            // types still output a non-null value.
            Melmedex.Core.Commands.CommandReference query = null;
            Melmedex.Core.Commands.ArgumentDictionary queryArguments = new Melmedex.Core.Commands.ArgumentDictionary();

            string objectType = this.Entity.Type;
            // Matching is exact and case-sensitive; any other type string skips the switch
            // entirely.
            switch (objectType)
            {
                case "MaterialProperty":
                case "MaterialPropertyData":
                    {
                        GetChartData(context, ref query, queryArguments);
                    }
                    break;
            }

            // Both outputs are set on every path, matched or not.
            Query.Set(query);
            QueryArguments.Set(queryArguments);
        }

        /// <summary>
        /// The query is passed by ref so this method can replace the caller's null local; args is
        /// filled in place.
        /// </summary>
        private void GetChartData( Melmedex.Core.Commands.IQueryContext context, ref Melmedex.Core.Commands.CommandReference query, Melmedex.Core.Commands.ArgumentDictionary args)
        {
            query = new Melmedex.Core.Commands.CommandReference(typeof(GetChartDataQuery));
            // The dictionary is fresh for each Execute call, so it holds exactly this one
            // SourceData entry.
            args.Add("SourceData", GraphingManager.Instance.GetSourceKeyFromGraphData(Entity));
        }

    }
}
