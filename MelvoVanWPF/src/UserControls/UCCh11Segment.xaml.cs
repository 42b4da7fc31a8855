/*
 * A WPF user control that edits one Ch11Segment and shows the crash-prediction values computed on
 * it. The constructor builds the visual tree, fills the combo boxes' item lists, and then attaches
 * bindings by property-path name, so they resolve against whatever DataContext is assigned later.
 * A DataContextChanged handler then enables or disables the input fields according to whether the
 * new segment is a child. The control holds no state of its own beyond its controls, and every
 * displayed number comes from a binding except four fixed proportion totals.
 */
using System;
using System.Windows.Controls;
using System.Linq;
using MelvoVanWPF.Common;
using MelvoVan.Core;
using MelvoVan.Core.Ch11;
using MelvoVan.Core.Ch10;
using System.ComponentModel;
using System.Windows.Data;
using System.Windows;
using System.Windows.Controls.Primitives;

namespace MelvoVanWPF.UserControls
{
    public partial class UCCh11Segment : UserControl
    {
        public UCCh11Segment()
        {
            // InitializeComponent creates the named controls declared in XAML, so it must run
            // before any line below that touches txt…, cbo…, chk… or lbl… fields; otherwise those
            // fields are still null.
            InitializeComponent();

            // Size to content under design-time DataTemplate but do not disturb user 
            // resizing under runtime
            if (LicenseManager.UsageMode != LicenseUsageMode.Designtime)
            {
                // A NaN Width or Height clears any explicit size from the XAML, so at run time the
                // parent layout decides the size; the design-time size is kept only while the
                // designer is showing the control.
                this.Width = double.NaN;
                this.Height = double.NaN;
            }

            // Each combo box gets its item list here, before the binding that selects among those
            // items is attached in the next call.
            InitializeComboBoxes();
            InitializeDataBindings();
            // The handler runs each time DataContext changes, including the first assignment after
            // construction, so the enabled state always follows the current segment.
            DataContextChanged += new DependencyPropertyChangedEventHandler(UCDataContextChanged);
        }

        /// <summary>
        /// Override Event to Fire when datacontext changes (i.e. After the construction of the controll is completed)
        /// </summary>
        /// <param name="sender">sending item</param>
        /// <param name="e">event information</param>
        private void UCDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // When DataContext is null or is not a Ch11Segment, nothing runs, and each control
            // keeps whatever enabled state the previous segment left.
            if (DataContext != null && DataContext is Ch11Segment)
            {
                // A child segment gets every listed input disabled; any other segment gets them
                // all enabled again. txtAADT, cboAnalysisYear and the observed-crash text boxes
                // are not in this list, so they stay editable for child segments.
                bool isEditable = !(DataContext as Ch11Segment).IsChild;

                txtRoadwayName.IsEnabled = isEditable;
                cboRoadType.IsEnabled = isEditable;
                txtL.IsEnabled = isEditable;
                cboLW.IsEnabled = isEditable;
                cboSW.IsEnabled = isEditable;
                cboST.IsEnabled = isEditable;
                cboMW.IsEnabled = isEditable;
                cboSideSlope.IsEnabled = isEditable;
                chkLightingPresent.IsEnabled = isEditable;
                chkAutoSpeedEnf.IsEnabled = isEditable;
                txtCr.IsEnabled = isEditable;
                // The override checkbox and its three local values are disabled here as well.
                // Their read-only state is also driven separately by the OverrideLocals binding,
                // so either one can block editing.
                chkOverride.IsEnabled = isEditable;
                txtpinr.IsEnabled = isEditable;
                txtppnr.IsEnabled = isEditable;
                txtpnr.IsEnabled = isEditable;
            }
        }


        #region Initialization Methods

        /// <summary>
        /// The road type and shoulder type lists are built from enums through GetBindingDictionary.
        /// The lane width, shoulder width, median and side slope lists are static members of
        /// Ch11Segment, so every instance of this control shows the same lists.
        /// </summary>
        private void InitializeComboBoxes()
        {
            //AnalysisYear
            var ayRange = Enumerable.Range(2005, 95).Select(c => c.ToString()).ToDictionary(s => s, s => s);
            // Enumerable.Range(2005, 95) yields the years 2005 through 2099. Each year string is
            // both key and value in the dictionary, so the shown text and the stored value are the
            // same.
            cboAnalysisYear.ItemsSource = ayRange;
            // The current year is used as the starting selection; a year after 2099 has no entry
            // in the list.
            cboAnalysisYear.SelectedItem = (DateTime.Today.Year).ToString();

            //"Type" (RoadType)
            cboRoadType.ItemsSource = UIExtensions.GetBindingDictionary<Ch11SegmentTypes>();

            //LW raod width
            cboLW.ItemsSource = Ch11Segment.LaneWidthList;

            //SW shoulder width
            cboSW.ItemsSource = Ch11Segment.ShoulderWidthList;

            //ST Shoulder Type
            cboST.ItemsSource = UIExtensions.GetBindingDictionary<Ch11ShoulderTypes>();

            //MW Median Type Lane/Shoulder Section)
            cboMW.ItemsSource = Ch11Segment.MedianWidthTypes;

            //Side Slope
            cboSideSlope.ItemsSource = Ch11Segment.SideSlopesList;
        }


