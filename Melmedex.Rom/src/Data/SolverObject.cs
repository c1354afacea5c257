#region Using directives

using System;
using Melmedex.Core.DataSpecs;
using Melmedex.Rom.Interop.Configuration;

#endregion

namespace Melmedex.Rom.Data
{
	#region Support Identifier

	/// <summary>
	/// Unique identifier of a solver of a System
	/// </summary>
	[TypeSpec("SolverObject", Exposure = ExposureLevel.Hidden)]
	public class SolverIdentifier
	{
		/// <summary>
		/// Generic identifier of the support. Should be unique for a system
		/// </summary>
		[Spec(Label = "Identifier",
			Group = "ROM")]
		public string Id;

		/// <summary>
		/// User property caption of the support. Should be unique for a system
		/// </summary>
		[Spec(Label = "Caption",
			Group = "ROM")]
		public string Caption;

		/// <summary>
		/// Parameterless constructor for the data spec system.
		/// </summary>
		public SolverIdentifier() {}

		/// <summary>
		/// Caption defaults to an empty string, not null.
		/// </summary>
		public SolverIdentifier(string id, string caption = "")
		{
			Id = id;
			Caption = caption;
		}
	}

	#endregion

	#region Support
	
	/// <summary>
	/// Support of a solver
	/// </summary>
	[TypeSpec(Exposure = ExposureLevel.Hidden)]
	public class Support
	{
		/// <summary>
		/// Generic identifier of the support. Should be unique for a system
		/// </summary>
		[Spec(Label = "Identifier",
			Group = "ROM")]
		public string Id;

		/// <summary>
		/// Number of entities (Edges, Faces or Elements) supporting the support
		/// </summary>
		[Spec(Label = "Entity Count",
			Group = "ROM")]
		public uint EntityCount;

		/// <summary>
		/// Type of entities (Edges, Faces or Elements) supporting the support
		/// </summary>
		[Spec(Label = "Type",
			Group = "ROM")]
		public SupportEntityType Type;

		/// <summary>
		/// Parameterless constructor for the data spec system.
		/// </summary>
		public Support() {}

		/// <summary>
		/// Copies an interop support configuration; the two SupportEntityType enums are mapped
		/// member by member, not cast.
		/// </summary>
		public Support(SupportCfg supportCfg)
		{
			Id = supportCfg.SolverId;
			EntityCount = supportCfg.EntityCount;
			switch (supportCfg.EntitiesType)
			{
				case Interop.Configuration.SupportEntityType.None:
					Type = SupportEntityType.None;
					break;
				case Interop.Configuration.SupportEntityType.Node:
					Type = SupportEntityType.Node;
					break;
				case Interop.Configuration.SupportEntityType.Element:
					Type = SupportEntityType.Element;
					break;
				case Interop.Configuration.SupportEntityType.Face:
					Type = SupportEntityType.Face;
					break;
				case Interop.Configuration.SupportEntityType.Edge:
					Type = SupportEntityType.Edge;
					break;
				default:
					// An interop entity type with no local counterpart throws instead of being
					// mapped to a wrong value.
					throw new ArgumentOutOfRangeException();
			}
		}

		public Support(string id, uint entityCount, SupportEntityType type)
		{
			Id = id;
			EntityCount = entityCount;
			Type = type;
		}

		/// <summary>
		/// Fill the given support configuration
		/// </summary>
		internal void FillSupportConfiguration(SupportCfg support)
		{
			support.SolverId = Id;
			support.EntityCount = EntityCount;
			switch (Type)
			{
				case SupportEntityType.None:
					support.EntitiesType = Interop.Configuration.SupportEntityType.None;
					break;
				case SupportEntityType.Node:
					support.EntitiesType = Interop.Configuration.SupportEntityType.Node;
					break;
				case SupportEntityType.Element:
					support.EntitiesType = Interop.Configuration.SupportEntityType.Element;
					break;
				case SupportEntityType.Face:
					support.EntitiesType = Interop.Configuration.SupportEntityType.Face;
					break;
				case SupportEntityType.Edge:
					support.EntitiesType = Interop.Configuration.SupportEntityType.Edge;
					break;
				default:
					// A local type with no interop counterpart throws and leaves the configuration
					// partly filled.
					throw new ArgumentOutOfRangeException();
			}
		}
	}
	#endregion
}
