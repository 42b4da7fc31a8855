/*
 * Mutable, sealed pair, triple and quadruple types with settable items. Inside MelvoVan.Core,
 * these are found before System.Tuple when code uses the name Tuple.
 */
namespace MelvoVan.Core
{
	public sealed class Tuple<T1, T2>
	{
		public T1 Item1 { get; set; }
		public T2 Item2 { get; set; }

		public Tuple(T1 t1, T2 t2)
		{
			Item1 = t1;
			Item2 = t2;
		}
	}

	public sealed class Tuple<T1, T2, T3> 
	{
		public T1 Item1 { get; set; }
		public T2 Item2 { get; set; }
		public T3 Item3 { get; set; }

		public Tuple(T1 t1, T2 t2, T3 t3)
		{
			Item1 = t1;
			Item2 = t2;
			Item3 = t3;
		}
	}

	public sealed class Tuple<T1, T2, T3, T4>
	{
		public T1 Item1 { get; set; }
		public T2 Item2 { get; set; }
		public T3 Item3 { get; set; }
		public T4 Item4 { get; set; }

		public Tuple(T1 t1, T2 t2, T3 t3, T4 t4)
		{
			Item1 = t1;
			Item2 = t2;
			Item3 = t3;
			Item4 = t4;
		}
	}
}
