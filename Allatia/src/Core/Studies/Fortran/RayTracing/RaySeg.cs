using System;
using System.Globalization;

using ALLATIA.Core.Studies;

namespace ALLATIA.Core.Studies.Fortran.RayTracing
{
    /// <summary>
    /// Defines information about a single segment of a ray for ray-pro output.
    /// 
    /// Assume units that should be used for X Y Z are meters, this is the real-world
    /// format RAYPRO.OUT.
    /// </summary>
    public class RaySeg
    {

        /// <summary>
        /// World coords in meters at END of segment; recall that all segments begin at transmitter (0,0,0).
        /// </summary>
        public double x, y, z, total_ray_length;       //!< we keep, just because though are quick to retrieve.
        public int trajectory_id;
        public int wall_id = 1;                        //!< object struck, 0 for distance ray travels

        private const string throw_away = "0 ";

        public RaySeg()
        {
            wall_id = 1;
        }

        public void SetRayLength()
        {
            // Length is the straight distance from the origin to the segment end, so it must be
            // called after x, y and z are set; for (3,4,0) it gives 5.
            total_ray_length = Math.Sqrt(x * x + y * y + z * z);
        }

        /// <summary>
        /// Convert this line of RAYPRO.OUT to a string.
        /// </summary>
        /// <param name="setAsRec">-1 := undefined</param>
        public string ToRayProString(bool setAsRec)
        {
            const string my2Spaces = "  ";
            const string MySimpleFormat = "####.0#";
            // A true flag overrides the wall ID with -1; otherwise the stored wall_id is written.
            int waID = (setAsRec == true) ? -1 : this.wall_id;

            // Each line begins with a fixed "0 " column, then fields joined by two spaces; the
            // coordinates use up to two decimals with no leading zero, so 0.5 prints as .5.
            return throw_away + waID + my2Spaces + this.x.ToString(MySimpleFormat, CultureInfo.InvariantCulture) + my2Spaces +
                          this.y.ToString(MySimpleFormat, CultureInfo.InvariantCulture) + my2Spaces +
                          this.z.ToString(MySimpleFormat, CultureInfo.InvariantCulture) + my2Spaces +
                          this.total_ray_length.ToString(MySimpleFormat, CultureInfo.InvariantCulture) + my2Spaces +
                          this.trajectory_id.ToString();

        }
    }

}
