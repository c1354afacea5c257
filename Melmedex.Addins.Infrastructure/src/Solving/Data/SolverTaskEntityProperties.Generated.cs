namespace Melmedex.Addins.Infrastructure.Solving.Data
{
   #region

   using System.CodeDom.Compiler;

   #endregion

   [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
   public static class SolverTaskEntityProperties
   {
      public const string RunMode = "RunMode";
      public const string WorkingDirectory = "WorkingDirectory";
      public const string TaskId = "TaskId";
      public const string PersistedTaskData = "PersistedTaskData";
      public const string SolverTaskDataDataReference = "SolverTaskDataDataReference";
      public const string SolverState = "SolverState";
      public const string IsRunningAsPartOfDesignPointUpdateViaRsm = "IsRunningAsPartOfDesignPointUpdateViaRsm";
   }
}
