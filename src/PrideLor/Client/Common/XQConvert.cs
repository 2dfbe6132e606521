/*
 * Turns text into Base64 TripleDES ciphertext and back with one fixed key. Encrypt takes the
 * UTF-16 bytes, encrypts them in ECB mode with PKCS7 padding and Base64-encodes the result;
 * Decrypt undoes those steps in reverse order. For example, "ab" is 4 bytes, which pad to one
 * 8-byte block and give 12 Base64 characters.
 */
using System;
using System.Text;
using System.Security.Cryptography;


namespace PrideLor.Client.Common
{
//转换函数
public class XQConvert
{
    public XQConvert()
    { }
    /// <summary>
    /// Shared by both methods; its ASCII bytes must be a length TripleDES accepts (16 or 24), or
    /// setting Key throws.
    /// </summary>
    private static string s_Key = "PLACEHOLDER_KEY!";
    //加密

    public static string Encrypt(string strContent)
    {


        byte[] byteContent = Encoding.Unicode.GetBytes(strContent);
        byte[] byteKey = Encoding.ASCII.GetBytes(s_Key);

        TripleDESCryptoServiceProvider desCryp = new TripleDESCryptoServiceProvider();
        desCryp.Key = byteKey;
        desCryp.Mode = CipherMode.ECB;
        desCryp.Padding = PaddingMode.PKCS7;
        ICryptoTransform encryptor = desCryp.CreateEncryptor();

        byte[] byteEncrypt = encryptor.TransformFinalBlock(byteContent, 0, byteContent.Length);

        return Convert.ToBase64String(byteEncrypt);
    }

    //解密
    public static string Decrypt(string strContent)
    {
        byte[] byteContent = Convert.FromBase64String(strContent);
        byte[] byteKey = Encoding.ASCII.GetBytes(s_Key);

        TripleDESCryptoServiceProvider desCryp = new TripleDESCryptoServiceProvider();
        desCryp.Key = byteKey;
        desCryp.Mode = CipherMode.ECB;
        desCryp.Padding = PaddingMode.PKCS7;
        ICryptoTransform decryptor = desCryp.CreateDecryptor();

        // Input not produced by Encrypt with this key usually fails the padding check and throws
        // CryptographicException.
        byte[] byteDecrypt = decryptor.TransformFinalBlock(byteContent, 0, byteContent.Length);

        return Encoding.Unicode.GetString(byteDecrypt);
    }
}
}
