using Melmedex.Core.Commands;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.IO;

//---------------------------------------------------------------------------

namespace Melmedex.Core.Commands.CodeGenerator {

  // ==========================================================================

  public sealed class CodeReader {
    public class Details {
      public List<string> UsingDeclarations;
      public string Namespace;
      public string ClassName;
      public string CommandName;
      public bool IsQuery;
      public List<ReaderParamInfo> Args = new List<ReaderParamInfo>();
      public string ClassDocSummary;

      public bool ContainsCommandTypes {
        get {
          return Args.Count > 0;
        }
      }
    }

    enum ParseState {
      Normal,
      LookingForClass,
      LookingForProperty,
      DisabledByPreprocessor,
    }

    private Regex _preProcessorDirectiveRE = new Regex(@"^\s*#\s*(?<directive>[A-Za-z]+)");

    enum PreProcessorDirectiveState {
      Disabled,
      Enabled,
      Unknown,
    }

    [Serializable]
    public class ParseException : Exception {
      public ParseException() { }
      public ParseException(string msg) : base(msg) { }
      public ParseException(string msg, Exception inner) : base(msg, inner) { }
      protected ParseException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context) { }
    }

    private class MyReader {
      private TextReader _src;
      private int _line = 0;
      private Stack<string> _pending = new Stack<string>();

      public MyReader(TextReader src) {
        _src = src;
      }

      public string ReadLine() {
        if (_pending.Count > 0) {
          return _pending.Pop();
        }
        ++_line;
        return _src.ReadLine();
      }

      public int Line {
        get {
          return _line;
        }
      }

      public void PushBack(string str) {
        _pending.Push(str);
      }
    }

