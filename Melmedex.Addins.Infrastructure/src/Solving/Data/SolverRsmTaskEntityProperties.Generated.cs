namespace Melmedex.Addins.Infrastructure.Solving.Data
{
   #region

   using System.CodeDom.Compiler;

   #endregion

   [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
   public static class SolverRsmTaskEntityProperties
   {
      public const string StandaloneStatusQuery = "StandaloneStatusQuery";
      public const string StandaloneResumeCommand = "StandaloneResumeCommand";
   }
}
