using System;
using System.Collections.Generic;
using Melmedex.ParameterManager.Commands;
using Melmedex.ParameterManager.Queries;
using Melmedex.Core.Commands;
using Melmedex.Core.Commands.Standard;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.Units;
using Melmedex.Utilities.Collections;
using System.Globalization;

namespace Melmedex.Addins.Infrastructure.DesignPoints
{
	/// <summary>
	/// Methods for creating, editing, accessing, and deleting input and output parameters.
	/// </summary>
	public static class ParameterHelper
	{
		#region Commonly-Used Property Names

		/// <summary>
		/// Commonly-used property name for a parameter name.
		/// </summary>
		public const string c_ParameterName = "ParameterName";

		/// <summary>
		/// Commonly-used property name for a parameter type.
		/// </summary>
		public const string c_ParameterType = "ParameterType";

		/// <summary>
		/// Commonly-used property name for a parameter key.
		/// </summary>
		public const string c_ParameterKey = "ParameterPath";

		/// <summary>
		/// Commonly-used property name for a parameter key.
		/// </summary>
		public const string c_ParameterId = "ParameterId";

		/// <summary>
		/// Commonly-used property name for a parameter quantity.
		/// </summary>
		public const string c_QuantityName = "QuantityName";

		/// <summary>
		/// Commonly-used property name for a parameter description.
		/// </summary>
		public const string c_Description = "Description";

		/// <summary>
		/// Commonly-used property name for a parameter value's quantity name (quantity of this parameter's value's value).
		/// </summary>
		public const string c_ValueQuantityName = "ValueQuantityName";

		/// <summary>
		/// Commonly-used property name for a parameter value's type (quantity, string, int, double, etc.).
		/// </summary>
		public const string c_VariableType = "VariableType";

		/// <summary>
		/// Commonly-used property name for a parameter value's value.
		/// </summary>
		public const string c_LastValue = "LastValue";

		/// <summary>
		/// Commonly-used property name for a parameter value's value.
		/// </summary>
		public const string c_Value = "Value";

		#endregion

		/// <summary>
		/// Creates a new input parameter adapter based on the input variable definition file and binds it to the 
		/// supplied DesignPointParameter object.
		/// </summary>
		/// <param name="context">Command context</param>
		/// <param name="container">Container in which to create new input parameter adapter</param>
		/// <param name="parameter">Parameter object used to generate an input parameter adapter</param>
		/// <returns>Created input parameter adapter reference</returns>
		public static DataReference CreateInputParameter(IFullContext context, DataObjectContainer container,
			DesignPointParameter parameter)
		{
			// A parameter whose key already matches an adapter in this container is not created
			// again; the caller gets null instead of a reference.
			if (GetParameter(context, container.ContainerReference, parameter.Key) != null)
			{
				return null;
			}
			// Create a parameter adapter type spec based on a quantity.
			var spec = new ParameterAdapterTypeSpec(typeof(Quantity), container);
			// An empty or null quantity name is stored as null on the value spec rather than as an
			// empty string.
			if (String.IsNullOrEmpty(parameter.Quantity))
				spec.SetValueSpecProperty( c_QuantityName, null );
			else
				spec.SetValueSpecProperty( c_QuantityName, parameter.Quantity );
			// Set its specific adapter desriptive properties.
			spec.DefineAdapterProperty(c_ParameterName, new StringSpec());
			// The ParameterId and ParameterPath properties are both filled from the parameter key,
			// so lookups by either property find the same adapter.
			spec.DefineAdapterProperty(c_ParameterId, new StringSpec());
			spec.DefineAdapterProperty(c_ValueQuantityName, new StringSpec());
			spec.DefineAdapterProperty(c_ParameterKey, new StringSpec());
			spec.DefineAdapterProperty(c_Description, new StringSpec());
			spec.DefineAdapterProperty(c_ParameterType, new EnumSpec<ParameterType>());
			var lastValueSpec = new QuantitySpec() { Usage = SpecUsage.Optional };
			// LastValue is optional so that an adapter can exist before any value has been
			// applied.
			spec.DefineAdapterProperty(c_LastValue, lastValueSpec);
			// Create the actual data object based on this spec.
			DataObject parameterObject;
			// The object is built and attached to the container under the write lock; the create
			// command runs only after the lock is released.
			using (context.ContainerWriteLock(container.ContainerReference))
			{
				parameterObject = new DynamicDataObject(spec, parameter.Name);
				parameterObject.SetProperties(GetParameterProperties(parameter));
				// LastValue starts equal to Value, so a new input reports its initial value as the
				// last applied one.
				parameterObject.SetProperty(c_LastValue, parameterObject.GetProperty(c_Value));
				parameterObject.Container = container;
			}
			// This returns the command's result for the new adapter's Value property, not the
			// adapter reference itself.
			return CreateInputParameterCommand.InvokeAndWait(context, parameter.Name, parameterObject.GetDataReference(), ParameterHelper.c_Value);
		}

