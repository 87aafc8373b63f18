/*
 * Lets the user check meter types and order them, so the checked ones are meshed first. The
 * constructor copies the incoming priority list. On load, checked types are listed first and the
 * rest follow, each group in the order it has in mtl.Types. Move up and move down swap the
 * selected row with its neighbour and keep its check state. OK rebuilds priorityMeters from the
 * checked rows, top to bottom, by reading the ID at the start of each row's text.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace AMeshModel
{
    public partial class MeterPriorityDlg : Form
    {
        /// <summary>
        /// Read by the caller after OK. It stays a copy, so the caller's list is not changed by the
        /// dialog.
        /// </summary>
        public List<int> priorityMeters;
        MeterTypeList mtl;
        public MeterPriorityDlg(MeterTypeList _mtl,List<int > _priorityMeters)
        {
            mtl = _mtl;
            if (_priorityMeters == null)
            {
                priorityMeters = new List<int>();
            }
            else
            {
                priorityMeters = new List<int>(_priorityMeters);
            }

            InitializeComponent();
        }

        private void MeterPriorityDlg_Load(object sender, EventArgs e)
        {
            List<itsi> lst = new List<itsi>();
            for (int i = 0; i < mtl.Types.Count; i++)
            {
                if (priorityMeters.Contains(mtl.Types[i].meterTypeID))
                {
                    lst.Add(new itsi(true, mtl.Types[i].meterTypeID, mtl.Types[i].description));
                }
            }
            for (int i = 0; i < mtl.Types.Count; i++)
            {
                if (!priorityMeters.Contains(mtl.Types[i].meterTypeID))
                {
                    lst.Add(new itsi(false, mtl.Types[i].meterTypeID, mtl.Types[i].description));
                }
            }
            for (int i = 0; i < lst.Count; i++)
            {
                // Row i in the list box is lst[i], because rows are added in the same order.
                CheckState setting = lst[i].on ? CheckState.Checked : CheckState.Unchecked;
                ch_lb.Items.Add(lst[i].getString());
                ch_lb.SetItemCheckState(i, setting);
            }
        }

        private void butMVUP_Click(object sender, EventArgs e)
        {
            int idx = ch_lb.SelectedIndex;
            if (idx < 0)
                return;
            object selitem = ch_lb.SelectedItem;
            // The check state is saved because removing and re-inserting the row would otherwise
            // reset it.
            CheckState cs = ch_lb.GetItemCheckState(idx);
            if (idx > 0)
            {
                ch_lb.Items.RemoveAt(idx);
                ch_lb.Items.Insert(idx - 1, selitem);
                ch_lb.SelectedIndex = idx - 1;
                ch_lb.SetItemCheckState(idx - 1, cs);
            }
        }

        private void butMVDN_Click(object sender, EventArgs e)
        {
            int idx = ch_lb.SelectedIndex;
            if (idx < 0)
                return;
            object selitem = ch_lb.SelectedItem;
            CheckState cs = ch_lb.GetItemCheckState(idx);
            // The last row cannot move down. The first row is likewise kept in place by the idx >
            // 0 test in butMVUP_Click.
            if (idx < ch_lb.Items.Count-1)
            {
                ch_lb.Items.RemoveAt(idx);
                ch_lb.Items.Insert(idx + 1, selitem);
                ch_lb.SelectedIndex = idx + 1;
                ch_lb.SetItemCheckState(idx + 1, cs);
            }

        }
        /// <summary>
        /// Holds one row while the list is being built. getString gives "id label"; for example, ID
        /// 12 with label "Gas" becomes "12 Gas".
        /// </summary>
        public class itsi
        {
            public bool on =false;
            public int id;
            public string label;
            
            public itsi(bool _on, int _id, string _label)
            { 
                on = _on;
                id = _id;
                label = _label;
            }
            public string getString()
            { return id.ToString() + " " + label; }
        }

        private void butOK_Click(object sender, EventArgs e)
        {
            priorityMeters = new List<int>();
            for (int i = 0; i < ch_lb.Items.Count; i++)
            {
                if (ch_lb.GetItemCheckState(i) == CheckState.Checked)
                {
                    string s = ch_lb.Items[i].ToString();
                    // Only the text before the first space is parsed, so spaces in the description
                    // do not matter. Rows whose start is not a number are skipped.
                    string[] sa = s.Split(' ');
                    int n;
                    if (int.TryParse(sa[0], out n))
                        priorityMeters.Add(n);
                }
            }
        }

    }

    }
