/*
 * Drives the external TurboGrid application through the CUEApplicationProxy base class, and
 * defines a small string-to-object converter interface. Each public operation starts TurboGrid if
 * needed. It then sends either CCL text through SendCCL or "PTSK" commands through SendCmd, and
 * passes each result to HandleErrorCondition with a localized message. Geometry loads wrap their
 * CCL in suspend and normal update-mode commands and reapply parameters afterwards. Replies come
 * back separately through ProcessMsg, which writes state strings, mesh flags, saved-file details
 * and link updates onto the TurboMesh held in AcquiredData, so Save fills that object later rather
 * than on return.
 */
using System;
using System.IO;
using System.Text;
using Melmedex.CFX.Foundation.App;
using Melmedex.CFX.Foundation.CUEProtocol;
using Melmedex.CFX.Foundation.Utils;
using Melmedex.CFX.Foundation.Data;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.Locale;
using Melmedex.ProjectSchematic;
using Melmedex.TurboSystem.TSBase.Data;
using Melmedex.TurboSystem.TSBase.Utils;
using Melviren.CCL;
using Melmedex.Core.Preference.Queries;

namespace Melmedex.TurboSystem.TSBase.App
{
    /// <summary>
    /// Proxy for TurboGrid; every handler that touches AcquiredData casts it to TurboMesh, so the
    /// acquired data object must be a TurboMesh.
    /// </summary>
    internal class TGProxy : CUEApplicationProxy
    {
        /// <summary>
        /// Private, so instances are created only through the nested TGConstructor.
        /// </summary>
        private TGProxy() : base() { }

        /// <summary>
        /// Parameterless shortcut used by every method below that starts TurboGrid on demand.
        /// </summary>
        private void Start()
        {
            Start(true);
        }

        /// <summary>
        /// Starts TurboGrid.
        /// </summary>
        public override void LoadApplication()
        {
            // Guarded by Running so that repeated loads do not launch a second instance.
            if (!Running)
                Start();
        }

        /// <summary>
        /// Starts TurboGrid if needed, then sends the CCL text. A null state sends nothing and
        /// returns Sent. An empty, non-null string is still passed to SendCCL.
        /// </summary>
        public CUEApplicationProxy.CommandResult ProcessCCL(IFullContext context, string state) 
        {
            CUEApplicationProxy.CommandResult result = CommandResult.Sent;

            if (!Running)
                Start();

            // The result of SendCCL replaces the default, so a failed send is returned to callers
            // such as the topology methods, which report it via HandleErrorCondition.
            if (state != null)
                result = SendCCL(state);
            return result;
        }

        /// <summary>
        /// Removes a parameter from CCL data if it exists.
        /// </summary>
        /// <param name="cclParser">The CCL object to search.</param>
        /// <param name="paramPath">The path of the parameter to remove.</param>
        private void removeParameterIfExists(CCLAPI cclParser, string paramPath)
        {
            // Checking HavePath first means callers can list paths that may be absent without
            // DeleteParam being called for them.
            if (cclParser.HavePath(paramPath))
            {
                cclParser.DeleteParam(paramPath);
            }
        }

        /// <summary>
        /// Unlike removeParameterIfExists, this keeps the parameter in the CCL and only blanks its
        /// value.
        /// </summary>
        private void clearParameterIfExists(CCLAPI cclParser, string paramPath)
        {
            if (cclParser.HavePath(paramPath))
            {
                cclParser.SetStringValue(paramPath, "");
            }
        }

        /// <summary>
        /// Case-insensitive check for the CCL spellings of true. For example "Yes" becomes "yes"
        /// and gives true, while "0", "false" or any other text gives false.
        /// </summary>
        private bool CCLValueToBool(string value)
        {
            string boolValue = value.ToLower();
            return boolValue == "1" || boolValue == "true" || boolValue == "on" || boolValue == "yes";
        }

