/*
 * Converts Project and AnalysisBase objects to and from LINQ to XML documents with XmlSerializer,
 * and finds items by Guid. Serializing writes into a fresh XDocument through its writer, and
 * deserializing reads back through the document's or element's reader.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using System.Xml.Serialization;
using NLog;

namespace MelvoVan.Core
{
	public static class AnalysisExtensions
	{
		private static Logger _Logger = LogManager.GetCurrentClassLogger();

		public static T ByID<T>(this IEnumerable<T> analyses, Guid id) where T : CommonBase
		{
			// Returns null when no item has the ID, and the first match wins on duplicates.
			return analyses.FirstOrDefault(t => t.ID == id);
		}

		#region Project

		public static XDocument ToXDocument(this Project project)
		{
			var serializer = new XmlSerializer(typeof(Project));
			var xDoc = new XDocument();
			var xr = xDoc.CreateWriter();
			serializer.Serialize(xr, project);
			// Closing the writer commits the written nodes into xDoc, so it has to happen before
			// the return.
			xr.Close();

			return xDoc;
		}

		public static Project ToProject(this XDocument xDoc)
		{
			var serializer = new XmlSerializer(typeof(Project));
			var xr = xDoc.CreateReader();
			var proj = serializer.Deserialize(xr);
			xr.Close();

			return (Project)proj;
		}

		#endregion 

		#region AnalysisBase

		public static XDocument ToXDocument(this AnalysisBase analysis)
		{
			var serializer = new XmlSerializer(typeof(AnalysisBase));
			var xDoc = new XDocument();
			var xr = xDoc.CreateWriter();
			serializer.Serialize(xr, analysis);
			xr.Close();

			return xDoc;
		}

		public static T ToAnalysis<T>(this XDocument xDoc)
		{
			var serializer = new XmlSerializer(typeof(AnalysisBase));
			var xr = xDoc.CreateReader();
			var analysis = serializer.Deserialize(xr);
			xr.Close();

			// The data is read as AnalysisBase and then cast, so a T that the result is not throws
			// InvalidCastException.
			return (T)analysis;
		}

		public static AnalysisBase ToAnalysis(this XElement xDoc)
		{
			var serializer = new XmlSerializer(typeof(AnalysisBase));
			var xr = xDoc.CreateReader();
			var analysis = serializer.Deserialize(xr);
			xr.Close();

			return (AnalysisBase)analysis;
		}

		#endregion 
	}
}
