using System.Collections.Generic;

/// <summary>
/// The Melmedex.EngineeringData.Commands namespace contains Commands used for the Engineering Data Core module.
/// </summary>
namespace Melmedex.EngineeringData.Commands
{ 
    /// <summary>
    /// The TransferMapData DataObject does not change and thus can have custom codegen properties.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public static class TransferMapDataManagerEntityProperties
    {
        /// <summary>
        /// Property for the name MaterialMap with type Dictionary.
        /// </summary>
        public const string MaterialMap = "MaterialMap";
    }
}
