using System.Windows;

namespace SegmentedMeterExample
{
    public partial class App : Application
    {
    }
}
