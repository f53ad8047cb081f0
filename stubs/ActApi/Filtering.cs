// Stand-in for Act! CRM's client API (AWAI.Framework / KAPI): AWAI.Framework.Filtering, the filter criteria that
// GetContacts / GetCompanies / GetGroups / GetOpportunities take, and their evaluation against the stored records:
// Equal, NotEqual, Contains on any field (custom fields included), And/Or with And binding tighter, brackets,
// case-insensitive comparison where asked. Values may be quoted SQL-style ('O''Brien') and carry % wildcards.
using System;
using System.Collections.Generic;
using System.Linq;

namespace AWAI.Framework.Filtering
{
    public enum Operator { Equal, NotEqual, Contains, Equals = Equal }

    public enum AndOr { And, Or }

    public class FilterCriteria
    {
        public string FieldName { get; set; }
        /// <summary>Same as <see cref="FieldName"/>.</summary>
        public string Field { get => FieldName; set => FieldName = value; }
        public Operator Operator { get; set; }
        public string Value { get; set; }
        /// <summary>How this criterion joins the next one.</summary>
        public AndOr AndOr { get; set; }
        public bool CaseInsensitiveSearch { get; set; }
        public bool IsCustomField { get; set; }
        public string LeftBracket { get; set; }
        public string RightBracket { get; set; }
    }

    /// <summary>A field to fetch with each record.</summary>
    public class FieldSelection
    {
        public FieldSelection(string fieldName) { FieldName = fieldName; }
        public string FieldName { get; set; }
    }

    /// <summary>Evaluates a criteria list against one record.</summary>
    internal static class FilterEvaluator
    {
        public static bool Matches(IList<FilterCriteria> criteria, Func<FilterCriteria, object> valueOf)
        {
            if (criteria == null || criteria.Count == 0) return true;
            // tokens: "(", ")", "and", "or", or a criterion index
            var tokens = new List<object>();
            for (int i = 0; i < criteria.Count; i++)
            {
                var c = criteria[i];
                foreach (var ch in c.LeftBracket ?? "") if (ch == '(') tokens.Add("(");
                tokens.Add(i);
                foreach (var ch in c.RightBracket ?? "") if (ch == ')') tokens.Add(")");
                if (i < criteria.Count - 1) tokens.Add(c.AndOr == AndOr.And ? "and" : "or");
            }
            int pos = 0;
            bool result = Or(tokens, ref pos, criteria, valueOf);
            return result;
        }

        static bool Or(List<object> t, ref int pos, IList<FilterCriteria> c, Func<FilterCriteria, object> v)
        {
            bool r = And(t, ref pos, c, v);
            while (pos < t.Count && Equals(t[pos], "or")) { pos++; r = And(t, ref pos, c, v) | r; }
            return r;
        }

        static bool And(List<object> t, ref int pos, IList<FilterCriteria> c, Func<FilterCriteria, object> v)
        {
            bool r = Term(t, ref pos, c, v);
            while (pos < t.Count && Equals(t[pos], "and")) { pos++; r = Term(t, ref pos, c, v) & r; }
            return r;
        }

        static bool Term(List<object> t, ref int pos, IList<FilterCriteria> c, Func<FilterCriteria, object> v)
        {
            if (pos >= t.Count) return true;
            if (Equals(t[pos], "("))
            {
                pos++;
                bool r = Or(t, ref pos, c, v);
                if (pos < t.Count && Equals(t[pos], ")")) pos++;
                return r;
            }
            if (t[pos] is int i) { pos++; return Test(c[i], v(c[i])); }
            pos++; // stray ")" or operator: skip it
            return Term(t, ref pos, c, v);
        }

        static bool Test(FilterCriteria c, object value)
        {
            string actual = value == null ? "" : value is bool b ? (b ? bool.TrueString : bool.FalseString) : Convert.ToString(value);
            string wanted = Unquote(c.Value);
            var cmp = c.CaseInsensitiveSearch ? StringComparison.OrdinalIgnoreCase : StringComparison.Ordinal;
            switch (c.Operator)
            {
                case Operator.NotEqual: return !string.Equals(actual, wanted, cmp);
                case Operator.Contains: return actual.IndexOf(wanted, cmp) >= 0;
                default: return string.Equals(actual, wanted, cmp);
            }
        }

        /// <summary>'O''Brien' → O'Brien; "text" → text; %text% → text.</summary>
        internal static string Unquote(string value)
        {
            string s = value ?? "";
            if (s.Length >= 2 && s[0] == '\'' && s[s.Length - 1] == '\'') s = s.Substring(1, s.Length - 2).Replace("''", "'");
            else if (s.Length >= 2 && s[0] == '"' && s[s.Length - 1] == '"') s = s.Substring(1, s.Length - 2);
            return s.Trim('%');
        }
    }
}
