namespace MelvoVanWPF.Reports {

    /// <summary>
    /// RptCMFSite1
    /// </summary>
    public partial class RptCMFSite1 : System.Windows.Controls.UserControl {

        /// <summary>
        /// Report view for a site's analysis year, observed crashes and its three selected CMF
        /// types, filled through data bindings.
        /// </summary>
        public RptCMFSite1() {
            InitializeComponent();
            if (System.ComponentModel.LicenseManager.UsageMode != System.ComponentModel.LicenseUsageMode.Designtime) {
                // NaN lets the control size to its content at run time, while the designer keeps
                // the fixed size it was laid out at.
                this.Width = double.NaN;
                this.Height = double.NaN;
            }
            InitializeDataBindings();
        }

        private void InitializeDataBindings() {
            UIExtensions.BindTextBlockNoConv(cboAnalysisYear, "AnalysisYear");
            UIExtensions.BindTextBlockCombo(cboCMF1, "CMF1SelectedType", UIExtensions.GetBindingDictionary<MelvoVan.Core.CMFs.CMF_Types>());
            UIExtensions.BindTextBlockCombo(cboCMF2, "CMF2SelectedType", UIExtensions.GetBindingDictionary<MelvoVan.Core.CMFs.CMF_Types>());
            UIExtensions.BindTextBlockCombo(cboCMF3, "CMF3SelectedType", UIExtensions.GetBindingDictionary<MelvoVan.Core.CMFs.CMF_Types>());
        }
    }
}