    public List<Details> ReadCode(TextReader origReader) {
      var allDetails = new List<Details>();
      var usingDeclarations = new List<string>();

      var doNotPreprocessRE = new Regex(@"^\s*//Do-not-preprocess-commands");
      var usingRE = new Regex(@"^\s*using\s+([^;]+)\s*;");
      var namespaceRE = new Regex(@"^\s*namespace\s+([_A-Za-z][_A-Za-z0-9.]*)\s*(?:{|$)");
      var classRE = new Regex(@"^\s*(?:(?:public|private|internal|static|abstract|partial)\s+)*class\s+([_A-Za-z][_A-Za-z0-9]*)");
      var commandRE = new Regex(@"^\s*\[\s*Command\s*(?:\((.*)\))?\s*\]");
      var sessionCommandRE = new Regex(@"^\s*\[\s*SessionCommand\s*(?:\((.*)\))?\s*\]");
      var queryRE = new Regex(@"^\s*\[\s*Query\s*(?:\((.*)\))?\s*\]");
      var commandArgumentRE = new Regex(@"^\s*""([^""]+)""");
      var parameterRE = new Regex(@"^\s*\[\s*Parameter\s*(?:\((.*)\))?\s*\]");
      var parameterIsOptionalRE = new Regex(@"IsOptional\s*=\s*true");
      var parameterIsReturnValueRE = new Regex(@"IsReturnValue\s*=\s*true");
      var optionalRE = new Regex(@"^\s*\[\s*Optional\s*\]");
      var commentRE = new Regex(@"\s*//.*$");
      var docCommentRE = new Regex(@"^\s*///");
      var propertyRE = new Regex(@"^\s*(?:(?:public|private|internal)\s+)*(?<type>[_A-Za-z][_A-Za-z0-9.]*([<_A-Za-z0-9.,\s>]*)?(\[\])?(?:\s*\?)?)\s+(?<name>[_A-Za-z][_A-Za-z0-9]*)");
      var nonWhitespaceRE = new Regex(@"\S");

      string line;
      Match m;

      var reader = new MyReader(origReader);
      ParseState state = ParseState.Normal;
      bool captureOptional = false;
      bool captureReturnValue = false;

      var preProcessorIfStack = new Stack<PreProcessorDirectiveState>();

      StringBuilder docComment = null;

      Details details = new Details();
      details.UsingDeclarations = usingDeclarations;

      while ((line = reader.ReadLine()) != null) {
        if (doNotPreprocessRE.Match(line).Success) {
          return null;
        }
        if (state == ParseState.Normal) {
          m = docCommentRE.Match(line);
          if (m.Success) {
            if (docComment == null) {
              docComment = new StringBuilder();
            }
            docComment.AppendLine(line.Substring(m.Length));
            continue;
          }
        }

        line = commentRE.Replace(line, "");
        if (!nonWhitespaceRE.Match(line).Success) {
          continue;
        }
        switch (state) {
          case ParseState.Normal:
            m = usingRE.Match(line);
            if (m.Success) {
              usingDeclarations.Add(m.Groups[1].Value);
              break;
            }

            m = namespaceRE.Match(line);
            if (m.Success) {
              details.Namespace = m.Groups[1].Value;
              break;
            }

            m = commandRE.Match(line);
            if (!m.Success) {
              m = queryRE.Match(line);
            }
            if (!m.Success) {
              m = sessionCommandRE.Match(line);
            }
            if (m.Success) {
              if (details.ClassName != null) {
                allDetails.Add(details);
              }
              var newDetails = new Details();
              newDetails.UsingDeclarations = usingDeclarations;
              newDetails.Namespace = details.Namespace;
              newDetails.IsQuery = queryRE.Match(line).Success;
              if (m.Groups[1] != null) {
                var nameMatch = commandArgumentRE.Match(m.Groups[1].Value);
                if (nameMatch.Success) {
                  newDetails.CommandName = nameMatch.Groups[1].Value;
                }
              }
              details = newDetails;
              state = ParseState.LookingForClass;
              reader.PushBack(line.Substring(m.Length));
              break;
            }

            m = parameterRE.Match(line);
            if (m.Success) {
              state = ParseState.LookingForProperty;
              reader.PushBack(line.Substring(m.Length));
              if (m.Groups.Count > 1) {
                if (m.Groups.Count > 2) {
                  string badMatches = "Internal error: more matches in RE than expected: expected 0 or 1 group, got:";
                  foreach (var group in m.Groups) {
                    badMatches += "\n * " + group;
                  }
                  throw new ParseException(badMatches);
                }
                var attrs = m.Groups[1].Value;
                if (parameterIsOptionalRE.Match(attrs).Success) {
                  captureOptional = true;
                }
                if (parameterIsReturnValueRE.Match(attrs).Success) {
                  captureReturnValue = true;
                }
              }
              break;
            }

            m = optionalRE.Match(line);
            if (m.Success) {
              captureOptional = true;
              reader.PushBack(line.Substring(m.Length));
              break;
            }

            CheckForPreprocessorDirective(line, ref state, preProcessorIfStack);
            docComment = null;
            captureOptional = false;
            captureReturnValue = false;
            break;

          case ParseState.LookingForClass:
            m = classRE.Match(line);
            if (m.Success) {
              details.ClassName = m.Groups[1].Value;
              if (docComment != null) {
                details.ClassDocSummary = docComment.ToString().Trim();
                docComment = null;
              }
              state = ParseState.Normal;
            }
            break;

          case ParseState.LookingForProperty:
            m = propertyRE.Match(line);
            if (m.Success) {
              var param = new ReaderParamInfo(m.Groups["type"].Value, m.Groups["name"].Value);
              if (docComment != null) {
                param.DocString = docComment.ToString().Replace("<summary>", "").Replace("</summary>", "").Trim();
                docComment = null;
              }
              if (captureOptional) {
                param.IsOptional = true;
              }
              if (captureReturnValue) {
                param.IsReturnValue = true;
              }
              details.Args.Add(param);
              state = ParseState.Normal;
              captureOptional = captureReturnValue = false;
            } else {
              m = optionalRE.Match(line);
              if (m.Success) {
                captureOptional = true;
                reader.PushBack(line.Substring(m.Length));
              } else {
                if (nonWhitespaceRE.Match(line).Success) {
                  throw new ParseException("Unexpected text \"" + line + "\" while looking for property, at line " + reader.Line);
                }
              }
            }
            break;

          case ParseState.DisabledByPreprocessor:
            CheckForPreprocessorDirective(line, ref state, preProcessorIfStack);
            break;
        }
      }

      if (details.ClassName != null) {
        allDetails.Add(details);
      }
      return allDetails.Count > 0 ? allDetails : null;
    }

