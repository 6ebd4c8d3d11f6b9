using System.Windows.Forms;

using Dew.Math;
using Dew.Signal;
using Dew.Signal.Audio;

using System.Windows.Forms.DataVisualization.Charting;

namespace App.Charting
{
    public partial class MainForm3 : System.Windows.Forms.Form
    {
        /// <summary>
        /// Applies a dragged level (AppSettings.MouseY) to a corner of the template in chart series
        /// 2 and moves the points that share that level. The rules depend on FilterKind and, for
        /// band and Remez designs, on the design type. MouseY is clamped in place, so after the call
        /// it holds the level actually applied.
        /// </summary>
        private void AdjustFilterPoint(ref System.Windows.Forms.DataVisualization.Charting.DataPoint point, int pointIndex, bool isLeft)
        {
            // First clamp MouseY into [MinLevelDb, MinResolution]. The upper bound is tested first,
            // so if MinLevelDb were above MinResolution the lower bound would win.
            if (AppSettings.MouseY > AppSettings.MinResolution) AppSettings.MouseY = AppSettings.MinResolution;
            if (AppSettings.MouseY < AppSettings.MinLevelDb) AppSettings.MouseY = AppSettings.MinLevelDb;

            if (FilterSettings.FilterKind == TFilterType.ftLowpass)
            {
                if (isLeft)
                {
                    // In low-pass the left pair must stay at least MinLevelGap above point 2, the
                    // other band's level. For example, with point 2 at -60 and MinLevelGap 1, any
                    // drag above -61 stays where it is and a drag to -60.5 becomes -59.
                    if (AppSettings.MouseY > this.chart.Series[2].Points[1].YValues[0] - AppSettings.MinLevelGap) AppSettings.MouseY = this.chart.Series[2].Points[1].YValues[0] - AppSettings.MinLevelGap;
                }
                else
                {
                    // The right pair must stay at least MinLevelGap above point 1, so dragging it
                    // down cannot cross the left pair.
                    if (AppSettings.MouseY < this.chart.Series[2].Points[2].YValues[0] + AppSettings.MinLevelGap) AppSettings.MouseY = this.chart.Series[2].Points[2].YValues[0] + AppSettings.MinLevelGap;
                }
                point.YValues[0] = AppSettings.MouseY;
                // A band edge is two points at one level. `point` is a ref, so after this line the
                // caller's variable refers to the partner point, not the one that was dragged. The
                // partner's index assumes pointIndex±1 is inside the series.
                if (isLeft) point = this.chart.Series[2].Points[pointIndex+1]; else  point = this.chart.Series[2].Points[pointIndex-1];
                point.YValues[0] = AppSettings.MouseY;
            }

            if (FilterSettings.FilterKind == TFilterType.ftHighpass)
            {
                if (isLeft)
                {
                    // High-pass reverses the low-pass order: the left pair stays at least MinLevelGap
                    // above point 1 and the right pair stays at least MinLevelGap below point 2.
                    if (AppSettings.MouseY < this.chart.Series[2].Points[1].YValues[0] + AppSettings.MinLevelGap) AppSettings.MouseY = this.chart.Series[2].Points[1].YValues[0] + AppSettings.MinLevelGap;
                }
                else
                {
                    if (AppSettings.MouseY > this.chart.Series[2].Points[2].YValues[0] - AppSettings.MinLevelGap) AppSettings.MouseY = this.chart.Series[2].Points[2].YValues[0] - AppSettings.MinLevelGap;
                }
                point.YValues[0] = AppSettings.MouseY;
                if (isLeft) point = this.chart.Series[2].Points[pointIndex+1]; else  point = this.chart.Series[2].Points[pointIndex-1];
                point.YValues[0] = AppSettings.MouseY;
            }

            if (FilterSettings.FilterKind == TFilterType.ftBandpass && FilterSettings.Title == EncodedStringTable.ReadPrefixedString(2500))
            {
                // With this title, both outer bands share one level. Dragging either outer corner
                // (1 or 4) moves all four outer points 0, 1, 4 and 5, kept at least MinLevelGap below
                // the centre band.
                if ((pointIndex == 1) || (pointIndex == 4))
                {
                    if (AppSettings.MouseY > this.chart.Series[2].Points[2].YValues[0] - AppSettings.MinLevelGap) AppSettings.MouseY = this.chart.Series[2].Points[2].YValues[0] - AppSettings.MinLevelGap;
                    this.chart.Series[2].Points[0].YValues[0] = AppSettings.MouseY;
                    this.chart.Series[2].Points[1].YValues[0] = AppSettings.MouseY;
                    this.chart.Series[2].Points[4].YValues[0] = AppSettings.MouseY;
                    this.chart.Series[2].Points[5].YValues[0] = AppSettings.MouseY;
                }
                // The centre band is points 2 and 3 and is kept at least MinLevelGap above the outer
                // level read from point 1. Only point 1 is checked, which is enough because this
                // branch keeps 0, 1, 4 and 5 equal.
                if ((pointIndex == 2) || (pointIndex == 3))
                {
                    if (AppSettings.MouseY < this.chart.Series[2].Points[1].YValues[0] + AppSettings.MinLevelGap) AppSettings.MouseY = this.chart.Series[2].Points[1].YValues[0] + AppSettings.MinLevelGap;
                    this.chart.Series[2].Points[2].YValues[0] = AppSettings.MouseY;
                    this.chart.Series[2].Points[3].YValues[0] = AppSettings.MouseY;
                }

            }

            if (FilterSettings.FilterKind == TFilterType.ftBandstop && FilterSettings.Title == EncodedStringTable.ReadPrefixedString(2500))
            {
                if ((pointIndex == 1) || (pointIndex == 4))
                {
                    // The band-cut mirror of the block above: the outer level stays at least
                    // MinLevelGap above the centre band, and the centre stays at least MinLevelGap below
                    // it.
                    if (AppSettings.MouseY < this.chart.Series[2].Points[2].YValues[0] + AppSettings.MinLevelGap) AppSettings.MouseY = this.chart.Series[2].Points[2].YValues[0] + AppSettings.MinLevelGap;
                    this.chart.Series[2].Points[0].YValues[0] = AppSettings.MouseY;
                    this.chart.Series[2].Points[1].YValues[0] = AppSettings.MouseY;
                    this.chart.Series[2].Points[4].YValues[0] = AppSettings.MouseY;
                    this.chart.Series[2].Points[5].YValues[0] = AppSettings.MouseY;
                }
                if ((pointIndex == 2) || (pointIndex == 3))
                {
                    if (AppSettings.MouseY > this.chart.Series[2].Points[1].YValues[0] - AppSettings.MinLevelGap) AppSettings.MouseY = this.chart.Series[2].Points[1].YValues[0] - AppSettings.MinLevelGap;
                    this.chart.Series[2].Points[2].YValues[0] = AppSettings.MouseY;
                    this.chart.Series[2].Points[3].YValues[0] = AppSettings.MouseY;
                }

            }

            if (FilterSettings.FilterKind == TFilterType.ftBandpass && FilterSettings.Title == EncodedStringTable.ReadPrefixedString(2636))
            {
                // With this title the outer bands move on their own. Corner 1 moves points 0 and 1
                // and corner 4 moves points 4 and 5, each kept under the centre level.
                if (pointIndex == 1)
                {
                    if (AppSettings.MouseY > this.chart.Series[2].Points[2].YValues[0] - AppSettings.MinLevelGap) AppSettings.MouseY = this.chart.Series[2].Points[2].YValues[0] - AppSettings.MinLevelGap;
                    this.chart.Series[2].Points[0].YValues[0] = AppSettings.MouseY;
                    this.chart.Series[2].Points[1].YValues[0] = AppSettings.MouseY;
                }
                if (pointIndex == 4)
                {
                    if (AppSettings.MouseY > this.chart.Series[2].Points[2].YValues[0] - AppSettings.MinLevelGap) AppSettings.MouseY = this.chart.Series[2].Points[2].YValues[0] - AppSettings.MinLevelGap;
                    this.chart.Series[2].Points[4].YValues[0] = AppSettings.MouseY;
                    this.chart.Series[2].Points[5].YValues[0] = AppSettings.MouseY;
                }
                if ((pointIndex == 2) || (pointIndex == 3))
                {
                    // The centre is bounded only by point 1. With independent outer bands, point 4
                    // may sit higher than point 1, so this bound does not keep the centre above
                    // point 4.
                    if (AppSettings.MouseY < this.chart.Series[2].Points[1].YValues[0] + AppSettings.MinLevelGap) AppSettings.MouseY = this.chart.Series[2].Points[1].YValues[0] + AppSettings.MinLevelGap;
                    this.chart.Series[2].Points[2].YValues[0] = AppSettings.MouseY;
                    this.chart.Series[2].Points[3].YValues[0] = AppSettings.MouseY;
                }

            }

            if (FilterSettings.FilterKind == TFilterType.ftBandstop && FilterSettings.Title == EncodedStringTable.ReadPrefixedString(2636))
            {
                if (pointIndex == 1)
                {
                    if (AppSettings.MouseY < this.chart.Series[2].Points[2].YValues[0] + AppSettings.MinLevelGap) AppSettings.MouseY = this.chart.Series[2].Points[2].YValues[0] + AppSettings.MinLevelGap;
                    this.chart.Series[2].Points[0].YValues[0] = AppSettings.MouseY;
                    this.chart.Series[2].Points[1].YValues[0] = AppSettings.MouseY;
                }
                if (pointIndex == 4)
                {
                    if (AppSettings.MouseY < this.chart.Series[2].Points[2].YValues[0] + AppSettings.MinLevelGap) AppSettings.MouseY = this.chart.Series[2].Points[2].YValues[0] + AppSettings.MinLevelGap;
                    this.chart.Series[2].Points[4].YValues[0] = AppSettings.MouseY;
                    this.chart.Series[2].Points[5].YValues[0] = AppSettings.MouseY;
                }
                if ((pointIndex == 2) || (pointIndex == 3))
                {
                    // Same as the bound above, mirrored. The centre is kept under point 1 only,
                    // not under point 4.
                    if (AppSettings.MouseY > this.chart.Series[2].Points[1].YValues[0] - AppSettings.MinLevelGap) AppSettings.MouseY = this.chart.Series[2].Points[1].YValues[0] - AppSettings.MinLevelGap;
                    this.chart.Series[2].Points[2].YValues[0] = AppSettings.MouseY;
                    this.chart.Series[2].Points[3].YValues[0] = AppSettings.MouseY;
                }

            }

            // For this Remez type no neighbour limit is applied, only the global clamp. The pair
            // moves as in low-pass, and `point` again ends up as the partner.
            if (FilterSettings.FilterKind == TFilterType.ftMultiband && FilterSettings.RemezKind == TRemezType.rmtBandpass)
            {
                point.YValues[0] = AppSettings.MouseY;
                if (isLeft) point = this.chart.Series[2].Points[pointIndex + 1]; else point = this.chart.Series[2].Points[pointIndex - 1];
                point.YValues[0] = AppSettings.MouseY;
            }

            // Hilbert and differentiator follow the independent-outer band-pass rules: outer corners stay
            // under the centre, and the centre stays above point 1 only.
            if ((FilterSettings.FilterKind == TFilterType.ftMultiband && FilterSettings.RemezKind == TRemezType.rmtHilbert) || (FilterSettings.FilterKind == TFilterType.ftMultiband && FilterSettings.RemezKind == TRemezType.rmtDifferentiator))
            {
                if (pointIndex == 1)
                {
                    if (AppSettings.MouseY > this.chart.Series[2].Points[2].YValues[0] - AppSettings.MinLevelGap) AppSettings.MouseY = this.chart.Series[2].Points[2].YValues[0] - AppSettings.MinLevelGap;
                    this.chart.Series[2].Points[0].YValues[0] = AppSettings.MouseY;
                    this.chart.Series[2].Points[1].YValues[0] = AppSettings.MouseY;
                }
                if (pointIndex == 4)
                {
                    if (AppSettings.MouseY > this.chart.Series[2].Points[2].YValues[0] - AppSettings.MinLevelGap) AppSettings.MouseY = this.chart.Series[2].Points[2].YValues[0] - AppSettings.MinLevelGap;
                    this.chart.Series[2].Points[4].YValues[0] = AppSettings.MouseY;
                    this.chart.Series[2].Points[5].YValues[0] = AppSettings.MouseY;
                }
                if ((pointIndex == 2) || (pointIndex == 3))
                {
                    if (AppSettings.MouseY < this.chart.Series[2].Points[1].YValues[0] + AppSettings.MinLevelGap) AppSettings.MouseY = this.chart.Series[2].Points[1].YValues[0] + AppSettings.MinLevelGap;
                    this.chart.Series[2].Points[2].YValues[0] = AppSettings.MouseY;
                    this.chart.Series[2].Points[3].YValues[0] = AppSettings.MouseY;
                }

            }

        }
    }
}
