/*
 * Resets shared AppSettings chart and drag state to defaults, closes open forms by their position
 * in Application.OpenForms, and tests characters for a comma.
 */
using System.Windows.Forms;

namespace App.Charting
{
    public partial class MainForm3 : Form
    {
        //*_________________________________________
        private void ResetState3()
        {
            // Turns off all four display flags and zeroes the drag and mouse positions.
            AppSettings.ShowMarkers = false;
            AppSettings.ShowLabels = false;
            AppSettings.ShowLegend = false;
            AppSettings.ShowTooltips = false;
            AppSettings.DragStartX = 0d;
            AppSettings.MouseX = 0d;
            // Undefined and last values are reset to -1 rather than 0.
            AppSettings.UndefinedValue = -1d;
            AppSettings.DragStartY = 0d;
            AppSettings.DragStartY2 = 0d;
            AppSettings.MouseY = 0d;
            AppSettings.MouseY2 = 0d;
            AppSettings.LastValue = -1d;
            AppSettings.DragStartAxisMin = 0d;
            // DragStartAxisMax is reset to half of SamplingRate, so it follows the current SamplingRate instead of
            // a fixed value; a SamplingRate of 0.2 gives 0.1.
            AppSettings.DragStartAxisMax = AppSettings.SamplingRate / 2d;
        }
        //*_________________________________________

        private static void CloseSecondForm()
        {
            // Index 1 is the second form in the open-forms collection, so this needs at least two
            // open forms.
            Application.OpenForms[1].Close();
        }
        //*_________________________________________

        private static bool IsComma(char c)
        {
            return c == ',';
        }
        //*_________________________________________

        private sealed class FormCloser
        {
            /// <summary>
            /// Must be set before CloseForm, which closes the open form at this index.
            /// </summary>
            public int formIndex;

            public FormCloser()
            {
            }

            public void CloseForm()
            {
                Application.OpenForms[formIndex].Close();
            }
        }
        //*_________________________________________

    }//*..class

}
