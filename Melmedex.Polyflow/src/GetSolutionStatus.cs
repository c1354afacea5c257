/*
 * Works out a schematic state and a help identifier for a Polyflow solution container and returns
 * them through an optional output parameter. Execute looks up the solution, rc, mesh, setup, post
 * and transfer-mesh objects through Utilities, using Container and the query context. It runs its
 * checks in a fixed order: live run, stored RunStatus, mesh, data file, hash codes, listing file,
 * then file timestamps. The first check that fails decides the result, and the later checks are
 * skipped. Execute also writes RunStatus back onto the solution object in the running and
 * out-of-date cases, so the query changes that object as well as reporting on it.
 */
using System;
using Melmedex.Core.Commands;
using Melmedex.Core.Units;
using Melmedex.Utilities;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;


namespace Melmedex.Polyflow
{
   /// <summary>
   /// Returns status of Polyflow Solution cell
   /// </summary>
   [Query("GetSolutionStatus", Namespace = "Polyflow", Exposure = ExposureLevel.Internal)]
    public class GetSolutionStatus : IQuery
    {
        
        /// <summary>
        /// Command argument giving the Polyflow Solution container
        /// </summary>
        [Parameter]

        public DataContainerReference Container;


        /// <summary>
        /// return value :  current state of the Polyflow Solution container
        /// </summary>
        [Parameter(IsOptional = true, IsReturnValue = true)]
       
