/*
 * Encrypts and decrypts password strings with Windows DPAPI scoped to the current user, storing
 * the ciphertext as Base64 text; null or empty input gives an empty string.
 */
using System;
using System.Security.Cryptography;
using System.Text;

namespace solsarix.Addin.Common.Utils
{
    public class SecurityHelper
    {
        public static string EncryptPassword(string password)
        {
            return !string.IsNullOrEmpty(password) ? Convert.ToBase64String(ProtectedData.Protect(Encoding.UTF8.GetBytes(password), null, DataProtectionScope.CurrentUser)) : string.Empty;
        }

        public static string DecryptPassword(string encryptedpassword)
        {
            // Only the same Windows user who encrypted the value can decrypt it.
            return !string.IsNullOrEmpty(encryptedpassword) ? Encoding.UTF8.GetString(ProtectedData.Unprotect(Convert.FromBase64String(encryptedpassword), null, DataProtectionScope.CurrentUser)) : string.Empty;
        }
    } 
}
