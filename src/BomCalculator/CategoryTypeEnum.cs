/*
 * Two category kinds, Primary and Sub; Primary is value zero, so it is the default.
 */
namespace BomCalculator
{
    public enum CategoryTypeEnum
    {
        Primary,
        Sub
    }
}
