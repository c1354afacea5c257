/*
 * Holds one parsed property's type, name, doc text and flags, and renders it back as a type or
 * parameter declaration.
 */
namespace Melmedex.Core.Commands.CodeGenerator {
  public class ReaderParamInfo {
    public string Name;
    public string Type;
    public string DocString;
    public bool IsOptional;
    public bool IsReturnValue;
    public bool NullableIfOptional = false;

    public ReaderParamInfo(string type, string name) {
      Type = type;
      Name = name;
      // A trailing "?" marks the parameter optional; e.g. "int?" stores Type "int" and
      // TypeDeclaration restores "int?".
      if (Type.EndsWith("?")) {
        IsOptional = true;
        NullableIfOptional = true;
        Type = Type.TrimEnd('?', ' ');
      }
    }

    public string TypeDeclaration() {
      var decl = Type;
      if (IsOptional && NullableIfOptional) {
        decl = decl + "?";
      }
      return decl;
    }

    public string ParameterDeclaration() {
      return TypeDeclaration() + " " + Name;
    }
  }

}
