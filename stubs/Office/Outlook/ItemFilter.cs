// Stands in for the Outlook object model (Microsoft.Office.Interop.Outlook): the filter language of Items.Restrict,
// Items.Find and Items.Sort, inside the stand-in. Filters compare an item's fields with quoted values:
//   [Start] >= '1/2/2025 9:00 AM' AND [End] <= '1/9/2025 6:00 PM'      (Jet: field names in brackets)
//   @SQL="http://schemas.microsoft.com/mapi/proptag/0x001A001F" LIKE '%x%'   (DASL: property names in quotes)
// with =, <>, <, >, <=, >=, LIKE (% and _ wildcards), AND, OR, NOT and parentheses. A name is looked up as the item's
// field (case-insensitive), then as its user property, then as its MAPI property; an item without it never matches.
// Text compares case-insensitively; a value compared with a date field is read as a date of the current culture.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;

namespace Microsoft.Office.Interop.Outlook
{
    internal static class ItemFilter
    {
        internal static string FieldName(string property) => property.Trim().TrimStart('[').TrimEnd(']').Trim();

        /// <summary>The value of a named field of an item, or null if the item has no such field.</summary>
        internal static object Value(object item, string name) => TryValue(item, name, out object value) ? value : null;

        internal static bool TryValue(object item, string name, out object value)
        {
            PropertyInfo field = item.GetType().GetProperty(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.IgnoreCase);
            if (field != null && field.GetIndexParameters().Length == 0)
            {
                value = field.GetValue(item);
                return true;
            }
            ItemState state = ItemState.Of(item);
            UserProperty user = state.UserProperties.Find(name);
            if (user != null)
            {
                value = user.Value;
                return true;
            }
            return state.PropertyAccessor.TryGet(name, out value);
        }

        /// <summary>Orders field values: nothing first, then by value (text case-insensitively).</summary>
        internal static readonly IComparer<object> Comparer = Comparer<object>.Create((a, b) =>
        {
            if (a == null || b == null) return a == null ? (b == null ? 0 : -1) : 1;
            if (a is string || b is string || a.GetType() != b.GetType() || !(a is IComparable))
                return string.Compare(Convert.ToString(a, CultureInfo.CurrentCulture), Convert.ToString(b, CultureInfo.CurrentCulture), StringComparison.OrdinalIgnoreCase);
            return ((IComparable)a).CompareTo(b);
        });

        internal static Func<object, bool> Parse(string filter)
        {
            if (filter == null) throw new ArgumentNullException(nameof(filter));
            string text = filter.Trim();
            if (text.StartsWith("@SQL=", StringComparison.OrdinalIgnoreCase))
                text = text.Substring(5);
            var parser = new Parser(Tokenize(text, filter));
            Func<object, bool> test = parser.Or();
            if (!parser.AtEnd) throw Invalid(filter);
            return test;
        }

        private static ArgumentException Invalid(string filter) => new ArgumentException("Condition is not valid: " + filter);

        private enum Kind { Field, Text, Number, Word, Operator, Open, Close }

        private struct Token
        {
            public Kind Kind;
            public string Text;
        }

        private static List<Token> Tokenize(string text, string filter)
        {
            var tokens = new List<Token>();
            int i = 0;
            while (i < text.Length)
            {
                char c = text[i];
                if (char.IsWhiteSpace(c)) { i++; continue; }
                if (c == '[' || c == '"')
                {
                    int end = text.IndexOf(c == '[' ? ']' : '"', i + 1);
                    if (end < 0) throw Invalid(filter);
                    tokens.Add(new Token { Kind = Kind.Field, Text = text.Substring(i + 1, end - i - 1).Trim() });
                    i = end + 1;
                }
                else if (c == '\'')
                {
                    var value = new StringBuilder();
                    i++;
                    while (true)
                    {
                        if (i >= text.Length) throw Invalid(filter);
                        if (text[i] == '\'')
                        {
                            if (i + 1 < text.Length && text[i + 1] == '\'') { value.Append('\''); i += 2; continue; }
                            i++;
                            break;
                        }
                        value.Append(text[i++]);
                    }
                    tokens.Add(new Token { Kind = Kind.Text, Text = value.ToString() });
                }
                else if (c == '(' || c == ')')
                {
                    tokens.Add(new Token { Kind = c == '(' ? Kind.Open : Kind.Close, Text = c.ToString() });
                    i++;
                }
                else if (c == '<' || c == '>' || c == '=')
                {
                    string op = c.ToString();
                    if (i + 1 < text.Length && (text[i + 1] == '=' || (c == '<' && text[i + 1] == '>')))
                        op += text[i + 1];
                    tokens.Add(new Token { Kind = Kind.Operator, Text = op });
                    i += op.Length;
                }
                else if (char.IsDigit(c) || c == '-' || c == '.')
                {
                    int start = i++;
                    while (i < text.Length && (char.IsDigit(text[i]) || text[i] == '.')) i++;
                    tokens.Add(new Token { Kind = Kind.Number, Text = text.Substring(start, i - start) });
                }
                else if (char.IsLetter(c))
                {
                    int start = i;
                    while (i < text.Length && (char.IsLetterOrDigit(text[i]) || text[i] == '_')) i++;
                    string word = text.Substring(start, i - start);
                    tokens.Add(new Token { Kind = word.Equals("LIKE", StringComparison.OrdinalIgnoreCase) ? Kind.Operator : Kind.Word, Text = word.ToUpperInvariant() });
                }
                else throw Invalid(filter);
            }
            return tokens;
        }

