using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Security.Cryptography;
using System.Text;
using System.Web.Script.Serialization;
using Dalravik.DB.Access;
using Xunit;

namespace ElroVia.Tests
{
    /// <summary>A shopper's browser on the site the test command started: keeps cookies, does not follow redirects.</summary>
    public class Site : IDisposable
    {
        public static readonly string Url = Environment.GetEnvironmentVariable("ELROVIA_TEST_URL") ?? "http://127.0.0.1:8081/";

        public readonly CookieContainer Cookies = new CookieContainer();
        private readonly HttpClient client;

        public Site()
        {
            client = new HttpClient(new HttpClientHandler { CookieContainer = Cookies, AllowAutoRedirect = false }) { BaseAddress = new Uri(Url) };
        }

        public HttpResponseMessage Send(HttpMethod method, string path, HttpContent content = null, string referrer = null)
        {
            HttpRequestMessage request = new HttpRequestMessage(method, path) { Content = content };
            if (referrer != null)
            {
                request.Headers.Referrer = new Uri(referrer);
            }
            return client.SendAsync(request).Result;
        }

        /// <summary>GET path; the page's html (an error status fails the test).</summary>
        public string Get(string path)
        {
            HttpResponseMessage response = Send(HttpMethod.Get, path);
            string html = response.Content.ReadAsStringAsync().Result;
            if (!response.IsSuccessStatusCode)
            {
                throw new InvalidOperationException(path + " answered " + (int)response.StatusCode + ": " + html);
            }
            return html;
        }

        /// <summary>POSTs the form fields to path.</summary>
        public HttpResponseMessage Post(string path, IDictionary<string, string> fields)
        {
            return Send(HttpMethod.Post, path, new FormUrlEncodedContent(fields));
        }

        /// <summary>Calls a web method as the site's script does; its answer's "d", or the error message as an exception.</summary>
        public object Call(string service, string method, object parameters)
        {
            JavaScriptSerializer json = new JavaScriptSerializer();
            HttpResponseMessage response = Send(HttpMethod.Post, "WebService/" + service + ".asmx/" + method,
                new StringContent(json.Serialize(parameters), Encoding.UTF8, "application/json"));
            Dictionary<string, object> answer = json.Deserialize<Dictionary<string, object>>(response.Content.ReadAsStringAsync().Result);
            if (!response.IsSuccessStatusCode)
            {
                throw new WebServiceException((string)answer["Message"]);
            }
            return answer["d"];
        }

        /// <summary>A member's account rows as the membership stand-in keeps them; the member's UserID.</summary>
        public static int CreateMember(string name, string password, decimal balance = 0)
        {
            byte[] salt = Guid.NewGuid().ToByteArray();
            using (Rfc2898DeriveBytes pbkdf2 = new Rfc2898DeriveBytes(password, salt, 10000))
            {
                DbHelper.Execute("INSERT INTO Membership (UserName, Email, PasswordHash, PasswordSalt, CreateDate, LastPasswordChangedDate) VALUES (@p0, @p1, @p2, @p3, NOW(), NOW())",
                    name, name + "@example.com", Convert.ToBase64String(pbkdf2.GetBytes(32)), Convert.ToBase64String(salt));
            }
            return DbHelper.Insert("INSERT INTO UserInfo (UserName, UserEmail, Balance, IsActivation, RegisterDate) VALUES (@p0, @p1, @p2, 1, NOW())", name, name + "@example.com", balance);
        }

        /// <summary>Signs a new member in; the member's UserID.</summary>
        public int SignInNewMember(decimal balance = 0)
        {
            string name = "m" + Guid.NewGuid().ToString("N").Substring(0, 12);
            int userID = CreateMember(name, "secret123", balance);
            Assert.Equal(true, Call("MemberWebService", "Signup", new { userName = name, password = "secret123" }));
            return userID;
        }

        /// <summary>name=value of the non-empty fields but sign and sign_type in ordinal name order, joined by "&amp;".</summary>
        public static string Pairs(IDictionary<string, string> fields)
        {
            return string.Join("&", fields.Where(f => f.Key != "sign" && f.Key != "sign_type" && f.Value != "").OrderBy(f => f.Key, StringComparer.Ordinal).Select(f => f.Key + "=" + f.Value));
        }

        /// <summary>Alipay's MD5 signature (lowercase hex) over the pairs and the merchant key.</summary>
        public static string AlipaySign(IDictionary<string, string> fields, string key)
        {
            using (MD5 md5 = MD5.Create())
            {
                return string.Concat(md5.ComputeHash(Encoding.UTF8.GetBytes(Pairs(fields) + key)).Select(b => b.ToString("x2")));
            }
        }

        public void Dispose()
        {
            client.Dispose();
        }
    }

    /// <summary>
    /// Alipay's notify verification where scripts/test points AlipayVerifyUrl (the site's port + 3000): while it lives it answers "true" for
    /// the notify ids given, "false" for others, and keeps the queries asked.
    /// </summary>
    public sealed class AlipayVerification : IDisposable
    {
        public readonly List<string> Queries = new List<string>();
        private readonly HttpListener listener = new HttpListener();
        private readonly string[] verified;

        public AlipayVerification(params string[] verified)
        {
            this.verified = verified;
            listener.Prefixes.Add("http://127.0.0.1:" + (new Uri(Site.Url).Port + 3000) + "/");
            listener.Start();
            listener.BeginGetContext(Answer, null);
        }

        private void Answer(IAsyncResult result)
        {
            HttpListenerContext context;
            try
            {
                context = listener.EndGetContext(result);
            }
            catch (Exception)
            {
                return; // closed
            }
            lock (Queries)
            {
                Queries.Add(context.Request.Url.Query);
            }
            byte[] answer = Encoding.UTF8.GetBytes(verified.Contains(context.Request.QueryString["notify_id"]) ? "true" : "false");
            context.Response.OutputStream.Write(answer, 0, answer.Length);
            context.Response.Close();
            listener.BeginGetContext(Answer, null);
        }

        public void Dispose()
        {
            listener.Close();
        }
    }

    public class WebServiceException : Exception
    {
        public WebServiceException(string message) : base(message)
        {
        }
    }
}
