/*
 * Three print modes, where Direct is value zero and so the default.
 */
namespace BomCalculator
{
    public enum PrintEnum
    {
        Direct,
        Dialog,
        Preview
    }
}
