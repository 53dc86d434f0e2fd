namespace BomCalculator
{
    /// <summary>
    /// An enumeration that tells service utility which of the supplier
    /// code can be used for lookup
    /// </summary>
    public enum UpdatableSupplierCodeEnum
    {
        /// <summary>
        /// InvalidCode is zero, so an unset supplier code is never used for lookup.
        /// </summary>
        InvalidCode,
        Digikey,
        Element14
    }
}
