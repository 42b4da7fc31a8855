/*
 * Root of a saved project: a name, a modification time and a list of analyses, mapped for both XML
 * and protobuf serialization.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using MelvoVan.Core.CMFs;
using ProtoBuf;

namespace MelvoVan.Core
{
	[Serializable, XmlRoot("Project"), ProtoContract(UseProtoMembersOnly = true)]
	public class Project : CommonBase
	{

		[ProtoMember(1, IsRequired = true)]
		public string Name { get; set; }

		[ProtoMember(2, IsRequired = true)]
		public DateTime LastModified { get; set; }

		[XmlArrayItem("Analysis"), ProtoMember(3, IsRequired = true)]
		public List<AnalysisBase> Analyses { get; set; }

		public Project()
		{
			Analyses = new List<AnalysisBase>();
		}

		public void AddAnalysis(AnalysisBase newAnalysis)
		{
			Analyses.Add(newAnalysis);
			// List.Add raises nothing on its own, so the change is announced here.
			OnPropertyChanged("Analyses");
		}
	}
}