    private void CheckForPreprocessorDirective(string line, ref ParseState state, Stack<PreProcessorDirectiveState> preprocessorIfStack) {
      var directiveMatch = _preProcessorDirectiveRE.Match(line);
      if (directiveMatch.Success) {
        var directive = directiveMatch.Groups["directive"].Value;
        if (directive == "if") {
          PreProcessorDirectiveState top;
          var expression = line.Substring(directiveMatch.Length).Trim();
          if (expression == "false") {
            top = PreProcessorDirectiveState.Disabled;
          } else if (expression == "true") {
            top = PreProcessorDirectiveState.Enabled;
          } else {
            top = PreProcessorDirectiveState.Unknown;
          }
          preprocessorIfStack.Push(top);
        } else if (directive == "else") {
          var top = preprocessorIfStack.Pop();
          switch (top) {
            case PreProcessorDirectiveState.Enabled:
              top = PreProcessorDirectiveState.Disabled;
              break;
            case PreProcessorDirectiveState.Disabled:
              top = PreProcessorDirectiveState.Enabled;
              break;
            case PreProcessorDirectiveState.Unknown:
              break;  // no change
          }
          preprocessorIfStack.Push(top);
        } else if (directive == "endif") {
          preprocessorIfStack.Pop();
        }

        if (preprocessorIfStack.Count > 0 && preprocessorIfStack.Peek() == PreProcessorDirectiveState.Disabled) {
          state = ParseState.DisabledByPreprocessor;
        } else {
          state = ParseState.Normal;
        }
      }
    }
  }

  // ==========================================================================

  public sealed class CodeWriter {
    private const string c_generatedAttr = "[System.CodeDom.Compiler.GeneratedCode(\"Melmedex.Core.Commands.CodeGenerator\", \"0.0\")]";

    public static void Write(List<CodeReader.Details> allDetails, TextWriter writer, string fileDescription) {
      writer.WriteLine("// This file contains additional methods for the command type.");
      writer.WriteLine("// Automatically generated from " + fileDescription);
      writer.WriteLine("// DO NOT EDIT!");
      writer.WriteLine("// <auto-generated />");

      var uniqueUsingDeclarations = new Dictionary<string, bool>();

      foreach (var details in allDetails) {
        foreach (var ud in details.UsingDeclarations) {
          if (!uniqueUsingDeclarations.ContainsKey(ud)) {
            writer.WriteLine("using {0};", ud);
            uniqueUsingDeclarations.Add(ud, false);
          }
        }
      }

      foreach (var details in allDetails) {
        writer.WriteLine("namespace " + details.Namespace + " {");
        writer.WriteLine("  partial class " + details.ClassName + " {");
        writeInvokeAsync(writer, details);
        writeInvokeAndWait(writer, details);

        writer.WriteLine("    #region Fluent interface methods");
        writeFluentCreate(writer, details);
        foreach (var param in details.Args) {
          writeFluentSetter(writer, details.ClassName, param);
        }
        if ((details.Args.Count > 1) || ((details.Args.Count == 1 && !details.Args[0].IsReturnValue))) {
          writeFluentInvokeAndWait(writer, details);
          writeFluentInvokeAsync(writer, details);
        }
        writer.WriteLine("    #endregion");

        writer.WriteLine("    /// <summary>");
        writer.WriteLine("    /// A list of the argument names that have been set");
        writer.WriteLine("    /// through a static Invoke call or arg setter calls.");
        writer.WriteLine("    /// </summary>");
        writer.WriteLine("    [System.CodeDom.Compiler.GeneratedCode(\"Melmedex.Core.Commands.CodeGenerator\", \"0.0\")]");
        writer.WriteLine("    public System.Collections.Generic.IEnumerable<string> _SpecifiedArguments_ { get { return _argumentsList_; } set { _argumentsList_ = new System.Collections.Generic.List<string>(value); }}");
        writer.WriteLine();
        writer.WriteLine("    /// <summary>");
        writer.WriteLine("    /// Indicates whether the arguments have been validated and stored in the parameter fields.");
        writer.WriteLine("    /// </summary>");
        writer.WriteLine("    [System.CodeDom.Compiler.GeneratedCode(\"Melmedex.Core.Commands.CodeGenerator\", \"0.0\")]");
        writer.WriteLine("    public bool _IsArgListProcessed_ = false;");
        writer.WriteLine();

        writeGetDocumentation(writer, details);

        writer.WriteLine("    [System.CodeDom.Compiler.GeneratedCode(\"Melmedex.Core.Commands.CodeGenerator\", \"0.0\")]");
        writer.WriteLine("    private System.Collections.Generic.List<string> _arguments_ {");
        writer.WriteLine("      get {");
        writer.WriteLine("        if (_argumentsList_ == null)");
        writer.WriteLine("          _argumentsList_ = new System.Collections.Generic.List<string>();");
        writer.WriteLine("        return _argumentsList_;");
        writer.WriteLine("      }");
        writer.WriteLine("    }");
        writer.WriteLine("    [System.CodeDom.Compiler.GeneratedCode(\"Melmedex.Core.Commands.CodeGenerator\", \"0.0\")]");
        writer.WriteLine("    private System.Collections.Generic.List<string> _argumentsList_ = null;");
        writer.WriteLine("  }");
        writer.WriteLine("}");
      }
    }

    private static void writeGetDocumentation(TextWriter writer, CodeReader.Details details) {
      writer.WriteLine("    /// <summary>");
      writer.WriteLine("    /// Allows programmatic access to the XML documentation strings for");
      writer.WriteLine("    /// the command and its arguments.");
      writer.WriteLine("    /// </summary>");
      writer.WriteLine("    /// <remarks>");
      writer.WriteLine("    /// Pass the empty string to get documentation for the command, or the name");
      writer.WriteLine("    /// of a parameter to get that parameter's documentation.  If a non-existent");
      writer.WriteLine("    /// name is passed, or the command/parameter has no documentation, the return");
      writer.WriteLine("    /// will be null.");
      writer.WriteLine("    /// </remarks>");
      writer.WriteLine("    [System.CodeDom.Compiler.GeneratedCode(\"Melmedex.Core.Commands.CodeGenerator\", \"0.0\")]");
      writer.WriteLine("    public static string _GetDocumentation_(string paramName)");
      writer.WriteLine("    {");
      if (details.ClassDocSummary != null) {
        writer.WriteLine("        if (paramName.Length == 0)");
        writer.WriteLine("        {");
        writer.WriteLine(@"            return @""{0}"";", details.ClassDocSummary.Replace("\"", "\"\""));
        writer.WriteLine("        }");
      }
      foreach (var arg in details.Args) {
        if (arg.DocString != null) {
          writer.WriteLine(@"        if (paramName == ""{0}"")", arg.Name);
          writer.WriteLine("        {");
          writer.WriteLine(@"            return @""{0}"";", arg.DocString.Replace("\"", "\"\""));
          writer.WriteLine("        }");
        }
      }
      writer.WriteLine("        return null;");
      writer.WriteLine("    }");
      writer.WriteLine();
    }

    private static void writeFluentSetter(TextWriter writer, string className, ReaderParamInfo param) {
      writer.WriteLine("    /// <summary>");
      StringBuilder docBuilder = new StringBuilder();
      if (param.DocString != null) {
        foreach (var line in param.DocString.Split('\n')) {
          docBuilder.AppendLine("    /// " + line.Trim('\n', '\r'));
        }
        docBuilder.AppendLine("    ///");
      }
      if (param.IsOptional) {
        docBuilder.AppendLine("    /// <para />This parameter is optional, pass a value or null.");
      } else {
        docBuilder.AppendLine("    /// <para />This parameter is required, and may not be null.");
      }
      writer.Write(docBuilder.ToString());
      writer.WriteLine("    /// </summary>");
      writer.WriteLine("    /// <param name=\"new_" + param.Name + "\">");
      writer.Write(docBuilder.ToString());
      writer.WriteLine("    /// </param>");
      writer.WriteLine("    /// <returns>The object on which the method was called, which now has the " + param.Name + " argument set.</returns>");

      var sb = new StringBuilder();
      sb.AppendLine("    [System.CodeDom.Compiler.GeneratedCode(\"Melmedex.Core.Commands.CodeGenerator\", \"0.0\")]");
      sb.AppendFormat("    public {0} Set{1}({2} new_{1})\n", className, param.Name, param.TypeDeclaration());
      sb.AppendLine("    {");
      sb.AppendFormat("        {0} = new_{0};\n", param.Name);
      sb.AppendFormat("        _arguments_.Add(\"{0}\");\n", param.Name);
      sb.AppendLine("        return this;");
      sb.AppendLine("    }");
      writer.Write(sb.ToString());
    }

    private static void writeFluentInvokeAsync(TextWriter writer, CodeReader.Details details) {
      var contextType = details.IsQuery ? "Melmedex.Core.Commands.IQueryContext" : "Melmedex.Core.Commands.IProtectedContext";
      var sb = new StringBuilder();
      sb.AppendFormat("    /// <summary>Invokes the {0} command in the supplied\n", details.ClassName);
      sb.AppendFormat("    /// context, using the settings from the object on which\n");
      sb.AppendFormat("    /// it is called.</summary>\n");
      sb.AppendFormat("    /// <returns>A CommandAsyncResult object which can be used to\n");
      sb.AppendFormat("    /// wait for the command to complete.</returns>\n");
      sb.AppendLine("    [System.CodeDom.Compiler.GeneratedCode(\"Melmedex.Core.Commands.CodeGenerator\", \"0.0\")]");
      sb.AppendFormat("    public Melmedex.Core.Commands.CommandAsyncResult InvokeAsync({0} context)\n", contextType);
      sb.AppendFormat("    {{\n");
      sb.AppendFormat("        return context.InvokeAsync(this);\n");
      sb.AppendFormat("    }}\n");
      writer.Write(sb.ToString());
    }

    private static void writeFluentInvokeAndWait(TextWriter writer, CodeReader.Details details) {
      var contextType = details.IsQuery ? "Melmedex.Core.Commands.IQueryContext" : "Melmedex.Core.Commands.IProtectedContext";
      var sb = new StringBuilder();
      sb.AppendFormat("    /// <summary>Invokes the {0} command in the supplied\n", details.ClassName);
      sb.AppendFormat("    /// context, using the settings from the object on which\n");
      sb.AppendFormat("    /// it is called, and waits for it to complete.</summary>\n");
      sb.AppendLine("    [System.CodeDom.Compiler.GeneratedCode(\"Melmedex.Core.Commands.CodeGenerator\", \"0.0\")]");
      sb.AppendFormat("    public void InvokeAndWait({0} context)\n", contextType);
      sb.AppendFormat("    {{\n");
      sb.AppendFormat("        context.InvokeAsync(this).Wait();\n");
      sb.AppendFormat("    }}\n");
      writer.Write(sb.ToString());
    }

    private static void writeFluentCreate(TextWriter writer, CodeReader.Details details) {
      var sb = new StringBuilder();
      sb.AppendFormat("    /// <summary>Creates and returns an empty {0} object\n", details.ClassName);
      sb.AppendFormat("    /// for use with the fluent style interface.\n");
      var required = new StringBuilder();
      var optional = new StringBuilder();
      foreach (var param in details.Args) {
        if (param.IsOptional) {
          optional.Append(param.Name + ", ");
        } else {
          required.Append(param.Name + ", ");
        }
      }
      if (required.Length > 0) {
        required.Length -= 2;
        sb.AppendLine("    /// <para/>Required parameters: " + required.ToString());
      }
      if (optional.Length > 0) {
        optional.Length -= 2;
        sb.AppendLine("    /// <para/>Optional parameters: " + optional.ToString());
      }
      sb.AppendLine("    /// </summary>");
      sb.AppendFormat("    /// <returns>The new command object, with no fields set.</returns>\n");
      sb.AppendLine("    [System.CodeDom.Compiler.GeneratedCode(\"Melmedex.Core.Commands.CodeGenerator\", \"0.0\")]");
      sb.AppendFormat("    public static {0} Create()\n", details.ClassName);
      sb.AppendFormat("    {{\n");
      sb.AppendFormat("        return new {0}();\n", details.ClassName);
      sb.AppendFormat("    }}\n");
      writer.Write(sb.ToString());
    }

    private static void writeInvokeAsync(TextWriter writer, CodeReader.Details details) {
      var returnParam = findReturnValue(details);
      var doc = new StringBuilder();
      AssembleInvokeDoc(details, doc);
      if (doc.Length > 0) {
        if (returnParam != null) {
          doc.AppendLine(string.Format(@"    /// <returns>An {0} object which can be used to get the return value, or wait for the command's completion</returns>", returnParam.Type.Replace('<', '{').Replace('>', '}')));
        } else {
          doc.AppendLine("    /// <returns>A CommandAsyncResult object which can be used to wait for the command's completion</returns>");
        }
        writer.Write(doc.ToString());
      }
      writer.WriteLine("    [System.CodeDom.Compiler.GeneratedCode(\"Melmedex.Core.Commands.CodeGenerator\", \"0.0\")]");
      var paramDecls = new StringBuilder();
      assembleInvokeParams(details, paramDecls);
      string returnType = (returnParam != null) ? returnParam.Type : "Melmedex.Core.Commands.CommandAsyncResult";
      writer.WriteLine("    public static " + returnType + " InvokeAsync(" + paramDecls.ToString() + ") {");
      writer.WriteLine("      " + details.ClassName + " cmd = new " + (details.ClassName) + "();");
      assembleParamAssignments(writer, details);
      if (returnParam != null) {
        writer.WriteLine("      context.InvokeAsync(cmd);");
        writer.WriteLine("      return returnValue_;");
      } else {
        writer.WriteLine("      return context.InvokeAsync(cmd);");
      }
      writer.WriteLine("    }");
    }

    private static ReaderParamInfo findReturnValue(CodeReader.Details details) {
      foreach (var param in details.Args) {
        if (param.IsReturnValue) {
          return param;
        }
      }
      return null;
    }

    private static void writeInvokeAndWait(TextWriter writer, CodeReader.Details details) {
      ReaderParamInfo returnParam = findReturnValue(details);
      var doc = new StringBuilder();
      AssembleInvokeDoc(details, doc);
      if (doc.Length > 0) {
        writer.Write(doc.ToString());
      }
      writer.WriteLine("    [System.CodeDom.Compiler.GeneratedCode(\"Melmedex.Core.Commands.CodeGenerator\", \"0.0\")]");
      var paramDecls = new StringBuilder();
      assembleInvokeParams(details, paramDecls);
      string returnType = "void";
      if (returnParam != null) {
        if (!returnParam.Type.StartsWith("Output<")) {
          throw new InvalidOperationException("Invalid type " + returnParam.Type + " for return value");
        }
        returnType = returnParam.Type.Substring(7, returnParam.Type.Length - 8);
      }
      writer.WriteLine("    public static " + returnType + " InvokeAndWait(" + paramDecls.ToString() + ") {");
      writer.WriteLine("      " + details.ClassName + " cmd = new " + (details.ClassName) + "();");
      assembleParamAssignments(writer, details);
      writer.WriteLine("      context.InvokeAsync(cmd).Wait();");
      if (returnParam != null) {
        writer.WriteLine("      return returnValue_.Get();");
      }
      writer.WriteLine("    }");
    }

    private static void assembleParamAssignments(TextWriter writer, CodeReader.Details details) {
      foreach (var param in details.Args) {
        if (param.IsReturnValue) {
          writer.WriteLine("      {0} returnValue_ = new {0}();", param.Type);
          writer.WriteLine("      cmd.{0} = returnValue_;", param.Name);
        } else {
          writer.WriteLine("      cmd.{0} = {0};", param.Name);
        }
        writer.WriteLine("      cmd._arguments_.Add(\"{0}\");", param.Name);
      }
    }

    private static void assembleInvokeParams(CodeReader.Details details, StringBuilder sb) {
      if (details.IsQuery) {
        sb.Append("Melmedex.Core.Commands.IQueryContext context");
      } else {
        sb.Append("Melmedex.Core.Commands.IProtectedContext context");
      }
      foreach (var param in details.Args) {
        if (!param.IsReturnValue) {
          sb.Append(", ");
          sb.Append(param.ParameterDeclaration());
        }
      }
    }

    private static void AssembleInvokeDoc(CodeReader.Details details, StringBuilder doc) {
      if (details.ClassDocSummary != null) {
        foreach (var line in details.ClassDocSummary.Split('\n')) {
          doc.AppendLine("    /// " + line.Trim('\n', '\r'));
        }
      }
      doc.AppendLine("    /// <param name=\"context\">The context in which to invoke the command</param>");
      foreach (var param in details.Args) {
        if (!param.IsReturnValue) {
          doc.AppendLine("    /// <param name=\"" + param.Name + "\">");
          if (param.DocString != null) {
            foreach (var line in param.DocString.Split('\n')) {
              doc.AppendLine("    /// " + line.Trim('\n', '\r'));
            }
            doc.AppendLine("    ///");
          }
          if (param.IsOptional) {
            doc.AppendLine("    /// This parameter is optional, pass a value or null.");
          } else {
            doc.AppendLine("    /// This parameter is required, and may not be null.");
          }
          doc.AppendLine("    /// </param>");
        }
      }
    }
  }

  // ==========================================================================

  public sealed class PreProcessor : Melviren.PreProcessFilesBuildTask.IBuildTimeFileProcessor {
    private bool NeedToGenerate(string target, string src, DateTime assemblyLastWrite, Melviren.PreProcessFilesBuildTask.LogHandler log) {
      if (!File.Exists(target)) {
        log.LogDebug("Generating {0}", target);
        return true;
      }

      if (!File.Exists(src)) {
        return false;
      }

      var existingWrite = File.GetLastWriteTimeUtc(target);

      // If the code generator has been updated, we'll need to regenerate the file.
      if (assemblyLastWrite > existingWrite) {
        log.LogDebug("Regenerating {0}: code generator assembly updated", target);
        return true;
      }

      // If the source file has changed, we'll need to generate it.
      if (File.GetLastWriteTimeUtc(src) > existingWrite) {
        log.LogDebug("Regenerating {0}: source file {1} updated", target, src);
        return true;
      }

      return false;
    }

    public List<string> CreateOrUpdateFiles(
        string platformOutputDir,
        List<string> inputSourceList,
        Melviren.PreProcessFilesBuildTask.BuildConfigInfo buildInfo,
        Melviren.PreProcessFilesBuildTask.IMessageReporter messageReporter) {
      var log = new Melviren.PreProcessFilesBuildTask.LogHandler(messageReporter, "Command Code Generator");
      if (!Directory.Exists(platformOutputDir)) {
        Directory.CreateDirectory(platformOutputDir);
        log.LogInfo("Created output directory {0}", platformOutputDir);
      }
      List<string> outputFiles = new List<string>();
      var genAssemblyWriteTime = File.GetLastWriteTimeUtc(System.Reflection.Assembly.GetExecutingAssembly().Location);

      int n = 0, updated = 0;
      foreach (var src in inputSourceList) {
        var qualifiedName = src.Substring(0, src.Length - 3).Replace('\\', '_').Replace('/', '_');
        var targetPath = platformOutputDir + "/" + qualifiedName + ".Command.cs";
        var reader = new CodeReader();
        if (File.Exists(src)) {
          List<CodeReader.Details> codeDetails;
          using (var sr = new StreamReader(src)) {
            codeDetails = reader.ReadCode(sr);
          }
          if (codeDetails != null) {
            if (NeedToGenerate(targetPath, src, genAssemblyWriteTime, log)) {
              log.LogDebug("Updating {0} from {1}", targetPath, src);
              using (TextWriter writer = new StreamWriter(targetPath)) {
                CodeWriter.Write(codeDetails, writer, src);
                WrapperWriter.Write(codeDetails, writer, src);
              }
              ++updated;
            }
            outputFiles.Add(targetPath);
            ++n;
          }
        }
      }
      log.LogInfo("Updated {0}/{1} command files", updated, n);
      return outputFiles;
    }
  }

}
