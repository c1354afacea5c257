/*
 * Holds the fixed strings that the Polyflow add-in shares: system and cell captions, application
 * names, task identifiers, help identifiers, file names, parameter element names and
 * file-selection texts. PFLApplicationBusyOperations is the only type with behaviour. It maps each
 * busy-operation enum value to its word, either returned as is or passed through Message.Format.
 * Every other type holds only constants. These are compile-time constants, so changing one affects
 * each assembly rebuilt against it, while assemblies that are not rebuilt keep the old text.
 */
using System;
using System.IO;
using System.Xml.Serialization;
using Melmedex.Core.Locale;

namespace Melmedex.Polyflow
{
    /// <summary>
    /// System captions come in two parallel sets of six with matching suffixes in the same order.
    /// Each sn_ value equals its c_ partner except for the casing of the product name, so keep the
    /// two sets in step when editing either.
    /// </summary>
    public class PFLTemplateConstants
    {
        #region Constants (17) 

        public const string sn_systemName = "POLYFLOW";
        public const string sn_extru = "POLYFLOW - Extrusion";
        public const string sn_blow = "POLYFLOW - Blow Molding";
        public const string sn_fluidflowName = "Fluid Flow (POLYFLOW)";
        public const string sn_full_blow = "Fluid Flow - Blow Molding (POLYFLOW)";
        public const string sn_full_extru = "Fluid Flow - Extrusion (POLYFLOW)";
        public const string c_systemName = "Polyflow";
        public const string c_extru = "Polyflow - Extrusion";
        public const string c_blow = "Polyflow - Blow Molding";
        public const string c_fluidflowName = "Fluid Flow (Polyflow)";
        public const string c_full_blow = "Fluid Flow - Blow Molding (Polyflow)";
        public const string c_full_extru = "Fluid Flow - Extrusion (Polyflow)";
        /// <summary>
        /// The five cell names carry no product name, so the same text serves every system variant
        /// listed above.
        /// </summary>
        public const string c_geomCellName = "Geometry";
        public const string c_mshCellName = "Mesh";
        public const string c_datCellName = "Setup";
        public const string c_resCellName = "Solution";
        public const string c_postCellName = "Results";

        #endregion Constants 
    }

    /// <summary>
    /// Each constant is the user-visible name of one application or utility. SolverTag in
    /// PolyflowSolverTaskCreator returns polyflow from here, so renaming that value also changes
    /// the solver tag.
    /// </summary>
    public class PFLApplicationsConstants
    {
        #region Constants (11) 

        /// <summary>
        /// String representation of the Polydata application
        /// </summary>
        public const string polydata = "Polydata";
        /// <summary>
        /// String Representation of the Polymat application
        /// </summary>
        public const string polymat = "Polymat";
        /// <summary>
        /// String representation of the Polyfuse application
        /// </summary>
        public const string polyfuse = "Polyfuse";
        /// <summary>
        /// String representation of the Polycurve application
        /// </summary>
        public const string polycurve = "Polycurve";
        public const string polystat = "Polystat";
        /// <summary>
        /// String representation of the Polyflow application
        /// </summary>
        public const string polyflow = "Polyflow";
        /// <summary>
        /// String representation of the Polydiag Utility
        /// </summary>
        public const string polydiag = "Polydiag";
        /// <summary>
        /// String representation of the polydata preferences Utility
        /// </summary>
        public const string polydataPref = "Editor of Polydata preferences";
        /// <summary>
        /// String representation of the polyflow preferences Utility
        /// </summary>
        public const string polyflowPref = "Editor of Polyflow preferences";
        /// <summary>
        /// String representation of the Listing Viewer
        /// </summary>
        public const string polylst = "Listing Viewer";
        public const string CFDPost = "CFD-Post";

        #endregion Constants 
    }

    /// <summary>
    /// Both methods cover the same six enum values and throw on anything else. A new enum member
    /// therefore needs a case added to both switches.
    /// </summary>
    public static class PFLApplicationBusyOperations
    {
        #region Constants (6) 

        /// <summary>
        /// The same literals feed both methods: EnumToString returns them unchanged, and
        /// EnumToTranslatedString passes them to Message.Format.
        /// </summary>
        private const string Delete = "Delete";
        private const string Reset = "Reset";
        private const string Duplicate = "Duplicate";
        private const string Exit = "Exit";
        private const string Save = "Save";
        private const string Replace = "Replace";

