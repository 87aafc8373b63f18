/*
 * Keeps an ordered list of color rows for one study and resizes it to a requested level count.
 * update trims rows from the end, or appends randomly colored solid rows, and afterwards marks the
 * new last row with ARROW_LESS. For non-discrete studies, appended rows copy the numeric value of
 * the previous last row.
 */
using System.Collections.Generic;
using System;
using System.Drawing;
using ALLATIA.WinUtil;
using ALLATIA.Core;
using Color = System.Drawing.Color;

namespace BraleVio
{
    class StudyColor
    {
        /// <summary>
        /// These are display markers. When update grows the list, the old last row gets EMPTY and
        /// the new last row gets ARROW_LESS.
        /// </summary>
        public static readonly String ARROW_LARGER = " >  ";
        public static readonly String ARROW_LESS = " <  ";
        public static readonly String EMPTY = "     ";

        private int studyType;
        private bool isDiscreteType;
        private int levels;
        private List<StudySymbolColorRow> colorRows;

        /// <summary>
        /// The list starts empty, and rows come only from addRow or update.
        /// </summary>
        public StudyColor(int aStudyType, bool aIsDiscreteType, int aLevels)
        {
            studyType = aStudyType;
            colorRows = new List<StudySymbolColorRow>();
            isDiscreteType = aIsDiscreteType;
            levels = aLevels;
        }

        public int Count()
        {
            return colorRows.Count;
        }
        public void addRow(StudySymbolColorRow colorRow)
        {
            colorRows.Add(colorRow);
        }

        public void removeRow()
        {
            int count = colorRows.Count;
        }

        public IEnumerator<StudySymbolColorRow> getRows()
        {
            return colorRows.GetEnumerator();
        }

        /// <summary>
        /// The difference is Count minus level. For example, 5 rows with level 3 removes two rows
        /// and marks index 2. Any change indexes the last row, so level must stay at least 1 and
        /// the list must be nonempty.
        /// </summary>
        public void update(int level)
        {
            int difference = colorRows.Count - level;
            if (difference == 0)
            {
                return;
            }
            else if (difference > 0)
            {
                int lastIndex = difference;
                for (int k = 0; k < lastIndex; k++)
                {
                    colorRows.RemoveAt(colorRows.Count - 1);
                }
                colorRows[colorRows.Count - 1].Arrow = ARROW_LESS;
            }
            else
            {
                // This stays 0.0 for discrete types, and also when parsing fails, because the
                // catch blocks are empty.
                double maxValue = 0.0;
                if (!isDiscreteType && (colorRows.Count >= 2))
                {
                    try
                    {
                        double sourceValue0 = System.Double.Parse(colorRows[0].Value);
                        double sourceValue1 = System.Double.Parse(colorRows[1].Value);
                        maxValue = System.Double.Parse((colorRows[(colorRows.Count - 1)].Value));
                    }
                    catch
                    {
                    }
                }
                else if (!isDiscreteType)
                {
                    try
                    {
                        maxValue = System.Double.Parse(colorRows[(colorRows.Count - 1)].Value);
                    }
                    catch
                    {
                    }
                }

                colorRows[(colorRows.Count - 1)].Arrow = EMPTY;

                System.Random r = new Random();

                // The loop runs -difference times. For example, 2 rows with level 5 adds 3 rows.
                for (int k = (difference * -1); k > 0; k--)
                {
                    // r.Next(255) gives 0..254, and +1 gives 1..255. After the multiply, % 255
                    // keeps each component within 0..254. For example, 9 gives 10*50=500, and
                    // 500%255=245.
                    int red = ((50 * (r.Next(255) + 1)) % 255);
                    int blue = ((5 * (r.Next(255) + 1)) % 255);
                    int green = ((2 * (r.Next(255) + 1)) % 255);
                    ALLATIA.Core.ALLATIAColor.M_SymbolType symbolType = ALLATIA.Core.ALLATIAColor.M_Symbol.GetSymbol("SOLID");
                    Color c = Color.FromArgb(red, blue, green);
                    StudySymbolColorRow colorRow = new StudySymbolColorRow(c, symbolType, isDiscreteType);
                    if (!isDiscreteType)
                    {
                        // The value is stored as text, so update can parse it again later.
                        colorRow.Value = (maxValue.ToString());
                    }
                    addRow(colorRow);
                }
                colorRows[(colorRows.Count - 1)].Arrow = ARROW_LESS;
            }
        }
    }

}
