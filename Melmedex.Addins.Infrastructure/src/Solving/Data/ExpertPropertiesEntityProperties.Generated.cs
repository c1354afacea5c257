namespace Melmedex.Addins.Infrastructure.Solving.Data
{
   #region

   using System.CodeDom.Compiler;

   #endregion

   [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
   public static class ExpertPropertiesEntityProperties
   {
      public const string ImportantNote = "ImportantNote";
      public const string ExpertPropertiesString = "ExpertPropertiesString";
      public const string EnableDebug = "EnableDebug";
      public const string EnableValidation = "EnableValidation";
      public const string EnableTesting = "EnableTesting";
      public const string EnableErrorReporting = "EnableErrorReporting";
      public const string EnableWarningReporting = "EnableWarningReporting";
      public const string EnableInfoReporting = "EnableInfoReporting";
      public const string EnableFileBasedCommunication = "EnableFileBasedCommunication";
      public const string EnableSocketCommunication = "EnableSocketCommunication";
      public const string EnableFailureCauseReporting = "EnableFailureCauseReporting";
   }
}
