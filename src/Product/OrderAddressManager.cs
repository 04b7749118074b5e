/*
 * Keeps the delivery addresses a visitor may use for an order. Members' addresses are found by
 * user ID, while each address an anonymous visitor creates is remembered in a cookie whose values
 * are encrypted forms tickets carrying the address ID. One instance lives per request through
 * Current, so the cookie read in the constructor is the one CreateAddress adds to and
 * GetAddressList reads back.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Web;
using System.Web.Security;
using Dalravik.Framework.BizModule;
using Dalravik.DB.Entity;
using Dalravik.Framework.Member;

namespace ElroVia.Product
{
    public class OrderAddressManager
    {
        protected const string COOKIE_ORDER_ADDRESS = "Anonymous_Order_Address";
        protected HttpCookie AnonymousAddress { get; set; }

        protected OrderAddressManager()
        {
            // A missing cookie is replaced by a new empty one, so Values.Add and the list lookup
            // never meet a null cookie.
            AnonymousAddress = HttpContext.Current.Request.Cookies[COOKIE_ORDER_ADDRESS];
            if (AnonymousAddress == null)
            {
                AnonymousAddress = new HttpCookie(COOKIE_ORDER_ADDRESS);
            }
        }

        public static OrderAddressManager Current
        {
            get
            {
                // The instance is cached in HttpContext.Items, so every call within the same
                // request returns the same object and sees cookie entries added earlier in that
                // request.
                if (HttpContext.Current.Items["OrderAddressManager.Current"] == null)
                {
                    HttpContext.Current.Items.Add("OrderAddressManager.Current", new OrderAddressManager());
                }
                return HttpContext.Current.Items["OrderAddressManager.Current"] as OrderAddressManager;
            }
        }

        public virtual UserAddress CreateAddress(string title, string realName, int areaID, string address, string telephone, string cellphone, string zipCode, string email)
        {
            UserAddress ua = new UserAddress();
            ua.AddressTitle = title;
            ua.RealName = realName;
            ua.AreaID = areaID;
            ua.Address = address;
            ua.Telephone = telephone;
            ua.Cellphone = cellphone;
            ua.ZipCode = zipCode;
            ua.IsDefault = false;
            ua.UserID = MemberTicket.Current.UserID;
            ua.Email = email;

            UserAddressModule uam = BizModule.CreateModule<UserAddressModule>();
            int userAddressID = uam.AddUserAddress(ua);

            if (!HttpContext.Current.User.Identity.IsAuthenticated)
            {
                // The key is the plain ID and the value its encrypted ticket; only the value is
                // read back later. SetCookie sends the whole updated cookie in the response.
                AnonymousAddress.Values.Add(userAddressID.ToString(), ProtectAddressID(userAddressID));
                HttpContext.Current.Response.SetCookie(AnonymousAddress);
            }

            // The address is read back from the store by its new ID instead of returning the
            // object built above.
            return uam.GetAddress(userAddressID);
        }

        public virtual UserAddress UpdateAddress(int addressID, string title, string realName, int areaID, string address, string telephone, string cellphone, string zipCode, string email)
        {
            // Only an address of the visitor's own list (the member's, or the anonymous cookie's) is updated.
            if (!GetAddressList().Any(a => a.UserAddressID == addressID))
                throw new BeanException("错误的地址信息！");
            // Every field is overwritten from the arguments, and IsDefault is reset to false on
            // each edit.
            UserAddress ua = new UserAddress();
            ua.AddressTitle = title;
            ua.RealName = realName;
            ua.AreaID = areaID;
            ua.Address = address;
            ua.Telephone = telephone;
            ua.Cellphone = cellphone;
            ua.ZipCode = zipCode;
            ua.IsDefault = false;
            ua.UserID = MemberTicket.Current.UserID;
            ua.UserAddressID = addressID;
            ua.Email = email;

            UserAddressModule uam = BizModule.CreateModule<UserAddressModule>();
            return uam.EditUserAddress(ua);
        }

        public virtual IList<UserAddress> GetAddressList()
        {
            UserAddressModule uam = BizModule.CreateModule<UserAddressModule>();

            if (HttpContext.Current.User.Identity.IsAuthenticated)
            {
                return uam.GetAddressList(MemberTicket.Current.UserID);
            }
            else
                return GetCookieAddress(AnonymousAddress);
        }

        protected IList<UserAddress> GetCookieAddress(HttpCookie cookie)
        {
            Collection<UserAddress> list = new Collection<UserAddress>();
            if (cookie == null)
                return list;

            UserAddressModule uam = BizModule.CreateModule<UserAddressModule>();

            // Values are read by index and their keys are ignored. Any entry whose ticket cannot
            // be read is skipped, so a cookie with no valid entries gives an empty list.
            for (int i = 0; i < cookie.Values.Count; i++)
            {
                int userAddressID;
                if (!TryReadAddressID(cookie.Values[i], out userAddressID))
                    continue;

                UserAddress ua = uam.GetAddress(userAddressID);
                list.Add(ua);
            }

            return list;
        }

        private static string ProtectAddressID(int userAddressID)
        {
            string id = userAddressID.ToString();
            // The ticket is named by the address ID and carries the cookie name as user data.
            // TryReadAddressID checks only those two fields, not the timestamps.
            FormsAuthenticationTicket ticket = new FormsAuthenticationTicket(1, id, DateTime.Now, DateTime.Now, false, COOKIE_ORDER_ADDRESS);
            return FormsAuthentication.Encrypt(ticket);
        }

        private static bool TryReadAddressID(string value, out int userAddressID)
        {
            userAddressID = 0;
            if (string.IsNullOrEmpty(value))
                return false;

            try
            {
                // Decrypt may throw or return null on text it cannot read, and Convert.ToInt32
                // throws on a non-numeric name; each of these gives false. A value made by
                // ProtectAddressID(42) yields true and 42.
                FormsAuthenticationTicket ticket = FormsAuthentication.Decrypt(value);
                if (ticket == null || ticket.UserData != COOKIE_ORDER_ADDRESS)
                    return false;
                userAddressID = Convert.ToInt32(ticket.Name);
                return true;
            }
            catch
            {
                return false;
            }
        }
    }
}
