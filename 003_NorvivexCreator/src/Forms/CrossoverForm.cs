/*
 * Shows and edits a crossover node, drawing the magnitude response of each band from the node's
 * filter types and frequencies. The constructor lays out the band groups for the node's type
 * (2-way, 3-way, 4-way or mono), then UpdateGraph asks the node for 600 frequencies from 20 Hz to
 * 20 kHz on a log scale and passes them to the second UpdateGraph. That method calls
 * CalculateGraph once per filter edge, and each mid band adds the dB curves of its high-pass and
 * low-pass edges. CalculateGraph designs a digital filter with the bilinear transform at 48 kHz
 * and evaluates its response in dB at each frequency. Only points above -12 dB go on, either to
 * the plotter as column/level pairs or, in data-only mode, into one power-summed curve.
 * OnPropertyChanged redraws the graph whenever a node property changes.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Norvivex.Creator.General;
using Norvivex.Creator.Nodes;
using Norvivex.Creator.Themes;
using Norvivex.Creator.Properties;

using style.net.lib;
using static Norvivex.Creator.Nodes.Crossover;

namespace Norvivex.Creator.Forms
{
	/// <summary>
	/// Form bound to one Crossover node through the base class's OwnerNode. Every curve is rebuilt
	/// from the node's properties each time the graph is redrawn, so the form keeps no filter state
	/// of its own beyond the arrays it last handed to dataPlotter.
	/// </summary>
	public class CrossoverForm : AbstractForm
	{
		private System.Windows.Forms.Label labelLowType;
		private System.Windows.Forms.GroupBox groupBoxLow;
		/// <summary>
		/// The three link buttons sit on the borders between neighbouring band groups.
		/// InitTypeControls hides those that have no border left to sit on and recentres the rest
		/// over the borders that remain.
		/// </summary>
		private System.Windows.Forms.Button buttonLink1;
		private System.Windows.Forms.Button buttonLink2;
		private System.Windows.Forms.Button buttonLink3;
		private System.Windows.Forms.ComboBox comboBoxHighType;
		private System.Windows.Forms.NumericUpDown upDownHighFreq;
		private System.Windows.Forms.Label labelHighType;
		private System.Windows.Forms.Label labelHighFreq;
		private System.Windows.Forms.Button buttonHighPolarity;
		private System.Windows.Forms.Button buttonHighMute;
		private System.Windows.Forms.ComboBox comboBoxLowType;
		private System.Windows.Forms.Label labelLowFreq;
		private System.Windows.Forms.NumericUpDown upDownLowFreq;
		private System.Windows.Forms.Button buttonLowPolarity;
		private System.Windows.Forms.Button buttonLowMute;
		/// <summary>
		/// Draws the band curves. UpdateGraph fills its XL/XM1/XM2/XH arrays with column indices
		/// and the matching YL/YM1/YM2/YH arrays with levels in dB. DumpGraphData_Click reads those
		/// arrays back.
		/// </summary>
		private style.net.lib.CrossoverPlotter dataPlotter;
		private System.Windows.Forms.Button buttonMid2Polarity;
		private System.Windows.Forms.NumericUpDown upDownMid2Freq2;
		private System.Windows.Forms.Button buttonMid2Mute;
		private System.Windows.Forms.Label labelMid2Type2;
		private System.Windows.Forms.ComboBox comboBoxMid2Type1;
		private System.Windows.Forms.ComboBox comboBoxMid2Type2;
		private System.Windows.Forms.Label labelMid2Type1;
		private System.Windows.Forms.Label labelMid2Freq2;
		private System.Windows.Forms.NumericUpDown upDownMid2Freq1;
		private System.Windows.Forms.Label labelMid2Freq1;
		private System.Windows.Forms.Button buttonMid1Mute;
		private System.Windows.Forms.Button buttonMid1Polarity;
		private System.Windows.Forms.ComboBox comboBoxMid1Type1;
		private System.Windows.Forms.Label labelMid1Freq1;
		private System.Windows.Forms.Label labelMid1Type1;
		private System.Windows.Forms.NumericUpDown upDownMid1Freq1;
		private System.Windows.Forms.ComboBox comboBoxMid1Type2;
		private System.Windows.Forms.Label labelMid1Freq2;
		private System.Windows.Forms.Label labelMid1Type2;
		private System.Windows.Forms.NumericUpDown upDownMid1Freq2;
		private System.Windows.Forms.GroupBox groupBoxMid1;
		private System.Windows.Forms.GroupBox groupHigh;
		/// <summary>
		/// Debug-only button: the designer hides it, and the constructor shows it only when IDEForm
		/// reports debug mode.
		/// </summary>
		private System.Windows.Forms.Button DumpGraphData;
		private System.Windows.Forms.GroupBox groupBoxMid2;

		/// <summary>
		/// Number of frequency points per curve, also given to the plotter as its point count.
		/// UpdateGraph sizes its frequency array from it, so the index of every curve value is also
		/// its column on the plot. DumpGraphData_Click uses the literal 600, which equals this
		/// value.
		/// </summary>
		private int PLOT_NUMBER		= 600;
		/// <summary>
		/// Bottom of the plot's dB range, and also the cut-off for which points are kept. A curve
		/// point goes on only when its level is strictly above -12 dB, so points at -12 dB or lower
		/// are dropped rather than clipped to the edge.
		/// </summary>
		private double DISP_Y_MIN 	= -12.0;
		
		/// <summary>
		/// Order matters here. InitializeComponent creates dataPlotter, and only then can its
		/// range, point count and mono flag be set. All three must be set before UpdateGraph draws
		/// for the first time. IsMonoCrossover is true only for a node of type TYPE_MONO_CROSSOVER.
		/// </summary>
		public CrossoverForm(Crossover ownerNode) : base(ownerNode) 
		{
			InitializeComponent();
			dataPlotter.YRangeStart	= DISP_Y_MIN;
			dataPlotter.PlotNumber	= PLOT_NUMBER;
			dataPlotter.IsMonoCrossover = this.Node.TypeNumber == TYPE_MONO_CROSSOVER;
			
			InitializeGUIComponents();
			InitTypeControls();
			
			UpdateGraph();
			
			// In debug mode the dump button is shown and resized from its designer size of 75 by
			// 24 to 120 by 24.
			if(IDEForm.Instance.IsDebugMode) 
			{
				DumpGraphData.Visible = true;
				DumpGraphData.Size = new System.Drawing.Size(120, 24);
			}
		}
		
		#region //// NODE PROPERTY UPDATE ////
		
		/// <summary>
		/// Lets the base class handle the change first, then rebuilds the graph.
		/// </summary>
		protected override void OnPropertyChanged(object sender, CreatorPropertyEventArgs args)
		{
			base.OnPropertyChanged (sender, args);
			// Any non-null property causes a full recalculation of every curve; which property
			// changed is not checked.
			if(args == null || args.Property == null) return;
			
			UpdateGraph();
		}
		
		#endregion
		
		#region //// GUI INIT ////
		
		/// <summary>
		/// Rearranges the designer's 4-way layout for the node's type. Unused band groups and link
		/// buttons are hidden, and the visible groups are centred as one row in panelBody. Each
		/// remaining link button is centred on the right edge of the group to its left (its Left is
		/// that edge minus half its width), so it straddles the border.
		/// </summary>
		private void InitTypeControls()
		{
            switch(Node.TypeNumber)
            {
				// With the designer widths (116 + 116 = 232 in a 696-wide panel), low starts at
				// (696 - 232) / 2 = 232 and high at 348. buttonLink1 then sits at 348 - 30 = 318.
				case TYPE_ACTIVE_2WAY:
					groupBoxMid1.	Visible = false;
					groupBoxMid2.	Visible = false;
					buttonLink2.	Visible = false;
					buttonLink3.	Visible = false;
					int cw1 = groupBoxLow.Width + groupHigh.Width;
					groupBoxLow.Left 	= (panelBody.Width - cw1)/2;
					groupHigh.Left 		= groupBoxLow.Right;
					buttonLink1.Left 	= groupBoxLow.Right - buttonLink1.Width/2;
					break;			
				// With the designer widths, the row is 116 + 228 + 116 = 460 wide. Low starts at
				// (696 - 460) / 2 = 118, mid1 at 234 and high at 462. The link buttons go to 234 -
				// 30 = 204 and 462 - 30 = 432.
				case TYPE_ACTIVE_3WAY:
					groupBoxMid2.	Visible = false;
					buttonLink3.	Visible = false;
					int cw2 = groupBoxLow.Width + groupBoxMid1.Width + groupHigh.Width;
					groupBoxLow.Left 	= (panelBody.Width - cw2)/2;
					groupBoxMid1.Left 	= groupBoxLow.Right;
					groupHigh.Left 		= groupBoxMid1.Right;
					buttonLink1.Left 	= groupBoxLow.Right - buttonLink1.Width/2;
					buttonLink2.Left 	= groupBoxMid1.Right - buttonLink2.Width/2;
					break;
                // The 4-way layout is the designer's as it stands: groups at 4, 120, 348 and 576,
                // with link buttons at 88, 316 and 544, centred near the borders at 120, 348 and
                // 576.
                case TYPE_ACTIVE_4WAY:
                    break;
                // Mono shows only the two edge groups, with no links, mute or polarity buttons,
                // because UpdateGraph draws one combined curve for this type.
                case TYPE_MONO_CROSSOVER:
                	groupBoxMid1.Visible	= false;
                	groupBoxMid2.Visible	= false;
                	
                	buttonLink1.Visible 	= false;
					buttonLink2.Visible 	= false;
					buttonLink3.Visible 	= false;

					buttonHighMute.	Visible = false;
					buttonLowMute.	Visible = false;
					
					buttonHighPolarity.		Visible = false;
					buttonLowPolarity.		Visible = false;
					
					int cw3 = groupBoxLow.Width + groupHigh.Width;
					// The high group goes on the left and the low group on its right, the reverse
					// of the other layouts. With the designer widths, high starts at (696 - 232) /
					// 2 = 232 and low at 348.
					groupHigh.Left 		= (panelBody.Width - cw3)/2;
					groupBoxLow.Left 	= groupHigh.Right;
					
					// The groups are renamed because here they set the two edges of one filtered
					// path rather than two separate bands.
					groupHigh.	Text 	= "High Pass";
					groupBoxLow.	Text 	= "Low Pass";
					
					
					break;
            }
		}
		
		#endregion
		
		#region //// DATA UPDATE ////
		
		/// <summary>
		/// OwnerNode cast to Crossover. "as" gives null if the owner is of another type, and every
		/// method here dereferences Node without a check. The form therefore depends on being built
		/// with a Crossover, as the constructor requires.
		/// </summary>
		public Crossover Node 
		{
			get { return OwnerNode as Crossover; }
		}
		
		/// <summary>
		/// Display entry point for drawing the graph.
		/// </summary>
		public void UpdateGraph()
		{
			// This span, 20 Hz to 20 kHz, must match CalculateGraph's minFreq and maxFreq and the
			// plotter's X range. CalculateGraph's column shift assumes the frequencies cover
			// exactly these three decades.
			float	MIN_FREQ	= 20.0f;
			float	MAX_FREQ	= 20000.0f;
			int sampleNum				= PLOT_NUMBER;
			bool isLogScale				= true;
			// dataOnly is false, so the curves are plotted and no levels array is needed; null is
			// passed for it.
			bool dataOnly				= false;
			
			double[] freqs 				= new double[sampleNum];
			Node.GenerateFreqs(MIN_FREQ, MAX_FREQ, isLogScale, sampleNum, freqs);
			
			UpdateGraph(freqs, null, dataOnly);
		}
		
		/// <summary>
		/// GRAPH_MIN_POWER and GRAPH_MIN_LEVEL form one floor: 10·log10(1e-12) is exactly -120.
		/// powerToLevels therefore maps every power below the threshold to the level the threshold
		/// itself would give. That includes the zero left in a column that no band reached.
		/// </summary>
		static double GRAPH_MIN_POWER = 1e-12;
		static double GRAPH_MIN_LEVEL = -120.0;
		
		/// <summary>
		/// Adds the linear power of each kept point into the column named by its X value. posX
		/// holds whole column indices stored as doubles, so the int cast is exact, and every index
		/// must lie inside powers. Calling this once per band sums the bands. For example, two
		/// bands each at -3 dB in one column add 0.501 + 0.501 = 1.002, which powerToLevels turns
		/// back into about +0.01 dB.
		/// </summary>
		private void accumulatePower(double[] powers, double[] posX, double[] posY)
		{
			int posVIndex	= 0;
			double posVY	= 0.0;
			
			double power = 0.0;
			for(int i = 0; i < posX.Length; i++)
			{
				posVIndex = (int)posX[i];
				posVY	= posY[i];

				power = toPower(posVY);
				// "+=" rather than "=" is what lets several bands share a column. powers must
				// therefore start at zero before the first band is added.
				powers[posVIndex] += power;
			}
		}
		
		/// <summary>
		/// Turns a level in dB into a power ratio, 10^(L/10). For example, 0 dB gives 1, -3 dB
		/// about 0.501 and -12 dB about 0.063.
		/// </summary>
		private double toPower(double level)
		{	
			double power = Math.Pow(10, level*0.1);
			
			return power;
		}
		
		/// <summary>
		/// Inverse of toPower, 10·log10(P). A power of 0 would give negative infinity, which is why
		/// powerToLevels checks the floor before calling it.
		/// </summary>
		private double toLevel(double power)
		{
			double level = 10.0*Math.Log10(power);
			
			return level;
		}
		
		/// <summary>
		/// Converts summed powers back to dB, column by column; level must be at least as long as
		/// power.
		/// </summary>
		private void powerToLevels(double[] power, double[] level)
		{
			for(int i = 0; i < power.Length; i++)
			{
				// Columns that no band reached keep a power of 0, so they take the -120 dB floor
				// instead of negative infinity.
				if(power[i] < GRAPH_MIN_POWER)
				{
					level[i] = GRAPH_MIN_LEVEL;
				}
				else
				{
					level[i] = toLevel(power[i]);
				}
			}
		}
		
		/// <summary>
		/// Builds every band curve for the node's type. In display mode (generateDataOnly false),
		/// each band's kept points go to the plotter, which is then refreshed; levels is not used
		/// and may be null. In data-only mode nothing is plotted: every band's kept points are
		/// summed as power into one array as long as freqs and written into levels as dB. The
		/// caller must then pass a levels array at least that long. A node type that matches none
		/// of the four branches leaves both the plotter and levels as they were.
		/// </summary>
		public void UpdateGraph(double[] freqs, double[] levels, bool generateDataOnly)
		{
			int	len					= freqs.Length;
			double[] powers 	 	= null;
			if(generateDataOnly)
			{
				// powers exists only in data-only mode; display mode never uses it.
				powers = new double[len];
			}
			// Two bands, each a single edge, so nothing is combined: a low-pass at the low
			// frequency and a high-pass at the high frequency.
			if(Node.TypeNumber == Crossover.TYPE_ACTIVE_2WAY)
			{
				FilterType lowType_		= (FilterType)Node[Crossover.PROP_LOW_TYPE];
				FilterType highType_	= (FilterType)Node[Crossover.PROP_HIGH_TYPE];
				// The property value is turned into text and parsed back into a double, whatever
				// numeric type the node holds it in.
				double lowFreq	= double.Parse(Node[Crossover.PROP_LOW_FREQ].ToString());
				double highFreq	= double.Parse(Node[Crossover.PROP_HIGH_FREQ].ToString());
				
				// The shoulder type chooses between CalculateGraph's low-pass and high-pass
				// numerators for the same filter family and slope.
				const SholderType lowSholderType 	= SholderType.LOWPASS;
				const SholderType highSholderType 	= SholderType.HIGHPASS;
			
				// Each call returns a new array with one dB value per entry of freqs, index for
				// index.
				double[] lowLevels		= CalculateGraph(lowType_, lowFreq, lowSholderType, freqs);
				double[] highLevels	 	= CalculateGraph(highType_, highFreq, highSholderType, freqs);
				
				ArrayList lowIndex		= new ArrayList();
				ArrayList highIndex		= new ArrayList();
				
				ArrayList lowValue		= new ArrayList();
				ArrayList highValue		= new ArrayList();
				
				// Keeps only the points above DISP_Y_MIN, recording each one's index. That index
				// becomes the point's X, so the X arrays hold column indices into freqs, not
				// frequencies in Hz.
				for(int i = 0; i < lowLevels.Length; i++)
				{
					if(lowLevels[i] > DISP_Y_MIN)
					{
						lowIndex.Add(i);
						lowValue.Add(lowLevels[i]);
					}
				}
				
				for(int i = 0; i < highLevels.Length; i++)
				{
					if(highLevels[i] > DISP_Y_MIN)
					{
						highIndex.Add(i);
						highValue.Add(highLevels[i]);
					}
				}
			
				// The lists are copied into arrays of exactly the kept count, because the plotter
				// and accumulatePower take double arrays in pairs of equal length.
				double[] lowX	= new double[lowIndex.Count];
				double[] lowY	= new double[lowIndex.Count];
				
				double[] highX	= new double[highIndex.Count];
				double[] highY	= new double[highIndex.Count];
				
				for(int i = 0; i < lowIndex.Count; i++)
				{
					// The ArrayList holds boxed ints, so each value must be unboxed as int and
					// then widened to double. Unboxing it straight as double would throw
					// InvalidCastException.
					lowX[i]	= (int)lowIndex[i];
					lowY[i]		= (double)lowValue[i];
				}
				
				for(int i = 0; i < highIndex.Count; i++)
				{
					highX[i]	= (int)highIndex[i];
					highY[i]	= (double)highValue[i];
				}
				
				// In data-only mode the two bands are summed as power. Where both curves sit near
				// -3 dB at a shared crossover point, the combined level comes out near 0 dB.
				if(generateDataOnly)
				{
					accumulatePower(powers, lowX, lowY);
					accumulatePower(powers, highX, highY);
					
					powerToLevels(powers, levels);
				}
				else
				{
					// Each band's X and Y arrays are replaced together so that every X stays
					// paired with its Y. Refresh then repaints with the new arrays.
					dataPlotter.XLData 	= lowX;
					dataPlotter.XHData 	= highX;

					dataPlotter.YLData 	= lowY;
					dataPlotter.YHData 	= highY;

					dataPlotter.Refresh();
				}
			}
			else if(Node.TypeNumber == Crossover.TYPE_MONO_CROSSOVER)
			{
				// Mono is one signal path with a high-pass edge and a low-pass edge, shown as a
				// single curve.
				FilterType highType_		= (FilterType)Node[Crossover.PROP_HIGH_TYPE];
				FilterType lowType_			= (FilterType)Node[Crossover.PROP_LOW_TYPE];
				double highFreq				= double.Parse(Node[Crossover.PROP_HIGH_FREQ].ToString());
				double lowFreq				= double.Parse(Node[Crossover.PROP_LOW_FREQ].ToString());
				
				const SholderType highSholderType 	= SholderType.HIGHPASS;
				const SholderType lowSholderType 	= SholderType.LOWPASS;
				
				// As in the other branches, each array is new, so adding one curve into the other
				// in place below changes no other data.
				double[] highLevels		= CalculateGraph(highType_, highFreq, highSholderType, freqs);
				double[] lowLevels	 	= CalculateGraph(lowType_, lowFreq, lowSholderType, freqs);
				
				ArrayList lowMid1Index		= new ArrayList();
				ArrayList lowMid1Value		= new ArrayList();
				
				//because monorail has 2 overlapped one curve, data should be added before plotting
				if(highFreq < lowFreq) 
				{
					// Adding the two dB curves multiplies their magnitudes, which is the response
					// of the two filters in series. For example, with the high-pass at 100 Hz and
					// the low-pass at 1 kHz, the sum stays near 0 dB between them and falls off on
					// both sides. Both branches store the same sum, high plus low; the comparison
					// only chooses which array receives it.
					for(int i = 0; i < highLevels.Length; i++)
					{
						highLevels[i] += lowLevels[i];
					}
				}
				else
				{
					for(int i = 0; i < lowLevels.Length; i++)
					{
						lowLevels[i] += highLevels[i];
					}
				}

				if(highFreq < lowFreq) 
				{
					// The kept points come from the array that received the sum, chosen by the
					// same comparison, so only the combined curve is kept.
					for(int i = 0; i < highLevels.Length; i++)
					{
						if(highLevels[i] > DISP_Y_MIN)
						{
							lowMid1Index.Add(i);
							lowMid1Value.Add(highLevels[i]);
						}
					}
				}
				else
				{
					for(int i = 0; i < lowLevels.Length; i++)
					{
						if(lowLevels[i] > DISP_Y_MIN)
						{
							lowMid1Index.Add(i);
							lowMid1Value.Add(lowLevels[i]);
						}
					}
				}

				double[] lowMid1X	= new double[lowMid1Index.Count];
				double[] lowMid1Y	= new double[lowMid1Index.Count];
			
				for(int i = 0; i < lowMid1Index.Count; i++)
				{	
					lowMid1X[i]	= (int)lowMid1Index[i];
					lowMid1Y[i]	= (double)lowMid1Value[i];
				}
				
				// In data-only mode the single combined curve is the whole result, so one
				// accumulatePower call is enough.
				if(generateDataOnly)
				{
					accumulatePower(powers, lowMid1X, lowMid1Y);
					
					powerToLevels(powers, levels);
				}
				else
				{
					// Only the M1 arrays are set in mono mode; the plotter's L, H and M2 arrays
					// are left as they were.
					dataPlotter.XM1Data 	= lowMid1X;
					dataPlotter.YM1Data 	= lowMid1Y;
					dataPlotter.Refresh();
				}
			}
			else if(Node.TypeNumber == Crossover.TYPE_ACTIVE_3WAY)
			{
				// 3-way: a low-pass low band, a high-pass high band, and one mid band. The mid
				// band is a high-pass at MID1_FREQ1 (MID1_TYPE1) combined with a low-pass at
				// MID1_FREQ2 (MID1_TYPE2).
				FilterType lowType_		= (FilterType)Node[Crossover.PROP_LOW_TYPE];
				FilterType mid1Type1	= (FilterType)Node[Crossover.PROP_MID1_TYPE1];
				FilterType mid1Type2	= (FilterType)Node[Crossover.PROP_MID1_TYPE2];
				FilterType highType_	= (FilterType)Node[Crossover.PROP_HIGH_TYPE];
				double lowFreq	= double.Parse(Node[Crossover.PROP_LOW_FREQ].ToString());
				double mid1Freq1	= double.Parse(Node[Crossover.PROP_MID1_FREQ1].ToString());
				double mid1Freq2	= double.Parse(Node[Crossover.PROP_MID1_FREQ2].ToString());
				double highFreq	= double.Parse(Node[Crossover.PROP_HIGH_FREQ].ToString());
				
				SholderType lowSholderType 	= SholderType.LOWPASS;
				SholderType mid1SholderType 	= SholderType.HIGHPASS;
				SholderType mid2SholderType 	= SholderType.LOWPASS;
				SholderType highSholderType 	= SholderType.HIGHPASS;
				
				double[] lowLevels		= CalculateGraph(lowType_, lowFreq, lowSholderType, freqs);
				// mid1Levels and mid2Levels are the two edges of the single mid band, not two
				// separate bands.
				double[] mid1Levels	 	= CalculateGraph(mid1Type1, mid1Freq1, mid1SholderType, freqs);
				double[] mid2Levels	 	= CalculateGraph(mid1Type2, mid1Freq2, mid2SholderType, freqs);
				double[] highLevels	 	= CalculateGraph(highType_, highFreq, highSholderType, freqs);
				
				ArrayList lowIndex		= new ArrayList();
				ArrayList lowMid1Index		= new ArrayList();
				ArrayList highIndex		= new ArrayList();
				
				ArrayList lowValue		= new ArrayList();
				ArrayList lowMid1Value		= new ArrayList();
				ArrayList highValue		= new ArrayList();
				
				//because monorail has 2 overlapped one curve, data should be added before plotting
				if(mid1Freq1 < mid1Freq2) 
				{
					// The mid band's edges are added in dB, as in the mono branch. With edges at
					// 100 Hz and 1 kHz (the designer's default values), the mid band passes the
					// range between them. Either branch gives the same sum in a different array.
					for(int i = 0; i < mid1Levels.Length; i++)
					{
						mid1Levels[i] += mid2Levels[i];
					}
				}
				else
				{
					for(int i = 0; i < mid2Levels.Length; i++)
					{
						mid2Levels[i] += mid1Levels[i];
					}
				}
				for(int i = 0; i < lowLevels.Length; i++)
				{
					if(lowLevels[i] > DISP_Y_MIN)
					{
						lowIndex.Add(i);
						lowValue.Add(lowLevels[i]);
					}
				}
				// Only the summed mid array is filtered, under the same comparison as the addition
				// above, so the mid band reaches the plotter as one curve.
				if(mid1Freq1 < mid1Freq2) 
				{
					for(int i = 0; i < mid1Levels.Length; i++)
					{
						if(mid1Levels[i] > DISP_Y_MIN)
						{
							lowMid1Index.Add(i);
							lowMid1Value.Add(mid1Levels[i]);
						}
					}
				}
				else
				{
					for(int i = 0; i < mid2Levels.Length; i++)
					{
						if(mid2Levels[i] > DISP_Y_MIN)
						{
							lowMid1Index.Add(i);
							lowMid1Value.Add(mid2Levels[i]);
						}
					}
				}

				for(int i = 0; i < highLevels.Length; i++)
				{
					if(highLevels[i] > DISP_Y_MIN)
					{
						highIndex.Add(i);
						highValue.Add(highLevels[i]);
					}
				}
			
				double[] lowX	= new double[lowIndex.Count];
				double[] lowY	= new double[lowIndex.Count];
			
				double[] lowMid1X	= new double[lowMid1Index.Count];
				double[] lowMid1Y	= new double[lowMid1Index.Count];
				
				double[] highX	= new double[highIndex.Count];
				double[] highY	= new double[highIndex.Count];
				
				for(int i = 0; i < lowIndex.Count; i++)
				{
					lowX[i]	= (int)lowIndex[i];
					lowY[i]		= (double)lowValue[i];
				}
				
				for(int i = 0; i < lowMid1Index.Count; i++)
				{	
					lowMid1X[i]	= (int)lowMid1Index[i];
					lowMid1Y[i]	= (double)lowMid1Value[i];
				}
				
				for(int i = 0; i < highIndex.Count; i++)
				{
					highX[i]	= (int)highIndex[i];
					highY[i]	= (double)highValue[i];
				}

				// In data-only mode the three bands are summed as power column by column, giving
				// the combined response of the whole crossover.
				if(generateDataOnly)
				{
					accumulatePower(powers, lowX, lowY);
					accumulatePower(powers, lowMid1X, lowMid1Y);
					accumulatePower(powers, highX, highY);
					
					powerToLevels(powers, levels);
				}
				else
				{
					// The 3-way mid band goes into the plotter's M1 arrays; M2 is left as it was.
					dataPlotter.XLData 	= lowX;
					dataPlotter.XM1Data 	= lowMid1X;
					dataPlotter.XHData 	= highX;

					dataPlotter.YLData 	= lowY;
					dataPlotter.YM1Data 	= lowMid1Y;
					dataPlotter.YHData 	= highY;
				
					dataPlotter.Refresh();
				}
			}
			else if(Node.TypeNumber == Crossover.TYPE_ACTIVE_4WAY)
			{
				// 4-way: like the 3-way, plus a second mid band built the same way from the MID2
				// properties.
				FilterType lowType_		= (FilterType)Node[Crossover.PROP_LOW_TYPE];
				FilterType mid1Type1	= (FilterType)Node[Crossover.PROP_MID1_TYPE1];
				FilterType mid1Type2	= (FilterType)Node[Crossover.PROP_MID1_TYPE2];
				FilterType mid2Type1 	= (FilterType)Node[Crossover.PROP_MID2_TYPE1];
				FilterType mid2Type2	= (FilterType)Node[Crossover.PROP_MID2_TYPE2];
				FilterType highType_	= (FilterType)Node[Crossover.PROP_HIGH_TYPE];
				double lowFreq	= double.Parse(Node[Crossover.PROP_LOW_FREQ].ToString());
				double mid1Freq1	= double.Parse(Node[Crossover.PROP_MID1_FREQ1].ToString());
				double mid1Freq2	= double.Parse(Node[Crossover.PROP_MID1_FREQ2].ToString());
				double mid2Freq1 	= double.Parse(Node[Crossover.PROP_MID2_FREQ1].ToString());
				double mid2Freq2	= double.Parse(Node[Crossover.PROP_MID2_FREQ2].ToString());
				double highFreq	= double.Parse(Node[Crossover.PROP_HIGH_FREQ].ToString());
				
				SholderType lowSholderType 		= SholderType.LOWPASS;
				// The first mid band pairs a high-pass at MID1_FREQ1 with a low-pass at
				// MID1_FREQ2. The second pairs a high-pass at MID2_FREQ1 with a low-pass at
				// MID2_FREQ2.
				SholderType midSholderType 		= SholderType.HIGHPASS;
				SholderType midSholderType2 		= SholderType.LOWPASS;
				SholderType highSholderType 	= SholderType.HIGHPASS;
				SholderType mid2SholderType		= SholderType.HIGHPASS;
				SholderType mid2SholderType2	= SholderType.LOWPASS;
				
				double[] lowLevels		= CalculateGraph(lowType_, lowFreq, lowSholderType, freqs);
				double[] mid1Levels	 	= CalculateGraph(mid1Type1, mid1Freq1, midSholderType, freqs);
				double[] mid2Levels	 	= CalculateGraph(mid1Type2, mid1Freq2, midSholderType2, freqs);
				double[] highLevels	 	= CalculateGraph(highType_, highFreq, highSholderType, freqs);
				// mid3Levels and mid4Levels are the high-pass and low-pass edges of the second mid
				// band.
				double[] mid3Levels	 	= CalculateGraph(mid2Type1, mid2Freq1, mid2SholderType, freqs);
				double[] mid4Levels	 	= CalculateGraph(mid2Type2, mid2Freq2, mid2SholderType2, freqs);
				
				ArrayList lowIndex		= new ArrayList();
				ArrayList mid1Index		= new ArrayList();
				ArrayList highIndex		= new ArrayList();
				ArrayList mid2Index		= new ArrayList();
				
				ArrayList lowValue		= new ArrayList();
				ArrayList mid1Value		= new ArrayList();
				ArrayList highValue		= new ArrayList();
				ArrayList mid2Value		= new ArrayList();
				
				//because monorail has 2 overlapped one curve, data should be added before plotting
				if(mid1Freq1 < mid1Freq2) 
				{
					for(int i = 0; i < mid1Levels.Length; i++)
					{
						mid1Levels[i] += mid2Levels[i];
					}
				}
				else
				{
					for(int i = 0; i < mid2Levels.Length; i++)
					{
						mid2Levels[i] += mid1Levels[i];
					}
				}
				// Combines the second mid band's edges the same way; the sum ends up in mid3Levels
				// or mid4Levels, depending on the comparison.
				if(mid2Freq1 < mid2Freq2) 
				{
					for(int i = 0; i < mid3Levels.Length; i++)
					{
						mid3Levels[i] += mid4Levels[i];
					}
				}
				else
				{
					for(int i = 0; i < mid4Levels.Length; i++)
					{
						mid4Levels[i] += mid3Levels[i];
					}
				}
				for(int i = 0; i < lowLevels.Length; i++)
				{
					if(lowLevels[i] > DISP_Y_MIN)
					{
						lowIndex.Add(i);
						lowValue.Add(lowLevels[i]);
					}
				}
				if(mid1Freq1 < mid1Freq2) 
				{
					for(int i = 0; i < mid1Levels.Length; i++)
					{
						if(mid1Levels[i] > DISP_Y_MIN)
						{
							mid1Index.Add(i);
							mid1Value.Add(mid1Levels[i]);
						}
					}
				}
				else
				{
					for(int i = 0; i < mid2Levels.Length; i++)
					{
						if(mid2Levels[i] > DISP_Y_MIN)
						{
							mid1Index.Add(i);
							mid1Value.Add(mid2Levels[i]);
						}
					}
				}
				// The second mid band's kept points go into mid2Index and mid2Value, which become
				// the plotter's M2 arrays.
				if(mid2Freq1 < mid2Freq2) 
				{
					for(int i = 0; i < mid3Levels.Length; i++)
					{
						if(mid3Levels[i] > DISP_Y_MIN)
						{
							mid2Index.Add(i);
							mid2Value.Add(mid3Levels[i]);
						}
					}
				}
				else
				{
					for(int i = 0; i < mid4Levels.Length; i++)
					{
						if(mid4Levels[i] > DISP_Y_MIN)
						{
							mid2Index.Add(i);
							mid2Value.Add(mid4Levels[i]);
						}
					}
				}
				for(int i = 0; i < highLevels.Length; i++)
				{
					if(highLevels[i] > DISP_Y_MIN)
					{
						highIndex.Add(i);
						highValue.Add(highLevels[i]);
					}
				}
			
				double[] lowX	= new double[lowIndex.Count];
				double[] lowY	= new double[lowIndex.Count];
			
				double[] mid1X	= new double[mid1Index.Count];
				double[] mid1Y	= new double[mid1Index.Count];
				
				double[] highX	= new double[highIndex.Count];
				double[] highY	= new double[highIndex.Count];
				
				double[] mid2X	= new double[mid2Index.Count];
				double[] mid2Y	= new double[mid2Index.Count];
				
				for(int i = 0; i < lowIndex.Count; i++)
				{
					lowX[i]	= (int)lowIndex[i];
					lowY[i]		= (double)lowValue[i];
				}
				
				for(int i = 0; i < mid1Index.Count; i++)
				{	
					mid1X[i]	= (int)mid1Index[i];
					mid1Y[i]	= (double)mid1Value[i];
				}
				
				for(int i = 0; i < highIndex.Count; i++)
				{
					highX[i]	= (int)highIndex[i];
					highY[i]	= (double)highValue[i];
				}
				
				
				for(int i = 0; i < mid2Index.Count; i++)
				{	
					mid2X[i]	= (int)mid2Index[i];
					mid2Y[i]	= (double)mid2Value[i];
				}
				
				// In data-only mode all four bands are summed as power. The order of the calls
				// does not matter, because each call only adds.
				if(generateDataOnly)
				{
					accumulatePower(powers, lowX, lowY);
					accumulatePower(powers, mid1X, mid1Y);
					accumulatePower(powers, mid2X, mid2Y);
					accumulatePower(powers, highX, highY);
					
					powerToLevels(powers, levels);
				}
				else
				{
					// All four X/Y pairs are replaced before the single Refresh, so the repaint
					// never mixes old and new bands.
					dataPlotter.XLData 	= lowX;
					dataPlotter.XM1Data 	= mid1X;
					dataPlotter.XM2Data 	= mid2X;
					dataPlotter.XHData 	= highX;
					
					dataPlotter.YLData 	= lowY;
					dataPlotter.YM1Data 	= mid1Y;
					dataPlotter.YM2Data 	= mid2Y;
					dataPlotter.YHData 	= highY;
				
					dataPlotter.Refresh();
				}
			}
		}
		
		/// <summary>The family of a filter type (the start of its name: Butterworth, Bessel, Linkwitz-Riley).</summary>
		private static FilterGroup GetFilterGroupOf(FilterType type)
		{
			// The test is on the enum member's name, so renaming a FilterType member can move it
			// to another family. A name matching neither prefix is treated as Butterworth.
			string name = type.ToString();
			if (name.StartsWith("Bessel"))
				return FilterGroup.BESSEL;
			if (name.StartsWith("LinkwitzRiley"))
				return FilterGroup.LINKWITZ_RILEY;
			return FilterGroup.BUTTER_WORTH;
		}

		/// <summary>The slope of a filter type (the dB per octave its name ends with: Bessel18 gives dB18).</summary>
		private static SlopeType GetSlopeTypeOf(FilterType type)
		{
			// Takes the digits at the end of the enum name and pads them to two places, so a name
			// ending in 6 gives dB06 and one ending in 24 gives dB24. A name with no trailing
			// digits makes int.Parse throw FormatException. A number with no SlopeType member of
			// that name makes Enum.Parse throw ArgumentException.
			int dB = int.Parse(System.Text.RegularExpressions.Regex.Match(type.ToString(), "[0-9]+$").Value);
			return (SlopeType)Enum.Parse(typeof(SlopeType), "dB" + dB.ToString("00"));
		}

		/// <summary>
		/// Returns the magnitude response in dB of one filter edge at every frequency in freqs. The
		/// design step sets the ai values (denominator) and am values (numerator) as coefficients
		/// of powers of z^-1. They are chosen by filter family, shoulder and slope, and expressed
		/// in x, the prewarped corner. The loop then evaluates both polynomials on the unit circle
		/// at each frequency. Corners under 300 Hz are designed one or two decades higher, and the
		/// result is shifted back along the columns at the end.
		/// </summary>
		private double[] CalculateGraph(FilterType fType, double freq, SholderType sholderType, double[] freqs)
		{
			int	len		= freqs.Length;

			double minFreq  = 20.0;
			double maxFreq  = 20000.0;
			double freqDiff	 = Math.Log10(maxFreq)-Math.Log10(minFreq);
			// Columns per decade on the plot. With 600 points over 20 Hz to 20 kHz (three decades)
			// it is 599 / 3 ≈ 199.67. The shift at the end uses it to move a curve one or two
			// decades to the left. This only lines up when freqs spans 20 Hz to 20 kHz evenly on a
			// log scale.
			double columnSpan = (len-1)/(freqDiff);
			
			// adjust low freq, otherwise freq including below 30hz will be aligned w freq below 20hz.
			double adjustFreq;
			// Corners under 300 Hz are designed one decade higher, and those under 30 Hz two
			// decades higher. For example, a 50 Hz corner is designed at 500 Hz, and its curve is
			// later moved back about 200 columns. Corners of 300 Hz and above are used unchanged.
			if(freq < 30) 
			{
				adjustFreq = freq * 100;
			}
			else if(freq < 300) 
			{
				adjustFreq = freq * 10;
			}
			else
			{
				adjustFreq = freq;
			}
			
			double[] db	= new double[len];
			
			// Fixed design rate. Both the prewarp in x1 and the omega of each evaluated frequency
			// use it, so the two must stay equal.
			double sampledRate = 48000;
		
			// Denominator coefficients for z^0 to z^-8. Only as many as the order needs are set;
			// the rest stay 0 and are never read, because the sums stop at the order.
			double ai0 = 0, ai1 = 0, ai2 = 0, ai3 = 0, ai4 = 0, ai5 = 0, ai6 = 0, ai7 = 0, ai8 = 0;
		    
		    // Numerator coefficients, on the same scheme as the denominator.
		    double am0 = 0, am1 = 0, am2 = 0, am3 = 0, am4 = 0, am5 = 0, am6 = 0, am7 = 0, am8 = 0;
		   
		    // Bilinear-transform prewarp, x1 = tan(π·fc/fs). x2 to x8 are its powers, so each
		    // polynomial can be written directly in x. Prewarping places the digital corner at
		    // adjustFreq itself.
		    double x1 = Math.Tan(Math.PI * adjustFreq / sampledRate);
		    double x2 = x1 * x1;
            double x3 = x1 * x2;
            double x4 = x2 * x2;
            double x5 = x2 * x3;
		    double x6 = x3 * x3;
		    double x7 = x3 * x4;
		    double x8 = x4 * x4;
		   
		    // The family and slope both come from the FilterType's enum name, through the two
		    // helpers above.
		    FilterGroup fGroup_ = GetFilterGroupOf(fType);
		    SlopeType slope_ = GetSlopeTypeOf(fType);
		   
		    switch(fGroup_)
		    {
		        // Butterworth: for each slope the low-pass and high-pass cases use the same
		        // denominator and differ only in the numerator.
		        case FilterGroup.BUTTER_WORTH:
		        {
		            switch(sholderType)
		            {
		                case SholderType.LOWPASS:
		                {
		                	switch(slope_)
		                    {
		                        // First order: the denominator is (1 + x) + (x - 1)z^-1 and the
		                        // numerator is x(1 + z^-1). At DC both sum to 2x, so the curve
		                        // starts at 0 dB.
		                        case SlopeType.dB06:
		                        {
		                            ai0 = 1 + x1;
		                            ai1 = -1 + x1;
		                            
		                            am0 = x1;
		                            am1 = x1;
		                        }
		                        	break;
		                        case SlopeType.dB12:
		                        {
		                            // Bilinear image of s² + √2·s + 1 over a numerator of x²(1 +
		                            // z^-1)². At DC the denominator sums to 4x², equal to the
		                            // numerator, giving 0 dB. At the corner frequency the curve
		                            // reads about -3 dB.
		                            ai0 = 1 + Math.Sqrt(2) * x1 + x2;
		                            ai1 = -2 + 2 * x2;
		                            ai2 = 1 - Math.Sqrt(2) * x1 + x2;
		                       
		                            am0 = x2;
		                            am1 = 2 * x2;
		                            am2 = x2;
		                        }
		                        	break;
		                        case SlopeType.dB18:
		                        {
		                            // Bilinear image of s³ + 2s² + 2s + 1. Its z^0 row, 1 + 2x +
		                            // 2x² + x³, comes from adding each term's contribution at z^0.
		                            ai0 = 1 + 2 * x1 + 2 * x2 + x3;
		                            ai1 = -3 - 2 * x1 + 2 * x2 + 3 * x3;
		                            ai2 = 3 - 2 * x1 - 2 * x2 + 3 * x3;
		                            ai3 = -1 + 2 * x1 - 2 * x2 + x3;
		                       
		                            am0 = x3;
		                            am1 = 3 * x3;
		                            am2 = 3 * x3;
		                            am3 = x3;
		                        }
		                        	break;
		                        // Fourth order, built from two second-order sections with damping
		                        // terms 2cos(π/8) and 2cos(3π/8). c11, c12 and c13 are the z^0,
		                        // z^-1 and z^-2 coefficients of the first section, and c21, c12
		                        // and c23 those of the second; the middle one, -2 + 2x², is the
		                        // same for both. ai0 to ai4 are the coefficients of their product,
		                        // for example ai2 = c11·c23 + c12·c12 + c13·c21.
		                        case SlopeType.dB24:
		                        {
		                            double c11 = 1 + 2 * x1 * Math.Cos(Math.PI/8) + x2;
		                            double c12 = - 2 + 2 * x2;
		                            double c13 = 1 - 2 * x1 * Math.Cos(Math.PI/8) + x2;
		                       
		                            double c21 = 1 + 2 * x1 * Math.Cos(3 * Math.PI/8) + x2;
		                            double c23 = 1 - 2 * x1 * Math.Cos(3 * Math.PI/8) + x2;
		                       
		                            ai0 = c11 * c21;
		                            ai1 = c12 * (c11 + c21);
		                            ai2 = c11 * c23 + c12 * c12 + c13 * c21;
		                            ai3 = c12 * (c13 + c23);
		                            ai4 = c13 * c23;
		                       
		                            // The numerator is x⁴(1 + z^-1)⁴, the binomial row 1, 4, 6, 4,
		                            // 1 scaled by x⁴.
		                            am0 = x4;
		                            am1 = 4 * x4;
		                            am2 = 6 * x4;
		                            am3 = 4 * x4;
		                            am4 = x4;
		                        }
		                        	break;
		                        case SlopeType.dB36:
		                        {
		                            //(*X-Over for type24db and 36db need special calculation methods*)
		                            double c11 = 1 + 2 * x1 * Math.Cos(Math.PI/12) + x2;
		                            // Three sections with damping terms 2cos(π/12), √2 (which
		                            // equals 2cos(3π/12)) and 2cos(5π/12), all sharing the middle
		                            // coefficient c12. ai0 to ai6 expand the product of the three
		                            // quadratics; for example, ai1 gathers the one c12 term from
		                            // each section.
		                            double c12 = - 2 + 2 * x2;
		                            double c13 = 1 - 2 * x1 * Math.Cos(Math.PI/12) + x2;
		                            double c21 = 1 + Math.Sqrt(2) * x1 + x2;
		                            double c23 = 1 - Math.Sqrt(2) * x1 + x2;
		                            double c31 = 1 + 2 * x1 * Math.Cos(5 * Math.PI/12) + x2;
		                            double c33 = 1 - 2 * x1 * Math.Cos(5 * Math.PI/12) + x2;
		                            
		                            ai0 = c11 * c21 * c31;
		                            ai1 = c12 * (c31 * (c11 + c21) + c11 * c21);
		                            ai2 = c31 * (c11 * c23 + c12 * c12 + c13 * c21) + c12 * c12 * (c11 + c21) + c11 * c21 * c33;
		                            ai3 = c12 * (c31 * (c13 + c23) + (c11 * c23 + c12 * c12 + c13 * c21) + c33 * (c11 + c21));
		                            ai4 = c13 * c23 * c31 + c12 * c12 * (c13 + c23) + c33 * (c11 * c23 + c12 * c12 + c13 * c21);
		                            ai5 = c12 * (c13 * c23 + c33 * (c13 + c23));
		                            ai6 = c13 * c23 * c33;
		                       
		                            // The numerator is x⁶(1 + z^-1)⁶, the binomial row 1, 6, 15,
		                            // 20, 15, 6, 1 scaled by x⁶.
		                            am0 = x6;
		                            am1 = 6 * x6;
		                            am2 = 15 * x6;
		                            am3 = 20 * x6;
		                            am4 = 15 * x6;
		                            am5 = 6 * x6;
		                            am6 = x6;
		                        }
		                        	break;
		                        case SlopeType.dB48:
		                        {
		                            // Four sections at odd multiples of π/16. The c terms multiply
		                            // the first pair into a quartic c1 to c5, and the d terms the
		                            // second pair into d1 to d5. ai0 to ai8 then convolve the two
		                            // quartics, with ai_k summing every c_i·d_j where i + j - 2 =
		                            // k.
		                            double c11 = 1 + 2 * x1 * Math.Cos(Math.PI/16) + x2;
		                            double c12 = - 2 + 2 * x2;
		                            double c13 = 1 - 2 * x1 * Math.Cos(Math.PI/16) + x2;
		                            double c21 = 1 + 2 * x1 * Math.Cos(3 * Math.PI/16) + x2;
		                            double c22 = - 2 + 2 * x2;
		                            double c23 = 1 - 2 * x1 * Math.Cos(3 * Math.PI/16) + x2;
		                            double c31 = 1 + 2 * x1 * Math.Cos(5 * Math.PI/16) + x2;
		                            double c32 = - 2 + 2 * x2;
		                            double c33 = 1 - 2 * x1 * Math.Cos(5 * Math.PI/16) + x2;
		                            double c41 = 1 + 2 * x1 * Math.Cos(7 * Math.PI/16) + x2;
		                            double c42 = - 2 + 2 * x2;
		                            double c43 = 1 - 2 * x1 * Math.Cos(7 * Math.PI/16) + x2;
		                       
		                            double c1 = c11 * c21;
		                            double c2 = c11 * c22 + c12 * c21;
		                            double c3 = c11 * c23 + c12 * c22 + c13 * c21;
		                            double c4 = c12 * c23 + c13 * c22;
		                            double c5 = c13 * c23;
		                       
		                            double d1 = c31 * c41;
		                            double d2 = c31 * c42 + c32 * c41;
		                            double d3 = c31 * c43 + c32 * c42 + c33 * c41;
		                            double d4 = c32 * c43 + c33 * c42;
		                            double d5 = c33 * c43;
		                       
		                            ai0 = c1 * d1;
		                            ai1 = c1 * d2 + c2 * d1;
		                            ai2 = c1 * d3 + c2 * d2 + c3 * d1;
		                            ai3 = c1 * d4 + c2 * d3 + c3 * d2 + c4 * d1;
		                            ai4 = c1 * d5 + c2 * d4 + c3 * d3 + c4 * d2 + c5 * d1;
		                            ai5 = c2 * d5 + c3 * d4 + c4 * d3 + c5 * d2;
		                            ai6 = c3 * d5 + c4 * d4 + c5 * d3;
		                            ai7 = c4 * d5 + c5 * d4;
		                            ai8 = c5 * d5;
		                       
		                            // The numerator is x⁸(1 + z^-1)⁸, the binomial row 1, 8, 28,
		                            // 56, 70, 56, 28, 8, 1 scaled by x⁸.
		                            am0 = x8;
		                            am1 = 8 * x8;
		                            am2 = 28 * x8;
		                            am3 = 56 * x8;
		                            am4 = 70 * x8;
		                            am5 = 56 * x8;
		                            am6 = 28 * x8;
		                            am7 = 8 * x8;
		                            am8 = x8;
		                        }
		                        	break;
		                    }
		                }
		                	break;
		                // High-pass edges keep the low-pass denominators and replace the numerator
		                // with (1 - z^-1)^n: the binomial row with alternating signs and no x
		                // factor. That numerator sums to 0 at DC, so the curve falls away toward
		                // low frequencies instead of starting at 0 dB.
		                case SholderType.HIGHPASS:
		                {
		                	switch(slope_)
		                    {
		                        case SlopeType.dB06:
		                        {
		                            ai0 = 1 + x1;
		                            ai1 = -1 + x1;
		                            
		                            am0 = 1;
		                            am1 = -1;
		                        }
		                        	break;
		                        case SlopeType.dB12:
		                        {
		                            ai0 = 1 + Math.Sqrt(2) * x1 + x2;
		                            ai1 = -2 + 2 * x2;
		                            ai2 = 1 - Math.Sqrt(2) * x1 + x2;
		                       
		                            am0 = 1;
		                            am1 = -2;
		                            am2 = 1;
		                        }
		                        	break;
		                        case SlopeType.dB18:
		                        {
		                            ai0 = 1 + 2 * x1 + 2 * x2 + x3;
		                            ai1 = -3 - 2 * x1 + 2 * x2 + 3 * x3;
		                            ai2 = 3 - 2 * x1 - 2 * x2 + 3 * x3;
		                            ai3 = -1 + 2 * x1 - 2 * x2 + x3;
		                       
		                            am0 = 1;
		                            am1 = -3;
		                            am2 = 3;
		                            am3 = -1;
		                        }
		                        	break;
		                        case SlopeType.dB24:
		                        {
		                            double c11 = 1 + 2 * x1 * Math.Cos(Math.PI/8) + x2;
		                            double c12 = - 2 + 2 * x2;
		                            double c13 = 1 - 2 * x1 * Math.Cos(Math.PI/8) + x2;
		                       
		                            double c21 = 1 + 2 * x1 * Math.Cos(3 * Math.PI/8) + x2;
		                            double c23 = 1 - 2 * x1 * Math.Cos(3 * Math.PI/8) + x2;
		                       
		                            ai0 = c11 * c21;
		                            ai1 = c12 * (c11 + c21);
		                            ai2 = c11 * c23 + c12 * c12 + c13 * c21;
		                            ai3 = c12 * (c13 + c23);
		                            ai4 = c13 * c23;
		                       
		                            am0 = 1;
		                            am1 = -4;
		                            am2 = 6;
		                            am3 = -4;
		                            am4 = 1;
		                        }
		                        	break;
		                        case SlopeType.dB36:
		                        {
		                            //(*X-Over for type24db and 36db need special calculation methods*)
		                            double c11 = 1 + 2 * x1 * Math.Cos(Math.PI/12) + x2;
		                            double c12 = - 2 + 2 * x2;
		                            double c13 = 1 - 2 * x1 * Math.Cos(Math.PI/12) + x2;
		                            double c21 = 1 + Math.Sqrt(2) * x1 + x2;
		                            double c23 = 1 - Math.Sqrt(2) * x1 + x2;
		                            double c31 = 1 + 2 * x1 * Math.Cos(5 * Math.PI/12) + x2;
		                            double c33 = 1 - 2 * x1 * Math.Cos(5 * Math.PI/12) + x2;
		                       
		                            ai0 = c11 * c21 * c31;
		                            ai1 = c12 * (c31 * (c11 + c21) + c11 * c21);
		                            ai2 = c31 * (c11 * c23 + c12 * c12 + c13 * c21) + c12 * c12 * (c11 + c21) + c11 * c21 * c33;
		                            ai3 = c12 * (c31 * (c13 + c23) + (c11 * c23 + c12 * c12 + c13 * c21) + c33 * (c11 + c21));
		                            ai4 = c13 * c23 * c31 + c12 * c12 * (c13 + c23) + c33 * (c11 * c23 + c12 * c12 + c13 * c21);
		                            ai5 = c12 * (c13 * c23 + c33 * (c13 + c23));
		                            ai6 = c13 * c23 * c33;
		                       
		                            am0 = 1;
		                            am1 = -6;
		                            am2 = 15;
		                            am3 = -20;
		                            am4 = 15;
		                            am5 = -6;
		                            am6 = 1;
		                        }
		                        	break;
		                        case SlopeType.dB48:
		                        {
		                            double c11 = 1 + 2 * x1 * Math.Cos(Math.PI/16) + x2;
		                            double c12 = - 2 + 2 * x2;
		                            double c13 = 1 - 2 * x1 * Math.Cos(Math.PI/16) + x2;
		                            double c21 = 1 + 2 * x1 * Math.Cos(3 * Math.PI/16) + x2;
		                            double c22 = - 2 + 2 * x2;
		                            double c23 = 1 - 2 * x1 * Math.Cos(3 * Math.PI/16) + x2;
		                            double c31 = 1 + 2 * x1 * Math.Cos(5 * Math.PI/16) + x2;
		                            double c32 = - 2 + 2 * x2;
		                            double c33 = 1 - 2 * x1 * Math.Cos(5 * Math.PI/16) + x2;
		                            double c41 = 1 + 2 * x1 * Math.Cos(7 * Math.PI/16) + x2;
		                            double c42 = - 2 + 2 * x2;
		                            double c43 = 1 - 2 * x1 * Math.Cos(7 * Math.PI/16) + x2;
		                       
		                            double c1 = c11 * c21;
		                            double c2 = c11 * c22 + c12 * c21;
		                            double c3 = c11 * c23 + c12 * c22 + c13 * c21;
		                            double c4 = c12 * c23 + c13 * c22;
		                            double c5 = c13 * c23;
		                       
		                            double d1 = c31 * c41;
		                            double d2 = c31 * c42 + c32 * c41;
		                            double d3 = c31 * c43 + c32 * c42 + c33 * c41;
		                            double d4 = c32 * c43 + c33 * c42;
		                            double d5 = c33 * c43;
		                       
		                            ai0 = c1 * d1;
		                            ai1 = c1 * d2 + c2 * d1;
		                            ai2 = c1 * d3 + c2 * d2 + c3 * d1;
		                            ai3 = c1 * d4 + c2 * d3 + c3 * d2 + c4 * d1;
		                            ai4 = c1 * d5 + c2 * d4 + c3 * d3 + c4 * d2 + c5 * d1;
		                            ai5 = c2 * d5 + c3 * d4 + c4 * d3 + c5 * d2;
		                            ai6 = c3 * d5 + c4 * d4 + c5 * d3;
		                            ai7 = c4 * d5 + c5 * d4;
		                            ai8 = c5 * d5;
		                       
		                            am0 = 1;
		                            am1 = -8;
		                            am2 = 28;
		                            am3 = -56;
		                            am4 = 70;
		                            am5 = -56;
		                            am6 = 28;
		                            am7 = -8;
		                            am8 = 1;
		                        }
		                        	break;
		                    }
		                }
		                break;
		            }
		        }
		        break;
		        // Bessel: each denominator is written out directly as polynomials in x with fixed
		        // decimal constants. The numerators follow the same x^n(1 + z^-1)^n and (1 -
		        // z^-1)^n pattern as Butterworth.
		        case FilterGroup.BESSEL:
		        {
		            switch(sholderType)
		            {
		                case SholderType.LOWPASS:
		                {
		                	switch(slope_)
		                    {
		                        case SlopeType.dB12:
		                        {
		                            // Bilinear image of s² + √3·s + 1, the same form as the
		                            // Butterworth 12 dB case with √3 in place of √2.
		                            ai0 = 1 + Math.Sqrt(3)*x1 + 1*x2;
		                       		ai1 = -2 + (0)*x1 + 2*x2;
		                       		ai2 = 1 - Math.Sqrt(3)*x1 + 1*x2;
		                       
		                       		am0 = 1*x2;
		                       		am1 = 2*x2;
		                       		am2 = 1*x2;
		                        }
		                        	break;
		                        case SlopeType.dB18:
		                        {
		                        	// For 18 dB and above, the rows are expanded in full and carry
		                        	// explicit zero terms, so the rows for each slope can be
		                        	// compared term by term.
		                        	ai0 = 1.018 + 2.463*x1 + 2.481*x2 + 1*x3;
		                       		ai1 = -3.054 - 2.463*x1 + 2.481*x2 + 3*x3;
		                       		ai2 = 3.054 - 2.463*x1 - 2.481*x2 + 3*x3;
		                       		ai3 = -1.018 + 2.463*x1 - 2.481*x2 + 1*x3;
		                       		
		                       		am0 = 1*x3;
		                       		am1 = 3*x3;
		                       		am2 = 3*x3;
		                       		am3 = 1*x3;
		                        }
		                        	break;
		                        case SlopeType.dB24:
		                        {
		                       		ai0 = 1.05 + 3.24*x1 + 4.5*x2 + 3.24*x3 + 1*x4;
		                       		ai1 = -4.2 - 6.48*x1 + 0*x2 + 6.48*x3 + 4*x4;
		                       		ai2 = 6.3 + 0*x1 - 9*x2 + 0*x3 + 6*x4;
		                       		ai3 = -4.2 + 6.48*x1 - 0*x2 - 6.48*x3 + 4*x4;
		                       		ai4 = 1.05 - 3.24*x1 + 4.5*x2 - 3.24*x3 + 1*x4;
		                       
		                       		am0 = 1*x4;
		                       		am1 = 4*x4;
		                       		am2 = 6*x4;
		                       		am3 = 4*x4;
		                       		am4 = 1*x4;
		                        	
		                        }
		                        	break;
		                        case SlopeType.dB36:
		                        {
		                        	ai0 = 1.141153 + 5.01805*x1 + 10.507682*x2 + 13.201709999999999*x3 + 10.36653*x4 + 4.775601*x5 + 1*x6;
		                       		ai1 = -6.846918000000001 - 20.0722*x1 - 21.015364*x2 + 0*x3 + 20.73306*x4 + 19.102404*x5 + 6*x6;
		                       		ai2 = 17.117295 + 25.09025*x1 - 10.507682*x2 - 39.60513*x3 - 10.36653*x4 + 23.878005*x5 + 15*x6;
		                       		ai3 = -22.82306 + 0*x1 + 42.030728*x2 + 0*x3 - 41.46612*x4 + 0*x5 + 20*x6;
		                       		ai4 = 17.117295 - 25.09025*x1 - 10.507682*x2 + 39.60513*x3 - 10.36653*x4 - 23.878005*x5 + 15*x6;
		                       		ai5 = -6.846918000000001 + 20.0722*x1 - 21.015364*x2 + 0*x3 + 20.73306*x4 - 19.102404*x5 + 6*x6;
		                       		ai6 = 1.141153 - 5.01805*x1 + 10.507682*x2 - 13.201709999999999*x3 + 10.36653*x4 - 4.775601*x5 + 1*x6;
		                       
		                       		am0 = 1*x6;
		                       		am1 = 6*x6;
		                       		am2 = 15*x6;
		                       		am3 = 20*x6;
		                       		am4 = 15*x6;
		                       		am5 = 6*x6;
		                       		am6 = 1*x6;
		                        }
		                        	break;
		                        case SlopeType.dB48:
		                        {
		                        	ai0 = 1.262679363 + 7.187478522*x1 + 19.888204876*x2 + 34.591488213000005*x3 + 41.021495276*x4 + 33.728405224*x5 + 18.665723485*x6 + 6.324395536*x7 + 1*x8;
		                       		ai1 = -10.101434904 - 43.124871132*x1 - 79.552819504*x2 - 69.182976426*x3 + 0*x4 + 67.456810448*x5 + 74.66289394*x6 + 37.946373216*x7 + 8*x8;
		                       		ai2 = 35.355022164 + 100.62469930800001*x1 + 79.552819504*x2 - 69.182976426*x3 - 164.085981104*x4 - 67.456810448*x5 + 74.66289394*x6 + 88.541537504*x7 + 28*x8;
		                       		ai3 = -70.710044328 - 100.62469930800001*x1 + 79.552819504*x2 + 207.548929278*x3 + 0*x4 - 202.370431344*x5 - 74.66289394*x6 + 88.541537504*x7 + 56*x8;
		                       		ai4 = 88.387555410 + 0*x1 - 198.88204876*x2 + 0*x3 + 246.128971656*x4 + 0*x5 - 186.65723485*x6 + 0*x7 + 70*x8;
		                       		ai5 = -70.710044328 + 100.624699308*x1 + 79.552819504*x2 - 207.548929278*x3 + 0*x4 + 202.370431344*x5 - 74.66289394*x6 - 88.541537504*x7 + 56*x8;
		                       		ai6 = 35.355022164 - 100.624699308*x1 + 79.552819504*x2 + 69.182976426*x3 - 164.085981104*x4 + 67.456810448*x5 + 74.66289394*x6 - 88.541537504*x7 + 28*x8;
		                       		ai7 = -10.101434904 + 43.124871132*x1 - 79.552819504*x2 + 69.182976426*x3 + 0*x4 - 67.456810448*x5 + 74.66289394*x6 - 37.946373216*x7 + 8*x8;
		                       		ai8 = 1.262679363 - 7.187478522*x1 + 19.888204876*x2 - 34.591488213000005*x3 + 41.021495276*x4 - 33.728405224*x5 + 18.665723485*x6 - 6.324395536*x7 + 1*x8;
		                       
		                       		am0 = 1*x8;
		                       		am1 = 8*x8;
		                       		am2 = 28*x8;
		                       		am3 = 56*x8;
		                       		am4 = 70*x8;
		                       		am5 = 56*x8;
		                       		am6 = 28*x8;
		                       		am7 = 8*x8;
		                       		am8 = 1*x8;
		                       	}
		                        break;
		                    }
		                }
		                	break;
		                case SholderType.HIGHPASS:
		                {
		                	switch(slope_)
		                    {
		                        case SlopeType.dB12:
		                        {
		                        	// The 12 dB high-pass denominator is the same as the low-pass
		                        	// one.
		                        	ai0 = 1 + Math.Sqrt(3)*x1 + 1*x2;
      					            ai1 = -2 + (0)*x1 + 2*x2;
      					            ai2 = 1 - Math.Sqrt(3)*x1 + 1*x2;
      					            
      					            am0 = 1;
      					            am1 = -2;
      					            am2 = 1;
		    				    }
		                        break;
		                        case SlopeType.dB18:
		                        {
		                        	// For 18, 24, 36 and 48 dB, the high-pass denominators use the
		                        	// same constants as the matching low-pass ones, in reverse
		                        	// order of the powers of x.
		                        	ai0 = 1 + 2.481*x1 + 2.463*x2 + 1.018*x3;
      					            ai1 = -3 - 2.481*x1 + 2.463*x2 + 3.054*x3;
      					            ai2 = 3 - 2.481*x1 - 2.463*x2 + 3.054*x3;
      					            ai3 = -1 + 2.481*x1 - 2.463*x2 + 1.018*x3;
      					            
      					            am0 = 1;
      					            am1 = -3;
      					            am2 = 3;
      					            am3 = -1;
		    				    }
		                        	break;
		                        case SlopeType.dB24:
		                        {
		                        	ai0 = 1 + 3.24*x1 + 4.5*x2 + 3.24*x3 + 1.05*x4;
      					            ai1 = -4 - 6.48*x1 + 0*x2 + 6.48*x3 + 4.2*x4;
      					            ai2 = 6 + 0*x1 - 9*x2 + 0*x3 + 6.3*x4;
      					            ai3 = -4 + 6.48*x1 - 0*x2 - 6.48*x3 + 4.2*x4;
      					            ai4 = 1 - 3.24*x1 + 4.5*x2 - 3.24*x3 + 1.05*x4;
      					            
      					            am0 = 1;
      					            am1 = -4;
      					            am2 = 6;
      					            am3 = -4;
      					            am4 = 1;
		    				    }
		                        	break;
		                        case SlopeType.dB36:
		                        {
		                        	ai0 = 1 + 4.775601*x1 + 10.36653*x2 + 13.201709999999999*x3 + 10.507682*x4 + 5.01805*x5 + 1.141153*x6;
      					            ai1 = -6 - 19.102404*x1 - 20.73306*x2 + 0*x3 + 21.015364*x4 + 20.0722*x5 + 6.846918000000001*x6;
      					            ai2 = 15 + 23.878005*x1 - 10.36653*x2 - 39.60513*x3 - 10.507682*x4 + 25.09025*x5 + 17.117295*x6;
      					            ai3 = -20 + 0*x1 + 41.46612*x2 + 0*x3 - 42.030728*x4 + 0*x5 + 22.82306*x6;
      					            ai4 = 15 - 23.878005*x1 - 10.36653*x2 + 39.60513*x3 - 10.507682*x4 - 25.09025*x5 + 17.117295*x6;
      					            ai5 = -6 + 19.102404*x1 - 20.73306*x2 + 0*x3 + 21.015364*x4 - 20.0722*x5 + 6.846918000000001*x6;
      					            ai6 = 1 - 4.775601*x1 + 10.36653*x2 - 13.201709999999999*x3 + 10.507682*x4 - 5.01805*x5 + 1.141153*x6;
      					            
      					            am0 = 1;
      					            am1 = -6;
      					            am2 = 15;
      					            am3 = -20;
      					            am4 = 15;
      					            am5 = -6;
      					            am6 = 1;
		    				    }
		                        	break;
		                        case SlopeType.dB48:
		                        {
		                        	ai0 = 1 + 6.324395536*x1 + 18.665723485*x2 + 33.728405224*x3 + 41.021495276*x4 + 34.591488213000005*x5 + 19.888204876*x6 + 7.187478522*x7 + 1.262679363*x8;
			                        ai1 = -8 - 37.946373216*x1 - 74.66289394*x2 - 67.456810448*x3 + 0*x4 + 69.182976426*x5 + 79.552819504*x6 + 43.124871132*x7 + 10.101434904*x8;
			                        ai2 = 28 + 88.541537504*x1 + 74.66289394*x2 - 67.456810448*x3 - 164.085981104*x4 - 69.182976426*x5 + 79.552819504*x6 + 100.624699308*x7 + 35.355022164*x8;
			                        ai3 = -56 - 88.541537504*x1 + 74.66289394*x2 + 202.370431344*x3 + 0*x4 - 207.548929278*x5 - 79.552819504*x6 + 100.624699308*x7 + 70.710044328*x8;
			                        ai4 = 70 + 0*x1 - 186.65723485*x2 + 0*x3 + 246.128971656*x4 + 0*x5 - 198.88204876*x6 + 0*x7 + 88.387555410*x8;
			                        ai5 = -56 + 88.541537504*x1 + 74.66289394*x2 - 202.370431344*x3 + 0*x4 + 207.548929278*x5 - 79.552819504*x6 - 100.624699308*x7 + 70.710044328*x8;
			                        ai6 = 28 - 88.541537504*x1 + 74.66289394*x2 + 67.456810448*x3 - 164.085981104*x4 + 69.182976426*x5 + 79.552819504*x6 - 100.624699308*x7 + 35.355022164*x8;
			                        ai7 = -8 + 37.946373216*x1 - 74.66289394*x2 + 67.456810448*x3 + 0*x4 - 69.182976426*x5 + 79.552819504*x6 - 43.124871132*x7 + 10.101434904*x8;
			                        ai8 = 1 - 6.324395536*x1 + 18.665723485*x2 - 33.728405224*x3 + 41.021495276*x4 - 34.591488213000005*x5 + 19.888204876*x6 - 7.187478522*x7 + 1.262679363*x8;
      					            
		                        	am0 = 1;
		                       		am1 = -8;
		                       		am2 = 28;
		                       		am3 = -56;
		                       		am4 = 70;
		                       		am5 = -56;
		                       		am6 = 28;
		                       		am7 = -8;
		                       		am8 = 1;
		                        }
		                        	break;
		                    }
		                }
		                break;
		            }
		        }
		        break;
		        // Linkwitz-Riley: each denominator is the square of the Butterworth one for half
		        // the slope. For 12 dB it is (1 + x)² = 1 + 2x + x². For 24 dB, (1 + √2x + x²)² =
		        // 1 + 2√2x + 4x² + 2√2x³ + x⁴. For 36 dB, (1 + 2x + 2x² + x³)² gives the row 1, 4,
		        // 8, 10, 8, 4, 1 of ai0. Because of the squaring, each edge reads about -6 dB at
		        // its corner rather than -3 dB.
		        case FilterGroup.LINKWITZ_RILEY:
		        {
		            switch(sholderType)
		            {
		                case SholderType.LOWPASS:
		                {
		                	switch(slope_)
		                    {
		                        case SlopeType.dB12:
		                        {
		                        	ai0 = 1 + (2)*x1 + 1*x2;
		                       		ai1 = -2 + (0)*x1 + 2*x2;
		                       		ai2 = 1 - (2)*x1 + 1*x2;
		                       
		                       		am0 = 1*x2;
		                       		am1 = 2*x2;
		                       		am2 = 1*x2;
		                        }
		                        	break;
		                        case SlopeType.dB24:
		                        {
		                        	ai0 = 1 + (2*Math.Sqrt(2))*x1 + 4*x2 + (2*Math.Sqrt(2))*x3 + 1*x4;
		                       		ai1 = -4 + (-4*Math.Sqrt(2))*x1 + 0*x2 + (4*Math.Sqrt(2))*x3 + 4*x4;
		                       		ai2 = 6 + (0*Math.Sqrt(2))*x1 - 8*x2 + (0*Math.Sqrt(2))*x3 + 6*x4;
		                       		ai3 = -4 + (4*Math.Sqrt(2))*x1 + 0*x2 + (-4*Math.Sqrt(2))*x3 + 4*x4;
		                       		ai4 = 1 - (2*Math.Sqrt(2))*x1 + 4*x2 + (-2*Math.Sqrt(2))*x3 + 1*x4;
		                       
		                       		am0 = 1*x4;
		                       		am1 = 4*x4;
		                       		am2 = 6*x4;
		                       		am3 = 4*x4;
		                       		am4 = 1*x4;
		                        }
		                        	break;
		                        case SlopeType.dB36:
		                        {
		                        	ai0 = 1 + 4*x1 + 8*x2 + 10*x3 + 8*x4 + 4*x5 + 1*x6;
		                       		ai1 = -6 + -16*x1 - 16*x2 + 0*x3 + 16*x4 + 16*x5 + 6*x6;
		                       		ai2 = 15 + 20*x1 - 8*x2 + -30*x3 + -8*x4 + 20*x5 + 15*x6;
		                       		ai3 = -20 + 0*x1 + 32*x2 + 0*x3 + -32*x4 + 0*x5 + 20*x6;
		                       		ai4 = 15 + -20*x1 - 8*x2 + 30*x3 + -8*x4 + -20*x5 + 15*x6;
		                       		ai5 = -6 + 16*x1 - 16*x2 + 0*x3 + 16*x4 + -16*x5 + 6*x6;
		                       		ai6 = 1 - 4*x1 + 8*x2 - 10*x3 + 8*x4 - 4*x5 + 1*x6;
		                       
		                       		am0 = 1*x6;
		                       		am1 = 6*x6;
		                       		am2 = 15*x6;
		                       		am3 = 20*x6;
		                       		am4 = 15*x6;
		                       		am5 = 6*x6;
		                       		am6 = 1*x6;
		                        }
		                        	break;
		                        case SlopeType.dB48:
		                        {
		                        	// Squares each section of the Butterworth 24 dB design. c11 to
		                        	// c15 are the five coefficients of the first section squared,
		                        	// for example (1 + 2·wc·x + x²)² at z^0 is 1 + 4wc·x + (2 +
		                        	// 4wc²)x² + 4wc·x³ + x⁴. c21 to c25 do the same with wc2. ai0
		                        	// to ai8 convolve the two quartics.
		                        	double wc 	= Math.Cos(Math.PI/8);
		                            double wc2 	= Math.Cos(3 * Math.PI/8);
		                       
		                            double c11 = 1 + 4 * wc * x1 + (2 + 4 * wc * wc) * x2 + 4 * wc * x3 + x4;
		                            double c12 = -4 - 8 * wc * x1 + 0 * x2 + 8 * wc * x3 + 4 * x4;
		                            double c13 = 6 + (-4 - 8 * wc * wc) * x2 + 6 * x4;
		                            double c14 = -4 + 8 * wc * x1 + 0 * x2 + -8 * wc * x3 + 4 * x4;
		                            double c15 = 1 - 4 * wc * x1 + (2 + 4 * wc * wc) * x2 + -4 * wc * x3 + x4;
		                       
		                            double c21 = 1 + 4 * wc2 * x1 + (2 + 4 * wc2 * wc2) * x2 + 4 * wc2 * x3 + x4;
		                            double c22 = -4 + -8 * wc2 * x1 + 0 * x2 + 8 * wc2 * x3 + 4 * x4;
		                            double c23 = 6 + (-4 - 8 * wc2 * wc2) * x2 + 6 * x4;
		                            double c24 = -4 + 8 * wc2 * x1 + 0 * x2 + -8 * wc2 * x3 + 4 * x4;
		                            double c25 = 1 - 4 * wc2 * x1 + (2 + 4 * wc2 * wc2) * x2 + -4 * wc2 * x3 + x4;
		                       
		                            ai0 = c11 * c21;
		                            ai1 = c11 * c22 + c12 * c21;
		                            ai2 = c11 * c23 + c12 * c22 + c13 * c21;
		                            ai3 = c11 * c24 + c12 * c23 + c13 * c22 + c14 * c21;
		                            ai4 = c11 * c25 + c12 * c24 + c13 * c23 + c14 * c22 + c15 * c21;
		                            ai5 = c12 * c25 + c13 * c24 + c14 * c23 + c15 * c22;
		                            ai6 = c13 * c25 + c14 * c24 + c15 * c23;
		                            ai7 = c14 * c25 + c15 * c24;
		                            ai8 = c15 * c25;
		                       
		                            // The numerator is the same x⁸(1 + z^-1)⁸ row as the
		                            // Butterworth 48 dB case.
		                            am0 = 1*x8;
		                       		am1 = 8*x8;
		                       		am2 = 28*x8;
		                       		am3 = 56*x8;
		                       		am4 = 70*x8;
		                       		am5 = 56*x8;
		                       		am6 = 28*x8;
		                       		am7 = 8*x8;
		                       		am8 = 1*x8;
		                        }
		                        	break;
		                    }
		                }
		                	break;
		                case SholderType.HIGHPASS:
		                {
		                	switch(slope_)
		                    {
		                        case SlopeType.dB12:
		                        {
		                        	ai0 = 1 + (2)*x1 + 1*x2;
		                       		ai1 = -2 + (0)*x1 + 2*x2;
		                       		ai2 = 1 - (2)*x1 + 1*x2;
		                       
		                       		am0 = 1;
		                       		am1 = -2;
		                       		am2 = 1;
		                        }
		                        	break;
		                        case SlopeType.dB24:
		                        {
		                       		ai0 = 1 + (2*Math.Sqrt(2))*x1 + 4*x2 + (2*Math.Sqrt(2))*x3 + 1*x4;
		                       		ai1 = -4 + (-4*Math.Sqrt(2))*x1 + 0*x2 + (4*Math.Sqrt(2))*x3 + 4*x4;
		                       		ai2 = 6 + (0*Math.Sqrt(2))*x1 + -8*x2 + (0*Math.Sqrt(2))*x3 + 6*x4;
		                       		ai3 = -4 + (4*Math.Sqrt(2))*x1 + 0*x2 + (-4*Math.Sqrt(2))*x3 + 4*x4;
		                       		ai4 = 1 + (-2*Math.Sqrt(2))*x1 + 4*x2 + (-2*Math.Sqrt(2))*x3 + 1*x4;
		                       
      					            am0 = 1;
      					            am1 = -4;
      					            am2 = 6;
      					            am3 = -4;
      					            am4 = 1;
		    				    }
		                        	break;
		                        case SlopeType.dB36:
		                        {
		                        	ai0 = 1 + 4*x1 + 8*x2 + 10*x3 + 8*x4 + 4*x5 + 1*x6;
      					            ai1 = -6 + -16*x1 - 16*x2 + 0*x3 + 16*x4 + 16*x5 + 6*x6;
      					            ai2 = 15 + 20*x1 - 8*x2 - 30*x3 - 8*x4 + 20*x5 + 15*x6;
      					            ai3 = -20 + 0*x1 + 32*x2 + 0*x3 - 32*x4 + 0*x5 + 20*x6;
      					            ai4 = 15 + -20*x1 - 8*x2 + 30*x3 - 8*x4 + -20*x5 + 15*x6;
      					            ai5 = -6 + 16*x1 - 16*x2 + 0*x3 + 16*x4 - 16*x5 + 6*x6;
      					            ai6 = 1 - 4*x1 + 8*x2 - 10*x3 + 8*x4 - 4*x5 + 1*x6;
      					            
      					            am0 = 1;
      					            am1 = -6;
      					            am2 = 15;
      					            am3 = -20;
      					            am4 = 15;
      					            am5 = -6;
      					            am6 = 1;
		    				    }
		                        	break;
		                        case SlopeType.dB48:
		                        {
		                        	double wc 	= Math.Cos(Math.PI/8);
		                            double wc2 	= Math.Cos(3 * Math.PI/8);
		                       
		                            double c11 = 1 + 4 * wc * x1 + (2 + 4 * wc * wc) * x2 + 4 * wc * x3 + x4;
		                            double c12 = -4 - 8 * wc * x1 + 0 * x2 + 8 * wc * x3 + 4 * x4;
		                            double c13 = 6 + (-4 - 8 * wc * wc) * x2 + 6 * x4;
		                            double c14 = -4 + 8 * wc * x1 + 0 * x2 + -8 * wc * x3 + 4 * x4;
		                            double c15 = 1 - 4 * wc * x1 + (2 + 4 * wc * wc) * x2 + -4 * wc * x3 + x4;
		                       
		                            double c21 = 1 + 4 * wc2 * x1 + (2 + 4 * wc2 * wc2) * x2 + 4 * wc2 * x3 + x4;
		                            double c22 = -4 + -8 * wc2 * x1 + 0 * x2 + 8 * wc2 * x3 + 4 * x4;
		                            double c23 = 6 + (-4 - 8 * wc2 * wc2) * x2 + 6 * x4;
		                            double c24 = -4 + 8 * wc2 * x1 + 0 * x2 + -8 * wc2 * x3 + 4 * x4;
		                            double c25 = 1 - 4 * wc2 * x1 + (2 + 4 * wc2 * wc2) * x2 + -4 * wc2 * x3 + x4;
		                       
		                            ai0 = c11 * c21;
		                            ai1 = c11 * c22 + c12 * c21;
		                            ai2 = c11 * c23 + c12 * c22 + c13 * c21;
		                            ai3 = c11 * c24 + c12 * c23 + c13 * c22 + c14 * c21;
		                            ai4 = c11 * c25 + c12 * c24 + c13 * c23 + c14 * c22 + c15 * c21;
		                            ai5 = c12 * c25 + c13 * c24 + c14 * c23 + c15 * c22;
		                            ai6 = c13 * c25 + c14 * c24 + c15 * c23;
		                            ai7 = c14 * c25 + c15 * c24;
		                            ai8 = c15 * c25;
		                       
		                            am0 = 1;
		                       		am1 = -8;
		                       		am2 = 28;
		                       		am3 = -56;
		                       		am4 = 70;
		                       		am5 = -56;
		                       		am6 = 28;
		                       		am7 = -8;
		                       		am8 = 1;
		                        }
		                        	break;
		                    }
		                }
		                break;
		            }
		        }
		        break;
		    }
		   
			// omega is the frequency in radians per sample; for example, 1 kHz gives 2π·1000/48000
			// ≈ 0.131. The sums below evaluate each polynomial as Σ a_k·(cos kω + j·sin kω). That
			// is the conjugate of the value at z = e^{jω}, which leaves the magnitude unchanged,
			// and only the magnitude is kept.
			for(int freqIndex = 0; freqIndex < len; freqIndex++)
			{

		        double omega 	= (2 * Math.PI * freqs[freqIndex]/sampledRate);
		        double cosOm 	= Math.Cos(omega);
		        double cos2Om 	= Math.Cos(2 * omega);
		        double cos3Om 	= Math.Cos(3 * omega);
		        double cos4Om 	= Math.Cos(4 * omega);
		        double cos5Om 	= Math.Cos(5 * omega);
		        double cos6Om 	= Math.Cos(6 * omega);
		        double cos7Om 	= Math.Cos(7 * omega);
		        double cos8Om 	= Math.Cos(8 * omega);
		   
		        double sinOm 	= Math.Sin(omega);
		        double sin2Om 	= Math.Sin(2 * omega);
		        double sin3Om 	= Math.Sin(3 * omega);
		        double sin4Om 	= Math.Sin(4 * omega);
		        double sin5Om 	= Math.Sin(5 * omega);
		        double sin6Om 	= Math.Sin(6 * omega);
		        double sin7Om 	= Math.Sin(7 * omega);
		        double sin8Om 	= Math.Sin(8 * omega);
		   
			    double ansNorRe=0, ansNorIm=0, ansMagRe=0, ansMagIm=0;

			    // The order must match how many coefficients the design step set. It chooses how
			    // many terms enter each sum: 1 for 6 dB up to 8 for 48 dB.
			    long order = 0;
		        switch(slope_)
			    {
			        case SlopeType.dB06:
			            order = 1;
			            break;
			        case SlopeType.dB12:
			            order = 2;
			            break;
			        case SlopeType.dB18:
			            order = 3;
			            break;
			        case SlopeType.dB24:
			            order = 4;
			            break;
			        case SlopeType.dB36:
			            order = 6;
			            break;
			        case SlopeType.dB48:
			            order = 8;
			            break;
			    }
			    
			    switch(order) 
			    {
			        case 1:
			        {
			            ansNorRe = ai0 + ai1 * cosOm;
			            ansNorIm = ai1 * sinOm;
			            ansMagRe = am0 + am1 * cosOm;
			            ansMagIm = am1 * sinOm;
			        }
			        	break;
			        case 2:
			        {
			            ansNorRe = ai0 + ai1 * cosOm + ai2 * cos2Om;
			            ansNorIm = ai1 * sinOm + ai2 * sin2Om;
			            ansMagRe = am0 + am1 * cosOm + am2 * cos2Om;
			            ansMagIm = am1 * sinOm + am2 * sin2Om;
			        }
			        	break;
			        case 3:
			        {
			            ansNorRe = ai0 + ai1 * cosOm + ai2 * cos2Om + ai3 * cos3Om;
			            ansNorIm = ai1 * sinOm + ai2 * sin2Om + ai3 * sin3Om;
			            ansMagRe = am0 + am1 * cosOm + am2 * cos2Om + am3 * cos3Om;
			            ansMagIm = am1 * sinOm + am2 * sin2Om + am3 * sin3Om;
			        }
			        	break;
			        case 4:
			        {
			            ansNorRe = ai0 + ai1 * cosOm + ai2 * cos2Om + ai3 * cos3Om + ai4 * cos4Om;
			            ansNorIm = ai1 * sinOm + ai2 * sin2Om + ai3 * sin3Om + ai4 * sin4Om;
			            ansMagRe = am0 + am1 * cosOm + am2 * cos2Om + am3 * cos3Om + am4 * cos4Om;
			            ansMagIm = am1 * sinOm + am2 * sin2Om + am3 * sin3Om + am4 * sin4Om;
			        }
			        	break;
			        case 6:
			        {
			            ansNorRe = ai0 + ai1 * cosOm + ai2 * cos2Om + ai3 * cos3Om + ai4 * cos4Om + ai5 * cos5Om + ai6 * cos6Om;
			            ansNorIm = ai1 * sinOm + ai2 * sin2Om + ai3 * sin3Om + ai4 * sin4Om + ai5 * sin5Om + ai6 * sin6Om;
			            ansMagRe = am0 + am1 * cosOm + am2 * cos2Om + am3 * cos3Om + am4 * cos4Om + am5 * cos5Om + am6 * cos6Om;
			            ansMagIm = am1 * sinOm + am2 * sin2Om + am3 * sin3Om + am4 * sin4Om + am5 * sin5Om + am6 * sin6Om;
			        }
			        	break;
			        case 8:
			        {
			            ansNorRe = ai0 + ai1 * cosOm + ai2 * cos2Om + ai3 * cos3Om + ai4 * cos4Om + ai5 * cos5Om + ai6 * cos6Om + ai7 * cos7Om + ai8 * cos8Om;
			            ansNorIm = ai1 * sinOm + ai2 * sin2Om + ai3 * sin3Om + ai4 * sin4Om + ai5 * sin5Om + ai6 * sin6Om + ai7 * sin7Om + ai8 * sin8Om;
			            ansMagRe = am0 + am1 * cosOm + am2 * cos2Om + am3 * cos3Om + am4 * cos4Om + am5 * cos5Om + am6 * cos6Om + am7 * cos7Om + am8 * cos8Om;
			            ansMagIm = am1 * sinOm + am2 * sin2Om + am3 * sin3Om + am4 * sin4Om + am5 * sin5Om + am6 * sin6Om + am7 * sin7Om + am8 * sin8Om;
			        }
			        	break;
			    }
			   
			    // The denominator magnitude (Nor) and the numerator magnitude (Mag) at this
			    // frequency.
			    double powerNor = Math.Sqrt(ansNorRe * ansNorRe + ansNorIm * ansNorIm);
			    double powerMag = Math.Sqrt(ansMagRe * ansMagRe + ansMagIm * ansMagIm);
			    
			    // 20·log10, not 10·log10, because these are amplitude ratios, unlike the power
			    // sums in accumulatePower. For example, a ratio of 0.5 gives about -6.02 dB and
			    // 1/√2 gives about -3.01 dB.
			    db[freqIndex] = 20.0*Math.Log10(powerMag/powerNor);
			}
		    
		    // glitch fix...
		    // low freq part freq. lower than 30Hz is flat.
		    // freq runs in 20Hz ~ 30Hz (the freq generated by Node. last 20Hz to 30Hz is dot mapped in one column)
		    // so we need to copy data from high freq portion to low freq.
			if(freq < 30) 
			{
				// Two-decade shift for corners under 30 Hz. With 600 points, startCol is
				// round(199.67) = 200 and the offset is round(399.33) = 399. Columns 0 to 199 take
				// the values from columns 399 to 598, which were designed a hundred times higher.
				int startCol		= (int)Math.Round(columnSpan);
				for(int i = 0; i < startCol; i++)
				{
					db[i] = db[i + (int)Math.Round(columnSpan*2)];
				}
				for(int i = startCol; i < len; i++)
				{
					// Columns from startCol on have no shifted data, so they hold the last shifted
					// value flat; here column 199 is copied to columns 200 to 599.
					db[i] = db[startCol - 1];
				}
			}
			else if(freq < 300) 
			{
				// One-decade shift for corners from 30 Hz to under 300 Hz. With 600 points,
				// startCol is round(399.33) = 399 and the offset is round(199.67) = 200, so
				// columns 0 to 398 take columns 200 to 598. Column 398 is then held flat to the
				// end.
				int startCol		= (int)Math.Round(columnSpan*2);
				for(int i = 0; i < startCol; i++)
				{
					db[i] = db[i + (int)Math.Round(columnSpan*1)];
				}
				for(int i = startCol; i < len; i++)
				{
					db[i] = db[startCol - 1];
				}
			}
			// The array is new on every call, which is why UpdateGraph can add one curve into
			// another in place.
			return db;
		}



		
		#endregion
		
		/// <summary>
		/// Designer layout, set up for the 4-way type; InitTypeControls hides and moves groups for
		/// the other types. Each frequency box accepts 20 to 20000 Hz, the same span as the
		/// plotter's X range and the frequencies UpdateGraph requests. The plotter's PlotNumber of
		/// 0 and IsMonoCrossover of false set here are replaced by the constructor right after this
		/// runs. DumpGraphData starts hidden, and its Click is wired to DumpGraphData_Click.
		/// </summary>
		private void InitializeComponent() {
				System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CrossoverForm));
				this.buttonLink1 = new System.Windows.Forms.Button();
				this.buttonLink2 = new System.Windows.Forms.Button();
				this.buttonLink3 = new System.Windows.Forms.Button();
				this.labelLowType = new System.Windows.Forms.Label();
				this.groupBoxLow = new System.Windows.Forms.GroupBox();
				this.comboBoxHighType = new System.Windows.Forms.ComboBox();
				this.upDownHighFreq = new System.Windows.Forms.NumericUpDown();
				this.labelHighType = new System.Windows.Forms.Label();
				this.labelHighFreq = new System.Windows.Forms.Label();
				this.buttonHighPolarity = new System.Windows.Forms.Button();
				this.buttonHighMute = new System.Windows.Forms.Button();
				this.buttonMid2Polarity = new System.Windows.Forms.Button();
				this.upDownMid2Freq2 = new System.Windows.Forms.NumericUpDown();
				this.buttonMid2Mute = new System.Windows.Forms.Button();
				this.labelMid2Type2 = new System.Windows.Forms.Label();
				this.comboBoxMid2Type1 = new System.Windows.Forms.ComboBox();
				this.comboBoxMid2Type2 = new System.Windows.Forms.ComboBox();
				this.labelMid2Type1 = new System.Windows.Forms.Label();
				this.labelMid2Freq2 = new System.Windows.Forms.Label();
				this.upDownMid2Freq1 = new System.Windows.Forms.NumericUpDown();
				this.labelMid2Freq1 = new System.Windows.Forms.Label();
				this.buttonMid1Mute = new System.Windows.Forms.Button();
				this.buttonMid1Polarity = new System.Windows.Forms.Button();
				this.comboBoxMid1Type1 = new System.Windows.Forms.ComboBox();
				this.labelMid1Freq1 = new System.Windows.Forms.Label();
				this.labelMid1Type1 = new System.Windows.Forms.Label();
				this.upDownMid1Freq1 = new System.Windows.Forms.NumericUpDown();
				this.comboBoxMid1Type2 = new System.Windows.Forms.ComboBox();
				this.labelMid1Freq2 = new System.Windows.Forms.Label();
				this.labelMid1Type2 = new System.Windows.Forms.Label();
				this.upDownMid1Freq2 = new System.Windows.Forms.NumericUpDown();
				this.comboBoxLowType = new System.Windows.Forms.ComboBox();
				this.labelLowFreq = new System.Windows.Forms.Label();
				this.upDownLowFreq = new System.Windows.Forms.NumericUpDown();
				this.buttonLowPolarity = new System.Windows.Forms.Button();
				this.buttonLowMute = new System.Windows.Forms.Button();
				this.groupBoxMid1 = new System.Windows.Forms.GroupBox();
				this.groupBoxMid2 = new System.Windows.Forms.GroupBox();
				this.groupHigh = new System.Windows.Forms.GroupBox();
				this.dataPlotter = new style.net.lib.CrossoverPlotter();
				this.DumpGraphData = new System.Windows.Forms.Button();
				this.panelHeader.SuspendLayout();
				this.panelBody.SuspendLayout();
				((System.ComponentModel.ISupportInitialize)(this.upDownHighFreq)).BeginInit();
				((System.ComponentModel.ISupportInitialize)(this.upDownMid2Freq2)).BeginInit();
				((System.ComponentModel.ISupportInitialize)(this.upDownMid2Freq1)).BeginInit();
				((System.ComponentModel.ISupportInitialize)(this.upDownMid1Freq1)).BeginInit();
				((System.ComponentModel.ISupportInitialize)(this.upDownMid1Freq2)).BeginInit();
				((System.ComponentModel.ISupportInitialize)(this.upDownLowFreq)).BeginInit();
				this.groupBoxLow.SuspendLayout();
				this.groupBoxMid1.SuspendLayout();
				this.groupBoxMid2.SuspendLayout();
				this.groupHigh.SuspendLayout();
				this.SuspendLayout();
				//
				//panelHeader
				//
				this.panelHeader.Font = new System.Drawing.Font("Arial", 9.0f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
				this.panelHeader.Size = new System.Drawing.Size(696, 44);
				//
				//panelBody
				//
				this.panelBody.Controls.Add(this.DumpGraphData);
				this.panelBody.Controls.Add(this.dataPlotter);
				this.panelBody.Controls.Add(this.buttonLink1);
				this.panelBody.Controls.Add(this.buttonLink2);
				this.panelBody.Controls.Add(this.buttonLink3);
				this.panelBody.Controls.Add(this.groupBoxLow);
				this.panelBody.Controls.Add(this.groupBoxMid1);
				this.panelBody.Controls.Add(this.groupBoxMid2);
				this.panelBody.Controls.Add(this.groupHigh);
				this.panelBody.Font = new System.Drawing.Font("Arial", 9.0f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
				this.panelBody.Size = new System.Drawing.Size(696, 384);
				//
				//buttonMaximum2
				//
				this.buttonMaximum2.Font = new System.Drawing.Font("Arial", 9.0f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
				this.buttonMaximum2.Location = new System.Drawing.Point(548, 8);
				//
				//buttonClose2
				//
				this.buttonClose2.Font = new System.Drawing.Font("Arial", 9.0f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
				this.buttonClose2.Location = new System.Drawing.Point(564, 8);
				//
				//buttonClose1
				//
				this.buttonClose1.Font = new System.Drawing.Font("Arial", 9.0f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
				this.buttonClose1.Location = new System.Drawing.Point(564, 8);
				//
				//buttonMinimum2
				//
				this.buttonMinimum2.Font = new System.Drawing.Font("Arial", 9.0f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
				this.buttonMinimum2.Location = new System.Drawing.Point(548, 8);
				//
				//buttonMinimum1
				//
				this.buttonMinimum1.Font = new System.Drawing.Font("Arial", 9.0f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
				this.buttonMinimum1.Location = new System.Drawing.Point(548, 8);
				//
				//buttonMaximum1
				//
				this.buttonMaximum1.Font = new System.Drawing.Font("Arial", 9.0f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
				this.buttonMaximum1.Location = new System.Drawing.Point(548, 8);
				//
				//labelText
				//
				this.labelText.Size = new System.Drawing.Size(582, 16);
				//
				//labelTitle
				//
				this.labelTitle.Font = new System.Drawing.Font("Arial", 9.0f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
				this.labelTitle.Size = new System.Drawing.Size(544, 18);
				//
				//buttonLink1
				//
				this.buttonLink1.BackColor = System.Drawing.SystemColors.AppWorkspace;
				this.buttonLink1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("buttonLink1.BackgroundImage")));
				this.buttonLink1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
				this.buttonLink1.Font = new System.Drawing.Font("Arial", 9.0f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
				this.buttonLink1.Location = new System.Drawing.Point(88, 356);
				this.buttonLink1.Name = "buttonLink1";
				this.buttonLink1.Size = new System.Drawing.Size(60, 20);
				this.buttonLink1.TabIndex = 21;
				this.buttonLink1.Tag = "link1";
				this.buttonLink1.UseVisualStyleBackColor = false;
				//
				//buttonLink2
				//
				this.buttonLink2.BackColor = System.Drawing.SystemColors.AppWorkspace;
				this.buttonLink2.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("buttonLink2.BackgroundImage")));
				this.buttonLink2.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
				this.buttonLink2.Font = new System.Drawing.Font("Arial", 9.0f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
				this.buttonLink2.Location = new System.Drawing.Point(316, 356);
				this.buttonLink2.Name = "buttonLink2";
				this.buttonLink2.Size = new System.Drawing.Size(60, 20);
				this.buttonLink2.TabIndex = 22;
				this.buttonLink2.Tag = "link2";
				this.buttonLink2.UseVisualStyleBackColor = false;
				//
				//buttonLink3
				//
				this.buttonLink3.BackColor = System.Drawing.SystemColors.AppWorkspace;
				this.buttonLink3.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("buttonLink3.BackgroundImage")));
				this.buttonLink3.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
				this.buttonLink3.Font = new System.Drawing.Font("Arial", 9.0f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
				this.buttonLink3.Location = new System.Drawing.Point(544, 356);
				this.buttonLink3.Name = "buttonLink3";
				this.buttonLink3.Size = new System.Drawing.Size(60, 20);
				this.buttonLink3.TabIndex = 23;
				this.buttonLink3.Tag = "link3";
				this.buttonLink3.UseVisualStyleBackColor = false;
				//
				//labelLowType
				//
				this.labelLowType.BackColor = System.Drawing.Color.Transparent;
				this.labelLowType.Font = new System.Drawing.Font("Arial", 9.0f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
				this.labelLowType.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(64)))));
				this.labelLowType.Location = new System.Drawing.Point(4, 28);
				this.labelLowType.Name = "labelLowType";
				this.labelLowType.Size = new System.Drawing.Size(40, 15);
				this.labelLowType.TabIndex = 0;
				this.labelLowType.Text = "Type";
				//
				//groupBoxLow
				//
				this.groupBoxLow.BackColor = System.Drawing.Color.Transparent;
				this.groupBoxLow.Controls.Add(this.labelLowType);
				this.groupBoxLow.Controls.Add(this.comboBoxLowType);
				this.groupBoxLow.Controls.Add(this.labelLowFreq);
				this.groupBoxLow.Controls.Add(this.upDownLowFreq);
				this.groupBoxLow.Controls.Add(this.buttonLowPolarity);
				this.groupBoxLow.Controls.Add(this.buttonLowMute);
				this.groupBoxLow.Font = new System.Drawing.Font("Arial", 9.0f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
				this.groupBoxLow.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(64)))));
				this.groupBoxLow.Location = new System.Drawing.Point(4, 168);
				this.groupBoxLow.Name = "groupBoxLow";
				this.groupBoxLow.Size = new System.Drawing.Size(116, 182);
				this.groupBoxLow.TabIndex = 0;
				this.groupBoxLow.TabStop = false;
				this.groupBoxLow.Text = "LOW";
				//
				//comboBoxHighType
				//
				this.comboBoxHighType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
				this.comboBoxHighType.Font = new System.Drawing.Font("Arial", 8.0f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
				this.comboBoxHighType.Location = new System.Drawing.Point(4, 48);
				this.comboBoxHighType.Name = "comboBoxHighType";
				this.comboBoxHighType.Size = new System.Drawing.Size(108, 22);
				this.comboBoxHighType.TabIndex = 6;
				this.comboBoxHighType.Tag = "highType";
				//
				//upDownHighFreq
				//
				this.upDownHighFreq.Font = new System.Drawing.Font("Arial", 9.0f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
				this.upDownHighFreq.Location = new System.Drawing.Point(52, 100);
				this.upDownHighFreq.Maximum = new decimal(new int[] {
								20000,
								0,
								0,
								0});
				this.upDownHighFreq.Minimum = new decimal(new int[] {
								20,
								0,
								0,
								0});
				this.upDownHighFreq.Name = "upDownHighFreq";
				this.upDownHighFreq.Size = new System.Drawing.Size(60, 21);
				this.upDownHighFreq.TabIndex = 12;
				this.upDownHighFreq.Tag = "highFreq";
				this.upDownHighFreq.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
				this.upDownHighFreq.Value = new decimal(new int[] {
								10000,
								0,
								0,
								0});
				//
				//labelHighType
				//
				this.labelHighType.BackColor = System.Drawing.Color.Transparent;
				this.labelHighType.Font = new System.Drawing.Font("Arial", 9.0f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
				this.labelHighType.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(64)))));
				this.labelHighType.Location = new System.Drawing.Point(4, 28);
				this.labelHighType.Name = "labelHighType";
				this.labelHighType.Size = new System.Drawing.Size(40, 15);
				this.labelHighType.TabIndex = 0;
				this.labelHighType.Text = "Type";
				//
				//labelHighFreq
				//
				this.labelHighFreq.BackColor = System.Drawing.Color.Transparent;
				this.labelHighFreq.Font = new System.Drawing.Font("Arial", 9.0f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
				this.labelHighFreq.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(64)))));
				this.labelHighFreq.Location = new System.Drawing.Point(4, 80);
				this.labelHighFreq.Name = "labelHighFreq";
				this.labelHighFreq.Size = new System.Drawing.Size(64, 16);
				this.labelHighFreq.TabIndex = 0;
				this.labelHighFreq.Text = "Freq(Hz)";
				//
				//buttonHighPolarity
				//
				this.buttonHighPolarity.BackColor = System.Drawing.SystemColors.AppWorkspace;
				this.buttonHighPolarity.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("buttonHighPolarity.BackgroundImage")));
				this.buttonHighPolarity.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
				this.buttonHighPolarity.Font = new System.Drawing.Font("Arial", 9.0f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
				this.buttonHighPolarity.Location = new System.Drawing.Point(16, 132);
				this.buttonHighPolarity.Name = "buttonHighPolarity";
				this.buttonHighPolarity.Size = new System.Drawing.Size(90, 19);
				this.buttonHighPolarity.TabIndex = 16;
				this.buttonHighPolarity.Tag = "highPolarity";
				this.buttonHighPolarity.UseVisualStyleBackColor = false;
				//
				//buttonHighMute
				//
				this.buttonHighMute.BackColor = System.Drawing.SystemColors.AppWorkspace;
				this.buttonHighMute.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("buttonHighMute.BackgroundImage")));
				this.buttonHighMute.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
				this.buttonHighMute.Font = new System.Drawing.Font("Arial", 9.0f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
				this.buttonHighMute.Location = new System.Drawing.Point(16, 156);
				this.buttonHighMute.Name = "buttonHighMute";
				this.buttonHighMute.Size = new System.Drawing.Size(90, 19);
				this.buttonHighMute.TabIndex = 20;
				this.buttonHighMute.Tag = "highMute";
				this.buttonHighMute.UseVisualStyleBackColor = false;
				//
				//buttonMid2Polarity
				//
				this.buttonMid2Polarity.BackColor = System.Drawing.SystemColors.AppWorkspace;
				this.buttonMid2Polarity.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("buttonMid2Polarity.BackgroundImage")));
				this.buttonMid2Polarity.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
				this.buttonMid2Polarity.Font = new System.Drawing.Font("Arial", 9.0f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
				this.buttonMid2Polarity.Location = new System.Drawing.Point(68, 132);
				this.buttonMid2Polarity.Name = "buttonMid2Polarity";
				this.buttonMid2Polarity.Size = new System.Drawing.Size(90, 19);
				this.buttonMid2Polarity.TabIndex = 15;
				this.buttonMid2Polarity.Tag = "mid2Polarity";
				this.buttonMid2Polarity.UseVisualStyleBackColor = false;
				//
				//upDownMid2Freq2
				//
				this.upDownMid2Freq2.Font = new System.Drawing.Font("Arial", 9.0f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
				this.upDownMid2Freq2.Location = new System.Drawing.Point(164, 100);
				this.upDownMid2Freq2.Maximum = new decimal(new int[] {
								20000,
								0,
								0,
								0});
				this.upDownMid2Freq2.Minimum = new decimal(new int[] {
								20,
								0,
								0,
								0});
				this.upDownMid2Freq2.Name = "upDownMid2Freq2";
				this.upDownMid2Freq2.Size = new System.Drawing.Size(60, 21);
				this.upDownMid2Freq2.TabIndex = 11;
				this.upDownMid2Freq2.Tag = "mid2Freq2";
				this.upDownMid2Freq2.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
				this.upDownMid2Freq2.Value = new decimal(new int[] {
								10000,
								0,
								0,
								0});
				//
				//buttonMid2Mute
				//
				this.buttonMid2Mute.BackColor = System.Drawing.SystemColors.AppWorkspace;
				this.buttonMid2Mute.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("buttonMid2Mute.BackgroundImage")));
				this.buttonMid2Mute.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
				this.buttonMid2Mute.Font = new System.Drawing.Font("Arial", 9.0f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
				this.buttonMid2Mute.Location = new System.Drawing.Point(68, 156);
				this.buttonMid2Mute.Name = "buttonMid2Mute";
				this.buttonMid2Mute.Size = new System.Drawing.Size(90, 19);
				this.buttonMid2Mute.TabIndex = 19;
				this.buttonMid2Mute.Tag = "mid2Mute";
				this.buttonMid2Mute.UseVisualStyleBackColor = false;
				//
				//labelMid2Type2
				//
				this.labelMid2Type2.BackColor = System.Drawing.Color.Transparent;
				this.labelMid2Type2.Font = new System.Drawing.Font("Arial", 9.0f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
				this.labelMid2Type2.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(64)))));
				this.labelMid2Type2.Location = new System.Drawing.Point(116, 28);
				this.labelMid2Type2.Name = "labelMid2Type2";
				this.labelMid2Type2.Size = new System.Drawing.Size(40, 15);
				this.labelMid2Type2.TabIndex = 0;
				this.labelMid2Type2.Text = "Type";
				//
				//comboBoxMid2Type1
				//
				this.comboBoxMid2Type1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
				this.comboBoxMid2Type1.Font = new System.Drawing.Font("Arial", 8.0f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
				this.comboBoxMid2Type1.Location = new System.Drawing.Point(4, 48);
				this.comboBoxMid2Type1.Name = "comboBoxMid2Type1";
				this.comboBoxMid2Type1.Size = new System.Drawing.Size(108, 22);
				this.comboBoxMid2Type1.TabIndex = 4;
				this.comboBoxMid2Type1.Tag = "mid2Type1";
				//
				//comboBoxMid2Type2
				//
				this.comboBoxMid2Type2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
				this.comboBoxMid2Type2.Font = new System.Drawing.Font("Arial", 8.0f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
				this.comboBoxMid2Type2.Location = new System.Drawing.Point(116, 48);
				this.comboBoxMid2Type2.Name = "comboBoxMid2Type2";
				this.comboBoxMid2Type2.Size = new System.Drawing.Size(108, 22);
				this.comboBoxMid2Type2.TabIndex = 5;
				this.comboBoxMid2Type2.Tag = "mid2Type2";
				//
				//labelMid2Type1
				//
				this.labelMid2Type1.BackColor = System.Drawing.Color.Transparent;
				this.labelMid2Type1.Font = new System.Drawing.Font("Arial", 9.0f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
				this.labelMid2Type1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(64)))));
				this.labelMid2Type1.Location = new System.Drawing.Point(4, 28);
				this.labelMid2Type1.Name = "labelMid2Type1";
				this.labelMid2Type1.Size = new System.Drawing.Size(40, 15);
				this.labelMid2Type1.TabIndex = 0;
				this.labelMid2Type1.Text = "Type";
				//
				//labelMid2Freq2
				//
				this.labelMid2Freq2.BackColor = System.Drawing.Color.Transparent;
				this.labelMid2Freq2.Font = new System.Drawing.Font("Arial", 9.0f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
				this.labelMid2Freq2.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(64)))));
				this.labelMid2Freq2.Location = new System.Drawing.Point(116, 80);
				this.labelMid2Freq2.Name = "labelMid2Freq2";
				this.labelMid2Freq2.Size = new System.Drawing.Size(64, 16);
				this.labelMid2Freq2.TabIndex = 0;
				this.labelMid2Freq2.Text = "Freq(Hz)";
				//
				//upDownMid2Freq1
				//
				this.upDownMid2Freq1.Font = new System.Drawing.Font("Arial", 9.0f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
				this.upDownMid2Freq1.Location = new System.Drawing.Point(52, 100);
				this.upDownMid2Freq1.Maximum = new decimal(new int[] {
								20000,
								0,
								0,
								0});
				this.upDownMid2Freq1.Minimum = new decimal(new int[] {
								20,
								0,
								0,
								0});
				this.upDownMid2Freq1.Name = "upDownMid2Freq1";
				this.upDownMid2Freq1.Size = new System.Drawing.Size(60, 21);
				this.upDownMid2Freq1.TabIndex = 10;
				this.upDownMid2Freq1.Tag = "mid2Freq1";
				this.upDownMid2Freq1.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
				this.upDownMid2Freq1.Value = new decimal(new int[] {
								1000,
								0,
								0,
								0});
				//
				//labelMid2Freq1
				//
				this.labelMid2Freq1.BackColor = System.Drawing.Color.Transparent;
				this.labelMid2Freq1.Font = new System.Drawing.Font("Arial", 9.0f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
				this.labelMid2Freq1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(64)))));
				this.labelMid2Freq1.Location = new System.Drawing.Point(4, 80);
				this.labelMid2Freq1.Name = "labelMid2Freq1";
				this.labelMid2Freq1.Size = new System.Drawing.Size(64, 16);
				this.labelMid2Freq1.TabIndex = 0;
				this.labelMid2Freq1.Text = "Freq(Hz)";
				//
				//buttonMid1Mute
				//
				this.buttonMid1Mute.BackColor = System.Drawing.SystemColors.AppWorkspace;
				this.buttonMid1Mute.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("buttonMid1Mute.BackgroundImage")));
				this.buttonMid1Mute.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
				this.buttonMid1Mute.Font = new System.Drawing.Font("Arial", 9.0f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
				this.buttonMid1Mute.Location = new System.Drawing.Point(68, 156);
				this.buttonMid1Mute.Name = "buttonMid1Mute";
				this.buttonMid1Mute.Size = new System.Drawing.Size(90, 19);
				this.buttonMid1Mute.TabIndex = 18;
				this.buttonMid1Mute.Tag = "mid1Mute";
				this.buttonMid1Mute.UseVisualStyleBackColor = false;
				//
				//buttonMid1Polarity
				//
				this.buttonMid1Polarity.BackColor = System.Drawing.SystemColors.AppWorkspace;
				this.buttonMid1Polarity.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("buttonMid1Polarity.BackgroundImage")));
				this.buttonMid1Polarity.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
				this.buttonMid1Polarity.Font = new System.Drawing.Font("Arial", 9.0f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
				this.buttonMid1Polarity.Location = new System.Drawing.Point(68, 132);
				this.buttonMid1Polarity.Name = "buttonMid1Polarity";
				this.buttonMid1Polarity.Size = new System.Drawing.Size(90, 19);
				this.buttonMid1Polarity.TabIndex = 14;
				this.buttonMid1Polarity.Tag = "mid1Polarity";
				this.buttonMid1Polarity.UseVisualStyleBackColor = false;
				//
				//comboBoxMid1Type1
				//
				this.comboBoxMid1Type1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
				this.comboBoxMid1Type1.Font = new System.Drawing.Font("Arial", 8.0f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
				this.comboBoxMid1Type1.Location = new System.Drawing.Point(4, 48);
				this.comboBoxMid1Type1.Name = "comboBoxMid1Type1";
				this.comboBoxMid1Type1.Size = new System.Drawing.Size(108, 22);
				this.comboBoxMid1Type1.TabIndex = 2;
				this.comboBoxMid1Type1.Tag = "mid1Type1";
				//
				//labelMid1Freq1
				//
				this.labelMid1Freq1.BackColor = System.Drawing.Color.Transparent;
				this.labelMid1Freq1.Font = new System.Drawing.Font("Arial", 9.0f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
				this.labelMid1Freq1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(64)))));
				this.labelMid1Freq1.Location = new System.Drawing.Point(4, 80);
				this.labelMid1Freq1.Name = "labelMid1Freq1";
				this.labelMid1Freq1.Size = new System.Drawing.Size(64, 16);
				this.labelMid1Freq1.TabIndex = 0;
				this.labelMid1Freq1.Text = "Freq(Hz)";
				//
				//labelMid1Type1
				//
				this.labelMid1Type1.BackColor = System.Drawing.Color.Transparent;
				this.labelMid1Type1.Font = new System.Drawing.Font("Arial", 9.0f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
				this.labelMid1Type1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(64)))));
				this.labelMid1Type1.Location = new System.Drawing.Point(4, 28);
				this.labelMid1Type1.Name = "labelMid1Type1";
				this.labelMid1Type1.Size = new System.Drawing.Size(40, 15);
				this.labelMid1Type1.TabIndex = 0;
				this.labelMid1Type1.Text = "Type";
				//
				//upDownMid1Freq1
				//
				this.upDownMid1Freq1.Font = new System.Drawing.Font("Arial", 9.0f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
				this.upDownMid1Freq1.Location = new System.Drawing.Point(52, 100);
				this.upDownMid1Freq1.Maximum = new decimal(new int[] {
								20000,
								0,
								0,
								0});
				this.upDownMid1Freq1.Minimum = new decimal(new int[] {
								20,
								0,
								0,
								0});
				this.upDownMid1Freq1.Name = "upDownMid1Freq1";
				this.upDownMid1Freq1.Size = new System.Drawing.Size(60, 21);
				this.upDownMid1Freq1.TabIndex = 8;
				this.upDownMid1Freq1.Tag = "mid1Freq1";
				this.upDownMid1Freq1.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
				this.upDownMid1Freq1.Value = new decimal(new int[] {
								100,
								0,
								0,
								0});
				//
				//comboBoxMid1Type2
				//
				this.comboBoxMid1Type2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
				this.comboBoxMid1Type2.Font = new System.Drawing.Font("Arial", 8.0f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
				this.comboBoxMid1Type2.Location = new System.Drawing.Point(116, 48);
				this.comboBoxMid1Type2.Name = "comboBoxMid1Type2";
				this.comboBoxMid1Type2.Size = new System.Drawing.Size(108, 22);
				this.comboBoxMid1Type2.TabIndex = 3;
				this.comboBoxMid1Type2.Tag = "mid1Type2";
				//
				//labelMid1Freq2
				//
				this.labelMid1Freq2.BackColor = System.Drawing.Color.Transparent;
				this.labelMid1Freq2.Font = new System.Drawing.Font("Arial", 9.0f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
				this.labelMid1Freq2.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(64)))));
				this.labelMid1Freq2.Location = new System.Drawing.Point(116, 80);
				this.labelMid1Freq2.Name = "labelMid1Freq2";
				this.labelMid1Freq2.Size = new System.Drawing.Size(64, 16);
				this.labelMid1Freq2.TabIndex = 0;
				this.labelMid1Freq2.Text = "Freq(Hz)";
				//
				//labelMid1Type2
				//
				this.labelMid1Type2.BackColor = System.Drawing.Color.Transparent;
				this.labelMid1Type2.Font = new System.Drawing.Font("Arial", 9.0f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
				this.labelMid1Type2.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(64)))));
				this.labelMid1Type2.Location = new System.Drawing.Point(116, 28);
				this.labelMid1Type2.Name = "labelMid1Type2";
				this.labelMid1Type2.Size = new System.Drawing.Size(40, 15);
				this.labelMid1Type2.TabIndex = 0;
				this.labelMid1Type2.Text = "Type";
				//
				//upDownMid1Freq2
				//
				this.upDownMid1Freq2.Font = new System.Drawing.Font("Arial", 9.0f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
				this.upDownMid1Freq2.Location = new System.Drawing.Point(164, 100);
				this.upDownMid1Freq2.Maximum = new decimal(new int[] {
								20000,
								0,
								0,
								0});
				this.upDownMid1Freq2.Minimum = new decimal(new int[] {
								20,
								0,
								0,
								0});
				this.upDownMid1Freq2.Name = "upDownMid1Freq2";
				this.upDownMid1Freq2.Size = new System.Drawing.Size(60, 21);
				this.upDownMid1Freq2.TabIndex = 9;
				this.upDownMid1Freq2.Tag = "mid1Freq2";
				this.upDownMid1Freq2.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
				this.upDownMid1Freq2.Value = new decimal(new int[] {
								1000,
								0,
								0,
								0});
				//
				//comboBoxLowType
				//
				this.comboBoxLowType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
				this.comboBoxLowType.Font = new System.Drawing.Font("Arial", 8.0f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
				this.comboBoxLowType.ItemHeight = 14;
				this.comboBoxLowType.Location = new System.Drawing.Point(4, 48);
				this.comboBoxLowType.Name = "comboBoxLowType";
				this.comboBoxLowType.Size = new System.Drawing.Size(108, 22);
				this.comboBoxLowType.TabIndex = 1;
				this.comboBoxLowType.Tag = "lowType";
				//
				//labelLowFreq
				//
				this.labelLowFreq.BackColor = System.Drawing.Color.Transparent;
				this.labelLowFreq.Font = new System.Drawing.Font("Arial", 9.0f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
				this.labelLowFreq.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(64)))));
				this.labelLowFreq.Location = new System.Drawing.Point(4, 80);
				this.labelLowFreq.Name = "labelLowFreq";
				this.labelLowFreq.Size = new System.Drawing.Size(64, 16);
				this.labelLowFreq.TabIndex = 0;
				this.labelLowFreq.Text = "Freq(Hz)";
				//
				//upDownLowFreq
				//
				this.upDownLowFreq.Font = new System.Drawing.Font("Arial", 9.0f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
				this.upDownLowFreq.Location = new System.Drawing.Point(52, 100);
				this.upDownLowFreq.Maximum = new decimal(new int[] {
								20000,
								0,
								0,
								0});
				this.upDownLowFreq.Minimum = new decimal(new int[] {
								20,
								0,
								0,
								0});
				this.upDownLowFreq.Name = "upDownLowFreq";
				this.upDownLowFreq.Size = new System.Drawing.Size(60, 21);
				this.upDownLowFreq.TabIndex = 7;
				this.upDownLowFreq.Tag = "lowFreq";
				this.upDownLowFreq.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
				this.upDownLowFreq.Value = new decimal(new int[] {
								100,
								0,
								0,
								0});
				//
				//buttonLowPolarity
				//
				this.buttonLowPolarity.BackColor = System.Drawing.SystemColors.AppWorkspace;
				this.buttonLowPolarity.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("buttonLowPolarity.BackgroundImage")));
				this.buttonLowPolarity.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
				this.buttonLowPolarity.Font = new System.Drawing.Font("Arial", 9.0f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
				this.buttonLowPolarity.Location = new System.Drawing.Point(12, 132);
				this.buttonLowPolarity.Name = "buttonLowPolarity";
				this.buttonLowPolarity.Size = new System.Drawing.Size(90, 19);
				this.buttonLowPolarity.TabIndex = 13;
				this.buttonLowPolarity.Tag = "lowPolarity";
				this.buttonLowPolarity.UseVisualStyleBackColor = false;
				//
				//buttonLowMute
				//
				this.buttonLowMute.BackColor = System.Drawing.SystemColors.AppWorkspace;
				this.buttonLowMute.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("buttonLowMute.BackgroundImage")));
				this.buttonLowMute.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
				this.buttonLowMute.Font = new System.Drawing.Font("Arial", 9.0f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
				this.buttonLowMute.Location = new System.Drawing.Point(12, 156);
				this.buttonLowMute.Name = "buttonLowMute";
				this.buttonLowMute.Size = new System.Drawing.Size(90, 19);
				this.buttonLowMute.TabIndex = 17;
				this.buttonLowMute.Tag = "lowMute";
				this.buttonLowMute.UseVisualStyleBackColor = false;
				//
				//groupBoxMid1
				//
				this.groupBoxMid1.BackColor = System.Drawing.Color.Transparent;
				this.groupBoxMid1.Controls.Add(this.buttonMid1Mute);
				this.groupBoxMid1.Controls.Add(this.buttonMid1Polarity);
				this.groupBoxMid1.Controls.Add(this.comboBoxMid1Type1);
				this.groupBoxMid1.Controls.Add(this.labelMid1Freq1);
				this.groupBoxMid1.Controls.Add(this.labelMid1Type1);
				this.groupBoxMid1.Controls.Add(this.upDownMid1Freq1);
				this.groupBoxMid1.Controls.Add(this.comboBoxMid1Type2);
				this.groupBoxMid1.Controls.Add(this.labelMid1Freq2);
				this.groupBoxMid1.Controls.Add(this.labelMid1Type2);
				this.groupBoxMid1.Controls.Add(this.upDownMid1Freq2);
				this.groupBoxMid1.Font = new System.Drawing.Font("Arial", 9.0f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
				this.groupBoxMid1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(64)))));
				this.groupBoxMid1.Location = new System.Drawing.Point(120, 168);
				this.groupBoxMid1.Name = "groupBoxMid1";
				this.groupBoxMid1.Size = new System.Drawing.Size(228, 182);
				this.groupBoxMid1.TabIndex = 0;
				this.groupBoxMid1.TabStop = false;
				this.groupBoxMid1.Text = "LOW MID";
				//
				//groupBoxMid2
				//
				this.groupBoxMid2.BackColor = System.Drawing.Color.Transparent;
				this.groupBoxMid2.Controls.Add(this.labelMid2Freq2);
				this.groupBoxMid2.Controls.Add(this.upDownMid2Freq1);
				this.groupBoxMid2.Controls.Add(this.labelMid2Freq1);
				this.groupBoxMid2.Controls.Add(this.buttonMid2Polarity);
				this.groupBoxMid2.Controls.Add(this.upDownMid2Freq2);
				this.groupBoxMid2.Controls.Add(this.buttonMid2Mute);
				this.groupBoxMid2.Controls.Add(this.labelMid2Type2);
				this.groupBoxMid2.Controls.Add(this.comboBoxMid2Type1);
				this.groupBoxMid2.Controls.Add(this.comboBoxMid2Type2);
				this.groupBoxMid2.Controls.Add(this.labelMid2Type1);
				this.groupBoxMid2.Font = new System.Drawing.Font("Arial", 9.0f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
				this.groupBoxMid2.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(64)))));
				this.groupBoxMid2.Location = new System.Drawing.Point(348, 168);
				this.groupBoxMid2.Name = "groupBoxMid2";
				this.groupBoxMid2.Size = new System.Drawing.Size(228, 182);
				this.groupBoxMid2.TabIndex = 0;
				this.groupBoxMid2.TabStop = false;
				this.groupBoxMid2.Text = "HIGH MID";
				//
				//groupHigh
				//
				this.groupHigh.BackColor = System.Drawing.Color.Transparent;
				this.groupHigh.Controls.Add(this.comboBoxHighType);
				this.groupHigh.Controls.Add(this.upDownHighFreq);
				this.groupHigh.Controls.Add(this.labelHighType);
				this.groupHigh.Controls.Add(this.labelHighFreq);
				this.groupHigh.Controls.Add(this.buttonHighPolarity);
				this.groupHigh.Controls.Add(this.buttonHighMute);
				this.groupHigh.Font = new System.Drawing.Font("Arial", 9.0f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
				this.groupHigh.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(64)))));
				this.groupHigh.Location = new System.Drawing.Point(576, 168);
				this.groupHigh.Name = "groupHigh";
				this.groupHigh.Size = new System.Drawing.Size(116, 182);
				this.groupHigh.TabIndex = 0;
				this.groupHigh.TabStop = false;
				this.groupHigh.Text = "HIGH";
				//
				//dataPlotter
				//
				this.dataPlotter.BackColor = System.Drawing.SystemColors.Control;
				this.dataPlotter.BorderBottom = 30;
				this.dataPlotter.BorderLeft = 35;
				this.dataPlotter.BorderRight = 15;
				this.dataPlotter.BorderTop = 10;
				this.dataPlotter.ColorAxis = System.Drawing.Color.DimGray;
				this.dataPlotter.ColorBg = System.Drawing.Color.Gainsboro;
				this.dataPlotter.ColorDraw = System.Drawing.Color.DarkSlateBlue;
				this.dataPlotter.ColorDrawRef = System.Drawing.Color.RosyBrown;
				this.dataPlotter.ColorDrawTemp = System.Drawing.Color.Green;
				this.dataPlotter.ColorGrid = System.Drawing.Color.Silver;
				this.dataPlotter.DisplayUnit = true;
				this.dataPlotter.DrawMode = style.net.lib.DataPlotter.DrawModeType.LINE;
				this.dataPlotter.FontAxis = new System.Drawing.Font("Arial", 8.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
				this.dataPlotter.InvertGraph = false;
				this.dataPlotter.IsMonoCrossover = false;
				this.dataPlotter.Location = new System.Drawing.Point(24, 8);
				this.dataPlotter.Name = "dataPlotter";
				this.dataPlotter.PenWidth = 2;
				this.dataPlotter.PlotNumber = 0;
				this.dataPlotter.RefLineLoad = false;
				this.dataPlotter.Size = new System.Drawing.Size(650, 148);
				this.dataPlotter.TabIndex = 24;
				this.dataPlotter.VisibleRef = false;
				this.dataPlotter.XData = null;
				this.dataPlotter.XData1 = null;
				this.dataPlotter.XData2 = null;
				this.dataPlotter.XDataRef = null;
				this.dataPlotter.XGrid = 200.0;
				this.dataPlotter.XHData = null;
				this.dataPlotter.XLData = null;
				this.dataPlotter.XLogBase = 10;
				this.dataPlotter.XM1Data = null;
				this.dataPlotter.XM2Data = null;
				this.dataPlotter.XRangeEnd = 20000.0;
				this.dataPlotter.XRangeStart = 20.0;
				this.dataPlotter.YData = null;
				this.dataPlotter.YData1 = null;
				this.dataPlotter.YData2 = null;
				this.dataPlotter.YDataRef = null;
				this.dataPlotter.YGrid = 3.0;
				this.dataPlotter.YHData = null;
				this.dataPlotter.YLData = null;
				this.dataPlotter.YLogBase = 0;
				this.dataPlotter.YM1Data = null;
				this.dataPlotter.YM2Data = null;
				this.dataPlotter.YRangeEnd = 0.0;
				this.dataPlotter.YRangeStart = -12.0;
				//
				//DumpGraphData
				//
				this.DumpGraphData.Location = new System.Drawing.Point(188, 355);
				this.DumpGraphData.Name = "DumpGraphData";
				this.DumpGraphData.Size = new System.Drawing.Size(75, 23);
				this.DumpGraphData.TabIndex = 1007;
				this.DumpGraphData.Text = "Dump Graph Data";
				this.DumpGraphData.UseVisualStyleBackColor = true;
				this.DumpGraphData.Visible = false;
				this.DumpGraphData.Click += new System.EventHandler(this.DumpGraphData_Click);
				//
				//CrossoverForm
				//
				this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
				this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
				this.ClientSize = new System.Drawing.Size(696, 428);
				this.Name = "CrossoverForm";
				this.Text = "CrossoverForm";
				this.panelHeader.ResumeLayout(false);
				this.panelBody.ResumeLayout(false);
				((System.ComponentModel.ISupportInitialize)(this.upDownHighFreq)).EndInit();
				((System.ComponentModel.ISupportInitialize)(this.upDownMid2Freq2)).EndInit();
				((System.ComponentModel.ISupportInitialize)(this.upDownMid2Freq1)).EndInit();
				((System.ComponentModel.ISupportInitialize)(this.upDownMid1Freq1)).EndInit();
				((System.ComponentModel.ISupportInitialize)(this.upDownMid1Freq2)).EndInit();
				((System.ComponentModel.ISupportInitialize)(this.upDownLowFreq)).EndInit();
				this.groupBoxLow.ResumeLayout(false);
				this.groupBoxMid1.ResumeLayout(false);
				this.groupBoxMid2.ResumeLayout(false);
				this.groupHigh.ResumeLayout(false);
				this.ResumeLayout(false);
		}
		/// <summary>
		/// With showPowerData false, the click passes the whole form to Node.DumpCalculatedData.
		/// With it true, the plotter's current band arrays are summed as power, as in UpdateGraph's
		/// data-only mode, and the resulting 600 dB levels go to Node.DumpGraphData. A band is
		/// skipped when its X array is null, as it is for bands the current type never plots.
		/// </summary>
		private void DumpGraphData_Click(object sender, EventArgs e)
		{
			bool showPowerData = false;
			
			if(showPowerData)
			{
				// Equal to PLOT_NUMBER, so every column index stored in the plotter's X arrays
				// fits inside power.
				int sampleNum = 600;
				double[] levels		= new double[sampleNum];
				double[] power		= new double[sampleNum];
				
				if(dataPlotter.XLData != null)	accumulatePower(power, dataPlotter.XLData, dataPlotter.YLData);
				if(dataPlotter.XM1Data != null)	accumulatePower(power, dataPlotter.XM1Data, dataPlotter.YM1Data);
				if(dataPlotter.XM2Data != null)	accumulatePower(power, dataPlotter.XM2Data, dataPlotter.YM2Data);
				if(dataPlotter.XHData != null)	accumulatePower(power, dataPlotter.XHData, dataPlotter.YHData);
				powerToLevels(power, levels);
				Node.DumpGraphData(levels);
			}
			else
			{
				Node.DumpCalculatedData(this);
			}
		}
	}
}
