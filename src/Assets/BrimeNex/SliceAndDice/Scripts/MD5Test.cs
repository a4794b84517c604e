/*
 * Hashes the UTF-8 bytes of a string with MD5 and returns the 16-byte digest as 32 lowercase
 * hexadecimal characters, two per byte.
 */
using System.Security.Cryptography;
using System.Text;

public class MD5Test
{
    public static string Md5Sum(string strToEncrypt)
    {
        byte[] hashBytes = MD5.HashData(Encoding.UTF8.GetBytes(strToEncrypt));
        StringBuilder hash = new StringBuilder();
        foreach (byte b in hashBytes)
        {
            hash.Append(b.ToString("x2"));
        }
        return hash.ToString();
    }
}
