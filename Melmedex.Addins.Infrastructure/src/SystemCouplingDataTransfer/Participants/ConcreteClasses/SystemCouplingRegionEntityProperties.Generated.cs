namespace Melmedex.Addins.Infrastructure.SystemCouplingDataTransfer.Participants.ConcreteClasses
{
   #region

   using System.CodeDom.Compiler;

   #endregion

   [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
   public static class SystemCouplingRegionEntityProperties
   {
      public const string InternalName = "InternalName";
      public const string Topology = "Topology";
      public const string OutputVariableNames = "OutputVariableNames";
      public const string InputVariableNames = "InputVariableNames";
   }
}
