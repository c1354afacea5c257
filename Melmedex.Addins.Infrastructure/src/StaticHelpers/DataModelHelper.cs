using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Reflection;

using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;

using Melmedex.Core;
using Melmedex.Core.Locale;

namespace Melmedex.Addins.Infrastructure.StaticHelpers
{
    /// <summary>
    /// Static helpers around the data model. Calls into context.Project in this class are wrapped
    /// in the container's read lock, or its write lock for writes, and the lock is held only for
    /// that one call.
    /// </summary>
    public static class DataModelHelper
    {
        /// <summary>
        /// Gets the value of a property on a <see cref="DataReference"/> statically if available
        /// and using reflection in all other cases.
        /// </summary>
        /// <typeparam name="T">The property type.</typeparam>
        /// <param name="context">The query context to use when accessing the database.</param>
        /// <param name="reference">The instance to get a value from.</param>
        /// <param name="property">The name of the property to retrieve the value for.</param>
        /// <returns>The value of the property for the instance.</returns>
        public static T GetProperty<T>(
            IQueryContext context,
            DataReference reference,
            string property)
        {
            if (reference == null)
            {
                throw new System.ArgumentNullException("reference", "The given reference can not be null.");
            }

            if (string.IsNullOrEmpty(property))
            {
                throw new System.ArgumentNullException("property", "You must specify a property name.");
            }

            // Stays default(T) unless a read succeeds, and is what the caller gets back on every
            // failure after the argument checks: a missing member, a failed bind, a wrong type or
            // a lock failure. None of these reach the caller as an exception.
            T value = default(T);

            try
            {
                try
                {
                    // First try static casting to the type.
                    TypeSpec specification = GetTypeSpec(context, reference);
                    // A member missing from the spec, or a spec that cannot be found (GetTypeSpec
                    // throws), sends the call to the reflection path below.
                    if (specification.HasMember(property))
                    {
                        using (context.ContainerReadLock(reference.Container))
                        {
                            // The double cast unboxes and does not convert. Reading a property
                            // stored as an int with T = double throws here. When the reflection
                            // path hands back the same int, its cast fails too and the caller
                            // receives 0.0.
                            value = (T)(object)context.Project.GetProperty(reference, property);
                        }

                        return value;
                    }
                }
                catch (ContainerLockException)
                {
                    // Rethrowing skips the reflection fallback. The enclosing catch still absorbs
                    // the exception, so the caller gets default(T) rather than an error.
                    throw;
                }
                catch (System.Exception)
                {
                    // Swallow, if this doesn't work we will fallback to reflection
                }

                // The static spec call may fail due to missing properties or because 
                // NoBindPropertyNames has pass-by-value defined for the property.
                // The fallback that catches this is reflection which can access any property
                // in the underlying object.
                object obj = TryBind<object>(context, reference);
                // TryBind returns null when the object does not bind. obj.GetType() then throws
                // and the outer catch returns default(T). This path runs without any container
                // lock.
                value =
                    (T)
                        obj.GetType().InvokeMember(
                            property,
                            BindingFlags.GetField | BindingFlags.GetProperty,
                            null,
                            obj,
                            new object[] { },
                            System.Globalization.CultureInfo.InvariantCulture);

                return value;
            }
            catch (System.Exception)
            {
                // Finally, if the property doesn't exist or can't be accessed 
                // it will throw an exception, and we can't do much about it.
            }

            return value;
        }

