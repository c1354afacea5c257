using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text;
using System.Xml;
using Melviren.ComponentSystem;
using Melviren.TabularData;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.Persistence;
using Melmedex.EngineeringData.Commands.ProjectMigrationHandlers;
using Melmedex.EngineeringData.Core;
using Melmedex.EngineeringData.DataModel;
using Melmedex.EngineeringData.DataProvider;
using Melmedex.EngineeringData.DataResponder;
using Melmedex.EngineeringData.Mixture;
using Melmedex.EngineeringData.Utilities;
using Melmedex.Utilities.Collections;
using Melmedex.EngineeringData.Utilities.Locking;
using Melmedex.EngineeringData.Material;
using Melmedex.EngineeringData.Validation;

namespace Melmedex.EngineeringData.Commands
{
	/// <summary>
	/// A utility class used to deal with reader and writer of the system.
	/// </summary>
	/// <remarks>
	/// The reader and writer are configured in the settings file as follow
	/// under the Persistence node.
	/// <example>
	/// <Persistence>
	///		<Material>
	///			<Reader enabled="true" assembly="recom.dll" class="...ReaderClass1">
	///				<Format name="MatWeb" ext="mat" description="..."/>
	///			</Reader>
	///			<Writer enabled="true" assembly="recom.dll" class="...WriterClass2">
	///				<Format name="MatDB" ext="xml" description="..."/>
	///			</Writer>
	///		</Material>
	///		<Mixture>
	///			<Reader enabled="true" assembly="recom.dll" class="...ReaderClass4">
	///				<Format name="MatDB" ext="mix" description="..."/>
	///			</Reader>
	///		</Mixture>
	///	</Persistence>
	/// </example>
	/// The <b>assembly</b> entity specified the 3rd party dll where interface implementation
	/// class resides. The <b>class</b> entity specified the name of the interface implementation
	/// class. The <b>name</b> and <b>ext</b> of the Format node can be used to define the 
	/// acronym and default list extension for the given format.
	/// Note that only one format per reader and writer is acceptable now!
	/// </remarks>
	public static class PersistenceUtil
	{
		private static Dictionary<EngineeringDataType, Dictionary<string, IReaderWriterItf>> _writers = null;
		private static readonly object ClassLock = new object();
		public const string defaultOutputFormat = "MatML31";
		public const string currentOutputFormat = PersistenceUtil.defaultOutputFormat;
		public const string currentOutputExtension = "xml";
		public const string defaultTransferFileExtension = "engd";
		public const string EDDBExtension = "eddb";
		public const string XMLTYP = "[typ]";
		public const string XMLSTYP = "[/typ]";
		public const string XMLMAT = "[mat]";
		public const string XMLSMAT = "[/mat]";
		public const string XMLPRP = "[prp]";
		public const string XMLSPRP = "[/prp]";
		public const string XMLTBL = "[tbl]";
		public const string XMLSTBL = "[/tbl]";
		public const string XMLQUAL = "[qual]";
		public const string XMLSQUAL = "[/qual]";
		public const string XMLVAR = "[var]";
		public const string XMLSVAR = "[/var]";
		public const string XMLMIX = "[mix]";
		public const string XMLSMIX = "[/mix]";

		private static List<string> _OptionQualifiersToIgnore = new List<string>() { "Derive from",
																                     "Interpolation",
																                     "Display Curve Type",
																                     "Strain Rate Correction",
																                     "Display Curve For",
																                     "Failure Type",
																                     "Use cap on Elastic Surface",
																                     "Distribution Type",
																                     "Flow Rule",
																                     "Tensile Failure" };