        #endregion Constants 

        #region Methods (2) 

        #region Public Methods (2) 

        /// <summary>
        /// Returns the untranslated word, so Save gives "Save" and Reset gives "Reset".
        /// </summary>
        public static string EnumToString(PFLApplicationBusyOperationEnums operation)
        {
            switch (operation)
            {
                case PFLApplicationBusyOperationEnums.Delete:
                    return Delete;
                case PFLApplicationBusyOperationEnums.Duplicate:
                    return Duplicate;
                case PFLApplicationBusyOperationEnums.Exit:
                    return Exit;
                case PFLApplicationBusyOperationEnums.Replace:
                    return Replace;
                case PFLApplicationBusyOperationEnums.Reset:
                    return Reset;
                case PFLApplicationBusyOperationEnums.Save:
                    return Save;
                // Any other value throws InvalidOperationException, including an integer cast to
                // the enum that names no member. The message then shows that value's ToString,
                // which is the bare number for such a cast.
                default:
                    throw new InvalidOperationException("Unhandled PFLApplicationBusyOperationEnums : " + operation.ToString());
            }
        }

        /// <summary>
        /// Uses the same mapping as EnumToString, but each word goes through Message.Format before
        /// it is returned, so the result is whatever Message.Format produces for that word. Unknown
        /// values throw the same exception.
        /// </summary>
        public static string EnumToTranslatedString(PFLApplicationBusyOperationEnums operation)
        {
            switch (operation)
            {
                case PFLApplicationBusyOperationEnums.Delete:
                    return Message.Format(Delete);
                case PFLApplicationBusyOperationEnums.Duplicate:
                    return Message.Format(Duplicate);
                case PFLApplicationBusyOperationEnums.Exit:
                    return Message.Format(Exit);
                case PFLApplicationBusyOperationEnums.Replace:
                    return Message.Format(Replace);
                case PFLApplicationBusyOperationEnums.Reset:
                    return Message.Format(Reset);
                case PFLApplicationBusyOperationEnums.Save:
                    return Message.Format(Save);
                default:
                    throw new InvalidOperationException("Unhandled PFLApplicationBusyOperationEnums : " + operation.ToString());
            }
        }

        #endregion Public Methods 

        #endregion Methods 
    }

    /// <summary>
    /// Task identifiers: each value is upper case with a TASK_ prefix, and all five values are
    /// distinct.
    /// </summary>
    public class PFLTasksConstants
    {
        #region Constants (5) 

        public const string fem = "TASK_FEM";
        public const string csvconversion = "TASK_CSV_CONVERSION";
        public const string resultsconversion = "TASK_RESULTS_CONVERSION";
        public const string shellconversion = "TASK_SHELL_CONVERSION";
        public const string frjetconversion = "TASK_FRJET_CONVERSION";

        #endregion Constants 
    }

    /// <summary>
    /// Help identifiers grouped by cell: the setup series is numbered 1 to 11, including the
    /// parameter error, and the solution series 1 to 6. Within each series every number appears
    /// once.
    /// </summary>
    public class HelpIdStrings
    {
        #region Constants (17) 

        // Setup
        public const string SetupRunning = "wb2qh_PFsetup1";
        public const string SetupMshMissing = "wb2qh_PFsetup2";
        public const string SetupDatMissing = "wb2qh_PFsetup3";
        public const string SetupEditRequired = "wb2qh_PFsetup4";
        public const string SetupComplete = "wb2qh_PFsetup5";
        public const string SetupOldResChanged = "wb2qh_PFsetup6";
        public const string SetupOldRstChanged = "wb2qh_PFsetup7";
        public const string SetupOldCsvChanged = "wb2qh_PFsetup8";
        /// <summary>
        /// SolSolLinkChanged belongs to the setup series and takes number 9 there, despite its
        /// prefix.
        /// </summary>
        public const string SolSolLinkChanged = "wb2qh_PFsetup9";
        public const string SetupError = "wb2qh_PFsetup10";

        // Parameter
        public const string ParameterError = "wb2qh_PFsetup11";

        //Solution
        public const string SolutionEditRequired = "wb2qh_PFsolu1";
        public const string SolutionComplete = "wb2qh_PFsolu2";
        public const string SolutionDisabled = "wb2qh_PFsolu3";
        public const string SolutionRunning = "wb2qh_PFsolu4";
        public const string SolutionInterrupted = "wb2qh_PFsolu5";
        public const string SolutionError = "wb2qh_PFsolu6";


