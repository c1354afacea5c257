using System;
using System.Collections.Generic;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.EngineeringData.Utilities.Locking;

namespace Melmedex.EngineeringData.Commands
{
	/// <summary>
	/// Helper class for taking locks on a container as well as managing.
	/// </summary>
	public static class LockingHelper
	{
		/// <summary>
		/// Take the locks on the container as well as the GC.
		/// </summary>
		/// <param name="context">The context.</param>
		/// <param name="libContainerRef">The container reference.</param>
		/// <param name="lockType">Type of the lock.</param>
		/// <returns></returns>
		public static IDisposable TakeLocksOnContainerAndGC(IFullContext context, DataContainerReference libContainerRef, LockType lockType)
		{
			// The caller owns the returned IDisposable, and disposing it releases every lock in
			// the list. The write variant takes an IFullContext.
			return LockHelper.TakeLocks(context, GetLockListForContainerAndGC(libContainerRef, lockType));
		}

		/// <summary>
		/// Take the locks on the container as well as the GC.
		/// </summary>
		/// <param name="context">The context</param>
		/// <param name="libContainerRef">The container reference.</param>
		/// <param name="lockType">Type of the lock.</param>
		/// <returns></returns>
		public static IDisposable TakeLocksOnContainerAndGC(IReadLockContainer context, DataContainerReference libContainerRef, LockType lockType)
		{
			// This overload takes an IReadLockContainer and is the one used by the read and
			// suspend variants. It builds the same three-entry list.
			return LockHelper.TakeLocks(context, GetLockListForContainerAndGC(libContainerRef, lockType));
		}

		/// <summary>
		/// Take the container write lock as well as the GC.
		/// </summary>
		/// <param name="context">The context.</param>
		/// <param name="libContainerRef">The lib container reference.</param>
		/// <returns></returns>
		public static IDisposable ContainerWriteLockAndGC(IFullContext context, DataContainerReference libContainerRef)
		{
			// Write on all three stores: the graph store, the curve-fit store and the given
			// library store.
			return TakeLocksOnContainerAndGC(context, libContainerRef, LockType.Write);
		}

		/// <summary>
		/// Take the read lockon the container as well as the GC.
		/// </summary>
		/// <param name="context">The context.</param>
		/// <param name="libContainerRef">The lib container reference.</param>
		/// <returns></returns>
		public static IDisposable ContainerReadLockAndGC(IReadLockContainer context, DataContainerReference libContainerRef)
		{
			// Read on all three stores. The object model stays as it is until the returned lock is
			// disposed.
			return TakeLocksOnContainerAndGC(context, libContainerRef, LockType.Read);
		}

		/// <summary>
		/// Suspend the container lock as well as the GC.
		/// </summary>
		/// <param name="context">The context.</param>
		/// <param name="libContainerRef">The lib container reference.</param>
		/// <returns></returns>
		public static IDisposable SuspendContainerLockAndGC(IReadLockContainer context, DataContainerReference libContainerRef)
		{
			// Suspend is applied to all three stores together, so none of them stays held while
			// the others are released.
			return TakeLocksOnContainerAndGC(context, libContainerRef, LockType.Suspend);
		}

		/// <summary>
		/// Gets the lock list for container as and the GC
		/// </summary>
		/// <param name="container">The container.</param>
		/// <param name="lockType">Type of the lock.</param>
		/// <returns></returns>
		private static List<LockState> GetLockListForContainerAndGC(DataContainerReference container, LockType lockType)
		{
			// The same lock type is applied to every entry. The order is the graph store, then the
			// curve-fit store, then the library store, and the graph-before-curve-fit order
			// matches the two-store helpers below; keep them aligned when editing.
			return new List<LockState>()
				{
					new LockState(Addin.GraphingManager.GraphContainer.ContainerReference, lockType),
					new LockState(CurveFitManager.Instance.CurveFitContainer.ContainerReference, lockType),
					new LockState(container, lockType)
				};
		}

