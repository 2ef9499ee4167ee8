/*
 * Hashes a string's ASCII bytes with MD5 or SHA-256 and returns the digest as uppercase
 * hexadecimal.
 */
using System.Security.Cryptography;
using System.Text;

namespace GARLELIN.Passport.Service.Utility;
public static class Crypto
{
    public static string CreateMD5Hash(string input)
    {
        using var md5 = MD5.Create();
        // Non-ASCII characters become '?' before hashing.
        return Convert.ToHexString(md5.ComputeHash(Encoding.ASCII.GetBytes(input)));
    }
    public static string CreateSHA256Hash(string input)
    {
        using var sha256 = SHA256.Create();
        return Convert.ToHexString(sha256.ComputeHash(Encoding.ASCII.GetBytes(input)));
    }
}
