using System.Text.RegularExpressions;

namespace Dalravik.Framework.ValidManager
{
    /// <summary>One field's rule, returned by ValidManager.GetRule: the value must match the pattern, else the error is given.</summary>
    public class ValidRule
    {
        private readonly Regex pattern;
        private readonly string error;

        public ValidRule(string pattern, string error)
        {
            this.pattern = new Regex(pattern);
            this.error = error;
        }

        public ValidResult Valid(string value)
        {
            bool result = pattern.IsMatch(value ?? string.Empty);
            return new ValidResult { Result = result, Error = result ? null : error };
        }
    }
}
