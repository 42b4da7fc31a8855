using System;
using System.Diagnostics;
using NLog;

namespace MelvoVan.Core
{
	/// <summary>
	/// Times the region it wraps and writes its name and elapsed time to the log at Trace level.
	/// </summary>
	public sealed class ProfileRegion : IDisposable
	{
		private static Logger _Logger = LogManager.GetCurrentClassLogger();
		private readonly string _Name;
		private readonly Stopwatch _Watch = Stopwatch.StartNew();

		public ProfileRegion(string name)
		{
			_Name = name;
		}

		public void Dispose()
		{
			_Watch.Stop();
			_Logger.Trace("{0}: {1} ms", _Name, _Watch.Elapsed.TotalMilliseconds);
		}
	}
}
