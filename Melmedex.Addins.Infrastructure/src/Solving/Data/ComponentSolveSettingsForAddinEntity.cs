/*
 * Defines the settings entity for add-in component solves, and a factory that creates it and
 * builds a filter making seven named members read-only during solver task updates. The
 * parameterless filter method uses the entity's Type string, while its overload takes any entity
 * type name. The two-argument entity constructor passes false for refreshRsmOptions, and both
 * constructors pass true as the base's fourth argument. When preferences are applied, the base
 * preferences run first, then UpdateOption is set from a stored preference if one is found.
 */
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataSpecs;
using Melmedex.Addins.Infrastructure.Applicability;
using Melmedex.JobManager.Data;
using Melmedex.Utilities;

namespace Melmedex.Addins.Infrastructure.Solving.Data
{
	public class ComponentSolveSettingsEntityFactory
	{
		public static ApplicabilityFilter CreateReadOnlyComponentSolveSettingsMembersDuringSolverTaskUpdate()
		{
			return CreateReadOnlyComponentSolveSettingsMembersDuringSolverTaskUpdate(
				ComponentSolveSettingsForAddinEntity.Type);
		}

		public static ApplicabilityFilter CreateReadOnlyComponentSolveSettingsMembersDuringSolverTaskUpdate(
			string customComponentSolveSettingsEntityType)
		{
			// These strings name entity members. UpdateOption is the same property that
			// InitializeUpdateOptionFromPreference sets.
			var memberNames = ListOperations.Create(
				"UpdateOption",
				"ConfiguredQueue",
				"PollingInterval",
				"NumberOfProcesses",
				"ExecutionMode",
				"RsmUserString",
				"EnablePolling");

			return ApplicabilityFilterFactory.CreateReadOnlyMembersDuringSolverTaskUpdate(
				customComponentSolveSettingsEntityType,
				memberNames);
		}
/// <summary>
/// Virtual, and CreateWithDefaultEntityName calls it, so an override also changes what that method
/// returns.
/// </summary>
public virtual ComponentSolveSettingsForAddinEntity Create(
			string entityName,
			DataObjectContainer container)
		{
			return new ComponentSolveSettingsForAddinEntity(entityName, container);
		}

		public ComponentSolveSettingsForAddinEntity CreateWithDefaultEntityName(
			DataObjectContainer container)
		{
			return Create(ComponentSolveSettingsForAddinEntity.Type, container);
		}
	}

	[DataEntity(ComponentSolveSettingsForAddinEntity.Type,
		IsGlobal = true,
		Exposure = ExposureLevel.Regular,
		Usage = SpecUsage.Expert,
		IsDesignPointInvariant = true,
		IsPersistent = true)]
	public class ComponentSolveSettingsForAddinEntity : ComponentSolveSettingsEntity
	{
		public const string Type = "ComponentSolveSettingsForAddin";

		public ComponentSolveSettingsForAddinEntity(
			string name,
			DataObjectContainer container)
			: this(name, container, false)
		{
		}

		public ComponentSolveSettingsForAddinEntity(
			string name,
			DataObjectContainer container,
			bool refreshRsmOptions)
			: base(name, container, refreshRsmOptions, true)
		{
		}

		protected override void ApplyAdditionalPreferences(IFullContext context)
		{
			// The base step runs first, so the preference value for UpdateOption is written after
			// anything the base sets.
			base.ApplyAdditionalPreferences(context);

			InitializeUpdateOptionFromPreference(context);
		}

		private void InitializeUpdateOptionFromPreference(IQueryContext context)
		{
			JobRunMode mode;
			// If no preference is found, UpdateOption keeps its current value.
			if (!GetUpdateOptionPreference(context, out mode))
			{
				return;
			}

			SetProperty("UpdateOption", mode);
		}
	}
}
