namespace Melmedex.EngineeringData.Commands
{
    #region Using directives

    using System.CodeDom.Compiler;
    using System.Linq;
    using Melmedex.Core.Commands;
    using Melmedex.Core.DataModel;
    using Melmedex.Core.DataModel.ProjectSystem;
    using Melmedex.Core.DataSpecs;

    using EngineeringData;
    using EngineeringData.DataModel;
    #endregion

    /// <summary>
    /// <para>Deprecated version for OO journals.</para>
    /// </summary>
    [Command("ReadMaterialDeprecated", Exposure = ExposureLevel.Private)]
    [DataContainerMethodForJournaling("Melmedex.EngineeringData.Commands.Addin:Engineering Data", "ReadMaterial")]
    [DataContainerMethodForJournaling("ignore:Engineering Data Favorite Library", "ReadMaterial")]
    public partial class ReadMaterialDeprecated : ICommand
    {
        /// <summary>Add the new material to this container.</summary>
        [Parameter]
        public DataContainerReference TargetContainer;

        /// <summary>The name of the material to read from the Source.</summary>
        [Parameter]
        public string Name;

        /// <summary><para>The source which contains the requested material.</para></summary>
        [Parameter]
        public string Source;

        /// <summary><para><B>BETA</B>The company which published the data provider which can access the Source.</para></summary>
        [Parameter(IsOptional = true, Exposure = Melmedex.Core.DataSpecs.ExposureLevel.Private, Default = "MELMEDEX")]
        public string Company;

        /// <summary><para><B>BETA</B>The name of the data provider which is to be used to access the Source.</para></summary>
        [Parameter(IsOptional = true, Exposure = Melmedex.Core.DataSpecs.ExposureLevel.Private, Default = "Disk")]
        public string ProviderName;

        /// <summary>A DataReference for the material that was read.</summary>
        [Parameter(IsReturnValue = true, ReturnValueVariableName = "matl")]
        public Output<DataReference> Material;

        /// <summary>
        /// Executes this command.
        /// </summary>
        public void Execute(IFullContext context)
        {
            // The work is handed to the current ReadMaterial command so replayed journals follow
            // its path; this command adds no checks of its own. Company and ProviderName pass
            // through as given, so when a journal omits them the parameter defaults "MELMEDEX" and
            // "Disk" pick the provider used to reach Source.
            DataReference material = ReadMaterialInvoker.InvokeAndWait(context, TargetContainer, Name, Source, Company, ProviderName);
            // The reference goes into the Material output so the journal can bind it to the "matl"
            // return variable; whatever ReadMaterial returns is passed on unchanged.
            this.Material.Set(material);
        }
    }
}