		/// <summary>
		/// Return the writer that implments the given format.
		/// </summary>
		public static IReaderWriterItf GetWriter(string format, EngineeringDataType type)
		{
			Dictionary<string, IReaderWriterItf> items = null;
			lock (ClassLock)
			{
				// The cache is built lazily. Only the lookup and creation of the per-type
				// dictionary are under the lock. The lookup and insert into that dictionary below
				// happen outside it.
				if (_writers == null)
				{
					_writers = new Dictionary<EngineeringDataType, Dictionary<string, IReaderWriterItf>>();
				}
				if (_writers.ContainsKey(type) == false)
				{
					items = new Dictionary<string, IReaderWriterItf>();
					_writers.Add(type, items);
				}
				else
				{
					items = _writers[type];
				}
			}// end lock
			IReaderWriterItf writer = null;
			// The result of creation is cached even when it is null. So a writer that failed to
			// load is not tried again, and null is returned until the cache is rebuilt.
			if (items.TryGetValue(format, out writer) == false)
			{
				XmlNode root = GetRootNode(type);
				// No Persistence node, or no node for this data type, means no writer. Nothing is
				// cached in that case, so the settings are read again on the next call.
				if (root == null) return null;
				XmlNodeList nodes = root.SelectNodes("Writer[@enabled=\"true\"]");
				foreach (XmlNode node in nodes)
				{
					XmlNode formatNode = node.SelectSingleNode("Format");
					// Only the first Format child of each enabled Writer is looked at, and names
					// are compared case-sensitively. The first matching writer wins.
					if (null != formatNode && null != formatNode.Attributes["name"]
						&& String.Compare(formatNode.Attributes["name"].Value, format, false) == 0)
					{
						writer = PersistenceUtil.CreateReaderWriter(node);
						items.Add(format, writer);
						break;
					}
				}
			}
			return writer;
		}

		/// <summary>
		/// Returns all wririters in the system that were chosen to use. The returned list
		/// represents all possible file formats that this toll can output.
		/// </summary>
		public static List<ReaderWriterDescription> GetInstalledWriters(EngineeringDataType dataType)
		{
			return GetInstalledReaderWriters("Writer", dataType);
		}

		/// <summary>
		/// Type can be Reader, Writer, Type or Provider.
		/// </summary>
		/// <param name="type">Type of item to find</param>
		/// <returns></returns>
		private static List<ReaderWriterDescription> GetInstalledReaderWriters(string type, EngineeringDataType dataType)
		{
			lock (ClassLock)
			{
				List<ReaderWriterDescription> result = new List<ReaderWriterDescription>();
				XmlNode root = GetRootNode(dataType);
				if (root == null) return result;
				// Nodes missing the assembly or class attribute, or with no Format child, are
				// skipped.
				XmlNodeList nodes = root.SelectNodes(type + "[@enabled=\"true\"]");
				foreach (XmlNode node in nodes)
				{
					if ((null != node.Attributes["assembly"])
						&& (null != node.Attributes["class"]))
					{
						XmlNode formatNode = node.SelectSingleNode("Format");
						if (null != formatNode)
						{
							ReaderWriterDescription item = new ReaderWriterDescription();
							// The name comes from Format/@name if present, otherwise from the
							// node's @name, and last from the class name.
							if (null != formatNode.Attributes["name"])
								item.Name = formatNode.Attributes["name"].Value;
							else if (null != node.Attributes["name"])
								item.Name = node.Attributes["name"].Value;
							else item.Name = node.Attributes["class"].Value;
							if (null != formatNode.Attributes["fileType"])
								item.Format = formatNode.Attributes["fileType"].Value;
							else item.Format = String.Empty;
							if (null != formatNode.Attributes["ext"])
								item.Extension = formatNode.Attributes["ext"].Value;
							else item.Extension = String.Empty;
							// ShowInUI is only changed when "internal" is present. Any value other
							// than "true" makes the entry visible.
							if ((null != node.Attributes["internal"]))
							{
								item.ShowInUI = (node.Attributes["internal"].Value != "true");
							}
							item.Description = formatNode.Value;
							result.Add(item);
						}// end if
					}// end if
				}// end foreach loop
				return result;
			}// end lock
		}

		/// <summary>
		/// Retrieves the given information from the configuration file.
		/// </summary>
		/// <param name="type">Type of information to retrieve</param>
		/// <returns></returns>
		private static XmlNode GetRootNode(EngineeringDataType type)
		{
			lock (ClassLock)
			{
				// Read from the settings root on every call. The child node name is the enum name,
				// such as Material or Mixture.
				XmlNode persistRoot = Preference.Instance.ConfigureRoot.SelectSingleNode("Persistence");
				if (null == persistRoot) return null;
				return persistRoot.SelectSingleNode(type.ToString());
			}
		}

