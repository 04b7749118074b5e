// Stand-in for the captcha server control SuperAuthenticationCode.ServerControl.AuthenticationCode
// (outside code, a third-party assembly). Written from its callers: Register.aspx holds it
// (src/Register.aspx.designer.cs) and MemberWebService.Register compares the typed code with Session["AuthenticationCode"].
// Each rendering draws a new random code into an image (inline PNG, so no image handler is needed) and keeps the code
// in Session["AuthenticationCode"].
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace SuperAuthenticationCode.ServerControl
{
    public class AuthenticationCode : WebControl
    {
        private static readonly Random random = new Random();

        protected override HtmlTextWriterTag TagKey
        {
            get { return HtmlTextWriterTag.Img; }
        }

        protected override void AddAttributesToRender(HtmlTextWriter writer)
        {
            string code;
            lock (random)
            {
                code = random.Next(10000).ToString("0000");
            }
            HttpContext.Current.Session["AuthenticationCode"] = code;

            writer.AddAttribute(HtmlTextWriterAttribute.Src, "data:image/png;base64," + Convert.ToBase64String(DrawCode(code)));
            writer.AddAttribute(HtmlTextWriterAttribute.Alt, "");
            base.AddAttributesToRender(writer);
        }

        private static byte[] DrawCode(string code)
        {
            using (Bitmap image = new Bitmap(64, 24))
            using (Graphics g = Graphics.FromImage(image))
            using (Font font = new Font(FontFamily.GenericSansSerif, 13, FontStyle.Bold, GraphicsUnit.Pixel))
            using (MemoryStream stream = new MemoryStream())
            {
                g.Clear(Color.White);
                lock (random)
                {
                    for (int i = 0; i < 6; i++)
                    {
                        g.DrawLine(Pens.Silver, random.Next(64), random.Next(24), random.Next(64), random.Next(24));
                    }
                }
                g.DrawString(code, font, Brushes.DarkBlue, 8, 4);
                g.DrawRectangle(Pens.Gray, 0, 0, 63, 23);
                image.Save(stream, ImageFormat.Png);
                return stream.ToArray();
            }
        }
    }
}
