using Melmedex.Core;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.Locale;
using Melmedex.Core.Preference;

namespace Melmedex.EngineeringData.Commands
{
	/// <summary>
	/// Defines the Engineering Data related preferences.
	/// </summary>
	public class PreferenceDefinition
	{
		private readonly PreferenceSystemCreator _manager;

		private PreferenceDefinition(PreferenceSystemCreator manager)
		{
			_manager = manager;
		}
		/// <summary>PreferenceDefinition to filter the items in Engineering Data toolbox to make a selection.</summary>
		public const string FilterToolboxOnContext = "EngData_FilterToolboxOnContext";

		/// <summary>
		/// PreferenceDefinition to ignore the default materials when material data is imported with geometry import or
		/// load file.
		/// </summary>
		public const string DisableDefaultMaterial = "EngData_DisableDefaultMaterial";
		
		/// <summary>
		/// PreferenceDefinition to make the imported materials to consolidate.
		/// </summary>
		public const string ConsolidateMaterialsOnImport = "EngData_ConsolidateMaterialsOnImport";
		/// <summary>
		/// The EngD PreferenceDefinition system name.
		/// </summary>
		public const string PreferenceSystemName = "EngDataPreferences";

		/// <summary>
		/// Define EngD PreferenceDefinition System.
		/// </summary>
		/// <param name="manager">The PreferenceDefinition system manager.</param>
		public static void Define(PreferenceSystemCreator manager)
		{
			// A throwaway instance is built so the private helpers can share the manager; since
			// the constructor is private, this static call is the only way to register these
			// preferences.
			new PreferenceDefinition(manager).Define();
		}

		/// <summary>
		/// Defines preferences for Engineering Data on PreferenceDefinition System.
		/// </summary>
		private void Define()
		{
			// The category must exist first because each preference below takes it as its parent;
			// of the three options, only the toolbox filter starts switched on.
			PreferenceCategoryEntity engdCategory = _manager.AddCategory(null, "EngData", Message.MarkAsTranslatable("Engineering Data"));
			CreatePreferenceBoolean(engdCategory, FilterToolboxOnContext, Message.MarkAsTranslatable("Filter toolbox content for selection"), true, null);
			CreatePreferenceBoolean(engdCategory, DisableDefaultMaterial, Message.MarkAsTranslatable("Unset the default material when materials are imported with geometry."), false, null);
			CreatePreferenceBoolean(engdCategory, ConsolidateMaterialsOnImport, Message.MarkAsTranslatable("Consolidate materials on import."), false, null);
		}

		/// <summary>
		/// Wraps an on/off option in a BooleanSpec whose Default becomes the option's starting
		/// value.
		/// </summary>
		private void CreatePreferenceBoolean(PreferenceCategoryEntity parentCategory, string name, string label, bool defaultVal, string[] ctxInfo)
		{
			BooleanSpec booleanSpec = new BooleanSpec { Default = defaultVal };
			_manager.AddPreference(parentCategory, name, label, booleanSpec, ctxInfo);
		}
	}
}
