using MelvoVan.Core;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace MelvoVanWPF.Reports
{
    /// <summary>
    /// Interaction logic for RptAnalysisSummary1.xaml
    /// </summary>
    public partial class RptAnalysisSummary1 : UserControl
    {
        public RptAnalysisSummary1()
        {
            // Must run first so label1 and txtObservedTotal exist before the bindings are
            // attached.
            InitializeComponent();

            // auto size to listviews when not in design mode so it displays in full.  nan = auto
            if (LicenseManager.UsageMode != LicenseUsageMode.Designtime)
            {
                this.Width = double.NaN;
                this.Height = double.NaN;
            }

            InitializeDataBindings();
        }

        /// <summary>
        /// One binding drives the caption and the value, so they always show and hide together.
        /// DisplayObservedTotal resolves against the inherited DataContext.
        /// </summary>
        private void InitializeDataBindings()
        {
            // The observed total and its caption show only where the summary asks for it.
            var visibility = new Binding("DisplayObservedTotal") { Converter = new BooleanToVisibilityConverter() };
            label1.SetBinding(VisibilityProperty, visibility);
            txtObservedTotal.SetBinding(VisibilityProperty, visibility);
            txtObservedTotal.BindTextBlock("Observed_Total");
        }
    }
}
