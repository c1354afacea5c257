namespace Melmedex.EngineeringData.Commands
{
    using System;

    using Melmedex.Core.Commands;
    using Melmedex.Core.DataModel;
    using Melmedex.Core.DataModel.DataObjects;
    using Melmedex.Core.DataModel.ProjectSystem;
    using Melmedex.Core.DataSpecs;
    using Melmedex.EngineeringData.DataModel;
    using Melmedex.EngineeringData.Material;
    using Melmedex.EngineeringData.Utilities.Locking;

    /// <summary>
    /// Returns a material of a given name from a container.
    /// <para>The name matching is case insensitive. If a material is not found an exception is thrown.</para>
    /// </summary>
    /// <example>
    ///   <para>The following example creates a new Engineering Data system and queries the default material, Structural Steel.</para>
    ///   <code>
    ///     template = GetTemplate(TemplateName="EngData")
    ///     system = template.CreateSystem(Position="Default")
    ///     <para>
    ///     container = system.GetContainer(ComponentName="Engineering Data")
    ///     structuralSteel = container.GetMaterial(Name="Structural Steel")
    ///     </para>
    ///   </code>
    /// </example>
    [QueryAttribute("GetMaterial", Exposure = ExposureLevel.API)]
    [DataContainerMethodForJournalingAttribute("Melmedex.EngineeringData.Commands.Addin:Engineering Data", "GetMaterial")]
    [DataContainerMethodForJournalingAttribute("ignore:Engineering Data Favorite Library", "GetMaterial")]
    [DataContainerMethodForJournalingAttribute("ignore:Engineering Data Favorite Items Container", "GetMaterial")]
    public class GetMaterialQuery : IQuery
    {
        /// <summary>
        /// The query name.
        /// </summary>
        public const string QUERY_NAME = "GetMaterial";

        /// <summary>
        /// <para>The container to get the material from.</para>
        /// </summary>
        [ParameterAttribute()]
        public DataContainerReference Container;

        /// <summary>
        /// <para>The name of the material. This argument is case insensitive.</para>
        /// </summary>
        [ParameterAttribute()]
        public string Name;

        /// <summary>
        /// <para>The material that matches the specified name.</para>
        /// </summary>
        [ParameterAttribute(IsReturnValue = true, EntityType = "Material")]
        public Output<DataReference> Material;

        /// <summary>
        /// Execution method.
        /// </summary>
        /// <param name="context">The context of this query.</param>
        public void Execute(IQueryContext context)
        {
            // An empty name is rejected the same way as null, so a blank name never reaches the
            // search.
            if (string.IsNullOrEmpty(Name))
            {
                throw new System.ArgumentNullException("Name parameter can not be null");
            }
            if (Container == null)
            {
                throw new System.ArgumentNullException("Container parameter can not be null");
            }
            // The read lock covers the whole search. The using block releases it on every exit,
            // including the early returns and the not-found exception.
            using (LockHelper.ContainerReadLock(context, Container))
            {
                var container = Util.GetEDContainer(context, Container, false);

                // The first material in the container's enumeration order that matches wins. Each
                // material is checked by display name and then by its transfer IDs before the next
                // one is tried. So an earlier material matching only by transfer ID is returned
                // ahead of a later one whose display name matches.
                foreach (var material in container.GetDataObjectsByType<MaterialDataObject>())
                {
                    // Display names are compared ignoring case, but transfer IDs below use ==, so
                    // they must match exactly, case included.
                    if (string.Compare(material.DisplayName, Name, true) == 0)
                    {
                        this.Material.Set(material.GetDataReference());
                        return;
                    }
                    else
                    {
                         // When the reference doesn't bind to a MaterialClass, the result is null
                         // and the material can match only by its display name.
                         MaterialClass matclass = context.Project.TryBind<MaterialClass>(material.GetDataReference());
                         if (matclass != null)
                         {  
                              if (matclass.DataTransferID == Name)
                              {
                                   this.Material.Set(material.GetDataReference());
                                   return;
                              }
                              // The count is read once before the loop, so indexes run from 0 up
                              // to that count minus one.
                              for (int index = matclass.GetPreviousTransferIDsCount(), i = 0; i < index; i++)
                              {
                                   if (matclass.GetPreviousTransferID(i) == Name)
                                   {
                                        this.Material.Set(material.GetDataReference());
                                        return;
                                   }
                              }
                         }
                    }
                }

                // This is reached only after every material failed to match, which includes an
                // empty container.
                throw new System.ArgumentException(Locale.MaterialNotFound(Name));
            }
        }
    
        /// <summary>
        /// Invokes the "GetMaterial" query and waits until it completes.
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static DataReference InvokeAndWait(IQueryContext context, DataContainerReference Container, string Name)
        {
            var query = new GetMaterialQuery();
            query.Container = Container;
            query.Name = Name;
            query.Material = new Output<DataReference>();
            context.InvokeAsync(query).Wait();
            return query.Material.Get();
        }
    }
}