        #endregion

        #region Method to Initialize Data Bindings from user's controls

        /// <summary>
        /// Every binding names its source property as a string. WPF does not check these paths at
        /// compile time, and a misspelled or renamed path simply shows nothing instead of throwing.
        /// The format strings set the displayed precision, for example "0.000" for three decimals
        /// and "0.0" for one.
        /// </summary>
        private void InitializeDataBindings()
        {
            // One converter instance is shared by the three IsReadOnly bindings below.
            InverseBoolConverter converter = new InverseBoolConverter();

            //ComboBoxes
            UIExtensions.BindComboBox(cboAnalysisYear, "AnalysisYear");
            UIExtensions.BindTextBoxNoConv(txtRoadwayName, "SegmentName");
            UIExtensions.BindComboBox(cboRoadType, "SegmentType");
            // The segment length L is bound with the "0.000" format here and is also shown
            // read-only in four text blocks further down.
            UIExtensions.BindTextBox(txtL, "L", "0.000");
            // AADT uses the Long variant of the helper and is passed no format string.
            UIExtensions.BindTextBoxLong(txtAADT, "AADT");
            UIExtensions.BindComboBox(cboLW, "LW");
            UIExtensions.BindComboBox(cboSW, "SW");
            UIExtensions.BindComboBox(cboST, "ST");
            UIExtensions.BindComboBox(cboMW, "MW");
            UIExtensions.BindComboBox(cboSideSlope, "SideSlope");

            UIExtensions.BindCheckBox(chkLightingPresent, "LightingPresent");
            UIExtensions.BindCheckBox(chkAutoSpeedEnf, "AutoSpeedEnf");
            UIExtensions.BindTextBox(txtCr, "Cr", "0.000");

            // OverrideLocals drives both this checkbox and, through the inverse converter, the
            // read-only state of the three local-value boxes.
            UIExtensions.BindCheckBox(chkOverride, "OverrideLocals");
            UIExtensions.BindTextBox(txtpinr, "pinr", "0.000");
            UIExtensions.BindTextBox(txtppnr, "ppnr", "0.000");
            UIExtensions.BindTextBox(txtpnr, "pnr", "0.000");
            // Worked case: OverrideLocals true gives IsReadOnly false, so the box is editable;
            // false gives read-only. FallbackValue true keeps the box read-only whenever the path
            // cannot be resolved, for example when there is no DataContext.
            txtpinr.SetBinding(TextBox.IsReadOnlyProperty, new Binding("OverrideLocals") { Converter = converter, FallbackValue = true });
            txtppnr.SetBinding(TextBox.IsReadOnlyProperty, new Binding("OverrideLocals") { Converter = converter, FallbackValue = true });
            txtpnr.SetBinding(TextBox.IsReadOnlyProperty, new Binding("OverrideLocals") { Converter = converter, FallbackValue = true });

            //Crash Results
            UIExtensions.BindTextBox(txtOCTotal, "Observed_Total");
            // The observed crash counts are editable text boxes passed no format string, unlike
            // the formatted computed values below.
            UIExtensions.BindTextBox(txtOCFI, "Observed_FI");
            UIExtensions.BindTextBox(txtOCPDO, "Observed_PDO");

            // Expected crashes per year use the NonNeg variant of the text-block helper, while
            // every other read-only value below uses BindTextBlock.
            UIExtensions.BindTextBlockNonNeg(lblNexprs_FI, "NexpectedPerYr_FI", "0.0");
            UIExtensions.BindTextBlockNonNeg(lblNexprs_PDO, "NexpectedPerYr_PDO", "0.0");
            UIExtensions.BindTextBlockNonNeg(lblNexprs_Total, "NexpectedPerYr_Total", "0.0");

            //Nexpres TOTAL
            UIExtensions.BindTextBlock(lblTotal_FI1, "Npredrs_FI", "0.0");
            // These predicted totals are shown to one decimal. The same Npredrs_* properties are
            // bound again further down with three decimals, so a value such as 2.3456 can appear
            // both as "2.3" and as "2.346" at once.
            UIExtensions.BindTextBlock(lblTotal_FIa1, "Npredrs_FIa", "0.0");
            UIExtensions.BindTextBlock(lblTotal_PDO1, "Npredrs_PDO", "0.0");
            UIExtensions.BindTextBlock(lblTotal_Total1, "Npredrs_Total", "0.0");

            //Crash Rates
            UIExtensions.BindTextBlock(lblL1, "L", "0.000");
            // Each copy of L is a separate one-way display of the same property, so all of them
            // change together when txtL is edited.
            UIExtensions.BindTextBlock(lblL2, "L", "0.000");
            UIExtensions.BindTextBlock(lblL3, "L", "0.000");
            UIExtensions.BindTextBlock(lblL4, "L", "0.000");

            // The crash rates are shown to one decimal. The FIa rate follows separately after the
            // FI, PDO and Total rates.
            UIExtensions.BindTextBlock(lblCrashRateFI, "CrashRateFI", "0.0");
            UIExtensions.BindTextBlock(lblCrashRatePDO, "CrashRatePDO", "0.0");
            UIExtensions.BindTextBlock(lblCrashRateTotal, "CrashRateTotal", "0.0");

            UIExtensions.BindTextBlock(lblCrashRateFIa, "CrashRateFIa", "0.0");

            //Crah Severity Distribution
            UIExtensions.BindTextBlock(lblNpredrs_FIa2, "Npredrs_FIa", "0.000");

            // Severity Distribution by Site Type
            UIExtensions.BindTextBlock(lblNpredrsFIa_O1, "NpredrsFIa_O", "0.000");
            // Each site-type suffix (O, SVC, A, RE, SS, HO) gets its own FIa count here, and
            // matching FI, PDO and Total counts follow in groups of three.
            UIExtensions.BindTextBlock(lblNpredrsFIa_SVC1, "NpredrsFIa_SVC", "0.000");
            UIExtensions.BindTextBlock(lblNpredrsFIa_A1, "NpredrsFIa_A", "0.000");
            UIExtensions.BindTextBlock(lblNpredrsFIa_RE1, "NpredrsFIa_RE", "0.000");
            UIExtensions.BindTextBlock(lblNpredrsFIa_SS1, "NpredrsFIa_SS", "0.000");
            UIExtensions.BindTextBlock(lblNpredrsFIa_HO1, "NpredrsFIa_HO", "0.000");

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
            // These are second and third bindings of properties already shown above. A renamed
            // model property has to be changed at every call that names it, not only at the first.
            UIExtensions.BindTextBlock(lblNpredrs_Total2, "Npredrs_Total", "0.000");
            UIExtensions.BindTextBlock(lblNpredrs_PDO2, "Npredrs_PDO", "0.000");
            UIExtensions.BindTextBlock(lblNpredrs_FI2, "Npredrs_FI", "0.000");

            //Window 1B
            UIExtensions.BindTextBlock(lblCMFcomb, "CMFcomb", "0.00");
            // The five individual CMF values and their combination are shown to two decimals.
            // CMFcomb is bound again in Window 1C beside each severity group, so the same number
            // appears in four places.
            UIExtensions.BindTextBlock(lblCMF5r, "CMF5r", "0.00");
            UIExtensions.BindTextBlock(lblCMF4r, "CMF4r", "0.00");
            UIExtensions.BindTextBlock(lblCMF3r, "CMF3r", "0.00");
            UIExtensions.BindTextBlock(lblCMF2r, "CMF2r", "0.00");
            UIExtensions.BindTextBlock(lblCMF1r, "CMF1r", "0.00");

            //Window 1C
            UIExtensions.BindTextBlock(lblNpredrs_PDO, "Npredrs_PDO", "0.000");
            UIExtensions.BindTextBlock(lblNpredrs_FI, "Npredrs_FI", "0.000");
            // Cr is bound three times, once beside each severity group (Total, FI, FIa), together
            // with that group's k, Nspfrs, c and, further down, a and b parameters.
            UIExtensions.BindTextBlock(lblCr2, "Cr", "0.000");
            UIExtensions.BindTextBlock(lblCMFcomb2, "CMFcomb", "0.00");
            UIExtensions.BindTextBlock(lblk_FI, "k_FI", "0.000");
            UIExtensions.BindTextBlock(lblNspfrs_FI, "Nspfrs_FI", "0.000");
            UIExtensions.BindTextBlock(lblc_FI, "c_FI", "0.000");
            UIExtensions.BindTextBlock(lblNpredrs_Total, "Npredrs_Total", "0.000");
            UIExtensions.BindTextBlock(lblCr1, "Cr", "0.000");
            UIExtensions.BindTextBlock(lblCMFcomb1, "CMFcomb", "0.00");
            UIExtensions.BindTextBlock(lblk_Total, "k_Total", "0.000");
            UIExtensions.BindTextBlock(lblNspfrs_Total, "Nspfrs_Total", "0.000");
            UIExtensions.BindTextBlock(lblc_Total, "c_Total", "0.000");
            UIExtensions.BindTextBlock(lbla_Total, "a_Total", "0.000");
            UIExtensions.BindTextBlock(lblb_Total, "b_Total", "0.000");
            UIExtensions.BindTextBlock(lbla_FI, "a_FI", "0.000");
            UIExtensions.BindTextBlock(lblb_FI, "b_FI", "0.000");
            UIExtensions.BindTextBlock(lbla_FIa, "a_FIa", "0.000");
            UIExtensions.BindTextBlock(lblb_FIa, "b_FIa", "0.000");
            UIExtensions.BindTextBlock(lblc_FIa, "c_FIa", "0.000");
            UIExtensions.BindTextBlock(lblNspfrs_FIa, "Nspfrs_FIa", "0.000");
            UIExtensions.BindTextBlock(lblk_FIa, "k_FIa", "0.000");
            UIExtensions.BindTextBlock(lblCMFcomb3, "CMFcomb", "0.00");
            UIExtensions.BindTextBlock(lblCr3, "Cr", "0.000");
            UIExtensions.BindTextBlock(lblNpredrs_FIa, "Npredrs_FIa", "0.000");

            //Window 1D
            UIExtensions.BindTextBlock(lblNpredrsPDO_O, "NpredrsPDO_O", "0.000");
            // Window 1D pairs each predicted count with its proportion, using the PropCollision
            // property for the same severity and site-type suffix.
            UIExtensions.BindTextBlock(lblPropCollisionPDO_O, "PropCollisionPDO_O", "0.000");
            UIExtensions.BindTextBlock(lblNpredrsFIa_O, "NpredrsFIa_O", "0.000");
            UIExtensions.BindTextBlock(lblPropCollisionFIa_O, "PropCollisionFIa_O", "0.000");
            UIExtensions.BindTextBlock(lblNpredrsFI_O, "NpredrsFI_O", "0.000");
            UIExtensions.BindTextBlock(lblPropCollisionFI_O, "PropCollisionFI_O", "0.000");
            UIExtensions.BindTextBlock(lblNpredrsTotal_O, "NpredrsTotal_O", "0.000");
            UIExtensions.BindTextBlock(lblPropCollisionTotal_O, "PropCollisionTotal_O", "0.000");

            UIExtensions.BindTextBlock(lblNpredrsPDO_SVC, "NpredrsPDO_SVC", "0.000");
            UIExtensions.BindTextBlock(lblPropCollisionPDO_SVC, "PropCollisionPDO_SVC", "0.000");
            UIExtensions.BindTextBlock(lblNpredrsPDO_A, "NpredrsPDO_A", "0.000");
            UIExtensions.BindTextBlock(lblPropCollisionPDO_A, "PropCollisionPDO_A", "0.000");
            UIExtensions.BindTextBlock(lblNpredrsPDO_RE, "NpredrsPDO_RE", "0.000");
            UIExtensions.BindTextBlock(lblPropCollisionPDO_RE, "PropCollisionPDO_RE", "0.000");
            UIExtensions.BindTextBlock(lblNpredrsPDO_SS, "NpredrsPDO_SS", "0.000");
            UIExtensions.BindTextBlock(lblPropCollisionPDO_SS, "PropCollisionPDO_SS", "0.000");
            UIExtensions.BindTextBlock(lblNpredrsPDO_HO, "NpredrsPDO_HO", "0.000");
            UIExtensions.BindTextBlock(lblPropCollisionPDO_HO, "PropCollisionPDO_HO", "0.000");
            UIExtensions.BindTextBlock(lblNpredrs_PDO1, "Npredrs_PDO", "0.000");
            // The total proportion cell is plain text set once, not a binding. It always reads
            // "1.000" and is never recomputed from the bound proportions above it.
            lblPropCollisionPDO_Total.Text = "1.000";

            UIExtensions.BindTextBlock(lblNpredrs_FIa1, "Npredrs_FIa", "0.000");
            UIExtensions.BindTextBlock(lblNpredrsFI_SVC, "NpredrsFI_SVC", "0.000");
            UIExtensions.BindTextBlock(lblPropCollisionFI_SVC, "PropCollisionFI_SVC", "0.000");
            UIExtensions.BindTextBlock(lblNpredrsTotal_SVC, "NpredrsTotal_SVC", "0.000");
            UIExtensions.BindTextBlock(lblPropCollisionTotal_SVC, "PropCollisionTotal_SVC", "0.000");
            UIExtensions.BindTextBlock(lblPropCollisionFIa_A, "PropCollisionFIa_A", "0.000");
            UIExtensions.BindTextBlock(lblNpredrsFI_A, "NpredrsFI_A", "0.000");
            UIExtensions.BindTextBlock(lblPropCollisionFI_A, "PropCollisionFI_A", "0.000");
            UIExtensions.BindTextBlock(lblNpredrsTotal_A, "NpredrsTotal_A", "0.000");
            UIExtensions.BindTextBlock(lblPropCollisionTotal_A, "PropCollisionTotal_A", "0.000");
            UIExtensions.BindTextBlock(lblPropCollisionFIa_RE, "PropCollisionFIa_RE", "0.000");
            UIExtensions.BindTextBlock(lblNpredrsFI_RE, "NpredrsFI_RE", "0.000");
            UIExtensions.BindTextBlock(lblPropCollisionFI_RE, "PropCollisionFI_RE", "0.000");
            UIExtensions.BindTextBlock(lblNpredrsTotal_RE, "NpredrsTotal_RE", "0.000");
            UIExtensions.BindTextBlock(lblPropCollisionTotal_RE, "PropCollisionTotal_RE", "0.000");
            UIExtensions.BindTextBlock(lblPropCollisionFIa_SS, "PropCollisionFIa_SS", "0.000");
            UIExtensions.BindTextBlock(lblNpredrsFI_SS, "NpredrsFI_SS", "0.000");
            UIExtensions.BindTextBlock(lblPropCollisionFIa_HO, "PropCollisionFIa_HO", "0.000");
            UIExtensions.BindTextBlock(lblNpredrsFI_HO, "NpredrsFI_HO", "0.000");
            // The FIa column's total proportion is also a fixed "1.000" rather than a bound value.
            lblPropCollisionFIa_Total.Text = "1.000";

            UIExtensions.BindTextBlock(lblNpredrs_FI1, "Npredrs_FI", "0.000");
            // As with PDO and FIa, the Total column's proportion total is fixed text.
            lblPropCollisionTotal_Total.Text = "1.000";

            UIExtensions.BindTextBlock(lblNpredrs_Total1, "Npredrs_Total", "0.000");
            // The FI column total is fixed "1.000" as well. All four totals rows behave the same
            // way.
            lblPropCollisionFI_Total.Text = "1.000";
            UIExtensions.BindTextBlock(lblPropCollisionTotal_HO, "PropCollisionTotal_HO", "0.000");
            UIExtensions.BindTextBlock(lblNpredrsTotal_HO, "NpredrsTotal_HO", "0.000");
            UIExtensions.BindTextBlock(lblPropCollisionFI_HO, "PropCollisionFI_HO", "0.000");
            UIExtensions.BindTextBlock(lblPropCollisionTotal_SS, "PropCollisionTotal_SS", "0.000");
            UIExtensions.BindTextBlock(lblNpredrsTotal_SS, "NpredrsTotal_SS", "0.000");
            UIExtensions.BindTextBlock(lblPropCollisionFI_SS, "PropCollisionFI_SS", "0.000");
            UIExtensions.BindTextBlock(lblPropCollisionFIa_SVC, "PropCollisionFIa_SVC", "0.000");
            UIExtensions.BindTextBlock(lblNpredrsFIa_HO, "NpredrsFIa_HO", "0.000");
            UIExtensions.BindTextBlock(lblNpredrsFIa_SS, "NpredrsFIa_SS", "0.000");
            UIExtensions.BindTextBlock(lblNpredrsFIa_RE, "NpredrsFIa_RE", "0.000");
            UIExtensions.BindTextBlock(lblNpredrsFIa_A, "NpredrsFIa_A", "0.000");
            // This is the last binding. The SVC FIa count also appears in the site-type table
            // above, bound through lblNpredrsFIa_SVC1.
            UIExtensions.BindTextBlock(lblNpredrsFIa_SVC, "NpredrsFIa_SVC", "0.000");
        }

        #endregion

    }
}