		/// <summary>
		/// Locks the graphing and curve fit containers in write mode.  This should only be used in instances where we
		/// are altering objects in the containers.
		/// </summary>
		/// <param name="context">The context.</param>
		/// <returns>The lock</returns>
		public static IDisposable GraphingAndCurveFitContainerWriteLocks(IFullContext context)
		{			
			// Write locks take an IFullContext, while the read and suspend helpers accept an
			// IReadLockContainer.
			var lockList = new List<LockState>();
			// Graph before curve fit, the same order used by every combined helper in this class.
			lockList.Add(new LockState(Addin.GraphingManager.GraphContainer.ContainerReference, LockType.Write));
			lockList.Add(new LockState(CurveFitManager.Instance.CurveFitContainer.ContainerReference, LockType.Write));
			return LockHelper.TakeLocks(context, lockList);
		}

		/// <summary>
		/// Locks the graphing and curve fit containers in read mode.  This should only be used in instances where we
		/// are reading objects in the containers.  This will mentain the object model until the lock is disposed.
		/// </summary>
		/// <param name="context">The context.</param>
		/// <returns>The lock</returns>
		public static IDisposable GraphingAndCurveFitContainerReadLocks(IReadLockContainer context)
		{
			var lockList = new List<LockState>();
			// Both stores are listed in the same order as the write variant.
			lockList.Add(new LockState(Addin.GraphingManager.GraphContainer.ContainerReference, LockType.Read));
			lockList.Add(new LockState(CurveFitManager.Instance.CurveFitContainer.ContainerReference, LockType.Read));
			return LockHelper.TakeLocks(context, lockList);
		}
		
		/// <summary>
		/// Suspends the graphing and curve fit container reader-writer lock.  This should only be used in instances where 
		/// could be lenthy operations(i.e. storing item location)
		/// </summary>
		/// <param name="context">The context.</param>
		/// <returns>The lock</returns>
		public static IDisposable SuspendGraphingAndCurveFitContainerLocks(IReadLockContainer context)
		{
			var lockList = new List<LockState>();
			// Suspends both stores through one TakeLocks call, so one dispose ends the suspension
			// of both.
			lockList.Add(new LockState(Addin.GraphingManager.GraphContainer.ContainerReference, LockType.Suspend));
			lockList.Add(new LockState(CurveFitManager.Instance.CurveFitContainer.ContainerReference, LockType.Suspend));
			return LockHelper.TakeLocks(context, lockList);
		}

        /// <summary>
        /// Locks the graphing container in write mode.  This should only be used in instances where we
        /// are altering objects in the graph container.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <returns>The lock</returns>
        public static IDisposable GraphingContainerWriteLock(IFullContext context)
        {
            var lockList = new List<LockState>();
            // A single-entry list: only the graph store is locked, and the curve-fit and favorites
            // stores are left untouched.
            lockList.Add(new LockState(Addin.GraphingManager.GraphContainer.ContainerReference, LockType.Write));
            return LockHelper.TakeLocks(context, lockList);
        }

        /// <summary>
        /// Locks the curve fit container in write mode.  This should only be used in instances where we
        /// are altering objects in the curve fit container.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <returns>The lock</returns>
        public static IDisposable CurveFitContainerWriteLock(IFullContext context)
        {
            var lockList = new List<LockState>();
            // Locks only the curve-fit store; the graph store is not included.
            lockList.Add(new LockState(CurveFitManager.Instance.CurveFitContainer.ContainerReference, LockType.Write));
            return LockHelper.TakeLocks(context, lockList);
        }
		
		/// <summary>
		/// Locks the favorites container in write mode.  This should only be used in instances where we
		/// are altering objects in the graph container.
		/// </summary>
		/// <param name="context">The context.</param>
		/// <returns>The lock</returns>
		public static IDisposable FavoritesContainerWriteLock(IFullContext context)
		{
			var lockList = new List<LockState>();
			// Favorites is reached through FavoriteManager.Instance.ContainerReference directly,
			// unlike the graph and curve-fit stores, which are reached through their container
			// objects. It never appears in the combined lists.
			lockList.Add(new LockState(FavoriteManager.Instance.ContainerReference, LockType.Write));
			return LockHelper.TakeLocks(context, lockList);
		}

