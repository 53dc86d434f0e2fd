namespace BomCalculator.Data
{
    public class LookupCollections
    {
        /// <summary>
        /// A code and the value it stands for.
        /// </summary>
        public class AlternateCodes<T>
        {
            private string _code;
            private T _value;

            /// <summary>
            /// Neither argument is checked, and both setters replace the values freely.
            /// </summary>
            public AlternateCodes(string code, T value)
            {
                _code = code;
                _value = value;
            }

            public string Code
            {
                get { return _code; }
                set { _code = value; }
            }
            public T Value
            {
                get { return _value; }
                set { _value = value; }
            }
        }
    }
}
