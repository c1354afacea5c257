// Stand-in for an analysis system whose cell hands on materials as a MatML 3.1 file (output type "MatML31"): the
// upstream source an Engineering Data cell reads materials from. The cell's "MatML31" entity is a data-transfer
// provider (part 001): a consumer acquires a connection, retrieves the file set by SetMatMLSourceFile and releases it.
using System;
using System.Collections.Generic;
using Melmedex.Addins.Infrastructure.DataTransfer;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.FileManagement.Commands;

namespace Melmedex.AnalysisSystems
{
    [DataEntity("MatML31")]
    public class MatMLSource : DataTransferProvider
    {
        public MatMLSource() : base("MatML31") { DataConnections = new List<Guid>(); }
    }

    [Command("CreateMatMLSourceCell")]
    public class CreateMatMLSourceCellCommand : ICommand
    {
        [Parameter(IsReturnValue = true)] public Output<DataContainerReference> Container;
        public void Execute(IFullContext context) { Container.Set(Addin.AddCell<MatMLSource>(context, "Materials")); }
    }

    /// <summary>Gives the cell the MatML file it hands on (registered with the project); the cell counts as changed.</summary>
    [Command("SetMatMLSourceFile")]
    public class SetMatMLSourceFileCommand : ICommand
    {
        [Parameter] public DataContainerReference Container;
        [Parameter] public string FilePath;

        public void Execute(IFullContext context)
        {
            Addin.Get<MatMLSource>(context, Container).TransferDataObject = RegisterFileCommand.InvokeAndWait(context, FilePath, Container, null);
            context.Project.SignalModified(Container);
        }
    }
}