        private sealed class Parser
        {
            private readonly List<Token> tokens;
            private int pos;

            internal Parser(List<Token> tokens)
            {
                this.tokens = tokens;
            }

            internal bool AtEnd => pos >= tokens.Count;

            private bool IsWord(string word) => !AtEnd && tokens[pos].Kind == Kind.Word && tokens[pos].Text == word;

            private Token Next()
            {
                if (AtEnd) throw new ArgumentException("Condition is not valid: it ends too early.");
                return tokens[pos++];
            }

            internal Func<object, bool> Or()
            {
                Func<object, bool> left = And();
                while (IsWord("OR"))
                {
                    pos++;
                    Func<object, bool> a = left, b = And();
                    left = item => a(item) || b(item);
                }
                return left;
            }

            private Func<object, bool> And()
            {
                Func<object, bool> left = Unary();
                while (IsWord("AND"))
                {
                    pos++;
                    Func<object, bool> a = left, b = Unary();
                    left = item => a(item) && b(item);
                }
                return left;
            }

            private Func<object, bool> Unary()
            {
                if (IsWord("NOT"))
                {
                    pos++;
                    Func<object, bool> inner = Unary();
                    return item => !inner(item);
                }
                if (!AtEnd && tokens[pos].Kind == Kind.Open)
                {
                    pos++;
                    Func<object, bool> inner = Or();
                    if (Next().Kind != Kind.Close) throw new ArgumentException("Condition is not valid: ')' expected.");
                    return inner;
                }
                Token field = Next();
                Token op = Next();
                Token value = Next();
                if (field.Kind != Kind.Field || op.Kind != Kind.Operator || (value.Kind != Kind.Text && value.Kind != Kind.Number && value.Kind != Kind.Word))
                    throw new ArgumentException("Condition is not valid near '" + field.Text + "'.");
                string name = field.Text, oper = op.Text, literal = value.Text;
                return item => TryValue(item, name, out object actual) && Compare(actual, oper, literal);
            }
        }

        private static bool Compare(object actual, string op, string literal)
        {
            if (op == "LIKE")
            {
                string pattern = "^" + Regex.Escape(literal).Replace("%", ".*").Replace("_", ".") + "$";
                return Regex.IsMatch(Convert.ToString(actual, CultureInfo.CurrentCulture) ?? "", pattern, RegexOptions.IgnoreCase | RegexOptions.Singleline);
            }
            int? order = Order(actual, literal);
            if (order == null) return false;
            switch (op)
            {
                case "=": return order == 0;
                case "<>": return order != 0;
                case "<": return order < 0;
                case ">": return order > 0;
                case "<=": return order <= 0;
                case ">=": return order >= 0;
                default: return false;
            }
        }

        /// <summary>How the item's value orders against the filter's value, read as the value's type; null if it can't be read so.</summary>
        private static int? Order(object actual, string literal)
        {
            switch (actual)
            {
                case DateTime date:
                    if (DateTime.TryParse(literal, CultureInfo.CurrentCulture, DateTimeStyles.None, out DateTime when) ||
                        DateTime.TryParse(literal, CultureInfo.InvariantCulture, DateTimeStyles.None, out when))
                        return date.CompareTo(when);
                    return null;
                case bool flag:
                    if (bool.TryParse(literal, out bool b)) return flag.CompareTo(b);
                    if (int.TryParse(literal, out int n)) return flag.CompareTo(n != 0);
                    return null;
                case Enum choice:
                    if (double.TryParse(literal, NumberStyles.Float, CultureInfo.InvariantCulture, out double number))
                        return Convert.ToDouble(choice).CompareTo(number);
                    return string.Compare(choice.ToString(), literal, StringComparison.OrdinalIgnoreCase);
                case int _:
                case long _:
                case double _:
                case decimal _:
                    if (double.TryParse(literal, NumberStyles.Float, CultureInfo.InvariantCulture, out double num))
                        return Convert.ToDouble(actual).CompareTo(num);
                    return null;
                default:
                    return string.Compare(Convert.ToString(actual, CultureInfo.CurrentCulture) ?? "", literal, StringComparison.OrdinalIgnoreCase);
            }
        }
    }
}