        /// <summary>
        /// Locks the graphing container in read mode.  This should only be used in instances where we
        /// are reading objects in the container.  This will mentain the object model until the lock is disposed.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <returns>The lock</returns>
        public static IDisposable GraphingContainerReadLock(IReadLockContainer context)
        {
            var lockList = new List<LockState>();
            // Read lock on the graph store alone; dispose the result to release it.
            lockList.Add(new LockState(Addin.GraphingManager.GraphContainer.ContainerReference, LockType.Read));
            return LockHelper.TakeLocks(context, lockList);
        }

        /// <summary>
        /// Locks the curve fit container in read mode.  This should only be used in instances where we
        /// are reading objects in the container.  This will mentain the object model until the lock is disposed.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <returns>The lock</returns>
        public static IDisposable CurveFitContainerReadLock(IReadLockContainer context)
        {
            var lockList = new List<LockState>();
            // Read lock on the curve-fit store alone.
            lockList.Add(new LockState(CurveFitManager.Instance.CurveFitContainer.ContainerReference, LockType.Read));
            return LockHelper.TakeLocks(context, lockList);
        }
		
		/// <summary>
		/// Locks the favorites container in read mode.  This should only be used in instances where we
		/// are reading objects in the container.  This will mentain the object model until the lock is disposed.
		/// </summary>
		/// <param name="context">The context.</param>
		/// <returns>The lock</returns>
		public static IDisposable FavoritesContainerReadLock(IReadLockContainer context)
		{
			var lockList = new List<LockState>();
			// Read lock on the favorites store alone. No helper combines it with the library
			// store.
			lockList.Add(new LockState(FavoriteManager.Instance.ContainerReference, LockType.Read));
			return LockHelper.TakeLocks(context, lockList);
		}

        /// <summary>
        /// Suspends the graphing container reader-writer lock.  This should only be used in instances where 
        /// could be lenthy operations(i.e. storing item location)
        /// </summary>
        /// <param name="context">The context.</param>
        /// <returns>The lock</returns>
        public static IDisposable SuspendGraphingContainerLock(IReadLockContainer context)
        {
            var lockList = new List<LockState>();
            // Suspend on the graph store alone. The suspension lasts until the returned object is
            // disposed.
            lockList.Add(new LockState(Addin.GraphingManager.GraphContainer.ContainerReference, LockType.Suspend));
            return LockHelper.TakeLocks(context, lockList);
        }

        /// <summary>
        /// Suspends the curve fit container reader-writer lock.  This should only be used in instances where 
        /// could be lenthy operations(i.e. storing item location)
        /// </summary>
        /// <param name="context">The context.</param>
        /// <returns>The lock</returns>
        public static IDisposable SuspendCurveFitContainerLock(IReadLockContainer context)
        {
            var lockList = new List<LockState>();
            // Suspend on the curve-fit store alone.
            lockList.Add(new LockState(CurveFitManager.Instance.CurveFitContainer.ContainerReference, LockType.Suspend));
            return LockHelper.TakeLocks(context, lockList);
        }
		
		
		/// <summary>
		/// Suspends the favorites container reader-writer lock.  This should only be used in instances where 
		/// could be lenthy operations(i.e. storing item location)
		/// </summary>
		/// <param name="context">The context.</param>
		/// <returns>The lock</returns>
		public static IDisposable SuspendFavoritesContainerLock(IReadLockContainer context)
		{
			var lockList = new List<LockState>();
			// Suspend on the favorites store alone.
			lockList.Add(new LockState(FavoriteManager.Instance.ContainerReference, LockType.Suspend));
			return LockHelper.TakeLocks(context, lockList);
		}
	}
}
