using System;
using System.Security.Principal;
using System.Web;
using System.Web.Security;

namespace Dalravik.Framework.Member
{
    /// <summary>
    /// The member of the current request, read from its forms authentication ticket
    /// (Name = user name, UserData = "UserID|Email"); the anonymous user when there is none.
    /// </summary>
    public class MemberTicket
    {
        private static readonly MemberTicket anonymousUser = new MemberTicket(10000, "匿名用户", string.Empty);

        public MemberTicket(int userID, string userName, string email)
        {
            UserID = userID;
            UserName = userName;
            Email = email;
        }

        public int UserID { get; private set; }

        public string UserName { get; private set; }

        public string Email { get; private set; }

        public static MemberTicket AnonymousUser
        {
            get { return anonymousUser; }
        }

        public static MemberTicket Current
        {
            get
            {
                // IsAuthenticated is read through IIdentity: Mono's FormsIdentity does not derive from ClaimsIdentity.
                IPrincipal user = HttpContext.Current.User;
                IIdentity identity = user == null ? null : user.Identity;
                if (!(identity is FormsIdentity) || !identity.IsAuthenticated)
                {
                    return AnonymousUser;
                }

                FormsAuthenticationTicket ticket = ((FormsIdentity)identity).Ticket;
                int separator = ticket.UserData.IndexOf('|');
                return new MemberTicket(int.Parse(ticket.UserData.Substring(0, separator)), ticket.Name, ticket.UserData.Substring(separator + 1));
            }
        }

        /// <summary>
        /// Forms authentication ticket of this member, lasting the forms timeout.
        /// </summary>
        public FormsAuthenticationTicket CreateFormsAuthenticationTicket(bool isPersistent)
        {
            // Mono reads Timeout and FormsCookiePath from Web.config only once initialized (else the first ticket expires at once).
            FormsAuthentication.Initialize();
            DateTime now = DateTime.Now;
            return new FormsAuthenticationTicket(1, UserName, now, now.Add(FormsAuthentication.Timeout), isPersistent,
                UserID + "|" + Email, FormsAuthentication.FormsCookiePath);
        }
    }
}
