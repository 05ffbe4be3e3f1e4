using System;
using System.Diagnostics;

namespace solsarix.Utils
{
    public static class Benchmark
    {
        /// <summary>
        /// A struct, so callers receive a copy of the value and the time.
        /// </summary>
        public struct Result<T>
        {
            public T Value { get; set; }
            public TimeSpan ExecutionTime { get; set; }
        }

        /// <summary>
        /// Measures the time it takes to execute the given delegate
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="fn"></param>
        /// <returns></returns>
        public static Result<T> Time<T>(Func<T> fn)
        {
            var sw = new Stopwatch();

            sw.Start();

            // If fn throws, the exception propagates and no timing is returned.
            var ret = fn.Invoke();

            sw.Stop();

            return new Result<T>() { Value = ret, ExecutionTime = sw.Elapsed };
        }

        /// <summary>
        /// Returns r unchanged, so calls chain: Benchmark.Time(f).Log(t =&gt; ...).Value.
        /// </summary>
        public static Result<T> Log<T>(this Result<T> r, Action<TimeSpan> logger)
        {
            logger(r.ExecutionTime);

            return r;
        }
    }
}
