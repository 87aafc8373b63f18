/*
 * Describes the study grid (origin, counts nx and ny, point spacing and further settings) and
 * writes it as the fifth record: 40 bytes of data, zero-padded to the record length.
 */
using ALLATIA.Core.FileIO.Export.Remcom;

namespace ALLATIA.Core.Studies.Fortran.RayTracing
{
    public class Record5
    {
        public double glon;
        public double glat;
        public int nx = 32;
        public int ny = 32;
        public float grdspm = 1.0f;
        public float dx_incr = .1f;
        public float dx_max = 99.0f;
        public float dtv_method;
        public void SetRecord5FromStudyGrid(StudyGridInfo sg)
        {
            this.glat = sg.Latitude;
            this.glon = sg.Longitude;
            this.grdspm = (float)sg.PointSpacing;
            // Width 1000 with spacing 100 gives (int)11 / 2 = 5, so a row holds 2*5+1 = 11 points.
            this.nx = ((int)((sg.Width / sg.PointSpacing) + 1)) / 2;
            this.ny = ((int)((sg.Height / sg.PointSpacing) + 1)) / 2;
        }
        public void WriteRecord(GRXFileCreation grx,ref System.IO.BinaryWriter bw)
        {
            bw.Write(glon);
            bw.Write(glat);
            bw.Write(nx);
            bw.Write(ny);
            bw.Write(grdspm);
            bw.Write(dx_incr);
            bw.Write(dx_max);
            bw.Write(dtv_method);
            grx.PadToRecordLength(ref bw,40);
        }
    }
}
