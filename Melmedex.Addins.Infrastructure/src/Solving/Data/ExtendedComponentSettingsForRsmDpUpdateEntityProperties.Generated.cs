namespace Melmedex.Addins.Infrastructure.Solving.Data
{
   #region

   using System.CodeDom.Compiler;

   #endregion

   [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
   public static class ExtendedComponentSettingsForRsmDpUpdateEntityProperties
   {
      public const string SharedMemoryParallel = "SharedMemoryParallel";
   }
}
