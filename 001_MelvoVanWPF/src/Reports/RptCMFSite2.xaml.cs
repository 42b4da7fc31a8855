namespace MelvoVanWPF.Reports
{
    using System.ComponentModel;
    using System.Runtime.CompilerServices;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using System.Windows.Media.Animation;
    using MelvoVan.Core;
    using NLog;

    public partial class RptCMFSite2 : UserControl
    {
        public RptCMFSite2()
        {
            this.InitializeComponent();
            // Only outside the designer, so the designer keeps a fixed preview size.
            if (LicenseManager.UsageMode != LicenseUsageMode.Designtime)
            {
                // NaN clears any fixed size, letting the hosting layout or content size the
                // report.
                base.Width = double.NaN;
                base.Height = double.NaN;
            }
        }
    }
}
