namespace BomCalculator
{
    /// <summary>
    /// Enumeration of barcode print durig Production
    /// </summary>
    public enum BarcodePrintEnum
    {
        /// <summary>
        /// First member has value zero, so an unset field defaults to no barcode printing.
        /// </summary>
        None,
        One,
        OnePerOrder,
        OnePerItem,
        OnePerNItems,
    }
}