        /// <summary>
        /// Builds one CCL script that optionally cleans and resends the geometry state and
        /// optionally runs readtginit, then sends the script in a single SendCCL call.
        /// </summary>
        public void LoadCADGeometry(IFullContext context, string geometryState, string tgInit, string filename, string flowpath, string bladerow)
        {
            if (!Running)
                Start();

            // The method does nothing beyond starting TurboGrid unless geometryState, tgInit or
            // filename is non-empty. Flowpath and bladerow alone do not trigger a load.
            if(!String.IsNullOrEmpty(geometryState) || !String.IsNullOrEmpty(tgInit) || !String.IsNullOrEmpty(filename))
            {
                // MACHINE DATA and CAD are put into suspend mode for the whole script and set back
                // to normal by the two lines appended after the reset block.
                StringBuilder command = new StringBuilder("> um object=/GEOMETRY/MACHINE DATA, mode=suspend\n");
                // Records whether a key=value option has been written to the readtginit line, so
                // that each later option is preceded by ", ".
                bool printedInit = false;
                command.Append("> um object=/GEOMETRY/CAD, mode=suspend\n");

                if (!String.IsNullOrEmpty(geometryState))
                {
                    // Remove any manually made selections (i.e. setting the value of the FACE SET param
                    // to include any geometrical features not captured as a hub shroud or blade face set). 
                    CCLAPI cclParser = new CCLAPI();
                    // The state is parsed so that links and CAD instances can be stripped before
                    // it is sent back.
                    cclParser.LoadCCLData(geometryState);
                    // Cleanup runs only when the state contains a CAD object. Otherwise the
                    // geometry state is appended unchanged.
                    if (cclParser.HavePath("/GEOMETRY/CAD"))
                    {
                        // Remove input mode choice, remove hub/shroud topology links and blade topology links, and
                        // reset the CAD CTI map parameters for blade and hub/shroud instances.
                        removeParameterIfExists(cclParser, "/GEOMETRY/Input Mode");
                        removeParameterIfExists(cclParser, "/GEOMETRY/HUB/Topology Instance Link");
                        removeParameterIfExists(cclParser, "/GEOMETRY/HUB/Inlet Topology Instance Link");
                        removeParameterIfExists(cclParser, "/GEOMETRY/HUB/Outlet Topology Instance Link");
                        removeParameterIfExists(cclParser, "/GEOMETRY/SHROUD/Topology Instance Link");
                        removeParameterIfExists(cclParser, "/GEOMETRY/SHROUD/Inlet Topology Instance Link");
                        removeParameterIfExists(cclParser, "/GEOMETRY/SHROUD/Outlet Topology Instance Link");
                        clearParameterIfExists(cclParser, "/GEOMETRY/BLADE SET/HUB TIP/CAD CTI Link");
                        clearParameterIfExists(cclParser, "/GEOMETRY/BLADE SET/SHROUD TIP/CAD CTI Link");

                        // Remove blade topology links.
                        string[] blades = cclParser.GetChildObjectsByType("/GEOMETRY/BLADE SET", "BLADE");
                        // Each BLADE child of BLADE SET may carry its own topology link, which is
                        // removed if present.
                        foreach (string blade in blades)
                        {
                            removeParameterIfExists(cclParser, "/GEOMETRY/BLADE SET/" + blade + "/Topology Instance Link");
                        }

                        //Remove CAD TOPOLOGY INSTANCE instances unless they were manually created. Manually created
                        //instances have a parameter named "Manually Created" with the value true.
                        string[] cadFeatures = cclParser.GetChildObjectsByType("/GEOMETRY/CAD", "CAD TOPOLOGY INSTANCE");
                        // A CAD TOPOLOGY INSTANCE without a "Manually Created" parameter counts as
                        // not manually created and is deleted.
                        foreach (string cadFeature in cadFeatures)
                        {
                            string manuallyCreatedPath = "/GEOMETRY/CAD/" + cadFeature + "/Manually Created";
                            bool manuallyCreated = false;
                            if (cclParser.HavePath(manuallyCreatedPath))
                            {
                                string manuallyCreatedValue = cclParser.GetStringValue(manuallyCreatedPath);
                                manuallyCreated = CCLValueToBool(manuallyCreatedValue);
                            }
                            if (!manuallyCreated)
                            {
                                // The whole object is deleted, so any parameters beneath it go
                                // too.
                                cclParser.DeleteObj("/GEOMETRY/CAD/" + cadFeature);
                            }
                        }

                        // Update the geometry state CCL.
                        geometryState = cclParser.GetExpandedCCL();
                    }

                    // The cleaned or original state follows the two suspend commands inside the
                    // same script.
                    command.Append(geometryState);
                }

                // Tell TurboGrid that a geometry has been provided.
                HandleErrorCondition(SendCmd("PTSK", "Geometry provided"),
                    Melmedex.Core.Locale.Message.Format("An error occurred while setting the geometry."));

                // When the reset option has been chosen, delete any existing geometry before
                // loading the selected geometry.
                if (!String.IsNullOrEmpty(tgInit))
                {
                    // Start a new reset command.
                    command.Append("> readtginit ");

                    // readtginit wants the tginit settings on a single line. It could be user defined, so we use
                    // the '^' as an end delimiter. All '\n' must be replaced with the delimiter.
                    string trimmedTGInit = tgInit.Replace('\n', '^');

                    // printedInit is still false here, so init= is written as the first option
                    // with no leading separator.
                    if (printedInit)
                        command.Append(", ");
                    
                    // Example: a tgInit of "a\nb" is written as "init=a^b".
                    command.AppendFormat("init={0}", trimmedTGInit);
                    printedInit = true;

                    // ignoreBladeNames is added only when the TurboMesh asks for it. printedInit
                    // is already true here, so it is always preceded by ", ".
                    if (AcquiredData != null && ((TurboMesh)AcquiredData).IgnoreBladeNamesInINF)
                    {
                        if (printedInit)
                            command.Append(", ");

                        command.Append("ignoreBladeNames=true");
                    }

                    // Treat any file from which the geometry should be imported.
                    if (!String.IsNullOrEmpty(filename))
                    {
                        // Commas in the file name are escaped as "\," because ", " separates the
                        // options on this line. For example "geo,1.x" becomes "geo\,1.x". The
                        // file, flowpath and bladerow options are written only inside this tgInit
                        // block.
                        string trimmedFilename = filename.Replace(",", "\\,");
                        if (printedInit)
                            command.Append(", ");

                        command.AppendFormat("geomfile={0}", trimmedFilename);
                        printedInit = true;
                    }

                    // Flowpath to load from the .tginit file.
                    if (!String.IsNullOrEmpty(flowpath))
                    {
                        if (printedInit)
                            command.Append(", ");

                        command.AppendFormat("flowpath={0}", flowpath);
                        printedInit = true;
                    }

                    // Bladerow to load from the .tginit file.
                    if (!String.IsNullOrEmpty(bladerow))
                    {
                        if (printedInit)
                            command.Append(", ");

                        command.AppendFormat("bladerow={0}", bladerow);
                        printedInit = true;
                    }
                }

                // The leading newline ends the readtginit line, or the appended state, before the
                // update modes are switched back to normal.
                command.Append("\n> um object=/GEOMETRY/MACHINE DATA, mode=normal\n");
                command.Append("> um object=/GEOMETRY/CAD, mode=normal\n");

                // The entire script goes to TurboGrid in one send, and a failure is reported with
                // the loading-geometry message.
                HandleErrorCondition(SendCCL(command.ToString()),
                    Melmedex.Core.Locale.Message.Format("An error occurred while loading the geometry."));

                // The reset options need parameters to be reapplied.
                ReapplyParameters();
            }
        }

