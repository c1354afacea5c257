using System.CodeDom.Compiler;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;

namespace Melmedex.EngineeringData.Commands
{
    /// <summary>
    /// Helper for queuing the Write Materials command with its arguments.
    /// </summary>
    [GeneratedCode("Melmedex.Core.CodeGeneration", "0.0")]
    public class WriteMaterialsInvoker
    {
        public static string Name = "WriteMaterials";

        private ArgumentDictionary _args = new ArgumentDictionary();

        public WriteMaterialsInvoker()
        {
        }

        public static WriteMaterialsInvoker Create()
        {
            return new WriteMaterialsInvoker();
        }

        public static CommandAsyncResult InvokeAsync(IProtectedContext context, DataReferenceSet MaterialList, string FilePath, string Format, string UnitSystem, bool IgnoreSuppressed, bool ReplaceMaterial, bool OverwriteTarget, bool ApplyScaleOffset, bool WriteDataTransferIDs)
        {
            WriteMaterialsInvoker invoker = Create()
                .SetMaterialList(MaterialList)
                .SetFilePath(FilePath)
                .SetFormat(Format)
                .SetUnitSystem(UnitSystem)
                .SetIgnoreSuppressed(IgnoreSuppressed)
                .SetReplaceMaterial(ReplaceMaterial)
                .SetOverwriteTarget(OverwriteTarget)
                .SetApplyScaleOffset(ApplyScaleOffset)
                .SetWriteDataTransferIDs(WriteDataTransferIDs);
            return invoker.InvokeAsync(context);
        }

        public static void InvokeAndWait(IProtectedContext context, DataReferenceSet MaterialList, string FilePath, string Format, string UnitSystem, bool IgnoreSuppressed, bool ReplaceMaterial, bool OverwriteTarget, bool ApplyScaleOffset, bool WriteDataTransferIDs)
        {
            WriteMaterialsInvoker invoker = Create()
                .SetMaterialList(MaterialList)
                .SetFilePath(FilePath)
                .SetFormat(Format)
                .SetUnitSystem(UnitSystem)
                .SetIgnoreSuppressed(IgnoreSuppressed)
                .SetReplaceMaterial(ReplaceMaterial)
                .SetOverwriteTarget(OverwriteTarget)
                .SetApplyScaleOffset(ApplyScaleOffset)
                .SetWriteDataTransferIDs(WriteDataTransferIDs);
            invoker.InvokeAndWait(context);
        }

        public WriteMaterialsInvoker SetMaterialList(DataReferenceSet MaterialList)
        {
            _args["MaterialList"] = MaterialList;
            return this;
        }

        public WriteMaterialsInvoker SetFilePath(string FilePath)
        {
            _args["FilePath"] = FilePath;
            return this;
        }

        public WriteMaterialsInvoker SetFormat(string Format)
        {
            _args["Format"] = Format;
            return this;
        }

        public WriteMaterialsInvoker SetUnitSystem(string UnitSystem)
        {
            _args["UnitSystem"] = UnitSystem;
            return this;
        }

        public WriteMaterialsInvoker SetIgnoreSuppressed(bool IgnoreSuppressed)
        {
            _args["IgnoreSuppressed"] = IgnoreSuppressed;
            return this;
        }

        public WriteMaterialsInvoker SetReplaceMaterial(bool ReplaceMaterial)
        {
            _args["ReplaceMaterial"] = ReplaceMaterial;
            return this;
        }

        public WriteMaterialsInvoker SetOverwriteTarget(bool OverwriteTarget)
        {
            _args["OverwriteTarget"] = OverwriteTarget;
            return this;
        }

        public WriteMaterialsInvoker SetApplyScaleOffset(bool ApplyScaleOffset)
        {
            _args["ApplyScaleOffset"] = ApplyScaleOffset;
            return this;
        }

        public WriteMaterialsInvoker SetWriteDataTransferIDs(bool WriteDataTransferIDs)
        {
            _args["WriteDataTransferIDs"] = WriteDataTransferIDs;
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
