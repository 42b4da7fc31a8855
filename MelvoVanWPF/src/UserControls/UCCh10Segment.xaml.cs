/*
 * Edits and displays one Ch10Segment inside a WPF view. The constructor fills the item lists of
 * the combo boxes and then binds every input box and result label to a Ch10Segment property by its
 * path string. Those paths resolve against whatever DataContext the control later receives. When
 * that DataContext turns out to be a Ch10Segment, the handler enables or disables the roadway
 * input controls depending on whether the segment is a child. Combo boxes get their item lists
 * before any binding is created, and the DataContextChanged handler is attached last.
 */
using MelvoVanWPF.Common;
namespace MelvoVanWPF.UserControls
{
  using System;
  using System.Collections.Generic;
  using System.ComponentModel;
  using System.Linq;
  using System.Windows;
  using System.Windows.Controls;
  using System.Windows.Controls.Primitives;
  using System.Windows.Data;
  using MelvoVan.Core;
  using MelvoVan.Core.Ch10;

  /// <summary>
  /// Interaction logic for UCCh10Segment.xaml
  /// </summary>
  public partial class UCCh10Segment : UserControl
  {
    /// <summary>
    /// Builds the control. The order is fixed: XAML elements are created first, then the year list
    /// and its default, then the other item lists, then the bindings, and finally the hook that
    /// reacts to a new DataContext.
    /// </summary>
    public UCCh10Segment()
    {
      InitializeComponent();
      // Outside the designer, the control sizes to its container: NaN is WPF's Auto size. In the
      // designer it keeps the dimensions written in the XAML, so it stays visible while being laid
      // out.
      if (LicenseManager.UsageMode != LicenseUsageMode.Designtime)
      {
        this.Width = double.NaN;
        this.Height = double.NaN;
      }

      // Enumerable.Range(2005, 95) yields 2005 through 2099, since 2005 + 94 = 2099. Each year
      // string serves as both key and value, so the items shown are key/value pairs with identical
      // halves.
      Dictionary<string, string> yearList = Enumerable.Range(2005, 95).Select(c => c.ToString()).ToDictionary(s => s, s => s);
      this.cboAnalysisYear.ItemsSource = yearList;
      this.cboAnalysisYear.SelectedItem = DateTime.Today.Year.ToString();
      this.InitializeComboBoxes();
      this.InitializeDataBindings();
      // Attached after all bindings exist. The enable/disable logic below therefore runs only on
      // DataContext changes that happen after construction.
      this.DataContextChanged += new DependencyPropertyChangedEventHandler(this.UCDataContextChanged);
    }

    /// <summary>
    /// Acts only when the new DataContext is a Ch10Segment. For null or any other type, every
    /// control keeps the enabled state it already had. Analysis year, AADT and the observed crash
    /// counts are not in this list, so they stay editable even for a child segment.
    /// </summary>
    private void UCDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
    {
      if (this.DataContext != null && this.DataContext is Ch10Segment)
      {
        // A child segment (IsChild true) gives enabled = false, which locks all the geometry and
        // feature inputs below. A non-child segment re-enables them, undoing any lock left by a
        // previous child.
        bool enabled = !((this.DataContext as Ch10Segment).IsChild);

        this.txtRoadwayName.IsEnabled = enabled;
        this.txtL.IsEnabled = enabled;
        this.cboLW.IsEnabled = enabled;
        this.cboSW.IsEnabled = enabled;
        this.cboST.IsEnabled = enabled;
        this.txtLHC.IsEnabled = enabled;
        this.txtRC.IsEnabled = enabled;
        this.chkSpiralTCurve.IsEnabled = enabled;
        this.txtSEV.IsEnabled = enabled;
        this.txtGrade.IsEnabled = enabled;
        this.txtDD.IsEnabled = enabled;
        this.chkCRS.IsEnabled = enabled;
        this.chkPassLane.IsEnabled = enabled;
        this.chkTWTL.IsEnabled = enabled;
        this.cboRHR.IsEnabled = enabled;
        this.chkSegmentLighting.IsEnabled = enabled;
        this.chkAutoSpeedEnf.IsEnabled = enabled;
        this.txtCr.IsEnabled = enabled;
        this.chkOverride.IsEnabled = enabled;
        this.txtpra.IsEnabled = enabled;
        this.txtpltd.IsEnabled = enabled;
        this.txtpinr.IsEnabled = enabled;
        this.txtppnr.IsEnabled = enabled;
        this.txtpnr.IsEnabled = enabled;
      }
    }