        /// <summary>
        /// Supplies the current geometry state to TurboGrid.
        /// </summary>
        /// <param name="geometryState">The state to send</param>
        public void LoadGeometry(IFullContext context,
            string geometryState, string fileName, string upstreamBladeProfile, string downstreamBladeProfile)
        {
            // Ensures TurboGrid is running before any command is sent.
            if (!Running)
                Start();
            
            // fileName is read with .Length, so it must not be null, while geometryState may be
            // null. Loading happens when either one is non-empty.
            if (!string.IsNullOrEmpty(geometryState) || fileName.Length > 0)
            {
                // The "Geometry provided" notice is sent only when a file is being read, not for a
                // state-only load.
                if (fileName.Length > 0)
                {
                    HandleErrorCondition(SendCmd("PTSK", "Geometry provided"),
                Melmedex.Core.Locale.Message.Format("An error occurred while setting the geometry."));
                }

                // Only MACHINE DATA is suspended here. It is set back to normal by a separate send
                // at the end of the method.
                string command = "> um object=/GEOMETRY/MACHINE DATA, mode=suspend\n";
                if (geometryState != null && geometryState.Length > 0)
                {
                    command += geometryState;
                }

                if (fileName.Length > 0)
                {
                    // Commas are escaped as in LoadCADGeometry. Example: "blade,1.inf" gives ">
                    // readinf filename = blade\,1.inf".
                    string trimmedFilename = fileName.Replace(",", "\\,");
                    command = command + "\n" + @"> readinf filename = " + trimmedFilename;
                    if (AcquiredData != null && ((TurboMesh)AcquiredData).IgnoreBladeNamesInINF)
                    {
                        command += ", ignoreBladeNames=true";
                    }
                    // forceupdate follows readinf so MACHINE DATA is updated from the file while
                    // the object is still suspended.
                    command += "\n" + "> forceupdate /GEOMETRY/MACHINE DATA\n";
                }

            	// This send carries the suspend command, the state and the optional readinf in one
            	// script.
            	HandleErrorCondition(SendCCL(command),
                    Melmedex.Core.Locale.Message.Format("An error occurred while loading the geometry."));

                // Both counts stay 0 when there is no acquired data, which skips the blade profile
                // step.
                int cfxMeshCount = 0;
                int turboMeshCount = 0;
                if (AcquiredData != null)
                {
                    TurboMesh mesh = (TurboMesh)AcquiredData;
                    // Counts the TurboMesh's source references named "Geometry" in this context.
                    cfxMeshCount = mesh.GetSourceReferences("Geometry", context).Count;
                    turboMeshCount = mesh.BladerowNumberChoices.Count;
                }
                //set profile only if inf is loaded
                if (cfxMeshCount > 0 && turboMeshCount > 0)
                {
                    // Both inlet and outlet profiles are sent only when the mesh has a Geometry
                    // source and at least one bladerow choice. The profile file names are passed
                    // as they are.
                    HandleErrorCondition(SendCmd("PTSK", "specify opening, opening=inlet, filename=" + upstreamBladeProfile),
                        Melmedex.Core.Locale.Message.Format("An error occurred while setting the upstream blade."));
                                    
                    HandleErrorCondition(SendCmd("PTSK", "specify opening, opening=outlet, filename=" + downstreamBladeProfile),
                        Melmedex.Core.Locale.Message.Format("An error occurred while setting the downstream blade."));
                }

                // Parameters are reapplied while MACHINE DATA is still suspended, before the final
                // send returns it to normal mode.
                ReapplyParameters();

                // The command variable is reused for the closing update-mode command.
                command = "> um object=/GEOMETRY/MACHINE DATA, mode=normal\n";
                HandleErrorCondition(SendCCL(command),
                    Melmedex.Core.Locale.Message.Format("An error occurred while loading the geometry."));
            }
        }

