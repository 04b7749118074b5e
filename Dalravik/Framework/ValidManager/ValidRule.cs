using System;

namespace Dalravik.Framework.ValidManager
{
    /// <summary>One field's rule, returned by ValidManager.GetRule.</summary>
    public class ValidRule
    {
        public ValidResult Valid(string value)
        {
            throw new NotImplementedException();
        }
    }
}
