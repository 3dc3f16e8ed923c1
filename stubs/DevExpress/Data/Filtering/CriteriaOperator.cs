// Stand-in for DevExpress.Data.Filtering criteria (not served): the filter of a grid as field equalities
// joined by And, written and parsed as "[Field] = 'value' And [Other] = 'value'".
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace DevExpress.Data.Filtering
{
    public abstract class CriteriaOperator
    {
        private static readonly Regex EqualityPattern = new Regex(@"^\s*\[(?<field>[^\]]+)\]\s*=\s*(?<value>'(?:[^']|'')*'|\S+)\s*$");

        /// <summary>Parses the text form; null or empty text gives null (no filter).</summary>
        public static CriteriaOperator Parse(string text)
        {
            if (string.IsNullOrWhiteSpace(text)) return null;
            var operands = Regex.Split(text, @"\s+And\s+", RegexOptions.IgnoreCase).Select(part =>
            {
                var match = EqualityPattern.Match(part);
                if (!match.Success) throw new FormatException("Неподдерживаемое условие фильтра: " + part);
                var value = match.Groups["value"].Value;
                if (value.StartsWith("'")) value = value.Substring(1, value.Length - 2).Replace("''", "'");
                return (CriteriaOperator)new BinaryOperator(match.Groups["field"].Value, value);
            }).ToList();
            return operands.Count == 1 ? operands[0] : new GroupOperator(operands);
        }

        /// <summary>All the given conditions (nulls skipped); null when none.</summary>
        public static CriteriaOperator And(IEnumerable<CriteriaOperator> operands)
        {
            var list = operands.Where(o => o != null).ToList();
            if (list.Count == 0) return null;
            return list.Count == 1 ? list[0] : new GroupOperator(list);
        }

        /// <summary>Whether a row fits, its fields read through valueOf.</summary>
        public abstract bool Fit(Func<string, object> valueOf, bool caseSensitive);
    }

    /// <summary>[PropertyName] = Value. Values equal as objects or by their text (so an enum matches its name).</summary>
    public class BinaryOperator : CriteriaOperator
    {
        public BinaryOperator(string propertyName, object value)
        {
            PropertyName = propertyName;
            Value = value;
        }

        public string PropertyName { get; private set; }

        public object Value { get; private set; }

        public override bool Fit(Func<string, object> valueOf, bool caseSensitive)
        {
            var actual = valueOf(PropertyName);
            if (Equals(actual, Value)) return true;
            if (actual == null || Value == null) return false;
            return string.Equals(actual.ToString(), Value.ToString(),
                caseSensitive ? StringComparison.Ordinal : StringComparison.OrdinalIgnoreCase);
        }

        public override string ToString()
        {
            return string.Format("[{0}] = '{1}'", PropertyName, Convert.ToString(Value).Replace("'", "''"));
        }
    }

    /// <summary>All operands must fit (And).</summary>
    public class GroupOperator : CriteriaOperator
    {
        public GroupOperator(IEnumerable<CriteriaOperator> operands)
        {
            Operands = operands.ToList();
        }

        public IList<CriteriaOperator> Operands { get; private set; }

        public override bool Fit(Func<string, object> valueOf, bool caseSensitive)
        {
            return Operands.All(o => o.Fit(valueOf, caseSensitive));
        }

        public override string ToString()
        {
            return string.Join(" And ", Operands.Select(o => o.ToString()));
        }
    }
}
