using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace solsarix.Utils
{
    /// <summary>
    /// Provides thread-safe Round-Robin based load-balancer
    /// for <typeparamref name="T"/> resource
    /// </summary>
    /// <typeparam name="T">Resource type</typeparam>
    /// <seealso cref="System.IDisposable" />
    public class RoundRobinPool<T> : IPool<T>, IDisposable
    {

        /// <summary>
        /// Replaced by an empty array on Dispose.
        /// </summary>
        private T[] resources;
        private int next;

        public RoundRobinPool(IEnumerable<T> resources)
        {
            if (resources == null)
                throw new ArgumentNullException("resources");

            // Snapshot: later changes to the source sequence do not reach the pool.
            this.resources = resources.ToArray();

            // An empty pool would make the modulo in Get divide by zero.
            if (this.resources.Length == 0)
                throw new ArgumentException("Pool should have at least one resource!", "resources");
        }

        /// <summary>
        /// Gets next resource.
        /// </summary>
        /// <returns>T.</returns>
        public T Get()
        {
            // Interlocked.Increment() handles overflow by wrapping around from 
            // largest to smallest value and ignoring overflow.
            // In order to get round-robinning right when such wrap around will occur, 
            // we should mask off the sign (& 0x7FFFFFFF) 

            var ret = (Interlocked.Increment(ref next) & Int32.MaxValue) % resources.Length;

            // The counter is incremented before use, so the first call returns index 1; with three
            // resources the order is 1, 2, 0, 1, ... After Dispose the array is empty and this
            // throws DivideByZeroException.
            return resources[ret];
        }

        /// <summary>
        /// Gets all resources of pool.
        /// </summary>
        /// <returns>IList&lt;T&gt;.</returns>
        public IList<T> GetAll()
        {
            // A copy, so callers cannot change the pool's contents.
            return resources.ToList();
        }

        #region IDisposable

        public void Dispose()
        {

            // The empty array is swapped in before disposing, so a second Dispose finds nothing
            // left to dispose.
            var disposableResources = resources;
            resources = new T[0];

            if (disposableResources == null)
                return;

            foreach (var resource in disposableResources)
            {
                // Resources that are not IDisposable are skipped.
                var disposableResource = resource as IDisposable;

                if (disposableResource == null)
                    continue;

                disposableResource.Dispose();
            }
        }

        #endregion

    }
}
