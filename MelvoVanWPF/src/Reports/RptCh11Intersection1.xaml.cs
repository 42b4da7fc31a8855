/*
 * Code-behind for a report user control that sets up its controls once, in the constructor.
 * InitializeComponent builds the XAML-named controls, outside the designer the size is made
 * automatic, and InitializeDataBindings then pairs each control with a named value through the
 * Bind extension helpers, most with a numeric format string. No fields or state are kept beyond
 * the generated controls.
 */
using System.Windows;
using System.Windows.Controls;

using MelvoVan.Core.Ch11;

using MelvoVanWPF.Common;

namespace MelvoVanWPF.Reports
{
    /// <summary>
    /// Interaction logic for RptCh11Intersection1.xaml
    /// </summary>
    public partial class RptCh11Intersection1 : UserControl
    {

        public RptCh11Intersection1()
        {
            // This must run first, because it creates the named controls that
            // InitializeDataBindings uses; binding before it would find those fields null.
            this.InitializeComponent();

            // Insert code required on object creation below this point.
            if (!(System.ComponentModel.LicenseManager.UsageMode == System.ComponentModel.LicenseUsageMode.Designtime))
            {
                // NaN is the WPF Auto size, so at runtime the report sizes to its content and
                // container instead of the fixed designer size, while in the designer the XAML
                // size is kept.
                this.Width = double.NaN;
                this.Height = double.NaN;
            }

            InitializeDataBindings();
        }

        private void InitializeDataBindings()
        {
            var inverter = new InverseBoolConverter();
        
            
            

            this.cboAnalysisYear.BindTextBlockNoConv("AnalysisYear");
            this.txtMajorStreet.BindTextBlockNoConv("MajorStreet");
            this.txtMinorStreet.BindTextBlockNoConv("MinorStreet");
            this.cboIntersectionType.BindTextBlockCombo("IntersectionType", UIExtensions.GetBindingDictionary<Ch11IntersectionTypes>());
            this.txtAADTmajor.BindTextBlockLong("AADTmajor");
            this.txtAADTminor.BindTextBlockLong("AADTminor");
            this.txtSkewAngle.BindTextBlock("SkewAngle");
            this.txtNLTLanes.BindTextBlock("NLTLanes");
            this.txtNRTLanes.BindTextBlock("NRTLanes");
            this.chkLightingPresent.BindTextBlockBool("LightingPresent");
            // Read as a .NET custom numeric format, "0.00" would show a Ci of 1.234 as 1.23, and
            // "0.000" would keep three places.
            this.txtCi.BindTextBlock("Ci", "0.00");
            this.txtOCFI.BindTextBlock("Observed_FI");
            this.txtOCPDO.BindTextBlock("Observed_PDO");
            this.txtOCTotal.BindTextBlock("Observed_Total");

            // The expected per-year values go through the NonNeg helper at one decimal, unlike the
            // predicted values below, which use the plain helper.
            this.lblNexprs_FI.BindTextBlockNonNeg("NexpectedPerYr_FI", "0.0");
            this.lblNexprs_PDO.BindTextBlockNonNeg("NexpectedPerYr_PDO", "0.0");
            this.lblNexprs_Total.BindTextBlockNonNeg("NexpectedPerYr_Total", "0.0");

            this.lblTotal_FI1.BindTextBlock("Npredint_FI", "0.0");
            this.lblTotal_PDO1.BindTextBlock("Npredint_PDO", "0.0");
            this.lblTotal_Total1.BindTextBlock("Npredint_Total", "0.0");
            this.lblTotal_FIa1.BindTextBlock("Npredint_FIa", "0.0");
            // Npredint_FIa is bound a second time here, at three decimals, for the breakdown rows
            // that follow; the line above shows it at one decimal.
            this.lblNpredint_FIa2.BindTextBlock("Npredint_FIa", "0.000");

            this.lblNpredintFIa_O1.BindTextBlock("NpredintFIa_O", "0.000");
            this.lblNpredintFIa_SVC1.BindTextBlock("NpredintFIa_SVC", "0.000");
            this.lblNpredintFIa_A1.BindTextBlock("NpredintFIa_A", "0.000");
            this.lblNpredintFIa_RE1.BindTextBlock("NpredintFIa_RE", "0.000");
            this.lblNpredintFIa_SS1.BindTextBlock("NpredintFIa_SS", "0.000");
            this.lblNpredintFIa_HO1.BindTextBlock("NpredintFIa_HO", "0.000");

            this.lblNpredintTotal_O1.BindTextBlock("NpredintTotal_O", "0.000");
            this.lblNpredintPDO_O1.BindTextBlock("NpredintPDO_O", "0.000");
            this.lblNpredintFI_O1.BindTextBlock("NpredintFI_O", "0.000");

            this.lblNpredintTotal_SVC1.BindTextBlock("NpredintTotal_SVC", "0.000");
            this.lblNpredintPDO_SVC1.BindTextBlock("NpredintPDO_SVC", "0.000");
            this.lblNpredintFI_SVC1.BindTextBlock("NpredintFI_SVC", "0.000");

            this.lblNpredintFI_HO1.BindTextBlock("NpredintFI_HO", "0.000");
            this.lblNpredintPDO_HO1.BindTextBlock("NpredintPDO_HO", "0.000");
            this.lblNpredintTotal_HO1.BindTextBlock("NpredintTotal_HO", "0.000");

            this.lblNpredintFI_SS1.BindTextBlock("NpredintFI_SS", "0.000");
            this.lblNpredintPDO_SS1.BindTextBlock("NpredintPDO_SS", "0.000");
            this.lblNpredintTotal_SS1.BindTextBlock("NpredintTotal_SS", "0.000");

            this.lblNpredintFI_RE1.BindTextBlock("NpredintFI_RE", "0.000");
            this.lblNpredintPDO_RE1.BindTextBlock("NpredintPDO_RE", "0.000");
            this.lblNpredintTotal_RE1.BindTextBlock("NpredintTotal_RE", "0.000");

            this.lblNpredintFI_A1.BindTextBlock("NpredintFI_A", "0.000");
            this.lblNpredintPDO_A1.BindTextBlock("NpredintPDO_A", "0.000");
            this.lblNpredintTotal_A1.BindTextBlock("NpredintTotal_A", "0.000");

            // These closing totals reuse Npredint_Total, Npredint_PDO and Npredint_FI, which are
            // already bound at one decimal above, now at three decimals to match the per-type
            // rows.
            this.lblNpredint_Total2.BindTextBlock("Npredint_Total", "0.000");
            this.lblNpredint_PDO2.BindTextBlock("Npredint_PDO", "0.000");
            this.lblNpredint_FI2.BindTextBlock("Npredint_FI", "0.000");
        }
    }
}
