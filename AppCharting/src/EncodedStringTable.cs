namespace App.Charting
{
	/// <summary>
	/// Placeholder for the program's hidden string table, not the hidden text: each call gives
	/// "S" + offset + "|*", stable and distinct per offset.
	/// </summary>
	public static class EncodedStringTable
	{
		public static string ReadPrefixedString(int offset)
		{
			return "S" + offset + "|*";
		}
	}
}
