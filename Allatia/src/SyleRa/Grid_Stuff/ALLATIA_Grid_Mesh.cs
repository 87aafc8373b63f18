/*
 * Adds a "Go to ID" jump to a meter grid. ModifyContextMenusForColumns gives the column bound to
 * ParentID its own context menu, which repeats the entries of the shared cell menu plus the extra
 * entry, and sends clicks to the same CellMenuItemClicked handler. When that entry is chosen,
 * DerivedCellContextMenuSelected reads the clicked cell's value and searches the bound list for a
 * meter point whose MeterID equals it. It then moves the binding position and the current cell to
 * that row. Call ModifyContextMenusForColumns once the grid's columns and m_CellContextMenu are
 * populated, since it reads both when called.
 */
using System;
using System.Collections.Generic;

using System.Windows.Forms;
using System.Drawing;

using AMeshModel;
using AMeshModel.Meters;

namespace SyleRa.Grid_Stuff
{
    public class ALLATIA_Grid_Mesh : ALLATIA_Grid
    {
        public void ModifyContextMenusForColumns()
        {
            foreach (DataGridViewColumn cl in m_DataGridView.Columns)
            {
                if (cl.DataPropertyName.Equals("ParentID"))
                {
                    // Only item texts are copied, so these are new items, separate from those in
                    // m_CellContextMenu; shared behaviour comes from CellMenuItemClicked.
                    ContextMenuStrip cm = new ContextMenuStrip();
                    foreach (ToolStripItem it in m_CellContextMenu.Items)
                    {
                        cm.Items.Add(it.Text);
                    }
                    cm.Items.Add("Go to ID");
                    cm.ItemClicked += CellMenuItemClicked;

                    cl.ContextMenuStrip = cm;

                    // Only the first column bound to ParentID gets the menu.
                    break;
                }
            }
        }


        protected override void DerivedCellContextMenuSelected(string menuItemText, Point rowColCellContextMenu)
        {
            if (menuItemText.Equals("Go to ID"))
            {
                // The point holds the clicked cell as X = column index and Y = row index.
                int colIndx = rowColCellContextMenu.X;
                if (m_DataGridView.Columns[colIndx].Visible)
                {
                    object objValue = m_DataGridView.Rows[rowColCellContextMenu.Y].Cells[colIndx].Value;

                    // A null cell value becomes an empty string, which is compared against each
                    // MeterID like any other text.
                    string idVal = objValue == null ? string.Empty : objValue.ToString();

                    bool bFound = false;
                    for (int i = 0; i < m_BindSource.List.Count; i++)
                    {
                        GridMeterResultPt pt = m_BindSource.List[i] as GridMeterResultPt;
                        if (pt != null)
                        {
                            if (pt.MeterID == idVal)
                            {

                                // Index i is used for both the binding list and the grid rows, so
                                // this relies on the grid showing the list in the same order.
                                m_BindSource.Position = i;
                                DataGridViewCellCollection cells = m_DataGridView.Rows[i].Cells;
                                foreach (DataGridViewCell cell in cells)
                                {
                                    if (cell.OwningColumn.DataPropertyName == "MeterID")
                                    {
                                        m_DataGridView.CurrentCell = cell;
                                    }
                                }
                                bFound = true;
                                break;
                            }

                        }

                        {
                            // This second cast is tried for every row that did not already match
                            // as a GridMeterResultPt.
                            GridInstalledMeterPt instpt = m_BindSource.List[i] as GridInstalledMeterPt;
                            if (instpt != null)
                            {
                                if (instpt.MeterID == idVal)
                                {

                                    m_BindSource.Position = i;
                                    DataGridViewCellCollection cells = m_DataGridView.Rows[i].Cells;
                                    foreach (DataGridViewCell cell in cells)
                                    {
                                        if (cell.OwningColumn.DataPropertyName == "MeterID")
                                        {
                                            m_DataGridView.CurrentCell = cell;
                                        }
                                    }
                                    bFound = true;
                                    break;
                                }

                            }

                        }
                    }

                    if (!bFound)
                    {
                        // Shows "ID not found" for 2000 ms at point 100,100 relative to this grid
                        // control.
                        ToolTip tt = new ToolTip();
                        Point pt = new Point(100, 100);
                        tt.Show("ID not found", this, pt, 2000);
                    }

                }
            }
        }


    }
}
