/*
 * Queries over site lists by Guid, by parent link and by order.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace MelvoVan.Core
{
	public static class SitesExtensions
	{
		/// <summary>
		/// Removes only the first match, and a missing ID does nothing.
		/// </summary>
		public static void RemoveByID<T>(this IList<T> sites, Guid id) where T : CommonBase
		{
			var rem = sites.FirstOrDefault(t => t.ID == id);
			if (rem != null)
				sites.Remove(rem);
		}

		public static T ByID<T>(this IList<T> sites, Guid id) where T : CommonBase
		{
			return sites.FirstOrDefault(t => t.ID == id);
		}

		public static IEnumerable<SiteBase> OnlyParents(this IEnumerable<SiteBase> sites)
		{
			// A parent of Guid.Empty marks a top-level site.
			return sites.Where(s => s.Parent == Guid.Empty);
		}

		public static IEnumerable<SiteBase> ChildrenOf(this IEnumerable<SiteBase> sites, SiteBase parent)
		{
			return sites.Where(s => s.Parent == parent.ID);
		}

		public static IEnumerable<SiteBase> InOrder(this IEnumerable<SiteBase> sites)
		{
			// OrderBy is stable, so sites with equal Order keep their input order.
			return sites.OrderBy(s => s.Order);
		}
	}
}
