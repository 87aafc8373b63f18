/*
 * Adapts a PtResult meter result into a selectable object that reports a title and a list of
 * labelled values. The parameterless constructor yields a placeholder whose description lists the
 * labels with empty values. The other constructor wraps a given result and turns its fields into
 * strings.
 */
using System;
using System.Collections.Generic;
using ALLATIA.Core;
using ALLATIA.Core.SmartGrid;
using ALLATIA.Geo.LatLng;

namespace AMeshModel.Meters
{
    public class SelectableMeter : BraleVio.SelectableObject
    {
        /// <summary>
        /// A public field, so callers may replace it. Title and Description read it again on every
        /// call.
        /// </summary>
        public PtResult meter;   // Actual meter point

        private bool isDefault;
        public SelectableMeter()
        {
            meter = new PtResult();
            // Only this constructor sets the flag; the other leaves it false, so only placeholders
            // produce blank rows.
            isDefault = true;
        }
        public SelectableMeter(PtResult meter)
        {
            this.meter = meter;
        }
        public override string Title
        {
            get 
            {
                // A null meter passed to the second constructor gives "invalid selection". A
                // placeholder holds a new PtResult, so it returns that object's meterID instead.
                if(meter == null)
                    return "invalid selection";
                return meter.meterID; 
            }
        }

        public override List<KeyValuePair<string,string>> Description()
        {
            List<KeyValuePair<string,string>> list =
                new List<KeyValuePair<string, string>>(11);
            if (isDefault || meter == null)
            {
                list.Add(new KeyValuePair<string, string>("ID", ""));
                list.Add(new KeyValuePair<string, string>("Latitude", ""));
                list.Add(new KeyValuePair<string, string>("Longitude", ""));
                list.Add(new KeyValuePair<string, string>("Ant. Height", ""));
                list.Add(new KeyValuePair<string, string>("Type ID", ""));
                list.Add(new KeyValuePair<string, string>("Parent ID", ""));
                list.Add(new KeyValuePair<string, string>("RSSI", ""));
                list.Add(new KeyValuePair<string, string>("Tx ID", ""));
                list.Add(new KeyValuePair<string, string>("Hops", ""));
                list.Add(new KeyValuePair<string, string>("Traffic", ""));
                list.Add(new KeyValuePair<string, string>("Downstream", ""));
                list.Add(new KeyValuePair<string, string>("Label", ""));
            }
            else {
                list.Add(new KeyValuePair<string, string>("ID",meter.meterID.ToString()));
                // Latitude and longitude are read through a LatLongPt cast, and antenna height and
                // type ID through a MeterBase cast, rather than from PtResult members directly.
                list.Add(new KeyValuePair<string, string>("Latitude",((LatLongPt)meter).latitude.ToString()));
                list.Add(new KeyValuePair<string, string>("Longitude", ((LatLongPt)meter).longitude.ToString()));
                list.Add(new KeyValuePair<string, string>("Ant. Height",((MeterBase)meter).Antenna_height.ToString()));
                list.Add(new KeyValuePair<string, string>("Type ID",((MeterBase)meter).meterTypeID.ToString()));
                list.Add(new KeyValuePair<string, string>("Parent ID", meter.parentID.ToString()));
                list.Add(new KeyValuePair<string, string>("RSSI", meter.RSSI.ToString()));
                list.Add(new KeyValuePair<string, string>("Tx ID", meter.txName.ToString()));
                list.Add(new KeyValuePair<string, string>("Hops", meter.hops.ToString()));
                list.Add(new KeyValuePair<string, string>("Traffic", meter.traffic.ToString()));
                list.Add(new KeyValuePair<string, string>("Downstream", meter.downstream_meters.ToString()));
                list.Add(new KeyValuePair<string, string>("Label", meter.MeterLabel));
                // Only the filled branch has this entry. Its text is scratchInt followed by "
                // meters", so a scratchInt of 250 shows as "250 meters".
                list.Add(new KeyValuePair<string, string>("distance parent", meter.scratchInt.ToString() + " meters"));
            }
            return list;
        }
  }

}
