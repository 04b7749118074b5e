/*
 * Keeps the visitor's region in a 30-day cookie named UserArea with the subkeys Area, Province and
 * WareHouse. ProcessRequest either stores an area chosen through the query string or, when no
 * province is saved yet, derives one from the client IP. It then redirects to a local ReturnUrl, a
 * same-site referrer or the site root. The properties read those subkeys and fall back to the IP
 * lookup when a value is missing, and that lookup also writes the cookie. IPArea maps the location
 * text to a region label and a warehouse ID through GetProvince and UserAddressModule.
 */
using System;
using System.Web;
using Dalravik.WebUI;
using System.Web.SessionState;
using Dalravik.Framework.BizModule;

namespace ElroVia.Users
{
    public class UserArea : IHttpHandler
    {
        public UserArea()
        {

        }

        public void ProcessRequest(HttpContext context)
        {
            context.Response.ContentType = "text/plain";
            UserIPAddress ipAddress = new UserIPAddress();
            ipAddress.DataPath = context.Server.MapPath("~/App_Data/qqwry.dat");
            string areaID = context.Request.QueryString["areaID"];
            string areaName = context.Request.QueryString["areaName"];
            // Both areaID and areaName must be present. areaID goes into the WareHouse subkey, and
            // WriteCookie fills the province from the Province property. A non-numeric areaID
            // makes int.Parse throw.
            if (!string.IsNullOrEmpty(areaID) && !string.IsNullOrEmpty(areaName))
                WriteCookie(areaName, null, int.Parse(areaID));
            else if (string.IsNullOrEmpty(GetCookie("Province")))                
                IPArea(ipAddress.IPLocation());

            // The site root is the default target. It is also the prefix a referrer path must
            // start with to be used.
            string returnURL = VirtualPathUtility.ToAbsolute("~/");
            if (!string.IsNullOrEmpty(context.Request.QueryString["ReturnUrl"]))
            {
                string requestedURL = context.Server.UrlDecode(context.Request.QueryString["ReturnUrl"]);
                // ReturnUrl is URL-decoded first and used only when IsLocalUrl accepts it;
                // otherwise the site root stays the target.
                if (IsLocalUrl(context, requestedURL))
                    returnURL = requestedURL;
            }
            else if (context.Request.UrlReferrer != null && context.Request.UrlReferrer.AbsolutePath.StartsWith(returnURL))
            {
                // PathAndQuery drops the scheme and host, so the redirect stays on this site.
                returnURL = context.Request.UrlReferrer.PathAndQuery;
            }
            context.Response.Redirect(returnURL);
        }

        /// <summary>
        /// 读取省份信息。
        /// 首先判断Cookie UserArea["Province"]是否有。
        /// 如果没有，根据IP地址获取并保存。
        /// </summary>
        public string Province
        {
            get
            {
                string strProvince = HttpContext.Current.Server.UrlDecode(GetCookie("Province"));
                if (!string.IsNullOrEmpty(strProvince))
                {
                    // The stored marker string for a local address is mapped to a fixed province
                    // name.
                    if (strProvince == "本机地址") return "北京"; else return strProvince;
                }
                else
                {
                    UserIPAddress ipAddress = new UserIPAddress();
                    ipAddress.DataPath = HttpContext.Current.Server.MapPath("~/App_Data/qqwry.dat");
                    // When the cookie is missing, the raw IP location text is returned rather than
                    // the cut-down province. IPArea saves it for later reads.
                    string strArea = ipAddress.IPLocation();
                    IPArea(strArea);
                    return strArea;
                }
            }
        }

        public short WareHouse
        {
            get
            {
                // Falls back to warehouse 1 when the subkey is missing or parses to 0 or less.
                // Text that is not a number makes short.Parse throw.
                string strWare = GetCookie("WareHouse");
                if (!string.IsNullOrEmpty(strWare))
                    if (short.Parse(strWare) > 0)
                        return short.Parse(strWare);
                return 1;
            }
        }

        public short AreaID
        {
            get
            {
                // Reads the same WareHouse subkey as WareHouse but returns it unchanged, and
                // returns 0 rather than 1 when it is absent.
                string strWare = GetCookie("WareHouse");
                if (!string.IsNullOrEmpty(strWare))
                    return short.Parse(strWare);
                return 0;
            }
        }