    /// <summary>
    /// Supplies the item lists for the lane width, shoulder width, shoulder type and RHR combo
    /// boxes. Lane and shoulder widths come from static members of Ch10Segment. Shoulder type comes
    /// from a dictionary that UIExtensions builds for the Ch10ShoulderTypes enum.
    /// </summary>
    private void InitializeComboBoxes()
    {
      this.cboLW.ItemsSource = Ch10Segment.LaneWidthList;
      this.cboSW.ItemsSource = Ch10Segment.ShoulderWidthList;
      this.cboST.ItemsSource = UIExtensions.GetBindingDictionary<Ch10ShoulderTypes>();

      // Builds the seven entries "1" through "7", with key equal to value, in the same way as the
      // year list.
      Dictionary<string, string> rhrs = Enumerable.Range(1, 7).Select(c => c.ToString()).ToDictionary(s => s, s => s);
      // ToArray turns the dictionary into an array of KeyValuePair<string,string>. The combo box
      // therefore holds a fixed snapshot of those pairs rather than the dictionary itself.
      this.cboRHR.ItemsSource = rhrs.ToArray();
    }

    /// <summary>
    /// Binds each control to a property path on the DataContext. Every path string must match a
    /// Ch10Segment property name exactly. WPF does not throw on an unknown path; it only writes a
    /// binding error to the trace, and the control stays empty.
    /// </summary>
    private void InitializeDataBindings()
    {
      // One converter instance is shared by the five IsReadOnly bindings below.
      var inverseBoolConverter = new InverseBoolConverter();

      UIExtensions.BindComboBox(this.cboAnalysisYear, "AnalysisYear");
      UIExtensions.BindTextBoxNoConv(this.txtRoadwayName, "SegmentName");
      // The trailing pattern follows .NET custom numeric format syntax: under 0.000, a length of
      // 1.5 would read 1.500. Calls without a pattern, such as RC, Grade and DD, leave the
      // formatting to the helper.
      UIExtensions.BindTextBox(this.txtL, "L", "0.000");

      // AADT goes through the Long variant of the helper, unlike the other numeric inputs, which
      // use BindTextBox.
      UIExtensions.BindTextBoxLong(this.txtAADT, "AADT");
      UIExtensions.BindComboBox(this.cboLW, "LW");
      UIExtensions.BindComboBox(this.cboSW, "SW");
      UIExtensions.BindComboBox(this.cboST, "ST");
      UIExtensions.BindTextBox(this.txtLHC, "LHC", "0.00");
      UIExtensions.BindTextBox(this.txtRC, "RC");
      UIExtensions.BindCheckBox(this.chkSpiralTCurve, "SpiralTCurve");
      UIExtensions.BindTextBox(this.txtSEV, "SEV", "0.00");
      UIExtensions.BindTextBox(this.txtGrade, "Grade");
      UIExtensions.BindTextBox(txtDD, "DD");
      UIExtensions.BindCheckBox(this.chkCRS, "CRS");
      UIExtensions.BindCheckBox(this.chkPassLane, "PassLane");
      // The path reads TWLT while the control is named chkTWTL. Only the path string has to match
      // the segment's property.
      UIExtensions.BindCheckBox(this.chkTWTL, "TWLT");
      UIExtensions.BindComboBox(this.cboRHR, "RHR");
      UIExtensions.BindCheckBox(this.chkSegmentLighting, "SegmentLighting");
      UIExtensions.BindCheckBox(this.chkAutoSpeedEnf, "AutoSpeedEnf");
      UIExtensions.BindTextBox(this.txtCr, "Cr", "0.000");
      // OverrideLocals also drives the read-only state of the five proportion boxes set up just
      // below.
      UIExtensions.BindCheckBox(this.chkOverride, "OverrideLocals");

      // The five locally entered proportions, each shown to three decimals. Whether they can be
      // typed into depends on the IsReadOnly bindings that follow.
      UIExtensions.BindTextBox(this.txtpra, "pra", "0.000");
      UIExtensions.BindTextBox(this.txtpltd, "pLTD", "0.000");
      UIExtensions.BindTextBox(this.txtpinr, "pinr", "0.000");
      UIExtensions.BindTextBox(this.txtppnr, "ppnr", "0.000");
      UIExtensions.BindTextBox(this.txtpnr, "pnr", "0.000");
      // IsReadOnly follows the inverse of OverrideLocals. With OverrideLocals true the box is
      // editable; with false it is read-only. FallbackValue true keeps the box read-only whenever
      // the path cannot be resolved, for example while the DataContext is null.
      this.txtpra.SetBinding(TextBoxBase.IsReadOnlyProperty, new Binding("OverrideLocals") { Converter = inverseBoolConverter, FallbackValue = true });
      this.txtpltd.SetBinding(TextBoxBase.IsReadOnlyProperty, new Binding("OverrideLocals") { Converter = inverseBoolConverter, FallbackValue = true });
      this.txtpinr.SetBinding(TextBoxBase.IsReadOnlyProperty, new Binding("OverrideLocals") { Converter = inverseBoolConverter, FallbackValue = true });
      this.txtppnr.SetBinding(TextBoxBase.IsReadOnlyProperty, new Binding("OverrideLocals") { Converter = inverseBoolConverter, FallbackValue = true });
      this.txtpnr.SetBinding(TextBoxBase.IsReadOnlyProperty, new Binding("OverrideLocals") { Converter = inverseBoolConverter, FallbackValue = true });

      // Observed crash counts, bound without a format pattern. The IsChild handler never disables
      // these boxes.
      UIExtensions.BindTextBox(this.txtOCTotal, "Observed_Total");
      UIExtensions.BindTextBox(this.txtOCFI, "Observed_FI");
      UIExtensions.BindTextBox(this.txtOCPDO, "Observed_PDO");

      // The NonNeg variant of the helper is used only for these three expected-per-year values,
      // shown to one decimal.
      UIExtensions.BindTextBlockNonNeg(this.lblNexprs_FI, "NexpectedPerYr_FI", "0.0");
      UIExtensions.BindTextBlockNonNeg(this.lblNexprs_PDO, "NexpectedPerYr_PDO", "0.0");
      UIExtensions.BindTextBlockNonNeg(this.lblNexprs_Total, "NexpectedPerYr_Total", "0.0");

      // Crash rates, shown to one decimal through the ordinary text-block binding.
      UIExtensions.BindTextBlock(this.lblCrashRateTotal, "CrashRateTotal", "0.0");
      UIExtensions.BindTextBlock(this.lblCrashRatePDO, "CrashRatePDO", "0.0");
      UIExtensions.BindTextBlock(this.lblCrashRateFI, "CrashRateFI", "0.0");

      UIExtensions.BindTextBlock(this.lblCSD_Total1, "CSD_Total", "0.000");
      UIExtensions.BindTextBlock(this.lblCSD_PDO1, "CSD_PDO", "0.000");
      UIExtensions.BindTextBlock(this.lblCSD_FI1, "CSD_FI", "0.000");

      UIExtensions.BindTextBlock(this.lblNpredrs_FI2, "Npredrs_FI", "0.0");
      UIExtensions.BindTextBlock(this.lblNpredrs_PDO2, "Npredrs_PDO", "0.0");
      UIExtensions.BindTextBlock(this.lblNpredrs_Total2, "Npredrs_Total", "0.0");

      // L is bound to three labels, one per table. Each is a separate binding to the same
      // property.
      UIExtensions.BindTextBlock(this.lblL1, "L", "0.000");                  UIExtensions.BindTextBlock(this.lblL2, "L", "0.000");                  UIExtensions.BindTextBlock(this.lblL3, "L", "0.000");
      // From here on, each line binds the FI, PDO and Total labels of one collision kind. The
      // suffix in the property name (An, B, Pe and so on) must match between label and path.
      UIExtensions.BindTextBlock(this.lblNpredrsFI_An1, "NpredrsFI_An", "0.000");          UIExtensions.BindTextBlock(this.lblNpredrsPDO_An1, "NpredrsPDO_An", "0.000");          UIExtensions.BindTextBlock(this.lblNpredrsTotal_An1, "NpredrsTotal_An", "0.000");
      UIExtensions.BindTextBlock(this.lblNpredrsFI_B1, "NpredrsFI_B", "0.000");            UIExtensions.BindTextBlock(this.lblNpredrsPDO_B1, "NpredrsPDO_B", "0.000");            UIExtensions.BindTextBlock(this.lblNpredrsTotal_B1, "NpredrsTotal_B", "0.000");
      UIExtensions.BindTextBlock(this.lblNpredrsFI_Pe1, "NpredrsFI_Pe", "0.000");          UIExtensions.BindTextBlock(this.lblNpredrsPDO_Pe1, "NpredrsPDO_Pe", "0.000");          UIExtensions.BindTextBlock(this.lblNpredrsTotal_Pe1, "NpredrsTotal_Pe", "0.000");
      UIExtensions.BindTextBlock(this.lblNpredrsFI_Ov1, "NpredrsFI_Ov", "0.000");          UIExtensions.BindTextBlock(this.lblNpredrsPDO_Ov1, "NpredrsPDO_Ov", "0.000");          UIExtensions.BindTextBlock(this.lblNpredrsTotal_Ov1, "NpredrsTotal_Ov", "0.000");
      UIExtensions.BindTextBlock(this.lblNpredrsFI_RoR1, "NpredrsFI_RoR", "0.000");        UIExtensions.BindTextBlock(this.lblNpredrsPDO_RoR1, "NpredrsPDO_RoR", "0.000");        UIExtensions.BindTextBlock(this.lblNpredrsTotal_RoR1, "NpredrsTotal_RoR", "0.000");
      UIExtensions.BindTextBlock(this.lblNpredrsFI_OSVC1, "NpredrsFI_OSVC", "0.000");      UIExtensions.BindTextBlock(this.lblNpredrsPDO_OSVC1, "NpredrsPDO_OSVC", "0.000");      UIExtensions.BindTextBlock(this.lblNpredrsTotal_OSVC1, "NpredrsTotal_OSVC", "0.000");
      // The TotalSVC row sits between the OSVC and A rows, mirroring the order of the property
      // suffixes.
      UIExtensions.BindTextBlock(this.lblNpredrsFI_TotalSVC1, "NpredrsFI_TotalSVC", "0.000");  UIExtensions.BindTextBlock(this.lblNpredrsPDO_TotalSVC1, "NpredrsPDO_TotalSVC", "0.000");  UIExtensions.BindTextBlock(this.lblNpredrsTotal_TotalSVC1, "NpredrsTotal_TotalSVC", "0.000");
      UIExtensions.BindTextBlock(this.lblNpredrsFI_A1, "NpredrsFI_A", "0.000");            UIExtensions.BindTextBlock(this.lblNpredrsPDO_A1, "NpredrsPDO_A", "0.000");            UIExtensions.BindTextBlock(this.lblNpredrsTotal_A1, "NpredrsTotal_A", "0.000");
      UIExtensions.BindTextBlock(this.lblNpredrsFI_HO1, "NpredrsFI_HO", "0.000");          UIExtensions.BindTextBlock(this.lblNpredrsPDO_HO1, "NpredrsPDO_HO", "0.000");          UIExtensions.BindTextBlock(this.lblNpredrsTotal_HO1, "NpredrsTotal_HO", "0.000");
      UIExtensions.BindTextBlock(this.lblNpredrsFI_RE1, "NpredrsFI_RE", "0.000");          UIExtensions.BindTextBlock(this.lblNpredrsPDO_RE1, "NpredrsPDO_RE", "0.000");          UIExtensions.BindTextBlock(this.lblNpredrsTotal_RE1, "NpredrsTotal_RE", "0.000");
      UIExtensions.BindTextBlock(this.lblNpredrsFI_SS1, "NpredrsFI_SS", "0.000");          UIExtensions.BindTextBlock(this.lblNpredrsPDO_SS1, "NpredrsPDO_SS", "0.000");          UIExtensions.BindTextBlock(this.lblNpredrsTotal_SS1, "NpredrsTotal_SS", "0.000");
      UIExtensions.BindTextBlock(this.lblNpredrsFI_OMVC1, "NpredrsFI_OMVC", "0.000");      UIExtensions.BindTextBlock(this.lblNpredrsPDO_OMVC1, "NpredrsPDO_OMVC", "0.000");      UIExtensions.BindTextBlock(this.lblNpredrsTotal_OMVC1, "NpredrsTotal_OMVC", "0.000");
      UIExtensions.BindTextBlock(this.lblNpredrsFI_TotalMVC1, "NpredrsFI_TotalMVC", "0.000");  UIExtensions.BindTextBlock(this.lblNpredrsPDO_TotalMVC1, "NpredrsPDO_TotalMVC", "0.000");  UIExtensions.BindTextBlock(this.lblNpredrsTotal_TotalMVC1, "NpredrsTotal_TotalMVC", "0.000");

      // Labels CMF1r through CMF12r and CMFcomb, each to two decimals. The binding order here (12
      // down to 7) has no effect, because every call targets its own label.
      UIExtensions.BindTextBlock(this.lblCMF1r, "CMF1r", "0.00");
      UIExtensions.BindTextBlock(this.lblCMF2r, "CMF2r", "0.00");
      UIExtensions.BindTextBlock(this.lblCMF3r, "CMF3r", "0.00");
      UIExtensions.BindTextBlock(this.lblCMF4r, "CMF4r", "0.00");
      UIExtensions.BindTextBlock(this.lblCMF5r, "CMF5r", "0.00");
      UIExtensions.BindTextBlock(this.lblCMF6r, "CMF6r", "0.00");
      UIExtensions.BindTextBlock(this.lblCMFcomb, "CMFcomb", "0.00");
      UIExtensions.BindTextBlock(this.lblCMF12r, "CMF12r", "0.00");
      UIExtensions.BindTextBlock(this.lblCMF11r, "CMF11r", "0.00");
      UIExtensions.BindTextBlock(this.lblCMF10r, "CMF10r", "0.00");
      UIExtensions.BindTextBlock(this.lblCMF9r, "CMF9r", "0.00");
      UIExtensions.BindTextBlock(this.lblCMF8r, "CMF8r", "0.00");
      UIExtensions.BindTextBlock(this.lblCMF7r, "CMF7r", "0.00");

      // Cr and CMFcomb are each bound again to labels numbered 1 to 3, one copy per table, each
      // with its own binding.
      UIExtensions.BindTextBlock(this.lblCr3, "Cr", "0.000");
      UIExtensions.BindTextBlock(this.lblCMFcomb3, "CMFcomb", "0.00");
      UIExtensions.BindTextBlock(this.lblNpredrs_PDO, "Npredrs_PDO", "0.000");

      UIExtensions.BindTextBlock(this.lblNpredrs_Total, "Npredrs_Total", "0.000");
      UIExtensions.BindTextBlock(this.lblCr1, "Cr", "0.000");
      UIExtensions.BindTextBlock(this.lblCMFcomb1, "CMFcomb", "0.00");
      // The Total chain: NspfrsBySD_Total, CSD_Total, Nspfrs_Total and k_Total, each to three
      // decimals. The FI and PDO chains follow, without the Nspfrs and k labels.
      UIExtensions.BindTextBlock(this.lblNspfrsBySD_Total, "NspfrsBySD_Total", "0.000");
      UIExtensions.BindTextBlock(this.lblCSD_Total, "CSD_Total", "0.000");
      UIExtensions.BindTextBlock(this.lblNspfrs_Total, "Nspfrs_Total", "0.000");
      UIExtensions.BindTextBlock(this.lblk_Total, "k_Total", "0.000");

      UIExtensions.BindTextBlock(this.lblCSD_FI, "CSD_FI", "0.000");
      UIExtensions.BindTextBlock(this.lblNspfrsBySD_FI, "NspfrsBySD_FI", "0.000");
      UIExtensions.BindTextBlock(this.lblCMFcomb2, "CMFcomb", "0.00");
      UIExtensions.BindTextBlock(this.lblCr2, "Cr", "0.000");
      UIExtensions.BindTextBlock(this.lblNpredrs_FI, "Npredrs_FI", "0.000");

      UIExtensions.BindTextBlock(this.lblCSD_PDO, "CSD_PDO", "0.000");
      UIExtensions.BindTextBlock(this.lblNspfrsBySD_PDO, "NspfrsBySD_PDO", "0.000");
      UIExtensions.BindTextBlock(this.lblNpredrs_PDO1, "Npredrs_PDO", "0.000");

      // The Total-row proportion labels get fixed text rather than a binding. They show 1.000
      // whatever DataContext is assigned.
      this.lblPropCollisionPDO_Total.Text = "1.000";
      UIExtensions.BindTextBlock(this.lblNpredrs_FI1, "Npredrs_FI", "0.000");
      this.lblPropCollisionFI_Total.Text = "1.000";
      UIExtensions.BindTextBlock(this.lblNpredrs_Total1, "Npredrs_Total", "0.000");
      this.lblPropCollisionTotal_Total.Text = "1.000";

      // Each collision kind now gets a count label and a proportion label, starting with PDO for
      // RoR, Ov, Pe, B and An.
      UIExtensions.BindTextBlock(this.lblNpredrsPDO_RoR, "NpredrsPDO_RoR", "0.000");
      UIExtensions.BindTextBlock(this.lblPropCollisionPDO_RoR, "PropCollisionPDO_RoR", "0.000");
      UIExtensions.BindTextBlock(this.lblNpredrsPDO_Ov, "NpredrsPDO_Ov", "0.000");
      UIExtensions.BindTextBlock(this.lblPropCollisionPDO_Ov, "PropCollisionPDO_Ov", "0.000");
      UIExtensions.BindTextBlock(this.lblNpredrsPDO_Pe, "NpredrsPDO_Pe", "0.000");
      UIExtensions.BindTextBlock(this.lblPropCollisionPDO_Pe, "PropCollisionPDO_Pe", "0.000");
      UIExtensions.BindTextBlock(this.lblNpredrsPDO_B, "NpredrsPDO_B", "0.000");
      UIExtensions.BindTextBlock(this.lblPropCollisionPDO_B, "PropCollisionPDO_B", "0.000");
      UIExtensions.BindTextBlock(this.lblNpredrsPDO_An, "NpredrsPDO_An", "0.000");
      UIExtensions.BindTextBlock(this.lblPropCollisionPDO_An, "PropCollisionPDO_An", "0.000");

      // The same count and proportion pairs for FI and Total, one collision kind per group.
      UIExtensions.BindTextBlock(this.lblNpredrsFI_RoR, "NpredrsFI_RoR", "0.000");
      UIExtensions.BindTextBlock(this.lblPropCollisionFI_RoR, "PropCollisionFI_RoR", "0.000");
      UIExtensions.BindTextBlock(this.lblNpredrsTotal_RoR, "NpredrsTotal_RoR", "0.000");
      UIExtensions.BindTextBlock(this.lblPropCollisionTotal_RoR, "PropCollisionTotal_RoR", "0.000");

      UIExtensions.BindTextBlock(this.lblNpredrsFI_Ov, "NpredrsFI_Ov", "0.000");
      UIExtensions.BindTextBlock(this.lblPropCollisionFI_Ov, "PropCollisionFI_Ov", "0.000");
      UIExtensions.BindTextBlock(this.lblNpredrsTotal_Ov, "NpredrsTotal_Ov", "0.000");
      UIExtensions.BindTextBlock(this.lblPropCollisionTotal_Ov, "PropCollisionTotal_Ov", "0.000");

      UIExtensions.BindTextBlock(this.lblNpredrsFI_Pe, "NpredrsFI_Pe", "0.000");
      UIExtensions.BindTextBlock(this.lblPropCollisionFI_Pe, "PropCollisionFI_Pe", "0.000");
      UIExtensions.BindTextBlock(this.lblNpredrsTotal_Pe, "NpredrsTotal_Pe", "0.000");
      UIExtensions.BindTextBlock(this.lblPropCollisionTotal_Pe, "PropCollisionTotal_Pe", "0.000");

      // The B and An pairs are listed in mixed order. Every call still binds its own label, so the
      // grouping here does not change what is shown.
      UIExtensions.BindTextBlock(this.lblNpredrsFI_B, "NpredrsFI_B", "0.000");
      UIExtensions.BindTextBlock(this.lblNpredrsFI_An, "NpredrsFI_An", "0.000");
      UIExtensions.BindTextBlock(this.lblPropCollisionTotal_An, "PropCollisionTotal_An", "0.000");
      UIExtensions.BindTextBlock(this.lblNpredrsTotal_An, "NpredrsTotal_An", "0.000");
      UIExtensions.BindTextBlock(this.lblPropCollisionFI_An, "PropCollisionFI_An", "0.000");
      UIExtensions.BindTextBlock(this.lblPropCollisionTotal_B, "PropCollisionTotal_B", "0.000");
      UIExtensions.BindTextBlock(this.lblNpredrsTotal_B, "NpredrsTotal_B", "0.000");
      UIExtensions.BindTextBlock(this.lblPropCollisionFI_B, "PropCollisionFI_B", "0.000");

      // From OSVC onward, each group binds Total, FI and PDO together, as a proportion label
      // followed by a count label.
      UIExtensions.BindTextBlock(this.lblPropCollisionTotal_OSVC, "PropCollisionTotal_OSVC", "0.000");
      UIExtensions.BindTextBlock(this.lblNpredrsTotal_OSVC, "NpredrsTotal_OSVC", "0.000");
      UIExtensions.BindTextBlock(this.lblPropCollisionFI_OSVC, "PropCollisionFI_OSVC", "0.000");
      UIExtensions.BindTextBlock(this.lblNpredrsFI_OSVC, "NpredrsFI_OSVC", "0.000");
      UIExtensions.BindTextBlock(this.lblPropCollisionPDO_OSVC, "PropCollisionPDO_OSVC", "0.000");
      UIExtensions.BindTextBlock(this.lblNpredrsPDO_OSVC, "NpredrsPDO_OSVC", "0.000");

      // The TotalSVC group is laid out with the same count and proportion pattern as the
      // single-vehicle kinds.
      UIExtensions.BindTextBlock(this.lblPropCollisionTotal_TotalSVC, "PropCollisionTotal_TotalSVC", "0.000");
      UIExtensions.BindTextBlock(this.lblNpredrsTotal_TotalSVC, "NpredrsTotal_TotalSVC", "0.000");
      UIExtensions.BindTextBlock(this.lblPropCollisionFI_TotalSVC, "PropCollisionFI_TotalSVC", "0.000");
      UIExtensions.BindTextBlock(this.lblNpredrsFI_TotalSVC, "NpredrsFI_TotalSVC", "0.000");
      UIExtensions.BindTextBlock(this.lblPropCollisionPDO_TotalSVC, "PropCollisionPDO_TotalSVC", "0.000");
      UIExtensions.BindTextBlock(this.lblNpredrsPDO_TotalSVC, "NpredrsPDO_TotalSVC", "0.000");

      // Groups for A, HO, RE, SS and OMVC follow, identical in shape, differing only in suffix.
      UIExtensions.BindTextBlock(this.lblPropCollisionTotal_A, "PropCollisionTotal_A", "0.000");
      UIExtensions.BindTextBlock(this.lblNpredrsTotal_A, "NpredrsTotal_A", "0.000");
      UIExtensions.BindTextBlock(this.lblPropCollisionFI_A, "PropCollisionFI_A", "0.000");
      UIExtensions.BindTextBlock(this.lblNpredrsFI_A, "NpredrsFI_A", "0.000");
      UIExtensions.BindTextBlock(this.lblPropCollisionPDO_A, "PropCollisionPDO_A", "0.000");
      UIExtensions.BindTextBlock(this.lblNpredrsPDO_A, "NpredrsPDO_A", "0.000");

      UIExtensions.BindTextBlock(this.lblPropCollisionTotal_HO, "PropCollisionTotal_HO", "0.000");
      UIExtensions.BindTextBlock(this.lblNpredrsTotal_HO, "NpredrsTotal_HO", "0.000");
      UIExtensions.BindTextBlock(this.lblPropCollisionFI_HO, "PropCollisionFI_HO", "0.000");
      UIExtensions.BindTextBlock(this.lblNpredrsFI_HO, "NpredrsFI_HO", "0.000");
      UIExtensions.BindTextBlock(this.lblPropCollisionPDO_HO, "PropCollisionPDO_HO", "0.000");
      UIExtensions.BindTextBlock(this.lblNpredrsPDO_HO, "NpredrsPDO_HO", "0.000");

      UIExtensions.BindTextBlock(this.lblPropCollisionTotal_RE, "PropCollisionTotal_RE", "0.000");
      UIExtensions.BindTextBlock(this.lblNpredrsTotal_RE, "NpredrsTotal_RE", "0.000");
      UIExtensions.BindTextBlock(this.lblPropCollisionFI_RE, "PropCollisionFI_RE", "0.000");
      UIExtensions.BindTextBlock(this.lblNpredrsFI_RE, "NpredrsFI_RE", "0.000");
      UIExtensions.BindTextBlock(this.lblPropCollisionPDO_RE, "PropCollisionPDO_RE", "0.000");
      UIExtensions.BindTextBlock(this.lblNpredrsPDO_RE, "NpredrsPDO_RE", "0.000");

      UIExtensions.BindTextBlock(this.lblPropCollisionTotal_SS, "PropCollisionTotal_SS", "0.000");
      UIExtensions.BindTextBlock(this.lblNpredrsTotal_SS, "NpredrsTotal_SS", "0.000");
      UIExtensions.BindTextBlock(this.lblPropCollisionFI_SS, "PropCollisionFI_SS", "0.000");
      UIExtensions.BindTextBlock(this.lblNpredrsFI_SS, "NpredrsFI_SS", "0.000");
      UIExtensions.BindTextBlock(this.lblPropCollisionPDO_SS, "PropCollisionPDO_SS", "0.000");
      UIExtensions.BindTextBlock(this.lblNpredrsPDO_SS, "NpredrsPDO_SS", "0.000");

      UIExtensions.BindTextBlock(this.lblPropCollisionTotal_OMVC, "PropCollisionTotal_OMVC", "0.000");
      UIExtensions.BindTextBlock(this.lblNpredrsTotal_OMVC, "NpredrsTotal_OMVC", "0.000");
      UIExtensions.BindTextBlock(this.lblPropCollisionFI_OMVC, "PropCollisionFI_OMVC", "0.000");
      UIExtensions.BindTextBlock(this.lblNpredrsFI_OMVC, "NpredrsFI_OMVC", "0.000");
      UIExtensions.BindTextBlock(this.lblPropCollisionPDO_OMVC, "PropCollisionPDO_OMVC", "0.000");
      UIExtensions.BindTextBlock(this.lblNpredrsPDO_OMVC, "NpredrsPDO_OMVC", "0.000");

      // The TotalMVC group is the last of the per-kind groups, matching the TotalSVC group above.
      UIExtensions.BindTextBlock(this.lblPropCollisionTotal_TotalMVC, "PropCollisionTotal_TotalMVC", "0.000");
      UIExtensions.BindTextBlock(this.lblNpredrsTotal_TotalMVC, "NpredrsTotal_TotalMVC", "0.000");
      UIExtensions.BindTextBlock(this.lblPropCollisionFI_TotalMVC, "PropCollisionFI_TotalMVC", "0.000");
      UIExtensions.BindTextBlock(this.lblNpredrsFI_TotalMVC, "NpredrsFI_TotalMVC", "0.000");
      UIExtensions.BindTextBlock(this.lblPropCollisionPDO_TotalMVC, "PropCollisionPDO_TotalMVC", "0.000");
      UIExtensions.BindTextBlock(this.lblNpredrsPDO_TotalMVC, "NpredrsPDO_TotalMVC", "0.000");
    }
  }
}