		/// <summary>
		/// Create reader or writer implementation
		/// </summary>
		private static IReaderWriterItf CreateReaderWriter(XmlNode nodeClass)
		{
			lock (ClassLock)
			{
				if ((null == nodeClass.Attributes["assembly"]) || (null == nodeClass.Attributes["class"]))
					return null;
				try
				{
					string assemblyPathName = nodeClass.Attributes["assembly"].Value;
					// A path that does not exist as given is resolved against this assembly's
					// folder.
					if (!File.Exists(assemblyPathName))
					{
						string startupPath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
						assemblyPathName = startupPath + Path.DirectorySeparatorChar + assemblyPathName;
					}

					Assembly assembly = Assembly.LoadFrom(assemblyPathName);
					if (assembly == null)
						return null;

					return assembly.CreateInstance(nodeClass.Attributes["class"].Value) as IReaderWriterItf;
				}
				catch (Exception)
				{
					return null;
				}
			}
		}
		
		/// <summary>
		/// Get the data object persistent sync string to use it in syncing the data after save. This string contains the 
		/// persitent ids.
		/// </summary>
		/// <param name="context"></param>
		/// <param name="container"></param>
		/// <returns></returns>
		internal static string GetDataObjectPersistentSyncString(PersistenceContext context, EDContainer container)
		{
			//here, we need to detect and save the persitent ids also.
			PersistentDataId id;
			StringBuilder stringBuilder = new StringBuilder();
			foreach (MaterialDataObject dataObject in container.GetDataObjectsByType<MaterialDataObject>())
			{
				//Don't use data reference name here. Along with name we should append the id to identify them correctly.
				id = context.Project.GetPersistentId(dataObject.GetDataReference());
				// Entries take the form "[typ]Kind[/typ]<path>::<id>$$". The path nests parent
				// markers, so a variable key carries its material, property and table parts.
				// ReSyncDataObject must rebuild these exact strings.
				stringBuilder.AppendFormat("{0}{1}::{2}$$", "[typ]Material[/typ]", (String.Format("{0}{1}{2}", PersistenceUtil.XMLMAT, dataObject.AdaptedObject.DisplayName, PersistenceUtil.XMLSMAT)), id);
				string parentString = PersistenceUtil.XMLMAT + dataObject.AdaptedObject.DisplayName + PersistenceUtil.XMLSMAT;
				foreach (IMaterialProperty materialProperty in dataObject.AdaptedObject.MaterialProperties)
				{
					string materialPropertyString = parentString + PersistenceUtil.XMLPRP + materialProperty.TypeName + PersistenceUtil.XMLSPRP;
					DataReference reference = Melmedex.EngineeringData.DataModel.Addin.GetPropertyDataReference(materialProperty.ID);
					id = context.Project.GetPersistentId(reference);
					stringBuilder.AppendFormat("{0}{1}::{2}$$", "[typ]MaterialProperty[/typ]", materialPropertyString, id);

					foreach (IVariableTable variableTable in materialProperty.MaterialPropertyDatas)
					{
						reference = Melmedex.EngineeringData.DataModel.Addin.GetPropertyDataDataReference(variableTable.ID);
						id = context.Project.GetPersistentId(reference);
						string tableString = materialPropertyString + PersistenceUtil.XMLTBL + variableTable.TypeName;
						// The qualifier part is added only when qualifiers exist. It is encoded so
						// that separators inside the qualifier text do not break the key.
						if (variableTable.QualifierColl.Count > 0)
						{
							tableString += PersistenceUtil.XMLQUAL;
							tableString += Melmedex.EngineeringData.Core.Util.Separator.EncodeString(variableTable.QualifierColl.ToString());
							tableString += PersistenceUtil.XMLSQUAL;
						}

						tableString += PersistenceUtil.XMLSTBL;

						stringBuilder.AppendFormat("{0}{1}::{2}$$", "[typ]MaterialPropertyData[/typ]", tableString, id);
						foreach (IDataVariable variable in (variableTable as VariableTable).AllVariables)
						{
							reference = Melmedex.EngineeringData.DataModel.Addin.GetVariableDataReference(variable);
							id = context.Project.GetPersistentId(reference);
							String variableString = tableString + PersistenceUtil.XMLVAR + variable.TypeName;
							if (variable.QualifierColl.Count > 0)
							{
								variableString += PersistenceUtil.XMLQUAL;
								variableString += Melmedex.EngineeringData.Core.Util.Separator.EncodeString(variable.QualifierColl.ToString());
								variableString += PersistenceUtil.XMLSQUAL;
							}
							variableString += PersistenceUtil.XMLSVAR;
							stringBuilder.AppendFormat("{0}{1}::{2}$$", "[typ]MaterialVariable[/typ]", variableString, id);
						}
					}
				}
			}

			foreach (MixtureDataObject dataObject in container.GetDataObjectsByType<MixtureDataObject>())
			{
				//Don't use data reference name here. Along with name we should append the id to identify them correctly.
				id = context.Project.GetPersistentId(dataObject.GetDataReference());
				stringBuilder.AppendFormat("{0}{1}::{2}$$", "[typ]Mixture[/typ]", (String.Format("{0}{1}{2}", PersistenceUtil.XMLMIX, dataObject.AdaptedObject.DisplayName, PersistenceUtil.XMLSMIX)), id);
			}
			return stringBuilder.ToString();
		}

