using Melmedex.Core.DataSpecs;
using Melmedex.Rom.Interop.Configuration;

namespace Melmedex.Rom.Data
{
	/// <summary>A ROM component</summary>
	[TypeSpec(Exposure = ExposureLevel.Alpha)]
	public class Component
	{
		/// <summary>
		/// Identifier for this component
		/// </summary>
		[Spec(Label = "Identifier", Group = "ROM")]
		public SolverIdentifier Identifier;

		/// <summary>
		/// A new instance
		/// </summary>
		public Component()
		{
			Identifier = new SolverIdentifier();
		}

		/// <summary>
		/// A new instance
		/// </summary>
		public Component(string id, string caption = "")
		{
			// Caption defaults to an empty string, not null.
			Identifier = new SolverIdentifier(id, caption);
		}

		internal Component(ComponentCfg componentCfg)
		{
			// Reads the same two fields that FillRomComponentConfiguration writes, so a round trip
			// keeps id and caption unchanged.
			Identifier = new SolverIdentifier(componentCfg.SolverId, componentCfg.Caption);
		}

		internal void FillRomComponentConfiguration(ComponentCfg component)
		{
			component.SolverId = Identifier.Id;
			component.Caption = Identifier.Caption;
		}
	}
}
