using System;

namespace Dalravik.Framework.ValidManager
{
    /// <summary>Validation rules by rule set and field name.</summary>
    public class ValidManager
    {
        public static ValidRule GetRule(string ruleSetName, string fieldName)
        {
            throw new NotImplementedException();
        }
    }
}
