/*
 * A WPF user control that lays out a read-only report of one segment's inputs and computed
 * results. The constructor builds the XAML elements, lets the control size itself outside the
 * designer, and then binds each named element to a property by name, using extension methods from
 * MelvoVanWPF.Common. Each value gets a binding variant and, where given, a pattern such as
 * "0.000". Several properties feed more than one element with different patterns, so one value can
 * appear in more than one place and precision on the report.
 */
using System.Windows.Controls;
using MelvoVanWPF.Common;
using MelvoVan.Core.Ch12;

namespace MelvoVanWPF.Reports
{
    public partial class RptCh12Segment1 : UserControl
    {
        public RptCh12Segment1()
        {
            InitializeComponent();
            // The designer reports Designtime here, so it keeps the fixed size set in XAML for
            // layout preview. At run time Width and Height become NaN, which WPF treats as auto,
            // so the report sizes to its content or container.
            if (System.ComponentModel.LicenseManager.UsageMode != System.ComponentModel.LicenseUsageMode.Designtime)
            {
                this.Width = double.NaN;
                this.Height = double.NaN;
            }
            // This must run after InitializeComponent, because the named elements used in the
            // bindings are only assigned there; calling it earlier would dereference null fields.
            InitializeDataBindings();
        }

        /// <summary>
        /// Binds every element by property name, so renaming a property on the bound object breaks
        /// its element with no compile-time error. Elements are bound in input, observed, expected
        /// and breakdown order.
        /// </summary>
        public void InitializeDataBindings()
        {
            var inv = new InverseBoolConverter();
            cboAnalysisYear.BindTextBlockNoConv("AnalysisYear");
            txtRoadwayName.BindTextBlockNoConv("SegmentName");
            // Combo-style fields receive a lookup built from the enum type, so the stored value is
            // shown through that lookup rather than as the raw value.
            cboRoadType.BindTextBlockCombo("RoadType", UIExtensions.GetBindingDictionary<Ch12RoadTypes>());
            txtL.BindTextBlock("L", "0.000");
            // AADT uses the Long variant, unlike the other numeric inputs.
            txtAADT.BindTextBlockLong("AADT");
            cboTypeParking.BindTextBlockCombo("TypeParking", UIExtensions.GetBindingDictionary<ParkingTypes>());
            cboLandUse.BindTextBlockCombo("LandUse", UIExtensions.GetBindingDictionary<LandUseTypes>());
            txtCurbL.BindTextBlock("CurbL", "0.000");
            // MW and SpeedCategory take their lookups from static members of Ch12Segment instead
            // of an enum.
            cboMW.BindTextBlockCombo("MW", Ch12Segment.MedianWidthTypes);
            // Checkbox-style flags use the Bool variant.
            chkLightingPresent.BindTextBlockBool("LightingPresent");
            chkAutoSpeedEnf.BindTextBlockBool("AutoSpeedEnf");
            txtMajComDr.BindTextBlock("MajComDr");
            txtMinComDr.BindTextBlock("MinComDr");
            txtMajIndDr.BindTextBlock("MajIndDr");
            txtMinIndDr.BindTextBlock("MinIndDr");
            txtMajResDr.BindTextBlock("MajResDr");
            txtMinResDr.BindTextBlock("MinResDr");
            txtOtherDr.BindTextBlock("OtherDr");
            cboSpeedCategory.BindTextBlockCombo("SpeedCategory", Ch12Segment.SpeedCategoryTypes);
            txtRFODensity.BindTextBlock("RFODensity");
            txtOffset.BindTextBlock("Offset");
            txtCr.BindTextBlock("Cr", "0.000");
            // Observed counts are laid out as a grid of three categories by FI, PDO and Total,
            // with no format pattern.
            txtOCMVCNDFI.BindTextBlock("Observed_MVCND_FI");
            txtOCMVCDFI.BindTextBlock("Observed_MVCD_FI");
            txtOCSVCFI.BindTextBlock("Observed_SVC_FI");
            txtOCMVCNDPDO.BindTextBlock("Observed_MVCND_PDO");
            txtOCMVCDPDO.BindTextBlock("Observed_MVCD_PDO");
            txtOCSVCPDO.BindTextBlock("Observed_SVC_PDO");
            txtOCMVCNDTotal.BindTextBlock("Observed_MVCND_Total");
            txtOCMVCDTotal.BindTextBlock("Observed_MVCD_Total");
            txtOCSVCTotal.BindTextBlock("Observed_SVC_Total");
            // Only these three expected-per-year values use the NonNeg variant; every other
            // numeric result uses plain BindTextBlock.
            lblNexprs_FI.BindTextBlockNonNeg("NexpectedPerYr_FI", "0.0");
            lblNexprs_PDO.BindTextBlockNonNeg("NexpectedPerYr_PDO", "0.0");
            lblNexprs_Total.BindTextBlockNonNeg("NexpectedPerYr_Total", "0.0");
            // Total_FI, Total_PDO and Total_Total are bound here with "0.0" and again at the end
            // of the method with "0.000".
            lblTotal_FI1.BindTextBlock("Total_FI", "0.0");
            lblTotal_PDO1.BindTextBlock("Total_PDO", "0.0");
            lblTotal_Total1.BindTextBlock("Total_Total", "0.0");
            // L feeds three more labels at "0.00", while txtL shows it at "0.000".
            lblL1.BindTextBlock("L", "0.00");
            lblL2.BindTextBlock("L", "0.00");
            lblL3.BindTextBlock("L", "0.00");
            lblCrashRateFI.BindTextBlock("CrashRateFI", "0.0");
            lblCrashRatePDO.BindTextBlock("CrashRatePDO", "0.0");
            lblCrashRateTotal.BindTextBlock("CrashRateTotal", "0.0");
            lblMVCD_Nbrdwy_Total1.BindTextBlock("MVCD_Nbrdwy_Total", "0.000");
            lblMVCD_Nbrdwy_PDO1.BindTextBlock("MVCD_Nbrdwy_PDO", "0.000");
            lblMVCD_Nbrdwy_FI1.BindTextBlock("MVCD_Nbrdwy_FI", "0.000");
            lblNbrmvTotal_SOD1.BindTextBlock("NbrmvTotal_SOD", "0.000");
            lblNbrmvPDO_SOD1.BindTextBlock("NbrmvPDO_SOD", "0.000");
            lblNbrmvFI_SOD1.BindTextBlock("NbrmvFI_SOD", "0.000");
            lblNbrmvFI_RE1.BindTextBlock("NbrmvFI_RE", "0.000");
            lblNbrmvPDO_RE1.BindTextBlock("NbrmvPDO_RE", "0.000");
            lblNbrmvTotal_RE1.BindTextBlock("NbrmvTotal_RE", "0.000");
            lblNbrmvFI_HO1.BindTextBlock("NbrmvFI_HO", "0.000");
            lblNbrmvPDO_HO1.BindTextBlock("NbrmvPDO_HO", "0.000");
            lblNbrmvTotal_HO1.BindTextBlock("NbrmvTotal_HO", "0.000");
            lblNbrmvFI_A1.BindTextBlock("NbrmvFI_A", "0.000");
            lblNbrmvPDO_A1.BindTextBlock("NbrmvPDO_A", "0.000");
            lblNbrmvTotal_A1.BindTextBlock("NbrmvTotal_A", "0.000");
            lblNbrmvFI_SSD1.BindTextBlock("NbrmvFI_SSD", "0.000");
            lblNbrmvPDO_SSD1.BindTextBlock("NbrmvPDO_SSD", "0.000");
            lblNbrmvTotal_SSD1.BindTextBlock("NbrmvTotal_SSD", "0.000");
            lblNbrmvFI_OMVC1.BindTextBlock("NbrmvFI_O", "0.000");
            lblNbrmvPDO_OMVC1.BindTextBlock("NbrmvPDO_O", "0.000");
            lblNbrmvTotal_OMVC1.BindTextBlock("NbrmvTotal_O", "0.000");
            // These multiple-vehicle subtotals sit below the per-type rows bound just above.
            lblMVC_Subtotal_FI.BindTextBlock("MVC_Subtotal_FI", "0.000");
            lblMVC_Subtotal_PDO.BindTextBlock("MVC_Subtotal_PDO", "0.000");
            lblMVC_Subtotal_Total.BindTextBlock("MVC_Subtotal_Total", "0.000");
            lblNbrsvFI_An1.BindTextBlock("NbrsvFI_An", "0.000");
            lblNbrsvPDO_An1.BindTextBlock("NbrsvPDO_An", "0.000");
            lblNbrsvTotal_An1.BindTextBlock("NbrsvTotal_An", "0.000");
            lblNbrsvFI_FO1.BindTextBlock("NbrsvFI_FO", "0.000");
            lblNbrsvPDO_FO1.BindTextBlock("NbrsvPDO_FO", "0.000");
            lblNbrsvTotal_FO1.BindTextBlock("NbrsvTotal_FO", "0.000");
            lblNbrsvFI_OO1.BindTextBlock("NbrsvFI_OO", "0.000");
            lblNbrsvPDO_OO1.BindTextBlock("NbrsvPDO_OO", "0.000");
            lblNbrsvTotal_OO1.BindTextBlock("NbrsvTotal_OO", "0.000");
            lblNbrsvFI_OSVC1.BindTextBlock("NbrsvFI_OSVC", "0.000");
            lblNbrsvPDO_OSVC1.BindTextBlock("NbrsvPDO_OSVC", "0.000");
            lblNbrsvTotal_OSVC1.BindTextBlock("NbrsvTotal_OSVC", "0.000");
            // Npedr and Nbiker each feed two labels at the same precision.
            lblNpedr2.BindTextBlock("Npedr", "0.000");
            lblNpedr3.BindTextBlock("Npedr", "0.000");
            lblNbiker2.BindTextBlock("Nbiker", "0.000");
            lblNbiker3.BindTextBlock("Nbiker", "0.000");
            lblSVC_Subtotal_FI.BindTextBlock("SVC_Subtotal_FI", "0.000");
            lblSVC_Subtotal_PDO.BindTextBlock("SVC_Subtotal_PDO", "0.000");
            lblSVC_Subtotal_Total.BindTextBlock("SVC_Subtotal_Total", "0.000");
            // The grand totals are bound last at three decimals, the second time these properties
            // appear in this method.
            lblTotal_FI.BindTextBlock("Total_FI", "0.000");
            lblTotal_PDO.BindTextBlock("Total_PDO", "0.000");
            lblTotal_Total.BindTextBlock("Total_Total", "0.000");
        }
    }
}
