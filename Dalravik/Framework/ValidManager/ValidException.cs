using System;

namespace Dalravik.Framework.ValidManager
{
    /// <summary>A value that failed its validation rule; the message is shown to the user.</summary>
    public class ValidException : Exception
    {
        public ValidException(string message) : base(message)
        {
        }
    }
}
