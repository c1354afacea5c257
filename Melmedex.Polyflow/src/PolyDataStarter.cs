using Melmedex.Core.Commands;
using Melmedex.ProjectSchematic;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Melmedex.Polyflow
{
  /// <summary>
  /// This class handles the translation from context object to the needed objects
  /// before starting the update step for the datafile. (inspired from Workbenchto handle polyflow). 
  /// </summary>
  internal static class PolyDataStarter
  {
    /// <summary>
    /// stopIfError is passed through to StartPolydata unchanged; EditSetupNoStop always passes
    /// false.
    /// </summary>
    public static void Start(IFullContext context, Melmedex.Core.DataModel.ProjectSystem.DataContainerReference setupContainer, bool templateMode, string consoleFilePath, Melmedex.Core.Commands.Output<Boolean> returnFlag, bool stopIfError)
    {
      bool flag = true;

      // Each lookup below depends on the one before it; a null result at any stage ends the run
      // with returnFlag false.
      PolydataRc polydataRcObject = (PolydataRc)Utilities.GetPolydataRcObject(setupContainer, context);
      if (polydataRcObject == null)
      {
        flag = false;
      }
      else
      {
        // Need to invoke PolyflowPreferences.EnsurePolyflowPreferencesInitialized here to
        // initialize preferences.  (This was sort of done earlier in the Workbench, at
        // the same time as the call to the Mesh Editor. I didn't do this because the update 
        // of global preferences is quite CPU time consuming, and would be called here for no real reason
        // (no need of preferences for the edit of mechcat))
        // This function need to be done before creating the polydata if we want to update the InitialSetup.txt with the most 
        // up-to-date InitialSetup.txt 
        InitSetupPreferences.InvokeAndWait(context, setupContainer);

        string polydataWd = polydataRcObject.GetWorkingDirectory(context);

        PolyflowMesh meshObject = (PolyflowMesh)Utilities.GetPolyflowMshObject(setupContainer, context);
        if (meshObject == null)
        {
          flag = false;
        }
        else
        {
          Console.WriteLine("===| Before StartPolydata : calling mesh.UpdateFromUpstreamContainers ..");
          // if polyflow mesh is modified, we will create (using edit step) a new mesh.msh with a new date
          // Therefore, Method will return true if a new mesh has been created
          bool meshHasBeenUpdated = meshObject.UpdateFromUpstreamContainers(context, polydataWd) 
                                    || (meshObject.State == Melmedex.ProjectSchematic.State.NeedsRefreshing);
          Console.WriteLine("===| After mesh.UpdateFromUpstreamContainers. Get a new mesh ? " + meshHasBeenUpdated.ToString());
          string mshFileName = meshObject.getMshFileName(context); //full path and filename for mesh

          // polyflowSetupObject will be update
          // because of the update, in case of "single combined res+restart" or "same as result", input/restartName&results/fileName in the dat file are the same
          //  => The application must detect the existence of upstream containers corresponding 
          //  to restart and result attributes, and both
          //  (that must be declared in the DCI).
          PolyflowSetup polyflowSetupObject = (PolyflowSetup)Utilities.GetPolyflowDatObject(setupContainer, context);
          if (polyflowSetupObject == null)
          {
            flag = false;
          }
          else
          {
            //Before Edit, we have to check that the existing solution is still ok (especially for the initial conditions)
            //Retrieve the polyflowSolution container 
            var polySolutionObject = polyflowSetupObject.GetSolutionObject(context);
            // if polySolutionObject does not exist, continue might write a bad Datafile=> better to abort here
            if (polySolutionObject == null)
            {
              flag = false;
            }
            else
            {
              bool datFileExist= polyflowSetupObject.doesDatExist(context);
              
              // no need to Check coherence if no datafile has been filled
              // think of the case where check after Full setup: numerous error because property of mesh has been filled
              if (meshHasBeenUpdated == true && datFileExist)
              {
                Console.WriteLine("new mesh detected => Check of coherence between mesh and setup needed!");
                flag = polyflowSetupObject.CheckMeshSetupCoherence(context, polydataRcObject, meshObject);
                Console.WriteLine("Coherent ?" + flag.ToString());

                // A failed coherence check returns at once: StartPolydata is never called and
                // returnFlag is set to false here, since the final SetIfNotNull below is skipped.
                if (flag == false)
                {
                  // the setup is no longer ok, we will not try to update at least one upstream container
                  Melmedex.Core.Commands.Output.SetIfNotNull(returnFlag, flag);
                  return;
                }

              }

              // Now Polydata Commands (for writing polyflow setup dat file) are ok
              //Therefore, create/update console and Polydata object based on IDMS, IRI and RRF container

              string resultFileName = null;
              bool resultFileFormat = true;


              string restartFileName = null;
              bool restartFileFormat = true;               

              string csvFileName = null;
              bool csvFileFormat = true;


              // Each file name stays null, and its format flag stays true, unless the solver
              // restart mode lists that file kind; StartPolydata receives these defaults for the
              // kinds not in use.
              if (polySolutionObject.SolverRestartMode == PolyflowSolution.SolverRestartModeEnum.SingleResultFile ||
                polySolutionObject.SolverRestartMode == PolyflowSolution.SolverRestartModeEnum.CombineResultRestartFiles ||
                polySolutionObject.SolverRestartMode == PolyflowSolution.SolverRestartModeEnum.ManyResultFiles)
              {
                resultFileName = polySolutionObject.getResultFileName(context);
                resultFileFormat = polySolutionObject.getFileFormat(context,resultFileName);
              }

              // Restart files are read only in the two combined modes, so a combined
              // result+restart mode fills both the result and the restart names.
              if (polySolutionObject.SolverRestartMode == PolyflowSolution.SolverRestartModeEnum.CombineResultRestartFiles ||
                polySolutionObject.SolverRestartMode == PolyflowSolution.SolverRestartModeEnum.CombineCsvRestartFiles)
              {
                restartFileName = polySolutionObject.getRestartFileName(context);
                restartFileFormat = polySolutionObject.getFileFormat(context, restartFileName);
              }

              if (polySolutionObject.SolverRestartMode == PolyflowSolution.SolverRestartModeEnum.SingleCsvFile ||
                polySolutionObject.SolverRestartMode == PolyflowSolution.SolverRestartModeEnum.CombineCsvRestartFiles ||
                polySolutionObject.SolverRestartMode == PolyflowSolution.SolverRestartModeEnum.ManyCsvFiles)
              {
                csvFileName = polySolutionObject.getCsvFileName(context);
                csvFileFormat = polySolutionObject.getFileFormat(context, csvFileName);
              }


              if (string.IsNullOrEmpty(mshFileName))
              {
                flag = false;
              }
              else
              {
                //Update/Build the pub solution file for displaying upstreamm results in SolutionDisplay
                string upstreamResultListFullname = "upstream_csv_list.pub";
                string destUpstreamResultListFile = Path.Combine(polydataWd, upstreamResultListFullname);

                // // Destination solution file exists, extract filename and do backup if necessary
                if (File.Exists(destUpstreamResultListFile))
                {
                  Addin.BackupFile(context, destUpstreamResultListFile);
                  File.Delete(destUpstreamResultListFile);
                }

                // Upstream results are gathered through Addin.Context rather than the context
                // argument.
                if (polySolutionObject.existSourceReferences("PolyflowSolution", Addin.Context))
                {
                  List<string> upstreamResultsKeyList;
                  List<string> upstreamResultsFilenamesList;
                  List<string> upstreamResultsKeyValidList;
                  polySolutionObject.GetUpstreamResultList(Addin.Context, out upstreamResultsKeyList, out upstreamResultsFilenamesList, out upstreamResultsKeyValidList);


                  // The list file is created only when at least one valid key exists; otherwise
                  // the directory has no list file at all.
                  if (upstreamResultsKeyValidList.Count > 0)
                  {
                    // The writer is closed only on the normal path; an exception while writing
                    // leaves the file open until the writer is collected.
                    System.IO.StreamWriter upstreamResultsList = new System.IO.StreamWriter(destUpstreamResultListFile);

                    foreach (var object_fullname in upstreamResultsKeyValidList)
                    {

                      string upstreamResultsFilename_fullname = polySolutionObject.getFileNameFromKey(Addin.Context, object_fullname);
                      // Theres may be no link to a current PData file
                      if (!string.IsNullOrEmpty(upstreamResultsFilename_fullname))
                      {
                        // Paths are written relative to the Polydata working directory, one per
                        // line.
                        string upstreamResultsFilename_relative = Utilities.Absolute2RelativePath(polydataWd, upstreamResultsFilename_fullname);
                        //// let's use '/' character to parse path! 
                        //// => needed for python solution server reading the sequence of solution pub Files to parse by the function pub(read_pub_list)
                        upstreamResultsFilename_relative = upstreamResultsFilename_relative.Replace("\\", "/");
                        upstreamResultsList.WriteLine(upstreamResultsFilename_relative);
                      }

                    }

                    upstreamResultsList.Close();
                  }
                }

                // If True, the polyflow solution will read solutions/restarts provided in an upstream PolyflowResult Container
                // ==> 'readResultAndRestartSubcontainer' seems to be used in pd = PData.Create(..) function of Polydata (ParamName='IsGeometryFromContainer'), but not used afte!
                // PD = PData.Create: PD is used only in PD.Add(....)!
                bool readResultAndRestartSubcontainer=true; // should be anything
                // This call's result overwrites flag, so a false from an earlier coherence check
                // never reaches it; any failure inside StartPolydata is reported only through this
                // value.
                flag = polyflowSetupObject.StartPolydata(context, resultFileName, resultFileFormat,restartFileName,restartFileFormat,csvFileName,csvFileFormat, templateMode, consoleFilePath, stopIfError, readResultAndRestartSubcontainer);

              }
            }
          }
        }
      }
      // Each null object or empty mesh name along the way leaves flag false and skips the later
      // steps, so returnFlag is false without an exception being thrown.
      Melmedex.Core.Commands.Output.SetIfNotNull(returnFlag, flag);
    }
  }
}
