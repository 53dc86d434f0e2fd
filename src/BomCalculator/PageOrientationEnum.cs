namespace BomCalculator
{
    /// <summary>
    /// This enum set/get the page orientation in printer
    /// </summary>
    public enum PageOrientationEnum
    {
        /// <summary>
        /// Portrait is zero and thus the default orientation.
        /// </summary>
        Portrait,
        Landscape
    }
}
