using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using System.Web.Hosting;

namespace Dalravik.Framework.ValidManager
{
    /// <summary>
    /// Validation rules by rule set and field name, read from the site's rules file ~/Scripts/memberRule.js (which the page
    /// scripts use too): a line "set: {" opens a rule set, a line "field": [/pattern/, "error"] is a rule of it.
    /// </summary>
    public class ValidManager
    {
        private static readonly Regex SetLine = new Regex(@"^\s*(\w+): \{\s*$");
        private static readonly Regex RuleLine = new Regex(@"^\s*""(\w+)"": \[/(.*)/, ""(.*)""\],?\s*$");
        private static Dictionary<string, ValidRule> rules;

        public static ValidRule GetRule(string ruleSetName, string fieldName)
        {
            if (rules == null)
            {
                Dictionary<string, ValidRule> read = new Dictionary<string, ValidRule>();
                string ruleSet = null;
                foreach (string line in File.ReadAllLines(HostingEnvironment.MapPath("~/Scripts/memberRule.js")))
                {
                    Match match = SetLine.Match(line);
                    if (match.Success)
                    {
                        ruleSet = match.Groups[1].Value;
                    }
                    match = RuleLine.Match(line);
                    if (match.Success)
                    {
                        read[ruleSet + "." + match.Groups[1].Value] = new ValidRule(match.Groups[2].Value, match.Groups[3].Value);
                    }
                }
                rules = read;
            }
            return rules[ruleSetName + "." + fieldName];
        }
    }
}
