/*
 * Shows one road segment's stored inputs and computed results as a report panel. The constructor
 * loads the XAML layout and lets the control size itself outside the designer. It then attaches
 * each named element to a data property by name through the shared extension helpers. Step 1 binds
 * identifiers, attributes and observed crash counts; Step 2 binds expected values, rates,
 * predicted values and the per-crash-type breakdown. The control sets no data source of its own.
 */
using System.ComponentModel;
using System.Windows.Controls;

using MelvoVan.Core.Ch10;
using System.Windows;
using MelvoVanWPF.Common;

namespace MelvoVanWPF.Reports
{
    //interaction logic for RptCh10Segment1.xaml
    public partial class RptCh10Segment1 : UserControl
    {
        public RptCh10Segment1()
        {
            // InitializeComponent must run first: it creates the named elements from the XAML, and
            // every field used in InitializeDataBindings would be null before it.
            this.InitializeComponent();

            // Inside a design surface the fixed size from the XAML is kept; only at run time is it
            // replaced.
            if (LicenseManager.UsageMode != LicenseUsageMode.Designtime)
            {
                // NaN is WPF's Auto size, so the panel takes its size from its content and parent
                // layout instead of a fixed width and height.
                Width = double.NaN;
                Height = double.NaN;
            }
            // Insert code required on object creation below this point.
 
            InitializeDataBindings();
           
        }