		/// <summary>
		/// Creates a new output parameter adapter from the provided DesignPointParameter object.
		/// </summary>
		/// <param name="context">Command context</param>
		/// <param name="container">Container in which to create new output parameter adapter</param>
		/// <param name="parameter">Parameter object used to generate an output parameter adapter</param>
		/// <returns>Created output parameter adapter reference</returns>
		public static DataReference CreateOutputParameter(IFullContext context, DataObjectContainer container,
			DesignPointParameter parameter)
		{
			// As with inputs, a duplicate key returns null and nothing is created.
			if (GetParameter(context, container.ContainerReference, parameter.Key) != null)
			{
				return null;
			}
			// Create a parameter adapter type spec based on a quantity.
			var spec = new ParameterAdapterTypeSpec(typeof(Quantity), container);
			if (String.IsNullOrEmpty(parameter.Quantity))
				spec.SetValueSpecProperty( c_QuantityName, null );
			else
				spec.SetValueSpecProperty( c_QuantityName, parameter.Quantity );
			// Set its specific adapter desriptive properties.
			spec.DefineAdapterProperty(c_ParameterName, new StringSpec());
			spec.DefineAdapterProperty(c_ValueQuantityName, new StringSpec());
			spec.DefineAdapterProperty(c_ParameterId, new StringSpec());
			spec.DefineAdapterProperty(c_ParameterKey, new StringSpec());
			spec.DefineAdapterProperty(c_Description, new StringSpec());
			spec.DefineAdapterProperty(c_ParameterType, new EnumSpec<ParameterType>());
			var lastValueSpec = new QuantitySpec() { Usage = SpecUsage.Optional };
			spec.DefineAdapterProperty(c_LastValue, lastValueSpec);
			// Create the actual data object based on this spec.
			DynamicDataObject parameterObject;
			DataReference result;
			// Unlike the input path, LastValue is not seeded here, so it stays empty until the
			// first update.
			using (context.ContainerWriteLock(container.ContainerReference))
			{
				parameterObject = new DynamicDataObject(spec, parameter.Name);
				parameterObject.SetProperties(GetParameterProperties(parameter));
				parameterObject.Container = container;
			}
			result = CreateOutputParameterCommand.InvokeAndWait(context, parameter.Name, parameterObject.GetDataReference(), c_Value);
			// Value is switched to Required only after the create command has returned, under a
			// fresh write lock.
			using ( context.ContainerWriteLock(container.ContainerReference) )
				parameterObject.TypeSpec.GetMember(c_Value).Usage = SpecUsage.Required;
			return result;
		}

		/// <summary>
		/// Creates a <see cref="DesignPointParameter"/> object from the provided properties.
		/// </summary>
		/// <param name="properties">Parameter properties</param>
		/// <returns>Created parameter object</returns>
		public static DesignPointParameter CreateParameter(ReadOnlyDictionary<string, object> properties)
		{
			// Each cast requires the key to be present with that exact type; a missing key or
			// wrong type throws.
			var paramData = new DesignPointParameter()
			{
				Name = (string)properties[c_ParameterName],
				Key = (string)properties[c_ParameterKey]
			};
			Quantity quant = (Quantity)properties[c_Value];
			// Invariant culture keeps the text parseable by the invariant double.Parse calls
			// below, for example 1.5 always and never 1,5.
			paramData.Value = quant.Value.ToString(CultureInfo.InvariantCulture);
			// A null unit becomes an empty string so callers never see null here.
			paramData.Unit = string.IsNullOrEmpty(quant.Unit) ? string.Empty : quant.Unit;
			paramData.Quantity = (string)properties[c_ValueQuantityName];
			paramData.Type = (ParameterType)properties[c_ParameterType];
			return paramData;
		}

