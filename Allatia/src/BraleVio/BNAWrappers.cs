/*
 * Holds a list of BNAWrapper shapes and manages them as one map. load parses a text file of quoted
 * header lines, each followed by its point lines, into wrappers, then calls setupScalingAndBounds.
 * That method finds the bounding box over every point of every wrapper and gives each wrapper the
 * same extent, centre and scale. draw and getHit then work on the prepared wrappers, and save
 * writes each wrapper back through its own WriteBNA.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace BraleVio {
public class BNAWrappers {
	private List<BNAWrapper>bnaWrapperList = new List<BNAWrapper>();
	private double minLong, maxLong, maxLat, minLat;
	/// <summary>
	/// Static, so one zoom value is shared by every BNAWrappers instance; wrappers read it only
	/// when setupScalingAndBounds runs.
	/// </summary>
	public static double zoomFactor;
	private int offsetY = 0;
	private int offsetX = 0;
	
	private BNAWrapper currentWrapper;
	public BNAWrappers() {
	}
	public void clear() {
		bnaWrapperList.Clear();
	}
	/// <summary>
	/// Returns the first wrapper, in list order, whose GetDistanceSquare to the mouse point is
	/// below its captureDistance2, and marks it as hit and as currentWrapper; with no match it
	/// returns null and leaves currentWrapper unchanged.
	/// </summary>
	public BNAWrapper getHit(MouseEventArgs e) {
		double d;
		foreach(BNAWrapper wrapper in bnaWrapperList) {
		    d = wrapper.GetDistanceSquare(e.X, e.Y);
		    if(d < wrapper.captureDistance2) {
		        wrapper.hit_pt = true;
		        currentWrapper = (wrapper);
		        return currentWrapper;
		    }
		}
		return null;
	}
	public void draw(Graphics gc) {
		foreach(BNAWrapper wrapper in bnaWrapperList) {
		    wrapper.draw(gc);
		}
	}
	
	public void add(BNAWrapper wrapper) {
		bnaWrapperList.Add( wrapper);
	}
	public void setupScalingAndBounds() {
		// index counts points across all wrappers, so only the very first point seeds the bounds;
		// with no points at all, the bounds keep their previous values.
		int index = 0;
		foreach( BNAWrapper wrapper in bnaWrapperList) {
			foreach(LatLong l in wrapper.latLongList) {
			    if(index == 0) {
			        maxLong = l.longitude_;
			        minLong= maxLong;
			        maxLat = l.latitude_;
			        minLat= maxLat;
			    }
			    if(l.longitude_> maxLong) maxLong = l.longitude_;
			    if(l.longitude_ < minLong) minLong = l.longitude_;
			    if(l.latitude_> maxLat) maxLat = l.latitude_;
			    if(l.latitude_< minLat) minLat = l.latitude_;
			    index++;
			}
		}
		// For example, longitudes -10..20 and latitudes 40..50 give delx 30, dely 10, aveLong 5,
		// aveLat 45 and pixels_per_deg 0.5 * (1/30) * zoomFactor; a zero extent makes 1.0/0
		// infinite rather than throwing.
		foreach (BNAWrapper wrapper in bnaWrapperList) {
		    wrapper.delx = (maxLong - minLong);
		    wrapper.dely = (maxLat - minLat);
		    wrapper.aveLong = ( 0.5 * (maxLong + minLong));
		    wrapper.aveLat = ( 0.5 * (maxLat + minLat));
		    wrapper.ylongscale =(Math.Cos(wrapper.aveLat * wrapper.FROM_DEG_TO_RAD) * zoomFactor);
		    wrapper.pixels_per_deg = ( 0.5 * Math.Min(1.0 /wrapper.delx, 1.0 / wrapper.dely) * zoomFactor);
		    // Offsets are passed negated, and the three calls run in this order for each wrapper.
		    wrapper.SetOffsets(-offsetX, -offsetY);
		    wrapper.setInts();
		    wrapper.AssimilateOffsets();
		}
	}
	/// <summary>
	/// A null fileName returns without writing; on a write failure the writer is closed and the
	/// exception is rethrown.
	/// </summary>
	public void save(string fileName) {
		if (fileName == null) {
            return;
        }
		StreamWriter writer = null;
        try {
            writer = new StreamWriter(fileName);
            foreach(BNAWrapper wrapper in bnaWrapperList) {
                wrapper.WriteBNA(writer);
            }
            writer.Flush();
            writer.Close();
            writer = null;
		}catch {
			if (writer != null) {
				writer.Close();
				writer = null;
			}
			throw;
		}
        
	}
	/// <summary>
	/// Appends to the existing list without clearing it; any exception is swallowed after the
	/// reader is closed, so wrappers parsed before the failure stay in the list and scaling is
	/// skipped.
	/// </summary>
	public void load(string filename) {
		StreamReader sr = null;
		try {
			sr = new StreamReader(filename);
			string line = null;
			while((line= sr.ReadLine()) != null) {
				// A line starting with a quote is a header whose third comma-separated field is
				// the point count, taken as an absolute value, so -5 reads five points.
				if(line.StartsWith("\"")) {
					BNAWrapper wrapper = new BNAWrapper();
					wrapper.head = line.Split(',');

					int nPoints =int.Parse(wrapper.head[2].Trim());
					nPoints= Math.Abs(nPoints);
					for ( int i = 0; i < nPoints; i++) {
						String str = sr.ReadLine();
						// Stops early at end of file or at a line starting with done; that line is
						// consumed and never reaches the outer loop.
						if(str != null && !str.StartsWith("done")) {
							LatLong l = new LatLong(str);
							wrapper.latLongList.Add(l);
						} else {
							break;
						}
					}
					String unquotedName = wrapper.head[0].Replace("\"","");

					String nm = unquotedName.Trim();
					if(nm.Length == 0) nm = "no name";
					wrapper.setName(nm );
					bnaWrapperList.Add(wrapper);
				}
			}
			sr.Close();
			sr = null;
			setupScalingAndBounds();
		}catch {
			if(sr != null) {
				sr.Close();
				sr = null;
			}
		}
	}
	/// <summary>
	/// Copies the list into a new array, while getBnaWrapperList hands out the live list; none of
	/// these accessors recompute the bounds.
	/// </summary>
	public object[] toArray() {
		return bnaWrapperList.ToArray();
	}
    public List<BNAWrapper>getBnaWrapperList() {
    	return bnaWrapperList;
    }
    
    public void setBnaWrapperList( List<BNAWrapper>bnaWrapperList) {
    	this.bnaWrapperList = bnaWrapperList;
    }
    public double getMaxLat() {
    	return maxLat;
    }
    
    public void setMaxLat(double maxLat) {
    	this.maxLat = maxLat;
    }
    public double getMaxLong() {
    	return maxLong;
    }
    
    public void setMaxLong(double maxLong) {
    	this.maxLong = maxLong;
    }
    public double getMinLat() {
    	return minLat;
    }
    
    public void setMinLat(double minLat) {
    	this.minLat = minLat;
    }
    public double getMinLong() {
    	return minLong;
    }
    
    public void setMinLong(double minLong) {
    	this.minLong = minLong;
    }
    public int getOffsetX() {
    	return offsetX;
    }
    
    public void setOffsetX(int offsetX) {
    	this.offsetX = offsetX;
    }
    public int getOffsetY() {
    	return offsetY;
    }
    
    public void setOffsetY(int offsetY) {
    	this.offsetY = offsetY;
    }
    public static double getZoomFactor() {
    	return zoomFactor;
    }
    
    public static void setZoomFactor(double zoomFactorVal) {
    	zoomFactor = zoomFactorVal;
    }
}
}
