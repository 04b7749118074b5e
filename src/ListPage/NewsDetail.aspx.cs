/*
 * Loads one news article on the first request. It parses the Nid query value, asks the article
 * module for that id and keeps the result in the public aEntity field for the markup. A Nid that
 * fails to parse, or an id with no article, leaves aEntity null and sends the visitor to the home
 * page.
 */
namespace ElroVia.ListPage
{
    using System;
    using Dalravik.DB.Entity;
    using Dalravik.Framework.BizModule;
    using Dalravik.WebUI;
    using HtmlResource = Dalravik.WebUI.WebControl.HtmlResource;
    using Dalravik.Framework.Web;

    public partial class NewsDetail : PageBase
    {
        public Article aEntity = null;
        protected HtmlResource HtmlResource1;
        protected HtmlResource cssNewsList;


        protected void Page_Load(object sender, EventArgs e)
        {
            if (!this.IsPostBack)
            {
                int nid;
                if (Int32.TryParse(Request.QueryString["Nid"], out nid))
                {
                    ArticleModule am = BizModule.CreateModule<ArticleModule>();
                    aEntity = am.GetNewsDetail(nid);
                }
                if (aEntity == null)
                {
                    Response.Redirect("~/Default.aspx");
                }
            }
        }


    }
}
