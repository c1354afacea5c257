namespace Melmedex.Addins.Infrastructure.Solving.Data
{
   #region

   using System.CodeDom.Compiler;

   #endregion

   [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
   public static class SolverTaskDataEntityProperties
   {
      public const string Solution = "Solution";
      public const string SandboxHook = "SandboxHook";
      public const string UseSolverExecutionController = "UseSolverExecutionController";
      public const string OriginalUpdateHostMachineName = "OriginalUpdateHostMachineName";
   }
}
