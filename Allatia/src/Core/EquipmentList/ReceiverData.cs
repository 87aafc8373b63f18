/*
 * Holds one receiver entry and parses it from a comma-separated library line of seven fields.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using ALLATIA.Util;

namespace ALLATIA.Core.EquipmentList
{
    public class ReceiverData
    {
        public string Name { get; set; }
        public string ModulationType { get; set; }
        public Double NoiseFigure { get; set; }
        public Double Required_CIN_Ratio { get; set; }
        public Double EquivalentBandwidth { get; set; }
        public uint RxFilterFileCode { get; set; }
        public Double AdjacentChannelRejection { get; set; }

        // Constructor Methods:
        public ReceiverData()
        {
            // The numeric defaults are 0, the same values the parsing constructor leaves for
            // fields that do not parse.
            Name = "";
            ModulationType = "";
            NoiseFigure = 0;
            Required_CIN_Ratio = 0;
            EquivalentBandwidth = 0;
            RxFilterFileCode = 0;
            AdjacentChannelRejection = 0;
        }

        // Called by RxLibrary.Read:
        public ReceiverData(string dataLine)
        {  
            //must parse Rx name, modulation type, Noise Figure, required C/(I+N) ratio, bandwidth, filter file code, adjacent channel rejection

            char sep = ',';
            string[] tokens = dataLine.Split(sep);

            // An empty line gives one token and throws, and the caller stops reading the file at
            // this exception.
            if (tokens.Count() != 7) 		// expect seven field
            {
                throw new EquipmentDataException("Each entry in the Receiver library file must contain 7 items.");
            }

            // Every single quote becomes a space before Trim, so a quoted name loses its outer
            // quotes.
            Name = tokens[0].Replace('\'', ' ').Trim();
            ModulationType = tokens[1].Replace('\'', ' ').Trim();
            // Reusing tempDouble carries nothing over, because TryParse sets it to 0 on failure,
            // so an unparsable field gives 0 and not the value before it.
            Double tempDouble = 0;

            Double.TryParse(tokens[2], out tempDouble);
            NoiseFigure = tempDouble;

            Double.TryParse(tokens[3], out tempDouble);
            Required_CIN_Ratio = tempDouble;

            Double.TryParse(tokens[4], out tempDouble);
            EquivalentBandwidth = tempDouble;

            // A negative or fractional filter code fails uint parsing and becomes 0.
            uint tempInt = 0;
            uint.TryParse(tokens[5], out tempInt);
            RxFilterFileCode = tempInt;

            Double.TryParse(tokens[6], out tempDouble);
            AdjacentChannelRejection = tempDouble;
        }
    }
}
