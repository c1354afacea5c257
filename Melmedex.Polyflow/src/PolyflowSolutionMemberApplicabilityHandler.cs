/*
 * Decides which properties of a Polyflow solution object are listed as applicable, returning their
 * names as a string array. The current method always returns a fixed list, while the older variant
 * builds its list from the container's upstream sources and from the solution object's state. That
 * variant asks the schematic for the container's sources, loads the PolyflowSolution for the same
 * container, and then adds file-list properties only when both an upstream availability flag and
 * the chosen restart mode allow them.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Melmedex.Core.Commands;
using Melmedex.Core.Units;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;

using Melmedex.Utilities;
using Melmedex.Utilities.Collections;

using Melmedex.ParameterManager;

using Melmedex.ProjectSchematic.Queries;
using Melmedex.ProjectSchematic;

namespace Melmedex.Polyflow
{
	public class PolyflowSolutionMemberApplicabilityHandler
	{
		/// <summary>
		/// Each call builds a new array holding only the name SolverCommandMode.
		/// </summary>
		public static string[] GetApplicableMembers( TypeSpec typeSpec, object obj, Dictionary<string, object> data, IQueryContext context )
		{
            List<String> applicable_members = new List<string>();
            applicable_members.Add("SolverCommandMode");

            return applicable_members.ToArray();
		}

        /// <summary>
        /// Requires obj to be a DataReference, or the cast throws InvalidCastException, and its
        /// container to resolve to a PolyflowSolution, or the second cast throws.
        /// </summary>
        public static string[] GetApplicableMembers_OldVersion(TypeSpec typeSpec, object obj, Dictionary<string, object> data, IQueryContext context)
        {
            //TypeSpec contains all the properties of the polyflow object we are dealing with.
            //Here we will show the polyflow specific properties in the G.U.I conditionnaly with some data.
            List<String> applicable_members = new List<string>();
            applicable_members.Add("SolverCommandMode");

            DataReference pdr = (DataReference)obj;
            
            // Maps source names to container references for this container; the keys are what the
            // checks below test.
            SourceContainerDictionary sc = GetSourcesForContainerQuery.InvokeAndWait(context, pdr.Container);
            // Loaded before the source check, so it is fetched even when no sources exist; its
            // flags and restart mode drive every filter below.
            PolyflowSolution poly_obj = (PolyflowSolution)Utilities.GetPolyflowResObject(pdr.Container, context);

            // With no upstream sources the result is just SolverCommandMode.
            if (sc.Count > 0)
            {
                foreach (string key in sc.Keys)
                {
                    Console.WriteLine("in GetApplicableMembers, found source {0}", key);
                }
                List<DataContainerReference> references = null;
                bool found = false;
                // Checks each candidate source name and stops at the first one present; found
                // records whether any matched.
                foreach (string value in new string[] { "PolyflowSolution" })
                {
                    if (sc.TryGetValue(value, out references))
                    {
                        found = true; break;
                    }
                }

                if (found)
                {
                    Console.WriteLine(" ask to display property : SolverRestartMode");
                    applicable_members.Add("SolverRestartMode");

                    Console.WriteLine("upstream_restart_available ?" + poly_obj.upstream_restart_available.ToString());
                    Console.WriteLine("upstream_result_available ?" + poly_obj.upstream_result_available.ToString());
                    Console.WriteLine("upstream_csv_available ?" + poly_obj.upstream_csv_available.ToString());
                    Console.WriteLine("restart mode ?" + poly_obj.SolverRestartMode.ToString());
                    // Each file list needs both its upstream flag and a matching mode. For
                    // example, restart and result flags true with mode CombineResultRestartFiles
                    // give SolverCommandMode, SolverRestartMode, RestartFiles, ResultFiles.
                    if (poly_obj.upstream_restart_available)
                    {
                        if (poly_obj.SolverRestartMode == PolyflowSolution.SolverRestartModeEnum.CombineResultRestartFiles ||
                            poly_obj.SolverRestartMode == PolyflowSolution.SolverRestartModeEnum.CombineCsvRestartFiles)
                        {
                            applicable_members.Add("RestartFiles");
                        }
                    }
                    if (poly_obj.upstream_result_available)
                    {
                        if (poly_obj.SolverRestartMode == PolyflowSolution.SolverRestartModeEnum.SingleResultFile ||
                            poly_obj.SolverRestartMode == PolyflowSolution.SolverRestartModeEnum.CombineResultRestartFiles ||
                            poly_obj.SolverRestartMode == PolyflowSolution.SolverRestartModeEnum.ManyResultFiles)
                        {
                            applicable_members.Add("ResultFiles");
                        }
                    }
                    // CSV files follow the same pattern as result files, using the CSV
                    // counterparts of the modes.
                    if (poly_obj.upstream_csv_available)
                    {
                        if (poly_obj.SolverRestartMode == PolyflowSolution.SolverRestartModeEnum.SingleCsvFile ||
                            poly_obj.SolverRestartMode == PolyflowSolution.SolverRestartModeEnum.CombineCsvRestartFiles ||
                            poly_obj.SolverRestartMode == PolyflowSolution.SolverRestartModeEnum.ManyCsvFiles)
                        {
                            applicable_members.Add("CsvFiles");
                        }
                    }
                }
            }
          
            // Names appear in the order they were added, starting with SolverCommandMode.
            return applicable_members.ToArray();
        }

	}
}
