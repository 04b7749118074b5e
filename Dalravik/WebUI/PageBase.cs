using System;
using System.Collections.Generic;
using System.Configuration;
using System.Security.Cryptography;
using System.Text;
using System.Web;
using System.Web.UI;
using Dalravik.DB.Entity;
using Dalravik.Framework.BizModule;
using Dalravik.Framework.Member;

namespace Dalravik.WebUI
{
    /// <summary>
    /// Base class of the site's pages.
    /// </summary>
    public class PageBase : Page
    {
        /// <summary>
        /// Sends an anonymous visitor to the login page, which brings him back to the current url.
        /// </summary>
        public void IsLogin()
        {
            if (MemberTicket.Current.UserID == MemberTicket.AnonymousUser.UserID)
            {
                Response.Redirect(VirtualPathUtility.ToAbsolute("~/Login.aspx") + "?ReturnUrl=" + HttpUtility.UrlEncode(Request.RawUrl));
            }
        }

        /// <summary>
        /// Sets the title (followed by the site name of appSetting pageTitle) and the meta keywords/description of the page.
        /// </summary>
        public static void PageTitleMeta(Page page, string title)
        {
            SetTitleMeta(page, title);
        }

        /// <summary>
        /// Sets the title and meta of a category page; returns the title set.
        /// </summary>
        public static string PageTitleMeta(Page page, int categoryID)
        {
            IList<Category> category = BizModule.CreateModule<CategoryModule>().GetCategoryInfo(categoryID);
            string categoryName = category.Count > 0 ? category[0].CategoryName : string.Empty;
            return SetTitleMeta(page, categoryName);
        }

        private static string SetTitleMeta(Page page, string title)
        {
            string fullTitle = title + ConfigurationManager.AppSettings["pageTitle"];
            page.Title = fullTitle;
            page.MetaKeywords = title;
            page.MetaDescription = fullTitle;
            return fullTitle;
        }

        /// <summary>
        /// The text cut to at most length characters.
        /// </summary>
        public static string subString(string text, int length)
        {
            if (text.Length <= length)
            {
                return text;
            }
            return text.Substring(0, length);
        }

        /// <summary>
        /// TripleDES (ECB, PKCS7; the key is the MD5 of the key text) of the UTF-8 text, as base64.
        /// </summary>
        public static string Encrypt3DES(string plainText, string key)
        {
            using (TripleDESCryptoServiceProvider des = CreateTripleDES(key))
            using (ICryptoTransform transform = des.CreateEncryptor())
            {
                byte[] data = Encoding.UTF8.GetBytes(plainText);
                return Convert.ToBase64String(transform.TransformFinalBlock(data, 0, data.Length));
            }
        }

        /// <summary>
        /// The text encrypted by Encrypt3DES with the same key; null when cipherText is no such text.
        /// </summary>
        public static string Decrypt3DES(string cipherText, string key)
        {
            try
            {
                using (TripleDESCryptoServiceProvider des = CreateTripleDES(key))
                using (ICryptoTransform transform = des.CreateDecryptor())
                {
                    byte[] data = Convert.FromBase64String(cipherText);
                    return Encoding.UTF8.GetString(transform.TransformFinalBlock(data, 0, data.Length));
                }
            }
            catch (FormatException)
            {
                return null;
            }
            catch (CryptographicException)
            {
                return null;
            }
        }

        private static TripleDESCryptoServiceProvider CreateTripleDES(string key)
        {
            TripleDESCryptoServiceProvider des = new TripleDESCryptoServiceProvider();
            using (MD5 md5 = MD5.Create())
            {
                des.Key = md5.ComputeHash(Encoding.UTF8.GetBytes(key));
            }
            des.Mode = CipherMode.ECB;
            des.Padding = PaddingMode.PKCS7;
            return des;
        }
    }
}
