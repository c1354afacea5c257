using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.EngineeringData.Utilities.Locking;
using Melmedex.Utilities;
using System;
using System.Linq;
using System.CodeDom.Compiler;
using DM = Melmedex.Core.DataModel;
using Prj = Melmedex.Core.DataModel.ProjectSystem;
using EDAutomation = Melmedex.Core.Commands;
using EDCore = Melmedex.EngineeringData.Core;
using EDState = Melmedex.EngineeringData.State;
using EDData = Melmedex.EngineeringData.DataModel;
using EDLib = Melmedex.EngineeringData.Library;

namespace Melmedex.EngineeringData.Commands
{
    using Core = Melmedex.Core;
    /// <summary>
    /// Checks if an entity is suppressed.
    /// <para>
    /// <list>
    /// <listheader><term>Valid entities are:</term></listheader>
    /// <item><term>Material</term></item>
    /// <item><term>Material Property</term></item>
    /// <item><term>Material Property Data</term></item>
    /// </list>
    /// </para>
    /// </summary>
    [Query("IsEntitySuppressed", Exposure = Melmedex.Core.DataSpecs.ExposureLevel.Internal)]
    [DataEntityMethodForJournaling("Melmedex.EngineeringData.Commands.Addin:Engineering Data", "Material", "IsSuppressed")]
    [DataEntityMethodForJournaling("Melmedex.EngineeringData.Commands.Addin:Engineering Data", "MaterialProperty", "IsSuppressed")]
    [DataEntityMethodForJournaling("Melmedex.EngineeringData.Commands.Addin:Engineering Data", "MaterialPropertyData", "IsSuppressed")]
    public class IsEntitySuppressed : IQuery
    {
        /// <summary>
        /// <para>The entity to check for suppression.</para>
        /// </summary>
        [Parameter]
        public DataReference Entity;

        /// <summary>
        /// <para>Returns true if the entity is suppressed, false otherwise.</para>
        /// </summary>
        [Parameter(IsReturnValue = true)]
        public Output<bool> Suppressed;

        /// <summary>
        /// Writes the result only when the caller supplied an output, so nothing is evaluated or
        /// locked otherwise.
        /// </summary>
        public void Execute(IQueryContext context)
        {
            if(Suppressed != null)
            {
                // Holds a read lock on the entity's container while checking, and releases it on
                // exit even if the check throws.
                using (LockHelper.ContainerReadLock(context, Entity.Container))
                {
                    // The same check serves a material, a material property or property data; the
                    // final argument is passed as true.
                    Suppressed.Set(Util.IsEntitySuppressed(context, Entity, true));
                }
            }
        }
    }
}

namespace Melmedex.EngineeringData.Commands
{
    using Core = Melmedex.Core;
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class IsEntitySuppressedInvoker
    {
        /// <summary>
        /// Invokes the "IsEntitySuppressed" command asynchronously.
        /// </summary>
        /// <param name="context">The command's execution context.</param>
        /// <param name="Entity">The entity to evaluate.</param>
        /// <returns>An output from the command.</returns>
        public static EDAutomation.Output<System.Boolean> InvokeAsync(EDAutomation.IQueryContext context, Core.DataModel.DataReference Entity)
        {
            IsEntitySuppressedInvoker invoker = new IsEntitySuppressedInvoker();
            invoker.SetEntity(Entity);
            EDAutomation.Output<System.Boolean> _Suppressed_output = new EDAutomation.Output<System.Boolean>();
            invoker.SetSuppressed(_Suppressed_output);
            context.InvokeAsync(Name, invoker._args);
            return _Suppressed_output;
        }

        /// <summary>
        /// Invokes the "IsEntitySuppressed" command and waits until it completes.
        /// </summary>
        /// <param name="context">The command's execution context.</param>
        /// <param name="Entity">The entity to evaluate.</param>
        /// <returns>The value of the command output.</returns>
        public static System.Boolean InvokeAndWait(EDAutomation.IQueryContext context, Core.DataModel.DataReference Entity)
        {
            IsEntitySuppressedInvoker invoker = new IsEntitySuppressedInvoker();
            invoker.SetEntity(Entity);
            EDAutomation.Output<System.Boolean> _Suppressed_output = new EDAutomation.Output<System.Boolean>();
            invoker.SetSuppressed(_Suppressed_output);
            context.InvokeAsync(Name, invoker._args).Wait();
            return _Suppressed_output.Get();
        }

        public static IsEntitySuppressedInvoker Create()
        {
            return new IsEntitySuppressedInvoker();
        }

        public IsEntitySuppressedInvoker SetEntity(Core.DataModel.DataReference Entity)
        {
            _args["Entity"] = Entity;
            return this;
        }

        public IsEntitySuppressedInvoker SetSuppressed(EDAutomation.Output<System.Boolean> Suppressed)
        {
            _args["Suppressed"] = Suppressed;
            return this;
        }

        public void InvokeAndWait(EDAutomation.IQueryContext context)
        {
            context.InvokeAsync(IsEntitySuppressedInvoker.Name, _args).Wait();
        }

        public EDAutomation.CommandAsyncResult InvokeAsync(EDAutomation.IQueryContext context)
        {
            return context.InvokeAsync(Name, _args);
        }

        public static String Name = "IsEntitySuppressed";
        private EDAutomation.ArgumentDictionary _args = new EDAutomation.ArgumentDictionary();
    }
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class IsEntitySuppressedEntityReader
    {
        public const String TypeString = "IsEntitySuppressed";

        public IsEntitySuppressedEntityReader(Core.DataModel.DataReference entityReference, Core.DataModel.ProjectSystem.IReadDataModel project)
        {
            if (entityReference.Type != TypeString)
                throw new System.ArgumentException("entityReference", "Expected entity of type IsEntitySuppressed, got " + entityReference.DataIdentifier);

            _entity = entityReference;
            _project = project;
        }

        protected readonly Core.DataModel.DataReference _entity;
        private readonly Core.DataModel.ProjectSystem.IReadDataModel _project;
    }
}
