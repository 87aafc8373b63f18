/*
 * Models radio placement points (uros) and lists of them. A uro reads and writes latitude,
 * longitude and antenna height through its PtResult, and it keeps its own projected X and Y, cell
 * ID, type, ID and an actual-or-candidate flag. UROList adds uros while setting their type and
 * height, filters them by type and computes their bounds. Its bulk conversion samples meter points
 * with a fixed-seed generator, splits them into load points, repeaters and bases by the
 * CreateUrosAndConvertSettings mix, and marks each one actual or candidate.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ALLATIA.Geo.LatLng;
using ALLATIA.Core.SmartGrid;
using allatia.geoMap;
using ALLATIA.Util;
using System.Xml.Serialization;

namespace AMeshModel.SOLNEVAN
{
    public class uro
    {public double X { get { return x; } set { x = value; } }
     public double Y { get { return y; } set { y = value; } }
      double x ,y;
      int cellID;
      public PtResult radio;
      /// <summary>
      /// Returns the squared planar distance to (xx, yy) in the units of X and Y. There is no
      /// square root, so the result only suits comparisons. X and Y must be set first, for example
      /// by applyProjectionToPt.
      /// </summary>
      public double getKMD2(double xx, double yy)
      { return ((xx - this.X)*(xx-this.X) + (yy -this.Y)*(yy-this.Y));}
 
      public double getDistanceKM(LatLongPt lp)
      {
          return Bearing.getDistance(getLatLongPt(), lp);
      }

         /**
     * Function: Get Cell ID
     * @return the cell ID of the uro.
     */
    public int CellID
    {
        get { return cellID; }
        set { cellID = value; }
    }

    /// <summary>
    /// A new uro counts as actual until it is marked as a candidate.
    /// </summary>
    bool actual = true;

    public uro()
    {
        radio = new PtResult();
        uroType = UROType.LatLngPt;
    }
    public uro(PtResult thept, UROType t)
      { 
          radio = thept;
          uroType = t;
      }
         
  /// <summary>
  /// This constructor leaves uroType at its default enum value.
  /// </summary>
  public uro(PtResult thept, int _uroID)
      { 
      radio = thept;
      UroID = _uroID;
      }

      public LatLongPt getLatLongPt()
      { return radio; }

      public LatLongXYID getAsLatLongXYID()
      {
          LatLongXYID llxyid = new LatLongXYID(this);
          llxyid.cellID = this.cellID;
          return llxyid;
      }

      public void applyProjectionToPt(Projection aTMProjection)
      {
          // Writes the projected coordinates straight into the x and y fields, then scales both by
          // 0.001, so X and Y are a thousandth of the projection's output.
          aTMProjection.latDLngD2xy(latitude, longitude, out x, out y);
          x *= 0.001; y *= 0.001;
      }

      public string ToCRCString()
      {
          // Joins longitude and latitude at up to seven decimals and height at one decimal, with
          // no separators. For example, longitude 10.5, latitude 45.25 and height 4 give
          // "10.545.254".
          string s1 = string.Format("{0:0.#######}", longitude);
          string s2 = string.Format("{0:0.#######}", latitude);
          string s3 = string.Format("{0:0.#}", Height);
          return s1 + s2 + s3;
      }
      public UInt32 getCRC()
      {
          return CRC_32.getCRCforString(ToCRCString());
      }

  UROType uroType;
  public UROType UroType {
      get { return uroType; }
      set { uroType = value; }
  }

    int uroID;

      public int UroID
      {
          get { return uroID; }
          set { uroID = value; }
      }

      internal double longitude
      {
          get { return radio.longitude; }
          set { radio.longitude = value; }
      }

      internal double latitude
      {
          get { return radio.latitude; }
          set { radio.latitude = value; }
      }

      internal double Height
      {
          get { return radio.Antenna_height; }
          set { radio.Antenna_height = (float)value; }
      }

      public bool Actual
      {
        get { return actual; }
        set { actual = value; }
      }

      public override string ToString()
      {
          return "id=" + UroID + " " + getLatLongPt().ToFixedString();
      }

      public static void SortUROS(List<uro> x)
      {
          // Sorts the list in place, ascending by ID.
          x.Sort( (uro a,  uro b) =>{ return a.uroID - b.uroID;} );
      }
    }

    public class UROList
    {
        public List<uro> uros = new List<uro>();
        public UROList() { }

        public UROList(List<uro> us)
        {
            // The new list holds the same uro objects as us, so a change to a uro shows up in both
            // lists.
            this.uros = new List<uro>(us);
        }

        internal void AddURO(uro u)
        {
            uros.Add(u);
        }

        /// <summary>
        /// Each Add helper overwrites the uro's type before appending it. The tower and repeater
        /// variants also overwrite its height.
        /// </summary>
        internal void AddMeter(uro pr)
        {
            pr.UroType = UROType.MeterPt;
            this.AddURO(pr);
        }
        internal void AddFakeTx(uro pr, double height)
        {
            pr.Height = height;
            pr.UroType = UROType.MeterAsTx;
            this.AddURO(pr);
        }

        internal void AddFakeRep(uro pr, double height)
        {
            pr.Height = height;
            pr.UroType = UROType .MeterAsRep;
            this.AddURO(pr);
        }

        internal void AddGateWay(uro pr)
        {
            pr.UroType = UROType.GateWay ;
            this.AddURO(pr);
        }

        internal UROList GetAllOftype(UROType ut, bool select)
        {
            UROList return1 = new UROList();
            foreach (uro u in uros)
            {
                // With select true this keeps the uros of type ut; with select false it keeps
                // every uro of any other type.
                if  (u.UroType == ut && select != false) 
                    return1.uros.Add(u);
                else if (u.UroType != ut && !select)
                    return1.uros.Add(u);
            }

            return return1;
        }

     /// <summary>
     /// This functions does the job of converting an UROlist  from a meter data base 
     /// to list of uros that are REP,TX & the actual radios.
     /// </summary>
     /// <param name="pts">meter points to convert</param>
     /// <param name="convert"> infomration for the mix  %AsTx, %AsRep %AS actual </param>
     /// <param name="NextUROID"></param>
        internal void AddBulkItems(List<PtResult> pts, CreateUrosAndConvertSettings convert, ref int NextUROID)
        {
            // The fixed seed 911 makes the split the same from run to run for the same input
            // order.
            Random r = new Random(911);
     
            int n1 = Math.Min(pts.Count, convert.TargetSize);
            // Scales the role fractions so that about TargetSize points are kept. For example,
            // 8000 points with TargetSize 4000 give 0.5, so the cumulative thresholds are f1 =
            // 0.325, f2 = 0.45 and f3 = 0.465.
            double fraction  =  ((double)(n1)/(double)(pts.Count()));
            double f1 = fraction *  convert.getFractionLoad() ;
            double f2 = fraction * convert.getFractionRep() +f1;
            double f3 = fraction * convert.getFractionBase() + f2;

      
            double x;
            foreach (PtResult pr in pts)
            {
                // Each point draws one double here. A point whose draw is at or above f3 gets no
                // uro and uses no ID.
                x = r.NextDouble();
                if (x < f1)
                {// its a load point  and this is just which uro to be used 

                    // Load points pass a candidate percent of 0, so they are always actual.
                    uro aRadio = MakeARadioActualByPC(r, pr, 0, NextUROID++);
                    AddMeter(aRadio);
                }
                else if (x < f2)
                {
                    PtResult rp = new PtResult(pr);
                    rp.meterTypeID = convert.defaultREPMT;
                    rp.Antenna_height = convert.defaultRepHeight;
                    uro aRadio = MakeARadioActualByPC(r, rp,convert. pcRepeatersAsCandidate, NextUROID++);
                    // AddFakeRep replaces the MeterPt type set by MakeARadioActualByPC and writes
                    // the repeater height again.
                    AddFakeRep(aRadio, convert.defaultRepHeight);
                }
                else if (x < f3)
                {
                    PtResult pr1 = new PtResult(pr);
                    pr1.meterTypeID = convert.defaultBaseMT;
                    pr1.Antenna_height = convert.defaultTowerHeight;
                    uro aRadio = MakeARadioActualByPC(r, pr1, convert.pcBaseAsCandidate, NextUROID++);
                    AddFakeTx(aRadio, convert.defaultTowerHeight);
                }
        
            }
        }
  
        /// <summary>
        /// All uro's are candidates until they are committed for installation to the asset list.
        /// </summary>
        /// <param name="r"></param>
        /// <param name="pr"></param>
        /// <param name="PercentAsCandidate"></param>
        /// <param name="nextUROID"></param>
        /// <returns></returns>
        uro MakeARadioActualByPC(Random r, PtResult pr, int PercentAsCandidate, int nextUROID)
        {
            uro aUro = new uro(pr, UROType.MeterPt);
            aUro.UroID = nextUROID;
            // Each kept point draws one more number here, so these draws interleave with the role
            // draws in the calling loop.
            bool iscandidate = r.Next(100) < PercentAsCandidate; // value is 0 to 99

            aUro.Actual = !iscandidate;
            return aUro;
        }

        internal LatLngBounds getBounds()
        {
            return getBounds(this);
        }

        internal static LatLngBounds getBounds(UROList theList)
        {
            LatLngBounds ll = new LatLngBounds();
            LatLongPt llp;
            foreach (var v in theList.uros)
            {
                 llp = v.getLatLongPt();
                 // A point whose location is null is skipped and does not widen the bounds.
                 if (llp != null)
                     ll.ExpandBoundsToContain(llp);
            }
            return ll;
        }
    }

}
