/*
 * Layer choices, where None is value zero and so the default.
 */
namespace BomCalculator
{
    public enum LayerEnum
    {
        None,
        Top,
        Bottom
    }
}
