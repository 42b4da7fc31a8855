/*
 * Drives the main window: it holds at most one open Project, a tab collection that starts with a
 * start page, and a tree view cache listing the project's analyses. Commands are created on first
 * read and forward to private methods, and most of their can-execute checks start from
 * IsProjectEnabled. Creating or opening a project writes or reads a protobuf file, records the
 * path in the recent-files setting, starts a repeating autosave timer and raises IsProjectEnabled.
 * Analyses exist both in Project.Analyses in memory and in the file on disk; Save, SaveAll and
 * deletion each reread the file, replace or remove entries by ID and write the whole file back.
 * Most helpers act on the tab at SelectedIndex, so callers set that index and raise its change
 * before calling them.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Timers;
using System.Windows;
using System.Windows.Input;
using Microsoft.Win32;
using ProtoBuf;
using MelvoVan.Core;
using MelvoVan.Core.Ch10;
using MelvoVan.Core.Ch11;
using MelvoVan.Core.Ch12;
using MelvoVan.Core.CMFs;

namespace MelvoVanWPF
{
    /// <summary>
    /// SelectedIndex is a plain auto-property that raises nothing itself, so after construction
    /// every place that moves the selection assigns it and then calls
    /// OnPropertyChanged("SelectedIndex") so the bound tab control follows.
    /// </summary>
    public class MainViewModel : INotifyPropertyChanged
    {
        #region Properties

        // Model
        public Project Project { get; set; }

        // Open analysis tabs
        public ObservableCollection<PagesViewModel> AnalysesTabs { get; set; }

        // Selected index
        public int SelectedIndex { get; set; }

        // Analysis treeview cache
        public ObservableCollection<ProjectName> ProjectTreeviewModel { get; set; }

        // Selected Page
        private PagesViewModel SelectedAnalysis
        {
            get
            {
                // Returns null when there are no tabs or SelectedIndex is out of range (the bound
                // tab control writes -1 while it removes the selected tab); callers that read
                // .Analysis on the result assume a tab exists.
                if (this.AnalysesTabs.Count > 0 && this.SelectedIndex >= 0 && this.SelectedIndex < this.AnalysesTabs.Count)
                    return this.AnalysesTabs[this.SelectedIndex];
                else
                    return null;
            }
        }

        /// <summary>
        /// Computed from Project, so nothing is raised when Project changes; code that assigns
        /// Project raises OnPropertyChanged("IsProjectEnabled") itself, which also lets the Can*
        /// checks below be reevaluated.
        /// </summary>
        public bool IsProjectEnabled
        {
            get { return Project != null; }
        }

        #endregion

        #region Constructor

        /// <summary>
        /// The start page tab is added first and sits at index 0. CloseProject skips it, UpdateMRU
        /// looks it up, and several can-execute checks read a tab count above 1 as meaning that an
        /// analysis tab is open besides it.
        /// </summary>
        public MainViewModel()
        {
            this.AnalysesTabs = new ObservableCollection<PagesViewModel>();
            var start = new PagesViewModel(new StartPageModel());
            this.AnalysesTabs.Add(start);
            this.SelectedIndex = 0;

            this.ProjectTreeviewModel = new ObservableCollection<ProjectName>();

            Clipboard.Clear();

            // Runs last because an expired trial can call Exit, which goes through CloseProject
            // and walks AnalysesTabs, so the collections must already exist.
            this.InitializeTrialAndActivation();
        }

        #endregion

        #region Helpers

        /// <summary>
        /// Rebuilds the tree from scratch: one root node named after the project file (file name
        /// only, no folder), with analyses added in alphabetical order of AnalysisName. Needs
        /// Project to be non-null. Other methods index ProjectTreeviewModel[0] directly and rely on
        /// this single root being present while a project is open.
        /// </summary>
        private void SyncProjectWithTreeview()
        {
            this.ProjectTreeviewModel.Clear();
            this.ProjectTreeviewModel.Add(new ProjectName(Path.GetFileName(Project.Name)));
            foreach (var analysis in Project.Analyses.OrderBy(a => a.AnalysisName))
            {
                this.ProjectTreeviewModel[0].AddAnalysisTypeAndName(analysis);
            }
        }

        #endregion

        #region Commands

        #region File/Project

        /// <summary>
        /// Each command property creates its RelayCommand on first read and caches it in the field
        /// that follows, so bindings get the same instance every time. Commands built without a
        /// second lambda leave enablement to RelayCommand.
        /// </summary>
        public ICommand NewProjectCmd
        {
            get
            {
                if (_NewProjectCmd == null)
                    _NewProjectCmd = new RelayCommand(p => this.NewProject());
                return _NewProjectCmd;
            }
        }
        private RelayCommand _NewProjectCmd;

        /// <summary>
        /// The command parameter, when given, is a file path that skips the open dialog; a null or
        /// blank parameter shows the dialog instead.
        /// </summary>
        public ICommand OpenProjectCmd
        {
            get
            {
                if (_OpenProjectCmd == null)
                    _OpenProjectCmd = new RelayCommand(p => this.OpenProject(p));
                return _OpenProjectCmd;
            }
        }
        private RelayCommand _OpenProjectCmd;

        public ICommand CloseProjectCmd
        {
            get
            {
                if (_CloseProjectCmd == null)
                    _CloseProjectCmd = new RelayCommand(p => this.CloseProject(), p => this.CanCloseProject());
                return _CloseProjectCmd;
            }
        }
        private RelayCommand _CloseProjectCmd;

        public ICommand SaveProjectAsCmd
        {
            get
            {
                if (_SaveProjectAsCmd == null)
                    _SaveProjectAsCmd = new RelayCommand(p => this.SaveProjectAs(), p => this.CanSaveProjectAs());
                return _SaveProjectAsCmd;
            }
        }
        private RelayCommand _SaveProjectAsCmd;

        public ICommand ExitCmd
        {
            get
            {
                if (_ExitCmd == null)
                    _ExitCmd = new RelayCommand(p => this.Exit(), p => true);
                return _ExitCmd;
            }
        }
        private RelayCommand _ExitCmd;

        public ICommand PreferencesCmd
        {
            get
            {
                if (_PreferencesCmd == null)
                    _PreferencesCmd = new RelayCommand(p => this.Preferences());
                return _PreferencesCmd;
            }
        }
        private RelayCommand _PreferencesCmd;

        #endregion

        #region Analysis

        public ICommand NewCh10Cmd
        {
            get
            {
                if (_NewCh10Cmd == null)
                    _NewCh10Cmd = new RelayCommand(p => this.NewCh10(), p => this.CanNewCh10());
                return _NewCh10Cmd;
            }
        }
        private RelayCommand _NewCh10Cmd;

        public ICommand NewCh11Cmd
        {
            get
            {
                if (_NewCh11Cmd == null)
                    _NewCh11Cmd = new RelayCommand(p => this.NewCh11(), p => this.CanNewCh11());
                return _NewCh11Cmd;
            }
        }
        private RelayCommand _NewCh11Cmd;

        public ICommand NewCh12Cmd
        {
            get
            {
                if (_NewCh12Cmd == null)
                    _NewCh12Cmd = new RelayCommand(p => this.NewCh12(), p => this.CanNewCh12());
                return _NewCh12Cmd;
            }
        }
        private RelayCommand _NewCh12Cmd;

        public ICommand NewCMFCmd
        {
            get
            {
                if (_NewCMFCmd == null)
                    _NewCMFCmd = new RelayCommand(p => this.NewCMF(), p => this.CanNewCMF());
                return _NewCMFCmd;
            }
        }
        private RelayCommand _NewCMFCmd;

        public ICommand SaveCmd
        {
            get
            {
                if (_SaveCmd == null)
                    _SaveCmd = new RelayCommand(p => this.Save(), p => this.CanSave());
                return _SaveCmd;
            }
        }

        private RelayCommand _SaveCmd;

        public ICommand SaveAllCmd
        {
            get
            {
                if (_SaveAllCmd == null)
                    _SaveAllCmd = new RelayCommand(p => this.SaveAll(), p => this.CanSaveAll());
                return _SaveAllCmd;
            }
        }

        private RelayCommand _SaveAllCmd;

        public ICommand DeleteCmd
        {
            get
            {
                // The same parameter reaches both lambdas: a Guid string targets that analysis,
                // and null targets the analysis in the selected tab.
                if (_DeleteCmd == null)
                    _DeleteCmd = new RelayCommand(p => this.Delete(p), p => this.CanDelete(p));
                return _DeleteCmd;
            }
        }

        private RelayCommand _DeleteCmd;

        public ICommand OpenAnalysisCmd
        {
            get
            {
                // Expects the analysis ID as a string parameter; a null or blank one does nothing.
                if (_OpenAnalysisCmd == null)
                    _OpenAnalysisCmd = new RelayCommand(p => this.OpenAnalysis(p));
                return _OpenAnalysisCmd;
            }
        }

        private RelayCommand _OpenAnalysisCmd;

        public ICommand CloseAnalysisCmd
        {
            get
            {
                // Passes allowCancel = true so the save prompt offers Cancel. CloseProject passes
                // false, so during a project close each dirty tab is either saved or discarded and
                // the loop runs to the end.
                if (_CloseAnalysisCmd == null)
                    _CloseAnalysisCmd = new RelayCommand(p => this.CloseAnalysis(true), p => this.CanCloseAnalysis());
                return _CloseAnalysisCmd;
            }
        }

        private RelayCommand _CloseAnalysisCmd;
        #endregion

        #region Reports

        public ICommand PreviewSitesReportCmd
        {
            get
            {
                if (_PreviewSitesReportCmd == null)
                    _PreviewSitesReportCmd = new RelayCommand(p => this.PreviewSitesReport(), p => this.CanPreviewSitesReport());
                return _PreviewSitesReportCmd;
            }
        }
        private RelayCommand _PreviewSitesReportCmd;

        public ICommand PreviewReportCmd
        {
            get
            {
                if (_PreviewReportCmd == null)
                    _PreviewReportCmd = new RelayCommand(p => this.PreviewReport(), p => this.CanPreviewReport());
                return _PreviewReportCmd;
            }
        }
        private RelayCommand _PreviewReportCmd;

        #endregion

        #region Help

        public ICommand ReportBugsCmd
        {
            get
            {
                if (_ReportBugsCmd == null)
                    _ReportBugsCmd = new RelayCommand(p => this.ReportBugs());
                return _ReportBugsCmd;
            }
        }
        private RelayCommand _ReportBugsCmd;
        public ICommand CheckUpdatesCmd
        {
            get
            {
                if (_CheckUpdatesCmd == null)
                    _CheckUpdatesCmd = new RelayCommand(p => this.CheckUpdates(), p => this.CanCheckUpdates());
                return _CheckUpdatesCmd;
            }
        }
        private RelayCommand _CheckUpdatesCmd;

        public ICommand AboutCmd
        {
            get
            {
                if (_AboutCmd == null)
                    _AboutCmd = new RelayCommand(p => this.AboutMelvoVan());
                return _AboutCmd;
            }
        }
        private RelayCommand _AboutCmd;

        public ICommand ActivateCmd
        {
            get
            {
                if (_ActivateCmd == null)
                    _ActivateCmd = new RelayCommand(p => this.ActivateMelvoVan(p));
                return _ActivateCmd;
            }
        }
        private RelayCommand _ActivateCmd;

        #endregion

        #region Autosave

        /// <summary>
        /// Creates the timer on the first call and reuses it afterwards. Interval is in
        /// milliseconds, so 180000 is 3 minutes, and AutoReset repeats the tick until Stop.
        /// NewProject and OpenProject start it and CloseProject stops it; starting a running timer
        /// or stopping a stopped one has no further effect.
        /// </summary>
        private void AutoSaveTimer(bool start)
        {
            if (_AutoSaveTimer == null)
            {
                _AutoSaveTimer = new Timer();
                _AutoSaveTimer.Interval = 180000;
                _AutoSaveTimer.AutoReset = true;
                _AutoSaveTimer.Elapsed += AutoSaveTimer_Elapsed;
            }

            if (start)
                _AutoSaveTimer.Start();
            else
                _AutoSaveTimer.Stop();
        }

        /// <summary>
        /// Runs on a thread-pool thread (System.Timers.Timer), not the UI thread. SaveAll sets
        /// Mouse.OverrideCursor and reads the tab collection, which belong to the UI thread, so
        /// the save is run there through the dispatcher.
        /// </summary>
        private void AutoSaveTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            // CanSaveAll is checked here on the UI thread as well, so a tick that was already
            // queued when the project closed finds IsProjectEnabled false and saves nothing.
            Application.Current.Dispatcher.Invoke(new Action(() =>
            {
                if (CanSaveAll())
                    SaveAll();
            }));
        }

        private Timer _AutoSaveTimer;
        #endregion

        #endregion

        #region Method/Functions
        #region File/Project

        /// <summary>
        /// Asks before replacing an open project; Cancel returns with everything unchanged. The new
        /// file is written at once with the empty Project because Save, SaveAll and DeleteAnalysis
        /// all start by reading the file at Project.Name.
        /// </summary>
        private void NewProject()
        {
            if (Project != null)
            {
                if (MessageBox.Show(Application.Current.MainWindow, "Do you want to close the active open project?", "Open Project", MessageBoxButton.OKCancel, MessageBoxImage.Question) == MessageBoxResult.OK)
                    CloseProject();
                else
                    return;
            }

            SaveFileDialog fd = new SaveFileDialog {
                                                       DefaultExt = "hsmx",
                                                       FileName = "New Project.hsmx",
                                                       Filter = "MelvoVan files (*.hsmx)|*.hsmx|All files (*.*)|*.*",
                                                       Title = "Create New Project",
                                                       OverwritePrompt = true
                                                   };

            if (fd.ShowDialog(Application.Current.MainWindow) == true)
            {
                // GetFullPath makes the stored name absolute, so the recent-files list and later
                // File.OpenRead calls do not depend on the current directory.
                var fileName = Path.GetFullPath(fd.FileName);
                Project = new Project() { Name = fileName};
                SyncProjectWithTreeview();

                using (var file = File.Create(fileName))
                {
                    ProtoBuf.Serializer.Serialize(file, Project);
                }
                // Must come after the file is created: UpdateMRU drops entries whose file does not
                // exist, so calling it earlier would discard the new path.
                UpdateMRU(fileName);

                AutoSaveTimer(true);
                OnPropertyChanged("IsProjectEnabled");
            }
        }

        /// <summary>
        /// Uses the same close prompt as NewProject; Cancel returns before the wait cursor is set.
        /// Every later path, including a cancelled file dialog, reaches the final line that clears
        /// the cursor.
        /// </summary>
        private void OpenProject(object parameter)
        {
            if (Project != null)
            {
                if (MessageBox.Show(Application.Current.MainWindow, "Do you want to close the active open project?", "Open Project", MessageBoxButton.OKCancel, MessageBoxImage.Question) == MessageBoxResult.OK)
                    CloseProject();
                else
                    return;
            }

            Mouse.OverrideCursor = Cursors.Wait;
            // get filename from param or ask from user
            string fileName = parameter != null ? parameter.ToString() : string.Empty;
            if (string.IsNullOrWhiteSpace(fileName))
            {
                var fd = new OpenFileDialog
                             {
                                 DefaultExt = "hsmx",
                                 Filter = "MelvoVan files (*.hsmx)|*.hsmx|All files (*.*)|*.*",
                                 Title = "Open Existing Project",
                                 Multiselect = false,
                                 CheckFileExists = true
                             };

                // If the dialog is cancelled, fileName stays empty and the load below is skipped.
                if (fd.ShowDialog(Application.Current.MainWindow) == true)
                {
                    fileName = Path.GetFullPath(fd.FileName);
                }
            }

            // open project and deserialize
            if (!string.IsNullOrWhiteSpace(fileName))
            {
                // The file stays open while deserializing; a file that cannot be parsed gives the
                // compatibility message instead of a crash. A file that cannot be opened (moved,
                // locked) gives the reason from File.OpenRead.
                try
                {
                    using (var file = File.OpenRead(fileName))
                    {
                        try
                        {
                            // When Deserialize throws, the assignment never happens, so Project
                            // keeps its earlier value (null, after the close above) and no timer
                            // is started.
                            Project = ProtoBuf.Serializer.Deserialize<Project>(file);
                            // The stored Name is replaced with the path actually opened, so a
                            // moved or renamed file is saved back to where it was found.
                            Project.Name = fileName;
                            SyncProjectWithTreeview();
                            UpdateMRU(fileName);
                            AutoSaveTimer(true);
                            OnPropertyChanged("IsProjectEnabled");
                        }
                        catch (Exception)
                        {
                            MessageBox.Show("The project file is not compatible with MelvoVan");
                        }
                    }
                }
                catch (IOException ex)
                {
                    MessageBox.Show(ex.Message);
                }
            }
            Mouse.OverrideCursor = null;
        }

        private bool CanCloseProject()
        {
            return IsProjectEnabled;
        }

        /// <summary>
        /// Stops autosave first so no tick saves while tabs are being removed. Tabs are walked from
        /// the last one down, so removing a tab does not shift the indexes still to be visited.
        /// Each tab is made current through SelectedIndex because CloseAnalysis only acts on the
        /// selected tab.
        /// </summary>
        private void CloseProject()
        {
            Mouse.OverrideCursor = Cursors.Wait;
            AutoSaveTimer(false);

            // close all open analyses and report views
            for (int i = this.AnalysesTabs.Count - 1; i >= 0; --i)
            {
                if (this.AnalysesTabs[i].Analysis is StartPageModel)
                    continue;

                // Example: with tabs [Start, A, B], i = 2 selects and closes B, i = 1 selects and
                // closes A, and i = 0 is the start page and is skipped.
                this.SelectedIndex = i;
                OnPropertyChanged("SelectedIndex");
                CloseAnalysis(false);
            }

            // remove items from project treeview
            this.ProjectTreeviewModel.Clear();

            // Cleared only after the loop, because CloseAnalysis may still call Save, which reads
            // Project.Name, and may remove entries from Project.Analyses.
            Project = null;
            OnPropertyChanged("IsProjectEnabled");
            Mouse.OverrideCursor = null;
        }

        private bool CanSaveProjectAs()
        {
            return IsProjectEnabled;
        }

        /// <summary>
        /// Writes the whole in-memory Project, including analyses not yet saved, to a new file and
        /// switches Project.Name to it, so later Save, SaveAll and Delete calls work on the copy.
        /// Example: for Project.Name "Site.hsmx" the dialog suggests "Site Copy.hsmx".
        /// </summary>
        private void SaveProjectAs()
        {
            SaveFileDialog fd = new SaveFileDialog()
                                    {
                                        DefaultExt = "hsmx",
                                        FileName = Path.GetFileNameWithoutExtension(Project.Name) + " Copy.hsmx",
                                        Filter = "MelvoVan files (*.hsmx)|*.hsmx|All files (*.*)|*.*",
                                        Title = "Save Project As",
                                        OverwritePrompt = true
                                    };

            if (fd.ShowDialog(Application.Current.MainWindow) == true)
            {
                var fileName = Path.GetFullPath(fd.FileName);
                Project.Name = fileName;
                // Each analysis gets the new file name without its folder, in the same form the
                // New* methods set.
                foreach (AnalysisBase analysisBase in Project.Analyses)
                {
                    analysisBase.ProjectName = Path.GetFileName(Project.Name);
                }
                SyncProjectWithTreeview();

                using (var file = File.Create(fileName))
                {
                    ProtoBuf.Serializer.Serialize(file, Project);
                }
                UpdateMRU(fileName);

                OnPropertyChanged("IsProjectEnabled");
            }
        }

        /// <summary>
        /// CloseProject runs first so dirty tabs get the save prompt, offered without Cancel,
        /// before the application shuts down.
        /// </summary>
        private void Exit()
        {
            CloseProject();
            Application.Current.Shutdown();
        }

        private void Preferences()
        {
        }

        #endregion

        #region Analysis

        private bool CanNewCh10()
        {
            return IsProjectEnabled;
        }

        /// <summary>
        /// The name uses the current count: with 2 analyses in the project, the new one is
        /// "Analysis 3". Names are not checked against existing ones. The analysis joins
        /// Project.Analyses in memory and reaches the file only on Save or SaveAll. Its tab becomes
        /// current, and a single tree node is added under the given category label instead of
        /// rebuilding the tree. NewCh11, NewCh12 and NewCMF follow the same steps.
        /// </summary>
        private void NewCh10()
        {
            Ch10Analysis analysis = new Ch10Analysis()
                                      {
                                          AnalysisName = "Analysis " + (Project.Analyses.Count + 1),
                                          ProjectName = Path.GetFileName(Project.Name),
                                          AnalysisDate = DateTime.Today
                                      };
            Project.AddAnalysis(analysis);
            var pvm = new PagesViewModel(analysis);
            this.AnalysesTabs.Add(pvm);
            this.SelectedIndex = this.AnalysesTabs.Count - 1;
            OnPropertyChanged("SelectedIndex");
            ProjectTreeviewModel[0].AddAnalysisTypeAndName("Part C - Ch10", analysis);
        }

        private bool CanNewCh11()
        {
            return IsProjectEnabled;
        }

        private void NewCh11()
        {
            Ch11Analysis analysis = new Ch11Analysis()
                                      {
                                          AnalysisName = "Analysis " + (Project.Analyses.Count + 1),
                                          ProjectName = Path.GetFileName(Project.Name),
                                          AnalysisDate = DateTime.Today
                                      };
            Project.AddAnalysis(analysis);
            var pvm = new PagesViewModel(analysis);
            this.AnalysesTabs.Add(pvm);
            this.SelectedIndex = this.AnalysesTabs.Count - 1;
            OnPropertyChanged("SelectedIndex");
            ProjectTreeviewModel[0].AddAnalysisTypeAndName("Part C - Ch11", analysis);
        }

        private bool CanNewCh12()
        {
            return IsProjectEnabled;
        }

        private void NewCh12()
        {
            Ch12Analysis analysis = new Ch12Analysis()
                                      {
                                          AnalysisName = "Analysis " + (Project.Analyses.Count + 1),
                                          ProjectName = Path.GetFileName(Project.Name),
                                          AnalysisDate = DateTime.Today
                                      };
            Project.AddAnalysis(analysis);
            var pvm = new PagesViewModel(analysis);
            this.AnalysesTabs.Add(pvm);
            this.SelectedIndex = this.AnalysesTabs.Count - 1;
            OnPropertyChanged("SelectedIndex");
            ProjectTreeviewModel[0].AddAnalysisTypeAndName("Part C - Ch12", analysis);
        }

        private bool CanNewCMF()
        {
            return IsProjectEnabled;
        }

        /// <summary>
        /// Differs from the Part C creators only in also passing Project.Analyses to the page view
        /// model, as OpenAnalysis does for CMF analyses.
        /// </summary>
        private void NewCMF()
        {
            CMFAnalysis analysis = new CMFAnalysis()
                                       {
                                           AnalysisName = "Analysis " + (Project.Analyses.Count + 1),
                                           ProjectName = Path.GetFileName(Project.Name),
                                           AnalysisDate = DateTime.Today
                                       };
            Project.AddAnalysis(analysis);
            var pvm = new PagesViewModel(analysis, Project.Analyses);
            this.AnalysesTabs.Add(pvm);
            this.SelectedIndex = this.AnalysesTabs.Count - 1;
            OnPropertyChanged("SelectedIndex");
            ProjectTreeviewModel[0].AddAnalysisTypeAndName("Part D - CMF", analysis);
        }

        /// <summary>
        /// Enabled only for a modified analysis tab; the start page is excluded.
        /// </summary>
        private bool CanSave()
        {
            return IsProjectEnabled &&  !(SelectedAnalysis.Analysis is StartPageModel) && SelectedAnalysis.IsDirty;
        }

        /// <summary>
        /// Rereads the project file instead of serializing the in-memory Project, so only the
        /// selected analysis changes on disk, and other analyses keep their saved state even if
        /// their tabs hold unsaved edits. A matching ID is replaced; a first-time save appends.
        /// FromStore is set so that a later tab close keeps the analysis in the tree and in
        /// Project.Analyses, and so that CanDelete allows it.
        /// </summary>
        private void Save()
        {
            Mouse.OverrideCursor = Cursors.Wait;
            Project project;
            using (var file = File.OpenRead(Project.Name))
            {
                project = Serializer.Deserialize<Project>(file);
            }
            // The read stream is closed before this line because File.Create truncates the same
            // path; opening it for write first would leave nothing to deserialize.
            using (var fileOut = File.Create(Project.Name))
            {
                if (project.Analyses.Any(a => a.ID == SelectedAnalysis.Analysis.ID))
                    project.Analyses.RemoveByID(SelectedAnalysis.Analysis.ID);

                project.Analyses.Add(SelectedAnalysis.Analysis);
                SelectedAnalysis.Analysis.FromStore = true;
                Serializer.Serialize(fileOut, project);
                SelectedAnalysis.IsDirty = false;
            }
            Mouse.OverrideCursor = null;
        }

        /// <summary>
        /// Count &gt; 1 means at least one tab besides the start page is open, and at least one tab
        /// must be dirty.
        /// </summary>
        private bool CanSaveAll()
        {
            return IsProjectEnabled && AnalysesTabs.Count > 1 && this.AnalysesTabs.Any(a => a.IsDirty == true);
        }

        /// <summary>
        /// Runs the same read, replace and write cycle as Save, but once for all analysis tabs, so
        /// the file is rewritten a single time. Both the command and the autosave timer call it,
        /// the timer through the dispatcher.
        /// </summary>
        private void SaveAll()
        {
            Mouse.OverrideCursor = Cursors.Wait;
            Project project;
            using (var file = File.OpenRead(Project.Name))
            {
                project = Serializer.Deserialize<Project>(file);
            }
            using (var fileOut = File.Create(Project.Name))
            {
                // Every open analysis tab is written, not only the dirty ones; clean tabs are
                // rewritten with the same content. The start page is excluded because it is never
                // part of the project.
                var analysisTabs = this.AnalysesTabs.Where(a => !(a.Analysis is StartPageModel)).ToList();
                foreach (var analysis in analysisTabs)
                {
                    if (project.Analyses.Any(a => a.ID == analysis.Analysis.ID))
                        project.Analyses.RemoveByID(analysis.Analysis.ID);

                    project.Analyses.Add(analysis.Analysis);
                    analysis.Analysis.FromStore = true;
                    analysis.IsDirty = false;
                }
                // Serialized once, after every tab has been merged into the reread project.
                Serializer.Serialize(fileOut, project);
            }
            Mouse.OverrideCursor = null;
        }

        private bool CanDelete(object parameter)
        {
            if (parameter != null)
                return true;

            // With a parameter (a delete request from the tree view) deletion is always allowed.
            // Without one, only an analysis in the project file (FromStore) can be
            // deleted through the selected tab.
            return IsProjectEnabled && AnalysesTabs.Count > 1 && !(SelectedAnalysis.Analysis is StartPageModel) && SelectedAnalysis.Analysis.FromStore;
        }

        /// <summary>
        /// When the target analysis has an open tab, that tab is selected first, because the save
        /// prompt, Save and the tab removal all act on SelectedAnalysis. Yes writes the analysis to
        /// the file just before DeleteAnalysis removes it again; Cancel returns with nothing
        /// changed. Guid.Parse throws FormatException on a parameter that is not a GUID.
        /// </summary>
        private void Delete(object parameter)
        {
            Mouse.OverrideCursor = Cursors.Wait;
            Guid id = Guid.Empty;
            if (parameter == null || string.IsNullOrWhiteSpace(parameter.ToString()))
                id = SelectedAnalysis.Analysis.ID;
            else
                id = Guid.Parse(parameter.ToString());

            // With no open tab for the ID, no prompt is shown and the tabs are left alone; only
            // the file, the tree and the project are updated.
            if (this.AnalysesTabs.Any(pvm => pvm.Analysis.ID == id))
            {
                this.SelectedIndex = this.AnalysesTabs.IndexOf(this.AnalysesTabs.First(pvm => pvm.Analysis.ID == id));
                OnPropertyChanged("SelectedIndex");

                MessageBoxResult res = MessageBoxResult.No;
                if (SelectedAnalysis.IsDirty)
                {
                    res = MessageBox.Show(Application.Current.MainWindow, "You have unsaved data. Do you want to save this analysis before deleting?", "Save Analysis", MessageBoxButton.YesNoCancel, MessageBoxImage.Question);
                    if (res == MessageBoxResult.Cancel)
                    {
                        Mouse.OverrideCursor = null;
                        return;
                    }
                    else if (res == MessageBoxResult.Yes)
                        this.Save();
                }

                SelectedAnalysis.SetAllIsDirtyHandlers(false);
                // Read before the removal: the bound tab control moves SelectedIndex while it removes.
                int index = this.SelectedIndex;
                AnalysesTabs.RemoveAt(SelectedIndex);
                // The selection moves to the left neighbour: removing the tab at index 3 selects
                // 2, and removing index 0 selects 0.
                this.SelectedIndex = index - 1 >= 0 ? index - 1 : 0;
                OnPropertyChanged("SelectedIndex");
            }

            // The analysis is removed from the file on disk, from the tree view (ByID still finds
            // it there) and then from the in-memory Project.Analyses, which Save Project As writes.
            DeleteAnalysis(id);
            ProjectTreeviewModel[0].RemoveAnalysisName(Project.Analyses.ByID(id));
            Project.Analyses.RemoveByID(id);

            Mouse.OverrideCursor = null;
        }

        /// <summary>
        /// Removes the ID from the file on disk only, with the same read-then-truncate order as
        /// Save. An ID that is not in the file still causes the file to be rewritten, unchanged.
        /// Project.Analyses in memory is left to the caller.
        /// </summary>
        private void DeleteAnalysis(Guid id)
        {
            Project project;
            using (var file = File.OpenRead(Project.Name))
            {
                project = Serializer.Deserialize<Project>(file);
            }
            using (var fileOut = File.Create(Project.Name))
            {
                if (project.Analyses.Any(a => a.ID == id))
                    project.Analyses.RemoveByID(id);

                Serializer.Serialize(fileOut, project);
            }
            
        }

        /// <summary>
        /// An analysis that already has a tab is only brought to the front, so this method does not
        /// open a second tab for it. Otherwise the object comes from the in-memory Project.Analyses
        /// rather than from the file.
        /// </summary>
        private void OpenAnalysis(object parameter)
        {
            Mouse.OverrideCursor = Cursors.Wait;
            if (parameter == null || string.IsNullOrWhiteSpace(parameter.ToString()))
            {
                Mouse.OverrideCursor = null;
                return;
            }

            // Guid.Parse throws FormatException when the parameter is not a GUID string.
            var id = Guid.Parse(parameter.ToString());
            if (this.AnalysesTabs.Any(pvm => pvm.Analysis.ID == id))
            {
                this.SelectedIndex = this.AnalysesTabs.IndexOf(this.AnalysesTabs.First(pvm => pvm.Analysis.ID == id));
                OnPropertyChanged("SelectedIndex");
                Mouse.OverrideCursor = null;
                return;
            }

            AnalysisBase analysis = Project.Analyses.ByID(id);
            // With FromStore set, closing this tab later keeps the analysis in the tree and in
            // Project.Analyses, and CanDelete allows it from the selected tab.
            analysis.FromStore = true;
            // A freshly loaded analysis starts clean, so it does not trigger a save prompt until
            // it is edited.
            // A CMF analysis also gets the project's analyses, for the wizard's Part C chooser.
            var pvm2 = new PagesViewModel(analysis, analysis is CMFAnalysis ? Project.Analyses : null) { IsDirty = false };
            this.AnalysesTabs.Add(pvm2);
            this.SelectedIndex = this.AnalysesTabs.Count - 1;
            OnPropertyChanged("SelectedIndex");
            Mouse.OverrideCursor = null;
        }

        /// <summary>
        /// The start page cannot be closed through this command.
        /// </summary>
        private bool CanCloseAnalysis()
        {
            return IsProjectEnabled && AnalysesTabs.Count > 0 && !(SelectedAnalysis.Analysis is StartPageModel);
        }

        /// <summary>
        /// Acts on the selected tab. For a dirty analysis, Yes saves before closing, No discards
        /// the edits, and Cancel, offered only when allowCancel is true, leaves the tab open. res
        /// starts as No, so a clean tab skips both the prompt and the save.
        /// </summary>
        private void CloseAnalysis(bool allowCancel)
        {
            if (!(SelectedAnalysis.Analysis is StartPageModel))
            {
                MessageBoxResult res = MessageBoxResult.No;
                if (SelectedAnalysis.IsDirty)
                {
                    res = MessageBox.Show(Application.Current.MainWindow, "You have unsaved data. Do you want to save this analysis before closing?", "Save Analysis",
                                          allowCancel ? MessageBoxButton.YesNoCancel : MessageBoxButton.YesNo, MessageBoxImage.Question);
                    if (res == MessageBoxResult.Cancel)
                        return;
                }
                
                if(res == MessageBoxResult.Yes)
                    Save();


                SelectedAnalysis.SetAllIsDirtyHandlers(false);
            }
            // An analysis that was never loaded from or saved to the file is also removed from the
            // tree view and the in-memory project when its tab closes. Analyses in the file stay
            // listed because they are still in the project file.
            if(!SelectedAnalysis.Analysis.FromStore)
            {
                ProjectTreeviewModel[0].RemoveAnalysisName(SelectedAnalysis.Analysis);
                Project.Analyses.RemoveByID(SelectedAnalysis.Analysis.ID);
            }

            // Uses the same left-neighbour selection as Delete; inside CloseProject's reverse
            // loop, the next iteration overwrites the index set here.
            int index = this.SelectedIndex;
            AnalysesTabs.RemoveAt(SelectedIndex);
            this.SelectedIndex = index - 1 >= 0 ? index - 1 : 0;
            OnPropertyChanged("SelectedIndex");
        }
        #endregion

        #region Reports

        /// <summary>
        /// Enabled only while an analysis tab with at least one site is selected and the tab's own
        /// print-preview command also allows it. The two preview methods below forward to that
        /// tab's commands with a null parameter.
        /// </summary>
        private bool CanPreviewSitesReport()
        {
            return IsProjectEnabled && AnalysesTabs.Count > 1 && !(SelectedAnalysis.Analysis is StartPageModel) && SelectedAnalysis.Analysis.Sites.Count > 0 && SelectedAnalysis.PrintPreviewSitesCmd.CanExecute(null);
        }

        private void PreviewSitesReport()
        {
            SelectedAnalysis.PrintPreviewSitesCmd.Execute(null);
        }

        private bool CanPreviewReport()
        {
            return IsProjectEnabled && AnalysesTabs.Count > 1 && !(SelectedAnalysis.Analysis is StartPageModel) && SelectedAnalysis.Analysis.Sites.Count > 0 && SelectedAnalysis.PrintPreviewCmd.CanExecute(null);
        }

        private void PreviewReport()
        {
            SelectedAnalysis.PrintPreviewCmd.Execute(null);
        }
        #endregion

        #region MRU
        /// <summary>
        /// The list is a comma-separated string in user settings, newest first. The path is removed
        /// and reinserted at the front, so it never appears twice; entries whose files no longer
        /// exist are dropped; and at most 5 are kept. Example: stored "a,b,c" and opening b gives
        /// "b,a,c", or "b,c" if a has been deleted from disk. The start page is then notified
        /// through MRUUpdated.
        /// </summary>
        private void UpdateMRU(string fileName)
        {
            var mru = Properties.Settings.Default.MRU;
            var mruList = mru.Split(new[] { ',' },StringSplitOptions.RemoveEmptyEntries).ToList();
            // Split never returns null; an empty setting gives an empty list, which takes the else
            // branch.
            if (mruList != null && mruList.Count > 0)
            {
                mruList.Remove(fileName);
                mruList.Insert(0, fileName);
            }
            else
            {
                mruList = new List<string>();
                mruList.Add(fileName);
            }

            if (mruList != null && mruList.Count > 0)
            {
                // Loops over a copy because entries are removed from mruList inside the loop, and
                // removing from a List while enumerating it throws.
                foreach (var path in mruList.ToList())
                {
                    if (!File.Exists(path))
                        mruList.Remove(path);
                }
            }

            Properties.Settings.Default.MRU = string.Join(",", mruList.Take(5).ToArray());
            Properties.Settings.Default.Save();
            var startVM = (StartPageModel)this.AnalysesTabs.First(pvm => pvm.Analysis is StartPageModel).Analysis;
            startVM.MRUUpdated();
        }
        #endregion

        /// <summary>
        /// The pair from GetUserActivation supplies the body: Key is shown as the registered email
        /// and Value as the activation ID. %0A is a URL-encoded line feed that separates the body
        /// lines. The mailto link is then started with Process.Start.
        /// </summary>
        private void ReportBugs()
        {
            var ids = Management.GetUserActivation();
            
            string email = string.Format("mailto:{0}?subject={1}&body={2}", "support@bugreports.example", "Bug Report/Comment", string.Format("Registered Email: {0}%0AActivation ID: {1}%0A%0A[Please type your message here]", ids.Key, ids.Value));
            ProcessStartInfo processInfo = new ProcessStartInfo(email);
            Process.Start(processInfo);
        }

        private bool CanCheckUpdates()
        {
            return false;
        }

        private void CheckUpdates()
        {
            
        }

        /// <summary>
        /// Shown modally and owned by the main window, so it stays in front of it until closed.
        /// </summary>
        private void AboutMelvoVan()
        {
            var aboutWindow = new AboutWindow { Owner = Application.Current.MainWindow };
            aboutWindow.ShowDialog();
        }

        /// <summary>
        /// The command parameter is not used.
        /// </summary>
        private void ActivateMelvoVan(object parameter)
        {
            ShowTrialWindow(false);
        }

        

        #region INotifyPropertyChanged

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises PropertyChanged only when a handler is attached. Names are passed as plain
        /// strings, so renaming SelectedIndex or IsProjectEnabled means updating every string
        /// passed here.
        /// </summary>
        protected void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        #endregion
        #endregion

        #region Trial/Activation

        /// <summary>
        /// Stores the first-run date only when none is set yet, and shows the trial window on each
        /// start while the copy is not activated.
        /// </summary>
        private void InitializeTrialAndActivation()
        {
            if(!Management.IsFirstRunDateSet())
                Management.SetFirstRunDate();

            if(!Management.IsActivated())
                ShowTrialWindow();
        }

        /// <summary>
        /// Set by ShowTrialWindow before the window opens, and the window's DataContext is this
        /// view model. Setting it raises no change notification.
        /// </summary>
        public int TrialDays { get; set; }

        /// <summary>
        /// exitIfExpired is false for Help > Activate, which only offers activation.
        /// </summary>
        private void ShowTrialWindow(bool exitIfExpired = true)
        {
            // Example: if GetTrialDays returns 5, TrialDays is 20 - 5 + 1 = 16; the same value is
            // also passed to the window's constructor.
            TrialDays = 20 - Management.GetTrialDays() + 1;
            var activationTrialWindow = new ActivationTrialWindow(20 - Management.GetTrialDays() + 1) { DataContext = this};

            activationTrialWindow.ShowDialog();
            // Checked after the modal window closes: an expired, unactivated trial shuts the
            // application down through Exit, which first closes the project.
            if (exitIfExpired && Management.IsExpired() && !Management.IsActivated())
                Exit();
        }
        #endregion
    }
}
