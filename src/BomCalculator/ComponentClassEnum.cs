/*
 * Component classes, where Invalid is value zero and so the default.
 */
namespace BomCalculator
{
    public enum ComponentClassEnum
    {
        Invalid,
        Standard,
        Major,
        Minor,
        Tool
    }
}
