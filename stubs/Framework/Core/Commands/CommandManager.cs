// Host stand-in: the registry of commands and queries, and their invocation by name or by object.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Melmedex.Core.ProgressMonitoring;

namespace Melmedex.Core.Commands
{
    public partial class CommandManager
    {
        private readonly Dictionary<string, Type> _commands = new Dictionary<string, Type>();
        private readonly HashSet<Assembly> _assemblies = new HashSet<Assembly>();

        public CommandManager(ExecutionContext rootContext) { RootContext = rootContext; }

        public ExecutionContext RootContext { get; private set; }

        public IEnumerable<string> CommandNames { get { return _commands.Keys; } }

        public bool IsAssemblyRegistered(Assembly assembly) { return _assemblies.Contains(assembly); }

        public void RegisterAllFromExecutingAssembly() { RegisterAllFromAssembly(Assembly.GetCallingAssembly()); }

        public void UnregisterAllFromExecutingAssembly() { UnregisterAllFromAssembly(Assembly.GetCallingAssembly()); }

        /// <summary>Registers every [Command]/[Query] class of the assembly under its name, namespaced name and alias.</summary>
        public void RegisterAllFromAssembly(Assembly assembly)
        {
            if (!_assemblies.Add(assembly)) return;
            Type[] types;
            try { types = assembly.GetTypes(); }
            catch (ReflectionTypeLoadException e) { types = e.Types.Where(t => t != null).ToArray(); }
            foreach (var type in types)
                if (!type.IsAbstract) Register(type);
        }

        public void Register(Type type)
        {
            var attribute = type.GetCustomAttribute<CommandAttribute>(false);
            if (attribute == null) return;
            string name = string.IsNullOrEmpty(attribute.Name) ? type.Name : attribute.Name;
            var names = new List<string> { name };
            foreach (var suffix in new[] { "Command", "Query" }) if (string.IsNullOrEmpty(attribute.Name) && name.EndsWith(suffix) && name.Length > suffix.Length) names.Add(name.Substring(0, name.Length - suffix.Length));
            if (!string.IsNullOrEmpty(attribute.Namespace)) names.Add(attribute.Namespace + "." + name);
            if (!string.IsNullOrEmpty(attribute.DeprecatedAlias)) names.Add(attribute.DeprecatedAlias);
            foreach (var n in names)
                if (!_commands.ContainsKey(n)) _commands[n] = type;
        }

        public void UnregisterAllFromAssembly(Assembly assembly)
        {
            _assemblies.Remove(assembly);
            foreach (var key in _commands.Where(p => p.Value.Assembly == assembly).Select(p => p.Key).ToList())
                _commands.Remove(key);
        }

        public Type Find(string name)
        {
            Type type;
            if (name != null && _commands.TryGetValue(name, out type)) return type;
            return null;
        }

        /// <summary>The [Parameter] fields and properties of a command class.</summary>
        public static IEnumerable<MemberInfo> GetParameters(Type type)
        {
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
            return type.GetFields(flags).Cast<MemberInfo>().Concat(type.GetProperties(flags))
                .Where(m => m.IsDefined(typeof(ParameterAttribute), true));
        }

        public static Type MemberType(MemberInfo member)
        {
            return member is FieldInfo f ? f.FieldType : ((PropertyInfo)member).PropertyType;
        }

        public static object GetValue(MemberInfo member, object target)
        {
            return member is FieldInfo f ? f.GetValue(target) : ((PropertyInfo)member).GetValue(target);
        }

        public static void SetValue(MemberInfo member, object target, object value)
        {
            if (member is FieldInfo f) f.SetValue(target, value); else ((PropertyInfo)member).SetValue(target, value);
        }

        /// <summary>A new instance of the named command with its parameters set from the arguments.</summary>
        public object Create(string name, IDictionary<string, object> arguments)
        {
            var type = Find(name);
            if (type == null) throw new CommandFailedException("Unknown command or query '" + name + "'.");
            var command = Activator.CreateInstance(type, true);
            var given = new Dictionary<string, object>(arguments ?? new Dictionary<string, object>(), StringComparer.OrdinalIgnoreCase);
            foreach (var member in GetParameters(type))
            {
                var attribute = member.GetCustomAttribute<ParameterAttribute>(true);
                var memberType = MemberType(member);
                object value;
                string key = given.ContainsKey(member.Name) ? member.Name : attribute.DeprecatedAlias;
                if (key != null && given.TryGetValue(key, out value))
                {
                    given.Remove(key);
                    if (typeof(IOutput).IsAssignableFrom(memberType) && !(value is IOutput))
                    {
                        var output = (IOutput)Activator.CreateInstance(memberType);
                        if (value != null) output.SetObject(value);
                        value = output;
                    }
                    SetValue(member, command, ValueConverter.Convert(value, memberType));
                }
                else if (typeof(IOutput).IsAssignableFrom(memberType))
                    SetValue(member, command, Activator.CreateInstance(memberType));
                else if (attribute.Default != null)
                    SetValue(member, command, ValueConverter.Convert(attribute.Default, memberType));
                else if (!attribute.IsOptional && !attribute.IsReturnValue && attribute.Default == null && GetValue(member, command) == null)
                    throw new CommandFailedException(string.Format("{0}: the required argument '{1}' is missing.", name, member.Name));
            }
            if (given.Count > 0)
                throw new CommandFailedException(string.Format("{0}: unknown argument '{1}'.", name, given.Keys.First()));
            return command;
        }

        /// <summary>The values of the return-value parameters: one value, a dictionary of several, or null.</summary>
        public static object GetReturnValue(object command)
        {
            var results = new Dictionary<string, object>();
            foreach (var member in GetParameters(command.GetType()))
            {
                var attribute = member.GetCustomAttribute<ParameterAttribute>(true);
                var value = GetValue(member, command);
                if (attribute.IsReturnValue)
                    results[member.Name] = value is IOutput output ? output.Value : value;
            }
            if (results.Count == 0) return null;
            return results.Count == 1 ? results.Values.First() : results;
        }

        /// <summary>Runs a command object in the context: ICommand, IQuery or a class declaring Execute alone.</summary>
        public CommandAsyncResult Execute(ExecutionContext context, object command, IProgressMonitor progressMonitor = null)
        {
            if (command == null) return new CommandAsyncResult(null, new ArgumentNullException("command"));
            var child = context.CreateChild(progressMonitor);
            CurrentContext.Push(child);
            try
            {
                foreach (var member in GetParameters(command.GetType()))
                    if (typeof(IOutput).IsAssignableFrom(MemberType(member)) && GetValue(member, command) == null)
                        SetValue(member, command, Activator.CreateInstance(MemberType(member)));
                if (command is ICommand c) c.Execute(child);
                else if (command is IQuery q) q.Execute(child);
                else
                {
                    var method = command.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                        .FirstOrDefault(m => m.Name == "Execute" && m.GetParameters().Length == 1 && m.GetParameters()[0].ParameterType.IsAssignableFrom(typeof(ExecutionContext)));
                    if (method == null) throw new CommandFailedException(command.GetType().Name + " has no Execute method.");
                    try { method.Invoke(command, new object[] { child }); }
                    catch (TargetInvocationException e) { throw e.InnerException; }
                }
                Melmedex.ProjectSchematic.ComponentStates.CommandRan(child, command);
                KeepForUndo(context, command);
                return new CommandAsyncResult(command, null);
            }
            catch (Exception e)
            {
                return new CommandAsyncResult(command, e);
            }
            finally
            {
                CurrentContext.Pop();
            }
        }
    }
}
