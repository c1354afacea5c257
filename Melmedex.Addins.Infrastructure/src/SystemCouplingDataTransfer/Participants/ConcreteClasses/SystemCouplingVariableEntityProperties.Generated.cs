namespace Melmedex.Addins.Infrastructure.SystemCouplingDataTransfer.Participants.ConcreteClasses
{
   #region

   using System.CodeDom.Compiler;

   #endregion

   [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
   public static class SystemCouplingVariableEntityProperties
   {
      public const string InternalName = "InternalName";
      public const string PhysicalType = "PhysicalType";
      public const string DataType = "DataType";
      public const string Exposure = "Exposure";
   }
}
