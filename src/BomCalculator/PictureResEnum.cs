namespace BomCalculator
{
    /// <summary>
    /// Level of resulution for grid roww picture
    /// </summary>
    public enum PictureResEnum
    {
        /// <summary>
        /// LoRes is zero, so pictures default to low resolution.
        /// </summary>
        LoRes,
        HiRes
    }
}