		/// <summary>
		/// Returns the adapter object associated with <paramref name="parameter"/>.
		/// </summary>
		/// <param name="context">Command context</param>
		/// <param name="container">Container reference in which to search for parameter adapters</param>
		/// <param name="parameter">Parameter object associated with parameter adapter</param>
		/// <returns>Parameter adapter reference</returns>
		public static DataReference GetParameterAdapter(IFullContext context, DataContainerReference container, DesignPointParameter parameter)
		{
			DataReference paramAdapter = null;
			var parameterKey = parameter.Key;
			// Find param adapter based on key
			using (context.ContainerReadLock(container))
			{
				// Returns the first adapter whose ParameterId equals the key, or null if none
				// matches.
				foreach (DataReference name in context.Project.GetDataReferencesByType(container,
									"ParameterAdapter"))
				{
					if ((string)context.Project.GetProperty(name, c_ParameterId) == parameterKey)
					{
						paramAdapter = name;
						break;
					}
				}
			}
			return paramAdapter;

		}

		/// <summary>
		/// Copies the adapter's current Value into LastValue, recording it as the last applied
		/// value; it throws if no adapter matches the key.
		/// </summary>
		public static void UpdateLastAppliedParameterValue(IFullContext context, DataContainerReference container,
			DesignPointParameter parameter)
		{
			DataReference paramAdapter = null;
			paramAdapter = GetParameterAdapter(context, container, parameter);
			if (paramAdapter == null)
			{
				throw new ApplicationException("Could not locate ParameterAdapter object for parameter " + parameter.Key);
			}
			object value;
			// The read and the write share one write lock so that Value cannot change between
			// them.
			using (context.ContainerWriteLock(paramAdapter.Container))
			{
				value = context.Project.GetProperty(paramAdapter, c_Value);
				context.Project.SetProperty(paramAdapter, c_LastValue, value);
			}
		}

		/// <summary>
		/// Updates an output parameter adapter object with the provided value.
		/// </summary>
		/// <param name="context">Command context</param>
		/// <param name="container">Container in which to search for client parameter adapter object</param>
		/// <param name="parameter">Parameter object associated with output parameter adapter</param>
		public static void UpdateOutputParameterValue(IFullContext context, DataContainerReference container,
			DesignPointParameter parameter)
		{
			DataReference paramAdapter = null;
			var parameterKey = parameter.Key;
			Quantity quant = null;
			paramAdapter = GetParameterAdapter(context, container, parameter);
			if (paramAdapter == null)
			{
				throw new ApplicationException("Could not locate ParameterAdapter object for parameter " +
				                               parameterKey);
			}
			// Parsing happens before any lookup of the stored value, so malformed text throws a
			// FormatException and leaves the adapter unchanged.
			var newValue = double.Parse(parameter.Value, CultureInfo.InvariantCulture);
			using (context.ContainerReadLock(paramAdapter.Container))
			{
				quant = (Quantity)context.Project.GetProperty(paramAdapter, c_Value);

				// The type check comes before any write, so a non-output parameter changes
				// nothing.
				if (parameter.Type != ParameterType.Output)
				{
					throw new UserReadableFailureException(
						"Unable to set output parameter value from non-output parameter.");
				}
			}
			// Save current value as LastValue
			SetEntityPropertyCommand.InvokeAndWait(context, paramAdapter, c_LastValue, quant);
			// Set the outputs value
			Quantity paramValueQuantity = new Quantity(newValue, parameter.Unit);
			// LastValue was written first, so it holds the value from before this update, for
			// example 3 when Value goes from 3 to 5.
			SetEntityPropertyCommand.InvokeAndWait(context, paramAdapter, c_Value, paramValueQuantity);
		}

		/// <summary>
		/// Builds a dictionary of parameter properties that can be set via
		/// <see cref="SetPropertiesCommand"/>. The provided values are appropriate for typical C# or
		/// automation use.
		/// </summary>
		/// <param name="parameter">Parameter object containing values used to build dictionary</param>
		/// <returns>Dictionary of properties</returns>
		public static Dictionary<string, object> GetParameterProperties(DesignPointParameter parameter)
		{
			// Name, quantity, id, key and type go in first; Value is added last because it has to
			// be parsed.
			var properties = new Dictionary<string, object>() { 
				{
					c_ParameterName, parameter.Name
				},
				{
					c_ValueQuantityName, parameter.Quantity
				},
				{
					c_ParameterId, parameter.Key
				},
				{
					ParameterHelper.c_ParameterKey, parameter.Key
				},
				{
					ParameterHelper.c_ParameterType, parameter.Type
				}};
			// A Value that is not invariant-culture numeric text throws here, so the dictionary is
			// never returned partly filled.
			Quantity quant = new Quantity(double.Parse(parameter.Value, CultureInfo.InvariantCulture), parameter.Unit);
			properties.Add(c_Value, quant);
			return properties;
		}

