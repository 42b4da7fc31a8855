/*
 * Event data pairing a Guid with a name string, both settable.
 */
using System;

namespace MelvoVan.Core
{
	public class NameChangedEventArgs : EventArgs
	{
		public Guid ID { get; set; }
		public string Name { get; set; }

		public NameChangedEventArgs(Guid id, string name)
		{
			ID = id;
			Name = name;
		}
	}
}
