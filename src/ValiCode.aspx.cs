/*
 * Writes a newly generated validation-code image to the response as an uncached JPEG and ends the
 * request.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Dalravik.Framework.Web;
using System.IO;
using System.Drawing;
using System.Drawing.Imaging;

namespace ElroVia
{
    public partial class ValiCode : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {

            Response.ClearContent();
            Response.ContentType = "image/jpeg";
            // no-cache makes the browser request a new image each time instead of reusing an old
            // code.
            Response.CacheControl = "no-cache";

            Bitmap img = ValidateCode.CreateCalValidateCodeImage();
            MemoryStream ms = new MemoryStream();
            img.Save(ms, ImageFormat.Jpeg);
            Response.BinaryWrite(ms.ToArray());
            img.Dispose();
            // Ending the response keeps page markup from being appended after the image bytes.
            Response.End();
        }

    }
}
