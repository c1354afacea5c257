/*
 * Keeps a persistent map from data containers to external model objects to the materials drawn
 * from each, and updates those materials' source after a save. RefreshSourceAfterSave walks the
 * map and reads each live source file's Location under a read lock. It turns that Location into
 * one source string and passes it to UniqueSource on every live material listed under that
 * external object.
 */
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;
using System.Collections.Generic;
using Melmedex.EngineeringData.DataModel;
using Melmedex.EngineeringData.Material;
using Melmedex.EngineeringData.Utilities.Locking;

namespace Melmedex.EngineeringData.Commands
{
	/// <summary>
	/// Outer definition for  TransferMapDataManager
	/// </summary>
	[DataEntity(typeEqualsString: "TransferMapDataManager", Exposure = ExposureLevel.Undocumentable, IsPersistent = true)]
	public class TransferMapDataManager : DataObject
	{
		public const string EntityType = "TransferMapDataManager";

		public TransferMapDataManager()
		{   
		}
		
		public TransferMapDataManager(DataObjectContainer owningContainer) : base(owningContainer)
		{  
			// Only this constructor creates the map; the parameterless one leaves MaterialMap
			// unset.
			MaterialMap = new Dictionary<DataContainerReference, Dictionary<ExternalModelDataObject, List<DataReference>>>();
		}

		[Spec(IsPersistent = true)]
		public Dictionary<DataContainerReference, Dictionary<ExternalModelDataObject, List<DataReference>>> MaterialMap;

		public void RefreshSourceAfterSave(IFullContext context)
		{
			foreach (KeyValuePair<DataContainerReference, Dictionary<ExternalModelDataObject, List<DataReference>>> containerMap in MaterialMap)
			{
				foreach (KeyValuePair<ExternalModelDataObject, List<DataReference>> externalSourceMaterialMap in containerMap.Value)
				{
					DataReference sourceFileRef = externalSourceMaterialMap.Key.SourceFile;
					if (sourceFileRef != null && sourceFileRef.IsAlive)
					{
						string locationString;
						// The read lock covers only the Location read on the source file's
						// container and is released before any material is changed.
						using (LockHelper.ContainerReadLock(context,sourceFileRef.Container))
							locationString = context.Project.GetProperty(sourceFileRef, "Location") as string;
						string sourceNamefromFilePath = DataProvider.DataProviderManager.DiskUtil.CreateSourceStringForLocalFile(locationString, true);
						foreach (DataReference materialReference in externalSourceMaterialMap.Value)
						{
							if (materialReference != null && materialReference.IsAlive)
							{
								var material = context.Project.TryBind<IMaterial>(materialReference) as MaterialClass;
								using (material.SuspendModificationEvents())
									(material as IMaterial).UniqueSource(context, sourceNamefromFilePath);
							}
						}
					}
				}
			}
		}
	}
}
