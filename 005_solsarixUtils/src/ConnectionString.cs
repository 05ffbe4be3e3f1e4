/*
 * Reads and edits connection strings in two ways. Parse splits the text by hand into a
 * case-sensitive immutable map. The other methods each load the string into a fresh
 * DbConnectionStringBuilder, whose keys match case-insensitively, and wrap any failure in an
 * Exception that carries the original text. No state is kept between calls.
 */
using System;
using System.Collections.Immutable;
using System.Data.Common;
using System.Linq;

namespace solsarix.Utils
{
    public static class ConnectionString
    {
        private const string ServerKey = "Server";
        private const string DatabaseKey = "Database";
        private static readonly char[] KeyValueSeparator = {'='};
        private static readonly char[] PartSeparator = {';'};

        // ReSharper disable once InconsistentNaming
        private const string InvalidConnStringMsgFormat = "Connection string '{0}' is not valid!";

        /// <summary>
        /// Null becomes an empty string and so an empty map. Each ';' part is split on its first
        /// '=' only, so values may contain '='. Parts with no '=' or an empty key are dropped.
        /// Example: "Server=a; Database=b=c;x" gives Server→a and Database→b=c. A key repeated with
        /// a different value makes ToImmutableDictionary throw.
        /// </summary>
        public static IImmutableDictionary<string, string> Parse(string connectionString)
        {
            return (connectionString ?? "")
                .Split(PartSeparator)
                    .Select(part => part.Trim().Split(KeyValueSeparator, 2))
                    .Where(kv => kv.Length > 1)
                    .Select(kv => new {Key = kv[0].Trim(), Value = kv[1].Trim()})
                    .Where(kv => kv.Key.Length > 0)
                    .ToImmutableDictionary(kv => kv.Key, kv => kv.Value);
        }

        public static string GetServer(string connectionString)
        {
            try
            {
                var conStrBuilder = new DbConnectionStringBuilder
                {
                    ConnectionString = connectionString
                };

                // Returns null, not an empty string, when the key is absent.
                return conStrBuilder.ContainsKey(ServerKey) ? Convert.ToString(conStrBuilder[ServerKey]) : null;
            }
            catch(Exception ex)
            {
                // The message includes the original string, and the builder's exception is kept as
                // the inner exception.
                throw new Exception(string.Format(InvalidConnStringMsgFormat, connectionString), ex);
            }
        }

        public static string GetDatabase(string connectionString)
        {
            try
            {
                var conStrBuilder = new DbConnectionStringBuilder
                {
                    ConnectionString = connectionString
                };

                return conStrBuilder.ContainsKey(DatabaseKey) ? Convert.ToString(conStrBuilder[DatabaseKey]) : null;
            }
            catch(Exception ex)
            {
                throw new Exception(string.Format(InvalidConnStringMsgFormat, connectionString), ex);
            }
        }
        
        public static string SetDatabase(string connectionString, string database)
        {
            try
            {
                var conStrBuilder = new DbConnectionStringBuilder
                {
                    ConnectionString = connectionString
                };

                conStrBuilder.Add(DatabaseKey, database);

                // The builder rebuilds the text, so its quoting and spacing can differ from the
                // input.
                return conStrBuilder.ConnectionString;
            }
            catch(Exception ex)
            {
                throw new Exception(string.Format(InvalidConnStringMsgFormat, connectionString), ex);
            }
        }

        public static string RemoveDatabase(string connectionString)
        {
            try
            {
                var conStrBuilder = new DbConnectionStringBuilder()
                {
                    ConnectionString = connectionString
                };

                if (conStrBuilder.ContainsKey(DatabaseKey)) conStrBuilder.Remove(DatabaseKey);

                return conStrBuilder.ConnectionString;
            }
            catch (Exception ex)
            {
                throw new Exception(string.Format(InvalidConnStringMsgFormat, connectionString), ex);
            }
        }
    }
}
