/*
 * Report row for one migration event. The SetState methods write the Details text, and
 * SetStateError also switches Kind to rdkError.
 */
using System;

namespace LibraryMigrator.Classes
{
	public class ReportData
	{
		#region Properties

		public int Id { get; set; }

		public string Time { get; set; }

		public string Event { get; set; }

		public string SourceEntity { get; set; }

		public string TargetEntity { get; set; }

		public string Details { get; set; }

		public ReportDataKind Kind { get; set; }

		public ReportMessageType MessageType { get; set; }

		public string InternalId1 { get; set; }

		public string InternalId2 { get; set; }

		#endregion

		#region State Methods

		public void SetStateInProgress()
		{
			Details = "In Progress";
		}

		/// <summary>
		/// For example, itemNumber 3 and totalCount 10 give "In Progress (3 of 10)".
		/// </summary>
		public void SetStateInProgress(int itemNumber, int totalCount)
		{
			Details = string.Format("In Progress ({0} of {1})", itemNumber, totalCount);
		}

		public void SetStateSuccess()
		{
			Details = "Success";
		}

		/// <summary>
		/// Only this setter changes Kind; the in-progress and success setters leave it as it was.
		/// </summary>
		public void SetStateError(string message)
		{
			Kind = ReportDataKind.rdkError;
			Details = string.Format("Error: {0}", message);
		}

		#endregion
	}
}
