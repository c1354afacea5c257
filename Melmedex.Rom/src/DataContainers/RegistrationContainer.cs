using System.Linq;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Rom.Utilities;

namespace Melmedex.Rom.DataContainers
{
	internal class RegistrationContainer : DataObjectContainer
	{
		public RegistrationContainer(string typeString) : base(typeString)
		{
			IsParametric = true;
		}

		public RegistrationContainer()
		{
		}

		/// <summary>
		/// Gets a container reference for a <see cref="RegistrationContainer"/>, creating one if there is not one already in the project
		/// </summary>
		public static DataContainerReference GetReferenceOrCreate(IFullContext context)
		{
			// This type string must match the one searched in GetReference; otherwise each call
			// adds another container instead of finding the existing one.
			return GetReference(context) ?? Containers.AddContainer(context, "Melmedex.Rom.Addin:RegistrationContainer","ROMSetup");
		}

		/// <summary>
		/// Gets a reference to an existing <see cref="RegistrationContainer"/>, or null if there isn't one.
		/// </summary>
		public static DataContainerReference GetReference(IQueryContext context)
		{
			// If several containers of this type exist, only the first is used; if none exist,
			// this yields null.
			return context.Project.GetContainersByType("Melmedex.Rom.Addin:RegistrationContainer").FirstOrDefault();
		}

		/// <summary>
		/// Gets a instance of <see cref="RegistrationContainer"/>, creating the container if it doesn't already exist.
		/// </summary>
		public static RegistrationContainer GetInstanceOrCreate(IFullContext context)
		{
			var containerRef = GetReferenceOrCreate(context);
			// The direct cast throws if the stored object is not a RegistrationContainer.
			return (RegistrationContainer)context.Project.GetContainerObject(containerRef, Containers.Key);
		}

		/// <summary>
		/// Gets a instance of <see cref="RegistrationContainer"/>, or retrieves null if it doesn't exist in the current context.
		/// </summary>
		public static RegistrationContainer GetInstance(IQueryContext context)
		{
			var containerRef = GetReference(context);
			if (containerRef == null)
				return null;
			return (RegistrationContainer)context.Project.GetContainerObject(containerRef, Containers.Key);
		}
	}
}
