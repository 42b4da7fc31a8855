/*
 * Supplies the start page as an analysis model with no sites and a recent-files list read from
 * settings. It also groups analyses under named categories for display. ProjectName holds
 * AnalysisType groups kept in ascending name order as they are inserted, each owning its analyses.
 * A group is created when its first analysis is added and dropped when its last one is removed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MelvoVan.Core;
using System.Collections.ObjectModel;
using System.IO;

namespace MelvoVanWPF
{
    public class StartPageModel : AnalysisBase
    {
        public override List<SiteBase> Sites
        {
            get;
            set;
        }

        public StartPageModel()
        {
            base.AnalysisName = "Start Page";
            Sites = new List<SiteBase>();
        }

        /// <summary>
        /// The MRU getter rebuilds its list from settings on every read, so callers invoke this
        /// after changing the setting to make bindings read it again.
        /// </summary>
        public void MRUUpdated()
        {
            OnPropertyChanged("MRU");
        }

        public List<FileInfo> MRU
        {
            get
            {
                string mruString = Properties.Settings.Default.MRU;
                // RemoveEmptyEntries drops blanks from leading, trailing or doubled commas, so an
                // empty setting yields an empty list; GetFullPath resolves relative entries
                // against the current directory.
                string[] mruArray = mruString.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);

                return mruArray.Select(m => new FileInfo(Path.GetFullPath(m))).ToList();
            }
        }
    }



    public class ProjectName
    {
        public string Name
        {
            get;
            set;
        }

        public ObservableCollection<AnalysisType> AnalysesType
        {
            get;
            set;
        }

        public ProjectName()
        {
            AnalysesType = new ObservableCollection<AnalysisType>();
        }

        public ProjectName(string name)
            : this()
        {
            Name = name;
        }

        public bool HasType(string name)
        {
            // Lookup ignores case with ordinal comparison, while the insertion order below uses
            // culture-sensitive CompareTo.
            if (AnalysesType.Any(a => a.Name.Equals(name, StringComparison.OrdinalIgnoreCase)))
                return true;

            return false;
        }

        public AnalysisType GetType(string name)
        {
            // First throws InvalidOperationException when no group matches, so callers check
            // HasType or add the group first.
            return AnalysesType.First(a => a.Name.Equals(name, StringComparison.OrdinalIgnoreCase));
        }

        public void AddAnalysisTypeAndName(AnalysisBase analysis)
        {
            // Indexing throws KeyNotFoundException for any analysis class missing from
            // AnalysisNamesDic.
            string analysisType = AnalysisNamesDic[analysis.GetType().Name];
            if (!HasType(analysisType))
            {
                AnalysisType type = new AnalysisType(analysisType);
                if (AnalysesType.Count == 0)
                {
                    AnalysesType.Add(type);
                }
                else
                {
                    bool inserted = false;
                    // Inserts before the first group whose name sorts after the new one. Example:
                    // with 'Part C - Ch10' and 'Part D - CMF', adding 'Part C - Ch12' compares
                    // positive against Ch10 and negative against CMF, so it lands at index 1.
                    for (int i = 0; i < AnalysesType.Count; i++)
                    {
                        if (analysisType.CompareTo(AnalysesType[i].Name) < 0)
                        {
                            AnalysesType.Insert(i, type);
                            inserted = true;
                            break;
                        }
                    }
                    if (!inserted)
                        AnalysesType.Add(type);
                }
            }
            GetType(analysisType).Analyses.Add(analysis);
        }

        /// <summary>
        /// Same ordered insertion as the overload above, but the caller supplies the group name
        /// instead of it coming from AnalysisNamesDic.
        /// </summary>
        public void AddAnalysisTypeAndName(string analysisTypeName, AnalysisBase analysis)
        {
            if (!HasType(analysisTypeName))
            {
                AnalysisType type = new AnalysisType(analysisTypeName);
                if (AnalysesType.Count == 0)
                {
                    AnalysesType.Add(type);
                }
                else
                {
                    bool inserted = false;
                    for (int i = 0; i < AnalysesType.Count; i++)
                    {
                        if (analysisTypeName.CompareTo(AnalysesType[i].Name) < 0)
                        {
                            AnalysesType.Insert(i, type);
                            inserted = true;
                            break;
                        }
                    }
                    if (!inserted)
                        AnalysesType.Add(type);
                }
            }
            GetType(analysisTypeName).Analyses.Add(analysis);
        }

        public void RemoveAnalysisName(AnalysisBase analysis)
        {
            string analysisType = AnalysisNamesDic[analysis.GetType().Name];
            AnalysisType aT = GetType(analysisType);
            // Analyses are matched by ID rather than by reference, so another instance with the
            // same ID removes the stored one.
            AnalysisBase existingAn = aT.Analyses.FirstOrDefault(a => a.ID == analysis.ID);
            if (existingAn != null)
            {
                aT.Analyses.Remove(existingAn);
                // Removing an emptied group keeps the list free of categories with no analyses.
                if (aT.Analyses.Count == 0)
                    AnalysesType.Remove(aT);
            }
        }

        public static Dictionary<string, string> AnalysisNamesDic = new Dictionary<string, string>()
            {
                    {"Ch10Analysis", "Part C - Ch10"},                    
                    {"Ch11Analysis", "Part C - Ch11"},  
                    {"Ch12Analysis", "Part C - Ch12"},
                    {"CMFAnalysis", "Part D - CMF"}
             
               
            };
    }


    public class AnalysisType
    {
        public string Name
        {
            get;
            set;
        }

        public ObservableCollection<AnalysisBase> Analyses
        {
            get;
            set;
        }

        public AnalysisType(string name)
        {
            Name = name;
            Analyses = new ObservableCollection<AnalysisBase>();
        }
    }
}
