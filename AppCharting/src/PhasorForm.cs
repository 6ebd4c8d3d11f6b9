/*
 * Edits one pole or zero, picked from AppSettings.PoleEntries or ZeroEntries by SelectedIsPole and
 * SelectedRootIndex, as a gain (magnitude) and a frequency (angle scaled by SamplingRate). On
 * load, UpdateSettings copies the entry's flags into the check boxes, and UpdateControls turns its
 * complex value into the two numbers. Each text change runs ValidateInput, which colours the
 * inputs and sets two invalid flags. On closing, valid input is turned back into a complex value
 * by GetConjugatePair and written with the flags, plus the conjugate into a linked partner entry;
 * invalid input cancels the close.
 */
using System;
using System.Windows.Forms;
using Dew.Math;
using Dew.Math.Units;

namespace App.Charting
{
    public partial class PhasorForm : Form
    {
        /// <summary>
        /// ValidateInput sets these on each text change, and PhasorForm_Closing refuses to close
        /// while either is true; both start false.
        /// </summary>
        bool gainInvalid = false; // flags for correct input
        bool frequencyInvalid = false;

        //constructor
        public PhasorForm()
        {
            InitializeComponent();
        }

        //set fonts and input ranges, then load current zero-pole settings
        void PhasorForm_Load(object sender, EventArgs e)
        {
            // The font size is BaseFontSize divided by DpiScale. This replaces the 9.75 pt font set in
            // the designer.
            this.Font = new System.Drawing.Font(EncodedStringTable.ReadPrefixedString(790), Convert.ToSingle(AppSettings.BaseFontSize / AppSettings.DpiScale), System.Drawing.FontStyle.Regular);
            conjugateCheckBox.Font = new System.Drawing.Font(EncodedStringTable.ReadPrefixedString(790), Convert.ToSingle(AppSettings.BaseFontSize / AppSettings.DpiScale), System.Drawing.FontStyle.Regular);
            optionCheckBox.Font = new System.Drawing.Font(EncodedStringTable.ReadPrefixedString(790), Convert.ToSingle(AppSettings.BaseFontSize / AppSettings.DpiScale), System.Drawing.FontStyle.Regular);

            frequencyUpDown.Minimum = -10000;
            frequencyUpDown.Maximum = 10000;
            frequencyUpDown.Increment = (decimal)0.01;
            frequencyUpDown.DecimalPlaces = 2;
            frequencyUpDown.Value = 0;
            frequencyUpDown.Enabled = true;
            gainUpDown.Minimum = 0;
            gainUpDown.Maximum = 5;
            gainUpDown.Increment = (decimal)0.0001;
            gainUpDown.DecimalPlaces = 4;
            // The gain range and 4 decimals match the check in ValidateInput, so changing one
            // without the other lets the control accept values that then block closing.
            gainUpDown.Value = 1;
            gainUpDown.Enabled = true;

            // Runs after the ranges and defaults are set, so the selected root's values replace
            // the defaults 0 and 1.
            UpdateSettings();
            TopLevel = true; // to prevent minimizing together with main form
        }

        //auxiliary function rounds input value
        double RoundTo(double value, double digits)
        {
            // Example: RoundTo(0.123456, 4) uses factor 10000; 1234.56 rounds to 1235, giving
            // 0.1235. Math.Round's default rounds exact halves to even.
            double factor = Math.Pow(10, digits);
            return Math.Round(value * factor) / factor;
        }

        //update zero-pole settings to current state
        void UpdateSettings()
        {
            // SelectedRootIndex must be a valid index into whichever list SelectedIsPole picks;
            // both branches follow the same steps.
            if (AppSettings.SelectedIsPole == true)
            {
                titleLabel.Text = EncodedStringTable.ReadPrefixedString(38223);

                // A positive Index is appended to the order text; zero or below shows fixed text
                // instead.
                if (AppSettings.PoleEntries[AppSettings.SelectedRootIndex].Index > 0)
                    orderLabel.Text = EncodedStringTable.ReadPrefixedString(38244) + AppSettings.PoleEntries[AppSettings.SelectedRootIndex].Index.ToString();
                else
                    orderLabel.Text = EncodedStringTable.ReadPrefixedString(38271);

                // Flags only ever check boxes, never uncheck them, relying on the form starting
                // unchecked. Each Checked change fires its handler, so if both locks are stored
                // true, the frequency line clears the gain lock and frequency lock wins.
                if (AppSettings.PoleEntries[AppSettings.SelectedRootIndex].IsGainLocked == true) gainLockCheckBox.Checked = true;
                if (AppSettings.PoleEntries[AppSettings.SelectedRootIndex].IsFrequencyLocked == true) frequencyLockCheckBox.Checked = true;
                if (AppSettings.PoleEntries[AppSettings.SelectedRootIndex].IsRadiusLimited == true) optionCheckBox.Checked = true;
                if (AppSettings.PoleEntries[AppSettings.SelectedRootIndex].IsConjugateLinked == true) conjugateCheckBox.Checked = true;

                // The stored value is in Cartesian form; UpdateControls does the polar conversion.
                UpdateControls(AppSettings.PoleEntries[AppSettings.SelectedRootIndex].Value);

            }
            else
            {
                titleLabel.Text = EncodedStringTable.ReadPrefixedString(38326);

                if (AppSettings.ZeroEntries[AppSettings.SelectedRootIndex].Index > 0)
                    orderLabel.Text = EncodedStringTable.ReadPrefixedString(38244) + AppSettings.ZeroEntries[AppSettings.SelectedRootIndex].Index.ToString();
                else
                    orderLabel.Text = EncodedStringTable.ReadPrefixedString(38271);

                if (AppSettings.ZeroEntries[AppSettings.SelectedRootIndex].IsGainLocked == true) gainLockCheckBox.Checked = true;
                if (AppSettings.ZeroEntries[AppSettings.SelectedRootIndex].IsFrequencyLocked == true) frequencyLockCheckBox.Checked = true;
                if (AppSettings.ZeroEntries[AppSettings.SelectedRootIndex].IsRadiusLimited == true) optionCheckBox.Checked = true;
                if (AppSettings.ZeroEntries[AppSettings.SelectedRootIndex].IsConjugateLinked == true) conjugateCheckBox.Checked = true;

                UpdateControls(AppSettings.ZeroEntries[AppSettings.SelectedRootIndex].Value);
            }
        }

