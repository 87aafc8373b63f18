using System.Collections.Generic;
using System.Text;

using ALLATIA.Geo.LatLng;
using ALLATIA.Core.Studies;
using ALLATIA.Core.Tx.Group;
using System.Runtime.InteropServices; //for getting sector from library

namespace ALLATIA.Core.Studies.Fortran.RayTracing
{
    public class BoundaryFileCreator
    {
        [DllImport("ALLATIAFrame.dll", EntryPoint = "GetSectorEssentials", CallingConvention = CallingConvention.Cdecl)]
        public static extern int GetSectorEssentials(
        StringBuilder sector, StringBuilder antPat, ref double frequency,
        ref double latitude, ref double longitude, ref double height,
        ref double power_dbm, ref double noiseX_dbm, ref double rec_gain,
        ref double azimuth, ref double beam_tilt, ref double beam_tilt_az,
        ref int  propMethod, ref double spacing, ref double rangeKM, ref double xloss, ref double reqCIN, ref double cost);

        /// <summary>
        /// Return the geographic bounds containing the all the active sectors
        /// in the tx Group.
        /// </summary>		
        public static LatLngBounds GetBoundsForTxGroup(TxGroup txGroup)
        {

            // build a bound that equals or contains the active sectors 
            // in this group
            LatLngBounds sectorsBounds = new LatLngBounds();
            // Only active sector IDs are visited; an empty group yields a LatLngBounds that was
            // never expanded.
            IEnumerator<string> en_sectors = txGroup.GetActiveIDs().GetEnumerator();

            // loop through each sector ID and get the particulars for the sector from the library
            while (en_sectors.MoveNext())
            {
                StringBuilder sector = new StringBuilder(en_sectors.Current);
                // The native call writes the antenna pattern name into this buffer, so its
                // capacity of 512 characters must cover the longest name it can return.
                StringBuilder antpat = new StringBuilder(512);
                LatLongPt position = new LatLongPt();
                double frequency = 0;
                double height_agl = 0;
                double azimuth = 0;
                double beam_tilt = 0;
                double power_dbm = 0;
                int propMethod = 0;
                double beam_tilt_az = 0;
                double spacing = 0;
                double xloss = 0;
                double reqCIN = 0;
                double cost = 0;
                double rangeKM = 0;
                double noiseX_dbm = 0;
                double rec_gain = 0;

                // The return code is ignored; if the library leaves the position untouched, the
                // bounds are still expanded by the zero-initialised latitude and longitude.
                GetSectorEssentials(sector, antpat, ref frequency, ref position.latitude, ref position.longitude, ref height_agl, ref power_dbm, ref noiseX_dbm, ref rec_gain, ref azimuth, ref beam_tilt, ref beam_tilt_az, ref propMethod, ref spacing, ref rangeKM, ref xloss, ref reqCIN, ref cost);
                // Only the sector positions are added, so the bounds enclose the sites themselves
                // and not their coverage range.
                sectorsBounds.ExpandBoundsToContain(position);
            }
            return sectorsBounds;
        }
     }
}
