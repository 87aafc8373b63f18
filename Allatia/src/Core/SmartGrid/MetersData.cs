/*
 * Lazily loads the meter list from the file named in the SmartGrid configuration on first access,
 * and clears it whenever the project directory changes so the next access rereads it.
 */
using ALLATIA.Util;
using System;
using System.Collections.Generic;

namespace ALLATIA.Core.SmartGrid
{
    public class MetersData
    {
        private List<MeterPt> meters;
        public List<MeterPt> Meters{
            get
            {
                //read for the first time
                if (meters == null)
                {
                    SmartGridConfiguration config = SmartGridConfiguration.ReadFromFile();
                    string filepath = config.MetersFilePath;
                    MeterPt.GetMeterPtsFromFile(filepath, out meters, false);   
                }
                return meters;
            }
        }


        public MetersData()
        {
            ALLATIA.Util.DataPath.ProjectDirChanged += This_ProjectDirChanged;
        }

        public MeterPt GetMeterByID(string meterID)
        {
           // Returns null when no meter has that ID; the first match wins.
           return Meters.Find(item => item.meterID == meterID);
        }



        private void This_ProjectDirChanged(object sender, EventArgs e)
        {
            meters = null;
        }



    }


}
