using System;
using Melmedex.Core.Commands;
using Melmedex.Core.DataSpecs;
using Melmedex.EngineeringData.Utilities;
using Melmedex.EngineeringData.DataProvider;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.EngineeringData.Commands
{
    /// <summary>
    /// <para>Adds an item, to the list of items, that will be added to new projects by default.</para>
    /// <para>The item must be a favorite before it can be added to project defaults.</para>
    /// <para><seealso cref="Melmedex.EngineeringData.Commands.AddToFavorite">Add To Favorites</seealso></para>
    /// </summary>
    /// <example>
    /// <para>The following example shows how to add a material named Concrete to the project defaults.</para>
    /// <code>
    /// installDir = r"C:\Program Files\MELMEDEX Inc\v121"
    /// EngData.AddToProjectDefaults(Name="Concrete",
    ///     Source=installDir+r"\Addins\EngineeringData\Samples\General_Materials.xml"
    ///     ItemType="Material")
    /// </code>
    /// </example>
    [Command("AddToProjectDefaults", Exposure = ExposureLevel.Public)]
    [DataContainerMethodForJournaling("Melmedex.EngineeringData.Commands.Addin:Engineering Data", "AddToProjectDefaults")]
    public  class AddToProjectDefaults : ICommand, IUndoRedo
    {
        /// <summary>
        /// <para>The name of the item to add.</para>
        /// </summary>
        [Parameter]
        public string Name;

        /// <summary>
        /// <para>The source of material to be added to the project defaults.</para>
        /// </summary>
        [Parameter]
        public string Source;

        /// <summary>
        /// <para><B>BETA</B>The company which published the data provider which can access the Source.</para>
        /// </summary>
        [Parameter(IsOptional = true, Default = "MELMEDEX", Exposure = ExposureLevel.Beta)]
        public string Company;

        /// <summary>
        /// <para><B>BETA</B>The name of the data provider which is to be used to access the Source.</para>
        /// </summary>
        [Parameter(IsOptional = true, Default = "Disk", Exposure = ExposureLevel.Beta)]
        public string ProviderName;

        /// <summary>
        /// <para>The EngineeringDataType of the item.  This can be Material, Load, or BeamSection.</para>
        /// </summary>
        [Parameter(IsOptional = true, Default = "Material")]
        public string ItemType = EngineeringDataType.Material.ToString();


        private ItemRecord newDefault;
        private ItemRecord priorDefault;
        private bool itemAdded;
        private bool wasDefault;

        /// <summary>
        /// Command execution
        /// </summary>
        public void Execute(IFullContext context)
        {
            if (string.IsNullOrEmpty(this.Source) || string.IsNullOrEmpty(this.Name))
                throw new System.ArgumentException(Locale.MustBeSavedFirst(Name));

            string dSourceStr = Util.GetDataSourceStringFromCommandParameters(this.Source, this.Company, this.ProviderName);

            if (ItemType == EngineeringDataType.Material.ToString())
            {
                System.String format = DataProviderManager.GetFormat(dSourceStr, EngineeringDataType.Material);

                this.priorDefault = Addin.Favorite.GetDefaultItem(EngineeringDataType.Material);
                this.DoSetAsDefault(context, dSourceStr, format, EngineeringDataType.Material);
            }
            else if (ItemType == EngineeringDataType.Load.ToString())
            {
                this.priorDefault = Addin.Favorite.GetDefaultItem(EngineeringDataType.Load);
                this.DoSetAsDefault(context, dSourceStr, "", EngineeringDataType.Load);
            }
            else if (ItemType == EngineeringDataType.BeamSection.ToString())
            {
                this.priorDefault = Addin.Favorite.GetDefaultItem(EngineeringDataType.BeamSection);
                this.DoSetAsDefault(context, dSourceStr, "", EngineeringDataType.BeamSection);
            }
        }

        /// <summary>
        /// Checks to see if the item is in the favorites list and adds it if it is not.
        /// </summary>
        private void DoSetAsDefault(IFullContext context, string dSourceStr,
            string format, EngineeringDataType type)
        {
            if (!Addin.Favorite.HasItem(dSourceStr, format, Name, type))
            {
                newDefault = Addin.Favorite.AddItem(dSourceStr, format, Name, type);
                itemAdded = true;
            }
            else
            {
                newDefault = Addin.Favorite.GetItem(dSourceStr, format, Name, type);
                itemAdded = false;
            }

            if (newDefault != null)
            {
                wasDefault = newDefault.IsDefault;
                newDefault.IsDefault = true;

                context.EventManager.PublishAndWait(new EDAStandardDataEvent("EngineeringData:FavoriteChanged", "EngineeringData", Addin.Favorite.ContainerReference));
            }
        }

        #region IUndoRedo Members

        /// <summary>
        /// Command re-execution
        /// </summary>
        public void Redo(IFullContext context)
        {
            this.Execute(context);
        }

        /// <summary>
        /// Command undo
        /// </summary>
        public void Undo(IFullContext context)
        {
            if (!this.wasDefault)
                this.newDefault.IsDefault = false;

            if (this.itemAdded)
                Addin.Favorite.RemoveItem(this.newDefault.Source, this.newDefault.Name, this.newDefault.ItemType);

            if (this.newDefault != this.priorDefault)
            {
                context.EventManager.PublishAndWait(new EDAStandardDataEvent("EngineeringData:FavoriteChanged", "EngineeringData", Addin.Favorite.ContainerReference));
            }
        }

        #endregion

        #region Command Invocation APIs

        /// <summary>
        /// <para>Run the command asynchronously.  This call will return immediately.</para>
        /// </summary>
        /// <param name="context"> Specify the context. The context must be compatible with AddToProjectDefaults's required context, protected.</param>
        /// <param name="Name"> Specify the argument to pass to the command. The argument must be a System.String.<para>The name of the item to add.</para></param>
        /// <param name="Source"> Specify the argument to pass to the command. The argument must be a System.String.<para>The source of material to be added to the project defaults.</para></param>
        /// <param name="Company"> Specify the argument to pass to the command. The argument must be a System.String.<para><B>BETA</B>The company which published the data provider which can access the Source.</para></param>
        /// <param name="ProviderName"> Specify the argument to pass to the command. The argument must be a System.String.<para><B>BETA</B>The name of the data provider which is to be used to access the Source.</para></param>
        /// <param name="ItemType"> Specify the argument to pass to the command. The argument must be a System.String.<para>The EngineeringDataType of the item.  This can be Material, Load, or BeamSection.</para></param>
        /// <returns>The handle to the presumptive command result. The handle can be used to poll for the result, or correlate the execution with an eventual event.</returns>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync( Melmedex.Core.Commands.IProtectedContext context,
            string Name,
            string Source,
            string Company,
            string ProviderName,
            string ItemType)
        {
            AddToProjectDefaults invoker = new AddToProjectDefaults();
            invoker.SetName(Name).SetSource(Source).SetCompany(Company).SetProviderName(ProviderName).SetItemType(ItemType);
            return context.InvokeAsync(invoker);
        }

        /// <summary>
        /// <para>Run the command synchronously. This call will not return until the command has completed. All exceptions will be propagated to the calling context.</para>
        /// </summary>
        /// <param name="context"> Specify the context. The context must be compatible with AddToProjectDefaults's required context, protected.</param>
        /// <param name="Name"> Specify the argument to pass to the command. The argument must be a System.String.<para>The name of the item to add.</para></param>
        /// <param name="Source"> Specify the argument to pass to the command. The argument must be a System.String.<para>The source of material to be added to the project defaults.</para></param>
        /// <param name="Company"> Specify the argument to pass to the command. The argument must be a System.String.<para><B>BETA</B>The company which published the data provider which can access the Source.</para></param>
        /// <param name="ProviderName"> Specify the argument to pass to the command. The argument must be a System.String.<para><B>BETA</B>The name of the data provider which is to be used to access the Source.</para></param>
        /// <param name="ItemType"> Specify the argument to pass to the command. The argument must be a System.String.<para>The EngineeringDataType of the item.  This can be Material, Load, or BeamSection.</para></param>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait( Melmedex.Core.Commands.IProtectedContext context,
            string Name,
            string Source,
            string Company,
            string ProviderName,
            string ItemType)
        {
            AddToProjectDefaults invoker = new AddToProjectDefaults();
            invoker.SetName(Name).SetSource(Source).SetCompany(Company).SetProviderName(ProviderName).SetItemType(ItemType);
            context.InvokeAsync(new Melmedex.Core.Commands.InvokeConfiguration() {WillBeWaitedFor = true}, invoker).Wait();
        }

        /// <summary>
        /// <para>Run the command asynchronously.  This call will return immediately.</para>
        /// </summary>
        /// <param name="context"> Specify the context. The context must be compatible with AddToProjectDefaults's required context, protected.</param>
        /// <param name="progressMonitor"> The progress monitor associated with this command.  The command will query the progress monitor for abort requests,
        /// and report progress status messages.</param>
        /// <param name="Name"> Specify the argument to pass to the command. The argument must be a System.String.<para>The name of the item to add.</para></param>
        /// <param name="Source"> Specify the argument to pass to the command. The argument must be a System.String.<para>The source of material to be added to the project defaults.</para></param>
        /// <param name="Company"> Specify the argument to pass to the command. The argument must be a System.String.<para><B>BETA</B>The company which published the data provider which can access the Source.</para></param>
        /// <param name="ProviderName"> Specify the argument to pass to the command. The argument must be a System.String.<para><B>BETA</B>The name of the data provider which is to be used to access the Source.</para></param>
        /// <param name="ItemType"> Specify the argument to pass to the command. The argument must be a System.String.<para>The EngineeringDataType of the item.  This can be Material, Load, or BeamSection.</para></param>
        /// <returns>The handle to the presumptive command result. The handle can be used to poll for the result, or correlate the execution with an eventual event.</returns>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync( Melmedex.Core.Commands.IProtectedContext context,
            Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor,
            string Name,
            string Source,
            string Company,
            string ProviderName,
            string ItemType)
        {
            AddToProjectDefaults invoker = new AddToProjectDefaults();
            invoker.SetName(Name).SetSource(Source).SetCompany(Company).SetProviderName(ProviderName).SetItemType(ItemType);
            return context.InvokeAsync(progressMonitor, invoker);
        }

        /// <summary>
        /// <para>Run the command synchronously. This call will not return until the command has completed. All exceptions will be propagated to the calling context.</para>
        /// </summary>
        /// <param name="context"> Specify the context. The context must be compatible with AddToProjectDefaults's required context, protected.</param>
        /// <param name="progressMonitor"> The progress monitor associated with this command.  The command will query the progress monitor for abort requests,
        /// and report progress status messages.</param>
        /// <param name="Name"> Specify the argument to pass to the command. The argument must be a System.String.<para>The name of the item to add.</para></param>
        /// <param name="Source"> Specify the argument to pass to the command. The argument must be a System.String.<para>The source of material to be added to the project defaults.</para></param>
        /// <param name="Company"> Specify the argument to pass to the command. The argument must be a System.String.<para><B>BETA</B>The company which published the data provider which can access the Source.</para></param>
        /// <param name="ProviderName"> Specify the argument to pass to the command. The argument must be a System.String.<para><B>BETA</B>The name of the data provider which is to be used to access the Source.</para></param>
        /// <param name="ItemType"> Specify the argument to pass to the command. The argument must be a System.String.<para>The EngineeringDataType of the item.  This can be Material, Load, or BeamSection.</para></param>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait( Melmedex.Core.Commands.IProtectedContext context,
            Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor,
            string Name,
            string Source,
            string Company,
            string ProviderName,
            string ItemType)
        {
            AddToProjectDefaults invoker = new AddToProjectDefaults();
            invoker.SetName(Name).SetSource(Source).SetCompany(Company).SetProviderName(ProviderName).SetItemType(ItemType);
            context.InvokeAsync(new Melmedex.Core.Commands.InvokeConfiguration() {WillBeWaitedFor = true,ProgressMonitor=progressMonitor}, invoker).Wait();
        }

        /// <summary>
        /// <para>Run the command asynchronously.  This call will return immediately.</para>
        /// </summary>
        /// <param name="context"> Specify the context. The context must be compatible with AddToProjectDefaults's required context, protected.</param>
        /// <param name="invokeConfiguration"> Specifies configuration options for executing the command. See <see cref="Melmedex.Core.Commands.InvokeConfiguration"/> for more information.
        /// <para><seealso cref="Melmedex.Core.Commands.InvokeConfiguration"/></para></param>
        /// <param name="Name"> Specify the argument to pass to the command. The argument must be a System.String.<para>The name of the item to add.</para></param>
        /// <param name="Source"> Specify the argument to pass to the command. The argument must be a System.String.<para>The source of material to be added to the project defaults.</para></param>
        /// <param name="Company"> Specify the argument to pass to the command. The argument must be a System.String.<para><B>BETA</B>The company which published the data provider which can access the Source.</para></param>
        /// <param name="ProviderName"> Specify the argument to pass to the command. The argument must be a System.String.<para><B>BETA</B>The name of the data provider which is to be used to access the Source.</para></param>
        /// <param name="ItemType"> Specify the argument to pass to the command. The argument must be a System.String.<para>The EngineeringDataType of the item.  This can be Material, Load, or BeamSection.</para></param>
        /// <returns>The handle to the presumptive command result. The handle can be used to poll for the result, or correlate the execution with an eventual event.</returns>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync( Melmedex.Core.Commands.IProtectedContext context,
            Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration,
            string Name,
            string Source,
            string Company,
            string ProviderName,
            string ItemType)
        {
            AddToProjectDefaults invoker = new AddToProjectDefaults();
            invoker.SetName(Name).SetSource(Source).SetCompany(Company).SetProviderName(ProviderName).SetItemType(ItemType);
            return context.InvokeAsync(invokeConfiguration, invoker);
        }

        /// <summary>
        /// <para>Run the command synchronously. This call will not return until the command has completed. All exceptions will be propagated to the calling context.</para>
        /// </summary>
        /// <param name="context"> Specify the context. The context must be compatible with AddToProjectDefaults's required context, protected.</param>
        /// <param name="invokeConfiguration"> Specifies configuration options for executing the command. See <see cref="Melmedex.Core.Commands.InvokeConfiguration"/> for more information.
        /// <para><seealso cref="Melmedex.Core.Commands.InvokeConfiguration"/></para></param>
        /// <param name="Name"> Specify the argument to pass to the command. The argument must be a System.String.<para>The name of the item to add.</para></param>
        /// <param name="Source"> Specify the argument to pass to the command. The argument must be a System.String.<para>The source of material to be added to the project defaults.</para></param>
        /// <param name="Company"> Specify the argument to pass to the command. The argument must be a System.String.<para><B>BETA</B>The company which published the data provider which can access the Source.</para></param>
        /// <param name="ProviderName"> Specify the argument to pass to the command. The argument must be a System.String.<para><B>BETA</B>The name of the data provider which is to be used to access the Source.</para></param>
        /// <param name="ItemType"> Specify the argument to pass to the command. The argument must be a System.String.<para>The EngineeringDataType of the item.  This can be Material, Load, or BeamSection.</para></param>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait( Melmedex.Core.Commands.IProtectedContext context,
            Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration,
            string Name,
            string Source,
            string Company,
            string ProviderName,
            string ItemType)
        {
            AddToProjectDefaults invoker = new AddToProjectDefaults();
            invoker.SetName(Name).SetSource(Source).SetCompany(Company).SetProviderName(ProviderName).SetItemType(ItemType);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            context.InvokeAsync(invokeConfiguration, invoker).Wait();
        }

        /// <summary>
        /// <para>Run the command asynchronously.  This call will return immediately.</para>
        /// </summary>
        /// <param name="Name"> Specify the argument to pass to the command. The argument must be a System.String.<para>The name of the item to add.</para></param>
        /// <param name="Source"> Specify the argument to pass to the command. The argument must be a System.String.<para>The source of material to be added to the project defaults.</para></param>
        /// <param name="Company"> Specify the argument to pass to the command. The argument must be a System.String.<para><B>BETA</B>The company which published the data provider which can access the Source.</para></param>
        /// <param name="ProviderName"> Specify the argument to pass to the command. The argument must be a System.String.<para><B>BETA</B>The name of the data provider which is to be used to access the Source.</para></param>
        /// <param name="ItemType"> Specify the argument to pass to the command. The argument must be a System.String.<para>The EngineeringDataType of the item.  This can be Material, Load, or BeamSection.</para></param>
        /// <returns>The handle to the presumptive command result. The handle can be used to poll for the result, or correlate the execution with an eventual event.</returns>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync( string Name,
            string Source,
            string Company,
            string ProviderName,
            string ItemType)
        {
            AddToProjectDefaults invoker = new AddToProjectDefaults();
            invoker.SetName(Name).SetSource(Source).SetCompany(Company).SetProviderName(ProviderName).SetItemType(ItemType);
            return Melmedex.Core.Commands.CurrentContext.AsCommandContext.InvokeAsync(invoker);
        }

        /// <summary>
        /// <para>Run the command synchronously. This call will not return until the command has completed. All exceptions will be propagated to the calling context.</para>
        /// </summary>
        /// <param name="Name"> Specify the argument to pass to the command. The argument must be a System.String.<para>The name of the item to add.</para></param>
        /// <param name="Source"> Specify the argument to pass to the command. The argument must be a System.String.<para>The source of material to be added to the project defaults.</para></param>
        /// <param name="Company"> Specify the argument to pass to the command. The argument must be a System.String.<para><B>BETA</B>The company which published the data provider which can access the Source.</para></param>
        /// <param name="ProviderName"> Specify the argument to pass to the command. The argument must be a System.String.<para><B>BETA</B>The name of the data provider which is to be used to access the Source.</para></param>
        /// <param name="ItemType"> Specify the argument to pass to the command. The argument must be a System.String.<para>The EngineeringDataType of the item.  This can be Material, Load, or BeamSection.</para></param>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait( string Name,
            string Source,
            string Company,
            string ProviderName,
            string ItemType)
        {
            AddToProjectDefaults invoker = new AddToProjectDefaults();
            invoker.SetName(Name).SetSource(Source).SetCompany(Company).SetProviderName(ProviderName).SetItemType(ItemType);
            Melmedex.Core.Commands.CurrentContext.AsCommandContext.InvokeAsync(new Melmedex.Core.Commands.InvokeConfiguration() {WillBeWaitedFor = true}, invoker).Wait();
        }

        /// <summary>
        /// <para>Run the command asynchronously.  This call will return immediately.</para>
        /// </summary>
        /// <param name="invokeConfiguration"> Specifies configuration options for executing the command. See <see cref="Melmedex.Core.Commands.InvokeConfiguration"/> for more information.
        /// <para><seealso cref="Melmedex.Core.Commands.InvokeConfiguration"/></para></param>
        /// <param name="Name"> Specify the argument to pass to the command. The argument must be a System.String.<para>The name of the item to add.</para></param>
        /// <param name="Source"> Specify the argument to pass to the command. The argument must be a System.String.<para>The source of material to be added to the project defaults.</para></param>
        /// <param name="Company"> Specify the argument to pass to the command. The argument must be a System.String.<para><B>BETA</B>The company which published the data provider which can access the Source.</para></param>
        /// <param name="ProviderName"> Specify the argument to pass to the command. The argument must be a System.String.<para><B>BETA</B>The name of the data provider which is to be used to access the Source.</para></param>
        /// <param name="ItemType"> Specify the argument to pass to the command. The argument must be a System.String.<para>The EngineeringDataType of the item.  This can be Material, Load, or BeamSection.</para></param>
        /// <returns>The handle to the presumptive command result. The handle can be used to poll for the result, or correlate the execution with an eventual event.</returns>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync( Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration,
            string Name,
            string Source,
            string Company,
            string ProviderName,
            string ItemType)
        {
            AddToProjectDefaults invoker = new AddToProjectDefaults();
            invoker.SetName(Name).SetSource(Source).SetCompany(Company).SetProviderName(ProviderName).SetItemType(ItemType);
            return Melmedex.Core.Commands.CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, invoker);
        }

        /// <summary>
        /// <para>Run the command synchronously. This call will not return until the command has completed. All exceptions will be propagated to the calling context.</para>
        /// </summary>
        /// <param name="invokeConfiguration"> Specifies configuration options for executing the command. See <see cref="Melmedex.Core.Commands.InvokeConfiguration"/> for more information.
        /// <para><seealso cref="Melmedex.Core.Commands.InvokeConfiguration"/></para></param>
        /// <param name="Name"> Specify the argument to pass to the command. The argument must be a System.String.<para>The name of the item to add.</para></param>
        /// <param name="Source"> Specify the argument to pass to the command. The argument must be a System.String.<para>The source of material to be added to the project defaults.</para></param>
        /// <param name="Company"> Specify the argument to pass to the command. The argument must be a System.String.<para><B>BETA</B>The company which published the data provider which can access the Source.</para></param>
        /// <param name="ProviderName"> Specify the argument to pass to the command. The argument must be a System.String.<para><B>BETA</B>The name of the data provider which is to be used to access the Source.</para></param>
        /// <param name="ItemType"> Specify the argument to pass to the command. The argument must be a System.String.<para>The EngineeringDataType of the item.  This can be Material, Load, or BeamSection.</para></param>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait( Melmedex.Core.Commands.InvokeConfiguration invokeConfiguration,
            string Name,
            string Source,
            string Company,
            string ProviderName,
            string ItemType)
        {
            AddToProjectDefaults invoker = new AddToProjectDefaults();
            invoker.SetName(Name).SetSource(Source).SetCompany(Company).SetProviderName(ProviderName).SetItemType(ItemType);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            Melmedex.Core.Commands.CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, invoker).Wait();
        }

        #endregion

        #region Properties and CreateMethods

        /// <summary>
        /// <para>Creates an instance of the command</para>
        /// </summary>
        /// <returns>The created instance of AddToProjectDefaults</returns>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static AddToProjectDefaults Create()
        {
            return new AddToProjectDefaults();
        }

        /// <summary>
        /// <para>Creates an instance of the command with the specified arguments</para>
        /// </summary>
        /// <param name="Name">The name of the item to add.</param>
        /// <param name="Source">The source of material to be added to the project defaults.</param>
        /// <returns>The created instance of AddToProjectDefaults.</returns>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static AddToProjectDefaults Create(
            string Name,
            string Source)
        {
            AddToProjectDefaults created = new AddToProjectDefaults();
            created.SetName(Name);
            created.SetSource(Source);
            return created;
        }

        /// <summary>
        /// <para>Creates an instance of the command with the specified arguments</para>
        /// </summary>
        /// <param name="Name">The name of the item to add.</param>
        /// <param name="Source">The source of material to be added to the project defaults.</param>
        /// <param name="Company"><B>BETA</B>The company which published the data provider which can access the Source.</param>
        /// <param name="ProviderName"><B>BETA</B>The name of the data provider which is to be used to access the Source.</param>
        /// <param name="ItemType">The EngineeringDataType of the item.  This can be Material, Load, or BeamSection.</param>
        /// <returns>The created instance of AddToProjectDefaults.</returns>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static AddToProjectDefaults Create(
            string Name,
            string Source,
            string Company,
            string ProviderName,
            string ItemType)
        {
            AddToProjectDefaults created = new AddToProjectDefaults();
            created.SetName(Name);
            created.SetSource(Source);
            created.SetCompany(Company);
            created.SetProviderName(ProviderName);
            created.SetItemType(ItemType);
            return created;
        }

        /// <summary>
        /// <para>Property accessor for the Name argument</para>
        /// </summary>
        /// <param name="new_Name">The value to set it to</param>
        /// <returns>The same instance to allow chaining for assigning arguments</returns>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public AddToProjectDefaults SetName(string new_Name)
        {
            Name = new_Name;
            _arguments_.Add("Name");
            return this;
        }

        /// <summary>
        /// <para>Property accessor for the Source argument</para>
        /// </summary>
        /// <param name="new_Source">The value to set it to</param>
        /// <returns>The same instance to allow chaining for assigning arguments</returns>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public AddToProjectDefaults SetSource(string new_Source)
        {
            Source = new_Source;
            _arguments_.Add("Source");
            return this;
        }

        /// <summary>
        /// <para>Property accessor for the Company argument</para>
        /// </summary>
        /// <param name="new_Company">The value to set it to</param>
        /// <returns>The same instance to allow chaining for assigning arguments</returns>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public AddToProjectDefaults SetCompany(string new_Company)
        {
            Company = new_Company;
            _arguments_.Add("Company");
            return this;
        }

        /// <summary>
        /// <para>Property accessor for the ProviderName argument</para>
        /// </summary>
        /// <param name="new_ProviderName">The value to set it to</param>
        /// <returns>The same instance to allow chaining for assigning arguments</returns>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public AddToProjectDefaults SetProviderName(string new_ProviderName)
        {
            ProviderName = new_ProviderName;
            _arguments_.Add("ProviderName");
            return this;
        }

        /// <summary>
        /// <para>Property accessor for the ItemType argument</para>
        /// </summary>
        /// <param name="new_ItemType">The value to set it to</param>
        /// <returns>The same instance to allow chaining for assigning arguments</returns>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public AddToProjectDefaults SetItemType(string new_ItemType)
        {
            ItemType = new_ItemType;
            _arguments_.Add("ItemType");
            return this;
        }

        #endregion

        #region Asynchronous Execution Support

        /// <summary>
        /// <para>Run the command synchronously using the current invocation context</para>
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public void InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context)
        {
            context.InvokeAsync(this).Wait();
        }

        /// <summary>
        /// <para>Run the command asynchronously using the current invocation context</para>
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public CommandAsyncResult InvokeAsync(Melmedex.Core.Commands.IProtectedContext context)
        {
            return context.InvokeAsync(this);
        }

        /// <summary>
        /// <para>Run the command synchronously using the current invocation context using the given progress monitor</para>
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public void InvokeAndWait(Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, Melmedex.Core.Commands.IProtectedContext context)
        {
            context.InvokeAsync(progressMonitor, this).Wait();
        }

        /// <summary>
        /// <para>Run the command asynchronously using the current invocation context using the given progress monitor</para>
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public CommandAsyncResult InvokeAsync(Melmedex.Core.ProgressMonitoring.IProgressMonitor progressMonitor, Melmedex.Core.Commands.IProtectedContext context)
        {
            return context.InvokeAsync(progressMonitor, this);
        }

        #endregion

        /// <summary>
        /// <para>Get or set the names of the arguments explicitly specified for this instance</para>
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public System.Collections.Generic.IEnumerable<string> _SpecifiedArguments_
        {
            get { return _argumentsList_; }
            set { _argumentsList_ = new System.Collections.Generic.List<string>(value); }
        }

        /// <summary>
        /// <para>Get the documentation associated with parameter paramName</para>
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public static string _GetDocumentation_(string paramName)
        {
            if (paramName.Length == 0) {
                return "<summary>\r\n <para>Adds an item, to the list of items, that will be added to new projects by default.</para>\r\n <para>The item must be a favorite before it can be added to project defaults.</para>\r\n <para><seealso cref=\"Melmedex.EngineeringData.Commands.AddToFavorite\">Add To Favorites</seealso></para>\r\n </summary>\r\n <example>\r\n <para>The following example shows how to add a material named Concrete to the project defaults.</para>\r\n <code>\r\n installDir = r\"C:\\Program Files\\MELMEDEX Inc\\v121\"\r\n EngData.AddToProjectDefaults(Name=\"Concrete\",\r\n     Source=installDir+r\"\\Addins\\EngineeringData\\Samples\\General_Materials.xml\"\r\n     ItemType=\"Material\")\r\n </code>\r\n </example>";
            }
            if (paramName == "Name") {
                return "<para>The name of the item to add.</para>";
            }
            if (paramName == "Source") {
                return "<para>The source of material to be added to the project defaults.</para>";
            }
            if (paramName == "Company") {
                return "<para><B>BETA</B>The company which published the data provider which can access the Source.</para>";
            }
            if (paramName == "ProviderName") {
                return "<para><B>BETA</B>The name of the data provider which is to be used to access the Source.</para>";
            }
            if (paramName == "ItemType") {
                return "<para>The EngineeringDataType of the item.  This can be Material, Load, or BeamSection.</para>";
            }
        // This function is generated in order for tooling to be able to
        // display documentation for custom commands.
            return null;
        }

        #region Private

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        public bool _IsArgListProcessed_ = false;
        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        private System.Collections.Generic.List<string> _argumentsList_ = null;

        [System.CodeDom.Compiler.GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
        private System.Collections.Generic.List<string> _arguments_
        {
	        get { return _argumentsList_ ?? (_argumentsList_ = new System.Collections.Generic.List<string>()); }
        }

        #endregion
    }
}
