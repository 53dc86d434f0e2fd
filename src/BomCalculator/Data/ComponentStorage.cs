using System;
using System.Globalization;
using BomCalculator.UserControls;

namespace BomCalculator.Data
{
    public class ComponentStorage
    {
        /// <summary>
        /// One condition on a row: a ListItem field compared with a value, numbers as numbers and
        /// text ignoring case; an Undefined operator never matches.
        /// </summary>
        public class SearchFilter
        {
            private string _field;
            private CompareOpEnum _op;
            private string _value;

            public SearchFilter(string field, CompareOpEnum op, string value)
            {
                _field = field;
                _op = op;
                _value = value;
            }

            public string Field
            {
                get { return _field; }
                set { _field = value; }
            }

            internal string FieldValue(ListItem item)
            {
                // A field that names no public ListItem property leaves GetProperty null and
                // throws. Invariant culture keeps decimals written as "0.5" whatever the machine's
                // culture.
                return Convert.ToString(typeof(ListItem).GetProperty(_field).GetValue(item, null), CultureInfo.InvariantCulture);
            }

            internal bool Matches(ListItem item)
            {
                string text = FieldValue(item);
                decimal number, valueNumber;
                // Numbers are compared only when both sides parse: "10" against "3" then gives
                // greater, where text order would give less. Otherwise text is compared ordinally,
                // ignoring case.
                int c = decimal.TryParse(text, NumberStyles.Number, CultureInfo.InvariantCulture, out number)
                    && decimal.TryParse(_value, NumberStyles.Number, CultureInfo.InvariantCulture, out valueNumber)
                    ? number.CompareTo(valueNumber)
                    : string.Compare(text, _value, StringComparison.OrdinalIgnoreCase);

                switch (_op)
                {
                    case CompareOpEnum.Equal:
                        return c == 0;
                    case CompareOpEnum.NotEqual:
                        return c != 0;
                    case CompareOpEnum.LessThan:
                        return c < 0;
                    case CompareOpEnum.LessThanOrEqual:
                        return c <= 0;
                    case CompareOpEnum.GreaterThan:
                        return c > 0;
                    case CompareOpEnum.GreaterThanOrEqual:
                        return c >= 0;
                    default:
                        return false;
                }
            }
        }
    }
}
