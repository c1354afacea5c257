namespace Melmedex.Addins.Infrastructure.Migration
{
    using System;
    using System.Collections;
    using System.Collections.Generic;

    using Melmedex.Core.Addins;
    using Melmedex.Core.DataSpecs;
    using Melmedex.Core.Persistence;
    using Melmedex.Core.Persistence.Migration;
    using Melmedex.Utilities;

    /// <summary>
    /// This adds ExecutionMode and NumberOfProcesses property specs to the SolutionSettings type
    /// spec, or corrects them if they already exist. supportParallel decides whether they are shown
    /// to users or kept as System.
    /// </summary>
    public class ReplacementExposeExecutionModeForSolutionSettingsEntity : AddinMigrationHandlerBase
    {
        private readonly bool supportParallel;

        /// <summary>
        /// Initializes a new instance of the <see cref="ReplacementExposeExecutionModeForSolutionSettingsEntity"/> class.
        /// </summary>
        /// <param name="fullyQualifiedHandlerName">
        /// The fully qualified name of the migration handler, which should be constructed using
        ///     <see cref="Melmedex.Utilities.Owned{TAddin}.By"/>.
        /// </param>
        /// <param name="scope">
        /// The free or recorded scope of the persisted information processed by this handler.
        /// Only option <see cref="Core.Persistence.PersistenceScope.ProjectFile"/> is applicable.
        /// </param>
        /// <param name="targetContainerType">
        /// The tarbet container which owns the SolutionSettings entity.
        /// </param>
        /// <param name="targetFrameworkVersion">
        /// The version of framework that is required to apply this migration to. 
        /// If null, migration will always be executed.
        /// </param>
        /// <param name="targetPersistableModelVersion">
        /// The maximal persistable model version that will be migrated with this handler.
        /// The version has to have the major and minor id set to 1 (as the major and minor id are defining
        /// when mmigration will even be checked).
        /// The patch id defines the maximal version of the addin in which this migration will be executed.
        /// If the version is null, migration will always be executed.
        /// If a migration handler cannot limit the maximal target version, the version should always be
        /// set to null. Otherwise, a migration that is implemented for say the SolutionPlanner can run
        /// during a migration from AEDT 17.0 to a 18.1 (as 18.1 has same addin version but different framework version).
        /// </param>
        /// <param name="supportParallel">
        /// True if timelapse mode supported
        /// </param>
        public ReplacementExposeExecutionModeForSolutionSettingsEntity(
            string fullyQualifiedHandlerName,
            PersistenceScope scope,
            string targetContainerType,
            Version targetFrameworkVersion,
            Version targetPersistableModelVersion,
            bool supportParallel)
            : base(fullyQualifiedHandlerName, scope, targetContainerType, targetFrameworkVersion, targetPersistableModelVersion)
        {
            this.supportParallel = supportParallel;
        }
        
        /// <summary>
        /// Creates a new instance the migration hander for the defined persitable addin.
        /// </summary>
        /// <typeparam name="TAddinType">The type of the addin.</typeparam>
        /// <param name="targetContainerType">
        /// The tarbet container which owns the SolutionSettings entity.
        /// </param>
        /// <param name="targetFrameworkVersion">Framework version.</param>
        /// <param name="targetPersistableModelVersion">Migration target version.</param>
        /// <param name="supportParallel">
        /// If true, the execution mode will be visible for the extension.
        /// </param>
        /// <returns>The newly created migration handler.</returns>
        public static MigrationHandlerBase NewInstance<TAddinType>(
            string targetContainerType,
            Version targetFrameworkVersion,
            Version targetPersistableModelVersion,
            bool supportParallel)
            where TAddinType : PersistableAddinBase
        {
            return new ReplacementExposeExecutionModeForSolutionSettingsEntity(
                Owned.By<TAddinType>("ReplacementExposeExecutionModeForSolutionSettings"),
                PersistenceScope.ProjectFile,
                targetContainerType,
                targetFrameworkVersion,
                targetPersistableModelVersion,
                supportParallel);
        }

        public override void VisitObject(IStorageObjectWriter writerObject, XmlStorageVisitorContext context, string currentContainerType, string currentContainerName)
        {
            // This is a substring match, so HiddenPollingSolutionSettings and similar names are
            // also handled.
            if (writerObject.SubName.Contains("SolutionSettings"))
            {
                // The class-type is read only to check that it is present. Its value is not used.
                var classTypeResult = writerObject.TryReadString("class-type");
                if (!classTypeResult.Success)
                {
                    throw new InvalidOperationException("Could not read the class-type information");
                }
                var typeSpecResult = writerObject.TryReadString("type-spec");
                if (!typeSpecResult.Success)
                {
                    throw new InvalidOperationException("Could not read the type-spec information");
                }
                System.Collections.IDictionary typeSpecDict = ScriptSyntaxHelper.ConvertStringToDictionary(typeSpecResult.ResultObject);

                // If ExecutionMode already exists, the spec is corrected in place and not added a
                // second time. That keeps the handler idempotent for projects that already carry
                // the property.
                if (AddinMigrationHandlerBase.IsPropertyDefinedOnTypeSpec(typeSpecDict, "ExecutionMode"))
                {
                    typeSpecDict = HandleWeirdInternalVersionOfMadplProject(typeSpecDict);
                }
                else
                {
                    IDictionary executionMode =
                        CreateExecutionModeOptionSpec();
                    IDictionary numberOfProcesses =
                        CreateNumberOfProcessesIntegerSpec();
                    typeSpecDict = AddinMigrationHandlerBase.AddPropertySpec(typeSpecDict, "ExecutionMode", executionMode);
                    typeSpecDict = AddinMigrationHandlerBase.AddPropertySpec(typeSpecDict, "NumberOfProcesses", numberOfProcesses);
                }

                writerObject.WriteString("type-spec", FixedConvertDictionaryToString(typeSpecDict));

            }
        }

        private IDictionary CreateNumberOfProcessesIntegerSpec()
        {
            var integerSpec = new Dictionary<string, string>();

            // NumberOfProcesses only applies when the update option is RemoteSolveManager and the
            // mode is Parallel. It defaults to 2 with a minimum of 2 and no maximum.
            integerSpec.Add("SpecType", "Melmedex.Core.DataSpecs.IntegerSpec`1[[System.Int32, mscorlib]], Melviren.Core");
            integerSpec.Add("Access", "UserWritable");
            integerSpec.Add("Constraints", null);
            integerSpec.Add("Context", "UpdateOption == 'RemoteSolveManager' and ExecutionMode == 'Parallel'");
            integerSpec.Add("Default", "2");

            if (this.supportParallel==true)
            {
                integerSpec.Add("Exposure", "AnyUser");
            }
            else
            {
                integerSpec.Add("Exposure", "System");
            }
            integerSpec.Add("Group", "Solution Process");
            integerSpec.Add("IsOptional", "False");
            integerSpec.Add("IsPersistent", "True");
            integerSpec.Add("IsReadOnly", "False");
            integerSpec.Add("Label", "Number of Processes");
            integerSpec.Add("Presentation", null);
            integerSpec.Add("Usage", "Extrinsic");
            integerSpec.Add("IsParameterizable", "False");
            integerSpec.Add("Max", null);
            integerSpec.Add("Min", "2");
            // int.MaxValue, 2147483647, marks an undefined value. It is formatted with the current
            // culture, which for Int32 gives the same digits.
            integerSpec.Add("UndefinedValue", int.MaxValue.ToString());

            return integerSpec;
        }

        /// <summary>
        /// The execution mode defaults to Serial, and its option labels and values are the same
        /// list: Serial, Parallel.
        /// </summary>
        private IDictionary CreateExecutionModeOptionSpec()
        {
            var optionSpec = new Dictionary<string, string>();

            optionSpec.Add("SpecType", "Melmedex.Core.DataSpecs.OptionSpec, Melviren.Core");
            optionSpec.Add("Access", "UserWritable");
            optionSpec.Add("Constraints", null);
            optionSpec.Add("Context", "UpdateOption == 'RemoteSolveManager'");
            optionSpec.Add("Default", "Serial");
            if (this.supportParallel==true)
            {
                optionSpec.Add("Exposure", "AnyUser");
            }
            else
            {
                optionSpec.Add("Exposure", "System");
            }
            optionSpec.Add("Group", "Solution Process");
            optionSpec.Add("IsOptional", "False");
            optionSpec.Add("IsPersistent", "True");
            optionSpec.Add("IsReadOnly", "False");
            optionSpec.Add("Label", "Execution Mode");
            optionSpec.Add("Presentation", null);
            optionSpec.Add("Usage", "Extrinsic");
            optionSpec.Add("IsParameterizable", "False");
            optionSpec.Add("IsMultiSelect", "False");
            optionSpec.Add("AllowArbitraryInput", "False");
            optionSpec.Add("OptionIcons", null);
            string labels = AddinMigrationHandlerBase.ListToStringValue(ListOperations.Create("Serial" ,"Parallel"));
            optionSpec.Add("OptionLabels", labels);
            optionSpec.Add("Options", labels);

            return optionSpec;
        }

        /// <summary>
        /// The existing option lists are replaced with the two elements Serial and Parallel, and the
        /// process maximum is cleared. Exposure is only raised to AnyUser when parallel is
        /// supported. When it is not, the stored exposure is left alone and not forced to System.
        /// </summary>
        private IDictionary HandleWeirdInternalVersionOfMadplProject(IDictionary dataDictionary)
        {
            // These are two elements, Serial and Parallel, the same as the list
            // built in CreateExecutionModeOptionSpec.
            dataDictionary = AddinMigrationHandlerBase.ChangePropertySpecValue(dataDictionary, "ExecutionMode", "OptionLabels", (IEnumerable<string>)ListOperations.Create("Serial", "Parallel"));
            dataDictionary = AddinMigrationHandlerBase.ChangePropertySpecValue(dataDictionary, "ExecutionMode", "Options", (IEnumerable<string>)ListOperations.Create("Serial", "Parallel"));
            dataDictionary = AddinMigrationHandlerBase.ChangePropertySpecValue(dataDictionary, "NumberOfProcesses", "Max", (string)null);
            if (this.supportParallel == true)
            {
                dataDictionary = AddinMigrationHandlerBase.ChangePropertySpecValue(dataDictionary, "ExecutionMode", "Exposure", "AnyUser");
                dataDictionary = AddinMigrationHandlerBase.ChangePropertySpecValue(dataDictionary, "NumberOfProcesses", "Exposure", "AnyUser");
            }
            return dataDictionary;
        }

    }
}