        /// <summary>
        /// Asks TurboGrid to generate a mesh.
        /// </summary>
        public void GenerateMesh()
        {
            // Unlike the load methods, this does not start TurboGrid first.
            HandleErrorCondition(SendCmd("PTSK", "generate mesh"),
                Melmedex.Core.Locale.Message.Format("An error occurred while generating the mesh."));
        }

        /// <summary>
        /// Asks TurboGrid to delete the mesh.
        /// </summary>
        public void DeleteMeshData()
        {
            // Like GenerateMesh, this sends directly without checking Running.
            HandleErrorCondition(SendCmd("PTSK", "delete mesh"),
                Melmedex.Core.Locale.Message.Format("An error occurred while deleting the mesh."));
        }

        /// <summary>
        /// Sends the command to link a CCL parameter.
        /// </summary>
        /// <param name="path">The CCL parameter's path.</param>
        /// <param name="param">The parameter to link.</param>
        public void CreateCCLParamLink(string path, string param)
        {
            // Example: path "/GEOMETRY" and param "Angle" give the command "link,/GEOMETRY/Angle".
            string command = "link," + path + "/" + param;

            HandleErrorCondition(SendCmd("PTSK", command),
                Melmedex.Core.Locale.Message.Format("An error occurred while adding a CCL parameter link."));
        }