        //update gain and center frequency following selected zero/pole
        void UpdateControls(TCplx point)
        {
            // The code reads the magnitude from Re and the angle in radians from Im.
            TCplx polar = Math387.CartToPolar(point);
            // Rounded to 4 decimals to match gainUpDown and the check in ValidateInput.
            string gainText = RoundTo(polar.Re, 4).ToString();
            // AppSettings.SamplingRate acts as the full frequency span for one turn of the angle, so
            // an angle of pi maps to SamplingRate/2. With SamplingRate = 1000, an angle of pi/2 gives
            // 250.
            double frequency = AppSettings.SamplingRate * polar.Im / (2 * Math.PI);
            // A changed Text raises TextChanged, so ValidateInput runs and the colours and invalid
            // flags reflect the loaded root.
            frequencyUpDown.Text = RoundTo(frequency, 2).ToString();
            gainUpDown.Text = gainText;
            frequencyUpDown.Refresh();
            gainUpDown.Refresh();

        }

        //returns selected zero/pole & its conjugate
        TCplx[] GetConjugatePair(double magnitude, double frequency)
        {
            TCplx[] pair = new TCplx[2];
            // This is the inverse of the mapping in UpdateControls: frequency f becomes angle
            // 2*pi*f/SamplingRate, and the magnitude scales the unit phasor. With SamplingRate = 1000, f
            // = 250 gives angle pi/2, so magnitude 0.5 yields 0 + 0.5j.
            pair[0] = magnitude * Math387.Expj(frequency * 2 * Math.PI / AppSettings.SamplingRate);
            // Conj negates the imaginary part: 0 + 0.5j becomes 0 - 0.5j, the phasor for frequency
            // -250 when SamplingRate is 1000.
            pair[1] = Math387.Conj(pair[0]);          
            return pair;
        }

        
        //update zero-pole display setting following user input
        void StoreDisplaySettings(int index)
        {
       
            // index may be the selected root or its linked partner, always in the list chosen by
            // SelectedIsPole.
            if (AppSettings.SelectedIsPole == true)
            {

                if (gainLockCheckBox.Checked == true) AppSettings.PoleEntries[index].IsGainLocked = true;
                else AppSettings.PoleEntries[index].IsGainLocked = false;

                if (frequencyLockCheckBox.Checked == true) AppSettings.PoleEntries[index].IsFrequencyLocked = true;
                else AppSettings.PoleEntries[index].IsFrequencyLocked = false;

                if (optionCheckBox.Checked == true) AppSettings.PoleEntries[index].IsRadiusLimited = true;
                else AppSettings.PoleEntries[index].IsRadiusLimited = false;

                if (conjugateCheckBox.Checked == true) AppSettings.PoleEntries[index].IsConjugateLinked = true;
                else AppSettings.PoleEntries[index].IsConjugateLinked = false;
            } 
            else
            {
                if (gainLockCheckBox.Checked == true) AppSettings.ZeroEntries[index].IsGainLocked = true;
                else AppSettings.ZeroEntries[index].IsGainLocked = false;

                if (frequencyLockCheckBox.Checked == true) AppSettings.ZeroEntries[index].IsFrequencyLocked = true;
                else AppSettings.ZeroEntries[index].IsFrequencyLocked = false;

                if (optionCheckBox.Checked == true) AppSettings.ZeroEntries[index].IsRadiusLimited = true;
                else AppSettings.ZeroEntries[index].IsRadiusLimited = false;

                if (conjugateCheckBox.Checked == true) AppSettings.ZeroEntries[index].IsConjugateLinked = true;
                else AppSettings.ZeroEntries[index].IsConjugateLinked = false;
            }
        }

