namespace MelvoVan.Core
{
	/// <summary>
	/// Bounds of a proportion.
	/// </summary>
	public static class Constants
	{
		public const double Zero = 0.0;
		public const double One = 1.0;
	}
}
