/*
 * Hands out port numbers from a fixed range so that each live connection gets its own port.
 * AquirePort advances a single shared cursor over the range, skipping ports still marked in use,
 * and ReleasePort clears that mark. ObjectPool is its own enumerator, so that cursor persists from
 * one call to the next.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Melmedex.Addins.Infrastructure.Communication
{
    public static class PortPool
    {
        /// <summary>
        /// Gets the next available port number.
        /// </summary>
        /// <returns> Unused port number </returns>
        public static int AquirePort()
        {
            try
            {
                lock (portPool)
                {
                    // First() runs one MoveNext on the shared enumerator, which moves the cursor
                    // and marks the port in use, so successive calls return 28900, 28901 and so
                    // on.
                    return portPool.First();
                }
            }
            catch(ObjectPool<int>.PoolEmpty)
            {
                // PoolEmpty means the search went round the whole range without finding a free
                // port.
                throw new Core.Commands.UserReadableFailureException(Core.Locale.Message.Format("Unable to get an available port for application."));
            }
        }

        /// <summary>
        /// Releases the given port and marks it as available for connection.
        /// </summary>
        /// <param name="port"> Port number </param>
        public static void ReleasePort(int port)
        {
            // The port is only offered again when the cursor next walks past it.
            portPool.Release(port);
        }

        //Default port range for the application guid - do not modify without providing compatibility
        private const int BASE_PORT = 28900;
        private const int MAX_PORT = 30000;

        /// <summary>
        /// The step is +1 and reaching max wraps to min, so 28900 through 29999 (1100 ports) can be
        /// handed out.
        /// </summary>
        private static ObjectPool<int> portPool = new ObjectPool<int>(BASE_PORT, MAX_PORT, (p) => p + 1);

        /// <summary>
        /// Simple, infinite, object pool.
        /// </summary>
        private class ObjectPool<T> : IEnumerable<T>, IEnumerator<T> where T : IEquatable<T>
        {
            public class PoolEmpty : Exception
            {
            }

            public ObjectPool(T min, T max, Func<T, T> getNext)
            {
                this.min = min;
                this.max = max;
                this.getNext = getNext;
            }
            
            public T Current { get; private set; }

            public void Dispose() { }
            object IEnumerator.Current => Current;

            public bool MoveNext()
            {
                lock (this)
                {
                    if (!started)
                    {
                        started = true;
                        // The first call returns min without looking at the in-use set.
                        Current = min;
                    }
                    else
                    {
                        T start = Current;
                        do
                        {
                            Current = getNext(Current);

                            // max itself is never returned: from 29999 the next candidate is
                            // 28900.
                            if (Current.Equals(max))
                            {
                                Current = min;
                            }

                            // Getting back to the starting value means every other value was in
                            // use.
                            if (Current.Equals(start))
                            {
                                throw new PoolEmpty();
                            }
                        }
                        while (inUse.Contains(Current));
                    }

                    inUse.Add(Current);

                    return true;
                }
            }

            public void Release(T o)
            {
                inUse.Remove(o);
            }

            public void Reset()
            {
                // started stays true, so the next MoveNext searches from the value after min.
                Current = min;
            }

            public IEnumerator<T> GetEnumerator() => this;
            IEnumerator IEnumerable.GetEnumerator() => this;

            private HashSet<T> inUse = new HashSet<T>();
            private bool started = false;

            private T min;
            private T max;

            private Func<T, T> getNext;
        }
    }

}
