namespace Melmedex.Addins.Infrastructure.SystemCouplingDataTransfer.Participants.BaseClasses
{
   #region

   using System.CodeDom.Compiler;

   #endregion

   [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
   public static class SystemCouplingParticipantEntityProperties
   {
      public const string InternalName = "InternalName";
      public const string UnitSystem = "UnitSystem";
      public const string BaseUnits = "BaseUnits";
      public const string Times = "Times";
      public const string Steps = "Steps";
      public const string RegionReferences = "RegionReferences";
      public const string VariableReferences = "VariableReferences";
      public const string SupportsRestarts = "SupportsRestarts";
      public const string SolverName = "SolverName";
   }
}
