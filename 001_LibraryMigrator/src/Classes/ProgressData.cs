/*
 * Progress snapshot: the current item out of a count, plus elapsed and remaining time.
 */
using System;

namespace LibraryMigrator.Classes
{
	public class ProgressData
	{
		public int CurrentItem { get; set; }

		public int ItemsCount { get; set; }

		public TimeSpan ElapsedTime { get; set; }

		public TimeSpan RemainingTime { get; set; }
	}
}
