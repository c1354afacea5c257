/*
 * Observers that each accept framework events by name in IsMatch and act on them in Receive. One
 * stores a callback context from the first entity-creation event, and one runs the
 * application-busy check for exit through the shared PolyflowEventObserverHelper base. Another
 * repairs each Polyflow system after a project is replaced: it deletes leftover files, converts
 * backslashes in Polyflow files, refreshes stored hash codes for up-to-date components and flags
 * incoherent input parameters. The helper base walks every setup and solution container of the
 * current project and asks each data object it finds to check the busy state for a given
 * operation.
 */
using System;
using System.Collections.ObjectModel;
using System.IO;

using Melmedex.UI.Toolkit;

using Melmedex.Core;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Events;
using Melmedex.Core.Locale;
using Melmedex.Core.Messaging;
using Melmedex.ProjectSchematic;
using Melmedex.ProjectSchematic.Queries;
using Melmedex.Addins.Infrastructure.Events;
using Melmedex.Addins.Infrastructure.Solving.Utilities;
using Melmedex.Addins.Infrastructure.StaticHelpers;

namespace Melmedex.Polyflow
{
    /// <summary>
    /// Takes a callback context from the first accepted EntitiesCreated event and hands it to
    /// Addin.SetCommandContext; a flag then stops further matching.
    /// </summary>
    internal class EntityCreatedObserver : IEventObserver, IEventFilter
    {
        /// <summary>
        /// Starts false and is set true only after a non-null callback context has been stored.
        /// Nothing here resets it, so each instance stores at most one context.
        /// </summary>
        internal bool _isCallBackInvoked;
        public void Receive(IEvent eventinfo)
        {
            // CreateCallbackContext is called on the command context carried by the event. When it
            // returns null, nothing is stored and the flag stays false, so the next
            // EntitiesCreated event tries again.
            IFullContext fullContext = (eventinfo.GetData("CommandContext") as CommandContext).CreateCallbackContext();
            if (fullContext != null)
            {
                Addin.SetCommandContext(fullContext);
                _isCallBackInvoked = true;
            }
        }

        public bool IsMatch(IEvent eventinfo)
        {
            bool returnValue = false;
            switch (eventinfo.Name)
            {
                case "EntitiesCreated":
                    // Once _isCallBackInvoked is true, EntitiesCreated no longer matches and
                    // Receive is not called for it again. Every other event name returns false.
                    if (!_isCallBackInvoked)
                        returnValue = true;
                    break;
                default:
                    returnValue = false;
                    break;
            }

            return returnValue;
        }
    }
    

    /// <summary>
    /// On "ApplicationAboutToExit", runs the busy check with the Exit operation; the check itself
    /// lives in PolyflowEventObserverHelper.
    /// </summary>
    internal class FrameworkExitObserver : PolyflowEventObserverHelper, IEventObserver, IEventFilter
    {
        public void Receive(IEvent eventinfo)
        {
            // The event's data is not read, because the helper works from CurrentContext rather
            // than from a context carried by the event.
            CheckApplicationBusyOnPolyflowDataObjects(PFLApplicationBusyOperationEnums.Exit);
        }

        public bool IsMatch(IEvent eventinfo)
        {
            if (eventinfo.Name == "ApplicationAboutToExit") return true;

            return false;
        }
    }

