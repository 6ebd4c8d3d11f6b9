/*
 * Static flags shared across the windows; FunctionTable, for one, sets computeBusy around
 * Evaluate, computeAvailable after a result and stopRequested when it closes.
 */
namespace App.Charting
{
	/// <summary>
	/// Run-time flags shared by the windows.
	/// </summary>
	public static class RunState
	{
		public static bool _exit;
		public static bool _rollback_flag;
		public static bool computeBusy;
		public static bool computeAvailable;
		public static bool stopRequested;
		public static bool NeedsUpdate;
		public static bool IsProcessing;
		public static bool IsDesigned;
		public static bool ReviewOpened;
		public static bool ResetRequested;
		public static bool ClearRequested;
	}
}
