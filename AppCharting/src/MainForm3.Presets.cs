/*
 * Sets the form's fonts from a fixed base size and the screen's horizontal DPI, and loads the
 * point arrays for a named filter preset. ApplyFontScaling stores BaseFontSize and DpiScale in
 * AppSettings. It then gives the form, both charts' axes and the listed controls fonts of the base
 * size divided by DpiScale. ApplyPreset resets AppSettings.BandEdgeCount and compares its argument
 * with names read from EncodedStringTable. For each name that matches, it passes that preset's
 * arrays to UpdateFilterData with 0 as the first argument.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;

namespace App.Charting
{
    public partial class MainForm3 : Form
    {
        /// <summary>
        /// Each assignment builds its own Font instance, so no two controls share a Font object.
        /// The sizes depend only on the constant base and the current DPI, so a repeat call on the
        /// same screen gives the same sizes.
        /// </summary>
        private void ApplyFontScaling()
        {
            // Font size
            AppSettings.BaseFontSize = 10.5;
            // BaseFontSize must be set before line 21 reads it as the base point size.
            Graphics g = CreateGraphics();
            // DpiScale is the ratio of horizontal DPI to 96, so 96 DPI gives 1.0 and 144 DPI gives
            // 1.5.
            AppSettings.DpiScale = g.DpiX / 96f;
            // Sizes are worked out as doubles and passed through Convert.ToSingle because the Font
            // constructor takes a float size.
            double dpiFactor = AppSettings.DpiScale;
            double fontSize = AppSettings.BaseFontSize;
            // Every size below is the base divided by DpiScale. At 144 DPI that gives 10.5 / 1.5 = 7
            // pt.
            Font = new Font("Microsoft Sans Serif", Convert.ToSingle(fontSize / dpiFactor),
                FontStyle.Regular);
            // StatusLabel and statusLabel are separate fields, and both get 0.9 of the scaled
            // size: 9.45 pt at 96 DPI and 0.9 * 10.5 / 1.5 = 6.3 pt at 144 DPI.
            StatusLabel.Font = new Font("Microsoft Sans Serif", Convert.ToSingle(0.9 * fontSize / dpiFactor),
                FontStyle.Regular);
            statusLabel.Font = new Font("Microsoft Sans Serif", Convert.ToSingle(0.9 * fontSize / dpiFactor),
                FontStyle.Regular);
            titleLabel.Font = new Font("Microsoft Sans Serif", Convert.ToSingle(fontSize / dpiFactor),
                FontStyle.Regular);
            // Both charts look up their area by the same name, so renaming that area in
            // the designer breaks these lookups.
            chart.ChartAreas[EncodedStringTable.ReadPrefixedString(8380)].AxisX.TitleFont = new Font("Microsoft Sans Serif", Convert.ToSingle(fontSize / dpiFactor), FontStyle.Regular);
            chart.ChartAreas[EncodedStringTable.ReadPrefixedString(8380)].AxisY.TitleFont = new Font("Microsoft Sans Serif", Convert.ToSingle(fontSize / dpiFactor), FontStyle.Regular);
            // Tick labels use Arial, while the X and Y axis titles use Microsoft Sans Serif, all
            // at the same scaled size.
            chart.ChartAreas[EncodedStringTable.ReadPrefixedString(8380)].AxisX.LabelStyle.Font = new Font("Arial", Convert.ToSingle(fontSize / dpiFactor), FontStyle.Regular);
            chart.ChartAreas[EncodedStringTable.ReadPrefixedString(8380)].AxisY.LabelStyle.Font = new Font("Arial", Convert.ToSingle(fontSize / dpiFactor), FontStyle.Regular);
            // Only the first chart has its secondary Y axis styled; plotChart gets no AxisY2 fonts
            // here.
            chart.ChartAreas[EncodedStringTable.ReadPrefixedString(8380)].AxisY2.TitleFont = new Font("Arial", Convert.ToSingle(fontSize / dpiFactor), FontStyle.Regular);
            chart.ChartAreas[EncodedStringTable.ReadPrefixedString(8380)].AxisY2.LabelStyle.Font = new Font("Arial", Convert.ToSingle(fontSize / dpiFactor), FontStyle.Regular);
            plotChart.ChartAreas[EncodedStringTable.ReadPrefixedString(8380)].AxisX.TitleFont = new Font("Microsoft Sans Serif", Convert.ToSingle(fontSize / dpiFactor), FontStyle.Regular);
            plotChart.ChartAreas[EncodedStringTable.ReadPrefixedString(8380)].AxisY.TitleFont = new Font("Microsoft Sans Serif", Convert.ToSingle(fontSize / dpiFactor), FontStyle.Regular);
            plotChart.ChartAreas[EncodedStringTable.ReadPrefixedString(8380)].AxisX.LabelStyle.Font = new Font("Arial", Convert.ToSingle(fontSize / dpiFactor), FontStyle.Regular);
            plotChart.ChartAreas[EncodedStringTable.ReadPrefixedString(8380)].AxisY.LabelStyle.Font = new Font("Arial", Convert.ToSingle(fontSize / dpiFactor), FontStyle.Regular);
            // The grid, inputs, toolbar, groups, menus and combo box get the plain scaled size,
            // the same as the form's own Font.
            DataGrid.Font = new Font("Microsoft Sans Serif", Convert.ToSingle(fontSize / dpiFactor), FontStyle.Regular);
            numericWindowSize.Font = new Font("Microsoft Sans Serif", Convert.ToSingle(fontSize / dpiFactor), FontStyle.Regular);
            valueLabel.Font = new Font("Microsoft Sans Serif", Convert.ToSingle(fontSize / dpiFactor), FontStyle.Regular);
            autoUpdateCheck.Font = new Font("Microsoft Sans Serif", Convert.ToSingle(fontSize / dpiFactor), FontStyle.Regular);
            mainToolbar.Font = new Font("Microsoft Sans Serif", Convert.ToSingle(fontSize / dpiFactor), FontStyle.Regular);
            displayOptionsGroup.Font = new Font("Microsoft Sans Serif", Convert.ToSingle(fontSize / dpiFactor), FontStyle.Regular);
            chartOptionsGroup.Font = new Font("Microsoft Sans Serif", Convert.ToSingle(fontSize / dpiFactor), FontStyle.Regular);
            RowMenu.Font = new Font("Microsoft Sans Serif", Convert.ToSingle(fontSize / dpiFactor), FontStyle.Regular);
            ActionMenu.Font = new Font("Microsoft Sans Serif", Convert.ToSingle(fontSize / dpiFactor), FontStyle.Regular);
            AxisCombo.Font = new Font("Microsoft Sans Serif", Convert.ToSingle(fontSize / dpiFactor), FontStyle.Regular);
        }

        /// <summary>
        /// Matching is exact and case-sensitive. An unknown name leaves the frequency table
        /// unchanged, but BandEdgeCount is still reset.
        /// </summary>
        private void ApplyPreset(string filterType)
        {
            // BandEdgeCount is reset before any preset is chosen.
            AppSettings.BandEdgeCount = 0;
            // Each preset passes two arrays of equal length: positions rising from 0 to 1, and one
            // value per position, paired by index. Here positions 0 and 0.1 get .001, and 0.5 and
            // 1 get -80.
            if (filterType == EncodedStringTable.ReadPrefixedString(2700))
            {
                // These checks are separate ifs, not else-if. If two names read the same string,
                // both calls would run, and the later one would be applied last.
                UpdateFilterData(0, new[] { 0, 0.1, 0.5, 1 }, new[] { .001, .001, -80, -80 });
            }

            // Mirror of the previous preset: -80 at 0 and 0.1, and .001 at 0.5 and 1.
            if (filterType == EncodedStringTable.ReadPrefixedString(31175))
                UpdateFilterData(0, new[] { 0, 0.1, 0.5, 1 }, new[] { -80, -80, .001, .001 });
            // Six points: the value is .001 only at 0.4 and 0.6, with -60 at both ends.
            if (filterType == EncodedStringTable.ReadPrefixedString(2732))
            {
                UpdateFilterData(0, new[] { 0, 0.2, 0.4, 0.6, 0.8, 1 },
                                            new[] { -60, -60, .001, .001, -60, -60 });
            }

            // Inverse of the previous six points: -60 at 0.4 and 0.6, and .001 at both ends.
            if (filterType == EncodedStringTable.ReadPrefixedString(2749))
            {
                UpdateFilterData(0, new[] { 0, 0.2, 0.4, 0.6, 0.8, 1 },
                                           new[] { .001, .001, -60, -60, .001, .001 });
            }

            // Eight points add a step: -20 at 0.3 and 0.4, between the -60 ends and the .001 span
            // at 0.5 and 0.6.
            if (filterType == EncodedStringTable.ReadPrefixedString(2766))
            {
                UpdateFilterData(0, new[] { 0, 0.2, 0.3, 0.4, 0.5, 0.6, 0.8, 1 },
                                           new[] { -60, -60, -20, -20, .001, .001, -60, -60 });
            }

            // These arrays match the ones for the earlier six-point preset whose middle is .001.
            if (filterType == EncodedStringTable.ReadPrefixedString(2785))
            {
                UpdateFilterData(0, new[] { 0, 0.2, 0.4, 0.6, 0.8, 1 },
                                           new[] { -60, -60, .001, .001, -60, -60 });
            }


            // Uneven positions with different ends: -40 at 0 and 0.06, .001 from 0.15 to 0.7, and
            // -50 at 0.8 and 1.
            if (filterType == EncodedStringTable.ReadPrefixedString(2800))
            {
                UpdateFilterData(0, new[] { 0, 0.06, 0.15, 0.7, 0.8, 1 },
                                           new[] { -40, -40, .001, .001, -50, -50 });
            }
        }
    }
}
