/*
 * Code-behind for an intersection input and results panel. The constructor fills the year and
 * intersection-type combo boxes, then binds each input box two-way to a property of the data
 * context and fills each output label through UIExtensions, which reads values by reflection and
 * re-reads them on every output refresh. When the data context becomes a Ch10Intersection, the
 * site-defining inputs are enabled or disabled depending on whether it is a child item.
 */
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using MelvoVan.Core.Ch10;
using MelvoVanWPF.Common;

namespace MelvoVanWPF.UserControls
{
    /// <summary>
    /// Interaction logic for UCCh10Intersection.xaml
    /// </summary>
    public partial class UCCh10Intersection
    {
        /// <summary>
        /// InitializeComponent must run first, because it creates the combo boxes, text boxes and
        /// labels that the setup methods use.
        /// </summary>
        public UCCh10Intersection()
        {
            InitializeComponent();
            // At run time Width and Height become NaN, which WPF treats as Auto, so the control
            // takes its size from layout; in the designer the XAML sizes stay.
            if (LicenseManager.UsageMode != LicenseUsageMode.Designtime)
            {
                Width = double.NaN;
                Height = double.NaN;
            }
            // addl setup
            InitializeComboBoxes();
            // Output labels are filled by BindTextBlock, which reads DataContext at this moment;
            // with no DataContext yet those labels get no text and no refresh handler, while the
            // input bindings still resolve once a DataContext arrives.
            InitializeDataBindings();
            // Subscribed last, so the handler runs only on DataContext changes that happen after
            // construction.
            DataContextChanged += UCDataContextChanged;
        }

        private void UCDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // Any other DataContext type, or null, leaves every IsEnabled value as it was.
            if (DataContext != null && DataContext is Ch10Intersection)
            {
                // True when the item is not a child, so these site-defining inputs stay editable.
                // AADT, year and observed counts are never locked.
                var isEditable = !((Ch10Intersection)DataContext).IsChild;
                // Each control takes the same flag, so switching to a non-child item re-enables
                // all of them and switching to a child disables them all.
                txtMajorStreet.IsEnabled = isEditable;
                txtMinorStreet.IsEnabled = isEditable;
                cboIntersectionType.IsEnabled = isEditable;
                txtSkewAngle.IsEnabled = isEditable;
                txtNLTLanes.IsEnabled = isEditable;
                txtNRTLanes.IsEnabled = isEditable;
                chkLightingPresent.IsEnabled = isEditable;
                txtCi.IsEnabled = isEditable;
                chkOverride.IsEnabled = isEditable;
                // pni is also read-only unless OverrideLocals is set, through its binding in
                // InitializeDataBindings; a disabled box can't be edited whatever that binding
                // says.
                txtpni.IsEnabled = isEditable;
            }
        }

        /// <summary>
        /// The year list runs from 2005 to 2099 inclusive: numberOfYears is 94, and Range starts at
        /// 2005 with a count of 95; key and value are the same year string.
        /// </summary>
        private void InitializeComboBoxes()
        {
            const int intStartYear = 2005;
            const int intEndYear = 2099;
            int numberOfYears = intEndYear - intStartYear;

            var theDict = Enumerable.Range(intStartYear, numberOfYears + 1)
                .Select(c => c.ToString()).ToDictionary(s => s, s => s);

            cboAnalysisYear.ItemsSource = theDict;
            // The current year is selected as a string, the same form as the dictionary's keys and
            // values.
            cboAnalysisYear.SelectedItem = System.DateTime.Today.Year.ToString();

            // Intersection types are listed by enum name, with underscores shown as spaces.
            cboIntersectionType.ItemsSource = UIExtensions.GetBindingDictionary<Ch10IntersectionTypes>();
        }

