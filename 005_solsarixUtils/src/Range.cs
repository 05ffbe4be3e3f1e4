/*
 * Builds ranges whose ends may be missing, where a null end means that side is unbounded, projects
 * both ends through Map, and turns a range into a predicate expression tree. A null range, or one
 * with both ends missing, yields a predicate that is always true. Each present end adds an
 * inclusive test, >= Start or <= End. By default the DateTime overloads widen the ends to whole
 * days with StartOfDay and EndOfDay before building the predicate.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Linq.Expressions;

namespace solsarix.Utils
{
    public static class Range
    {
        /// <summary>
        /// map is called once for each end, including null ends, so it has to accept them.
        /// </summary>
        public static Range<U> Map<T, U>(this IRange<T> r, Func<T,U> map)
        {
            return new Range<U>
            {
                Start = map(r.Start),
                End = map(r.End)
            };
        }

        /// <summary>
        /// default(T?) is null, so the upper end stays open.
        /// </summary>
        public static Range<T?> AboveOrEqual<T>(T from) where T : struct 
            => Between(from, default(T?));
        public static Range<T?> AboveOrEqual<T>(T? from) where T : struct
            => Between(from, default(T?));

        public static Range<T?> BelowOrEqual<T>(T to) where T : struct 
            => Between(default(T?), to);
        public static Range<T?> BelowOrEqual<T>(T? to) where T : struct
             => Between(default(T?), to);

        public static Range<T?> Between<T>(T from, T to) where T : struct
            => Between((T?)from, (T?)to);
        public static Range<T?> Between<T>(T? from, T? to) where T : struct
            => new Range<T?>
            {
                Start = from,
                End = to
            };

        public static Expression<Func<U, bool>> AsExpression<U>(this IRange<U> rng)
        {
            if (rng == null || (rng.Start == null && rng.End == null)) return _ => true;

            var p = Expression.Parameter(typeof(U));

            // Missing ends contribute no test, and the remaining tests are joined with
            // non-short-circuit And. Start=5 and End=10 give p => (p >= 5) & (p <= 10); Start=5
            // alone gives p => p >= 5.
            return Expression.Lambda<Func<U,bool>>(
                new[]
                {
                    (rng.Start==null ? null : Expression.GreaterThanOrEqual(p, Expression.Constant(rng.Start))),
                    (rng.End==null ? null : Expression.LessThanOrEqual(p, Expression.Constant(rng.End)))
                }.Where(e => e != null).Aggregate(
                   Expression.And),
                p);
        }

        public static Expression<Func<U, bool>> AsExpression<U>(this IRange<U?> rng) 
            where U : struct
        {
            if (rng == null || (rng.Start == null && rng.End == null)) return _ => true;

            var p = Expression.Parameter(typeof(U));

            // The bounds are unwrapped with Value, so the predicate takes a non-nullable U, and
            // its tests are joined with AndAlso.
            return Expression.Lambda<Func<U, bool>>(
                new[]
                {
                    (rng.Start==null ? null : Expression.GreaterThanOrEqual(p, Expression.Constant(rng.Start.Value))),
                    (rng.End==null ? null : Expression.LessThanOrEqual(p, Expression.Constant(rng.End.Value)))
                }.Where(e => e != null).Aggregate(
                   Expression.AndAlso),
                p);
        }

        public static Expression<Func<DateTime, bool>> AsExpression(this IRange<DateTime?> rng)
            => AsExpression(rng, true);

        public static Expression<Func<DateTime, bool>> AsExpression(this IRange<DateTime> rng)
            => AsExpression(rng, true);

        public static Expression<Func<DateTime, bool>> AsExpression(this IRange<DateTime?> rng, bool roundToFullDays)
        {
            // Null ends stay null through ?., so an open side stays open after rounding. Passing
            // false uses the range unchanged.
            var rlimit = roundToFullDays
                ? new Range<DateTime?>
                {
                    Start = rng.Start?.StartOfDay(),
                    End = rng.End?.EndOfDay()
                }
                : rng;

            // U is DateTime here, so this resolves to the IRange<U?> overload.
            return AsExpression<DateTime>(rlimit);
        }

        public static Expression<Func<DateTime, bool>> AsExpression(this IRange<DateTime> rng, bool roundToFullDays)
        {
            // A DateTime end can never be null, so both ends are rounded, and the generic overload
            // always emits both tests.
            var rlimit = roundToFullDays
                ? new Range<DateTime>
                {
                    Start = rng.Start.StartOfDay(),
                    End = rng.End.EndOfDay()
                }
                : rng;

            return AsExpression<DateTime>(rlimit);
        }
    }
}
