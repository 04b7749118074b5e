using System;

namespace Dalravik.Framework.BizModule
{
    /// <summary>Base of the business modules and their factory.</summary>
    public class BizModule
    {
        public static T CreateModule<T>() where T : new()
        {
            return new T();
        }
    }

    /// <summary>A business rule that failed; its message is shown to the shopper.</summary>
    public class BeanException : Exception
    {
        public BeanException(string message) : base(message)
        {
        }
    }
}
