/*
 * Static building blocks for applicability rules: extractors that fetch an input from a container
 * key, data reference and entity state; predicates that judge that input; and mutators that change
 * a DataSpec's label, access or exposure. The extractor signatures match ExtractConditionInput,
 * the predicates match ChangeSpecCondition and the mutators match
 * ApplyApplicabilityChangeToMember, so each can be passed wherever those delegates are expected.
 * Several extractors and predicates read the project through the ambient
 * Core.Commands.CurrentContext, so they must run while a command context is current.
 */
using System;
using System.Collections.Generic;
using Melmedex.Addins.Infrastructure.Solving.Data;
using Melmedex.Addins.Infrastructure.Solving.Queries;
using Melmedex.Addins.Infrastructure.Utilities;
using Melmedex.Core;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Locale;
using Melmedex.Core.Preference.Queries;
using Melmedex.JobManager.Data;
using Melmedex.ProjectSchematic.Data;
using Melmedex.ProjectSchematic.Queries;

namespace Melmedex.Addins.Infrastructure.Applicability
{
    public static class ApplicabilityFunctions
    {
        /// <summary>
        /// Resolves the container object by passing the entity's own Container and the key to the
        /// current project; entityState is not read. Both null checks run before the context is
        /// touched, entity first.
        /// </summary>
        public static object GetContainer(ContainerKey containerKey, DataReference entity, IDictionary<string, object> entityState)
        {
            if (null == entity)
            {
                throw new ArgumentNullException("entity");
            }

            if (null == containerKey)
            {
                throw new ArgumentNullException("containerKey");
            }

            return ((IExecutionContext)Core.Commands.CurrentContext.AsQueryContext).Project.GetContainerObject(entity.Container, containerKey);
        }

        /// <summary>
        /// Passes the caller's state dictionary through unchanged so a predicate can inspect it;
        /// the key and entity are not read.
        /// </summary>
        public static object GetEntityState(ContainerKey containerKey, DataReference entity, IDictionary<string, object> entityState)
        {
            if (null == entityState) throw new ArgumentNullException("entityState");
            return entityState;
        }

        /// <summary>
        /// Looks up the container as GetContainer does, then asks SolverTask for its data object
        /// with false as the second argument. An ArgumentException from either call becomes a null
        /// result, which IsPendingSolverTaskUpdateInProgress reads as no update in progress. The
        /// cast to DataObjectContainer throws InvalidCastException, which is not caught, if the
        /// container object is of another type.
        /// </summary>
        public static object GetSolverTaskFromContainer(ContainerKey containerKey, DataReference entity, IDictionary<string, object> entityState)
        {
            if (null == entity)
            {
                throw new ArgumentNullException("entity");
            }
            if (null == containerKey)
            {
                throw new ArgumentNullException("containerKey");
            }

            try
            {
                return
                    SolverTask.GetSolverTaskDataObject(
                        (DataObjectContainer)((IExecutionContext) Core.Commands.CurrentContext.AsQueryContext).Project.GetContainerObject(entity.Container, containerKey), false);
            }
            catch (ArgumentException)
            {
                return null;
            }
        }

        /// <summary>
        /// Extractor for conditions that need no input; suits predicates that ignore their
        /// argument, such as ReturnTrue or IsDevelopmentEnvironment.
        /// </summary>
        public static object ReturnNull(ContainerKey containerKey, DataReference entity, IDictionary<string, object> entityState)
        {
            return null;
        }

        public static bool ReturnTrue(object container)
        {
            return true;
        }

        /// <summary>
        /// Requires a DataObjectContainer: null throws ArgumentNullException and any other type
        /// throws ArgumentException. Returns true only when the update option is JobRunMode.RSM and
        /// the execution mode equals the text Message.Format returns for "Parallel". The &amp;&amp;
        /// skips the second settings query when the option is not RSM.
        /// </summary>
        public static bool IsUpdateOptionRsmAndExecutionModeParallel(object container)
        {
            if (null == container) throw new ArgumentNullException("container");
            DataObjectContainer c = container as DataObjectContainer;
            if (null == c) throw new ArgumentException("container must be of type : " + typeof(DataObjectContainer));

            SolveSettingsEntity solveSettings = BaseGetComponentSolveSettingsQuery.GetComponentSolveSettingsDataObject(Core.Commands.CurrentContext.AsQueryContext, c);

            return
                (JobRunMode.RSM == solveSettings.UpdateOption &&
                 BaseGetComponentSolveSettingsQuery.GetComponentSolveSettingsDataObject(Core.Commands.CurrentContext.AsQueryContext,
                                                                                        c).ExecutionMode ==
                 Message.Format("Parallel"));
        }

        /// <summary>
        /// Runs the same checks as the parallel variant but compares against
        /// Message.Format("Serial"). Both variants return false when the mode matches neither
        /// string.
        /// </summary>
        public static bool IsUpdateOptionRsmAndExecutionModeSerial(object container)
        {
            if (null == container) throw new ArgumentNullException("container");
            DataObjectContainer c = container as DataObjectContainer;
            if (null == c) throw new ArgumentException("container must be of type : " + typeof(DataObjectContainer));

            SolveSettingsEntity solveSettings = BaseGetComponentSolveSettingsQuery.GetComponentSolveSettingsDataObject(Core.Commands.CurrentContext.AsQueryContext, c);

            return
                (JobRunMode.RSM == solveSettings.UpdateOption &&
                 BaseGetComponentSolveSettingsQuery.GetComponentSolveSettingsDataObject(Core.Commands.CurrentContext.AsQueryContext,
                                                                                        c).ExecutionMode == Message.Format("Serial"));
        }

