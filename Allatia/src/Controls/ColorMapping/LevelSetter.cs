/*
 * Holds evenly spaced levels defined by Min, Max, Spacing and a level count, where Mode names
 * which of the three values is derived from the others. Changing the count or a non-derived value
 * recomputes the derived one and raises ValuesChanged. SetLevels then fills Values and raises
 * LevelsChanged.
 */
using System;
using System.Windows.Forms;




namespace ALLATIA.Controls.ColorMapping{
	public class LevelSetter{
		public enum SetterMode {Max, Spacing, Min};
		public SetterMode   Mode;
		public event EventHandler NumberLevelsChanged;
		public event EventHandler LevelsChanged;
		public event EventHandler ValuesChanged;

		private double[]    values=new double[0];
		public double[] Values{
			get{return values; }
		}


		
		private int    minNumberOfLevels=1;
		private int    maxNumberOfLevels=1;

		private int    numberOfLevels;
		public int NumberOfLevels{
			get{return numberOfLevels; }
			// The count is clamped to the min/max level bounds, so with bounds 1..100 a value of
			// 150 becomes 100.
			set{	numberOfLevels=Math.Min(Math.Max(MinNumberOfLevels,value),MaxNumberOfLevels);
					updateMinMaxSpacing();
					NumberLevelsChanged?.Invoke(this,new EventArgs()); }
		}

		public int MinNumberOfLevels{
			get{return minNumberOfLevels; }
			// Non-positive minimums are ignored, and raising the minimum pushes the count and
			// maximum up with it.
			set{if(value>0){
						minNumberOfLevels=value;
						if(NumberOfLevels<minNumberOfLevels)
							NumberOfLevels=minNumberOfLevels;
						if(MaxNumberOfLevels<minNumberOfLevels)
							MaxNumberOfLevels=minNumberOfLevels;
					}
				}
		}

		public int MaxNumberOfLevels{
			get{return maxNumberOfLevels; }
			set{	maxNumberOfLevels=value;
					if(NumberOfLevels>maxNumberOfLevels)
						NumberOfLevels=maxNumberOfLevels;
					// Lowering the maximum below the minimum drags the minimum down to match.
					if(maxNumberOfLevels<MinNumberOfLevels)
						MinNumberOfLevels=MaxNumberOfLevels;
				}
		}



		private double spacing;
		public double Spacing{
			get{return spacing; }
			// The value named by Mode is derived, so writes to it are dropped; Max and Min follow
			// the same rule.
			set{if(Mode==SetterMode.Spacing)return; spacing=value; updateMinMaxSpacing(); }
		}

		private double max;
		public double Max{
			get{return max; }
			set{if(Mode==SetterMode.Max)return; max=value; updateMinMaxSpacing(); }
		}

		private double min;
		public double Min{
			get{return min; }
			set{if(Mode==SetterMode.Min)return; min=value; updateMinMaxSpacing(); }
		}



		private void updateMinMaxSpacing(){
			if(Mode==SetterMode.Max)
				max=min+(NumberOfLevels-1)*Spacing;
			else if(Mode==SetterMode.Min)
				min=max-(NumberOfLevels-1)*Spacing;
			else{if(NumberOfLevels>1)
					spacing=(Max-Min)/(NumberOfLevels-1);
				else
					spacing=Max-Min;
			}
			ValuesChanged?.Invoke(this,new EventArgs());
		}



		public double UnitsScalingFactor { get; set; }
		public int DecimalPlaces { get; set; }
		public int Shift { get; set; }


		public LevelSetter(){
			Mode=SetterMode.Spacing;
			Shift=0;
			minNumberOfLevels=1;
			maxNumberOfLevels=100;
			numberOfLevels=1;
			min=0;
			// Goes through the property, so the spacing is recomputed, giving 1000 for the single
			// starting level.
			Max=1000;
			UnitsScalingFactor=1;
		}


		///<summary>Calculates the levels from the Min, Spacing and NumberOfLevels values that have been set.</summary>
		public void SetLevels(){
			values=new double[NumberOfLevels];

			// Rounding is done in scaled units and then divided back, so with a factor of 1000 and
			// 2 places, 0.0012345 becomes 0.00123.
			double start=Min*UnitsScalingFactor;
			double inc=Spacing*UnitsScalingFactor;
			
			if(NumberOfLevels==0){
				return;
			}else if(NumberOfLevels==1){
				// A lone level sits at the midpoint of Min and Max rather than at Min.
				values[0]=Math.Round((Min+Max)/2*UnitsScalingFactor,DecimalPlaces)/UnitsScalingFactor;
			}else{
				for(int i=0;i<NumberOfLevels;i++){
					values[i]=Math.Round(start+inc*i,DecimalPlaces)/UnitsScalingFactor;
				}
			}
			valuesChanged();
		}


		private void valuesChanged(){
			LevelsChanged?.Invoke(this,new EventArgs());
		}
	}
}