        /// <summary>
        /// FindAdjacentIndex picks the partner entry; -1 means there is none and nothing is stored.
        /// A partner gets the same four flags and the conjugate value.
        /// </summary>
        void StoreConjugate(TCplx conjugate)
        {
            int adjacentIndex = VectorConversion.FindAdjacentIndex();
            if (adjacentIndex > -1)
            {
                StoreDisplaySettings(adjacentIndex);
                // PhasorForm_Closing sets IsArmed false before calling here, so it ends true only
                // when a partner was written.
                AppSettings.IsArmed = true;
                if (AppSettings.SelectedIsPole == true) AppSettings.PoleEntries[adjacentIndex].Value = conjugate;
                else AppSettings.ZeroEntries[adjacentIndex].Value = conjugate;
            }
        }

        //save zero-pole data (at closing)
        void PhasorForm_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // This array is replaced by GetConjugatePair's result before it is read.
            TCplx[] pair = new TCplx[2];

            if (gainInvalid == false && frequencyInvalid == false)
            {
                // Both flags false means the last ValidateInput parsed both texts within range, so
                // these conversions run on text already checked.
                pair = GetConjugatePair(Convert.ToDouble(gainUpDown.Text), Convert.ToDouble(frequencyUpDown.Text));
                StoreDisplaySettings(AppSettings.SelectedRootIndex);
                // Order: the selected entry's flags first, then the optional partner, then the
                // selected value.
                AppSettings.IsArmed = false;

                if (conjugateCheckBox.Checked == true)  StoreConjugate(pair[1]);

                if (AppSettings.SelectedIsPole == true) AppSettings.PoleEntries[AppSettings.SelectedRootIndex].Value = pair[0];
                else AppSettings.ZeroEntries[AppSettings.SelectedRootIndex].Value = pair[0];
            }
            else e.Cancel = true; // cancel closing in case of incorrect input
        }

        //check if user input valid
        void gainUpDown_TextChanged(object sender, EventArgs e)
        {
            // Both TextChanged handlers revalidate both inputs, so either edit refreshes both
            // colours.
            ValidateInput();
        }

        private void frequencyUpDown_TextChanged(object sender, EventArgs e)
        {
            ValidateInput();
        }

        //check if user input valid
        void ValidateInput()
        {
            double gain, frequency;
            // A parse failure maps to a value that fails the range test: gain -1 is below 0, and
            // -SamplingRate is below -SamplingRate/2 for a positive rate.
            try { gain = Convert.ToDouble(gainUpDown.Text); }
            catch { gain = -1; }
            try { frequency = Convert.ToDouble(frequencyUpDown.Text); }
            catch { frequency = -AppSettings.SamplingRate; }

            // The rounding test rejects more than 4 decimals: 0.12345 scales to 1234.5, rounds to
            // 1234, gives 0.1234 and differs, so it shows red.
            if (gain >= 0 && gain <= 5 && (gain == RoundTo(gain, 4)))
            {
                gainUpDown.ForeColor = System.Drawing.Color.Green;
                gainInvalid = false;
            }
            else
            {
                gainUpDown.ForeColor = System.Drawing.Color.Red;
                gainInvalid = true;
            }

            // Frequencies are limited to plus or minus half of SamplingRate, rounded to 2 decimals,
            // and must have at most 2 decimals. The control's own range of -10000..10000 is wider,
            // so this check is the one that limits the value.
            if (frequency >= -RoundTo(AppSettings.SamplingRate / 2, 2) && frequency <= RoundTo(AppSettings.SamplingRate / 2, 2) && (frequency == RoundTo(frequency, 2)))
            {
                // With SamplingRate = 1000 the limit is ±500, so 500.01 is rejected while -500
                // passes.
                frequencyUpDown.ForeColor = System.Drawing.Color.Green;
                frequencyInvalid = false;
            }
            else
            {
                frequencyUpDown.ForeColor = System.Drawing.Color.Red;
                frequencyInvalid = true;
            }

        }

        //image of locker + checked state
        void gainLockCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            // The two locks are exclusive: checking one clears the other, whose handler then
            // re-enables its own up-down. A disabled up-down can't be edited, but
            // PhasorForm_Closing still reads its Text.
            if (gainLockCheckBox.Checked == true)
            {
                frequencyLockCheckBox.Checked = false;
                gainLockCheckBox.Image = ImageResources.bluelock;
                gainUpDown.Enabled = false;
            }
            else
            {
                gainLockCheckBox.Image = ImageResources.blueunlock;
                gainUpDown.Enabled = true;
            }
        }

        //image of locker + checked state
        void frequencyLockCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            // Mirrors gainLockCheckBox_CheckedChanged with the roles swapped; the nested event
            // makes the gain lock's unlocked branch run.
            if (frequencyLockCheckBox.Checked == true)
            {
                gainLockCheckBox.Checked = false;
                frequencyLockCheckBox.Image = ImageResources.bluelock;
                frequencyUpDown.Enabled = false;
            }
            else
            {
                frequencyLockCheckBox.Image = ImageResources.blueunlock;
                frequencyUpDown.Enabled = true;
            }

        }

    }
}