        /// <summary>
        /// Requests the state and mesh from TurboGrid and asks it to save the mesh.
        /// </summary>
        public void Save(string fileName, bool saveState, bool saveMesh, string systemName)
        {
            // Save refuses to start TurboGrid and throws instead, because there would be no state
            // or mesh to save.
            if (!Running)
            {
                throw new InvalidOperationException("Application is not running, cannot save!");
            }

            // Each request is sent only while every earlier one returned Sent, so the first
            // failure stops the remaining requests and is kept for error handling.
            CUEApplicationProxy.CommandResult result = CommandResult.Sent;

            // Request state data from TurboGrid.
            if (saveState)
            {
                // Each "save state, ..." request is answered by a "TG State ..." PTSK reply, which
                // ProcessMsg stores on the matching TurboMesh state property.
                if (result == CommandResult.Sent) { result = SendCmd("PTSK", "save state, version"); }
                if (result == CommandResult.Sent) { result = SendCmd("PTSK", "save state, general"); }
                if (result == CommandResult.Sent) { result = SendCmd("PTSK", "save state, topology"); }
                if (result == CommandResult.Sent) { result = SendCmd("PTSK", "save state, mesh"); }
                if (result == CommandResult.Sent) { result = SendCmd("PTSK", "save state, views"); }
                if (result == CommandResult.Sent) { result = SendCmd("PTSK", "save state, expressions"); }
                if (result == CommandResult.Sent) { result = SendCmd("PTSK", "save state, parameters"); }
            }

            // Check what data TurboGrid has; might not have a mesh or might have a suspended topology.
            if (result == CommandResult.Sent) { result = SendCmd("PTSK", "topology suspended"); }
            // The replies to "topology suspended" and "mesh exists" update IsTopologySuspended and
            // the mesh flags in ProcessMsg.
            if (result == CommandResult.Sent) { result = SendCmd("PTSK", "mesh exists"); }

            // Request TurboGrid to save the grid; this is an asynchronous action. TurboMesh object should keep the 
            // name and location of the state and mesh files. TurboGrid will only inform TurboMesh about the saved mesh.
            if (saveMesh && ((TurboMesh)AcquiredData).IsMeshAvailable)
            {
                // Script version 1 is the default. It becomes 2 when the ShowBetaOptions
                // preference is true.
                int turboScriptVersion = 1;
                string cmd = "save mesh, " + fileName;

                // The preference value is cast straight to bool, so the query must return a
                // boolean.
                bool showBetaOptions = (bool)GetPreferenceValueQuery.InvokeAndWait(Context, "ShowBetaOptions");
                if (showBetaOptions)
                {
                    turboScriptVersion = 2;
                }
                // Example: fileName "m.gtm", version 1 and systemName "TS" give "save mesh, m.gtm?
                // turbo=1? prefix=TS".
                cmd = String.Format("save mesh, {0}? turbo={1}? prefix={2}", fileName, turboScriptVersion, systemName);

                // The mesh save is sent only if all earlier requests succeeded.
                if (result == CommandResult.Sent) { result = SendCmd("PTSK", cmd); }
            }

            // On any failure the TurboMesh, if present, is marked NeedToUpdate before the error is
            // reported.
            if (result != CommandResult.Sent)
            {
                if (AcquiredData != null)
                {
                    ((TurboMesh)AcquiredData).State = State.NeedToUpdate;
                }

                // The first failing result decides how HandleErrorCondition reports the error.
                HandleErrorCondition(result, Melmedex.Core.Locale.Message.Format("An error occurred while saving the data."));
            }
        }

