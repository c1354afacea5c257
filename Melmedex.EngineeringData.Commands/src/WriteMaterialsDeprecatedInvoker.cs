using System.CodeDom.Compiler;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;

namespace Melmedex.EngineeringData.Commands
{
    /// <summary>
    /// Helper for queuing the deprecated Write Materials command with its arguments.
    /// </summary>
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class WriteMaterialsDeprecatedInvoker
    {
        public static string Name = "WriteMaterialsDeprecated";

        private ArgumentDictionary _args = new ArgumentDictionary();

        public WriteMaterialsDeprecatedInvoker()
        {
        }

        public static WriteMaterialsDeprecatedInvoker Create()
        {
            return new WriteMaterialsDeprecatedInvoker();
        }

        public static CommandAsyncResult InvokeAsync(IProtectedContext context, DataReferenceSet MaterialList, string FilePath, string Format, string UnitSystem, bool IgnoreSuppressed, bool ReplaceMaterial, bool OverwriteTarget, bool ApplyScaleOffset)
        {
            WriteMaterialsDeprecatedInvoker invoker = Create()
                .SetMaterialList(MaterialList)
                .SetFilePath(FilePath)
                .SetFormat(Format)
                .SetUnitSystem(UnitSystem)
                .SetIgnoreSuppressed(IgnoreSuppressed)
                .SetReplaceMaterial(ReplaceMaterial)
                .SetOverwriteTarget(OverwriteTarget)
                .SetApplyScaleOffset(ApplyScaleOffset);
            return invoker.InvokeAsync(context);
        }

        public static void InvokeAndWait(IProtectedContext context, DataReferenceSet MaterialList, string FilePath, string Format, string UnitSystem, bool IgnoreSuppressed, bool ReplaceMaterial, bool OverwriteTarget, bool ApplyScaleOffset)
        {
            WriteMaterialsDeprecatedInvoker invoker = Create()
                .SetMaterialList(MaterialList)
                .SetFilePath(FilePath)
                .SetFormat(Format)
                .SetUnitSystem(UnitSystem)
                .SetIgnoreSuppressed(IgnoreSuppressed)
                .SetReplaceMaterial(ReplaceMaterial)
                .SetOverwriteTarget(OverwriteTarget)
                .SetApplyScaleOffset(ApplyScaleOffset);
            invoker.InvokeAndWait(context);
        }

        public WriteMaterialsDeprecatedInvoker SetMaterialList(DataReferenceSet MaterialList)
        {
            _args["MaterialList"] = MaterialList;
            return this;
        }

        public WriteMaterialsDeprecatedInvoker SetFilePath(string FilePath)
        {
            _args["FilePath"] = FilePath;
            return this;
        }

        public WriteMaterialsDeprecatedInvoker SetFormat(string Format)
        {
            _args["Format"] = Format;
            return this;
        }

        public WriteMaterialsDeprecatedInvoker SetUnitSystem(string UnitSystem)
        {
            _args["UnitSystem"] = UnitSystem;
            return this;
        }

        public WriteMaterialsDeprecatedInvoker SetIgnoreSuppressed(bool IgnoreSuppressed)
        {
            _args["IgnoreSuppressed"] = IgnoreSuppressed;
            return this;
        }

        public WriteMaterialsDeprecatedInvoker SetReplaceMaterial(bool ReplaceMaterial)
        {
            _args["ReplaceMaterial"] = ReplaceMaterial;
            return this;
        }

        public WriteMaterialsDeprecatedInvoker SetOverwriteTarget(bool OverwriteTarget)
        {
            _args["OverwriteTarget"] = OverwriteTarget;
            return this;
        }

        public WriteMaterialsDeprecatedInvoker SetApplyScaleOffset(bool ApplyScaleOffset)
        {
            _args["ApplyScaleOffset"] = ApplyScaleOffset;
            return this;
        }

        public void InvokeAndWait(IProtectedContext context)
        {
            InvokeAsync(context).Wait();
        }

        public CommandAsyncResult InvokeAsync(IProtectedContext context)
        {
            return ((IQueryContext)context).InvokeAsync(Name, _args);
        }
    }
}