        public string Area
        {
            get
            {
                string area = HttpContext.Current.Server.UrlDecode(GetCookie("Area"));
                if (!string.IsNullOrEmpty(area))
                {
                    if (area == "本机地址") return "北京"; else return area;
                }
                else
                {
                    UserIPAddress ipAddress = new UserIPAddress();
                    ipAddress.DataPath = HttpContext.Current.Server.MapPath("~/App_Data/qqwry.dat");
                    // Unlike Province, this returns the region label that IPArea computes; IPArea
                    // also writes the cookie.
                    return IPArea(ipAddress.IPLocation());
                }
            }
        }

        /// <summary>
        /// 保存信息至cookie
        /// </summary>
        public string IPArea(string strArea)
        {
            // With null or empty location text, this default label is returned and no cookie is
            // written. Otherwise the text is checked against the first pair of names, then the
            // second group, by substring match.
            string area = "全国地区";
            if (!string.IsNullOrEmpty(strArea))
            {
                if (strArea.IndexOf("北京") > -1 || strArea.IndexOf("天津") > -1)
                    area = "京津地区";
                else if (strArea.IndexOf("江苏") > -1 || strArea.IndexOf("上海") > -1 || strArea.IndexOf("浙江") > -1)
                    area = "江浙沪地区";

                // Warehouse 1 is used when GetProvince finds no province, city or district marker
                // in the text.
                int wareHouse = 1;
                string key = GetProvince(strArea);
                if (!string.IsNullOrEmpty(key))
                    wareHouse = BizModule.CreateModule<Dalravik.Framework.BizModule.UserAddressModule>().GetAreaWareHouseID(key);

                WriteCookie(area, strArea, wareHouse);
            }

            return area;
        }

        public void WriteCookie(string area, string province, int wareHouse)
        {
            // An empty province is filled from the Province property. When the cookie lacks it,
            // that property runs the IP lookup and may set a cookie before this one replaces it.
            if (string.IsNullOrEmpty(province))
                province = Province;

            HttpCookie cookie = new HttpCookie("UserArea");
            cookie.Expires = DateTime.Now.AddDays(30);
            cookie.Values.Add("Area", HttpContext.Current.Server.UrlEncode(area));
            cookie.Values.Add("Province", HttpContext.Current.Server.UrlEncode(province));
            cookie.Values.Add("WareHouse", wareHouse.ToString());
            // SetCookie replaces any UserArea cookie already set on this response, so the last
            // write in a request wins.
            HttpContext.Current.Response.SetCookie(cookie);
        }

        /// <summary>
        /// Returns null when the request has no UserArea cookie, because indexing the missing
        /// cookie throws and the exception is caught. A cookie that lacks the subkey also gives
        /// null.
        /// </summary>
        public string GetCookie(string cookieName)
        {
            try
            {
                return HttpContext.Current.Request.Cookies["UserArea"][cookieName];
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Each read returns a new instance with no fields. Every value comes from the current
        /// request's cookies, so any instance gives the same results.
        /// </summary>
        public static UserArea Current
        {
            get
            {
                return new UserArea();
            }
        }

        /// <summary>
        /// Cuts the text just after the first province marker 省, else the first city marker 市, else
        /// the first district marker 区, keeping the marker; with none of them it returns null. For
        /// example, "XY省Z市" gives "XY省". IPArea calls it only with non-empty text.
        /// </summary>
        public string GetProvince(string strArea)
        {
            if (strArea.IndexOf("省") > -1)
                return strArea.Substring(0, strArea.IndexOf("省") + 1);
            else if (strArea.IndexOf("市") > -1)
                return strArea.Substring(0, strArea.IndexOf("市") + 1);
            else if (strArea.IndexOf("区") > -1)
                return strArea.Substring(0, strArea.IndexOf("区") + 1);
            else
                return null;
        }

        public bool IsReusable
        {
            get
            {
                // False makes ASP.NET use a new handler instance for each request.
                return false;
            }
        }

        /// <summary>
        /// Resolves url against the request URL, so relative paths pass. An absolute URL passes
        /// only with http or https and a host equal to the request host, ignoring case.
        /// </summary>
        private static bool IsLocalUrl(HttpContext context, string url)
        {
            if (string.IsNullOrEmpty(url))
                return false;

            Uri target;
            if (!Uri.TryCreate(context.Request.Url, url, out target))
                return false;

            return (target.Scheme == Uri.UriSchemeHttp || target.Scheme == Uri.UriSchemeHttps)
                && string.Equals(target.Host, context.Request.Url.Host, StringComparison.OrdinalIgnoreCase);
        }


    }
}