    /// <summary>
    /// After ProjectReplaced, repairs each Polyflow system's files under its "PFL" add-in
    /// directory, setup containers first and then solution containers. A container is skipped when
    /// its unique system directory name is null or empty, or when its PFL directory does not exist.
    /// </summary>
    internal class ProjectReplacedObserver : IEventObserver, IEventFilter
    {
        public void Receive(IEvent eventinfo)
        {
            IFullContext context = eventinfo.GetData("CommandContext") as IFullContext;

            Console.WriteLine(" in ProjectReplacedObserver, replacing '\\' by '/' + updating hash codes in specific Polyflow files..");

            ReadOnlyCollection<DataContainerReference> refContainers;
            // Setup pass. For each container, the files p3rc_polyflow and p3rc_polydata are
            // deleted first. Then the setup object, the Polydata object, the mesh object and
            // parameter coherence are handled, in that order.
            refContainers = context.Project.GetContainersByType("Melmedex.Polyflow.Addin:PolyflowSetup");
            foreach (DataContainerReference refContainer in refContainers)
            {
                string idSystem = GetUniqueSystemDirectoryNameForContainerQuery.InvokeAndWait(context, refContainer);
                if (!string.IsNullOrEmpty(idSystem))
                {
                    // get the PFL directory
                    string pflDir = context.Project.FileManager.GetActiveAddinDirectoryPath(idSystem, "PFL");
                    if (Directory.Exists(pflDir))
                    {
                        // Delete the unexpected file p3rc_polyflow that may not destroyed on close project.
                        string polyflowRcFile = Path.Combine(pflDir, "p3rc_polyflow");
                        if (File.Exists(polyflowRcFile))
                            File.Delete(polyflowRcFile);

                        // Delete the unexpected file p3rc_polydata that may not destroyed on close project.
                        string polydataRcFile = Path.Combine(pflDir, "p3rc_polydata");
                        if (File.Exists(polydataRcFile))
                            File.Delete(polydataRcFile);

                        // The component state is read once per container and used for every
                        // hash-code decision below. Hash codes are refreshed only when it is
                        // State.UpToDate.
                        var compState = Addin.GetComponentStateForContainer(context, refContainer);

                        // PolyflowSetup management
                        var polyflowDatObject = (PolyflowSetup)Utilities.GetPolyflowDatObject(refContainer, context);
                        if (polyflowDatObject != null)
                        {
                            bool doConvertBackSlashes = true;

                            PolyflowSolution solutionObject = polyflowDatObject.GetSolutionObject(context);
                            // Backslash conversion is skipped only when three things hold: the
                            // event source is "OpenCommand", a solution object exists, and
                            // UpdateUtilities reports a pending solver task update for its
                            // container under Addin.polyflowResContainerKey. Any other source
                            // always converts.
                            if ((eventinfo.Source == "OpenCommand") && (solutionObject != null) &&
                                (UpdateUtilities.IsPendingSolverTaskUpdateInProgress(solutionObject.Container.ContainerReference, Addin.polyflowResContainerKey)))
                                doConvertBackSlashes = false;   // Opening process started solver so we don't update any file

                            if (doConvertBackSlashes)
                                polyflowDatObject.ConvertBackSlashes(context, pflDir);

                            // Update the OldResultHashCode and CurResultHashCode if necessary
                            
                            if (solutionObject != null)
                            {
                                // The three restart-mode checks below are independent, so one mode
                                // can refresh more than one hash. CombineResultRestartFiles
                                // refreshes the result and restart hashes, and
                                // CombineCsvRestartFiles refreshes the restart and csv hashes.
                                // SingleResultFile and ManyResultFiles refresh only the result
                                // hash, and SingleCsvFile and ManyCsvFiles only the csv hash. Any
                                // other mode changes no hash.
                                if (compState == State.UpToDate)
                                {
                                    // If parent schema is up to date that means that parameter values are identical
                                    // so coherence is OK and no additional manipulation is needed (hash code updates)

                                    if (solutionObject.SolverRestartMode == PolyflowSolution.SolverRestartModeEnum.SingleResultFile ||
                                       solutionObject.SolverRestartMode == PolyflowSolution.SolverRestartModeEnum.CombineResultRestartFiles ||
                                       solutionObject.SolverRestartMode == PolyflowSolution.SolverRestartModeEnum.ManyResultFiles)
                                    {
                                        // Update of the hash code for the result file
                                        string hashCodeOld = Utilities.getSHA1Hash(solutionObject.getResultFileName(context));
                                        // In each block, a single hash value from getSHA1Hash is
                                        // written to the solution's Old field and to both the
                                        // setup's Old and Cur fields, so both objects hold the
                                        // same value for that file.
                                        solutionObject.OldResultHashCode = hashCodeOld;
                                        polyflowDatObject.OldResultHashCode = hashCodeOld;
                                        polyflowDatObject.CurResultHashCode = hashCodeOld;
                                    }

                                    if (solutionObject.SolverRestartMode == PolyflowSolution.SolverRestartModeEnum.CombineResultRestartFiles ||
                                        solutionObject.SolverRestartMode == PolyflowSolution.SolverRestartModeEnum.CombineCsvRestartFiles)
                                    {
                                        // Update of the hash code for the res file
                                        string hashCodeOld = Utilities.getSHA1Hash(solutionObject.getRestartFileName(context));
                                        solutionObject.OldRestartHashCode = hashCodeOld;
                                        polyflowDatObject.OldRestartHashCode = hashCodeOld;
                                        polyflowDatObject.CurRestartHashCode = hashCodeOld;
                                    }

                                    if (solutionObject.SolverRestartMode == PolyflowSolution.SolverRestartModeEnum.SingleCsvFile ||
                                        solutionObject.SolverRestartMode == PolyflowSolution.SolverRestartModeEnum.CombineCsvRestartFiles ||
                                        solutionObject.SolverRestartMode == PolyflowSolution.SolverRestartModeEnum.ManyCsvFiles)
                                    {
                                        // Update of the hash code for the csv file
                                        string hashCodeOld = Utilities.getSHA1Hash(solutionObject.getCsvFileName(context));
                                        solutionObject.OldCsvHashCode = hashCodeOld;
                                        polyflowDatObject.OldCsvHashCode = hashCodeOld;
                                        polyflowDatObject.CurCsvHashCode = hashCodeOld;
                                    }
                                }
                            }
                        }

                        // PolydataRc management
                        var polydataObject = (PolydataRc)Utilities.GetPolydataRcObject(refContainer, context);
                        if (polydataObject != null)
                        {
                            // Unlike the setup object, the Polydata object has no solver-pending
                            // exception: it is always converted when it exists.
                            polydataObject.ConvertBackSlashes(context, pflDir);
                            
                            if (compState == State.UpToDate)
                            {
                                // Only when schema is up to date (coherence is OK)
                                polydataObject.UpdateHashCode(context);
                            }
                        }

                        // Polyflow Mesh management
                        var polyflowMshObject = (PolyflowMesh)Utilities.GetPolyflowMshObject(refContainer, context);
                        if (polyflowMshObject != null)
                        {
                            if (compState == State.UpToDate)
                            {
                                // Only when schema is up to date (coherence is OK)
                                polyflowMshObject.UpdateHashCode(context);
                            }
                        }

                        // The coherence check runs whatever the component state is, and also when
                        // no setup object was found.
                        if (!Utilities.IsParameterSetCoherent(refContainer, context))
                        {
                            // Incoherency detected
                            string systemDisplayName = Addin.GetSystemDisplayName(context, refContainer);
                            // The exception is never thrown. It is built only so that its ToString
                            // text, the type name followed by the formatted message, becomes the
                            // body of the error message event.
                            Exception detectedIncoherence =
                                new Exception(Message.Format("Incoherence detected for some Input Parameter.\nPlease, perform a 'repair parameters' (beta option) on setup cell of system {0},\nfollowed by an Edit on the same setup cell.", systemDisplayName));

                            StandardMessageEvent evnt = new StandardMessageEvent(MessageType.Error, "Polyflow Setup", "Edit", detectedIncoherence.ToString(), null);
                            context.EventManager.PublishAndWait(evnt);

                            if (polyflowDatObject != null)
                            {
                                // The setup is marked AttentionRequired only after the error event
                                // has been published, and only if the setup object exists.
                                polyflowDatObject.State = State.AttentionRequired;
                            }

                            Console.WriteLine(" in ProjectReplacedObserver, incoherence detected for some input parameter..");
                        }
                    }
                }
            }

            // Solution pass. It uses the same gating on system directory name and PFL directory,
            // but deletes no files and makes no coherence check. PolyflowRc hashes are refreshed
            // only when the component is up to date.
            refContainers = context.Project.GetContainersByType("Melmedex.Polyflow.Addin:PolyflowSolution");
            foreach (DataContainerReference refContainer in refContainers)
            {
                string idSystem = GetUniqueSystemDirectoryNameForContainerQuery.InvokeAndWait(context, refContainer);
                if (!string.IsNullOrEmpty(idSystem))
                {
                    // get the PFL directory
                    string pflDir = context.Project.FileManager.GetActiveAddinDirectoryPath(idSystem, "PFL");
                    if (Directory.Exists(pflDir))
                    {
                        
                        var compState = Addin.GetComponentStateForContainer(context, refContainer);

                        // PolyflowRc management
                        var polyflowRcObject = (PolyflowRc)Utilities.GetPolyflowRcObject(refContainer, context);
                        if (polyflowRcObject != null)
                        {
                            polyflowRcObject.ConvertBackSlashes(context, pflDir);

                            if (compState == State.UpToDate)
                            {
                                // Only when schema is up to date (coherence is OK)
                                polyflowRcObject.UpdateHashCode(context);
                            }
                        }

                        // PolyflowSolution management
                        var polyflowSolutionObject = (PolyflowSolution)Utilities.GetPolyflowResObject(refContainer, context);
                        // The solution object's conversion is guarded by a null check. The
                        // add-in-wide Addin.ConvertBackSlashes after it runs once for every
                        // solution container whose PFL directory exists, even when no data object
                        // was found.
                        if (polyflowSolutionObject != null)
                        {
                            polyflowSolutionObject.ConvertBackSlashes(context, pflDir);
                        }

                        // General stuff for all cases
                        Addin.ConvertBackSlashes(context, pflDir);
                    }
                }
            }
        }

