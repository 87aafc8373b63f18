/*
 * Plain holders used in reporting router placement results. UpdateStatus carries a threshold and a
 * range. SolutionSet groups a label, a point and cpe weights. ResultReport holds one site's
 * coverage and cost figures and formats them two ways: ToString gives a padded line for reading,
 * and ToStringWithCosting gives a CSV row whose columns follow getHeaderString in order.
 */
using System.Collections.Generic;
using ALLATIA.Geo.LatLng;


namespace AutoRouterPlacement
{
    public class UpdateStatus
    {
        public double threshold;
        public double range;
        public UpdateStatus(double threshold, double range) { this.threshold = threshold; this.range = range; }
        public UpdateStatus(UpdateStatus us)
        {
            // With a null source, threshold and range keep their default of 0.
            if (us == null)
                return;
            this.threshold = us.threshold;
            this.range = us.range;
        }
    }
    public class SolutionSet
    {
        public string Label { get; set; }
        public LatLngHeightPt TxPoint { get; set; }
        public List<CpeWeight> CpeWeights { get; set; }
    }

    public class ResultReport
    {
        public bool isInstalled;
        public int index;
        public string label;
        public double percent;
        public double inc_percent;
        public double inc_weight;
        public double weight;
        public double removal_percent;
        public double stand_alone_percent;

        public double costPerPerson;
        public double costPerPersonInc;
        public double totalcost;
        public double incrementalcost;
        public double incrementalCostPerPop;

        public override string ToString()
        {
            string sep = ", ";
            // The result is "I " or "N " followed by the index padded to five, so installed index
            // 42 gives "I    42". That is already longer than two characters, so PadLeft(2) leaves
            // it unchanged.
            string b_i_Label = ((isInstalled) ? "I " : "N ") + index.ToString().PadLeft(5);
            string retVal = b_i_Label.PadLeft(2) + sep
                + label.PadLeft(9) + sep
                + "pc=" + percent.ToString("f4").PadLeft(9) + sep
                + "ipc=" + inc_percent.ToString("f4").PadLeft(9) + sep
                + "w=" + weight.ToString("f1").PadLeft(9) + sep
                + "iw=" + inc_weight.ToString("f1") + sep
                + "rpc=" + removal_percent.ToString("f4").PadLeft(9) + sep
                +" SA % =" + stand_alone_percent.ToString("f4");
            return retVal;
        }
        public static string getHeaderString()
        {
            // There are thirteen columns, matching the thirteen fields ToStringWithCosting writes:
            // status, index, label, four percentages, two population counts, two costs and two
            // per-person costs.
            return "New vs Installed"+ ","+ "Site Count" + "," + "Label" + "," + "Percent Covered" + "," + "Incremental Percent Covered" + ","
                + "Total Population Covered" + "," + "Incremental Population Covered" + "," +"Percentage Loss for Removal" + "," + "Stand Alone Percentage"+","
                + "Total Cost"+","+"Incremental Cost"+"," + "Cost per Covered Population "+","+ "Cost per Incremental Population Covered";
        }

        /// <summary>
        /// A csv represent of this line.
        /// </summary>
        /// <returns></returns>
        public string ToStringWithCosting()
        {
            string sep = ",";
            // Status and label are wrapped in double quotes, so a comma inside a label stays
            // within one field.
            string qq = "\"";
            // The stored values are already percentages. "f2" does not scale them, so 12.345 is
            // written as "12.35%".
            string pct = "%";
            string b_i_Label = qq + ((isInstalled) ? "Installed" : "New") + qq + sep + index.ToString();
            // The per-person costs use "g4", four significant digits, so 1234.567 becomes "1235".
            // The last column is incrementalCostPerPop; costPerPersonInc is not written.
            string retVal = b_i_Label + sep
                + qq + label + qq + sep
                + percent.ToString("f2") + pct + sep
                + inc_percent.ToString("f2") + pct + sep
                + weight.ToString("f0") + sep
                + inc_weight.ToString("f0") + sep
                + removal_percent.ToString("f2") + pct + sep
                + stand_alone_percent.ToString("f2") + pct + sep
                + totalcost.ToString("f2") + sep
                + incrementalcost.ToString("f2") + sep
                + costPerPerson.ToString("g4") + sep
                + incrementalCostPerPop.ToString("g4");
            return retVal;
        }
    }
}
