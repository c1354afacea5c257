/*
 * Parses the free-text ExpertPropertiesString on each call into two name-to-value dictionaries,
 * one of inputs and one of modifiers. Entries splits and trims the text, StripPrefix removes a
 * case-insensitive prefix, and Extract keeps the entries of one kind. ExtractModifiers then adds
 * the modifiers of the Enable switches that are on, but never over a modifier the string already
 * sets. Nothing is cached, so every Is…Defined or GetModifierValue call parses the string again.
 * The static filter factories mark the switches as development-only and make the string and the
 * switches read-only while a solver task updates.
 */
using System;
using System.Collections.Generic;
using Melmedex.Addins.Infrastructure.Applicability;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataSpecs;
using Melmedex.JobManager.Data;
using Melmedex.Utilities;

namespace Melmedex.Addins.Infrastructure.Solving.Data
{
	/// <summary>
	/// Per-container singleton of expert settings handed to the SEC. ExpertPropertiesString holds
	/// entries, one a line (or separated by ';'), written "input:Name=Value" or
	/// "modifier:Name=Value" (a plain "Name=Value" is a modifier). The Enable* switches add the
	/// matching modifiers unless the string defines them itself.
	/// </summary>
	[DataEntity(ExpertProperties.Type, Exposure = ExposureLevel.Regular, Usage = SpecUsage.Expert, IsDesignPointInvariant = true, IsPersistent = true)]
	public class ExpertProperties : DataObject
	{
		public const string Type = "ExpertProperties";

		private const string InputPrefix = "input:";
		private const string ModifierPrefix = "modifier:";
		/// <summary>
		/// Line breaks and ';' both end an entry, so "A=1;B=2" and the two lines "A=1" and "B=2"
		/// give the same entries.
		/// </summary>
		private static readonly char[] EntrySeparators = { '\r', '\n', ';' };

		/// <summary>
		/// Characters the SEC input file can not carry in a name or a value.
		/// </summary>
		private static readonly char[] IllegalChars = { '"', '\t', '<', '>', '|' };

		/// <summary>
		/// The names of the nine switch properties, passed to the applicability filters below.
		/// </summary>
		private static readonly IEnumerable<string> DevelopmentOnlyMemberNames = ListOperations.Create(
			"EnableDebug", "EnableValidation", "EnableTesting", "EnableErrorReporting", "EnableWarningReporting",
			"EnableInfoReporting", "EnableFileBasedCommunication", "EnableSocketCommunication", "EnableFailureCauseReporting");

		/// <summary>
		/// Foreground, foreground job and RSM by default; only the second NewExpertProperties
		/// overload sets other modes.
		/// </summary>
		private JobRunMode supportedRunModes = JobRunMode.Foreground | JobRunMode.ForegroundJob | JobRunMode.RSM;

		public ExpertProperties(string name, DataObjectContainer container)
			: base(name, container)
		{
		}

		[Spec(Usage = SpecUsage.ReadOnly, Default = "Entries written input:Name=Value or modifier:Name=Value, one a line, are passed to the solver execution controller.")]
		public string ImportantNote { get; set; }

		[Spec(Default = "")]
		public string ExpertPropertiesString { get; set; }

		[Spec(Default = false)]
		public bool EnableDebug { get; set; }

		[Spec(Default = false)]
		public bool EnableValidation { get; set; }

		[Spec(Default = false)]
		public bool EnableTesting { get; set; }

		[Spec(Default = false)]
		public bool EnableErrorReporting { get; set; }

		[Spec(Default = false)]
		public bool EnableWarningReporting { get; set; }

		[Spec(Default = false)]
		public bool EnableInfoReporting { get; set; }

		[Spec(Default = false)]
		public bool EnableFileBasedCommunication { get; set; }

		[Spec(Default = false)]
		public bool EnableSocketCommunication { get; set; }

		[Spec(Default = false)]
		public bool EnableFailureCauseReporting { get; set; }

		public static ExpertProperties NewExpertProperties(DataObjectContainer container)
		{
			return new ExpertProperties(Type, container);
		}

		public static ExpertProperties NewExpertProperties(DataObjectContainer container, JobRunMode supportedRunModes)
		{
			var expertProperties = NewExpertProperties(container);
			expertProperties.supportedRunModes = supportedRunModes;
			return expertProperties;
		}

		/// <summary>
		/// The switches are shown in a development environment only and hidden elsewhere.
		/// </summary>
		public static IEnumerable<ApplicabilityFilter> CreateApplicabilityFilterForDevelopmentOnlyProperties()
		{
			yield return ApplicabilityFilterFactory.CreateShowForDevelopmentOnlyFilter(Type, DevelopmentOnlyMemberNames);
			yield return ApplicabilityFilterFactory.CreateHideForNonDevelopmentFilter(Type, DevelopmentOnlyMemberNames);
		}