        /// <summary>
        /// Processes data received from TurboGrid.
        /// </summary>
        /// <param name="msg">The message received</param>
        /// <returns><c>True</c> if the message is processed, <c>false</c> otherwise</returns>
        protected override bool ProcessMsg(CUEProtocol.Message msg)
        {
            // PTSK data is split at its first comma. For example "TG State general,abc" gives
            // property "TG State general" and state "abc". Any later commas stay in the state.
            if (msg.Code == "PTSK")
            {
                int commaIndex = msg.Data.IndexOf(',');

                string property = msg.Data.Substring(0, commaIndex);
                string state = msg.Data.Substring(commaIndex + 1);

                // Each state reply is stored under a write lock on the TurboMesh's container and
                // reported as handled.
                if (property == "TG State general")
                {
                    DebugComms("{0}: State general received: {1}", Name, state);
                    // The lock is released when the using block ends, even if the property setter
                    // throws.
                    using (Context.ContainerWriteLock(((TurboMesh)AcquiredData).Container.ContainerReference))
                    {
                        ((TurboMesh)AcquiredData).GeneralState = state;
                    }
                    return true;
                }
                else if (property == "TG State version")
                {
                    DebugComms("{0}: State version received: {1}", Name, state);
                    using (Context.ContainerWriteLock(((TurboMesh)AcquiredData).Container.ContainerReference))
                    {
                        ((TurboMesh)AcquiredData).VersionState = state;
                    }
                    return true;
                }
                else if (property == "TG State topology")
                {
                    DebugComms("{0}: State topology received: {1}", Name, state);
                    using (Context.ContainerWriteLock(((TurboMesh)AcquiredData).Container.ContainerReference))
                    {
                        ((TurboMesh)AcquiredData).TopologyState = state;
                    }
                    return true;
                }
                else if (property == "TG State mesh")
                {
                    DebugComms("{0}: State mesh received: {1}", Name, state);
                    using (Context.ContainerWriteLock(((TurboMesh)AcquiredData).Container.ContainerReference))
                    {
                        ((TurboMesh)AcquiredData).MeshState = state;
                    }
                    return true;
                }
                else if (property == "TG State views")
                {
                    DebugComms("{0}: State views received: {1}", Name, state);
                    using (Context.ContainerWriteLock(((TurboMesh)AcquiredData).Container.ContainerReference))
                    {
                        ((TurboMesh)AcquiredData).ViewsState = state;
                    }
                    return true;
                }
                else if (property == "TG State expressions")
                {
                    DebugComms("{0}: State expressions received: {1}", Name, state);
                    using (Context.ContainerWriteLock(((TurboMesh)AcquiredData).Container.ContainerReference))
                    {
                        ((TurboMesh)AcquiredData).ExpressionState = state;
                    }
                    return true;
                }
                else if (property == "TG State parameters")
                {
                    DebugComms("{0}: State parameters received: {1}", Name, state);
                    using (Context.ContainerWriteLock(((TurboMesh)AcquiredData).Container.ContainerReference))
                    {
                        ((TurboMesh)AcquiredData).OutputParamsState = state;
                    }
                    return true;
                }
                else if (property == "mesh exists")
                {
                    DebugComms("{0}: State mesh existence received: {1}", Name, state);
                    // The mesh reply is a comma list of yes/no flags. For example "yes,no,yes"
                    // means a mesh exists, with no bad volumes but with bad angles.
                    string[] tokens = state.Split(',');
                    if (tokens.GetLength(0) > 0)
                    {
                        // Only the exact lowercase "yes" counts as true here, unlike
                        // CCLValueToBool.
                        bool meshAvailable = (tokens[0] == "yes") ? true : false;
                        bool badMesh = false;
                        bool badAngles = false;
                        if (meshAvailable)
                        {
                            // The bad-volume and bad-angle flags are read only when a mesh exists.
                            // Missing tokens leave them false, so "no,yes,yes" clears all three.
                            badMesh = (tokens.GetLength(0) > 1 && tokens[1] == "yes") ? true : false;
                            badAngles = (tokens.GetLength(0) > 2 && tokens[2] == "yes") ? true : false;
                        }
                        ((TurboMesh)AcquiredData).IsMeshAvailable = meshAvailable;
                        ((TurboMesh)AcquiredData).BadVolumesExist = badMesh;
                        ((TurboMesh)AcquiredData).BadAnglesExist = badAngles;
                    }
                    return true;
                }
                else if (property == "topology suspended")
                {
                    DebugComms("{0}: Topology suspended received: {1}", Name, state);
                    // Any state other than exactly "yes" marks the topology as not suspended.
                    bool isSuspended = (state == "yes") ? true : false;
                    ((TurboMesh)AcquiredData).IsTopologySuspended = isSuspended;
                    return true;
                }
            }
            else if (msg.Code == "SCHG")
            {
                // State-change notices are consumed without updating anything.
                DebugComms("{0}: TG State changed message received: ignoring.", Name);
                return true;
            }
            else if (msg.Code == "FILE")
            {
                DebugComms("{0}: Saved mesh received: {1}", Name, msg.Data);

                // The message data is turned into file information, and a null result is treated
                // as an invalid path.
                FileInfo fileInfo = Melmedex.CFX.Foundation.Utils.FileNameUtils.GetFileInfo(msg.Data);

                if (fileInfo == null)
                {
                    // An unusable path is only logged to the console. The message still counts as
                    // handled, so the TurboMesh is not told about a saved file.
                    Console.WriteLine("Invalid path,type info provided from TurboGrid: " + msg.Data);
                    return true;
                }

                ((TurboMesh)AcquiredData).MeshFileSaved(Context, fileInfo);
                // A valid file is passed to the TurboMesh with the current context.
                return true;
            }
            else if (msg.Code == "LINK")
            {
                //Check for any updates to linked property values.

                PropertyLinkMessageParser parser = new PropertyLinkMessageParser(msg.Data);
                ((TurboMesh)AcquiredData).UpdatePropertyFromLink(Context, parser);

                // The link message is parsed and its property updates are applied to the TurboMesh
                // before the message is reported as handled.
                return true;
            }

            // Other codes, and PTSK properties not matched above, are passed to the base class.
            return base.ProcessMsg(msg);
        }

