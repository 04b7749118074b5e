/*
 * Hashes a string with MD5 after encoding it in the given character set, and returns the 16-byte
 * digest as 32 uppercase hex digits.
 */
using System;
using System.Web;

namespace tenpay
{
    public class MD5Util
    {
        public MD5Util()
        {
            
        }

        public static string GetMD5(string encypStr, string charset)
        {
            string retStr;
            System.Security.Cryptography.MD5CryptoServiceProvider m5 =
                new System.Security.Cryptography.MD5CryptoServiceProvider();

            //创建md5对象
            byte[] inputBye;
            byte[] outputBye;

            //使用指定编码方式把字符串转化为字节数组，失败时使用GB2312．
            try
            {
                inputBye = System.Text.Encoding.GetEncoding(charset).GetBytes(encypStr);
            }
            catch (Exception ex)
            {
                inputBye = System.Text.Encoding.GetEncoding("GB2312").GetBytes(encypStr);
            }
            outputBye = m5.ComputeHash(inputBye);

            // BitConverter gives byte pairs joined by hyphens, such as 0A-1B, so the hyphens are
            // removed; its digits are already uppercase, and ToUpper leaves them as they are.
            retStr = System.BitConverter.ToString(outputBye);
            retStr = retStr.Replace("-", "").ToUpper();
            return retStr;
        }
    }
}