        public Output<Melmedex.ProjectSchematic.Queries.ComponentState> State;

        
        /// <summary>
        /// Each branch below sets state and helpId together. The pair is handed back only when the
        /// caller supplied the State output.
        /// </summary>
        public void Execute(IQueryContext context)
        {
					Console.WriteLine(" In GetSolutionStatus:Execute .. ");

            // Every path through the branches below assigns both values, so this starting pair is
            // always overwritten before it is returned.
            Melmedex.ProjectSchematic.State state = Melmedex.ProjectSchematic.State.UpToDate;
            string helpId = "wb2qh_PFsolu2";

            // These objects are fetched and cast on every call; rcObj is used only for the hash
            // comparison further down.
            PolyflowSolution resObj = (PolyflowSolution) Utilities.GetPolyflowResObject(Container, context);
            PolyflowRc rcObj = (PolyflowRc)Utilities.GetPolyflowRcObject(Container, context);

            // A live run takes precedence over the stored status. Recording Running here means
            // that a later call whose live check returns false still reports RefreshRequired
            // through the next branch.
            if (resObj.isRunning())
            {
                resObj.RunStatus = PolyflowSolution.RunStatusEnum.Running;
                state = Melmedex.ProjectSchematic.State.RefreshRequired;
                helpId = "wb2qh_PFsolu4";
            }
            else
                if (resObj.RunStatus == PolyflowSolution.RunStatusEnum.Running)
                {
                    Console.WriteLine("{0} is running .. Solution is being updated ..", "Polyflow");
                    state = Melmedex.ProjectSchematic.State.RefreshRequired;
                    resObj.RunStatus = PolyflowSolution.RunStatusEnum.Running;
                    helpId = "wb2qh_PFsolu4";

                }
                else
                    if (resObj.RunStatus == PolyflowSolution.RunStatusEnum.Interrupted)
                    {
                        Console.WriteLine("{0} has been interrupted", "Polyflow");
                        state = Melmedex.ProjectSchematic.State.Interrupted;
                        helpId = "wb2qh_PFsolu5";
                    }
                    else
                        if (resObj.RunStatus == PolyflowSolution.RunStatusEnum.Error)
                        {
                            Console.WriteLine("{0} has been stopped due to an error", "Polyflow");
                            state = Melmedex.ProjectSchematic.State.UpdateFailed;
                            helpId = "wb2qh_PFsolu6";
                        }
                        else
                        {
                            // Reached only when the stored status is neither Running, Interrupted
                            // nor Error. The mesh is checked before the setup data file, and a
                            // missing one of either gives Stale.
                            PolyflowMesh meshObj = (PolyflowMesh)Utilities.findPolyflowMesh(Container, context);
                            if (!meshObj.doesMeshExist(context))
                            {
                                state = Melmedex.ProjectSchematic.State.Stale;
                                helpId = "wb2qh_PFsetup2";
                            }
							else
							{
								Console.WriteLine(" In GetSolutionStatus:Execute .. after check mesh ");
                            
                            PolyflowSetup setupObj = (PolyflowSetup)Utilities.findPolyflowSetup(Container, context);
                            if (!setupObj.doesDatExist(context))
                            {
                                state = Melmedex.ProjectSchematic.State.Stale;
                                helpId = "wb2qh_PFsetup3";
                            }
                            else
                            {
							Console.WriteLine(" In GetSolutionStatus:Execute .. after check dat ");
	
                                // Compare all hashcodes
                                if (!rcObj.CompareHashCodes(context))
                                {
                                    Console.WriteLine(" Preference file for {0} has changed: one needs to update solution", "Polyflow");
                                    state = Melmedex.ProjectSchematic.State.UpdateFailed;
                                    resObj.RunStatus = PolyflowSolution.RunStatusEnum.OutOfDate;
                                    helpId = "wb2qh_PFsolu1";
                                }
                                else
                                {
									Console.WriteLine(" In GetSolutionStatus:Execute .. after check prefs ");
	
                                    // The data file name comes from the setup object and the
                                    // listing file name comes from the solution object; both feed
                                    // the existence and timestamp checks.
                                    string datFileName = setupObj.getDatFileName(context);
                                    string polyflowListingFile = resObj.getLstFileName(context);
									
									Console.WriteLine(" lstFileName = " +polyflowListingFile);

                                    // check existence
                                   
                                    if (!System.IO.File.Exists(polyflowListingFile))
                                    {
                                        // no lst file: solution is not up-to-date
                                        state = Melmedex.ProjectSchematic.State.UpdateFailed;
                                        helpId = "wb2qh_PFsolu3";

                                    }
                                    else
                                    {

                                        Console.WriteLine(" Mesh, Data and Listing files exist");

                                        // comparaison des dates 
                                        System.IO.FileInfo file = new System.IO.FileInfo(datFileName);
                                        // UTC write times are compared, so a change of local time
                                        // zone does not change the result.
                                        System.DateTime datDateTime = file.LastWriteTimeUtc;

                                        file = new System.IO.FileInfo(polyflowListingFile);
                                        System.DateTime lstDateTime = file.LastWriteTimeUtc;

                                       Console.WriteLine(" Date of last modif of datafile = "+datDateTime);
                                       Console.WriteLine(" Date of last modif of lstfile = "+lstDateTime);

                                        // Stale only when the data file is newer by more than 5
                                        // seconds. For example, data at 10:00:10 and listing at
                                        // 10:00:04 differ by 6 s, giving Stale; data at 10:00:08
                                        // differs by 4 s and counts as up to date. A listing newer
                                        // by any amount counts as up to date.
                                        if ((Math.Abs((datDateTime - lstDateTime).TotalSeconds) > 5) && (datDateTime > lstDateTime))
                                        {
                                            Console.WriteLine(" Data file newer than listing file => Solve required!");
                                            state = Melmedex.ProjectSchematic.State.Stale;
                                            helpId = "wb2qh_PFsolu1";
                                        }
                                        else
                                        {
                                            Console.WriteLine(" Listing file newer than data file and run finished with 'a succeeded' flag ");
                                            Console.WriteLine(" ==> Solution up-to-date!");
                                            state = Melmedex.ProjectSchematic.State.UpToDate;
                                            helpId = "wb2qh_PFsolu2";
                                               // The transfer-mesh object is looked up only once
                                               // the solution is otherwise up to date.
                                               PolyflowTransferMesh transferObj =
                                                    (PolyflowTransferMesh)Utilities.GetPolyflowTransferMeshObject(Container, context);
                                            // If the post object reports meshes but no
                                            // transfer-mesh object was found, the up-to-date
                                            // result is replaced by RefreshRequired.
                                            if ((((PolyflowPost)Utilities.GetPolyflowPostObject(Container, context)).HasMeshes(context)) && (transferObj == null) && (transferObj == null))
                                            {
                                               
                                                state = Melmedex.ProjectSchematic.State.RefreshRequired;
                                                helpId = "wb2qh_PFsolu3";
                                            }

                                        }

                                    }
                                }
                            }
								}
                        }
            
            
            // The final pair is logged whether or not the caller asked for the output.
            Console.WriteLine("Help ID for {0} is {1}.", Container.ToString(), helpId);
            Console.WriteLine("State   for {0} is {1}.", Container.ToString(), state.ToString());

            // State is optional; when the caller omits it, the result is only written to the
            // console.
            if (State != null)
			{
				// ComponentState carries the chosen state together with its help identifier back
				// to the caller.
				State.Set(new Melmedex.ProjectSchematic.Queries.ComponentState(state, helpId));						   
			}
			else
			{
				Console.WriteLine(" Output arg is null!");
			}

					Console.WriteLine(" Out GetSolutionStatus:Execute : final state = " + state);

		
		}
    }
}
