/*
 * Shows one help article: on the first load it parses hID from the query string and copies the
 * article's title and content into public fields the markup reads.
 */
namespace ElroVia.Help
{
    using Dalravik.DB.Entity;
    using Dalravik.Framework.BizModule;
    using System;

    public class HelpCenter : Dalravik.WebUI.PageBase
    {
        protected Dalravik.WebUI.WebControl.HtmlResource HtmlResource1;
        protected Dalravik.WebUI.WebControl.HtmlResource cssRefWishList;
        public string helpTitle=null;
        public string helpContent = null;

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!this.IsPostBack)
            {
                int hID;
                if (int.TryParse(Request.QueryString["hID"], out hID))
                {
                    ArticleModule article = BizModule.CreateModule<ArticleModule>();
                    Article articleEntity = new Article();

                    // A null result from GetNewsDetail falls back to an empty Article, so the
                    // fields take its defaults instead of throwing; a missing or non-numeric hID
                    // leaves both fields null.
                    articleEntity = article.GetNewsDetail(hID) ?? articleEntity;
                    this.helpContent = articleEntity.ArticleContent;
                    this.helpTitle = articleEntity.ArticleTitle;
                }  
            }
        }
    }
}
