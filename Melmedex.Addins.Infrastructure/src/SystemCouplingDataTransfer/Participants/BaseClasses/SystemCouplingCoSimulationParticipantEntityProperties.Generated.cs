namespace Melmedex.Addins.Infrastructure.SystemCouplingDataTransfer.Participants.BaseClasses
{
   #region

   using System.CodeDom.Compiler;

   #endregion

   [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
   public static class SystemCouplingCoSimulationParticipantEntityProperties
   {
      public const string CouplingIterationsSupported = "CouplingIterationsSupported";
   }
}
