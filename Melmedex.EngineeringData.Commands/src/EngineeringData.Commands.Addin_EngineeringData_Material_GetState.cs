using System.ComponentModel;
using System.CodeDom.Compiler;

using Melmedex.Core.Commands;
using Melmedex.Core.ProgressMonitoring;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;

using Melmedex.EngineeringData.DataModel;
using Melmedex.EngineeringData.Core;
using Melmedex.EngineeringData.State;
using Melmedex.EngineeringData.Utilities.Locking;


namespace Melmedex.EngineeringData.Commands
{
   /// <summary>
   ///   <para>Obtains the enumerated state value of a given material.</para>
   ///   <para>This command optionally returns a human readable message.</para>
   /// </summary>
   /// <example>
   ///   <para>The following example creates a new Engineering Data system and queries
   ///     the default material, Structural Steel, for its state.
   ///   </para>
   ///   <code>
   ///     template = GetTemplate(TemplateName="EngData")
   ///     system = template.CreateSystem(Position="Default")
   ///     <para>
   ///     container = system.GetContainer(ComponentName="Engineering Data")
   ///     structuralSteel = container.GetMaterial(Name="Structural Steel")
   ///     state = structuralSteel.GetState()
   ///     </para>
   ///   </code>
   /// </example>
   [DataEntityMethodForJournaling("Melmedex.EngineeringData.Commands.Addin:Engineering Data", "Material", "GetState")]
   [Query("GetMaterialState", Exposure = Melmedex.Core.DataSpecs.ExposureLevel.Scripting)]
   public partial class GetMaterialState : IQuery
   {
      /// <para>A material from which to obtain state.</para>
      [Parameter]
      public DataReference Material;

      /// <para>An optional string containing the state message.</para>
      [Parameter(IsOptional = true)]
      public Output<string> Message;

      /// <para>An enumeration representing the state.</para>
      /// <list>
      ///   <listheader><term>Possible values:</term></listheader>
      ///   <item>
      ///     <term>UnderDefined</term>
      ///     <description>The material is missing data required to have a full definition.</description>
      ///   </item>
      ///   <item>
      ///     <term>Invalid</term>
      ///     <description>The material has an invalid combination of data.</description>
      ///   </item>
      ///   <item>
      ///     <term>Defined</term>
      ///     <description>The material is fully defined.</description>
      ///   </item>
      /// </list>
      [Parameter(IsReturnValue = true)]
      public Output<EnumState> State;

      public void Execute(IQueryContext context)
      {
         // Stays null only if the lookup throws, in which case neither output is set.
         IState state = null;
         // The state is read under the container's read lock, and only while it is held; the
         // results are copied out into the outputs after the lock is released.
         using (LockHelper.ContainerReadLock(context, Material.Container))
         {
            state = ValidationUtil.GetState(context, Material);
         }

         // Message is optional, so it may be null when the caller did not ask for it; it is only
         // set when bound.
         if (Message != null)
            Message.Set(state.Message);

         // The return value may also be unbound, so it is guarded the same way.
         if (State != null)
            State.Set(state.State);
      }

      /// <summary>
      /// Clears cached validation results for the whole container, so the next state query for any
      /// material in it is computed again rather than served from cache.
      /// </summary>
      public static void ResetState(IQueryContext context, DataContainerReference container)
      {
         ValidationUtil.CleanCachedValidationResults(context, container);
      }
   }
}
