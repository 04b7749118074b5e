/*
 * Draws a 120×30 captcha image showing the sum of two random digits from 1 to 9. It stores the
 * answer, a string from "2" to "18", in the current session, so it can be compared with the
 * visitor's input.
 */
using System;
using System.Drawing;
using System.Web;

namespace Dalravik.Framework.Web
{
    public static class ValidateCode
    {
        private static readonly Random random = new Random();

        /// <summary>
        /// Image of a sum "a + b = ?" of two digits; the answer is kept in Session[SessionName.ValiCalResultSessionName].
        /// </summary>
        public static Bitmap CreateCalValidateCodeImage()
        {
            int a;
            int b;
            // Random is not thread-safe, so the shared instance is locked while both digits are
            // drawn; Next(1, 10) yields 1 to 9.
            lock (random)
            {
                a = random.Next(1, 10);
                b = random.Next(1, 10);
            }
            HttpContext.Current.Session[SessionName.ValiCalResultSessionName] = (a + b).ToString();

            Bitmap image = new Bitmap(120, 30);
            using (Graphics graphics = Graphics.FromImage(image))
            using (Font font = new Font(FontFamily.GenericSansSerif, 14, FontStyle.Bold))
            {
                graphics.Clear(Color.White);
                graphics.DrawString(a + " + " + b + " = ?", font, Brushes.DarkBlue, 4, 4);
            }
            return image;
        }
    }
}