        /// <summary>
        /// Sets the value of a property on a <see cref="DataReference"/> statically if 
        /// available and using reflection in all other cases.
        /// </summary>
        /// <typeparam name="T">Type of the property.</typeparam>
        /// <param name="context">The write context used to perform this operation.</param>
        /// <param name="reference">A reference to the object to set the property on.</param>
        /// <param name="property">The name of the property to set.</param>
        /// <param name="value">The value to set.</param>
        public static void SetProperty<T>(
            IFullContext context,
            DataReference reference,
            string property,
            T value)
        {
            if (reference == null)
            {
                throw new System.ArgumentNullException("reference", "The given reference can not be null.");
            }

            if (string.IsNullOrEmpty(property))
            {
                throw new System.ArgumentNullException("property", "You must specify a property name.");
            }

            // Failures after the argument checks, other than a container lock failure, are
            // swallowed the same way as in GetProperty, so such a write returns without any error.
            try
            {
                try
                {
                    // First try static casting to the type.
                    TypeSpec specification = GetTypeSpec(context, reference);
                    if (specification.HasMember(property))
                    {
                        using (context.ContainerWriteLock(reference.Container))
                        {
                            context.Project.SetProperty(reference, property, (object)value);
                        }

                        return;
                    }
                }
                catch (ContainerLockException)
                {
                    // As in GetProperty, this skips the reflection fallback. The outer catch
                    // passes it on, so a lock failure reaches the caller.
                    throw;
                }
                catch (System.Exception)
                {
                    // Swallow, if this doesn't work we will fallback to reflection
                }

                // The static spec call may fail due to missing properties or because 
                // NoBindPropertyNames has pass-by-value defined for the property.
                // The fallback that catches this is reflection which can access any property
                // in the underlying object.

                object obj = TryBind<object>(context, reference);
                // Runs outside any container lock, unlike the static path above. A null bind
                // result makes obj.GetType() throw, and the outer catch absorbs that.
                obj.GetType().InvokeMember(
                    property,
                    BindingFlags.SetField | BindingFlags.SetProperty,
                    null,
                    obj,
                    new object[] { value },
                    System.Globalization.CultureInfo.InvariantCulture);
            }
            catch (ContainerLockException)
            {
                throw;
            }
            catch (System.Exception)
            {
                // Finally, if the property doesn't exist it will throw an exception, 
                // and we can't do much about it.
            }
        }

        /// <summary>
        /// Gets the <see cref="TypeSpec"/> for the underlying object defined by the <see cref="DataReference"/>.
        /// </summary>
        /// <param name="context">The query context to use when accessing the database.</param>
        /// <param name="reference">The reference to get the TypeSpec for</param>
        /// <returns>The TypeSpec for the underlying object defined by the <see cref="DataReference"/></returns>
        public static TypeSpec GetTypeSpec(IQueryContext context, DataReference reference)
        {
            if (reference == null)
            {
                throw new System.ArgumentNullException("reference", "The given reference can not be null.");
            }

            TypeSpec specification = null;
            using (context.ContainerReadLock(reference.Container))
            {
                specification = context.Project.GetTypeSpec(reference);
            }

            // A null spec becomes an exception so callers can rely on a non-null result.
            // GetProperty and SetProperty catch it and fall back to reflection.
            if (specification == null)
            {
                throw new System.InvalidOperationException(
                    "Cannot find TypeSpec for: " + reference.DataIdentifier.Name);
            }

            return specification;
        }

        /// <summary>
        /// If <see cref="BindingAttributes"/> are available for a <see cref="DataReference"/>,
        /// as given by <see cref="DataProject.Bind"/> this method will attempt to bind the reference 
        /// and return the value if there is no errors.
        /// </summary>
        /// <typeparam name="T">The type that is expected to be returned by the bind attempt.</typeparam>
        /// <param name="context">The query context to use when accessing the database.</param>
        /// <param name="reference">A reference to get a value from.</param>
        /// <returns>The value the reference binds to. Returns <code>null</code> if the reference can not be bound.</returns>
        public static T TryBind<T>(
            IQueryContext context,
            DataReference reference) where T : class
        {
            // Null is returned both when the reference does not implement T and when anything
            // throws, including a null reference. Callers cannot tell the two cases apart.
            T value = default(T);

            try
            {
                using (context.ContainerReadLock(reference.Container))
                {
                    if (context.Project.Implements<T>(reference))
                    {
                        // Bind it.
                        value = context.Project.Bind<T>(reference);
                    }
                }
            }
            catch (System.Exception)
            {
                // Intentionally left blank.
            }

            return value;
        }

        /// <summary>
        /// Resumes the specified property from the source properties collection.
        /// </summary>
        /// <typeparam name="T">The type of the property value</typeparam>
        /// <param name="properties">The source properties.</param>
        /// <param name="propertyName">Name of the property.</param>
        /// <param name="defaultValue">The default value.</param>
        /// <returns>Property value if it exists in the collection; default value otherwise.</returns>
        public static T ResumeProperty<T>(
            System.Collections.Generic.IDictionary<string, object> properties,
            string propertyName,
            T defaultValue)
        {
            object value = null;
            // Only a missing key falls back to defaultValue. A stored value of another type
            // throws: an int 5 read with T = long raises InvalidCastException. A stored null
            // yields null for reference types and throws for value types. A null dictionary throws
            // as well.
            if (properties.TryGetValue(propertyName, out value))
            {
                return (T)value;
            }

            return defaultValue;
        }

