using System;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.EngineeringData.Core;
using Melmedex.EngineeringData.DataModel;
using Melmedex.EngineeringData.Material;
using Melmedex.EngineeringData.Utilities.Locking;

namespace Melmedex.EngineeringData.Commands
{
    /// <summary>
    /// <para>Set option for an "Option" variable</para>
    /// </summary>
    [Command("SetOption", Exposure = Melmedex.Core.DataSpecs.ExposureLevel.Internal)]
    [Melmedex.Core.DataModel.DataEntityMethodForJournalingAttribute("Melmedex.EngineeringData.Commands.Addin:Engineering Data", "Material", "SetOption")]
    public partial class SetOption
    {
        /// <summary>
        /// <para>Option Variable</para>
        /// </summary>
        [Parameter]
        public DataReference DrVaraible;
        /// <summary>
        /// Option to set
        /// </summary>
        [Parameter]
        public string OptionName;
        /// <summary>
        /// Value for option
        /// </summary>
        [Parameter]
        public string OptionValue;

        /// <summary>
        /// This function executes the command. All the commands to be executed are part of this method.
        /// </summary>
        /// <param name="context">Context is where the command needs to be executed.</param>
        public void Execute(IFullContext context)
        {
            // The write lock covers the whole read-check-change sequence on the variable's
            // container, so no other writer can alter the qualifiers between lookup and update.
            using (LockHelper.ContainerWriteLock(context, DrVaraible.Container))
            {
                DoSetOption(context, DrVaraible, OptionName, OptionValue);
            }
        }

        internal static void DoSetOption(IFullContext context, Melmedex.Core.DataModel.DataReference drVariable, string qualifierName, string qualifierValue)
        {
            // TryBind returns null for a reference of another type, which is turned into an
            // ArgumentException instead of a cast failure.
            Melmedex.EngineeringData.Material.OptionsVariableClass optionVariable = context.Project.TryBind<Melmedex.EngineeringData.Material.OptionsVariableClass>(drVariable);
            if (optionVariable == null)
            {
                throw new ArgumentException("Variable must be of type OptionsVariableClass");
            }

            // An unknown name, or a qualifier that is not a QualifierClass, fails here before
            // anything is changed.
            QualifierClass qf = optionVariable.GetQualifierByName(qualifierName) as QualifierClass;
            if (qf == null)
            {
                throw new ArgumentException("Variable does not contain qualifier");
            }

            optionVariable.ChangeQualifier(qf.Name, qualifierValue);

            // Raise the data-modified notification only after ChangeQualifier succeeds, so
            // observers never hear of a change that threw. The notification is raised through the
            // ambient CurrentContext project rather than the passed context, with
            // IsUnderlyingDataModified set to false.
            CurrentContext.AsQueryContext.Project.Bind<VariableDataObject>(drVariable).VariableDataObject_DataModified(null, new DataModifiedEventArgs((string)null, (DataModifiedEventArgs)null, false) { IsUnderlyingDataModified = false });
        }
    }
}
