using System.Web;
using Dalravik.DB.Access;

namespace Dalravik.Framework.HttpExtensions
{
    public static class RequestExtensions
    {
        /// <summary>The query-string or form value converted to T; default(T) when missing.</summary>
        public static T ParamValue<T>(this HttpRequest request, string name)
        {
            return (T)DbHelper.ConvertTo(request[name], typeof(T));
        }
    }
}
