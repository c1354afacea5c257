using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.ProgressMonitoring;
using Melmedex.ProjectSchematic;
using Melmedex.ProjectSchematic.Queries;
using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using SchematicState = Melmedex.ProjectSchematic.State;

namespace Melmedex.Polyflow
{
    /// <summary>
    /// Returns the state of Polyflow Setup cell depending on the state of the project,
    /// together with the help ID describing the state.
    /// </summary>
    [Query("GetSetupStatus", Namespace = "Polyflow", Exposure = ExposureLevel.Private)]
    public partial class GetSetupStatus : IQuery
    {
        /// <summary>
        /// Reference to the container whose setup, mesh, inputs and preference objects are looked
        /// up.
        /// </summary>
        [Parameter]
        public DataContainerReference Container;
        /// <summary>
        /// Optional return value; the caller may leave it unset.
        /// </summary>
        [Parameter(IsReturnValue = true, IsOptional = true)]
        public Output<ComponentState> State;
        /// <summary>
        /// Computes one state and one help ID from the project files and writes them to the output
        /// only if it was supplied.
        /// </summary>
        public void Execute(IQueryContext context)
        {
            Console.WriteLine(" in GetSetupStatus");

            // Initially, state is set to up to date
            SchematicState State                = SchematicState.COMPONENTUPTODATE;
            // Help ID 5 matches the initial up-to-date state and stays only when no check below
            // replaces it.
            string         HelpId               = "wb2qh_PFsetup5"; // SetupComplete, HelpId is overwritten otherwise when status is determined

            // Is setup running ? Don't update status.
            PolyflowSetup  PolyflowSetupComponent = (PolyflowSetup)Utilities.GetPolyflowDatObject(Container, context);
            // While the solver runs, the component's own state is reported unchanged and none of
            // the file or hash checks are done.
            if (PolyflowSetupComponent.isRunning())
            {
                Console.WriteLine("Polydata is running .. Setup is being updated ..");
                // Help ID 1 marks the running case.
                State               = PolyflowSetupComponent.State;
                HelpId              = "wb2qh_PFsetup1";
            }
            else
            {
                PolydataRc           PolydataRc                 = (PolydataRc)Utilities.GetPolydataRcObject(Container, context);
                // The three hash comparisons are evaluated once here and reused in both branches
                // below.
                bool                 compare_results_hashcodes  = PolyflowSetupComponent.CompareResultsHashCodes(context);
                bool                 compare_restart_hashcodes  = PolyflowSetupComponent.CompareRestartHashCodes(context);
                bool                 compare_csv_hashcodes      = PolyflowSetupComponent.CompareCsvHashCodes(context);

                // Only these two states pass through from the component; the checks below can
                // still overwrite State and HelpId, and the later check wins.
                if (PolyflowSetupComponent.State == SchematicState.COMPONENTFORCEUPDATE || 
                    PolyflowSetupComponent.State == SchematicState.COMPONENTREFRESH)
                {
                    // If Polydata has been ran at least once, the State is either in COMPONENTFORCEUPDATE or COMPONENTREFRESH

                    State = PolyflowSetupComponent.State;

                    // In both cases, we might want to ckeck results files to refine the HelpId (if not up to date) message
                    if (!compare_results_hashcodes)
                    {
                        Console.WriteLine(" compare Results : False ");
                        HelpId = "wb2qh_PFsetup6";
                    }
                    else if (!compare_restart_hashcodes)
                    {
                        Console.WriteLine(" compare Restart : False ");
                        HelpId = "wb2qh_PFsetup7";
                    }
                    else if (!compare_csv_hashcodes)
                    {
                        Console.WriteLine(" compare Csv : False ");
                        HelpId = "wb2qh_PFsetup8";
                    }

                    // We also need to know if polydata crahed (.shdw file next to the data file)
                    // If crashed, Cell is put in the COMPONENTREFRESH (4) state.
                    string dataFileName = PolyflowSetupComponent.getDatFileName(context);
                    // With no data file name there is nothing to probe, and the crash check is
                    // skipped.
                    if (!string.IsNullOrEmpty(dataFileName))
                    {
                        // The crash marker is the data file path with ".shdw" appended, so
                        // "case.dat" is checked as "case.dat.shdw".
                        if (File.Exists(dataFileName + ".shdw"))
                        {
                            Console.WriteLine("Polydata crashed .. ");
                            // Then Unfinished Job COMPONENTREFRESH
                            State = SchematicState.COMPONENTREFRESH;
                            HelpId = "wb2qh_PFsetup10";
                        }
                    }
                    // This check runs after the crash check, so incoherent parameters replace the
                    // crash help ID while State stays COMPONENTREFRESH.
                    if (!Utilities.IsParameterSetCoherent(Container, context))
                    {
                        Console.WriteLine("Incoherent Parameter Set.. " );
                        // Then refresh is needed (I am afraid polydata cannot run with such data as it should rename linked parameters in the ip file)
                        State = SchematicState.COMPONENTREFRESH;
                        HelpId = "wb2qh_PFsetup11";
                    }
                    // Last case : we check whether polydata.pub file is present:
                    // when polydata finished to run, it always creates a polydata.pub file to say all, lase stage is FP (close results files):
                    string projectDirectory = PolydataRc.GetWorkingDirectory(context);
                    // The file is looked up in the PolydataRc working directory, not next to the
                    // data file.
                    string polyfile = "polydata.pub";
                    // This check runs last in this branch, so a missing polydata.pub overrides the
                    // crash and parameter outcomes above and always ends in COMPONENTFORCEUPDATE
                    // with help ID 4.
                    if (!File.Exists(Path.Combine(projectDirectory, polyfile)))
                    {
                        Console.WriteLine("Polydata.pub file is missing ..");

                        // Setting State to COMPONENTFORCEUPDATE in that case tell the WORKBENCH UI that the INPUT file has not changed, the Cell has not yet been opened in Polyflow plus all other inputs are up to date,
                        // we just need to forcibly update Results using the existing DATA file.

                        State = SchematicState.COMPONENTFORCEUPDATE;
                        HelpId = "wb2qh_PFsetup4";
                    }
                }
                else
                {
                    // In all other scenario, we first need to check the state of the upstream mesh
                    PolyflowMesh     PolyflowMeshComponent  = (PolyflowMesh)Utilities.GetPolyflowMshObject(Container, context);
                    if (!PolyflowMeshComponent.doesMeshExist(context))
                    {
                        // Mesh does not exist 
                        // Need to check if the mesh upstream is out-of-date, out-of-sync or incompatible 
                        var outDatedUpstreamContainers = new Output<SourceContainerDictionary>();
                        // A non-empty dictionary of modified upstream containers means the mesh
                        // must be updated upstream before this cell.
                        if (GetModifiedUpstreamContainersQuery.InvokeAndWait(context, PolyflowSetupComponent.Container.ContainerReference, outDatedUpstreamContainers).Count > 0)
                        {
                            State = SchematicState.COMPONENTFORCEUPDATE_UPSTREAM_NEEDED;
                        }
                        else
                        {
                            State = SchematicState.COMPONENTFORCEUPDATE;
                        }

                        // In both cases
                        HelpId = "wb2qh_PFsetup2";
                    }
                    else
                    {
                        // Mesh does not have a DataFileName defined in .cpf file
                        // Happens when we have imported a setup and that mesh key is in a different IP template then 
                        // hiding the "Key File" IP parameter
                        if ((PolyflowMeshComponent.upstream_mesh_available) && (PolyflowMeshComponent.OldMeshFileKey == "<undefined>"))
                        {
                            // State is left at its initial COMPONENTUPTODATE here; only the help
                            // ID points at the mesh key.
                            HelpId = "wb2qh_PFsetup2";
                        }
                        else
                        {
                            // Is there a datafile present (setup cell has been ran at least once)
                            string dataFileName = PolyflowSetupComponent.getDatFileName(context);
                            // Both an undefined name and a name whose file is absent lead to the
                            // same forced update with help ID 3.
                            if (string.IsNullOrEmpty(dataFileName))
                            {
                                // Here the Cell has never been opened in Polyflow and no Data File name is defined in IP.
                                State = SchematicState.COMPONENTFORCEUPDATE;
                                HelpId = "wb2qh_PFsetup3";
                            }
                            else if (!File.Exists(dataFileName))
                            {
                                State = SchematicState.COMPONENTFORCEUPDATE;
                                HelpId = "wb2qh_PFsetup3";
                            }
                            else if (PolyflowSetupComponent.ImportedSetup)
                            {
                                // Then out of date : a file has been imported .. 
                                Console.WriteLine("A new Data file has been imported: Needs to update setup");
                                State = SchematicState.COMPONENTNEEDSUPDATE;
                                HelpId = "wb2qh_PFsetup4";
                            }
                            // New from here: a new mesh has been imported
                            else if (!PolyflowMeshComponent.CompareHashCodes(context))
                            {
                                Console.WriteLine(" compare Meshes : False ");
                                // Then out of date : mesh has changed .. 
                                State = SchematicState.COMPONENTNEEDSUPDATE;
                                HelpId = "wb2qh_PFsetup4";
                            }
                            // New from hete: preference file 
                            else if (!PolydataRc.CompareHashCodes(context))
                            {
                                Console.WriteLine(" Preference file for {0} has changed: Needs to update setup", "Polydata");
                                // Preferences have changed .. 
                                State = SchematicState.COMPONENTNEEDSUPDATE;
                                HelpId = "wb2qh_PFsetup4";
                            }
                            else
                            {
                                bool postReferenceChanged = false;
                                PolyflowInputs PolyflowInputsComponent = (PolyflowInputs)Utilities.GetPolyflowInputsObject(Container, context);
                                // Without an inputs object the post reference is not compared and
                                // only the result file hashes decide.
                                if (PolyflowInputsComponent != null)
                                {
                                    DataReference postReference = PolyflowInputsComponent.GetPostReference(context);
                                    DataReference oldPostReference = PolyflowInputsComponent.GetOldPostReference(context);
                                    // Any difference counts, including null on exactly one side;
                                    // the three messages below only distinguish those cases for
                                    // the log.
                                    if (postReference != oldPostReference)
                                    {
                                        if (postReference == null && oldPostReference != null)
                                        {
                                            Console.WriteLine(" Found no upstream Post object (one before)");
                                        }
                                        else if (postReference != null && oldPostReference == null)
                                        {
                                            Console.WriteLine(" Found an upstream Post object (none before)");
                                        }
                                        else
                                        {
                                            Console.WriteLine(" Found an upstream Post object (one different before)");
                                        }
                                        Console.WriteLine(" ==> Current PolyflowSetup must be edited!");
                                        State = SchematicState.COMPONENTFORCEUPDATE_UPSTREAM_NEEDED;
                                        HelpId = "wb2qh_PFsetup9";
                                        postReferenceChanged = true;
                                    }
                                }
                                // All other cases have been tested before: the only remaining case is when setup cell is up to date
                                if (!postReferenceChanged)
                                {
                                    // Results, restart and csv files are checked in that order and
                                    // the first mismatch decides the help ID.
                                    if (!compare_results_hashcodes)
                                    {
                                        Console.WriteLine(" compare Results : False ");
                                        State = SchematicState.COMPONENTNEEDSUPDATE;
                                        HelpId = "wb2qh_PFsetup6";
                                    }
                                    else if (!compare_restart_hashcodes)
                                    {
                                        Console.WriteLine(" compare Restarts : False ");
                                        State = SchematicState.COMPONENTNEEDSUPDATE;
                                        HelpId = "wb2qh_PFsetup7";
                                    }
                                    else if (!compare_csv_hashcodes)
                                    {
                                        Console.WriteLine(" compare Csv : False ");
                                        State = SchematicState.COMPONENTNEEDSUPDATE;
                                        HelpId = "wb2qh_PFsetup8";
                                    }
                                    else
                                    {
                                        // Up to date only when every check in this branch has
                                        // passed.
                                        State = SchematicState.COMPONENTUPTODATE;
                                        HelpId = "wb2qh_PFsetup5";
                                        Console.WriteLine("SetupComplete");
                                    }
                                }
                            }
                        }
                    }
                }
            }
            // Logging only; the values are not changed after this point.
            Console.WriteLine("Help ID for {0} is {1}.", Container.ToString(), HelpId);
            Console.WriteLine("State   for {0} is {1}.", Container.ToString(), State.ToString());
            // The output is optional, so nothing is written when the caller did not supply one;
            // the local State shadows this field, hence this.State.
            if(this.State != null)
            {
                this.State.Set(new ComponentState(State, HelpId));
            }
        }
    }
}
