/*
 * Lays out a report view for a roadway segment. After loading its XAML and, outside the designer,
 * clearing the fixed size so WPF sizes it automatically, it binds each named text block, combo and
 * check box to a property path on the DataContext the host supplies. Inputs, observed counts,
 * expected and predicted values, crash rates and the suffixed predicted breakdowns are each bound
 * with the helper and number format that decides how they are shown.
 */
namespace MelvoVanWPF.Reports {

    /// <summary>
    /// RptCh11Segment1
    /// </summary>
    public partial class RptCh11Segment1 : System.Windows.Controls.UserControl {

        public RptCh11Segment1() {
            InitializeComponent();
            if (System.ComponentModel.LicenseManager.UsageMode != System.ComponentModel.LicenseUsageMode.Designtime) {
                this.Width = double.NaN;
                this.Height = double.NaN;
            }
            // Must follow InitializeComponent, which creates the named controls bound below.
            InitializeDataBindings();
        }

        private void InitializeDataBindings() {
            UIExtensions.BindTextBlockNoConv(cboAnalysisYear, "AnalysisYear");
            UIExtensions.BindTextBlockNoConv(txtRoadwayName, "SegmentName");
            // Combo displays need a lookup source: enum-based dictionaries for road and shoulder
            // types, and static lists on Ch11Segment for lane, shoulder, median and side-slope
            // values.
            UIExtensions.BindTextBlockCombo(cboRoadType, "SegmentType", UIExtensions.GetBindingDictionary<MelvoVan.Core.Ch11.Ch11SegmentTypes>());
            UIExtensions.BindTextBlock(txtL, "L", "0.000");
            UIExtensions.BindTextBlockLong(txtAADT, "AADT");
            UIExtensions.BindTextBlockCombo(cboLW, "LW", MelvoVan.Core.Ch11.Ch11Segment.LaneWidthList);
            UIExtensions.BindTextBlockCombo(cboSW, "SW", MelvoVan.Core.Ch11.Ch11Segment.ShoulderWidthList);
            UIExtensions.BindTextBlockCombo(cboST, "ST", UIExtensions.GetBindingDictionary<MelvoVan.Core.Ch11.Ch11ShoulderTypes>());
            UIExtensions.BindTextBlockCombo(cboMW, "MW", MelvoVan.Core.Ch11.Ch11Segment.MedianWidthTypes);
            UIExtensions.BindTextBlockCombo(cboSideSlope, "SideSlope", MelvoVan.Core.Ch11.Ch11Segment.SideSlopesList);
            // Boolean segment features go through BindTextBlockBool rather than a text binding.
            UIExtensions.BindTextBlockBool(chkLightingPresent, "LightingPresent");
            UIExtensions.BindTextBlockBool(chkAutoSpeedEnf, "AutoSpeedEnf");
            UIExtensions.BindTextBlock(txtCr, "Cr", "0.000");
            // Observed counts pass no format string, unlike the computed values below, which all
            // get explicit formats.
            UIExtensions.BindTextBlock(txtOCTotal, "Observed_Total");
            UIExtensions.BindTextBlock(txtOCFI, "Observed_FI");
            UIExtensions.BindTextBlock(txtOCPDO, "Observed_PDO");
            // Expected per-year values are the only ones bound through BindTextBlockNonNeg; all
            // predicted values use BindTextBlock.
            UIExtensions.BindTextBlockNonNeg(lblNexprs_FI, "NexpectedPerYr_FI", "0.0");
            UIExtensions.BindTextBlockNonNeg(lblNexprs_PDO, "NexpectedPerYr_PDO", "0.0");
            UIExtensions.BindTextBlockNonNeg(lblNexprs_Total, "NexpectedPerYr_Total", "0.0");
            // These summary rows show predicted values to one decimal; the same Npredrs properties
            // are bound again at the end with three decimals, so one property can feed several
            // labels at different precisions.
            UIExtensions.BindTextBlock(lblTotal_FI1, "Npredrs_FI", "0.0");
            UIExtensions.BindTextBlock(lblTotal_FIa1, "Npredrs_FIa", "0.0");
            UIExtensions.BindTextBlock(lblTotal_PDO1, "Npredrs_PDO", "0.0");
            UIExtensions.BindTextBlock(lblTotal_Total1, "Npredrs_Total", "0.0");
            // L feeds these four labels plus txtL, all with three decimals, so a change to its
            // format has to be repeated for each.
            UIExtensions.BindTextBlock(lblL1, "L", "0.000");
            UIExtensions.BindTextBlock(lblL2, "L", "0.000");
            UIExtensions.BindTextBlock(lblL3, "L", "0.000");
            UIExtensions.BindTextBlock(lblL4, "L", "0.000");
            UIExtensions.BindTextBlock(lblCrashRateFI, "CrashRateFI", "0.0");
            UIExtensions.BindTextBlock(lblCrashRatePDO, "CrashRatePDO", "0.0");
            UIExtensions.BindTextBlock(lblCrashRateTotal, "CrashRateTotal", "0.0");
            UIExtensions.BindTextBlock(lblCrashRateFIa, "CrashRateFIa", "0.0");
            // Npredrs_FIa appears again here at three decimals, followed by the six suffixed
            // NpredrsFIa_ properties.
            UIExtensions.BindTextBlock(lblNpredrs_FIa2, "Npredrs_FIa", "0.000");
            UIExtensions.BindTextBlock(lblNpredrsFIa_O1, "NpredrsFIa_O", "0.000");
            UIExtensions.BindTextBlock(lblNpredrsFIa_SVC1, "NpredrsFIa_SVC", "0.000");
            UIExtensions.BindTextBlock(lblNpredrsFIa_A1, "NpredrsFIa_A", "0.000");
            UIExtensions.BindTextBlock(lblNpredrsFIa_RE1, "NpredrsFIa_RE", "0.000");
            UIExtensions.BindTextBlock(lblNpredrsFIa_SS1, "NpredrsFIa_SS", "0.000");
            UIExtensions.BindTextBlock(lblNpredrsFIa_HO1, "NpredrsFIa_HO", "0.000");
            // Total, PDO and FI values for the same six suffixes follow in groups of three, all at
            // three decimals.
            UIExtensions.BindTextBlock(lblNpredrsTotal_O1, "NpredrsTotal_O", "0.000");
            UIExtensions.BindTextBlock(lblNpredrsPDO_O1, "NpredrsPDO_O", "0.000");
            UIExtensions.BindTextBlock(lblNpredrsFI_O1, "NpredrsFI_O", "0.000");
            UIExtensions.BindTextBlock(lblNpredrsTotal_SVC1, "NpredrsTotal_SVC", "0.000");
            UIExtensions.BindTextBlock(lblNpredrsPDO_SVC1, "NpredrsPDO_SVC", "0.000");
            UIExtensions.BindTextBlock(lblNpredrsFI_SVC1, "NpredrsFI_SVC", "0.000");
            UIExtensions.BindTextBlock(lblNpredrsFI_HO1, "NpredrsFI_HO", "0.000");
            UIExtensions.BindTextBlock(lblNpredrsPDO_HO1, "NpredrsPDO_HO", "0.000");
            UIExtensions.BindTextBlock(lblNpredrsTotal_HO1, "NpredrsTotal_HO", "0.000");
            UIExtensions.BindTextBlock(lblNpredrsFI_SS1, "NpredrsFI_SS", "0.000");
            UIExtensions.BindTextBlock(lblNpredrsPDO_SS1, "NpredrsPDO_SS", "0.000");
            UIExtensions.BindTextBlock(lblNpredrsTotal_SS1, "NpredrsTotal_SS", "0.000");
            UIExtensions.BindTextBlock(lblNpredrsFI_RE1, "NpredrsFI_RE", "0.000");
            UIExtensions.BindTextBlock(lblNpredrsPDO_RE1, "NpredrsPDO_RE", "0.000");
            UIExtensions.BindTextBlock(lblNpredrsTotal_RE1, "NpredrsTotal_RE", "0.000");
            UIExtensions.BindTextBlock(lblNpredrsFI_A1, "NpredrsFI_A", "0.000");
            UIExtensions.BindTextBlock(lblNpredrsPDO_A1, "NpredrsPDO_A", "0.000");
            UIExtensions.BindTextBlock(lblNpredrsTotal_A1, "NpredrsTotal_A", "0.000");
            // The overall predicted values close the list at three decimals, repeating the
            // properties shown to one decimal in the summary rows.
            UIExtensions.BindTextBlock(lblNpredrs_Total2, "Npredrs_Total", "0.000");
            UIExtensions.BindTextBlock(lblNpredrs_PDO2, "Npredrs_PDO", "0.000");
            UIExtensions.BindTextBlock(lblNpredrs_FI2, "Npredrs_FI", "0.000");
        }
    }
}