        /// <summary>
        /// Property names are passed as plain strings, so renaming a property in the bound type is
        /// not caught by the compiler and must be mirrored here by hand.
        /// </summary>
        private void InitializeDataBindings()
        {
            var booleanConverter = new InverseBoolConverter();

            //Step 1: Segment Data form Database
             
            //Segment Identifiers
            cboAnalysisYear.BindTextBlockNoConv("AnalysisYear");
            txtRoadwayName.BindTextBlockNoConv("SegmentName");

            // If the second argument is applied as a .NET numeric format, "0.000" fixes three
            // decimal places, so 1.23456 shows as 1.235 and 2 shows as 2.000.
            txtL.BindTextBlock("L","0.000");                                     //3 sigfigs
            txtAADT.BindTextBlockLong("AADT");

            //Segment Attributes
            cboLW.BindTextBlockCombo("LW", Ch10Segment.LaneWidthList);
            // The lane and shoulder width combos take their item lists from static members of
            // Ch10Segment, so the choices offered follow that type's lists.
            cboSW.BindTextBlockCombo("SW", Ch10Segment.ShoulderWidthList); 
            
            // Shoulder type uses a dictionary built generically for the Ch10ShoulderTypes enum
            // rather than a fixed list.
            cboST.BindTextBlockCombo("ST", UIExtensions.GetBindingDictionary<Ch10ShoulderTypes>());
            
            txtLHC.BindTextBlock("LHC", "0.00");
            txtRC.BindTextBlock("RC");                                      //int
            // Boolean properties go through BindTextBlockBool, a separate helper from the numeric
            // bindings.
            chkSpiralTCurve.BindTextBlockBool("SpiralTCurve");    //bool

            txtSEV.BindTextBlock("SEV", "0.00");
            txtGrade.BindTextBlock("Grade");
            txtDD.BindTextBlock("DD");                                             //int

                        
            chkCRS.BindTextBlockBool("CRS");                   //bool
            chkPassLane.BindTextBlockBool("PassLane");                 //bool
            chkTWTL.BindTextBlockBool("TWLT");                         //bool
            
            cboRHR.BindTextBlockNoConv("RHR");

            chkSegmentLighting.BindTextBlockBool("SegmentLighting");    //bool
            chkAutoSpeedEnf.BindTextBlockBool("AutoSpeedEnf");          //bool
            txtCr.BindTextBlock("Cr", "0.000");                       //3 sigfigs


            // Observed counts are bound with no format argument, unlike the decimal values around
            // them.
            txtOCTotal.BindTextBlock("Observed_Total");           //int
            txtOCFI.BindTextBlock("Observed_FI");                 //int
            txtOCPDO.BindTextBlock("Observed_PDO");               //int


            //Step 2: Results table
            //EB Adjustment
            lblNexprs_FI.BindTextBlockNonNeg("NexpectedPerYr_FI", "0.0");  
            // Expected-per-year values use BindTextBlockNonNeg, a different helper from the rates
            // and predicted values below; all three show one decimal place.
            lblNexprs_PDO.BindTextBlockNonNeg("NexpectedPerYr_PDO", "0.0");
            lblNexprs_Total.BindTextBlockNonNeg("NexpectedPerYr_Total", "0.0");

            lblCrashRateTotal.BindTextBlock("CrashRateTotal", "0.0");     
            lblCrashRatePDO.BindTextBlock("CrashRatePDO", "0.0");
            lblCrashRateFI.BindTextBlock("CrashRateFI", "0.0");

            // These values take three decimals where the rows above take one, so 0.4567 shows as
            // 0.457 rather than 0.5.
            lblCSD_Total1.BindTextBlock("CSD_Total", "0.000");        
            lblCSD_PDO1.BindTextBlock("CSD_PDO", "0.000");
            lblCSD_FI1.BindTextBlock("CSD_FI", "0.000");

            //NPredicted
            lblNpredrs_FI2.BindTextBlock("Npredrs_FI", "0.0");              
            lblNpredrs_PDO2.BindTextBlock("Npredrs_PDO", "0.0");
            lblNpredrs_Total2.BindTextBlock("Npredrs_Total", "0.0");


            //SSCF Crash Severity Distribution
            lblNpredrsFI_An1.BindTextBlock("NpredrsFI_An", "0.000");         
            // Each crash type is a row of three labels, FI, PDO and Total, bound to properties
            // sharing that suffix; adding a type needs new elements in the XAML and three calls
            // here.
            lblNpredrsPDO_An1.BindTextBlock("NpredrsPDO_An", "0.000");
            lblNpredrsTotal_An1.BindTextBlock("NpredrsTotal_An", "0.000");

            lblNpredrsFI_B1.BindTextBlock("NpredrsFI_B", "0.000");
            lblNpredrsPDO_B1.BindTextBlock("NpredrsPDO_B", "0.000");           
            lblNpredrsTotal_B1.BindTextBlock("NpredrsTotal_B", "0.000");
            
            lblNpredrsFI_Pe1.BindTextBlock("NpredrsFI_Pe", "0.000");
            lblNpredrsPDO_Pe1.BindTextBlock("NpredrsPDO_Pe", "0.000");
            lblNpredrsTotal_Pe1.BindTextBlock("NpredrsTotal_Pe", "0.000");

            lblNpredrsFI_Ov1.BindTextBlock("NpredrsFI_Ov", "0.000");
            lblNpredrsPDO_Ov1.BindTextBlock("NpredrsPDO_Ov", "0.000");
            lblNpredrsTotal_Ov1.BindTextBlock("NpredrsTotal_Ov", "0.000");

            lblNpredrsFI_RoR1.BindTextBlock("NpredrsFI_RoR", "0.000");      
            lblNpredrsPDO_RoR1.BindTextBlock("NpredrsPDO_RoR", "0.000");           
            lblNpredrsTotal_RoR1.BindTextBlock("NpredrsTotal_RoR", "0.000");
            
            lblNpredrsFI_OSVC1.BindTextBlock("NpredrsFI_OSVC", "0.000");            
            lblNpredrsPDO_OSVC1.BindTextBlock("NpredrsPDO_OSVC", "0.000");           
            lblNpredrsTotal_OSVC1.BindTextBlock("NpredrsTotal_OSVC", "0.000");

            // The TotalSVC and TotalMVC rows are bound like the others; any sum they show comes
            // from the bound properties, since this control does no arithmetic.
            lblNpredrsFI_TotalSVC1.BindTextBlock("NpredrsFI_TotalSVC", "0.000");            
            lblNpredrsPDO_TotalSVC1.BindTextBlock("NpredrsPDO_TotalSVC", "0.000");            
            lblNpredrsTotal_TotalSVC1.BindTextBlock("NpredrsTotal_TotalSVC", "0.000");

            lblNpredrsFI_A1.BindTextBlock("NpredrsFI_A", "0.000");
            lblNpredrsPDO_A1.BindTextBlock("NpredrsPDO_A", "0.000");
            lblNpredrsTotal_A1.BindTextBlock("NpredrsTotal_A", "0.000");

            lblNpredrsFI_HO1.BindTextBlock("NpredrsFI_HO", "0.000");            
            lblNpredrsPDO_HO1.BindTextBlock("NpredrsPDO_HO", "0.000");
            lblNpredrsTotal_HO1.BindTextBlock("NpredrsTotal_HO", "0.000");

            lblNpredrsFI_RE1.BindTextBlock("NpredrsFI_RE", "0.000");
            lblNpredrsPDO_RE1.BindTextBlock("NpredrsPDO_RE", "0.000");                    
            lblNpredrsTotal_RE1.BindTextBlock("NpredrsTotal_RE", "0.000");

            lblNpredrsFI_SS1.BindTextBlock("NpredrsFI_SS", "0.000");
            lblNpredrsPDO_SS1.BindTextBlock("NpredrsPDO_SS", "0.000");
            lblNpredrsTotal_SS1.BindTextBlock("NpredrsTotal_SS", "0.000");

            lblNpredrsFI_OMVC1.BindTextBlock("NpredrsFI_OMVC", "0.000");
            lblNpredrsPDO_OMVC1.BindTextBlock("NpredrsPDO_OMVC", "0.000");
            lblNpredrsTotal_OMVC1.BindTextBlock("NpredrsTotal_OMVC", "0.000");

            lblNpredrsFI_TotalMVC1.BindTextBlock("NpredrsFI_TotalMVC", "0.000");
            lblNpredrsPDO_TotalMVC1.BindTextBlock("NpredrsPDO_TotalMVC", "0.000");           
            lblNpredrsTotal_TotalMVC1.BindTextBlock("NpredrsTotal_TotalMVC", "0.000");
            
        }
    }
}