		/// <summary>
		/// Builds a <see cref="DesignPointParameter"/> object from a parameter adapter data reference.
		/// </summary>
		/// <param name="context">Command context</param>
		/// <param name="ParamAdaptRef">Reference of parameter adapter object</param>
		/// <returns>Created parameter object</returns>
		public static DesignPointParameter BuildParameter(IFullContext context, DataReference ParamAdaptRef)
		{
			DesignPointParameter returnParam = new DesignPointParameter();
			ReadOnlyDictionary<string, object> paramProps;
			paramProps = context.Project.GetProperties(ParamAdaptRef);
			returnParam.Name = (string)paramProps[c_ParameterName];
			// An empty default keeps Value non-null when the stored value is not a Quantity.
			returnParam.Value = "";
			returnParam.Key = (string)paramProps[c_ParameterKey];
			returnParam.Type = (ParameterType)paramProps[c_ParameterType];
			object value = paramProps[c_Value];
			// This is an exact type match, so a subclass of Quantity takes the ToString branch and
			// gets no Unit or Quantity.
			if (value.GetType() == typeof(Quantity))
			{
				Quantity quant = (Quantity)value;
				returnParam.Value = quant.Value.ToString(CultureInfo.InvariantCulture);
				returnParam.Unit = string.IsNullOrEmpty(quant.Unit) ? string.Empty : quant.Unit;
				returnParam.Quantity = (string)paramProps[c_ValueQuantityName];
			}
			else
			{
				returnParam.Value = value.ToString();
			}
			return returnParam;
		}

		/// <summary>
		/// Deletes a parameter from the container based on the provided parameter object.
		/// </summary>
		/// <param name="context">Command context</param>
		/// <param name="container">Container in which to search for provided parameter</param>
		/// <param name="parameter">parameter object describing input parameter</param>
		public static void DeleteParameter(IFullContext context,
									DataObjectContainer container,
									DesignPointParameter parameter)
		{
			var paramAdapter = GetParameterAdapter(context, container.ContainerReference, parameter);
			if (paramAdapter == null)
				return;
			// Linked parameters are disassociated from the adapter's Value property before each
			// one is deleted.
			var parameters = GetParametersForEntityPropertyQuery.InvokeAndWait(context, paramAdapter, c_Value);
			foreach (DataReference param in parameters)
			{
				DisassociateParameterCommand.InvokeAndWait(context, param, paramAdapter, c_Value);
				// A failed delete is ignored, so the adapter is still removed even if a linked
				// parameter survives.
				try
				{
					DeleteParameterCommand.InvokeAndWait(context, param);
				}
				catch { }
			}

			// The adapter object itself is removed last, under a write lock.
			using ( context.ContainerWriteLock(container.ContainerReference) )
				container.DeleteDataObject(container.GetDataObject(paramAdapter));
		}

		/// <summary>
		/// Deletes all parameters from the container based on the provided container reference.
		/// </summary>
		/// <param name="context">Command context</param>
		/// <param name="container">Container in which to search for parameter input file reference</param>
		public static void DeleteAllParameters(IFullContext context, DataObjectContainer container)
		{
			// Each deletion looks the adapter up again by key through ParameterId.
			foreach (var param in GetParametersQuery(context, container.ContainerReference))
			{
				DeleteParameter(context, container, param);
			}
		}

		/// <summary>
		/// Returns a list of DesignPointParameter objects associated with the container supplied.
		/// </summary>
		/// <param name="context">Command context</param>
		/// <param name="container">Container in which to search for the parameter input file reference</param>
		public static List<DesignPointParameter> GetParametersQuery(IFullContext context, DataContainerReference container)
		{
			List<DesignPointParameter> returnList = new List<DesignPointParameter>();
			using ( context.ContainerReadLock(container) )
			{
				foreach (DataReference paramAdapterRef in context.Project.GetDataReferencesByType(container,
						"ParameterAdapter"))
				{
					// The list follows the order of the type query; an adapter with unexpected
					// property types makes BuildParameter throw.
					returnList.Add(BuildParameter(context, paramAdapterRef));
				}
			}
			return returnList;
		}

		/// <summary>
		/// Returns the first adapter whose ParameterPath equals the key, built into a parameter
		/// object, or null if none matches.
		/// </summary>
		public static DesignPointParameter GetParameter(IFullContext context, DataContainerReference container, string parameterKey)
		{
			using (context.ContainerReadLock(container))
			{
				foreach (DataReference paramAdapterRef in context.Project.GetDataReferencesByType(container,
						"ParameterAdapter"))
				{
					if ((string)context.Project.GetProperties(paramAdapterRef)[c_ParameterKey] == parameterKey)
					{
						return BuildParameter(context, paramAdapterRef);
					}
				}
			}
			return null;
		}
	}
}
