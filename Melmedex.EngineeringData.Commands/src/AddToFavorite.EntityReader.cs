namespace Melmedex.EngineeringData.Commands
{
    using System.CodeDom.Compiler;
    using Melmedex.Core.Commands;
    using Melmedex.Core.DataModel;
    using Melmedex.Core.DataModel.ProjectSystem;

    /// <summary>
    /// Read-access domain-specific entity invoker for command AddToFavorite.
    /// </summary>
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class AddToFavoriteEntityReader
    {
        /// <summary>
        /// AddToFavorite-specific type string.
        /// </summary>
        public const string TypeString = "AddToFavorite";

        /// <summary>
        /// The entity targeted by this invoker.
        /// </summary>
        protected readonly DataReference _entity;

        /// <summary>
        /// Project in which the entity resides.
        /// </summary>
        private readonly IReadDataModel _project;

        /// <summary>
        /// Constructs a new model based on an entity reference and a context.
        /// </summary>
        /// <param name="entityReference">The entity to target.</param>
        /// <param name="project">The project that owns the entity.</param>
        public AddToFavoriteEntityReader(DataReference entityReference, IReadDataModel project)
        {
            if(entityReference.Type != AddToFavoriteEntityReader.TypeString)
                throw new System.ArgumentException(
                    "entityReference", 
                    "Expected entity of type AddToFavorite, got " + entityReference.DataIdentifier);
            this._entity = entityReference;
            this._project = project;
        }
    }

    /// <summary>
    /// Read/write-access domain-specific entity invoker for command AddToFavorite.
    /// </summary>
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class AddToFavoriteEntityWriter : AddToFavoriteEntityReader
    {
        /// <summary>
        /// Project in which the entity resides.
        /// </summary>
        private readonly Project _project;

        /// <summary>
        /// Constructs a new model based on an entity reference and a context.
        /// </summary>
        /// <param name="entityReference">The entity to target.</param>
        /// <param name="project">The project that owns the entity.</param>
        public AddToFavoriteEntityWriter(DataReference entityReference, Project project): base(entityReference, project)
        {
            this._project = project;
        }
    }
}