		public static ApplicabilityFilter CreateReadOnlyPropertiesDuringSolverTaskUpdate()
		{
			return ApplicabilityFilterFactory.CreateReadOnlyMembersDuringSolverTaskUpdate(
				Type,
				ListOperations.Concatenate(ListOperations.Create("ExpertPropertiesString"), DevelopmentOnlyMemberNames));
		}

		public bool IsSupportedDuringRunMode(JobRunMode runMode)
		{
			// True when the two share any flag. With the default modes, RSM gives true, and a
			// runMode of 0 always gives false.
			return (supportedRunModes & runMode) != 0;
		}

		public bool IsInputDefined(string name)
		{
			return ExtractInputs().ContainsKey(name);
		}

		public bool IsModifierDefined(string name)
		{
			return ExtractModifiers().ContainsKey(name);
		}

		public string GetModifierValue(string name)
		{
			// Throws KeyNotFoundException for a name that is not defined, so check
			// IsModifierDefined first. Names match case-sensitively, because the dictionaries use
			// the default comparer.
			return ExtractModifiers()[name];
		}

		public Dictionary<string, string> ExtractInputs()
		{
			return Extract(true);
		}

		public Dictionary<string, string> ExtractModifiers()
		{
			Dictionary<string, string> modifiers = Extract(false);
			// EnableDebug maps to OperationMode=Debug rather than to a modifier of its own name,
			// and an OperationMode set in the string keeps its value.
			AddSwitch(modifiers, EnableDebug, "OperationMode", "Debug");
			AddSwitch(modifiers, EnableValidation, "EnableValidation", "True");
			AddSwitch(modifiers, EnableTesting, "EnableTesting", "True");
			AddSwitch(modifiers, EnableErrorReporting, "EnableErrorReporting", "True");
			AddSwitch(modifiers, EnableWarningReporting, "EnableWarningReporting", "True");
			AddSwitch(modifiers, EnableInfoReporting, "EnableInfoReporting", "True");
			// Either communication switch turns on EnableCommunication; the socket switch also
			// adds EnableSocketCommunication.
			AddSwitch(modifiers, EnableFileBasedCommunication || EnableSocketCommunication, "EnableCommunication", "True");
			AddSwitch(modifiers, EnableSocketCommunication, "EnableSocketCommunication", "True");
			AddSwitch(modifiers, EnableFailureCauseReporting, "EnableFailureCauseReporting", "True");
			return modifiers;
		}

		/// <summary>
		/// Throws when a name or value holds a character the SEC input file can not carry, or an entry has no name.
		/// </summary>
		public void CheckForIllegalChars()
		{
			foreach (string entry in Entries())
			{
				string body = StripPrefix(entry);
				int equals = body.IndexOf('=');
				// IndexOf gives -1 when there is no '=' and 0 when the name is empty, so "Name"
				// and "=5" both throw. The first bad entry ends the check.
				if (equals <= 0 || body.IndexOfAny(IllegalChars) >= 0)
				{
					throw new ArgumentException("The Expert Properties entry is not valid : " + entry);
				}
			}
		}

		private static void AddSwitch(Dictionary<string, string> modifiers, bool on, string name, string value)
		{
			if (on && !modifiers.ContainsKey(name))
			{
				modifiers.Add(name, value);
			}
		}

		private IEnumerable<string> Entries()
		{
			// A null string counts as empty and yields no entries, and entries of only spaces are
			// skipped.
			foreach (string entry in (ExpertPropertiesString ?? string.Empty).Split(EntrySeparators, StringSplitOptions.RemoveEmptyEntries))
			{
				if (entry.Trim().Length > 0)
				{
					yield return entry.Trim();
				}
			}
		}

		private static string StripPrefix(string entry)
		{
			if (entry.StartsWith(InputPrefix, StringComparison.OrdinalIgnoreCase))
			{
				return entry.Substring(InputPrefix.Length).Trim();
			}

			if (entry.StartsWith(ModifierPrefix, StringComparison.OrdinalIgnoreCase))
			{
				return entry.Substring(ModifierPrefix.Length).Trim();
			}

			return entry;
		}

		/// <summary>
		/// The inputs or modifiers of the string; a later entry of a name replaces an earlier one.
		/// </summary>
		private Dictionary<string, string> Extract(bool inputs)
		{
			var result = new Dictionary<string, string>();
			foreach (string entry in Entries())
			{
				// Only the "input:" prefix marks an input, so plain entries and "modifier:"
				// entries both land in the modifiers.
				if (entry.StartsWith(InputPrefix, StringComparison.OrdinalIgnoreCase) != inputs)
				{
					continue;
				}

				string body = StripPrefix(entry);
				int equals = body.IndexOf('=');
				// An entry with no name before '=' is skipped here, where CheckForIllegalChars
				// would throw.
				if (equals > 0)
				{
					// For example, "input:Mesh = fine", "Debug=1" and "modifier:Debug=2" give the
					// inputs {Mesh: fine} and the modifiers {Debug: 2}.
					result[body.Substring(0, equals).Trim()] = body.Substring(equals + 1).Trim();
				}
			}

			return result;
		}
	}
}