        /// <summary>
        /// Tests only the update option, so it returns true under RSM whatever the execution mode
        /// is.
        /// </summary>
        public static bool IsUpdateOptionRsm(object container)
        {
            if (null == container) throw new ArgumentNullException("container");
            DataObjectContainer c = container as DataObjectContainer;
            if (null == c) throw new ArgumentException("container must be of type : " + typeof(DataObjectContainer));

            SolveSettingsEntity solveSettings = BaseGetComponentSolveSettingsQuery.GetComponentSolveSettingsDataObject(Core.Commands.CurrentContext.AsQueryContext, c);

            return (JobRunMode.RSM == solveSettings.UpdateOption);
        }

        public static bool IsUpdateOptionRsmAndBetaOff(object container)
        {
            if (null == container) throw new ArgumentNullException("container");

            DataObjectContainer c = container as DataObjectContainer;
            if (null == c) throw new ArgumentException("container must be of type : " + typeof(DataObjectContainer));

            // The preference is checked first, so when ShowBetaOptions is on the result is false
            // without reading the solve settings; the preference value is unboxed directly to
            // bool.
            if ((bool)GetPreferenceValueQuery.InvokeAndWait(Core.Commands.CurrentContext.AsQueryContext, "ShowBetaOptions")) return false;

            SolveSettingsEntity solveSettings = BaseGetComponentSolveSettingsQuery.GetComponentSolveSettingsDataObject(Core.Commands.CurrentContext.AsQueryContext, c);

            return (JobRunMode.RSM == solveSettings.UpdateOption);
        }

        /// <summary>
        /// The argument is ignored; the result comes only from
        /// GeneralUtilities.IsDevelopmentEnvironment.
        /// </summary>
        public static bool IsDevelopmentEnvironment(object nothing)
        {
            return GeneralUtilities.IsDevelopmentEnvironment;
        }
        public static bool IsNonDevelopmentEnvironment(object nothing)
        {
            return  !IsDevelopmentEnvironment(nothing);
        }

        /// <summary>
        /// Null gives false, including the null that GetSolverTaskFromContainer returns on
        /// ArgumentException. Any non-null value must be a SolverTask, or the cast throws
        /// InvalidCastException.
        /// </summary>
        public static bool IsPendingSolverTaskUpdateInProgress(object solverTaskFromContainer)
        {
            if (null == solverTaskFromContainer) return false;

            SolverTask task = (SolverTask)solverTaskFromContainer;

            return task.IsAsyncSolverTask;

        }

        /// <summary>
        /// Ignores its argument and reads global state. Returns true when the design point update
        /// method reports foreground, or when the design point core count is exactly 1. For
        /// example, a background update with 4 cores gives false.
        /// </summary>
        public static bool NotAppropriateTimeToShowComponentParallelDesignPointOverrideSettings(object container)
        {
            if(GetDesignPointUpdateMethod.IsForeground(Core.Commands.CurrentContext.AsQueryContext)) return true;
            if (DesignPointSolveSettingsEntity.GetNumberOfCores(Core.Commands.CurrentContext.AsQueryContext) == 1) return true;

            return false;

        }

        /// <summary>
        /// Returns a closure over newLabelName, not a change itself. The dataSpec null check runs
        /// each time the returned delegate is invoked, not when the delegate is built.
        /// </summary>
        public static ApplyApplicabilityChangeToMember ChangeMemberLabelTo(string newLabelName)
        {
            return (dataSpec =>
                    {
                        if (null == dataSpec) throw new ArgumentNullException("dataSpec");
                        dataSpec.Label = newLabelName;
                    });
        }

        /// <summary>
        /// Sets Access to SpecAccess.System, while MakeMemberUserWritable sets SpecAccess.User. The
        /// two Exposure methods below follow the same pattern: check for null, then assign.
        /// </summary>
        public static void MakeMemberSystemWritable(Melmedex.Core.DataSpecs.DataSpec dataSpec)
        {
            if (null == dataSpec) throw new ArgumentNullException("dataSpec");
            dataSpec.Access = Core.DataSpecs.SpecAccess.System;
        }

        public static void MakeMemberUserWritable(Core.DataSpecs.DataSpec dataSpec)
        {
            if (null == dataSpec) throw new ArgumentNullException("dataSpec");
            dataSpec.Access = Core.DataSpecs.SpecAccess.User;
        }

        public static void MakeMemberExposureAnyUser(Core.DataSpecs.DataSpec dataSpec)
        {
            if (null == dataSpec) throw new ArgumentNullException("dataSpec");
            dataSpec.Exposure= Core.DataSpecs.ExposureLevel.AnyUser;
        }

        public static void MakeMemberExposureSystem(Core.DataSpecs.DataSpec dataSpec)
        {
            if (null == dataSpec) throw new ArgumentNullException("dataSpec");
            dataSpec.Exposure = Core.DataSpecs.ExposureLevel.System;
        }
    }
}
