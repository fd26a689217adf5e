/*
 * Three orientation values: undefine, vertical and horizontal, in that order.
 */
namespace ADBToolLib
{
    public enum OrientationL
    {
        undefine, vertical, horizontal
    }
}
