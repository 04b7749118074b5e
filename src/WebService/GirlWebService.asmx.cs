/*
 * Script-callable web service that records a vote. UserVote passes the given ID,
 * MemberTicket.Current.UserID and the client host address to GirlModule.InsertVote. It always
 * returns null, so callers get no result or count back.
 */
using System.Web;
using System.Web.Services;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Dalravik.Framework.BizModule;
using Dalravik.Framework.Member;
using System.Web.Script.Serialization;
using Dalravik.Framework.WebPay;
namespace ElroVia.WebService
{
    [WebService(Namespace = "http://tempuri.org/")]
    [WebServiceBinding(ConformsTo = WsiProfiles.BasicProfile1_1)]
    [System.ComponentModel.ToolboxItem(false)]
    [System.Web.Script.Services.ScriptService]
    public class GirlWebService : System.Web.Services.WebService
    {

        [WebMethod]
        public string UserVote(int beautyID)
        {
            GirlModule module = BizModule.CreateModule<GirlModule>();
            module.InsertVote(beautyID, MemberTicket.Current.UserID, System.Web.HttpContext.Current.Request.UserHostAddress);
            return null;
        }
    }
}