		/// <summary>
		/// Returns the qualifier collection as a string. For projects older than 13.0.0.89 the
		/// option qualifiers are left out.
		/// </summary>
		/// <param name="qualifierColl">Qualifier collection to get qualifiers from</param>
		/// <param name="infoVersion">Version of project being repaired</param>
		static private string GetQualifierCollAsString(IQualifierColl qualifierColl, Version infoVersion)
		{
			QualifierCollClass qualifierCollClass = QualifierCollHelper.CreateQualifierColl(qualifierColl.Iterator) as QualifierCollClass;

			if (infoVersion < new Version("13.0.0.89"))
			{
				// remove all option qualifiers from qualifier collection.  it will become a
				// property qualifier collection.  
				foreach (string name in PersistenceUtil._OptionQualifiersToIgnore)
				{
					IQualifier qualifier = qualifierCollClass.GetByName(name);
					if (qualifier != null)
					{
						qualifierCollClass.Remove(qualifier);
					}
				}
			}

			return qualifierCollClass.ToString();
		}

		/// <summary>
		/// Resync to the materials after the file is Saved. This is to reget the references.
		/// </summary>
		/// <param name="context"></param>
		/// <param name="container"></param>
		/// <param name="persitenceSyncMap"></param>
		internal static void ReSyncDataObject(PersistenceContext context, EDContainer container, string persitenceSyncMap)
		{
			// Keys are the "[typ]...[/typ]" path parts of the saved sync string and values are the
			// persistent ids. Matching uses DataObjectComparer, not plain string equality.
			// Dictionary.Add throws if two entries compare equal, so the saved string must never
			// hold the same path twice.
			Dictionary<string, string> existingMap = new Dictionary<string, string>(new DataObjectComparer());
			// The sync string is a run of "<path>::<id>$$" entries. For example
			// "[typ]Material[/typ][mat]Steel[/mat]::42$$" yields the key
			// "[typ]Material[/typ][mat]Steel[/mat]" and the value "42". RemoveEmptyEntries drops
			// the empty piece after the last "$$", and an empty map string gives no entries at
			// all.
			string[] multipleDataObjects = persitenceSyncMap.Split(new string[] { "$$" }, StringSplitOptions.RemoveEmptyEntries);

			foreach (string multiple in multipleDataObjects)
			{
				string[] splittedDataObject = multiple.Split(new string[] { "::" }, StringSplitOptions.RemoveEmptyEntries);
				// Every entry must split into exactly a path and an id. A piece with an empty id
				// has only one part; it has no object to restore, so its object is made afresh.
				DebugAssertHelper.Assert(splittedDataObject.Length == 2);
				if (splittedDataObject.Length < 2)
					continue;

				existingMap.Add(splittedDataObject[0], splittedDataObject[1]);
			}

			List<MaterialPropertyDataDataObject> materialPropertyDataList = new List<MaterialPropertyDataDataObject>();

			string format;
			IMaterialColl materials = ReadMaterials.DoReadMaterials(container.Source, out format);
			string fileSource = DataProviderManager.DiskUtil.CreateSourceStringForLocalFile(container.Source, true);
			Version infoVersion = null;
			DataProviderManager.GetFormatAndVersion(fileSource, EngineeringDataType.Material, ref format, ref infoVersion);
			if (materials != null)
			{
				// This maps each material's NameInSource to the display name it will finally get.
				// Duplicate display names are made unique below by adding " 2", " 3" and so on.
				OrderedDictionary<string, string> materialNameInSourceToDisplayNameMap = new OrderedDictionary<string, string>();
				foreach (IMaterial material in materials)
				{
					materialNameInSourceToDisplayNameMap[material.NameInSource] = material.DisplayName.Trim();
				}

				// Build "reverse map" of displayName to nameInSource to detect when a material already
				// exists with a name but comes from a different source
				OrderedDictionary<string, string> displayNameToNameInSourceMap = new OrderedDictionary<string, string>();
				foreach (IMaterial material in materials)
				{
					if (displayNameToNameInSourceMap.ContainsKey(material.DisplayName.Trim()))
					{
						// A material already exists in the library with this name.  See if we need to change
						// the display name to make it unique
						string displayName = material.DisplayName.Trim();
						int index = 2;
						// The loop looks at the names already taken in the other map, not just the
						// clashing one. If "Steel" and "Steel 2" are both taken, a third "Steel"
						// becomes "Steel 3".
						while (materialNameInSourceToDisplayNameMap.Values.Contains(displayName))
						{
							displayName = material.DisplayName.Trim() + " " + index++;
						}

						// This tests the NameInSource recorded for the display name, not the
						// display name itself. When that source name ends in a space, the later
						// material takes over the plain display name. The earlier one is moved to
						// the numbered name.
						if (displayNameToNameInSourceMap[material.DisplayName.Trim()].EndsWith(" "))
						{
							// Then the existing material already changed its display name...this source
							// "owns" the given displayname now, so change it out from under the material that
							// was already made
							materialNameInSourceToDisplayNameMap[displayNameToNameInSourceMap[material.DisplayName.Trim()]] = displayName;
							displayNameToNameInSourceMap[displayName] = displayNameToNameInSourceMap[material.DisplayName.Trim()];
							displayNameToNameInSourceMap[material.DisplayName.Trim()] = material.NameInSource;
						}
						else
						{
							materialNameInSourceToDisplayNameMap[material.NameInSource] = displayName;
							displayNameToNameInSourceMap[displayName] = material.NameInSource;
						}
					}
					else
					{
						displayNameToNameInSourceMap[material.DisplayName.Trim()] = material.NameInSource;
					}
				}

				// These keys are built from NameInSource, and each level appends to its parent's
				// key. They must match the save-time keys character for character, or the
				// persistent id is lost. The object is then created fresh, and the old entry is
				// deleted as unrestored at the end.
				container.Format = format;
				foreach (IMaterial dataAccessMaterial in materials)
				{
					MaterialDataObject dataObject = null;
					string materialFull = PersistenceUtil.XMLMAT + dataAccessMaterial.NameInSource + PersistenceUtil.XMLSMAT;
					string materialStr = "[typ]Material[/typ]" + materialFull;
					if (existingMap.ContainsKey(materialStr))
					{
						PersistentDataId dataId = new PersistentDataId(existingMap[materialStr]);
						// Each matched entry is removed. Whatever is left in existingMap after all
						// materials and mixtures are processed counts as not restored and is
						// deleted below.
						existingMap.Remove(materialStr);
						DataReference reference = context.Project.GetPersistedDataReference(dataId);
						dataObject = container.GetDataObject<MaterialDataObject>(reference.Name);
						//need to update the material display name because if there are existing materials in the material view, then
						//display name will get changed
						dataAccessMaterial.DisplayName = materialNameInSourceToDisplayNameMap[dataAccessMaterial.NameInSource];
						dataObject.ReassignMaterial(dataAccessMaterial);
					}
					else
					{
						dataObject = new MaterialDataObject(dataAccessMaterial.DisplayName, container);
						dataObject.ReassignMaterial(dataAccessMaterial);
					}

					//Some old materials may not have persistent ids.So, set it here.
					if (String.IsNullOrEmpty(dataAccessMaterial.DataTransferID))
					{
						DataReference reference = dataObject.GetDataReference();
						if (reference != null)
						{
							PersistentDataId id = context.Project.GetPersistentId(dataObject.GetDataReference());
							if (id != null)
							{
								dataAccessMaterial.DataTransferID = id.Id;
							}
						}
					}

					foreach (IMaterialProperty typedPropertyData in dataAccessMaterial.MaterialProperties)
					{
						string materialPropertyFull = materialFull + PersistenceUtil.XMLPRP + typedPropertyData.TypeName + PersistenceUtil.XMLSPRP;
						string materialPropertyStr = "[typ]MaterialProperty[/typ]" + materialPropertyFull;
						MaterialPropertyDataObject materialPropertyDataObject = null;
						if (existingMap.ContainsKey(materialPropertyStr))
						{
							PersistentDataId dataId = new PersistentDataId(existingMap[materialPropertyStr]);
							existingMap.Remove(materialPropertyStr);
							DataReference reference = context.Project.GetPersistedDataReference(dataId);
							materialPropertyDataObject = container.GetDataObject<MaterialPropertyDataObject>(reference.Name);
							materialPropertyDataObject.ReassignProperty(typedPropertyData);
						}
						else
						{
							materialPropertyDataObject = new MaterialPropertyDataObject(typedPropertyData.TypeName, container);
							materialPropertyDataObject.ReassignProperty(typedPropertyData);
						}

						// The parent relation is added on every pass, for reused objects as well
						// as new ones, because the reassigned property is a freshly read object.
						Melmedex.EngineeringData.DataModel.Addin.AddParentRelation(materialPropertyDataObject.GetDataReference(), dataObject.GetDataReference());

						using ((typedPropertyData as EDBaseClass).SuspendModificationEvents())
						{
							// Change any old qualifiers to their new counterpart
							typedPropertyData.QualifierColl.MigrateQualifiers(MigrateDefinitionMethodQualifier.DeprecatedQualifierMap);
						}

						foreach (IVariableTable variableTable in typedPropertyData.MaterialPropertyDatas)
						{
							string variableTableFull = materialPropertyFull + PersistenceUtil.XMLTBL + variableTable.TypeName;
							string qualifierCollString = PersistenceUtil.GetQualifierCollAsString(variableTable.QualifierColl, infoVersion);
							if (qualifierCollString.Length > 0)
							{
								variableTableFull += PersistenceUtil.XMLQUAL;
								variableTableFull += Melmedex.EngineeringData.Core.Util.Separator.EncodeString(qualifierCollString);
								variableTableFull += PersistenceUtil.XMLSQUAL;
							}

							variableTableFull += PersistenceUtil.XMLSTBL;
							MaterialPropertyDataDataObject materialPropertyDataDataObject = null;
							string materialPropertyDataStr = "[typ]MaterialPropertyData[/typ]" + variableTableFull;
							if (existingMap.ContainsKey(materialPropertyDataStr))
							{
								PersistentDataId dataId = new PersistentDataId(existingMap[materialPropertyDataStr]);
								existingMap.Remove(materialPropertyDataStr);
								DataReference reference = context.Project.GetPersistedDataReference(dataId);
								materialPropertyDataDataObject = container.GetDataObject<MaterialPropertyDataDataObject>(reference.Name);
								materialPropertyDataDataObject.ReassignVariableTable(variableTable);
							}
							else
							{
								materialPropertyDataDataObject = new MaterialPropertyDataDataObject(variableTable.TypeName, container);
								materialPropertyDataDataObject.ReassignVariableTable(variableTable);
							}

							Melmedex.EngineeringData.DataModel.Addin.AddParentRelation(materialPropertyDataDataObject.GetDataReference(), materialPropertyDataObject.GetDataReference());

							using ((variableTable as EDBaseClass).SuspendModificationEvents())
							{
								// Change any old qualifiers to their new counterpart
								variableTable.QualifierColl.MigrateQualifiers(MigrateDefinitionMethodQualifier.DeprecatedQualifierMap);
							}

							foreach (IDataVariable dataVariable in (variableTable as VariableTable).AllVariables)
							{
								string variableFull = variableTableFull + PersistenceUtil.XMLVAR + dataVariable.TypeName;
								if (dataVariable.QualifierColl.Count > 0)
								{
									variableFull += PersistenceUtil.XMLQUAL;
									variableFull += Melmedex.EngineeringData.Core.Util.Separator.EncodeString(dataVariable.QualifierColl.ToString());
									variableFull += PersistenceUtil.XMLSQUAL;
								}
								variableFull += PersistenceUtil.XMLSVAR;
								MaterialVariableDataObject materialVariableDataObject = null;

								string materialVariableStr = "[typ]MaterialVariable[/typ]" + variableFull;
								if (existingMap.ContainsKey(materialVariableStr))
								{
									PersistentDataId dataId = new PersistentDataId(existingMap[materialVariableStr]);
									existingMap.Remove(materialVariableStr);
									DataReference reference = context.Project.GetPersistedDataReference(dataId);
									materialVariableDataObject = container.GetDataObject<MaterialVariableDataObject>(reference.Name);
									materialVariableDataObject.ReassignVariable(dataVariable);
								}
								else
								{
									materialVariableDataObject = new MaterialVariableDataObject(dataVariable.TypeName, container);
									materialVariableDataObject.ReassignVariable(dataVariable);
								}

								// Not reached as null here, because both branches assign the
								// object. A lookup by reference.Name that fails would already have
								// thrown on the Reassign call.
								if (null != materialVariableDataObject)
								{
									materialVariableDataObject.RefreshPropertyValues();
								}
								Melmedex.EngineeringData.DataModel.Addin.AddParentRelation(materialVariableDataObject.GetDataReference(), materialPropertyDataDataObject.GetDataReference());

								using ((dataVariable as EDBaseClass).SuspendModificationEvents())
								{
									// Change any old qualifiers to their new counterpart
									dataVariable.QualifierColl.MigrateQualifiers(MigrateDefinitionMethodQualifier.DeprecatedQualifierMap);
								}
							}

							//Update psydro dependency state here. 
							//Must be updated here as nodes need to be existed to update it.
							materialPropertyDataDataObject.RefreshPropertyValues();
							IsotropicElasticityHookesLaw.SetTypeSpec(context.CommandContext, materialPropertyDataDataObject.GetDataReference());
							// Executing is deferred until every material is rebuilt. Validation of
							// one table can refer to hardened data of another table that may not
							// exist yet.
							materialPropertyDataList.Add(materialPropertyDataDataObject);
						}

						materialPropertyDataObject.RefreshPropertyValues();
					}
					container.Library.GetMaterials().Add(dataAccessMaterial);
				}

				//executing property data here because, property datas are validated by case hardening. So, 
				//it refers the hardened property data
				using (LockHelper.SuspendLocks(context.CommandContext))
				{
					foreach (MaterialPropertyDataDataObject pData in materialPropertyDataList)
					{
						DataResponseController.ExecutePropertyData(context.CommandContext, pData.GetDataReference(), true);
					}
				}// end using 

				// Default materials may be stored as names from older files. They are converted to
				// DataTransferIDs, which must already be set above.
				container.DefaultSolidMaterial = MigrateDefaultMaterial(materials, container.DefaultSolidMaterial);
				container.DefaultFluidMaterial = MigrateDefaultMaterial(materials, container.DefaultFluidMaterial);

			}

			// Mixtures are read even when no materials were read. Their keys use DisplayName, not
			// NameInSource.
			IMixtureColl mixtures = ReadMixtures.DoReadMixtures(container.Source, out format);
			ReadMixtures.AddMixtureMaterials(context.CommandContext, container, mixtures, container.Source);
			infoVersion = null;
			DataProviderManager.GetFormatAndVersion(fileSource, EngineeringDataType.Mixture, ref format, ref infoVersion);
			if (mixtures != null)
			{
				foreach (IMixture dataAccessMixture in mixtures)
				{
					string mixtureFull = PersistenceUtil.XMLMIX + dataAccessMixture.DisplayName + PersistenceUtil.XMLSMIX;
					string mixtureFullStr = "[typ]Mixture[/typ]" + mixtureFull;
					if (existingMap.ContainsKey(mixtureFullStr))
					{
						PersistentDataId dataId = new PersistentDataId(existingMap[mixtureFullStr]);
						existingMap.Remove(mixtureFullStr);
						DataReference reference = context.Project.GetPersistedDataReference(dataId);
						container.GetDataObject<MixtureDataObject>(reference.Name).ReassignMixture(dataAccessMixture);
					}
					else
					{
						MixtureDataObject dataObject = new MixtureDataObject(dataAccessMixture.DisplayName, container);
						dataObject.ReassignMixture(dataAccessMixture);
					}
				}
			}

			// The method fails only when neither kind could be read. Having just one of the two is
			// accepted.
			if (materials == null && mixtures == null)
			{
				throw new NotSupportedException(Locale.NoReaderSupport);
			}

			// Entries left here had no matching object in the re-read file. Each id is tried
			// against all four material object kinds, and whichever kind it is has its adapter
			// deleted. Mixture leftovers fit none of these kinds.
			foreach (KeyValuePair<string, string> entry in existingMap)
			{
				Melmedex.EngineeringData.Core.DebugAssertHelper.Assert(false, entry.Key + " not migrated yet!!");
				//Material not restored or reassigned.(Null adapters)
				//Delete.
				PersistentDataId dataId = new PersistentDataId(entry.Value);
				DataReference reference = context.Project.GetPersistedDataReference(dataId);
				MaterialDataObject materialDataObject = null;
				if (container.TryGetDataObject(reference, ref materialDataObject)
					&& materialDataObject != null
					)
				{
					materialDataObject.DeleteUnrestoredAdapter();
				}

				MaterialPropertyDataObject typedPropertyDataObject = null;
				if (container.TryGetDataObject(reference, ref typedPropertyDataObject)
					&& typedPropertyDataObject != null
					)
				{
					typedPropertyDataObject.DeleteUnrestoredAdapter();
				}

				MaterialPropertyDataDataObject typedPropertyDataDataObject = null;
				if (container.TryGetDataObject(reference, ref typedPropertyDataDataObject)
					&& typedPropertyDataDataObject != null
					)
				{
					typedPropertyDataDataObject.DeleteUnrestoredAdapter();
				}

				MaterialVariableDataObject materialVariableDataObject = null;
				if (container.TryGetDataObject(reference, ref materialVariableDataObject)
					&& materialVariableDataObject != null
					)
				{
					materialVariableDataObject.DeleteUnrestoredAdapter();
				}
			}

			// Dependencies are reset for every material before any graphing object is created. The
			// write lock then covers the whole graphing and colour pass.
			foreach (IMaterial material in container.Library.GetMaterials())
			{
				DependencyManager.ResetDependency(material, null);
			}
			using (LockingHelper.GraphingContainerWriteLock(context.CommandContext))
			{
				foreach (IMaterial material in container.Library.GetMaterials())
				{
					Addin.GraphingManager.CreateGraphableDataObject(context.CommandContext, material);
					Util.AddColorToMaterial(context.CommandContext,material,false);
				}
			}//graphing lock
		}


