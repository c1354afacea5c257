namespace Melmedex.Addins.Infrastructure.Solving.Data
{
   #region

   using System.CodeDom.Compiler;

   #endregion

   [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
   public static class TaskFileStorageEntityProperties
   {
      public const string FileName = "FileName";
      public const string SpecialTag = "SpecialTag";
      public const string OriginalType = "OriginalType";
      public const string PollingInterval = "PollingInterval";
      public const string FileType = "FileType";
   }
}
