using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace MelvoVanWPF.UserControls
{
    /// <summary>
    /// Interaction logic for UCSummary.xaml
    /// </summary>
    public partial class UCSummary : UserControl
    {
        public UCSummary()
        {
            // Builds parentSP and txtObservedTotal; they are unusable before this runs.
            InitializeComponent();

            // DataContext is a SiteSummary or an AnalysisSummary; only the latter has
            // Observed_Total, and only it can show the box (DisplayObservedTotal).
            lblSiteTitle.BindTextBlockNoConv("SiteTitle");
            txtObservedTotal.BindTextBox("Observed_Total");
            spObservedTotal.SetBinding(VisibilityProperty,
                new Binding("DisplayObservedTotal") { Converter = new BooleanToVisibilityConverter() });
            icSummaryResults.SetBinding(ItemsControl.ItemsSourceProperty, new Binding("SummaryResults"));
        }
    }
}
