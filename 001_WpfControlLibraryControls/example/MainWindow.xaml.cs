/*
 * Sets up the example window: once the XAML content is built, LevelMeter gets three coloured
 * segments and a range of 0 to 100 with a value of 70.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;
using WpfControlLibrary.Controls;

namespace SegmentedMeterExample
{
    public partial class MainWindow : Window
    {
        public MainWindow()
        {
            // InitializeComponent builds the XAML content that creates LevelMeter, so it must run
            // before the assignments below.
            InitializeComponent();

            // Three bands from the top: red 10%, yellow 30%, green 60% of the height.
            this.LevelMeter.SegmentItems = new List<SegmentBar>() {
                new SegmentBar(){Index=0,Length=10,Brush=Brushes.Red},
                new SegmentBar(){Index=1,Length=30,Brush=Brushes.Yellow},
                new SegmentBar(){Index=2,Length=60,Brush=Brushes.LimeGreen}
            };
            // With Minimum 0 and Maximum 100, the value 70 sits at 70% of the range.
            this.LevelMeter.Minimum = 0;
            this.LevelMeter.Maximum = 100;
            this.LevelMeter.Value = 70;
        }
    }
}
