using System;
using System.CodeDom.Compiler;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;
using Melmedex.EngineeringData.Core;
using Melmedex.EngineeringData.Utilities;

namespace Melmedex.EngineeringData.Commands
{
	/// <summary>
	/// <para>Removes an item, from the list of items, that are added to new projects by default.</para>
	/// </summary>
	///<example>
	///<para>The following example shows how to remove Concrete from project defaults.</para>
	/// <code>
	/// installDir = r"C:\Program Files\MELMEDEX Inc\v121"
	/// EngData.RemoveFromProjectDefaults(Name="Concrete",
	///     Source=installDir+r"\Addins\EngineeringData\Samples\General_Materials.xml"
	///     ItemType="Material")
	/// </code>
	///</example>
	[Command("RemoveFromProjectDefaults")]
	[DataContainerMethodForJournaling("Melmedex.EngineeringData.Commands.Addin:Engineering Data", "RemoveFromProjectDefaults")]
    public partial class RemoveFromProjectDefaults : ICommand
	{
		/// <summary>
		/// <para>The name of the item to remove.</para>
		/// </summary>
		[Parameter]
		public /*Parameter*/ string Name;
		/// <summary>
		/// <para>The path to the file containing the item to remove.</para>
		/// </summary>
		[Parameter]
		public /*Parameter*/ string Source;
		/// <summary>
		/// <para><B>BETA</B>The company which published the data provider which can access the Source.</para>
		/// </summary>
		[Parameter(IsOptional = true, Default = "MELMEDEX", Exposure = ExposureLevel.Beta)]
		public /*Parameter*/ string Company;
		/// <summary>
		/// <para><B>BETA</B>The name of the data provider which is to be used to access the Source.</para>
		/// </summary>
		[Parameter(IsOptional = true, Default = "Disk", Exposure = ExposureLevel.Beta)]
		public /*Parameter*/ string ProviderName;
		/// <summary>
		/// <para>The EngineeringDataType of the item.  This can be Material, Load, or BeamSection.</para>
		/// </summary>
		[Parameter(IsOptional = true, Default = "Material")]
		public /*Parameter*/ string ItemType = EngineeringDataType.Material.ToString();

		/// <summary>
		/// Holds the record that Execute changed. It stays null when nothing was changed, so Undo
		/// and Redo then do nothing.
		/// </summary>
		ItemRecord item;

		/// <summary>
		/// Set the project defaults flag to false if true.
		/// </summary>
        public void Execute(IFullContext context)
        {
            // Both the name and the source are needed to find the item, so the command stops
            // before any lookup when either is null or empty.
            if (string.IsNullOrEmpty(Source) || string.IsNullOrEmpty(Name))
            {
                throw new ArgumentException(Locale.MustBeSavedFirst(Name));
            }
			// Source, Company and ProviderName are combined into one data source string. Company
			// and ProviderName fall back to their declared defaults when they are omitted.
			string ds = Util.GetDataSourceStringFromCommandParameters(Source, Company, ProviderName);
            string format = Melmedex.EngineeringData.DataProvider.DataProviderManager.GetFormat(ds, EngineeringDataType.Material);
            // ItemType is matched against the exact enum name. A value matching no branch leaves
            // item as it was before this call.
            if (ItemType == EngineeringDataType.Material.ToString())
            {
                item = Addin.Favorite.GetItem(ds, format, Name, EngineeringDataType.Material);
            }
            else if (ItemType == EngineeringDataType.BeamSection.ToString())
            {
                item = Addin.Favorite.GetItem(ds, format, Name, EngineeringDataType.BeamSection);
            }
            else if (ItemType == EngineeringDataType.Load.ToString())
            {
                item = Addin.Favorite.GetItem(ds, format, Name, EngineeringDataType.Load);
            }
		
            // The flag is only cleared when it is set, so running the command on a non-default
            // item changes nothing.
            if (item != null && item.IsDefault)
            {
                item.IsDefault = false;
            }
            else
            {
                // Clearing the record here keeps Undo from marking an item as a default when it
                // was not a default before Execute ran.
                item = null;
            }
        }

		/// <summary>
		/// Set the project defaults flag back to false
		/// </summary>
		public void Redo(IFullContext context)
        {
            if (item != null)
            {
                item.IsDefault = false;
            }
		}

		/// <summary>
		/// Set the project defaults flag back to true
		/// </summary>
        public void Undo(IFullContext context)
        {
            // Restores the flag only on the record that Execute actually cleared.
            if (item != null)
            {
                item.IsDefault = true;
            }
		}
	}
}
