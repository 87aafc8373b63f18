using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace AMeshModel
{
    /// <summary>
    /// Router assignment set-up for capacity-limited routing: which routers take meters, how
    /// many each may take and how chains are given to them. OK saves the choice in the capacity
    /// settings and makes the assignment; loadedTX then holds the meters per router.
    /// </summary>
    public class SelectAndAssignServers : Form
    {
        public int[] loadedTX;
        public int numberOfUnassignedmeters;

        public SelectAndAssignServers(ModelParameters model, CapacityRouting capacity, ref CapacityCalc calc, List<string> txNames)
        {
            CapacityCalc cc = calc;
            Text = "Router Assignment Setup";
            ClientSize = new Size(360, 400);
            StartPosition = FormStartPosition.CenterParent;
            CheckedListBox routers = new CheckedListBox { Location = new Point(8, 8), Size = new Size(344, 250), CheckOnClick = true };
            bool none = capacity.TransmittersInUse == null || capacity.TransmittersInUse.Count == 0;
            for (int i = 1; i < txNames.Count; i++)
            {
                routers.Items.Add(txNames[i], none || capacity.TransmittersInUse.Contains(txNames[i]));
            }
            Label l = new Label { Text = "Meters per router:", Location = new Point(8, 270), AutoSize = true };
            NumericUpDown limit = new NumericUpDown { Location = new Point(140, 268), Size = new Size(90, 20), Maximum = 1000000, Value = capacity.routerLimit };
            RadioButton balanced = new RadioButton { Text = "Balance the routers' loading", Location = new Point(8, 295), AutoSize = true, Checked = capacity.assignTxUsingBalanceLinking };
            RadioButton strongest = new RadioButton { Text = "Strongest link", Location = new Point(8, 318), AutoSize = true, Checked = !capacity.assignTxUsingBalanceLinking };
            CheckBox nearestFirst = new CheckBox { Text = "Chains nearest a router first", Location = new Point(8, 341), AutoSize = true, Checked = capacity.assignNearestFirst };
            Button ok = new Button { Text = "OK", Location = new Point(196, 368) };
            Button cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(277, 368) };
            ok.Click += delegate
            {
                capacity.TransmittersInUse = new List<string>();
                bool[] selected = new bool[txNames.Count];
                for (int i = 0; i < routers.Items.Count; i++)
                {
                    if (!routers.GetItemChecked(i)) continue;
                    capacity.TransmittersInUse.Add(txNames[i + 1]);
                    selected[i + 1] = true;
                }
                capacity.routerLimit = (int)limit.Value;
                capacity.assignTxUsingBalanceLinking = balanced.Checked;
                capacity.assignTxUsingLimits = strongest.Checked;
                capacity.assignNearestFirst = nearestFirst.Checked;
                cc.capacityRouting = capacity;
                cc.InitializeServerAssignment(balanced.Checked, strongest.Checked, selected, capacity.routerLimit);
                if (nearestFirst.Checked) cc.MakeAssignmenstForGoodChainsNearest();
                else cc.MakeAssignmenstForGoodChains();
                loadedTX = cc.GetRawAssignmentsPerTX();
                cc.GetAssignmentStats(cc.ServerLoading, out numberOfUnassignedmeters);
                DialogResult = DialogResult.OK;
            };
            Controls.AddRange(new Control[] { routers, l, limit, balanced, strongest, nearestFirst, ok, cancel });
            CancelButton = cancel;
        }
    }
}