        /// <summary>
        /// Factory through which the framework obtains proxies, since the TGProxy constructor is
        /// private.
        /// </summary>
        internal class TGConstructor : IApplicationConstructor
        {
            IApplicationProxy IApplicationConstructor.GetApplication()
            {
                // Each call creates a new proxy instance.
                return new TGProxy();
            }
        }

        #region Interface implementation

        /// <summary>
        /// An interface to TurboGrid that allows the topology to be unsuspended.
        /// </summary>
        internal void UnsuspendTopology(IFullContext context)
        {
            // Parameters are reapplied before the TOPOLOGY SET object is returned to normal update
            // mode.
            ReapplyParameters();

            HandleErrorCondition(ProcessCCL(context, "> um object=/TOPOLOGY SET, mode=normal"),
                Melmedex.Core.Locale.Message.Format("An error occurred in {0}.", Name));
        }

        /// <summary>
        /// An interface to TurboGrid that allows the topology to be suspended.
        /// </summary>
        internal void SuspendTopology(IFullContext context)
        {
            // ProcessCCL starts TurboGrid if needed, and its result is reported with the
            // application name.
            HandleErrorCondition(ProcessCCL(context, "> um object=/TOPOLOGY SET, mode=suspend"),
               Melmedex.Core.Locale.Message.Format("An error occurred in {0}.", Name));
        }

