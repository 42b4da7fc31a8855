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
            this.InitializeDataBindings();
        }

        /// <summary>
        /// Binds countermeasure n's row of factors (txtCMF{kind}n, txtSError{kind}n), its bounds
        /// (lblCMFn{kind}LB/UB) and its crash estimates (lblCMFn_{kind}LB/UB and lblCMFn_{kind}) to
        /// CMFn's properties of that kind; a CMFn that is null leaves its row blank.
        /// </summary>
        private void InitializeDataBindings()
        {
            for (int n = 1; n <= 3; n++)
            {
                string cmf = "CMF" + n + ".";
                foreach (string kind in new[] { "Total", "FI", "SP", "PDO" })
                {
                    // The Total controls and the total CMF bounds carry no kind in their names.
                    string k = (kind == "Total") ? string.Empty : kind;
                    string bound = cmf + "CMF" + ((kind == "Total") ? string.Empty : "_" + kind);
                    this.Bind("txtCMF" + k + n, cmf + "CMF_" + kind, "0.000");
                    this.Bind("txtSError" + k + n, cmf + "StandardError_" + kind, "0.000");
                    // Countermeasure 1's SP and PDO lower bounds are named lblCMFSP1LB and lblCMFPDO1LB.
                    this.Bind((n == 1 && (kind == "SP" || kind == "PDO")) ? "lblCMF" + k + n + "LB" : "lblCMF" + n + k + "LB", bound + "LB", "0.000");
                    this.Bind("lblCMF" + n + k + "UB", bound + "UB", "0.000");
                    this.Bind("lblCMF" + n + "_" + kind + "LB", cmf + kind + "CrashesLB", "0.00");
                    this.Bind("lblCMF" + n + "_" + kind + "UB", cmf + kind + "CrashesUB", "0.00");
                    this.Bind("lblCMF" + n + "_" + kind, cmf + kind + "Crashes", "0.00");
                }
            }
            this.lblCombinedCMF.BindTextBlock("CombinedTotalCrashes", "0.00");
        }

        private void Bind(string name, string path, string format)
        {
            ((TextBlock)this.FindName(name)).BindTextBlock(path, format);
        }
    }
}
