/*
 * Holds one settable orientation, passed to the constructor or defaulting to OrientationL.undefine
 * when none is given.
 */
namespace ADBToolLib
{
    public class Design
    {
        public OrientationL orientation { get; set; }
        public Design(OrientationL _orientation)
        {
            orientation = _orientation;
        }
        public Design() 
        {
            orientation = OrientationL.undefine;
        }
    }
}
