/*
 * LINQ helpers for sequences and queries, plus rendering of a SqlCommand as literal SQL text.
 * DistinctBy keeps the first item per key, in memory or translated through GroupBy;
 * ConditionalWhere applies a filter only when asked. ToSQL walks the command's parameters and
 * writes each value, quoted or bare according to its SqlDbType, into the command text in place of
 * the parameter's name.
 */
using System;
using System.Data.SqlClient;
using System.Linq.Expressions;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Data;

namespace solsarix.Utils
{
    public static class LinqExtender
    {
        public static IEnumerable<TSource> DistinctBy<TSource, TKey>(this IEnumerable<TSource> source, Func<TSource, TKey> keySelector)
        {
            HashSet<TKey> knownKeys = new HashSet<TKey>();
            foreach (TSource element in source)
            {
                // HashSet.Add returns false for a key already seen, so only the first element per
                // key is yielded, lazily and in source order.
                if (knownKeys.Add(keySelector(element)))
                {
                    yield return element;
                }
            }
        }

        /// <summary>
        /// Takes the first element of each group; which element counts as first and the order of
        /// the groups depend on the query provider.
        /// </summary>
        public static IQueryable<TSource> DistinctBy<TSource, TKey>(this IQueryable<TSource> source, Expression<Func<TSource, TKey>> keySelector) =>
            source.GroupBy(keySelector).Select(x => x.FirstOrDefault());

        public static IQueryable<TSource> ConditionalWhere<TSource>(this IQueryable<TSource> source, bool condition, Expression<Func<TSource, bool>> predicate) =>
            condition ? source.Where(predicate) : source;

        public static string ToSQL(this SqlCommand cmd)
        {
            var query = cmd.CommandText;

            foreach (SqlParameter parameter in cmd.Parameters)
            {
                // Null and DBNull both render as the bare word null.
                string result = "null";

                // DBNull.Value prints as null too.
                if (parameter.Value != null && parameter.Value != DBNull.Value)
                {
                    switch (parameter.SqlDbType)
                    {
                        case SqlDbType.Char:
                        case SqlDbType.DateTime:
                        case SqlDbType.NChar:
                        case SqlDbType.NText:
                        case SqlDbType.NVarChar:
                        case SqlDbType.Text:
                        case SqlDbType.VarChar:
                        case SqlDbType.Xml:
                        case SqlDbType.Date:
                        case SqlDbType.Time:
                        case SqlDbType.DateTime2:
                        case SqlDbType.DateTimeOffset:
                            // Text and date types are quoted, with inner single quotes doubled:
                            // O'Brien becomes 'O''Brien'; dates use their ToString text in the
                            // current culture.
                            result = "'" + parameter.Value.ToString().Replace("'", "''") + "'";
                            break;
                        case SqlDbType.Bit:
                            // Bit values are cast to bool and render as 1 or 0; a value that is
                            // not a bool throws InvalidCastException here.
                            result = (bool)(parameter.Value) ? "1" : "0";
                            break;
                        default:
                            // Other types, such as numbers, are written unquoted from their
                            // ToString text.
                            result = parameter.Value.ToString().Replace("'", "''");
                            break;
                    }
                }

                // \B before the name matches where the name's leading @ follows a non-word
                // character, and \b after it stops @id from matching inside @idx; $ is doubled so
                // the value is not read as a regex substitution. For "WHERE Id = @id" with value 5
                // the result is "WHERE Id = 5".
                query = Regex.Replace(
                    query,
                    @"\B" + parameter.ParameterName + @"\b",
                    result.Replace("$", "$$")
                );
            }

            return query;
        }
    }
}