        public bool IsMatch(IEvent eventinfo)
        {
            bool returnValue = false;
            switch (eventinfo.Name)
            {
                // Only "ProjectReplaced" matches; every other event name returns false.
                case "ProjectReplaced":
                    returnValue = true;
                    break;
                default:
                    returnValue = false;
                    break;
            }

            return returnValue;
        }
    }

    /// <summary>
    /// Shared base for observers that run the same busy check across all Polyflow data objects for
    /// one operation.
    /// </summary>
    internal abstract class PolyflowEventObserverHelper
    {
        /// <summary>
        /// Finds every setup container and then every solution container through
        /// CurrentContext.AsQueryContext, not through an event context. Each data object that a
        /// Utilities getter returns non-null gets CheckIfInApplicationBusyState with the operation:
        /// up to four per setup container and two per solution container. A project with no
        /// Polyflow containers makes no calls.
        /// </summary>
        protected void CheckApplicationBusyOnPolyflowDataObjects(PFLApplicationBusyOperationEnums operationName)
        {
            // PolyflowSetUp container
            ReadOnlyCollection<DataContainerReference> refContainersSetup = CurrentContext.AsQueryContext.Project.GetContainersByType("Melmedex.Polyflow.Addin:PolyflowSetup");
            foreach (DataContainerReference aSetupContainer in refContainersSetup)
            {
                PolyflowSetup setupObject = (PolyflowSetup) Utilities.GetPolyflowDatObject(aSetupContainer, CurrentContext.AsQueryContext);
                if (setupObject != null)
                {
                    setupObject.CheckIfInApplicationBusyState(operationName);
                }

                PolymatSetup polymatObject = (PolymatSetup)Utilities.GetPolymatSetupObject(aSetupContainer, CurrentContext.AsQueryContext);
                if (polymatObject != null)
                {
                    polymatObject.CheckIfInApplicationBusyState(operationName);
                }

                // Polydata
                PolydataRc polydataObject = (PolydataRc)Utilities.GetPolydataRcObject(aSetupContainer, CurrentContext.AsQueryContext);
                if (polydataObject != null)
                {
                    polydataObject.CheckIfInApplicationBusyState(operationName);
                }

                // Polyfuse
                PolyfuseSetup polyfuseObject = (PolyfuseSetup)Utilities.GetPolyfuseSetupObject(aSetupContainer, CurrentContext.AsQueryContext);
                if (polyfuseObject != null)
                {
                    polyfuseObject.CheckIfInApplicationBusyState(operationName);
                }
            }

            // PolyflowSolution container
            ReadOnlyCollection<DataContainerReference> refContainersSolution = CurrentContext.AsQueryContext.Project.GetContainersByType("Melmedex.Polyflow.Addin:PolyflowSolution");
            foreach (DataContainerReference aSolutionContainer in refContainersSolution)
            {
                PolyflowRc polyflowRcObject = (PolyflowRc)Utilities.GetPolyflowRcObject(aSolutionContainer, CurrentContext.AsQueryContext);
                if (polyflowRcObject != null)
                {
                    polyflowRcObject.CheckIfInApplicationBusyState(operationName);
                }

                PolyflowSolution solutionObject = (PolyflowSolution)Utilities.GetPolyflowResObject(aSolutionContainer, CurrentContext.AsQueryContext);
                if (solutionObject != null)
                {
                    solutionObject.CheckIfInApplicationBusyState(operationName);
                }
            }
        }
    }
}
