/*
 * Backs a WPF page of site tabs for one analysis, keeping an ordered tab list in step with the
 * analysis's sites and exposing the commands that add, copy, reorder, extend and delete them.
 * SyncSitesWithSiteTabs rebuilds SiteTabs as each parent site followed by its later-year child
 * sites and, when it has any, a summary tab, with an analysis summary at the end when there are
 * several parents; it then reselects a tab by ID. Most command actions change Analysis.Sites first
 * and then call that rebuild, detaching the change handlers around it. Selecting a parent tab, and
 * any IsDirty notification from the analysis or a tab, recompute expected crashes when
 * PerformSiteEB or PerformAnalysisEB is set. A setup wizard, shown for a new empty analysis,
 * collects counts and options, and for a CMF analysis can import the sites of another analysis as
 * Part C data.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Input;

using NLog;

using MelvoVan.Core;
using CMFs = MelvoVan.Core.CMFs;
using Ch10 = MelvoVan.Core.Ch10;
using Ch11 = MelvoVan.Core.Ch11;
using Ch12 = MelvoVan.Core.Ch12;

namespace MelvoVanWPF
{
    // http://msdn.microsoft.com/en-us/library/ms771567.aspx
    // http://blogs.msdn.com/b/llobo/archive/2006/08/01/maintaining-selection-on-an-observablecollection.aspx
    public class PagesViewModel : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Raises PropertyChanged for bindings; the null check skips raising when nothing is
        /// subscribed.
        /// </summary>
        protected void OnPropertyChanged(String propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// The analysis whose Sites collection is the source of every tab except the summary tabs,
        /// which SyncSitesWithSiteTabs creates fresh and never adds to Sites.
        /// </summary>
        public AnalysisBase Analysis { get; set; }
        /// <summary>
        /// Flattened tab list bound to the tab control: each parent, its children, a SiteSummary
        /// sharing the parent's ID when it has children, and an AnalysisSummary last when there are
        /// two or more parents. The same collection object is kept and changed in place.
        /// </summary>
        public ObservableCollection<SiteBase> SiteTabs { get; set; }
        private int _SelectedIndex;
        /// <summary>
        /// Changing the index runs what a tab needs before display: a parent gets CalcNexpected on
        /// its own ID when PerformSiteEB is set, while a child copies its parent's values through
        /// InheritFromParent. Out-of-range values such as -1 leave SelectedSite null and skip both
        /// steps. Assigning the current value does nothing at all.
        /// </summary>
        public int SelectedIndex
        {
            get { return _SelectedIndex; }
            set
            {
                if (_SelectedIndex != value)
                {
                    _SelectedIndex = value;
                    OnPropertyChanged("SelectedIndex");
                    // recalc predicted and calc expecteds
                    if(Analysis.PerformSiteEB &&
                       SelectedSite != null &&
                       !SelectedSite.IsChild)
                        Analysis.CalcNexpected(SelectedSite.ID);
                    if (SelectedSite != null &&
                        SelectedSite.IsChild)
                    {
                        SiteBase parent = Analysis.Sites.ByID(SelectedSite.Parent);
                        SelectedSite.InheritFromParent(parent);
                    }
                }
            }
        }

        private bool _IsDirty;
        /// <summary>
        /// Setting the flag pushes the same value to every tab, summary tabs included, and notifies
        /// only on an actual change; Model_PropertyChanged sets it to true whenever a watched
        /// object reports IsDirty.
        /// </summary>
        public bool IsDirty
        {
            get {return _IsDirty;}
            set
            {
                if (_IsDirty != value)
                {
                    _IsDirty = value;
                    foreach (var site in this.SiteTabs)
                        site.IsDirty = value;
                    OnPropertyChanged("IsDirty");
                }
            }
        }

        /// <summary>
        /// The analyses that can be picked for Part C import; PartCAnalyses returns an empty
        /// dictionary while this is null.
        /// </summary>
        public IEnumerable<AnalysisBase> Analyses { get; set; }
        public bool WizardComplete { get; set; }
        /// <summary>
        /// Wizard inputs: the segments and intersections to create and the years per location, the
        /// parent year plus each child year. AddSegment and AddIntersection create NumAnalysisYears
        /// sites per call.
        /// </summary>
        public int NumSegments { get; set; }
        public int NumIntersections { get; set; }
        public int NumAnalysisYears { get; set; }
        public bool CalcPredicted { get; set; }
        public bool CalcExpected { get; set; }
        /// <summary>
        /// Wizard options that WizardProcess copies into Analysis.PerformSiteEB and
        /// PerformAnalysisEB, each only when CalcExpected is also set.
        /// </summary>
        public bool DoSiteEB { get; set; }
        public bool DoAnalysisEB { get; set; }
        public bool UseCalibration { get; set; }
        /// <summary>
        /// Wizard visibility flags; while either is true the add-segment and add-intersection
        /// commands are disabled, and WizardCancel clears both.
        /// </summary>
        public bool IsWizardDisplayed { get; set; }
        public bool IsWizardCMFDisplayed { get; set; }


        /// <summary>
        /// Null when there are no tabs or the index is out of range, e.g. the -1 that the bound
        /// tab control writes while it removes the selected tab.
        /// </summary>
        public SiteBase SelectedSite
        {
            get
            {
                if (this.SiteTabs.Count > 0 &&
                    this.SelectedIndex >= 0 && this.SelectedIndex < this.SiteTabs.Count)
                    return this.SiteTabs[this.SelectedIndex];
                else
                    return null;
            }
        }

        public PagesViewModel(AnalysisBase analysis)
        {
            // SiteTabs must exist before IsDirty is set below, because that setter walks it;
            // SyncSitesWithSiteTabs later clears and rebuilds it in tab order.
            this.Analysis = analysis;
            this.SiteTabs = new ObservableCollection<SiteBase>(this.Analysis.Sites);
            // Starting at -1 makes the assignment of 0 inside SyncSitesWithSiteTabs a real change,
            // so its selection side effects run for the first tab.
            this._SelectedIndex = -1;
            this.NumAnalysisYears = 1;

            // initial load check for first analysis/site...
            if (this.Analysis.Sites.Count == 0)
            {
                // An empty analysis is new: it is marked dirty unless it is the start page, and
                // the matching wizard opens with defaults, the CMF wizard with calibration on and
                // the other wizards with predicted crashes and site EB on.
                this.IsDirty = !(analysis is StartPageModel); // ignore start page
                if (analysis is CMFs.CMFAnalysis)
                {
                    UseCalibration = true;
                    this.IsWizardCMFDisplayed = true;
                }
                else
                {
                    this.CalcPredicted = true;
                    this.DoSiteEB = true;
                    this.IsWizardDisplayed = true;
                }
            }
            // ...here is a new analysis/site, set it up and select it
            SyncSitesWithSiteTabs();

            if (this.Analysis.Sites.Count > 0)
            {
                // Years per location are read from the first parent: a parent with two child years
                // gives 2 + 1 = 3. SyncSitesWithSiteTabs has already selected index 0, so the next
                // assignment raises nothing further.
                this.NumAnalysisYears = Analysis.Sites.ChildrenOf(Analysis.Sites.OnlyParents().First()).Count() + 1;
                this.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// Supplies the analyses that PartCAnalyses and the GetPartC counters read.
        /// </summary>
        public PagesViewModel(AnalysisBase analysis, IEnumerable<AnalysisBase> analyses)
            : this(analysis)
        {
            this.Analyses = analyses;
        }

        #region Part C Data
        // Get the list of analyses the user has created, convert to a dictionary where the
        //  key is the GUID and the value is the analysis name (what the user named the analysis
        // and is what is displayed in the WPF UI combobox
        public IDictionary<string, string> PartCAnalyses
        {
            // CMF analyses are left out of the choices. Each value is the display name found in
            // ProjectName.AnalysisNamesDic for the analysis type, a dash and the user's name;
            // ToDictionary throws on a repeated ID and the name lookup throws for a type missing
            // from that table.
            get
            {
                /*
                 * Assign the return value to a Dictionary<String,String> which is then ordered 
                 *  by the current value of the 2nd String (value).  
                 *  
                 * The Dictionary is converted to a KeyValuePair<String,String>, then the return.
                 */

                return Analyses != null ?
                    Analyses.Where(a => !(a is CMFs.CMFAnalysis)).ToDictionary(a => a.ID.ToString(), a => ProjectName.AnalysisNamesDic[a.GetType().Name] + " - " + a.AnalysisName).OrderBy(kv => kv.Value).ToDictionary(kv => kv.Key, kv => kv.Value) :

                    new Dictionary<string, string>();
            }
        }

        /// <summary>
        /// Turning Part C off puts the wizard back to no sites and one year; those properties raise
        /// no notification of their own, so it is raised here.
        /// </summary>
        private bool _UsePartC; public bool UsePartC
        {
            get { return _UsePartC; }
            set
            {
                if (_UsePartC != value)
                {
                    _UsePartC = value ;
                    OnPropertyChanged("UsePartC");
                    if (!value)
                    {
                        NumSegments = 0 ;
                        NumIntersections = 0 ;
                        NumAnalysisYears = 1 ;
                        OnPropertyChanged("NumSegments");
                        OnPropertyChanged("NumIntersections");
                        OnPropertyChanged("NumAnalysisYears");
                    }
                }
            }
        }

        /// <summary>
        /// Picking an analysis fills all three wizard counts from it before any notification goes
        /// out, so the bound fields update together. The value must be the GUID string of an
        /// analysis in Analyses; Guid.Parse throws on anything else, null included.
        /// </summary>
        private string _PartCAnalysisID; public string PartCAnalysisID
        {
            get { return _PartCAnalysisID; }
            set
            {
                if (_PartCAnalysisID != value)
                {
                    _PartCAnalysisID = value;
                    NumSegments = GetPartCNumSegments(_PartCAnalysisID);
                    NumIntersections = GetPartCNumIntersections(_PartCAnalysisID);
                    NumAnalysisYears = GetPartCNumAnalysisYears(_PartCAnalysisID);
                    OnPropertyChanged("PartCAnalysisID");
                    OnPropertyChanged("NumSegments");
                    OnPropertyChanged("NumIntersections");
                    OnPropertyChanged("NumAnalysisYears");
                }
            }
        }

        /// <summary>
        /// Counts only parent sites whose runtime type name ends in Segment, so child years are not
        /// counted; GetPartCNumIntersections does the same with Intersection.
        /// </summary>
        public int GetPartCNumSegments(string analysisID)
        {
            Guid parsedID = Guid.Parse(analysisID);
            return Analyses.ByID(parsedID).Sites.OnlyParents().Count(s => s.GetType().Name.EndsWith("Segment"));
        }

        public int GetPartCNumIntersections(string analysisID)
        {
            Guid parsedID = Guid.Parse(analysisID);
            return Analyses.ByID(parsedID).Sites.OnlyParents().Count(s => s.GetType().Name.EndsWith("Intersection"));
        }

        public int GetPartCNumAnalysisYears(string analysisID)
        {
            Guid parsedID = Guid.Parse(analysisID);
            // Takes whichever parent comes first in the collection, not by Order; a parent with
            // one child year gives 1 + 1 = 2. First throws when the analysis has no parent site.
            SiteBase rootSite = Analyses.ByID(parsedID).Sites.OnlyParents().First();
            return Analyses.ByID(parsedID).Sites.ChildrenOf(rootSite).Count() + 1;
        }
        #endregion

        #region Commands
        /// <summary>
        /// Each command is built on the first read of its property and the same instance is
        /// returned afterwards; the second lambda, where given, is the can-execute test.
        /// </summary>
        private RelayCommand _WizardProcessCmd;
        public ICommand WizardProcessCmd
        { get { return _WizardProcessCmd = _WizardProcessCmd ?? new RelayCommand(p => this.WizardProcess()); } }

        private RelayCommand _WizardCancelCmd;
        public ICommand WizardCancelCmd
        { get { return _WizardCancelCmd = _WizardCancelCmd ?? new RelayCommand(p => this.WizardCancel()); } }

        private RelayCommand _AddSegmentCmd;
        public ICommand AddSegmentCmd
        { get { return _AddSegmentCmd = _AddSegmentCmd ?? new RelayCommand(p => this.AddSegment(), p => this.CanAddSegment()); } }

        private RelayCommand _AddIntersectionCmd;
        public ICommand AddIntersectionCmd
        { get { return _AddIntersectionCmd = _AddIntersectionCmd ?? new RelayCommand(p => this.AddIntersection(), p => this.CanAddIntersection()); } }

        private RelayCommand _DuplicateCmd;
        public ICommand DuplicateCmd
        { get { return _DuplicateCmd = _DuplicateCmd ?? new RelayCommand(p => this.DuplicateSite(), p => this.CanDuplicateSite()); } }

        private RelayCommand _AddAdditionalYearCmd;
        public ICommand AddAdditionalYearCmd
        { get { return _AddAdditionalYearCmd = _AddAdditionalYearCmd ?? new RelayCommand(p => this.AddAdditionalYear(), p => this.CanAddAdditionalYear()); } }

        private RelayCommand _DeleteLastYearCmd;
        public ICommand DeleteLastYearCmd
        { get { return _DeleteLastYearCmd = _DeleteLastYearCmd ?? new RelayCommand(p => this.DeleteLastYear(), p => this.CanDeleteLastYear()); } }

        private RelayCommand _PrintPreviewSitesCmd;
        public ICommand PrintPreviewSitesCmd
        { get { return _PrintPreviewSitesCmd = _PrintPreviewSitesCmd ?? new RelayCommand(p => this.PrintPreviewSites(), p => this.CanPrintPreviewSites()); } }

        private RelayCommand _PrintPreviewCmd;
        public ICommand PrintPreviewCmd
        { get { return _PrintPreviewCmd = _PrintPreviewCmd ?? new RelayCommand(p => this.PrintPreview(), p => this.CanPrintPreview()); } }

        private RelayCommand _DeleteSiteCmd;
        public ICommand DeleteSiteCmd
        { get { return _DeleteSiteCmd = _DeleteSiteCmd ?? new RelayCommand(p => this.DeleteSite(), p => this.CanDeleteSite()); } }

        private RelayCommand _MoveSiteUpCmd;
        public ICommand MoveSiteUpCmd
        { get { return _MoveSiteUpCmd = _MoveSiteUpCmd ?? new RelayCommand(p => this.MoveSiteUp(), p => this.CanMoveSiteUp()); } }

        private RelayCommand _MoveSiteDownCmd;
        public ICommand MoveSiteDownCmd
        { get { return _MoveSiteDownCmd = _MoveSiteDownCmd ?? new RelayCommand(p => this.MoveSiteDown(), p => this.CanMoveSiteDown()); } }

        private RelayCommand _ResetCMFCmd;
        /// <summary>
        /// The command parameter picks which of the three CMF slots is reset; it is compared by its
        /// string form, so the string "1" and the number 1 act alike.
        /// </summary>
        public ICommand ResetCMFCmd
        { get { return _ResetCMFCmd = _ResetCMFCmd ?? new RelayCommand(p => this.ResetCMF(p), p => this.CanResetCMF(p)); } }
        #endregion

        /// <summary>
        /// Add and Order the analysis/site used for site tabs
        /// </summary>
        private void SyncSitesWithSiteTabs(Guid? selectedID = null)
        {
            // *** remove event handlers before order/add/remove because of recalc
            SetAllIsDirtyHandlers(false);

            // construct a new site tab list, need to properly order sites and year for the UI
            // return the list as is processed
            this.SiteTabs.Clear();


            // The first parent that InOrder yields gets Order 0, the next 1 and so on, so gaps
            // left by deletions or new sites are closed on every rebuild.
            List<SiteBase> parentSites = this.Analysis.Sites.OnlyParents().InOrder().ToList();
            int order = 0, childOrder = 0;
            foreach (var parent in parentSites)
            {
                parent.Order = order++;
                this.SiteTabs.Add(parent);
                List<SiteBase> childSites = this.Analysis.Sites.ChildrenOf(parent).InOrder().ToList();
                childOrder = 0;

                foreach (var child in childSites)
                {
                    // childOrder is reset per parent, so each parent's children are numbered
                    // from zero in year order.
                    child.Order = childOrder++;
                    this.SiteTabs.Add(child);
                }
                // Add a new site summary since it doesn't exist already
                if (childSites.Count > 0)
                {
                    // The summary reuses the parent's ID, so selecting by that ID lands on the
                    // parent, which comes first, and DeleteSite can drop the summary by the
                    // parent's ID.
                    this.SiteTabs.Add(new SiteSummary() { ID = parent.ID, Analysis = this.Analysis, Parent = parent.ID });
                }
            }

            if (parentSites.Count > 1)
            {
                // A fresh GUID each rebuild means a selected analysis summary is never found again
                // by ID, and the selection falls back to the first tab.
                this.SiteTabs.Add(new AnalysisSummary() { ID = Guid.NewGuid(), Analysis = this.Analysis, Parent = Guid.NewGuid() });
            }

            // The requested ID wins when some tab has it; otherwise, for a null ID or a removed
            // site, the first tab is selected. With no tabs this still sets index 0, leaving
            // SelectedSite null.
            if (selectedID != null && this.SiteTabs.Any(s => s.ID == selectedID.Value))
                this.SelectedIndex = this.SiteTabs.IndexOf(this.SiteTabs.First(s => s.ID == selectedID));
            else
                this.SelectedIndex = 0;

            // *** set back since it was siterecalc and order because of recalc, and add site etc.
            SetAllIsDirtyHandlers(true);
        }

        /// <summary>
        /// Subscribes or unsubscribes Model_PropertyChanged on the analysis and on every tab
        /// present at the call. Calls must pair false before true around a change of SiteTabs:
        /// false detaches from the old tabs before they are cleared and true attaches to the
        /// rebuilt ones, while attaching twice would run the handler twice per change.
        /// </summary>
        public void SetAllIsDirtyHandlers(bool set)
        {
            if (set)
                this.Analysis.PropertyChanged += Model_PropertyChanged;
            else
                this.Analysis.PropertyChanged -= Model_PropertyChanged;

            foreach (var site in this.SiteTabs)
            {
                if (set)
                    site.PropertyChanged += Model_PropertyChanged;
                else
                    site.PropertyChanged -= Model_PropertyChanged;
            }
        }

        /// <summary>
        /// Any IsDirty notification, in any letter case, from the analysis or a tab marks the page
        /// dirty and recomputes expected crashes: the site calculation uses the selected parent, or
        /// a selected child's parent, and the analysis calculation takes no ID. A tab must be
        /// selected whenever PerformSiteEB is set.
        /// </summary>
        void Model_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName.Equals("IsDirty", StringComparison.OrdinalIgnoreCase))
            {
                this.IsDirty = true;
                if (this.Analysis.PerformSiteEB)
                    this.Analysis.CalcNexpected(this.SelectedSite.IsChild ? this.SelectedSite.Parent : this.SelectedSite.ID);
                if (this.Analysis.PerformAnalysisEB)
                    this.Analysis.CalcNexpected();
            }
        }

        /// <summary>
        /// Can't rebuild order, ID's etc when analysis is run.. would lose the analysis since 
        /// analysis is looking specifically for a selected site by id.. and where the order is important
        /// So we need to select an order, but accept the order as changed
        /// </summary>
        private void ReshuffleSitesWithSiteTabs()
        {
            // put them back in the order they were in
            int order = 0;
            // Moves each parent, then its children, to consecutive positions from index 0 in the
            // existing tab list, keeping the same objects and IDs instead of rebuilding; summary
            // tabs are not moved and end up after the moved sites.
            foreach (var parent in this.Analysis.Sites.OnlyParents().InOrder().ToList())
            {
                this.SiteTabs.Move(this.SiteTabs.IndexOf(parent), order++);
                foreach (var child in this.Analysis.Sites.ChildrenOf(parent).InOrder().ToList())
                    this.SiteTabs.Move(this.SiteTabs.IndexOf(child), order++);
            }
        }


        #region Command Actions
        // Wizard Button 2.0
        private void WizardProcess()
        {
            // PartC and the user hasn't selected an analysis
            if (UsePartC && string.IsNullOrWhiteSpace(this.PartCAnalysisID))
            {
                // Each validation failure shows an error and returns with the wizard still open,
                // so nothing has been added yet.
                MessageBox.Show(Application.Current.MainWindow, "Please specify the Part C Analysis to use.", "Error", MessageBoxButton.OK, MessageBoxImage.Error);
                return;
            }

            // prevent segments/intersections = 0
            if (NumSegments == 0 && NumIntersections == 0)
            {
                MessageBox.Show(Application.Current.MainWindow, "Please specify atleast one segment or intersection.", "Error", MessageBoxButton.OK, MessageBoxImage.Error);
                return;
            }

            // The calibration warning only informs; processing continues after it.
            if (UsePartC && !this.UseCalibration)
                MessageBox.Show(Application.Current.MainWindow, "Because you did not apply a calibration factor, the specific crash estimates calculated in your Part C and by extension your Part D analysis files may not reflect the actual expected number of crashes for your site(s). See the Highway Safety Manual, Part C, page C-10 for additional discussion of calibration factors.", "Warning", MessageBoxButton.OK, MessageBoxImage.Warning);

            // The EB flags come only from the standard wizard, and both need CalcExpected, so
            // DoSiteEB alone leaves PerformSiteEB false.
            if (IsWizardDisplayed)
            {
                // ***these should be sealed to specific analysis
                this.Analysis.PerformSiteEB = CalcExpected && DoSiteEB;
                this.Analysis.PerformAnalysisEB = CalcExpected && DoAnalysisEB;
            }

            if (IsWizardCMFDisplayed)
            {
                // The constructor opens the CMF wizard only for a CMFAnalysis, which this cast
                // relies on.
                CMFs.CMFAnalysis cmfAnalysis = this.Analysis as CMFs.CMFAnalysis;
                cmfAnalysis.UsePartC = UsePartC;
                if (UsePartC)
                {
                    // Each Part C parent becomes a CMF root site and each of its later years a CMF
                    // child under the new root's ID, keeping the source names, orders and analysis
                    // years.
                    Guid partCAnalysisID = Guid.Parse(this.PartCAnalysisID);
                    AnalysisBase partCAnalysis = Analyses.ByID(partCAnalysisID);

                    // Import PartC data,format is different than CMF's.
                    foreach (SiteBase pSite in partCAnalysis.Sites.OnlyParents().InOrder())
                    {
                        // The segment or intersection kind comes from the source type name.
                        // Observed values are the EB expected per-year counts when the source ran
                        // site EB, otherwise the total predicted crashes. They are computed as
                        // selecting the site's tabs computes them.
                        partCAnalysis.CalcNexpected(pSite.ID);
                        CMFs.CMFSite rootSite = new CMFs.CMFSite(pSite.GetType().Name.Contains("Segment"))
                        {
                            UsePartC = this.UsePartC,
                            SegmentName = pSite.SiteName,
                            Order = pSite.Order,
                            AnalysisYear = pSite.AnalysisYear,
                            Observed_FI = partCAnalysis.PerformSiteEB ? pSite.NexpectedPerYr_FI : pSite.GetTotalPredictedCrashes(Ch12.CrashType.FI),
                            Observed_PDO = partCAnalysis.PerformSiteEB ? pSite.NexpectedPerYr_PDO : pSite.GetTotalPredictedCrashes(Ch12.CrashType.PDO),
                            Observed_Total = partCAnalysis.PerformSiteEB ? pSite.NexpectedPerYr_Total : pSite.GetTotalPredictedCrashes(Ch12.CrashType.Total)
                        };

                        this.Analysis.Sites.Add(rootSite);

                        IEnumerable<SiteBase> childSites = partCAnalysis.Sites.ChildrenOf(pSite).InOrder();

                        foreach (SiteBase siteBase in childSites)
                        {
                            siteBase.InheritFromParent(pSite);
                            // The child's segment or intersection kind follows its parent's type
                            // name, the same test used for the root.
                            CMFs.CMFSite child = new CMFs.CMFSite(pSite.GetType().Name.Contains("Segment"))
                            {
                                Parent = rootSite.ID,
                                IsChild = true,
                                UsePartC = this.UsePartC,
                                SegmentName = siteBase.SiteName,
                                Order = siteBase.Order,
                                AnalysisYear = siteBase.AnalysisYear,
                                Observed_FI = partCAnalysis.PerformSiteEB ? siteBase.NexpectedPerYr_FI : siteBase.GetTotalPredictedCrashes(Ch12.CrashType.FI),
                                Observed_PDO = partCAnalysis.PerformSiteEB ? siteBase.NexpectedPerYr_PDO : siteBase.GetTotalPredictedCrashes(Ch12.CrashType.PDO),
                                Observed_Total = partCAnalysis.PerformSiteEB ? siteBase.NexpectedPerYr_Total : siteBase.GetTotalPredictedCrashes(Ch12.CrashType.Total)
                            };

                            this.Analysis.Sites.Add(child);


                        }
                    }
                    // One rebuild after the whole import renumbers the new parents and selects the
                    // first tab, whereas AddSegment and AddIntersection rebuild once per location.
                    SyncSitesWithSiteTabs(null);

                }
                else
                {
                    //Add Segments and Intersections as you might normally
                    for (int i = 0; i < NumSegments; i++)
                        AddSegment();
                    for (int i = 0; i < NumIntersections; i++)
                        AddIntersection();
                }
            }
            else
            {
                //Add Segments and Intersections as you might normally 
                for (int i = 0; i < NumSegments; i++)
                    AddSegment();
                for (int i = 0; i < NumIntersections; i++)
                    AddIntersection();


            }

            WizardCancel(); // to hide the wizard
            // Returns to the first tab after all additions, since each AddSegment or
            // AddIntersection call left its own new parent selected.
            this.SelectedIndex = 0;
        }

        /// <summary>
        /// Hides both wizards; the flags are plain properties, so their notifications are raised
        /// here.
        /// </summary>
        private void WizardCancel()
        {
            this.IsWizardDisplayed = this.IsWizardCMFDisplayed = false;
            OnPropertyChanged("IsWizardDisplayed");
            OnPropertyChanged("IsWizardCMFDisplayed");
        }

        /// <summary>
        /// Adding is blocked while a wizard is open; WizardProcess calls AddSegment directly, so
        /// this test does not stop the wizard's own additions.
        /// </summary>
        private bool CanAddSegment()
        {
            return !this.IsWizardDisplayed && !this.IsWizardCMFDisplayed;
        }

        private void AddSegment()
        {

            // Add parent analysis site
            Guid parentID = Guid.Empty;
            // Creates one parent and NumAnalysisYears - 1 children; with 3 years and a parent in
            // year Y, the children get years Y+1 and Y+2 with Order 0 and 1.
            for (int yearIndex = 0; yearIndex < this.NumAnalysisYears; yearIndex++)
            {
                SiteBase newSite = null;
                // The site class follows the analysis chapter; the bool given to CMFSite is true
                // for a segment here and false in AddIntersection.
                if (this.Analysis is Ch10.Ch10Analysis)
                    newSite = new Ch10.Ch10Segment();
                else if (this.Analysis is Ch11.Ch11Analysis)
                    newSite = new Ch11.Ch11Segment();
                else if (this.Analysis is Ch12.Ch12Analysis)
                    newSite = new Ch12.Ch12Segment();
                else if (this.Analysis is CMFs.CMFAnalysis)
                    newSite = new CMFs.CMFSite(true)
                    {
                        UsePartC = this.UsePartC
                    };

                if (yearIndex == 0) // parent
                {
                    newSite.ID = parentID = Guid.NewGuid();
                }
                else if (yearIndex > 0)
                {
                    // Add children analysis site
                    newSite.Order = yearIndex - 1;
                    newSite.IsChild = true;
                    newSite.Parent = parentID;
                    // The parent is already in Sites because year 0 is added on the first pass of
                    // the loop.
                    newSite.AnalysisYear = this.Analysis.Sites.ByID(parentID).AnalysisYear + yearIndex;
                }

                this.Analysis.Sites.Add(newSite);
            }

            // The parent's Order is left to the rebuild, which renumbers all parents and selects
            // the new parent's tab.
            SyncSitesWithSiteTabs(parentID);
        }

        private bool CanAddIntersection()
        {
            return !this.IsWizardDisplayed && !this.IsWizardCMFDisplayed;
        }

        /// <summary>
        /// Mirrors AddSegment with the intersection class of each chapter and CMFSite(false).
        /// </summary>
        private void AddIntersection()
        {

            // Add parent analysis site
            Guid parentID = Guid.Empty;
            for (int yearIndex = 0; yearIndex < this.NumAnalysisYears; yearIndex++)
            {
                SiteBase newSite = null;
                if (this.Analysis is Ch10.Ch10Analysis)
                    newSite = new Ch10.Ch10Intersection();
                else if (this.Analysis is Ch11.Ch11Analysis)
                    newSite = new Ch11.Ch11Intersection();
                else if (this.Analysis is Ch12.Ch12Analysis)
                    newSite = new Ch12.Ch12Intersection();
                else if (this.Analysis is CMFs.CMFAnalysis)
                    newSite = new CMFs.CMFSite(false)
                    {
                        UsePartC = this.UsePartC
                    };

                if (yearIndex == 0) // parent
                {
                    newSite.ID = parentID = Guid.NewGuid();
                }
                else if (yearIndex > 0)
                {
                    // Add children analysis site
                    newSite.Order = yearIndex - 1;
                    newSite.IsChild = true;
                    newSite.Parent = parentID;
                    newSite.AnalysisYear = this.Analysis.Sites.ByID(parentID).AnalysisYear + yearIndex;
                }

                this.Analysis.Sites.Add(newSite);
            }

            SyncSitesWithSiteTabs(parentID);
        }

        private bool CanDuplicateSite()
        {
            // Only a parent site tab qualifies; summary tabs are recognised by their type name.
            return SelectedSite != null && !SelectedSite.IsChild && !(SelectedSite.GetType().Name.Contains("Summary"));
        }

        private void DuplicateSite()
        {
            // SelectedSite still points at the source because the tabs are not rebuilt until the
            // end, so its children can be looked up after the copy is added.
            var parent = this.SelectedSite.Duplicate();
            this.Analysis.Sites.Add(parent);

            var children = this.Analysis.Sites.ChildrenOf(this.SelectedSite).ToList();
            foreach (var s in children)
            {
                var child = s.Duplicate();
                // Each child copy is reattached to the copied parent by its ID, and the rebuild
                // then selects the copy.
                child.Parent = parent.ID;
                this.Analysis.Sites.Add(child);
            }

            this.IsDirty = true;
            SyncSitesWithSiteTabs(parent.ID);
        }

        private bool CanAddAdditionalYear()
        {
            return (this.Analysis.Sites.Count > 0);
        }

        private void AddAdditionalYear()
        {
            Guid selectedID = this.SelectedSite.ID;
            // All parent sites
            foreach (var s in this.Analysis.Sites.OnlyParents().ToList())
            {
                Guid newID = Guid.NewGuid();
                // Each new year comes from the site type's constructor that takes an existing
                // site, here the parent, so it starts from the parent's values.
                SiteBase newSite = (SiteBase)Activator.CreateInstance(s.GetType(), s);
                newSite.ID = newID;
                // With a parent in year Y and two child years, the new child gets year Y+3 and
                // Order 2, the slot after the existing children.
                newSite.AnalysisYear = s.AnalysisYear + this.Analysis.Sites.ChildrenOf(s).Count() + 1;
                newSite.IsChild = true;
                newSite.Parent = s.ID;
                newSite.Order = this.Analysis.Sites.ChildrenOf(s).Count();

                this.Analysis.Sites.Add(newSite);
            }

            this.IsDirty = true;
            SyncSitesWithSiteTabs(selectedID);
            // The counter is raised after the rebuild and without notification, keeping later
            // AddSegment and AddIntersection calls at the new number of years.
            this.NumAnalysisYears++;
        }

        private bool CanDeleteLastYear()
        {
            // child exists
            return this.Analysis.Sites.ToList().Any(s => s.IsChild);
        }

        private void DeleteLastYear()
        {
            Guid selectedID = this.SelectedSite.ID;
            // All parent sites
            foreach (var s in this.Analysis.Sites.OnlyParents().ToList())
            {
                // The last child that InOrder yields is removed from each parent that has one, so
                // parents with fewer years lose their own last year.
                var child = this.Analysis.Sites.ChildrenOf(s).InOrder().LastOrDefault();
                if (child != null)
                {
                    this.Analysis.Sites.Remove(child);
                    this.SiteTabs.RemoveByID(child.ID);
                }
            }
            this.IsDirty = true;
            // If the selected tab was a removed year, the rebuild finds no match and selects the
            // first tab.
            SyncSitesWithSiteTabs(selectedID);
            this.NumAnalysisYears--;
        }

        private bool CanPrintPreviewSites()
        {
            return SiteTabs.Count > 0;
        }
        private void PrintPreviewSites()
        {
            // Both previews open a modal ReportPreview owned by the main window; this one reports
            // the whole analysis, PrintPreview only the selected site's ID.
            ReportPreview rp = new ReportPreview();
            rp.Owner = Application.Current.MainWindow ;
            rp.CreateAnalysisReport(this);
            rp.ShowDialog();
        }

        private bool CanPrintPreview()
        {
            return SelectedSite != null;
        }
        private void PrintPreview()
        {
            ReportPreview rp = new ReportPreview();
            rp.Owner = Application.Current.MainWindow;
            rp.CreateSiteReport(this, this.SelectedSite.ID);
            rp.ShowDialog();
            
        }

        private bool CanDeleteSite()
        {
            return SelectedSite != null && !SelectedSite.IsChild && !(SelectedSite.GetType().Name.Contains("Summary"));
        }

        private void DeleteSite()
        {
            // Nothing changes unless the user answers Yes.
            if (System.Windows.MessageBox.Show("Are you sure you want to delete the selected analysis site\nand any additional year(s)?", "Delete Analysis", System.Windows.MessageBoxButton.YesNo, System.Windows.MessageBoxImage.Question) == System.Windows.MessageBoxResult.Yes)
            {
                var siteID = this.SelectedSite.ID;
                // need ToList for removal, both child and parent, if parent ID or child parent ID is the same delete it
                List<SiteBase> sites = this.Analysis.Sites.Where(s => s.Parent == siteID || s.ID == siteID).ToList();
                foreach (SiteBase s in sites)
                {
                    this.Analysis.Sites.Remove(s);
                    this.SiteTabs.Remove(s);
                }
                // The SiteSummary tab shares the parent's ID but is not in Analysis.Sites, so it
                // is removed here by that ID.
                if(this.SiteTabs.Any(s => s.ID == siteID))
                    this.SiteTabs.RemoveByID(siteID);

                // this.Analysis.Sites may not be IN order
                int order = 0;
                // Remaining parents are renumbered from 0 without a rebuild, so the remaining tabs
                // keep their positions and the current selection index.
                foreach (SiteBase s in this.Analysis.Sites.OnlyParents().InOrder())
                {
                    s.Order = order++;
                }

                this.IsDirty = true;
            }
        }

        private bool CanMoveSiteUp()
        {
            // The first tab cannot move up, and child and summary tabs never move on their own.
            return this.SelectedIndex > 0 && this.SelectedSite != null && !this.SelectedSite.IsChild && !(this.SelectedSite.GetType().Name.Contains("Summary"));
        }

        private void MoveSiteUp()
        {
            var siteID = this.SelectedSite.ID;
            var siteToMove = this.Analysis.Sites.ByID(siteID);
            // Swaps Order with the last parent InOrder yields below it; with parents ordered 0, 1,
            // 2 and the third selected, the third takes 1 and the second takes 2, and the rebuild
            // reselects the moved site.
            var beforeSite = this.Analysis.Sites.OnlyParents().InOrder().LastOrDefault(s => s.Order < siteToMove.Order);

            int beforeOrder = siteToMove.Order;
            siteToMove.Order = beforeSite.Order;
            beforeSite.Order = beforeOrder;

            this.IsDirty = true;
            SyncSitesWithSiteTabs(siteToMove.ID);
        }

        private bool CanMoveSiteDown()
        {
            if (this.SelectedSite != null && !this.SelectedSite.IsChild && !(this.SelectedSite.GetType().Name.Contains("Summary")))
            {
                // Compares against the largest parent Order, so the last parent cannot move down.
                int max = this.Analysis.Sites.OnlyParents().Max(s => s.Order);
                return SelectedSite.Order < max;
            }
            return false;
        }

        private void MoveSiteDown()
        {
            var siteID = this.SelectedSite.ID;
            var siteToMove = this.Analysis.Sites.ByID(siteID);
            // Swaps Order with the first parent InOrder yields above it, the mirror of MoveSiteUp.
            var afterSite = this.Analysis.Sites.OnlyParents().InOrder().FirstOrDefault(s => s.Order > siteToMove.Order);

            int afterOrder = siteToMove.Order;
            siteToMove.Order = afterSite.Order;
            afterSite.Order = afterOrder;

            this.IsDirty = true;
            SyncSitesWithSiteTabs(siteToMove.ID);
        }

        private bool CanResetCMF(object cmfIndex)
        {
            // Slots "1" to "3" enable the reset only when the selected tab is a CMF site whose CMF
            // in that slot is set; any other parameter disables it.
            switch (cmfIndex.ToString())
            {
                case "1":
                    return (SelectedSite is CMFs.CMFSite && (SelectedSite as CMFs.CMFSite).CMF1 != null);
                case "2":
                    return (SelectedSite is CMFs.CMFSite && (SelectedSite as CMFs.CMFSite).CMF2 != null);
                case "3":
                    return (SelectedSite is CMFs.CMFSite && (SelectedSite as CMFs.CMFSite).CMF3 != null);
            }

            return false;
        }
        private void ResetCMF(object cmfIndex)
        {
            // Sets the chosen slot's selected type to null; a non-CMF tab or an unknown slot
            // leaves everything unchanged.
            switch (cmfIndex.ToString())
            {
                case "1":
                    if (SelectedSite is CMFs.CMFSite)
                        (SelectedSite as CMFs.CMFSite).CMF1SelectedType = null;
                    break;
                case "2":
                    if (SelectedSite is CMFs.CMFSite)
                        (SelectedSite as CMFs.CMFSite).CMF2SelectedType = null;
                    break;
                case "3":
                    if (SelectedSite is CMFs.CMFSite)
                        (SelectedSite as CMFs.CMFSite).CMF3SelectedType = null;
                    break;
            }
        }
        #endregion
    }
}
