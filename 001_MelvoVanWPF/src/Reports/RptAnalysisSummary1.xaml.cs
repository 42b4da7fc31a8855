using MelvoVan.Core;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

namespace MelvoVanWPF.Reports
{
    /// <summary>
    /// Interaction logic for RptAnalysisSummary1.xaml
    /// </summary>
    public partial class RptAnalysisSummary1 : UserControl
    {
        public RptAnalysisSummary1()
        {
            InitializeComponent();

            // auto size to listviews when not in design mode so it displays in full.  nan = auto
            if (LicenseManager.UsageMode != LicenseUsageMode.Designtime)
            {
                this.Width = double.NaN;
                this.Height = double.NaN;
            }
        }
    }
}
