namespace BomCalculator
{
    /// <summary>
    /// An enumeration that is used for generic comparing objects with all the required comparing operators.
    /// </summary>
    public enum CompareOpEnum
    {
        /// <summary>
        /// Undefined is zero, so an unassigned operator never matches a real comparison.
        /// </summary>
        Undefined,
        Equal,
        NotEqual,
        LessThan,
        LessThanOrEqual,
        GreaterThan,
        GreaterThanOrEqual
    }
}