        /// <summary>
        /// Sends the latest mesh objects to TurboGrid to reapply.
        /// </summary>
        internal void SendMeshObjects(IFullContext context, string state)
        {          
            // The given state is appended after "apply mesh objects, " in a single PTSK command.
            HandleErrorCondition(SendCmd("PTSK", "apply mesh objects, " + state),
                  Melmedex.Core.Locale.Message.Format("An error occurred while sending mesh-related objects."));
        }

        /// <summary>
        /// An interface to TurboGrid that allows the user directory to be set or updated
        /// within TurboGrid.
        /// </summary>
        internal void SendUserDirectory(IFullContext context)
    	{
            // The directory comes from the project's file manager in the given context.
            string directory = context.Project.FileManager.GetUserFilesDirectoryPath();
			
            // Wrapped in a TOPOLOGY SET CCL block. For example the directory "D" gives "TOPOLOGY
            // SET:\nLocal Template Directory=D\nEND\n".
            HandleErrorCondition(ProcessCCL(context, "TOPOLOGY SET:\nLocal Template Directory=" + directory + "\nEND\n"),
                Melmedex.Core.Locale.Message.Format("An error occurred in {0}.", Name));
        }

        /// <summary>
        /// Sends the .inf filename to TurboGrid.
        /// </summary>
        internal void SendINFFilename(IFullContext context, string filename)
        {
            // Builds nested GEOMETRY and MACHINE DATA blocks. For example "a.inf" gives
            // "GEOMETRY:\nMACHINE DATA:\nINF Filename=a.inf\nEND\nEND\n".
            string filenameState = "GEOMETRY:\nMACHINE DATA:\nINF Filename=" + filename + "\nEND\nEND\n";

            HandleErrorCondition(ProcessCCL(context, filenameState),
                Melmedex.Core.Locale.Message.Format("An error occurred in {0}.", Name));
        }

        #endregion

        protected override ICUEAppRunInfo GetAppInfo(string workingDirectory)
        {
            // The run info is built from the ProjectPermanentFilesFolder preference value, cast to
            // string.
            return new TGAppInfo((string)GetPreferenceValueQuery.InvokeAndWait(Context, "ProjectPermanentFilesFolder"));
        }

        public override string Name
        {
            // The name appears in the debug messages and in the "An error occurred in {0}"
            // messages above.
            get { return "TurboGrid"; }
        }

        /// <summary>
        /// Send the apply parameters command to TurboGrid to reapply parameters.
        /// </summary>
        public void ReapplyParameters()
        {
            // Called after geometry loads and before unsuspending the topology, so TurboGrid
            // reapplies its parameters to the changed data.
            HandleErrorCondition(SendCmd("PTSK", "apply parameters"),
                Melmedex.Core.Locale.Message.Format("An error occurred while applying parameters."));
        }
    }
}

namespace Melmedex.TurboSystem.TSBase.Utils
{
    /// <summary>
    /// Converts a CCL string value to an object.
    /// </summary>
    internal interface CCLValueConverter
    {
        /// <summary>
        /// Returns the converted form of the given string value.
        /// </summary>
        object Convert(string value);
    }
}
