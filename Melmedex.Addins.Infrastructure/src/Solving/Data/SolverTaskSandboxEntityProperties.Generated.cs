namespace Melmedex.Addins.Infrastructure.Solving.Data
{
   #region

   using System.CodeDom.Compiler;

   #endregion

   [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
   public static class SolverTaskSandboxEntityProperties
   {
      public const string DataReferenceForSandboxedObject = "DataReferenceForSandboxedObject";
      public const string WorkingDirectory = "WorkingDirectory";
      public const string InputStorageCollection = "InputStorageCollection";
      public const string OutputStorageCollection = "OutputStorageCollection";
      public const string OutputExclusionStorageCollection = "OutputExclusionStorageCollection";
      public const string SynchronizeStorageCollection = "SynchronizeStorageCollection";
      public const string SandboxMode = "SandboxMode";
      public const string CurrentState = "CurrentState";
   }
}
