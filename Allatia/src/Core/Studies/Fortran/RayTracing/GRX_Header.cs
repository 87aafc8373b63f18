/*
 * Defines and writes the first record of a grid file: version text, record length, site identity
 * and position, antenna and frequency settings, and antenna pattern names, each string
 * space-padded to a fixed width. SetHeaderFromTxInfo copies the transmitter values, and
 * WriteBinary writes this record before all others.
 */
using System.IO;
using ALLATIA.Core.FileIO.Export.Remcom;
using ALLATIA.Core.Tx;
namespace ALLATIA.Core.Studies.Fortran.RayTracing
{
    public class GRX_Header
    {
        public string grxVersion = "grid study file 35  ";
        private int rec_length = 1092;
        public string site_id; //8character
        public double tx_lat;
        public double tx_lon;
        public float site_elevation;
        public float antenna_height;
        public float frequency;
        public float rxhtx;
        public string apol = "VV";//[2]
        public int kyant;
        public float erp_max;
        public float azim;
        public float beam_tilt;
        public float beamtilt_az;
        public string tx_antenna = ""; //[128]
        public string rx_antenna = ""; //[128]
        public void WriteHeader(GRXFileCreation grx, ref BinaryWriter bw)
        {
            // The length written is getRecordSize(), max(12*(2*nx+1), 342), so record5 must be set
            // before the header is written.
            int reclen = grx.getRecordSize();
            RTE_Header.WriteStringAsAscii(ref bw, grxVersion);
            bw.Write(reclen);
            RTE_Header.WriteStringAsAsciiAndSpacePad(ref bw, site_id, 8);
            bw.Write(tx_lat);
            bw.Write(tx_lon);
            bw.Write(site_elevation);
            bw.Write(antenna_height);
            bw.Write(frequency);
            bw.Write(rxhtx);
            RTE_Header.WriteStringAsAsciiAndSpacePad(ref bw, apol, 2);
            bw.Write(kyant);
            bw.Write(erp_max);
            bw.Write(azim);
            bw.Write(beam_tilt);
            bw.Write(beamtilt_az);
            RTE_Header.WriteStringAsAsciiAndSpacePad(ref bw, tx_antenna, 128);
            RTE_Header.WriteStringAsAsciiAndSpacePad(ref bw, rx_antenna, 128);
            // Padding counts the header as 342 bytes; at the widths given, the fields after the
            // version text take 322 of them.
            grx.PadToRecordLength(ref bw,grx.a342);
        }

        /// <summary>
        /// site_id, apol, rxhtx and kyant are not touched here; site_id comes from the
        /// GRXFileCreation constructor.
        /// </summary>
        public void SetHeaderFromTxInfo(TxStudyInfo txstudyinfo,TxInfo currTX)
        {
             tx_lat= txstudyinfo.BaseStationInfo.Latitude;
            tx_lon = txstudyinfo.BaseStationInfo.Longitude;
            site_elevation = (float)txstudyinfo.BaseStationInfo.Elevation;
            azim = (float)currTX.TxAntennaInfo.AzOrient;
            beam_tilt = (float)currTX.TxAntennaInfo.BeamTilt;
            beamtilt_az = (float)currTX.TxAntennaInfo.BeamTiltAz;
            tx_antenna = currTX.TxAntennaInfo.GetAntennaPatternFilename();
            erp_max = (float)currTX.TxAntennaInfo.CalcMaxERP();
            frequency = (float)currTX.Frequency;
            site_elevation = (float)txstudyinfo.BaseStationInfo.Elevation;
            antenna_height = (float)currTX.TxAntennaInfo.AntennaHeight;
        }
    }
}