        /// <summary>
        /// Each input gets a two-way binding to the named property of the DataContext, and each
        /// output label a formatted text read by reflection; property names must match public
        /// properties exactly, since a reflection lookup by a wrong name yields null.
        /// </summary>
        private void InitializeDataBindings()
        {
            // The converter keeps no state, and here it serves only the pni read-only binding.
            var invConv = new InverseBoolConverter();
            // bindings in whatever order I meet them looking down user control xaml

            // Analysis Year
            UIExtensions.BindComboBox(cboAnalysisYear, "AnalysisYear");

            // Major Street
            UIExtensions.BindTextBoxNoConv(txtMajorStreet, "MajorStreet");
            // Minor Street
            UIExtensions.BindTextBoxNoConv(txtMinorStreet, "MinorStreet");

            // Intersection type
            UIExtensions.BindComboBox(cboIntersectionType, "IntersectionType");

            // AADT
            UIExtensions.BindTextBoxLong(txtAADTmajor, "AADTmajor");
            // AADT boxes use the whole-number variant, so the input filter allows zero decimal
            // places.
            UIExtensions.BindTextBoxLong(txtAADTminor, "AADTminor");

            // Skew Angle
            UIExtensions.BindTextBox(txtSkewAngle, "SkewAngle");
            // NLT Lanes - major roadway leg
            UIExtensions.BindTextBox(txtNLTLanes, "NLTLanes");
            // NRT Lanes - major roadway leg
            UIExtensions.BindTextBox(txtNRTLanes, "NRTLanes");
            // Lighting Present
            UIExtensions.BindCheckBox(chkLightingPresent, "LightingPresent");
            // Ci - Nearest neighbor intersection influence
            UIExtensions.BindTextBox(txtCi, "Ci", "0.00");
            // Calibration Factor
            UIExtensions.BindCheckBox(chkOverride, "OverrideLocals");
            // pni
            UIExtensions.BindTextBox(txtpni, "pni", "0.000");
            // OverrideLocals true gives IsReadOnly false through the inverting converter;
            // FallbackValue true keeps pni read-only while the binding can't resolve, such as
            // before a DataContext is set.
            txtpni.SetBinding(TextBox.IsReadOnlyProperty, new Binding("OverrideLocals") { Converter = invConv, FallbackValue = true });

            // Observed Crash Counts
            UIExtensions.BindTextBox(txtOCTotal, "Observed_Total");
            // Observed counts use BindTextBox's default "0.000" format, so the input filter allows
            // three decimal places.
            UIExtensions.BindTextBox(txtOCFI, "Observed_FI");
            // PDO uses the same three-decimal input rule as Total and FI; nothing in this control
            // ties the three observed values together.
            UIExtensions.BindTextBox(txtOCPDO, "Observed_PDO");

            // Expected Crash Counts
            // M
            UIExtensions.BindTextBlockNonNeg(lblNexprs_FI, "NexpectedPerYr_FI", "0.0"); // Na
            // The non-negative variant shows "N/A" for negative expected values; with "0.0", 2.345
            // shows as "2.3".
            UIExtensions.BindTextBlockNonNeg(lblNexprs_PDO, "NexpectedPerYr_PDO", "0.0"); // Na
            // A value of exactly zero is still shown, as "0.0"; only values below zero become
            // "N/A".
            UIExtensions.BindTextBlockNonNeg(lblNexprs_Total, "NexpectedPerYr_Total", "0.0"); // Na
            // M
            UIExtensions.BindTextBlock(lblNpredint_FI2, "Npredint_FI", "0.0"); // Nba+apa
            // Predicted values use the plain variant, so negatives show as numbers; the same
            // properties are bound again to other labels further down, each with its own refresh
            // handler.
            UIExtensions.BindTextBlock(lblNpredint_PDO2, "Npredint_PDO", "0.0"); // Nba+apa
            UIExtensions.BindTextBlock(lblNpredint_Total2, "Npredint_Total", "0.0"); // Nba+apa

            // CSD
            UIExtensions.BindTextBlock(lblCSD_FI1, "CSD_FI", "0.000"); 
            // CSD values show three decimals, e.g. 0.4567 shows as "0.457".
            UIExtensions.BindTextBlock(lblCSD_PDO1, "CSD_PDO", "0.000"); 
            // Each label's text is replaced on every TriggerOutputRefresh raised by the data
            // context that was present when this ran.
            UIExtensions.BindTextBlock(lblCSD_Total1, "CSD_Total", "0.000"); 

            // Npredint Sub-Total (FI,PDO,Total for each subtype (An,B,Pe,Ov,RoR...))
            // An
            UIExtensions.BindTextBlock(lblNpredintFI_An1, "NpredintFI_An", "0.000"); 
            // Each subtype group binds its FI, PDO and Total labels to the matching properties;
            // the same properties also feed a second set of labels further down.
            UIExtensions.BindTextBlock(lblNpredintPDO_An1, "NpredintPDO_An", "0.000"); 
            UIExtensions.BindTextBlock(lblNpredintTotal_An1, "NpredintTotal_An", "0.000"); 
            // B
            UIExtensions.BindTextBlock(lblNpredintFI_B1, "NpredintFI_B", "0.000"); 
            UIExtensions.BindTextBlock(lblNpredintPDO_B1, "NpredintPDO_B", "0.000"); 
            UIExtensions.BindTextBlock(lblNpredintTotal_B1, "NpredintTotal_B", "0.000"); 
            // Pe
            UIExtensions.BindTextBlock(lblNpredintFI_Pe1, "NpredintFI_Pe", "0.000"); 
            UIExtensions.BindTextBlock(lblNpredintPDO_Pe1, "NpredintPDO_Pe", "0.000"); 
            UIExtensions.BindTextBlock(lblNpredintTotal_Pe1, "NpredintTotal_Pe", "0.000"); 
            // Ov
            UIExtensions.BindTextBlock(lblNpredintFI_Ov1, "NpredintFI_Ov", "0.000"); 
            UIExtensions.BindTextBlock(lblNpredintPDO_Ov1, "NpredintPDO_Ov", "0.000"); 
            UIExtensions.BindTextBlock(lblNpredintTotal_Ov1, "NpredintTotal_Ov", "0.000"); 
            // RoR
            UIExtensions.BindTextBlock(lblNpredintFI_RoR1, "NpredintFI_RoR", "0.000"); 
            UIExtensions.BindTextBlock(lblNpredintPDO_RoR1, "NpredintPDO_RoR", "0.000"); 
            // Each call adds one handler to the refresh event; InitializeDataBindings runs once,
            // from the constructor, so each label gets at most one.
            UIExtensions.BindTextBlock(lblNpredintTotal_RoR1, "NpredintTotal_RoR", "0.000"); 
            // OSVC
            UIExtensions.BindTextBlock(lblNpredintFI_OSVC1, "NpredintFI_OSVC", "0.000"); 
            UIExtensions.BindTextBlock(lblNpredintPDO_OSVC1, "NpredintPDO_OSVC", "0.000"); 
            UIExtensions.BindTextBlock(lblNpredintTotal_OSVC1, "NpredintTotal_OSVC", "0.000"); 
            // Subtotal SVC
            UIExtensions.BindTextBlock(lblNpredintFI_TotalSVC1, "NpredintFI_TotalSVC", "0.000"); 
            UIExtensions.BindTextBlock(lblNpredintPDO_TotalSVC1, "NpredintPDO_TotalSVC", "0.000"); 
            // Subtotals are read like any other property; nothing is summed here, so the shown
            // subtotal is whatever the data context holds.
            UIExtensions.BindTextBlock(lblNpredintTotal_TotalSVC1, "NpredintTotal_TotalSVC", "0.000"); 
            // A
            UIExtensions.BindTextBlock(lblNpredintFI_A1, "NpredintFI_A", "0.000"); 
            UIExtensions.BindTextBlock(lblNpredintPDO_A1, "NpredintPDO_A", "0.000"); 
            UIExtensions.BindTextBlock(lblNpredintTotal_A1, "NpredintTotal_A", "0.000"); 
            // HO
            UIExtensions.BindTextBlock(lblNpredintFI_HO1, "NpredintFI_HO", "0.000"); 
            UIExtensions.BindTextBlock(lblNpredintPDO_HO1, "NpredintPDO_HO", "0.000"); 
            UIExtensions.BindTextBlock(lblNpredintTotal_HO1, "NpredintTotal_HO", "0.000"); 
            // RE
            UIExtensions.BindTextBlock(lblNpredintFI_RE1, "NpredintFI_RE", "0.000"); 
            UIExtensions.BindTextBlock(lblNpredintPDO_RE1, "NpredintPDO_RE", "0.000"); 
            UIExtensions.BindTextBlock(lblNpredintTotal_RE1, "NpredintTotal_RE", "0.000"); 
            // SS
            UIExtensions.BindTextBlock(lblNpredintFI_SS1, "NpredintFI_SS", "0.000"); 
            UIExtensions.BindTextBlock(lblNpredintPDO_SS1, "NpredintPDO_SS", "0.000"); 
            UIExtensions.BindTextBlock(lblNpredintTotal_SS1, "NpredintTotal_SS", "0.000"); 
            // OMVC
            UIExtensions.BindTextBlock(lblNpredintFI_OMVC1, "NpredintFI_OMVC", "0.000"); 
            UIExtensions.BindTextBlock(lblNpredintPDO_OMVC1, "NpredintPDO_OMVC", "0.000"); 
            // A null property value shows as "0.000", from the 0.0 fallback.
            UIExtensions.BindTextBlock(lblNpredintTotal_OMVC1, "NpredintTotal_OMVC", "0.000"); 
            // Subtotal MVC
            UIExtensions.BindTextBlock(lblNpredintFI_TotalMVC1, "NpredintFI_TotalMVC", "0.000"); 
            UIExtensions.BindTextBlock(lblNpredintPDO_TotalMVC1, "NpredintPDO_TotalMVC", "0.000"); 
            UIExtensions.BindTextBlock(lblNpredintTotal_TotalMVC1, "NpredintTotal_TotalMVC", "0.000");

            // CMF3i
            UIExtensions.BindTextBlock(lblCMF3i, "CMF3i", "0.00");
            // CMF1i
            UIExtensions.BindTextBlock(lblCMF1i, "CMF1i", "0.00");
            // CMF4i
            UIExtensions.BindTextBlock(lblCMF4i, "CMF4i", "0.00");
            // CMF2i
            UIExtensions.BindTextBlock(lblCMF2i, "CMF2i", "0.00");
            // CMFcomb
            UIExtensions.BindTextBlock(lblCMFcomb, "CMFcomb", "0.00");

            // Ci
            UIExtensions.BindTextBlock(lblCi3, "Ci", "0.00");
            // CMFcomb
            UIExtensions.BindTextBlock(lblCMFcomb3, "CMFcomb", "0.00");
            // Npredint - PDO
            UIExtensions.BindTextBlock(lblNpredint_PDO, "Npredint_PDO", "0.000");

            // Npredint - Total
            UIExtensions.BindTextBlock(lblNpredint_Total, "Npredint_Total", "0.000");
            // Ci
            UIExtensions.BindTextBlock(lblCi1, "Ci", "0.00");
            // Total - CMFcomb
            UIExtensions.BindTextBlock(lblCMFcomb1, "CMFcomb", "0.00");
            // Nspfint_by SD - Total
            UIExtensions.BindTextBlock(lblNspfintBySD_Total, "NspfintBySD_Total", "0.000");
            // CSD_Total
            UIExtensions.BindTextBlock(lblCSD_Total, "CSD_Total", "0.000");
            // Nspfint - Total
            UIExtensions.BindTextBlock(lblNspfint_Total, "Nspfint_Total", "0.000");
            // k -Total
            UIExtensions.BindTextBlock(lblk_Total, "k_Total", "0.00");

            // CSD_FI
            UIExtensions.BindTextBlock(lblCSD_FI, "CSD_FI", "0.000");
            // Nspfint_by SD - FI
            UIExtensions.BindTextBlock(lblNspfintBySD_FI, "NspfintBySD_FI", "0.000");
            // CMFcomb
            UIExtensions.BindTextBlock(lblCMFcomb2, "CMFcomb", "0.00");
            // Ci
            UIExtensions.BindTextBlock(lblCi2, "Ci", "0.00");
            // Npredint - FI
            UIExtensions.BindTextBlock(lblNpredint_FI, "Npredint_FI", "0.000");

            // CSD_PDO
            UIExtensions.BindTextBlock(lblCSD_PDO, "CSD_PDO", "0.000");
            // Nspfint_by SD - PDO
            UIExtensions.BindTextBlock(lblNspfintBySD_PDO, "NspfintBySD_PDO", "0.000");
            // Npredint - PDO - duplicated on purpose
            UIExtensions.BindTextBlock(lblNpredint_PDO1, "Npredint_PDO", "0.000");

            // PDO - always 1.0
            lblPropCollisionPDO_Total.Text = "1.000";
            // Bound to the same property as lblNpredint_FI; a separate BindTextBlock call is
            // needed because each label is filled and refreshed only by its own handler.
            UIExtensions.BindTextBlock(lblNpredint_FI1, "Npredint_FI", "0.000");
            // FI - always 1.0
            lblPropCollisionFI_Total.Text = "1.000";
            // The Total proportion cell is plain text like the PDO and FI cells, so output
            // refreshes never change it.
            UIExtensions.BindTextBlock(lblNpredint_Total1, "Npredint_Total", "0.000");
            // Total - always 1.0
            lblPropCollisionTotal_Total.Text = "1.000";

            // An
            UIExtensions.BindTextBlock(lblPropCollisionPDO_An, "PropCollisionPDO_An", "0.000");
            // Each subtype row shows its proportions and then its predicted counts; the
            // proportions use three decimals and aren't multiplied by 100, since the format has no
            // p.
            UIExtensions.BindTextBlock(lblPropCollisionFI_An, "PropCollisionFI_An", "0.000");
            UIExtensions.BindTextBlock(lblPropCollisionTotal_An, "PropCollisionTotal_An", "0.000");

            // The An predicted counts are bound a second time here, so both panels update on each
            // refresh.
            UIExtensions.BindTextBlock(lblNpredintPDO_An, "NpredintPDO_An", "0.000");
            UIExtensions.BindTextBlock(lblNpredintFI_An, "NpredintFI_An", "0.000");
            UIExtensions.BindTextBlock(lblNpredintTotal_An, "NpredintTotal_An", "0.000");

            // B
            UIExtensions.BindTextBlock(lblPropCollisionPDO_B, "PropCollisionPDO_B", "0.000");
            // An unknown property name in any of these calls would throw when BindTextBlock runs,
            // because GetProperty returns null.
            UIExtensions.BindTextBlock(lblPropCollisionFI_B, "PropCollisionFI_B", "0.000");
            UIExtensions.BindTextBlock(lblPropCollisionTotal_B, "PropCollisionTotal_B", "0.000");

            UIExtensions.BindTextBlock(lblNpredintPDO_B, "NpredintPDO_B", "0.000");
            UIExtensions.BindTextBlock(lblNpredintFI_B, "NpredintFI_B", "0.000");
            UIExtensions.BindTextBlock(lblNpredintTotal_B, "NpredintTotal_B", "0.000");

            // Pe
            UIExtensions.BindTextBlock(lblPropCollisionPDO_Pe, "PropCollisionPDO_Pe", "0.000");
            UIExtensions.BindTextBlock(lblPropCollisionFI_Pe, "PropCollisionFI_Pe", "0.000");
            UIExtensions.BindTextBlock(lblPropCollisionTotal_Pe, "PropCollisionTotal_Pe", "0.000");

            UIExtensions.BindTextBlock(lblNpredintPDO_Pe, "NpredintPDO_Pe", "0.000");
            UIExtensions.BindTextBlock(lblNpredintFI_Pe, "NpredintFI_Pe", "0.000");
            UIExtensions.BindTextBlock(lblNpredintTotal_Pe, "NpredintTotal_Pe", "0.000");

            // Ov
            UIExtensions.BindTextBlock(lblPropCollisionPDO_Ov, "PropCollisionPDO_Ov", "0.000");
            UIExtensions.BindTextBlock(lblPropCollisionFI_Ov, "PropCollisionFI_Ov", "0.000");
            UIExtensions.BindTextBlock(lblPropCollisionTotal_Ov, "PropCollisionTotal_Ov", "0.000");

            UIExtensions.BindTextBlock(lblNpredintPDO_Ov, "NpredintPDO_Ov", "0.000");
            UIExtensions.BindTextBlock(lblNpredintFI_Ov, "NpredintFI_Ov", "0.000");
            UIExtensions.BindTextBlock(lblNpredintTotal_Ov, "NpredintTotal_Ov", "0.000");

            // ROR
            UIExtensions.BindTextBlock(lblPropCollisionPDO_RoR, "PropCollisionPDO_RoR", "0.000");
            UIExtensions.BindTextBlock(lblPropCollisionFI_RoR, "PropCollisionFI_RoR", "0.000");
            UIExtensions.BindTextBlock(lblPropCollisionTotal_RoR, "PropCollisionTotal_RoR", "0.000");

            UIExtensions.BindTextBlock(lblNpredintPDO_RoR, "NpredintPDO_RoR", "0.000");
            UIExtensions.BindTextBlock(lblNpredintFI_RoR, "NpredintFI_RoR", "0.000");
            UIExtensions.BindTextBlock(lblNpredintTotal_RoR, "NpredintTotal_RoR", "0.000");

            // OSVC
            UIExtensions.BindTextBlock(lblPropCollisionPDO_OSVC, "PropCollisionPDO_OSVC", "0.000");
            UIExtensions.BindTextBlock(lblPropCollisionFI_OSVC, "PropCollisionFI_OSVC", "0.000");
            UIExtensions.BindTextBlock(lblPropCollisionTotal_OSVC, "PropCollisionTotal_OSVC", "0.000");

            UIExtensions.BindTextBlock(lblNpredintPDO_OSVC, "NpredintPDO_OSVC", "0.000");
            UIExtensions.BindTextBlock(lblNpredintFI_OSVC, "NpredintFI_OSVC", "0.000");
            UIExtensions.BindTextBlock(lblNpredintTotal_OSVC, "NpredintTotal_OSVC", "0.000");

            // Subtotal SVC
            UIExtensions.BindTextBlock(lblPropCollisionPDO_TotalSVC, "PropCollisionPDO_TotalSVC", "0.000");
            UIExtensions.BindTextBlock(lblPropCollisionFI_TotalSVC, "PropCollisionFI_TotalSVC", "0.000");
            UIExtensions.BindTextBlock(lblPropCollisionTotal_TotalSVC, "PropCollisionTotal_TotalSVC", "0.000");

            UIExtensions.BindTextBlock(lblNpredintPDO_TotalSVC, "NpredintPDO_TotalSVC", "0.000");
            UIExtensions.BindTextBlock(lblNpredintFI_TotalSVC, "NpredintFI_TotalSVC", "0.000");
            // Same property names and format as the subtotal labels in the upper block, so the two
            // show the same text after each refresh.
            UIExtensions.BindTextBlock(lblNpredintTotal_TotalSVC, "NpredintTotal_TotalSVC", "0.000");

            // A
            UIExtensions.BindTextBlock(lblPropCollisionPDO_A, "PropCollisionPDO_A", "0.000");
            UIExtensions.BindTextBlock(lblPropCollisionFI_A, "PropCollisionFI_A", "0.000");
            UIExtensions.BindTextBlock(lblPropCollisionTotal_A, "PropCollisionTotal_A", "0.000");

            UIExtensions.BindTextBlock(lblNpredintPDO_A, "NpredintPDO_A", "0.000");
            UIExtensions.BindTextBlock(lblNpredintFI_A, "NpredintFI_A", "0.000");
            UIExtensions.BindTextBlock(lblNpredintTotal_A, "NpredintTotal_A", "0.000");
            
            // HO
            UIExtensions.BindTextBlock(lblPropCollisionPDO_HO, "PropCollisionPDO_HO", "0.000");
            // These labels carry no unit or percent sign; a proportion of 0.25 shows as "0.250".
            UIExtensions.BindTextBlock(lblPropCollisionFI_HO, "PropCollisionFI_HO", "0.000");
            UIExtensions.BindTextBlock(lblPropCollisionTotal_HO, "PropCollisionTotal_HO", "0.000");

            UIExtensions.BindTextBlock(lblNpredintPDO_HO, "NpredintPDO_HO", "0.000");
            UIExtensions.BindTextBlock(lblNpredintFI_HO, "NpredintFI_HO", "0.000");
            UIExtensions.BindTextBlock(lblNpredintTotal_HO, "NpredintTotal_HO", "0.000");
            
            // RE
            UIExtensions.BindTextBlock(lblPropCollisionPDO_RE, "PropCollisionPDO_RE", "0.000");
            UIExtensions.BindTextBlock(lblPropCollisionFI_RE, "PropCollisionFI_RE", "0.000");
            UIExtensions.BindTextBlock(lblPropCollisionTotal_RE, "PropCollisionTotal_RE", "0.000");

            UIExtensions.BindTextBlock(lblNpredintPDO_RE, "NpredintPDO_RE", "0.000");
            // Formatting uses the current culture, so the decimal separator follows the user's
            // settings.
            UIExtensions.BindTextBlock(lblNpredintFI_RE, "NpredintFI_RE", "0.000");
            UIExtensions.BindTextBlock(lblNpredintTotal_RE, "NpredintTotal_RE", "0.000");

            // SS
            UIExtensions.BindTextBlock(lblPropCollisionPDO_SS, "PropCollisionPDO_SS", "0.000");
            UIExtensions.BindTextBlock(lblPropCollisionFI_SS, "PropCollisionFI_SS", "0.000");
            UIExtensions.BindTextBlock(lblPropCollisionTotal_SS, "PropCollisionTotal_SS", "0.000");

            UIExtensions.BindTextBlock(lblNpredintPDO_SS, "NpredintPDO_SS", "0.000");
            UIExtensions.BindTextBlock(lblNpredintFI_SS, "NpredintFI_SS", "0.000");
            UIExtensions.BindTextBlock(lblNpredintTotal_SS, "NpredintTotal_SS", "0.000");

            // OMVC
            UIExtensions.BindTextBlock(lblPropCollisionPDO_OMVC, "PropCollisionPDO_OMVC", "0.000");
            UIExtensions.BindTextBlock(lblPropCollisionFI_OMVC, "PropCollisionFI_OMVC", "0.000");
            UIExtensions.BindTextBlock(lblPropCollisionTotal_OMVC, "PropCollisionTotal_OMVC", "0.000");

            UIExtensions.BindTextBlock(lblNpredintPDO_OMVC, "NpredintPDO_OMVC", "0.000");
            UIExtensions.BindTextBlock(lblNpredintFI_OMVC, "NpredintFI_OMVC", "0.000");
            UIExtensions.BindTextBlock(lblNpredintTotal_OMVC, "NpredintTotal_OMVC", "0.000");

            // Subtotal MVC
            UIExtensions.BindTextBlock(lblPropCollisionPDO_TotalMVC, "PropCollisionPDO_TotalMVC", "0.000");
            // MVC subtotal proportions are read from their own properties, not summed from the
            // rows above.
            UIExtensions.BindTextBlock(lblPropCollisionFI_TotalMVC, "PropCollisionFI_TotalMVC", "0.000");
            UIExtensions.BindTextBlock(lblPropCollisionTotal_TotalMVC, "PropCollisionTotal_TotalMVC", "0.000");

            UIExtensions.BindTextBlock(lblNpredintPDO_TotalMVC, "NpredintPDO_TotalMVC", "0.000");
            UIExtensions.BindTextBlock(lblNpredintFI_TotalMVC, "NpredintFI_TotalMVC", "0.000");
            // Any new output label needs its own BindTextBlock call here to get its text and its
            // refreshes.
            UIExtensions.BindTextBlock(lblNpredintTotal_TotalMVC, "NpredintTotal_TotalMVC", "0.000");
        }
    }
}
