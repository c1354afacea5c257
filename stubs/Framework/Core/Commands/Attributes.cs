// Host stand-in: the command, query and parameter attributes the add-ins mark their classes with.
using System;
using Melmedex.Core.DataSpecs;

namespace Melmedex.Core.Commands
{
    [AttributeUsage(AttributeTargets.Class, Inherited = false)]
    public partial class CommandAttribute : Attribute
    {
        public CommandAttribute() { }
        public CommandAttribute(string name) { Name = name; }
        public string Name { get; set; }
        public string Namespace { get; set; }
        public ExposureLevel Exposure { get; set; }
        public string DeprecatedAlias { get; set; }
        public string Feature { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class, Inherited = false)]
    public partial class QueryAttribute : CommandAttribute
    {
        public QueryAttribute() { }
        public QueryAttribute(string name) : base(name) { }
        public string QueryName { get { return Name; } set { Name = value; } }
    }

    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
    public partial class ParameterAttribute : Attribute
    {
        public bool IsReturnValue { get; set; }
        public bool IsOptional { get; set; }
        public object Default { get; set; }
        public ExposureLevel Exposure { get; set; }
        public string DeprecatedAlias { get; set; }
        public string Description { get; set; }
        public string Documentation { get; set; }
        public string EntityType { get; set; }
        public bool Hidden { get; set; }
        public string ReturnValueVariableName { get; set; }
        public Type SpecType { get; set; }
    }
}
