/*
 * Runs PreProcessor.CreateOrUpdateFiles on the one sample source and checks the written text for
 * the partial-class members and the separate invoker class. It then compiles the host stubs, the
 * sample and that text into one in-memory assembly. Both generated InvokeAndWait methods are
 * called by reflection against the stub Context, which records what reaches it. A second
 * generation run must leave the file untouched and report zero updates.
 */
using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Melmedex.Core.Commands.CodeGenerator;
using Melviren.PreProcessFilesBuildTask;
using Microsoft.CSharp;
using Xunit;

// Runs the generator the way the build does and compiles its output with the sample command
// against a few lines of host types, then calls what it wrote.
public class GeneratorTests
{
    const string Host = @"
namespace Melmedex.Core.Commands {
  public class CommandAttribute : System.Attribute { public CommandAttribute(string name) {} }
  public class ParameterAttribute : System.Attribute { public bool IsOptional, IsReturnValue; }
  public class Output<T> { T _v; public T Get() { return _v; } public void Set(T v) { _v = v; } }
  public class ArgumentDictionary : System.Collections.Generic.Dictionary<string, object> {}
  public class CommandAsyncResult { public void Wait() {} }
  public interface IQueryContext { CommandAsyncResult InvokeAsync(object cmd); CommandAsyncResult InvokeAsync(string name, ArgumentDictionary args); }
  public interface IProtectedContext : IQueryContext {}
  public class Context : IProtectedContext {
    public string Name; public ArgumentDictionary Args; public object Command;
    public CommandAsyncResult InvokeAsync(object cmd) { Command = cmd; cmd.GetType().GetMethod(""Execute"").Invoke(cmd, new object[] { this }); return new CommandAsyncResult(); }
    public CommandAsyncResult InvokeAsync(string name, ArgumentDictionary args) { Name = name; Args = args; return new CommandAsyncResult(); }
  }
}";

    class Reporter : IMessageReporter
    {
        public List<string> Messages = new List<string>();
        public void ReportMessage(bool isDebug, string message) { Messages.Add(message); }
    }

    /// <summary>
    /// The input path is relative, so it resolves against the current directory the test sets.
    /// Exactly one file must come back, and for Sample/RenameItem.cs it must be
    /// Sample_RenameItem.Command.cs in the output directory.
    /// </summary>
    static string Generate(string outDir, Reporter reporter)
    {
        var outputs = new PreProcessor().CreateOrUpdateFiles(outDir, new List<string> { "Sample/RenameItem.cs" }, null, reporter);
        Assert.Equal(new[] { outDir + "/Sample_RenameItem.Command.cs" }, outputs);
        return File.ReadAllText(outputs[0]);
    }

    [Fact]
    public void GeneratedMembersAndInvokerCompileAndInvokeTheCommand()
    {
        Directory.SetCurrentDirectory(AppDomain.CurrentDomain.BaseDirectory);
        // A fresh directory per run makes the first Generate write the file, so the later
        // up-to-date check compares against a file this test produced.
        string outDir = Path.Combine(Path.GetTempPath(), "codegen-" + Guid.NewGuid().ToString("N"));
        var reporter = new Reporter();
        string code = Generate(outDir, reporter);

        Assert.Contains("partial class RenameItem {", code);
        Assert.Contains("public static string InvokeAndWait(Melmedex.Core.Commands.IProtectedContext context, string Name, int? Count)", code);
        Assert.Contains("public RenameItem SetName(string new_Name)", code);
        Assert.Contains("public class RenameItemInvoker {", code);
        Assert.Contains("context.InvokeAsync(RenameItemInvoker.Name, wrapper._args).Wait();", code);

        var options = new CompilerParameters { GenerateInMemory = true };
        options.ReferencedAssemblies.Add("System.dll");
        CompilerResults built = new CSharpCodeProvider().CompileAssemblyFromSource(options, Host, File.ReadAllText("Sample/RenameItem.cs"), code);
        Assert.Empty(built.Errors.Cast<CompilerError>().Where(e => !e.IsWarning).Select(e => e.ToString()));
        Assembly asm = built.CompiledAssembly;
        object context = Activator.CreateInstance(asm.GetType("Melmedex.Core.Commands.Context"));
        Func<string, object, object> field = (name, o) => o.GetType().GetField(name).GetValue(o);

        // The partial half runs the command object and returns the Output<T> value.
        Type command = asm.GetType("Sample.Commands.RenameItem");
        // With Name "B" and Count 2, Execute sets OldName to "old " + "B" + " x" + 2, giving "old
        // B x2".
        object result = command.GetMethod("InvokeAndWait", BindingFlags.Public | BindingFlags.Static).Invoke(null, new object[] { context, "B", 2 });
        Assert.Equal("old B x2", result);
        // The command instance the Context recorded lists all three parameters as specified, in
        // declaration order, the return-value field included.
        Assert.Equal(new[] { "Name", "Count", "OldName" }, (IEnumerable<string>)command.GetProperty("_SpecifiedArguments_").GetValue(field("Command", context)));

        // The invoker sends the journal name, not the value of the parameter called Name.
        asm.GetType("Sample.Commands.RenameItemInvoker").GetMethod("InvokeAndWait", BindingFlags.Public | BindingFlags.Static).Invoke(null, new object[] { context, "B", null });
        Assert.Equal("RenameItem", field("Name", context));
        var args = (IDictionary<string, object>)field("Args", context);
        Assert.Equal("B", args["Name"]);
        // OldName travels as an Output object, not a string, because this stub overload only
        // records the dictionary and never runs the command.
        Assert.StartsWith("Output", args["OldName"].GetType().Name);

        // Up to date: a second run rewrites nothing.
        DateTime written = File.GetLastWriteTimeUtc(outDir + "/Sample_RenameItem.Command.cs");
        Generate(outDir, reporter);
        Assert.Equal(written, File.GetLastWriteTimeUtc(outDir + "/Sample_RenameItem.Command.cs"));
        // The reporter keeps the messages from both runs; this zero-update summary comes from the
        // second run, which found the file current.
        Assert.Contains("Command Code Generator: Updated 0/1 command files", reporter.Messages);
        Directory.Delete(outDir, true);
    }
}
