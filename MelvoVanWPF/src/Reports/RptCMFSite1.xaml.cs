/*
 * Builds a report view for a countermeasure site. It registers a facility-type dictionary as a
 * resource, loads the XAML, and lets the control size itself at run time. It then binds its text
 * blocks and three countermeasure slots to properties by name. No source object is set here, so
 * every path resolves against the DataContext the host assigns.
 */
namespace MelvoVanWPF.Reports {

    /// <summary>
    /// RptCMFSite1
    /// </summary>
    public partial class RptCMFSite1 : System.Windows.Controls.UserControl {

        public RptCMFSite1() {
            // Added before InitializeComponent, so the templates' StaticResource finds it.
            Resources.Add("CMFFacilityTypes", UIExtensions.GetBindingDictionary<MelvoVan.Core.CMFs.CMF_FacilityType>());
            InitializeComponent();
            // Outside the designer, a NaN width and height make WPF size the control to its
            // content and container instead of any fixed size loaded from XAML.
            if (System.ComponentModel.LicenseManager.UsageMode != System.ComponentModel.LicenseUsageMode.Designtime) {
                this.Width = double.NaN;
                this.Height = double.NaN;
            }
            // Runs after InitializeComponent because the named controls it binds are only created
            // there.
            InitializeDataBindings();
        }

        private void InitializeDataBindings() {
            UIExtensions.BindTextBlockNoConv(cboAnalysisYear, "AnalysisYear");
            UIExtensions.BindTextBlockNoConv(txtSiteName, "SegmentName");
            UIExtensions.BindTextBlock(txtOCFI, "Observed_FI", "0.##");
            UIExtensions.BindTextBlock(txtOCPDO, "Observed_PDO", "0.##");
            UIExtensions.BindTextBlock(txtOCTotal, "Observed_Total", "0.##");
            UIExtensions.BindTextBlockCombo(cboCMF1, "CMF1SelectedType", UIExtensions.GetBindingDictionary<MelvoVan.Core.CMFs.CMF_Types>());
            UIExtensions.BindTextBlockCombo(cboCMF2, "CMF2SelectedType", UIExtensions.GetBindingDictionary<MelvoVan.Core.CMFs.CMF_Types>());
            UIExtensions.BindTextBlockCombo(cboCMF3, "CMF3SelectedType", UIExtensions.GetBindingDictionary<MelvoVan.Core.CMFs.CMF_Types>());
            // Each countermeasure shows its inputs through the DataTemplate for its CMF_* type.
            lblCMF1Content.SetBinding(System.Windows.Controls.ContentControl.ContentProperty, "CMF1");
            lblCMF2Content.SetBinding(System.Windows.Controls.ContentControl.ContentProperty, "CMF2");
            lblCMF3Content.SetBinding(System.Windows.Controls.ContentControl.ContentProperty, "CMF3");
        }
    }
}