        #endregion Constants 
    }

    /// <summary>
    /// Mixed constants: entity and file-type names, short names, configuration and marker file
    /// names, parameter XML element names, and the texts shown when choosing upstream files.
    /// </summary>
    public class StringConstants
    {
        #region Constants (50) 

        public const String FieldMesh = "SimulationGeneratedMesh";

        public const String FluentMesh = "Imported FLUENT Mesh File Type";

        public const String FluentMeshing = "FluentTGridMesh";

        public const string PolyflowMesh = "POLYFLOWMesh";

        public const string PolyflowRes = "PolyflowResult";

        public const string PolyflowRst = "PolyflowRestart";

        public const string PolyflowCSV = "PolyflowCSV";

        public const string PolyflowPub = "PolyflowPub";

        public const String PolyflowAddinName = "Polyflow";
        /// <summary>
        /// The extrusion and blow molding short names each add a suffix to the base short name PFL.
        /// </summary>
        public const String PolyflowShortName = "PFL";
        public const String PolyflowExtruShortName = "PFL-EX";
        public const String PolyflowBlowMoldingShortName = "PFL-BM";

        public const string RecentlyUsed = "PolyflowRecentlyUsedFiles";

        public const string ParameterObjectEntity = "PolyflowParameter";


        /// <summary>
        /// These are bare file names with no directory part.
        /// </summary>
        public const string CfxResFileName = "cfx.res";

        public const string polyflowP3rcFile = "polyflow.p3rc";
        public const string polydataP3rcFile = "polydata.p3rc";
        public const string templateFile = "templates.upd";

        // Parameter xml elements
        public const string ParamName = "ParameterName";
        public const string ParamId = "ParameterId";
        public const string ParamAccess = "Access";
        public const string ParamInput = "input";
        public const string ParamOutput = "output";
        public const string QuantityName = "QuantityName";
        public const string Units = "Units";
        public const string ParamValue = "Value";
        public const string PolyflowUnits = "PolyflowUnits";
        public const string ParamCachedValue = "CachedValue";

        // File names
        public const string sendFile = "_send_request_acle_release_";
        public const string doneFile = "_request_acle_release_done_";

        // Files selection description text
        public const string NoUpstreamMeshFile = "No mesh import from upstream system";
        /// <summary>
        /// Undefined and the texts starting with No describe an empty choice; the others describe a
        /// selectable kind of input.
        /// </summary>
        public const string SingleMeshFile = "Select a Polyflow mesh file";
        public const string Undefined = "<undefined>";

        public const string NoResult = "no results file found upstream";
        public const string NoRestart = "no restart file found upstream";
        public const string NoCsv = "no csv file found upstream";

        public const string NoRestartFile = "No initialization from upstream system";
        /// <summary>
        /// ManyResultFiles and ManyCsvFiles carry their usage limits inside the text, so the limits
        /// appear wherever the text is shown.
        /// </summary>
        public const string SingleResultFile = "Restart with a single Polyflow results file";
        public const string CombineResultRestartFiles = "Restart with Polyflow results and restart files";
        public const string SingleCsvFile = "Restart with a single Polyflow CSV file";
        public const string CombineCsvRestartFiles = "Restart with Polyflow CSV and restart files";
        public const string ManyResultFiles = "Restart with a list of Polyflow results files (for transient mixing tasks only!)";
        public const string ManyCsvFiles = "Restart with a list of Polyflow CSV files (for conversion of a list of Polyflow CSV files)";
        public const string InitializationFromCsvFiles = "Initialize fields from CSV file(s)";
        /// <summary>
        /// These three values contain no spaces, unlike the sentence-style texts around them, and
        /// read as identifiers rather than captions.
        /// </summary>
        public const string CopyAnyFile = "SelectAnyFile";
        public const string CopyMeshFile = "SelectMeshFile";
        public const string CopyUndefined = "NoFileSelected";

        public const string NoAvailableSystem = "No Polyflow system found with generated files!";

        /// <summary>
        /// Direct and Convert name two alternatives: reading as is, or converting first.
        /// </summary>
        public const string Direct = "Direct Reading";
        public const string Convert = "Preliminary Conversion";

        #endregion Constants 


    }
}