        /// <summary>
        /// Get the single data object of a specific type from the given container.  
        /// </summary>
        /// <typeparam name="T">The type of the data object.</typeparam>
        /// <param name="container">The container in which we search for the specified type.</param>
        /// <returns>The first found instance of the specified type.</returns>
        public static T GetSingleDataObjectByType<T>(DataObjectContainer container)
            where T : DataObject
        {
            if (container == null)
            {
                throw new System.ArgumentNullException("container");
            }

            ReadOnlyCollection<T> dataObjects = container.GetDataObjectsByType<T>();
            if (dataObjects == null)
            {
                return null;
            }

            // Zero matches give null and one match gives that object. Two or more throw rather
            // than returning the first.
            if (dataObjects.Count > 1)
            {
                throw new System.InvalidOperationException(
                    Message.Format("Expected 1 {0}, but {1} were found", typeof(T), dataObjects.Count));
            }

            if (dataObjects.Count == 1)
            {
                return dataObjects[0];
            }

            return null;
        }

        /// <summary>
        /// Creates a data object in a data container.
        /// </summary>
        /// <typeparam name="TObjectType">The type of the data object which must inherit from
        /// <see cref="DataObject"/>.</typeparam>
        /// <param name="context">The write context used to perform this operation.</param>
        /// <param name="name">The name of the data object.</param>
        /// <param name="container">The <see cref="DataObjectContainer"/> in which to create the data object.</param>
        /// <returns>The data object created.</returns>
        public static TObjectType CreateDataObject<TObjectType>(
            IFullContext context,
            string name,
            DataObjectContainer container)
            where TObjectType : DataObject
        {
            // An empty type name selects the (name, container) constructor.
            return GenerateDataObject<TObjectType>(context, string.Empty, name, container, null);
        }

        /// <summary>
        /// Creates a data object in a data container.
        /// </summary>
        /// <typeparam name="TObjectType">The type of the data object which must inherit from
        /// <see cref="DataObject"/></typeparam>
        /// <param name="context">The write context used to perform this operation.</param>
        /// <param name="typeName">The name of the type of the data object to be created.</param>
        /// <param name="name">The name of the data object.</param>
        /// <param name="container">The <see cref="DataObjectContainer"/> in which to create the data object.</param>
        /// <returns>A data object of specified data type and variable type of type T.</returns>
        public static TObjectType CreateDataObject<TObjectType>(
            IFullContext context,
            string typeName,
            string name,
            DataObjectContainer container)
            where TObjectType : DataObject
        {
            // A null or empty typeName falls back to the (name, container) constructor, the same
            // as the overload above.
            return GenerateDataObject<TObjectType>(context, typeName, name, container, null);
        }

        /// <summary>
        /// Creates a data object in a data container.
        /// </summary>
        /// <typeparam name="TObjectType">The type of the data object which must inherit from <see cref="DataObject"/></typeparam>
        /// <param name="context">The write context used to perform this operation.</param>
        /// <param name="typeName">The name of the type of the data object to be created.</param>
        /// <param name="name">The name of the data object.</param>
        /// <param name="container">The <see cref="DataObjectContainer"/> in which to create the data object.</param>
        /// <param name="initialValue">The default value of a variable or object to be created.</param>
        /// <returns>A data object of specified data type and variable type of type T.</returns>
        public static TObjectType CreateDataObject<TObjectType>(
            IFullContext context,
            string typeName,
            string name,
            DataObjectContainer container,
            object initialValue)
            where TObjectType : DataObject
        {
            // A null initialValue selects the three-argument constructor. An empty typeName
            // selects the two-argument one even when initialValue is set, and that value is then
            // not passed on.
            return GenerateDataObject<TObjectType>(context, typeName, name, container, initialValue);
        }


	    private static TObjectType GenerateDataObject<TObjectType>(
			IFullContext context,
			string typeName,
			string name,
			DataObjectContainer container,
			object initialValue)
			where TObjectType : DataObject
	    {
		    ConstructorInfo constructorInfo;
		    System.Type objectType = typeof(TObjectType);
		    object[] arguments = null;

		    // First fetch the ConstructorInfo with the needed arguments.
		    if (string.IsNullOrEmpty(typeName))
		    {
			    arguments = new object[] { name, container };
		    }
		    else if (initialValue == null)
		    {
			    arguments = new object[] { typeName, name, container };
		    }
		    else
		    {
			    arguments = new object[] { typeName, name, container, initialValue };
		    }

		    // The constructor is looked up by the runtime types of the arguments.
		    // Type.GetTypeArray throws ArgumentNullException on a null element, so name and
		    // container must be non-null. When no public constructor matches, constructorInfo is
		    // null and the Invoke below throws; the using block still releases the lock.
		    constructorInfo = objectType.GetConstructor(System.Type.GetTypeArray(arguments));

		    // Then construct the object.
		    using (context.ContainerWriteLock(container.ContainerReference))
		    {
			    // The constructor runs with the container's write lock held. Exceptions thrown by
			    // the constructor arrive wrapped in TargetInvocationException.
			    return (TObjectType)constructorInfo.Invoke(arguments);
		    }
	    }

