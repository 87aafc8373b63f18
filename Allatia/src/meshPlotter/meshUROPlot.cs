/*
 * Draws mesh model results onto a GDI+ Graphics surface, turning each longitude and latitude into
 * pixels through ScaleX and ScaleY from the meshPlot base class. Uros are split by type and drawn
 * as squares, circles or centred markers, some labelled with their UroID. Fiber paths are coloured
 * per router, gateways are drawn as squares and streets as polylines with alternating pens. Fiber
 * paths, streets and single segments all go through PlotASegment.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using ALLATIA.Geo.LatLng;
using AMeshModel.SOLNEVAN;

namespace meshPlotter
  { 
    public class meshUROPlot : meshPlot
      { internal void DoPlotResultsURO(Graphics g, List<AMeshModel.SOLNEVAN.uro> uroList)
          { List<AMeshModel.SOLNEVAN.uro> bases = new List<AMeshModel.SOLNEVAN.uro>();
            List<AMeshModel.SOLNEVAN.uro> reps = new List<AMeshModel.SOLNEVAN.uro>();
            List<AMeshModel.SOLNEVAN.uro> mets = new List<AMeshModel.SOLNEVAN.uro>();
            // Uros of any other type are not drawn.
            foreach (AMeshModel.SOLNEVAN.uro u in uroList)
              { if (u.UroType == UROType.MeterPt) { bases.Add(u); }
                else if (u.UroType == UROType.MeterAsRep) { reps.Add(u); }
                else if (u.UroType == UROType.MeterAsTx) { mets.Add(u); }
              }

            // The draw order sets the stacking, since later calls paint over earlier ones;
            // MeterAsTx uros are drawn last, largest and labelled.
            DoPlotResults(g, bases, 3, Color.LimeGreen, false);
            DoPlotResults(g, reps, 5, Color.Blue, false);
            DoPlotResults(g, mets, 7, Color.Black, true);
          }

        internal void DoPlotFiberPaths(Graphics g, List<AMeshModel.SOLNEVAN.FiberPath> fiberPaths, Color[] routerColors, int lw)
          { if (routerColors == null) { return; }
            int colLength = routerColors.Length;
            if (fiberPaths == null) { return; }
            // Sorts the caller's list in place by descending point count, so its order changes and
            // shorter paths are painted over longer ones.
            fiberPaths.Sort((a, b) => b.Count - a.Count);
            foreach (AMeshModel.SOLNEVAN.FiberPath f in fiberPaths)
              { if (f.cost > 99999)
                  { continue; }

                // The palette repeats by RouterID modulo its length, so 5 colours and RouterID 7
                // give index 2. An empty non-null palette makes the modulo throw
                // DivideByZeroException.
                Color col = routerColors[f.RouterID % colLength];
                Pen p = new Pen(col, lw);
                // A path needs at least two points to give a segment.
                if (f.Count > 1)
                  { for (int i = 1; i < f.Count; i++)
                      { PlotASegment(g, f[i - 1], f[i], p); }
                  }
              }
          }

        internal void DoPlotSelectedGateWay(Graphics g, LatLongPt lp, Color col, int sz)
          { SolidBrush brush = new SolidBrush(col);
            // The top-left corner of the square, not its centre, sits on the point.
            float x1 = ScaleX(lp.longitude);
            float y1 = ScaleY(lp.latitude);
            g.FillRectangle(brush, x1, y1, sz, sz);
          }

        internal void DoPlotGateWays(Graphics g, AMeshModel.SOLNEVAN.UROList gws, Color col, int sz, bool showLabel)
          { Font fnt = new Font("Arial", 12);
            SolidBrush brush = new SolidBrush(col);

            if (gws == null) { return; }
            if (gws.uros.Count == 0) { return; }
            foreach (AMeshModel.SOLNEVAN.uro u in gws.uros)
              { float x1 = ScaleX(u.longitude);
                float y1 = ScaleY(u.latitude);
                g.FillRectangle(brush, x1, y1, sz, sz);
                // The label uses the gateway colour and starts at the square's corner.
                if (showLabel)
                  { g.DrawString(u.UroID.ToString(), fnt, brush, x1, y1); }
              }
          }

        internal void DoPlotStreets(Graphics g, List<LatLongPts> bna, Pen aPen, Pen bPen)
          { if (bna == null) { return; }
            if (bna.Count == 0) { return; }
            // The pen alternates per segment and is not reset between polylines, so the first pen
            // of each polyline depends on how many segments came before it.
            bool switcher = true;
            foreach (LatLongPts z in bna)
              { for (int i = 1; i < z.Count; i++)
                  { PlotASegment(g, z[i - 1], z[i], switcher ? aPen : bPen);
                    switcher = !switcher;
                  }
              }
          }

        internal void PlotASegment(Graphics g, LatLongPt p, LatLongPt q, Pen aPen)
          { float x1 = ScaleX(p.longitude);
            float y1 = ScaleY(p.latitude);
            float x2 = ScaleX(q.longitude);
            float y2 = ScaleY(q.latitude);
            g.DrawLine(aPen, x1, y1, x2, y2);
          }

        /// <summary>
        /// Actual uros are drawn as circles 3 pixels wider than the squares used for the rest. An
        /// empty list returns before any brush or font is made.
        /// </summary>
        internal void DoPlotResults(Graphics g, List<AMeshModel.SOLNEVAN.uro> results, int sz, Color c, bool showLabel)
          { if (results.Count < 1) { return; }
            SolidBrush brush = new SolidBrush(c);
            Font fnt = new Font("Arial", 12); 
            foreach (AMeshModel.SOLNEVAN.uro u in results)
              { float x = ScaleX(u.longitude);
                float y = ScaleY(u.latitude);
                if (u.Actual)
                  { g.FillEllipse(brush, x, y, sz + 3, sz + 3); }
                else
                  { g.FillRectangle(brush, x, y, sz, sz); }
                if (showLabel)
                  { g.DrawString(u.UroID.ToString(), fnt, Brushes.DarkSlateBlue, x, y);
                  }
              }
          }

        internal void DoPlotResultsMarker(Graphics g, List<AMeshModel.SOLNEVAN.uro> results, int sz, Color c, bool showLabel)
          { int half = sz / 2;
            if (results.Count < 1) { return; }
            SolidBrush brush = new SolidBrush(c);
            Font fnt = new Font("Arial", 12); 
            foreach (AMeshModel.SOLNEVAN.uro u in results)
              { float x = ScaleX(u.longitude);
                float y = ScaleY(u.latitude);
                g.FillEllipse(brush, x - half, y - half, sz, sz);
                if (showLabel)
                    g.DrawString(u.UroID.ToString(), fnt, Brushes.BlanchedAlmond, x - half, y - half);
              }
          }

        internal void DoPlotStrets(Graphics g, List<LatLongPts> bna)
          { 
          }
        private void Draw(UROList uros)
          { 
          }
      }
  }
