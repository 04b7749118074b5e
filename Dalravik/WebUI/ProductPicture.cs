using System;
using System.IO;
using System.Text;
using System.Web;

namespace Dalravik.WebUI
{
    /// <summary>
    /// Product picture urls and the pager of the product lists.
    /// </summary>
    public static class ProductPicture
    {
        public const string BlankPicture = "~/Images/blank.gif";

        public static int Size80()
        {
            return 80;
        }

        public static int Size125()
        {
            return 125;
        }

        public static int Size220()
        {
            return 220;
        }

        public static int Size800()
        {
            return 800;
        }

        /// <summary>
        /// Url of ~/ProductImages/{size}/{productID}_{pictureType}.jpg when hasPicture is true and the file exists,
        /// else of the blank placeholder ~/Images/blank.gif.
        /// </summary>
        public static string GetPicturePath(int productID, string pictureType, int size, object hasPicture)
        {
            string path = string.Format("~/ProductImages/{0}/{1}_{2}.jpg", size, productID, pictureType);
            if (hasPicture == null || hasPicture is DBNull || !Convert.ToBoolean(hasPicture)
                || !File.Exists(HttpContext.Current.Server.MapPath(path)))
            {
                path = BlankPicture;
            }
            return VirtualPathUtility.ToAbsolute(path);
        }

        /// <summary>
        /// Pager: links to the previous page, to up to ten page numbers around pageIndex and to the next page;
        /// each link is url with its query value pageID set to the page. The current page is a span, not a link.
        /// Empty when there is only one page.
        /// </summary>
        public static string HtmlFenye(int pageSize, int pageIndex, int total, string url)
        {
            int pageCount = (total + pageSize - 1) / pageSize;
            if (pageCount <= 1)
            {
                return string.Empty;
            }

            StringBuilder html = new StringBuilder();
            if (pageIndex > 1)
            {
                html.AppendFormat("<a href=\"{0}\">上一页</a>", PageUrl(url, pageIndex - 1));
            }

            int end = Math.Min(pageCount, Math.Max(1, pageIndex - 4) + 9);
            int start = Math.Max(1, end - 9);
            for (int i = start; i <= end; i++)
            {
                if (i == pageIndex)
                {
                    html.AppendFormat("<span class=\"current\">{0}</span>", i);
                }
                else
                {
                    html.AppendFormat("<a href=\"{0}\">{1}</a>", PageUrl(url, i), i);
                }
            }

            if (pageIndex < pageCount)
            {
                html.AppendFormat("<a href=\"{0}\">下一页</a>", PageUrl(url, pageIndex + 1));
            }
            return html.ToString();
        }

        private static string PageUrl(string url, int pageID)
        {
            int queryStart = url.IndexOf('?');
            StringBuilder result = new StringBuilder(queryStart < 0 ? url : url.Substring(0, queryStart));
            result.Append('?');
            if (queryStart >= 0)
            {
                foreach (string pair in url.Substring(queryStart + 1).Split('&'))
                {
                    string name = pair.Split('=')[0];
                    if (pair.Length > 0 && !name.Equals("pageID", StringComparison.OrdinalIgnoreCase))
                    {
                        result.Append(pair).Append('&');
                    }
                }
            }
            result.Append("pageID=").Append(pageID);
            return HttpUtility.HtmlAttributeEncode(result.ToString());
        }
    }
}
