using System.Windows.Forms;

namespace App.Charting
{
	/// <summary>
	/// The function table window and its table of functions with their optional parameter.
	/// </summary>
	public class FunctionTable : Form
	{
		public struct FunctionEntry
		{
			public bool HasParameter;
			public string ParameterDefinition;
			public string ParameterDescription;
		}

		public static FunctionEntry[] Functions = new FunctionEntry[0];

		public FunctionTable()
		{
		}
	}
}
