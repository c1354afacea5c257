using System;
using System.Collections.Generic;
using System.Linq;
using Melmedex.Addins.Infrastructure.Providers.Queries;
using Melmedex.Addins.Infrastructure.Providers.Queries.Interfaces;
using Melmedex.Addins.Infrastructure.Utilities;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataSpecs;

namespace Melmedex.Addins.Infrastructure.DataObjectBaseClasses
{
    /// <summary>
    /// Allows adding a data object to a container where one or more such data objects
    /// can exist but for each design point only one of the data objects should exist.
    /// </summary>
    [DataEntity("DesignPointTaggedDataObject", Exposure = ExposureLevel.Advanced, Usage = SpecUsage.Hidden)]
    public abstract class DesignPointTaggedDataObject : DataObject
    {
        #region Fields
        /// <summary>
        /// The design point to which this data object is tagged.
        /// </summary>
        private DataReference taggedDesignPoint;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="DesignPointTaggedDataObject"/> class.
        /// </summary>
        /// <param name="name">The name of the data object.</param>
        /// <param name="container">The container where this data object is stored.</param>
        /// <param name="currentDesignPointProvider">The current design point provider used to obtain the current design point. Passed as a parameter to promote testability.</param>
        internal DesignPointTaggedDataObject(string name, DataObjectContainer container, ICurrentDesignPointProvider currentDesignPointProvider) :
            base(name, container)
        {
            if (currentDesignPointProvider == null)
            {
                throw new System.ArgumentNullException("currentDesignPointProvider");
            }

            // The tag is read once, with the container lock suspended, and fixed to whatever
            // design point is current at construction.
            using (CurrentContext.AsQueryContext.SuspendContainerLock(container.ContainerReference))
            {
                this.taggedDesignPoint = currentDesignPointProvider.GetCurrentDesignPoint();
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DesignPointTaggedDataObject" /> class.
        /// </summary>
        /// <param name="name">The name of the data object. Not required for hosting environments.</param>
        /// <param name="container">The container where this data object is stored. Not required for hosting environments.</param>
        /// <param name="constructorType">The constructor type.</param>
        protected DesignPointTaggedDataObject(string name, DataObjectContainer container, DataObjectConstructorChooser constructorType) :
            this(name, container, new CurrentDesignPointProvider())
        {
            // The chained constructor has already read the tag when this check runs. Any chooser
            // value other than CreationConstructor throws.
            if (constructorType != DataObjectConstructorChooser.CreationConstructor)
            {
                throw new System.ArgumentException(
                    "The constructorType argument must be passed with a value of DataObjectConstructorChooser.CreationConstructor",
                    "constructorType");
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DesignPointTaggedDataObject" /> class.
        /// </summary>
        /// <param name="name">The name of the data object. Not required for hosting environments.</param>
        /// <param name="container">The container where this data object is stored. Not required for hosting environments.</param>
        protected DesignPointTaggedDataObject(string name, DataObjectContainer container) : base(name, container) { }
        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets a reference to the design point to which this data object is tagged.
        /// </summary>
        /// <value>A reference to the design point to which this data object is tagged.</value>
        [Spec(Default = null, Access = SpecAccess.Advanced, Usage = SpecUsage.Hidden, IsPersistent = true)]
        public DataReference TaggedDesignPoint
        {
            // Plain field with no provider lookup. The Spec attribute makes it persistent with a
            // null default, which is what the two-argument constructor leaves in place.
            get { return this.taggedDesignPoint; }
            set { this.taggedDesignPoint = value; }
        }
        #endregion

        #region Methods

        /// <summary>
        /// Obtains all <see cref="DataObject"/> instances of the requested type (<typeparamref name="T" />) that contain a <see cref="DesignPointTaggedDataObject.TaggedDesignPoint"/> equal to
        /// that returned by the <see cref="CurrentDesignPointProvider.GetCurrentDesignPoint()"/> method.
        /// </summary>
        /// <typeparam name="T">The type of data object to return.</typeparam>
        /// <param name="container">The container where the data objects are stored.</param>
        /// <returns>An enumerable containing the data objects of the specified type that point to the current design point.</returns>
        public static IEnumerable<T> GetDesignPointTaggedObjectsForCurrentDesignPoint<T>(DataObjectContainer container)
            where T : DesignPointTaggedDataObject
        {
            // Passes false, so the provider is queried without suspending the container lock.
            return GetDesignPointTaggedObjectsForCurrentDesignPoint<T>(container, false);
        }

        /// <summary>
        /// Obtains all <see cref="DataObject"/> instances of the requested type (<typeparamref name="T" />) that contain a <see cref="DesignPointTaggedDataObject.TaggedDesignPoint"/> equal to
        /// that returned by the <see cref="CurrentDesignPointProvider.GetCurrentDesignPoint()"/> method.
        /// </summary>
        /// <typeparam name="T">The type of data object to return.</typeparam>
        /// <param name="container">The container where the data objects are stored.</param>
        /// <param name="containerLocked">
        /// True if the container is locked and the call should
        /// not attempt to lock the container again.
        /// </param>
        /// <returns>An enumerable containing the data objects of the specified type that point to the current design point.</returns>
        public static IEnumerable<T> GetDesignPointTaggedObjectsForCurrentDesignPoint<T>(DataObjectContainer container, bool containerLocked)
            where T : DesignPointTaggedDataObject
        {
            // A new CurrentDesignPointProvider is made on every call, so the design point is
            // whatever is current when the result is enumerated.
            return GetDesignPointTaggedObjectsForCurrentDesignPoint<T>(container, new CurrentDesignPointProvider(), containerLocked);
        }

        /// <summary>
        /// Gets a single <see cref="DesignPointTaggedDataObject"/> of the specified type (<typeparamref name="T"/>) that is set to the current design point.
        /// If only one such object is not found, an exception is thrown.
        /// </summary>
        /// <typeparam name="T">The type of data object to return.</typeparam>
        /// <param name="container">The container where the data objects are stored.</param>
        /// <returns>An enumerable containing the data objects of the specified type that point to the current design point.</returns>
        public static T GetSingleDesignPointTaggedObjectForCurrentDesignPoint<T>(DataObjectContainer container)
            where T : DesignPointTaggedDataObject
        {
            // Passes false, so the caller must not already hold the container lock.
            return GetSingleDesignPointTaggedObjectForCurrentDesignPoint<T>(container, false);
        }

        /// <summary>
        /// Gets a single <see cref="DesignPointTaggedDataObject"/> of the specified type (<typeparamref name="T"/>) that is set to the current design point.
        /// If only one such object is not found, an exception is thrown.
        /// </summary>
        /// <typeparam name="T">The type of data object to return.</typeparam>
        /// <param name="container">The container where the data objects are stored.</param>
        /// <param name="containerLocked">
        /// True if the container is locked and the call should
        /// not attempt to lock the container again.
        /// </param>
        /// <returns>An enumerable containing the data objects of the specified type that point to the current design point.</returns>
        public static T GetSingleDesignPointTaggedObjectForCurrentDesignPoint<T>(DataObjectContainer container, bool containerLocked)
            where T : DesignPointTaggedDataObject
        {
            // A fresh provider is made per call. The design point is read when the lookup runs,
            // because the single-object path enumerates at once.
            return GetSingleDesignPointTaggedObjectForCurrentDesignPoint<T>(container, new CurrentDesignPointProvider(), containerLocked);
        }

        /// <summary>
        /// Gets a single <see cref="DesignPointTaggedDataObject"/> of the specified type (<typeparamref name="T"/>) that is set 
        /// to design point zero. If only one such object is not found, an exception is thrown.
        /// </summary>
        /// <typeparam name="T">The type of data object to return.</typeparam>
        /// <param name="container">The container where the data objects are stored.</param>
        /// <param name="containerLocked">
        /// True if the container is locked and the call should
        /// not attempt to lock the container again.
        /// </param>
        /// <returns>An enumerable containing the data objects of the specified type that point to design point zero.</returns>
        public static T GetSingleDesignPointTaggedObjectForDesignPointZero<T>(DataObjectContainer container, bool containerLocked)
            where T : DesignPointTaggedDataObject
        {
            // Same single-object rules, but matched against design point zero through
            // DesignPointZeroProvider instead of the current one.
            return GetSingleDesignPointTaggedObjectForDesignPoint<T>(container, new DesignPointZeroProvider(), containerLocked);
        }

        /// <summary>
        /// Obtains all <see cref="DataObject"/> instances of the requested type (<typeparamref name="T" />) that contain a <see cref="DesignPointTaggedDataObject.TaggedDesignPoint"/> equal to
        /// that returned by the <see cref="CurrentDesignPointProvider.GetCurrentDesignPoint()"/> method.
        /// </summary>
        /// <typeparam name="T">The type of data object to return.</typeparam>
        /// <param name="container">The container where the data objects are stored.</param>
        /// <param name="currentDesignPointProvider">The current design point provider used to obtain the current design point. Passed as a parameter to promote testability.</param>
        /// <param name="containerLocked">
        /// True if the container is locked and the call should
        /// not attempt to lock the container again.
        /// </param>
        /// <returns>An enumerable containing the data objects of the specified type that point to the current design point.</returns>
        internal static IEnumerable<T> GetDesignPointTaggedObjectsForCurrentDesignPoint<T>(
            DataObjectContainer container,
            ICurrentDesignPointProvider currentDesignPointProvider,
            bool containerLocked)
            where T : DesignPointTaggedDataObject
        {
            // The current-design-point provider is used here only through
            // IProvideDesignPointDataReference.
            return GetDesignPointTaggedObjectsForDesignPoint<T>(container, currentDesignPointProvider, containerLocked);
        }

        /// <summary>
        /// Obtains all <see cref="DataObject"/> instances of the requested type (<typeparamref name="T" />) that contain a <see cref="DesignPointTaggedDataObject.TaggedDesignPoint"/> equal to
        /// that returned by the <see cref="IProvideDesignPointDataReference.GetDesignPointDataReference()" /> method.
        /// </summary>
        /// <typeparam name="T">The type of data object to return.</typeparam>
        /// <param name="container">The container where the data objects are stored.</param>
        /// <param name="designPointProvider">The current design point provider used to obtain the current design point. Passed as a parameter to promote testability.</param>
        /// <param name="containerLocked">
        /// True if the container is locked and the call should
        /// not attempt to lock the container again.
        /// </param>
        /// <returns>An enumerable containing the data objects of the specified type that point to the current design point.</returns>
        internal static IEnumerable<T> GetDesignPointTaggedObjectsForDesignPoint<T>(
             DataObjectContainer container,
             IProvideDesignPointDataReference designPointProvider,
             bool containerLocked)
             where T : DesignPointTaggedDataObject
        {
            // This is an iterator, so the null check, the type query and the design point query
            // run on first enumeration, not when the method is called. A null container throws
            // only once the result is enumerated.
            if (container == null)
            {
                throw new System.ArgumentNullException("container");
            }
            IEnumerable<T> objects = container.GetDataObjectsByType<T>();

            // A null result from the container becomes an empty sequence.
            if (objects == null)
            {
                yield break;
            }

            DataReference currentDesignPoint = null;

            // When the caller already holds the container lock, the provider is queried with that
            // lock suspended. Otherwise it is queried directly.
            if (containerLocked)
            {
                using (CurrentContext.AsQueryContext.SuspendContainerLock(container.ContainerReference))
                {
                    currentDesignPoint = designPointProvider.GetDesignPointDataReference();
                }
            }
            else
            {
                currentDesignPoint = designPointProvider.GetDesignPointDataReference();
            }

            // When the provider returns null, no filter is applied and every object of type T is
            // returned, not none.
            if (currentDesignPoint != null)
            {
                objects = FunctionalOperations.Filter<T>((T obj) => { return obj.TaggedDesignPoint == currentDesignPoint; }, objects);
            }

            foreach (T item in objects)
            {
                yield return item;
            }
        }

        /// <summary>
        /// Gets a single <see cref="DesignPointTaggedDataObject"/> of the specified type (<typeparamref name="T"/>) that is set to the current design point.
        /// If only one such object is not found, an exception is thrown.
        /// </summary>
        /// <typeparam name="T">The type of data object to return.</typeparam>
        /// <param name="container">The container where the data objects are stored.</param>
        /// <param name="currentDesignPointProvider">The current design point provider used to obtain the current design point. Passed as a parameter to promote testability.</param>
        /// <param name="containerLocked">
        /// True if the container is locked and the call should
        /// not attempt to lock the container again.
        /// </param>
        /// <returns>An enumerable containing the data objects of the specified type that point to the current design point.</returns>
        internal static T GetSingleDesignPointTaggedObjectForCurrentDesignPoint<T>(
            DataObjectContainer container,
            ICurrentDesignPointProvider currentDesignPointProvider,
            bool containerLocked)
            where T : DesignPointTaggedDataObject
        {
            return GetSingleDesignPointTaggedObjectForDesignPoint<T>(container, currentDesignPointProvider, containerLocked);
        }

        /// <summary>
        /// Gets a single <see cref="DesignPointTaggedDataObject"/> of the specified type (<typeparamref name="T"/>) that is set to a 
        /// design point returned by the <paramref name="designPointProvider"/>. If only one such object is not found, an exception is 
        /// thrown.
        /// </summary>
        /// <typeparam name="T">The type of data object to return.</typeparam>
        /// <param name="container">The container where the data objects are stored.</param>
        /// <param name="designPointProvider">
        /// The current design point provider used to obtain the current design point. Passed as a parameter to promote 
        /// testability.
        /// </param>
        /// <param name="containerLocked">
        /// True if the container is locked and the call should
        /// not attempt to lock the container again.
        /// </param>
        /// <returns>An enumerable containing the data objects of the specified type that point to the current design point.</returns>
        internal static T GetSingleDesignPointTaggedObjectForDesignPoint<T>(
            DataObjectContainer container,
            IProvideDesignPointDataReference designPointProvider,
            bool containerLocked)
            where T : DesignPointTaggedDataObject
        {
            // Unlike the iterator's check, this one throws at call time.
            if (container == null)
            {
                throw new System.ArgumentNullException("container");
            }

            // ToList forces enumeration, so the container and design point queries run here.
            List<T> filteredList = GetDesignPointTaggedObjectsForDesignPoint<T>(container, designPointProvider, containerLocked).ToList();

            int count = filteredList.Count;

            // No match returns null. Only two or more matches throw.
            if (count == 0)
            {
                return null;
            }

            // With a null design point every object of type T counts, so two objects of type T in
            // the container throw here even if they carry different tags.
            if (count > 1)
            {
                throw new System.ArgumentException("More than one DesignPointTaggedDataObject of type " + typeof(T) + ", was found.");
            }

            return filteredList.First();
        }
        #endregion
    }
}