        /// <summary>
        /// Creates a data object of the given type. This method will throw an exception if 
        /// the given type can not be created.
        /// </summary>
        /// <param name="context">The context to use when accessing the database.</param>
        /// <param name="typeName">Name of the type, which is null unless the constructorInfo parameter has variables declared as strings.</param>
        /// <param name="name">The name to be passed to the constructor.</param>
        /// <param name="container">The container to put the data object into.</param>
        /// <param name="initialValue">The value to be passed to the object's constructor.</param>
        /// <param name="objectType">Type of the object to create.</param>
        /// <returns>The data object created.</returns>
        public static object GenerateDataObject(
		    IFullContext context,
			string typeName,
            string name,
            DataObjectContainer container,
            object initialValue,
            System.Type objectType)
        {
            // Uses the same constructor selection rules as the generic overload. Here objectType
            // is not constrained to DataObject and the result is returned uncast.
            ConstructorInfo constructorInfo;
            object[] arguments = null;

            // First fetch the ConstructorInfo with the needed arguments.
            if (string.IsNullOrEmpty(typeName))
            {
                arguments = new object[] { name, container };
            }
            else if (initialValue == null)
            {
                arguments = new object[] { typeName, name, container };
            }
            else
            {
                arguments = new object[] { typeName, name, container, initialValue };
            }

            constructorInfo = objectType.GetConstructor(System.Type.GetTypeArray(arguments));

            // Then construct the object.
            using (context.ContainerWriteLock(container.ContainerReference))
            {
                return constructorInfo.Invoke(arguments);
            }
        }

        /// <summary>
        /// Retrieves a distinct data object of the given type from the container.
        /// </summary>
        /// <typeparam name="TObjectType">The type of the object to retrieve.</typeparam>
        /// <param name="container">The container to retrieve the data object from.</param>
        /// <returns>The first data object of the given type from the container.</returns>
        public static TObjectType GetDataObject<TObjectType>(DataObjectContainer container)
	        where TObjectType : DataObject
        {
	        // Returns the first match in the container's enumeration order, and a subclass of
	        // TObjectType also matches. A null container throws.
	        foreach (var dataObject in container.GetAllDataObjects())
	        {
		        if (dataObject is TObjectType)
		        {
			        return dataObject as TObjectType;
		        }
	        }

	        return default(TObjectType);
        }

        /// <summary>
        /// Retrieves a distinct data object of the given type and name from the container.
        /// </summary>
        /// <typeparam name="TObjectType">The type of the object to retrieve.</typeparam>
        /// <param name="container">The container to retrieve the data object from.</param>
        /// <param name="strName">Name of the data object to find.</param>
        /// <returns>The first data object of the given type and name from the container.</returns>
        public static TObjectType GetDataObject<TObjectType>(DataObjectContainer container, string strName)
            where TObjectType : DataObject
        {
            foreach (var dataObject in container.GetAllDataObjects())
            {
                // Names are compared with ==, so the match is ordinal and case-sensitive. A null
                // strName matches only objects whose Name is null.
                if (dataObject is TObjectType && dataObject.Name == strName)
                {
                    return dataObject as TObjectType;
                }
            }

            return default(TObjectType);
        }

        /// <summary>
        /// Gets the data object from the given container reference.
        /// </summary>
        /// <param name="context">The query context.</param>
        /// <param name="container">Reference to the container.</param>
        /// <param name="dataObjectName">Name of the data object.</param>
        /// <param name="containerKey">The container key.</param>
        /// <returns>DataObject</returns>
        public static DataObject GetContainerDataObject(IQueryContext context, DataContainerReference container, string dataObjectName, object containerKey)
        {
            DataObjectContainer myContainer = null;
            using (context.ContainerReadLock(container))
            {
                // The cast throws InvalidCastException when the container object is not a
                // DataObjectContainer. Only this lookup holds the read lock; the name search below
                // runs after it is released.
                myContainer = (DataObjectContainer)context.Project.GetContainerObject(container, containerKey);
            }

            // Matches any DataObject with the given name and returns the first one found.
            return GetDataObject<DataObject>(myContainer, dataObjectName);
        }

    }
}
