/*
 * Guid checks that treat a missing nullable Guid and Guid.Empty alike as empty.
 */
using System;

namespace solsarix.Utils
{
	public static class GuidExtender
    {
        public static bool IsNullOrEmpty(this Guid? guid) => !guid.HasValue || guid.Value == Guid.Empty;
        public static bool IsEmpty(this Guid guid) => guid == Guid.Empty;
	}
}
