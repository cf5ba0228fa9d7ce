using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

/// <summary>
/// 加密字串解密
/// </summary>
public class ClsEncrypt
{
    public ClsEncrypt()
    {
    }

    /// <summary>
    /// 由十六进制数字串解密 (DES, CBC, PKCS7)
    /// </summary>
    /// <param name="vNum">密文字节, 每字节两位十六进制数字</param>
    /// <param name="vKey">8 个 ASCII 字符, 同作密钥与初始向量</param>
    /// <param name="vType">调用方传 "1"</param>
    /// <returns>UTF-8 明文</returns>
    public string DecryptorFromNum(string vNum, string vKey, string vType)
    {
        byte[] vCipher = new byte[vNum.Length / 2];
        for (int i = 0; i < vCipher.Length; i++)
        {
            vCipher[i] = Convert.ToByte(vNum.Substring(i * 2, 2), 16);
        }

        DESCryptoServiceProvider vDes = new DESCryptoServiceProvider();
        vDes.Mode = CipherMode.CBC;
        vDes.Padding = PaddingMode.PKCS7;
        vDes.Key = Encoding.ASCII.GetBytes(vKey);
        vDes.IV = Encoding.ASCII.GetBytes(vKey);

        MemoryStream vMs = new MemoryStream();
        CryptoStream vCs = new CryptoStream(vMs, vDes.CreateDecryptor(), CryptoStreamMode.Write);
        vCs.Write(vCipher, 0, vCipher.Length);
        vCs.FlushFinalBlock();

        return Encoding.UTF8.GetString(vMs.ToArray());
    }
}
