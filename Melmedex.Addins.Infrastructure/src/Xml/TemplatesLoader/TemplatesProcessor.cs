namespace Melmedex.Addins.Infrastructure.Xml.TemplatesLoader
{
#region using directives

    using System.Diagnostics;

    using Melmedex.Addins.Infrastructure.Xml.TemplatesLoader.Detail;
    using Melmedex.Core.Addins;
    using System.Reflection;
    using System.Runtime.CompilerServices;
#endregion

    /// <summary>
    /// Loads templates from a template.xml file.
    /// This class complements the TemplatesData class which provides the
    /// runtime data structures for validating the SystemTemplate definitions.
    /// </summary>
    public static class TemplatesProcessor
    {
        /// <summary>
        /// Register a template definition from an xml string.
        /// </summary>
        /// <param name="context">Contains the repositories to which the definitions
        /// corresponding to the templates should be added.</param>
        /// <param name="templatesData">The data defining the templates being registered</param>
        /// <param name="fileName">Name of the file that should be loaded.</param>
        public static void RegisterTemplate(AddinLoadContext context,
            TemplatesData templatesData,
            string fileName)
        {
            // The systems are read before Resume so the set held before this file is loaded can be
            // passed to RegisterTemplates.
            var systems = templatesData.Systems;
            // Schema validation is always off on this path, unlike the public Load methods that
            // default to validating.
            templatesData.Resume(fileName, false);
            // No predicate is passed, so every template is registered under the given systems.
            templatesData.RegisterTemplates(context.TemplateRepository, null, systems);
        }

        /// <summary>
        /// Unregisters the template definition from template repository.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="templatesData">The templates data.</param>
        /// <param name="templateName">Name of the template.</param>
        public static void UnregisterTemplate(AddinLoadContext context, TemplatesData templatesData, string templateName)
        {
            // Only the named template is removed; the TemplatesData instance itself stays usable
            // for later registration.
            templatesData.UnregisterTemplate(context.TemplateRepository, templateName);
        }

        /// <summary>
        /// Processes the xml string to create class structures to represent the template xml
        /// file.
        /// </summary>
        /// <param name="context">Contains the repositories to which the definitions
        /// corresponding to the templates should be added.</param>
        /// <param name="fileName">Name of the file that should be loaded.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static TemplatesData LoadAndRegisterTemplatesFromFile(AddinLoadContext context, string fileName)
        {
            // NoInlining keeps this frame on the stack so GetCallingAssembly returns the add-in
            // that called in, not this assembly.
            return LoadAndRegisterTemplatesFromFileInternal(context, fileName, null, Assembly.GetCallingAssembly(), true);
        }

        /// <summary>
        /// Processes the xml string to create class structures to represent the template xml
        /// file.
        /// </summary>
        /// <param name="context">Contains the repositories to which the definitions
        /// corresponding to the templates should be added.</param>
        /// <param name="fileName">Name of the file that should be loaded.</param>
        /// <param name="shouldSystemTemplateBeRegistered">Name of the systems template that should be registered. if this is null then register all the templates</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static TemplatesData LoadAndRegisterTemplatesFromFile(AddinLoadContext context, string fileName, SystemTemplateRegistrationPredicate shouldSystemTemplateBeRegistered)
        {
            // The calling assembly must be captured here, in the public method, because inside the
            // private helper it would always be this assembly.
            return LoadAndRegisterTemplatesFromFileInternal(context, fileName, shouldSystemTemplateBeRegistered, Assembly.GetCallingAssembly(), true);
        }

        /// <summary>
        /// Processes the xml string to create class structures to represent the template xml
        /// file.
        /// </summary>
        /// <param name="context">Contains the repositories to which the definitions
        /// corresponding to the templates should be added.</param>
        /// <param name="fileName">Name of the file that should be loaded.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static TemplatesData LoadAndRegisterTemplatesFromFileWithoutSchemaValidation(AddinLoadContext context, string fileName)
        {
            // Same as the validating overload, but the file is loaded without checking it against
            // the schema.
            return LoadAndRegisterTemplatesFromFileInternal(context, fileName, null, Assembly.GetCallingAssembly(), false);
        }

        /// <summary>
        /// Processes the xml string to create class structures to represent the template xml
        /// file.
        /// </summary>
        /// <param name="context">Contains the repositories to which the definitions
        /// corresponding to the templates should be added.</param>
        /// <param name="fileName">Name of the file that should be loaded.</param>
        /// <param name="shouldSystemTemplateBeRegistered">Name of the systems template that should be registered. if this is null then register all the templates</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static TemplatesData LoadAndRegisterTemplatesFromFileWithoutSchemaValidation(AddinLoadContext context, string fileName, SystemTemplateRegistrationPredicate shouldSystemTemplateBeRegistered)
        {
            return LoadAndRegisterTemplatesFromFileInternal(context, fileName, shouldSystemTemplateBeRegistered, Assembly.GetCallingAssembly(), false);
        }

        /// <summary>
        /// Every public entry point funnels here; each call builds a new TemplatesData, so loading
        /// the same file twice yields separate instances.
        /// </summary>
        private static TemplatesData LoadAndRegisterTemplatesFromFileInternal(AddinLoadContext context, string fileName, SystemTemplateRegistrationPredicate shouldSystemTemplateBeRegistered, Assembly callingAssembly, bool validateSchema)
        {
            // TickCount has roughly 10 to 16 ms resolution and wraps after about 49.7 days;
            // subtracting two ints still gives the right span across one wrap.
            int ticStart = System.Environment.TickCount;
            Trace.WriteLine(string.Format(
                "*****-TEMPLATES - LoadAndRegisterTemplatesFromFileInternal started for {0}", fileName));
            TemplatesData templatesData = new TemplatesData();
            // The add-in assembly is set before Resume so that loading can already refer to it.
            templatesData.SetCallingAddinAssembly(callingAssembly);
            templatesData.Resume(fileName, validateSchema);
            // A null predicate registers every system template in the file.
            templatesData.RegisterTemplates(context.TemplateRepository, shouldSystemTemplateBeRegistered);
            int ticEnd = System.Environment.TickCount;
            // If Resume or RegisterTemplates throws, this line is skipped and no timing is logged.
            Trace.WriteLine(string.Format("*****-TEMPLATES - LoadAndRegisterTemplatesFromFileInternal Done for {0} and took {1}ms", fileName, ticEnd - ticStart));
            return templatesData;
        }
    }
}
