/*
 * Keeps one polyline as a list of LatLong points and lets it be edited on a 2D canvas. start reads
 * a comma-separated header and its point lines from a file, and setInts projects each
 * latitude/longitude to screen pixels through X and Y. Dragging, capture and deletion then work on
 * screen coordinates, and SyncLatLong maps those back to latitude/longitude with unX and unY.
 * WriteBNA resyncs every point from its screen position before writing, so once editing starts the
 * screen coordinates hold the real state. aveLong, aveLat and pixels_per_deg must be set before
 * projecting, because X, Y, unX and unY all depend on them.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;

namespace BraleVio
{
	public class BNAWrapper
	{
		public List<LatLong> latLongList;

		/// <summary>
		/// Raw header fields from the last file read, split on commas with their spacing kept;
		/// WriteBNA rebuilds the header from them.
		/// </summary>
		public string[] head;

		public double minLong;

		public double maxLong;

		public double minLat;

		public double maxLat;

		public double aveLong;

		public double aveLat;

		public double canvasx = 400.0;

		public double canvasy = 400.0;

		/// <summary>
		/// Despite the name, X and Y multiply this by the canvas size, so it is the fraction of the
		/// canvas per degree; it must be nonzero or unX and unY divide by zero.
		/// </summary>
		public double pixels_per_deg;

		public double delx;

		public double dely;

		public bool hit_pt;

		/// <summary>
		/// Pending drag offset in pixels, added to every point by AssimilateOffsets and then
		/// cleared.
		/// </summary>
		public int off_x;

		public int off_y;

		/// <summary>
		/// Index of the point found by GetDistanceSquare; -1 means no point is captured.
		/// </summary>
		public int capture_index = -1;

		public int captureDistance2 = 16;

		/// <summary>
		/// Cosine of 28 degrees, converted to radians with 22/7 in place of pi (about 0.883), used
		/// to shrink longitude spans on screen.
		/// </summary>
		public double ylongscale = Math.Cos(28.0 * (22.0 / 7.0) / 180.0);

		public double FROM_DEG_TO_RAD = 0.01745329251977778;

		/// <summary>
		/// Places the average position at the middle of the canvas: X(aveLong) = 400 * 0.5 = 200.
		/// </summary>
		public double centerCoordinate = 0.5;

		private string name = "no name";

		public BNAWrapper()
		{
			latLongList = new List<LatLong>();
		}

		public string BoundsString()
		{
			string separator = " ";
			return minLong + separator + maxLong + separator + minLat + separator + maxLat;
		}

		public void SetOffsets(int x, int y)
		{
			off_x = x;
			off_y = y;
		}

		/// <summary>
		/// Projects every point's latitude/longitude to screen coordinates and passes them to
		/// setInt; it has to run before drawing or hit-testing.
		/// </summary>
		public void setInts()
		{
			for (int i = 0; i < latLongList.Count; i++)
			{
				LatLong latLong = latLongList[i];
				double screenX = this.X(latLong.longitude_);
				double screenY = this.Y(latLong.latitude_);
				latLong.setInt(screenX, screenY);
			}
		}

		/// <summary>
		/// Moves every point by the pending offset and recomputes its latitude/longitude. The
		/// offset is then reset to zero so a second call does not apply it again.
		/// </summary>
		public void AssimilateOffsets()
		{
			for (int i = 0; i < latLongList.Count; i++)
			{
				LatLong latLong = latLongList[i];
				latLong.screen_x_ += off_x;
				latLong.screen_y_ += off_y;
				SyncLatLong(latLong);
			}
			off_x = 0;
			off_y = 0;
		}

		/// <summary>
		/// Only moves screen coordinates; latitude/longitude stay stale until SyncLatLong or
		/// SychAll runs, as WriteBNA does.
		/// </summary>
		public void ShiftPos(int x, int y)
		{
			for (int i = 0; i < latLongList.Count; i++)
			{
				LatLong latLong = latLongList[i];
				latLong.screen_x_ += x;
				latLong.screen_y_ += y;
			}
		}

		/// <summary>
		/// Returns the squared pixel distance from (x, y) to the nearest point and stores that
		/// point's index in capture_index. For example, with points (0,0) and (3,4) and a query at
		/// (3,3), the distances are 18 and 1, so index 1 is kept and 1 is returned. On a tie the
		/// earlier index wins because the test is strict. An empty list returns 9999 and leaves
		/// capture_index untouched.
		/// </summary>
		public double GetDistanceSquare(int x, int y)
		{
			if (latLongList.Count < 1)
			{
				return 9999.0;
			}
			int nearestIndex = 0;
			LatLong latLong = latLongList[0];
			double minDistSq = (double)((x - latLong.screen_x_) * (x - latLong.screen_x_) + (y - latLong.screen_y_) * (y - latLong.screen_y_));
			for (int i = 1; i < latLongList.Count; i++)
			{
				latLong = latLongList[i];
				double distSq = (double)((x - latLong.screen_x_) * (x - latLong.screen_x_) + (y - latLong.screen_y_) * (y - latLong.screen_y_));
				if (distSq < minDistSq)
				{
					nearestIndex = i;
					minDistSq = distSq;
				}
			}
			capture_index = nearestIndex;
			return minDistSq;
		}

		/// <summary>
		/// Moves the captured point to (x, y) and updates its latitude/longitude to match; returns
		/// null when no valid point is captured.
		/// </summary>
		public LatLong UpdateCapture(int x, int y)
		{
			if (capture_index > -1 && capture_index < latLongList.Count)
			{
				LatLong latLong = latLongList[capture_index];
				latLong.setInt(x, y);
				SyncLatLong(latLong);
				return latLong;
			}
			return null;
		}

		/// <summary>
		/// Equirectangular projection: longitude offset from aveLong, scaled by ylongscale, then
		/// mapped into a canvas fraction around centerCoordinate. unX is its exact inverse.
		/// </summary>
		public double X(double longitudex)
		{
			return canvasx * (centerCoordinate + (longitudex - aveLong) * pixels_per_deg * ylongscale);
		}

		public double unX(double X)
		{
			return (X * 1.0 / (canvasx * 1.0) - centerCoordinate * 1.0) / (pixels_per_deg * ylongscale * 1.0) + aveLong * 1.0;
		}

		/// <summary>
		/// The latitude term is subtracted so north is up. With pixels_per_deg 1 and a latitude
		/// 0.25 above aveLat, Y = 400 * (0.5 - 0.25) = 100.
		/// </summary>
		public double Y(double latitude)
		{
			return canvasy * (centerCoordinate - (latitude - aveLat) * pixels_per_deg);
		}

		public double unY(double Y)
		{
			return -((Y * 1.0 / (canvasy * 1.0) - centerCoordinate * 1.0) / (pixels_per_deg * 1.0)) + aveLat * 1.0;
		}

		public void SyncLatLong(LatLong la)
		{
			la.latitude_ = unY(la.screen_y_);
			la.longitude_ = unX(la.screen_x_);
		}

		public void SychAll()
		{
			for (int i = 0; i < latLongList.Count; i++)
			{
				LatLong la = latLongList[i];
				SyncLatLong(la);
			}
		}

		/// <summary>
		/// Needs a valid capture_index, normally set by GetDistanceSquare; with -1, RemoveAt throws
		/// ArgumentOutOfRangeException.
		/// </summary>
		public void DeleteCaptured()
		{
			latLongList.RemoveAt(capture_index);
			capture_index = -1;
		}

		/// <summary>
		/// Writes nothing for fewer than two points. The header is rebuilt by joining the fields
		/// with ", ", except the last field, which is replaced by the current point count with its
		/// sign kept. A last field of zero adds only the separator, and a last field that is not a
		/// number stops the write. For example, a header "A","B",3 with 5 points becomes "A", "B",
		/// 5.
		/// </summary>
		public void WriteBNA(StreamWriter swriter)
		{
			SychAll();
			string headerLine = head[0];
			bool skipWrite = false;
			int count = latLongList.Count;
			if (count <= 1)
			{
				skipWrite = true;
				return;
			}
			for (int i = 1; i < head.Length; i++)
			{
				headerLine += ", ";
				if (i != head.Length - 1)
				{
					headerLine += head[i];
				}
				else
				{
					try
					{
						int lastField = int.Parse(head[i].Trim());
						if (lastField < 0)
						{
							int negativeCount = count * -1;
							headerLine += negativeCount;
						}
						else if (lastField > 0)
						{
							headerLine += count;
						}
					}
					catch (Exception)
					{
						skipWrite = true;
					}
				}
			}
			if (!skipWrite)
			{
				swriter.WriteLine(headerLine);
				for (int j = 0; j < latLongList.Count; j++)
				{
					LatLong latLong = latLongList[j];
					// Each point is written as longitude then latitude, formatted with the
					// invariant culture so the decimal separator is always a period.
					swriter.WriteLine(" " + latLong.longitude_.ToString("#.#####0", System.Globalization.CultureInfo.InvariantCulture) + ",    " + latLong.latitude_.ToString("#.#####0", System.Globalization.CultureInfo.InvariantCulture));
				}
			}
		}

		/// <summary>
		/// The absolute value of the third header field gives the number of lines to read. Null
		/// lines and lines starting with "done" are skipped but still count toward that number. Any
		/// exception is swallowed, so a bad file leaves the list empty or only partly filled.
		/// </summary>
		public void start(string filename)
		{
			latLongList.Clear();
			try
			{
				StreamReader streamReader = new StreamReader(filename);
				string headerLine = streamReader.ReadLine();
				head = headerLine.Split(',');
				int pointCount = Math.Abs(int.Parse(head[2].Trim()));
				for (int i = 0; i < pointCount; i++)
				{
					string line = streamReader.ReadLine();
					if (line != null && !line.StartsWith("done"))
					{
						LatLong item = new LatLong(line);
						latLongList.Add(item);
					}
				}
				if (streamReader != null)
				{
					streamReader.Close();
				}
			}
			catch (Exception)
			{
			}
		}

		/// <summary>
		/// Draws a 2x2 marker at each point and a red line from the previous point. The first pass
		/// draws a zero-length line at point 0, and the last point is never joined back to the
		/// first.
		/// </summary>
		public void draw(Graphics gc)
		{
			if (latLongList.Count == 0)
			{
				return;
			}
			double x = this.getX(0);
			double y = this.getY(0);
			double zoomFactor = BNAWrappers.getZoomFactor();
			for (int i = 0; i < latLongList.Count; i++)
			{
				_ = latLongList[i];
				double curX = this.getX(i);
				double curY = this.getY(i);
				Color color = Color.FromArgb(33, 44, 222);
				Pen pen = new Pen(color);
				gc.DrawEllipse(pen, (int)curX, (int)curY, 2, 2);
				pen.Dispose();
				Color color2 = Color.FromArgb(211, 22, 33);
				Pen pen2 = new Pen(color2);
				gc.DrawLine(pen2, (int)x, (int)y, (int)curX, (int)curY);
				x = curX;
				y = curY;
				pen2.Dispose();
			}
		}

		/// <summary>
		/// Same as draw, but the connecting lines are green.
		/// </summary>
		public void drawSelected(Graphics gc)
		{
			if (latLongList.Count == 0)
			{
				return;
			}
			double x = this.getX(0);
			double y = this.getY(0);
			double zoomFactor = BNAWrappers.getZoomFactor();
			for (int i = 0; i < latLongList.Count; i++)
			{
				_ = latLongList[i];
				double curX = this.getX(i);
				double curY = this.getY(i);
				Color color = Color.FromArgb(33, 44, 222);
				Pen pen = new Pen(color);
				gc.DrawEllipse(pen, (int)curX, (int)curY, 2, 2);
				pen.Dispose();
				Pen pen2 = new Pen(Color.Green);
				gc.DrawLine(pen2, (int)x, (int)y, (int)curX, (int)curY);
				pen2.Dispose();
				x = curX;
				y = curY;
			}
		}

		/// <summary>
		/// Returns the stored screen coordinate, not a fresh projection; an out-of-range index
		/// throws.
		/// </summary>
		public double getX(int i)
		{
			_ = latLongList[i];
			return latLongList[i].screen_x_;
		}

		public double getY(int i)
		{
			_ = latLongList[i];
			return latLongList[i].screen_y_;
		}

		public static void main(string[] args)
		{
			new BNAWrapper();
		}

		public string getName()
		{
			return name;
		}

		public void setName(string name)
		{
			this.name = name;
		}
	}
}