		private static string MigrateDefaultMaterial(IMaterialColl matColl, string materialNameOrGuid)
		{
			// Empty values and the uninitialized marker are passed through unchanged.
			if (String.IsNullOrEmpty(materialNameOrGuid) || materialNameOrGuid == "EDA_UNINITIALIZED_EDA")
			{
				return materialNameOrGuid;
			}

			// Check if it is already a GUID
			try
			{
				// A string the Guid constructor accepts is already migrated. Any parse failure
				// falls through to a name lookup.
				Guid materialGuid = new System.Guid(materialNameOrGuid);
				// If we get here, then the default material name is already a GUID
				// and we don't need to change it
				return materialNameOrGuid;
			}
			catch
			{
				// Not a guid, try to match a material
				IMaterial matchingMaterial = matColl.GetByName(materialNameOrGuid);
				if (matchingMaterial != null)
				{
					return matchingMaterial.DataTransferID;
				}
				// No match, return empty string because default material is not in this 
				// material file at all.
				return String.Empty;
			}
		}

		/// <summary>
		/// Writes a JSON-like object, for example {"a":[b,c],"d":[]}. Keys are quoted but list
		/// values are written as they are, unquoted and unescaped. A null or empty map gives an
		/// empty string, and a null list gives [].
		/// </summary>
		internal static string GetModelContainerDependencyMap(Dictionary<string, List<string>> dependencyMap)
		{
			if (dependencyMap == null || dependencyMap.Count == 0)
			{
				return String.Empty;
			}

			StringBuilder sb = new StringBuilder();
			sb.AppendFormat("{0}", "{");
			int count = 0;
			foreach (KeyValuePair<string, List<string>> kvp in dependencyMap)
			{
				if (count != 0)
				{
					sb.AppendFormat("{0}", ",");
				}
				sb.AppendFormat("\"{0}\":", kvp.Key);
				sb.AppendFormat("{0}", "[");
				if (kvp.Value != null && kvp.Value.Count > 0)
				{
					int count2 = 0;
					foreach (string value in kvp.Value)
					{
						if (count2 != 0)
						{
							sb.AppendFormat("{0}", ",");
						}
						sb.AppendFormat("{0}", value);
						count2++;
					}
				}
				sb.AppendFormat("{0}", "]");
				count++;
			}
			sb.AppendFormat("{0}", "}");
			return sb.ToString();
		}
	}
}
