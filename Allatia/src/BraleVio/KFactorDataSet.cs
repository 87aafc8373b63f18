using System;
using System.Collections.Generic;
using System.IO;


namespace BraleVio
{
    public class Kfactor
    {
        public Double kval;
        public Double RSSI;
    }

    public class KFactorDataSet 
    {
        public String theLabel = "K-Factor Sensitivity Analysis";
        public List<Kfactor> kfactors = new List<Kfactor>();
        public List<Kfactor> kfactors_div = new List<Kfactor>();
 
        private void SetLabel(string x)
        {
            // Appends with no separator, so "kfactor" yields "K-Factor Sensitivity
            // Analysiskfactor".
            theLabel += x ;
        }

        public Boolean Read(String aSource)
        {
            if (File.Exists(aSource) == false)
            {
                return false;
            }

            String[] lines =  File.ReadAllLines(aSource);

            int numOfResult;

            String []effective = lines[0].Split(',');
            // An unparsable count leaves numOfResult at 0, which sends every row to kfactors_div.
            Int32.TryParse(effective[0], out numOfResult);

            if( effective.Length > 1 )
            {
                string fileName = Path.GetFileNameWithoutExtension(effective[1]);

                SetLabel(fileName);
            }

            for (int i = 1; i < lines.Length; i++)
            {
                String[] tokens = lines[i].Split(',');

                // Skipped or unparsable rows still advance i, so the split follows file line
                // numbers, not accepted rows.
                if (tokens.Length > 1)
                {
                    Kfactor newKfactot = new Kfactor();

                    if (Double.TryParse(tokens[0], out newKfactot.kval) &&
                        Double.TryParse(tokens[1], out newKfactot.RSSI))
                    {
                        if (i <= numOfResult)
                        {
                            kfactors.Add(newKfactot);
                        }
                        else
                        {
                            kfactors_div.Add(newKfactot);
                        }
                    }
                }
            }

            return true;
        }
    }
}
