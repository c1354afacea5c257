using System.CodeDom.Compiler;

/// <summary>
/// The Melmedex.EngineeringData.DataModel namespace contains data model classes.
/// </summary>
namespace Melmedex.EngineeringData.DataModel
{
    /// <summary>
    /// Custom code generated properties class for persistence layer
    /// </summary>
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public static class TransferDataEntityProperties
    {
        /// <summary>
        /// Property for the name Guids with type Dictionary.
        /// </summary>
        public const string Guids = "Guids";
        /// <summary>
        /// Property for the name Data with type ObjectModifiable.
        /// </summary>
        public const string Data = "Data";

        /// <summary>
        /// Property for the name LastUpdate with type Date.
        /// </summary>
        public const string LastUpdate = "LastUpdate";
    }
}
