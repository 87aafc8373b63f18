/*
 * Builds a fixed list of 50 colours per instance, ten named ones followed by forty seeded random
 * ones, and hands out new pens that cycle through it by index, so equal seeds give repeatable
 * colours.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

namespace meshPlotter
{
    public class PenProvider
    {
        Random r;
        Color[] ray = { Color.PowderBlue, Color.Green, Color.Thistle, 
                                         Color.RosyBrown,Color.Purple, Color.LimeGreen, 
                                         Color.Sienna, Color.PeachPuff, Color.Orchid, Color.SaddleBrown} ; 
        List<Color> colours = new List<Color>(); 
        public PenProvider(int penSeed = 1)
        {
            if ( penSeed == 0)
            {
                r = new Random(788);
            }
            // A negative seed swaps in a second ten-colour palette; the seed also drives the
            // random tail below.
            if (penSeed < 0)
            {
                ray = new Color[]{ Color.YellowGreen, Color.PeachPuff, Color.SaddleBrown, 
                                         Color.PowderBlue,Color.Green, Color.Tan, 
                                         Color.Red, Color.Purple, Color.LimeGreen,
                                         Color.Sienna}; 
            }
            r = new Random(penSeed);
            foreach (Color c in ray )
            { colours.Add(c); }
            // Each channel ranges 0 to 254, since Next(255) excludes 255.
            for (int i = 0; i < 40; i++)
            {
                colours.Add(Color.FromArgb( r.Next(255), r.Next(255), r.Next(255))); 
            }
        }

        #region meshGEN members

        internal Pen GetPen(int j)
        {
            // Wraps the index by list size, e.g. j = 53 gives 53 % 50 = 3, the fourth colour; each
            // call returns a new Pen for the caller to dispose.
            return new Pen(colours[j % colours.Count]); 
        }
        internal Pen GetPen(int j, float wide)
        {
            return new Pen(colours[j % colours.Count], wide);
        }

        #endregion
    }

}
