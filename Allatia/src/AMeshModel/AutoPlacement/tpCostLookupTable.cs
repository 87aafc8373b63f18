/*
 * Helpers that turn dB margins into service probabilities, plus a per-CPE service record.
 * probablity maps a margin through LookupFileSingleton and combines up to four margins as
 * independent chances: one minus the product of the miss probabilities. CPEService keeps a CPE's
 * weight and its strongest margins in descending order, at most four when merged through
 * AddtoList. It caches the combined probability so the solver can get the gain from adding or
 * removing one margin. txScore pairs a transmitter index with a score.
 */
using System;
using System.Collections.Generic;

namespace AMeshModel.AutoPlacement
{
  public class probablity
  {
     
    public static  int cdfIndex = 1;
    public static  double  getProbFromDB(double db){
      return LookupFileSingleton.Instance.getProb(db);
    }
    /// <summary>
    /// Uses the first four entries, taken as ordered best first. Missing slots get -99, below the
    /// -30 cutoff, so they are ignored; an empty list gives 0.
    /// </summary>
    public static double getProbFromDB(List<double> dbs)
    {
      if (dbs.Count == 0) return 0;
      double db1 = dbs[0];
      double db2 = -99;
      double db3 = -99;
      double db4 = -99;
      if (dbs.Count > 1)
        db2 = dbs[1];
      if (dbs.Count > 2)
        db3 = dbs[2];
      if (dbs.Count > 3)
        db4 = dbs[3];

      return getProbFromDB(db1, db2, db3, db4);

    }
    /// <summary>
    /// The first margin always counts, and later ones only above -30. For example, probabilities
    /// 0.5 and 0.6 give a miss of 0.5 × 0.4 = 0.2, so the result is 0.8.
    /// </summary>
    public static double getProbFromDB(double db1, double db2=-99, double db3=-99, double db4=-99){

         double  prob1 =  getProbFromDB(db1);
         double  missProb = 1-prob1;

         if (db2> -30)  
           missProb *= (1-getProbFromDB(db2));
         if (db3 > -30)

           missProb *= (1-getProbFromDB(db3));
         if (db4 > -30)
           missProb *= (1-getProbFromDB(db4));

         return 1-missProb;

    } 
  }

  public class TowerCost
  {
    Dictionary<string, double> costNameDict = new Dictionary<string, double>();
    Dictionary<string, double> costIndexDict = new Dictionary<string, double>();

  }
  public class CPEService
  {
    public double weight;
    /// <summary>
    /// Margins for this CPE; addAndSortAndSetProbability keeps them descending and capped at four,
    /// while add appends unsorted.
    /// </summary>
    public List<double> dbs;
    double theCPEProbability;
    public CPEService(double w)
    {
      weight = w;
      dbs = new List<double>();
    }
    public override string ToString()
    {
      return "w=" + weight.ToString("f2")  + " dbs #" + dbs.Count.ToString()  + " prop=" + theCPEProbability.ToString("f4") ;
    }
    public void add(double marg)
    {
      dbs.Add(marg);
    }
    /// <summary>
    /// Replaces dbs with the merged list and refreshes the cached probability that
    /// GetContributionforAddition subtracts from.
    /// </summary>
    public void addAndSortAndSetProbability(double marg)
    {
      dbs = AddtoList(marg, dbs);
      theCPEProbability = probablity.getProbFromDB(dbs);
    }
    public double TheCPEProbability { get => theCPEProbability; set => theCPEProbability = value; }

    public int getCount()
    {
      return dbs.Count;
    }
    public double GetProbWithAddition(double marginIN)
    {
      var all = AddtoList(marginIN, dbs);
      return probablity.getProbFromDB(all);
    }
    /// <summary>
    /// Returns a new list and leaves lis untouched. m goes before the first smaller element and the
    /// result is capped at four. For example, [10,6,3,1] with m=5 gives [10,6,5,3]. With m=0 the
    /// list fills to four first, so m is dropped. An equal value goes after the existing one.
    /// </summary>
    private List<double> AddtoList(double m, List<double> lis)
    {
      List<double> retVal = new List<double>();
      int iCount = lis.Count;
      if (iCount == 0)
      {
        retVal.Add(m);
        return retVal;
      }
      int index = 0;
      bool NotAdded = false;
      while (retVal.Count < 4 & index < iCount)
      {
        if (!NotAdded && m > lis[index]) //insert here
        {
          retVal.Add(m);
          NotAdded = true;
        }
        else
        {
          var z = lis[index++];
          retVal.Add(z);
        }

      }
      // m is smaller than every kept element and there is still room, so it is appended at the
      // end.
      if (!NotAdded && retVal.Count < 4)
        retVal.Add(m);
      return retVal;
    }
    public double SetProbability()
    {
      SortAndSize();
      return  probablity.getProbFromDB(dbs);
    }
    public double GetProbabilityAlreadySorted()
    {
      return probablity.getProbFromDB(dbs);
    }
    
    /// <summary>
    /// Sorts descending and keeps the four strongest margins.
    /// </summary>
    public void SortAndSize()
    {
      dbs.Sort();
      dbs.Reverse();
      while (dbs.Count>4)
      {
        dbs.RemoveAt(4);
      }
      
    }
    public void safeSort()
    {
      if (dbs.Count>1)
      {
        dbs.Sort();
        dbs.Reverse();
      }
    }
    

    /// <summary>
    /// With no margins yet, the gain is the margin's own probability. Otherwise it is the new
    /// combined value minus the cached one, which is current only if dbs changed through
    /// addAndSortAndSetProbability.
    /// </summary>
    public double GetContributionforAddition(double marg)
    { if (dbs.Count == 0) return probablity.getProbFromDB(marg);
      double probNew = GetProbWithAddition(marg);

      return probNew - TheCPEProbability;
    }
    /// <summary>
    /// Removes the first equal value; a margin not in the list removes nothing.
    /// </summary>
    public double GetProbWithRemoval(double marginIN)
    {
      var withoutThisthresh = new List<double>(dbs);
      withoutThisthresh.Remove(marginIN);
      return probablity.getProbFromDB(withoutThisthresh);

    }
    
    
    /// <summary>
    /// Current probability is recomputed from dbs rather than taken from the cache; a margin not
    /// present gives 0.
    /// </summary>
    public double GetContributionforRemoval(double marg)
    {
      if (dbs.Count == 0) return 0;
      double newprob = GetProbWithRemoval(marg);
      return probablity.getProbFromDB(dbs) - newprob;
    }


  }
  public class txScore
  {
    public int index;
    public double score;
    public txScore(int i, double s)
    {
      index = i;
      score = s;
    }

  }

}
