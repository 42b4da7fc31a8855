/*
 * Lists of Tuple entries that act as small lookup tables. Add appends an entry and returns the
 * list for chaining, and the indexer finds a value by the leading items.
 */
using System.Collections.Generic;
using System.Linq;

namespace MelvoVan.Core
{
	public class TupleList<T1, T2> : List<Tuple<T1, T2>>
	{
		public TupleList<T1, T2> Add(T1 t1, T2 t2)
		{
			Add(new Tuple<T1, T2>(t1, t2));
			return this;
		}

		public T2 this[T1 t1]
		{
			get
			{
				if (t1 == null)
					return default(T2);
				// The search is linear, so the first entry wins on duplicate keys. A null or
				// unmatched key yields default(T2).
				var match = this.FirstOrDefault(t => t.Item1.Equals(t1));
				return match == null ? default(T2) : match.Item2;
			}
		}
	}

	public class TupleList<T1, T2, T3> : List<Tuple<T1, T2, T3>>
	{
		public TupleList<T1, T2, T3> Add(T1 t1, T2 t2, T3 t3)
		{
			Add(new Tuple<T1, T2, T3>(t1, t2, t3));
			return this;
		}

		public T3 this[T1 t1, T2 t2]
		{
			get
			{
				if (t1 == null || t2 == null)
					return default(T3);
				var match = this.FirstOrDefault(t => t.Item1.Equals(t1) && t.Item2.Equals(t2));
				return match == null ? default(T3) : match.Item3;
			}
		}
	}
}
