/*
 * Shows a small tool window for editing channel values: a two-column grid lists each named
 * channel's description and current value, and a track bar and an Apply button change the value of
 * the selected row. The selected row is kept in AppSettings.ParamRow and ParamColumn. The track
 * bar's integer scale factor is kept in AppSettings.Timestamp so a scroll can be turned back into
 * a channel value. Typed text is checked against the channel's Minimum and Maximum on every
 * keystroke, and a 300 ms timer enables Apply from those results and watches
 * AppSettings.IsPlaying.
 */
namespace App.Charting {

	public class RangeEditorForm : System.Windows.Forms.Form {
		private System.Windows.Forms.TrackBar valueTrackBar;
		private System.Windows.Forms.Timer pollTimer;
		private System.Windows.Forms.Button applyButton;
		private System.Windows.Forms.DataGridView parameterGrid;
		private System.ComponentModel.IContainer components = null;
		/// <summary>
		/// One flag per channel index, sized to match the row indices used as AppSettings.ParamRow.
		/// </summary>
		private bool[] invalidRows = new bool[AppSettings.MaxChannels];
		/// <summary>
		/// Set by the first in-range keystroke and never cleared in this form, so after that Apply
		/// depends only on invalidRows.
		/// </summary>
		private bool hasValidEdit = false;

		public RangeEditorForm() {
			InitializeComponent();
		}

		protected override void Dispose(bool disposing) {
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		private void InitializeComponent() {
			components = new System.ComponentModel.Container();
			valueTrackBar = new System.Windows.Forms.TrackBar();
			pollTimer = new System.Windows.Forms.Timer(components);
			applyButton = new System.Windows.Forms.Button();
			parameterGrid = new System.Windows.Forms.DataGridView();
			((System.ComponentModel.ISupportInitialize)(valueTrackBar)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(parameterGrid)).BeginInit();
			this.SuspendLayout();
			valueTrackBar.Location = new System.Drawing.Point(1, 149);
			valueTrackBar.Name = EncodedStringTable.ReadPrefixedString(42851);
			valueTrackBar.Size = new System.Drawing.Size(192, 45);
			valueTrackBar.TabIndex = 11;
			valueTrackBar.Scroll += new System.EventHandler(ValueTrackBar_Scroll);
			applyButton.Location = new System.Drawing.Point(199, 148);
			applyButton.Name = EncodedStringTable.ReadPrefixedString(42878);
			applyButton.Size = new System.Drawing.Size(59, 35);
			applyButton.TabIndex = 13;
			applyButton.Text = EncodedStringTable.ReadPrefixedString(10647);
			applyButton.UseVisualStyleBackColor = true;
			applyButton.Click += new System.EventHandler(ApplyButton_Click);
			parameterGrid.AllowUserToAddRows = false;
			parameterGrid.AllowUserToResizeRows = false;
			parameterGrid.Anchor = ((System.Windows.Forms.AnchorStyles)(((((System
				.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System
				.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right))));
			parameterGrid.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
			parameterGrid.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.DisplayedCells;
			parameterGrid.BackgroundColor = System.Drawing.Color.White;
			parameterGrid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			parameterGrid.Location = new System.Drawing.Point(7, 2);
			parameterGrid.MaximumSize = new System.Drawing.Size(0, 400);
			parameterGrid.Name = EncodedStringTable.ReadPrefixedString(42901);
			parameterGrid.RowHeadersVisible = false;
			parameterGrid.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			parameterGrid.ShowEditingIcon = false;
			parameterGrid.Size = new System.Drawing.Size(249, 140);
			parameterGrid.TabIndex = 14;
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.AutoScroll = true;
			ClientSize = new System.Drawing.Size(269, 201);
			this.Controls.Add(parameterGrid);
			this.Controls.Add(applyButton);
			this.Controls.Add(valueTrackBar);
			this.Font = new System.Drawing.Font(EncodedStringTable.ReadPrefixedString(
				790), 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(
				0)));
			FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
			MaximizeBox = false;
			this.MaximumSize = new System.Drawing.Size(290, 235);
			MinimizeBox = false;
			this.MinimumSize = new System.Drawing.Size(285, 235);
			this.Name = EncodedStringTable.ReadPrefixedString(42928);
			StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = EncodedStringTable.ReadPrefixedString(42975);
			Load += new System.EventHandler(RangeEditorForm_Load);
			((System.ComponentModel.ISupportInitialize)(valueTrackBar)).EndInit();
			((System.ComponentModel.ISupportInitialize)(parameterGrid)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		private void RangeEditorForm_Load(object sender, System.EventArgs e
			) {
			valueTrackBar.Minimum = 0;
			valueTrackBar.Maximum = 1000;
			valueTrackBar.TickFrequency = 100;
			parameterGrid.ColumnCount = 2;
			parameterGrid.Columns[0].HeaderText = EncodedStringTable.ReadPrefixedString(43024);
			parameterGrid.Columns[0].Width = 140;
			parameterGrid.Columns[0].ReadOnly = true;
			parameterGrid.Columns[1].HeaderText = EncodedStringTable.ReadPrefixedString(43033);
			parameterGrid.Columns[1].Width = 120;
			parameterGrid.ColumnHeadersDefaultCellStyle.Font = new System.Drawing.Font(EncodedStringTable.ReadPrefixedString(
				790), System.Convert.ToSingle(9.75), System.Drawing.FontStyle.Bold);
			foreach (System.Windows.Forms.DataGridViewColumn column in parameterGrid.Columns) column.SortMode = System.Windows.Forms.DataGridViewColumnSortMode
				.NotSortable;
			parameterGrid.EditingControlShowing += new System.Windows.Forms.DataGridViewEditingControlShowingEventHandler(
				ParameterGrid_EditingControlShowing);
			parameterGrid.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler
				(ParameterGrid_CellFormatting);
			parameterGrid.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(
				ParameterGrid_CellClick);
			parameterGrid.Font = new System.Drawing.Font(EncodedStringTable.ReadPrefixedString(
				538), System.Convert.ToSingle(9.75), System.Drawing.FontStyle.Regular);
			// Row 0 must be selected before UpdateTrackBar, which reads ChannelStates at ParamRow;
			// its scaled range replaces the 0 to 1000 range set above.
			AppSettings.ParamRow = 0;
			AppSettings.ParamColumn = 0;
			PopulateGrid();
			ClearInvalidFlags();
			UpdateTrackBar();
			// The timer is started only after the grid, the flags and the track bar are set up, so
			// its first tick sees a consistent state.
			pollTimer.Enabled = true;
			pollTimer.Interval = 300;
			pollTimer.Tick += new System.EventHandler(PollTimer_Tick);
		}

		private void PopulateGrid() {
			while (parameterGrid.Rows.Count != 0) parameterGrid.Rows.RemoveAt(0);
			// Channels whose Name is null get no grid row.
			for (int i = 0; i < AppSettings.MaxChannels; i++)if (AppSettings.ChannelStates[i].Name != null) parameterGrid.Rows.Add(AppSettings.ChannelStates[i].Description, AppSettings.ChannelStates[i].Value.Value.ToString());
			parameterGrid.Refresh();
		}
		private bool HasInvalidEntries() {
			for (int i = 0; i < AppSettings.MaxChannels; i++)if (invalidRows[i]) return true;
			return false;
		}
		private void ClearInvalidFlags() {
			for (int i = 0; i < AppSettings.MaxChannels; i++) invalidRows[i] = false;
		}
		private void ParameterGrid_CellClick(object sender, System.Windows.Forms
			.DataGridViewCellEventArgs e) {
			// A click on a column header reports RowIndex -1 and is ignored, so ParamRow never
			// goes negative.
			if (e.RowIndex < 0) return;
			// The clicked row and column are kept in AppSettings.ParamRow and ParamColumn, and the
			// slider, the validation and Apply all act on that row.
			AppSettings.ParamRow = e.RowIndex;
			AppSettings.ParamColumn = e.ColumnIndex;
			UpdateTrackBar();
		}
		private void UpdateTrackBar() {
			double scale = 1;
			int decimals;
			// Finds the smallest power of ten that makes DefaultValue a whole number. For
			// DefaultValue 2.5, scale 1 gives Round(2.5) = 2, which does not match, and scale 10
			// gives 25 / 10 = 2.5, which matches. A channel with Minimum 0 and Maximum 5 then gets
			// a track bar from 0 to 50. If no power matches before the loop ends, the last power
			// tried is used.
			for (decimals = 0; decimals < AppSettings.MaxChannels; decimals++) {
				scale = System.Math.Pow(10.0, decimals);
				if (AppSettings.ChannelStates[AppSettings.ParamRow].
					DefaultValue == System.Math.Round(AppSettings.ChannelStates[AppSettings.ParamRow].
					DefaultValue * scale) / scale) break;
			}
			valueTrackBar.Minimum = System.Convert.ToInt32(AppSettings.ChannelStates[AppSettings.ParamRow].
				Minimum * scale);
			valueTrackBar.Maximum = System.Convert.ToInt32(AppSettings.ChannelStates[AppSettings.ParamRow].
				Maximum * scale);
			valueTrackBar.Value = System.Convert.ToInt32(AppSettings.ChannelStates[AppSettings.ParamRow].
				GetValue() * scale);
			// ValueTrackBar_Scroll divides the integer track bar position by this stored scale.
			AppSettings.Timestamp = scale;
		}
		private void ParameterGrid_EditingControlShowing(object sender, System.Windows.Forms
			.DataGridViewEditingControlShowingEventArgs e) {
			System.Windows.Forms.TextBox textBox = e.Control as System.Windows.Forms.TextBox;
			if (textBox != null) {
				textBox.TextChanged += new System.EventHandler(EditingTextBox_TextChanged);
			}
		}
		private void EditingTextBox_TextChanged(object sender, System.EventArgs 
			e) {
			System.Windows.Forms.TextBox textBox = sender as System.Windows.Forms.TextBox;
			textBox.BackColor = System.Drawing.Color.White;
			string text = textBox.Text;
			// A failed check turns the text red and flags the row, which keeps Apply disabled
			// until the same row is made valid again.
			if (!ValidateCell(AppSettings.ParamRow, text)) {
				textBox.ForeColor = System.Drawing.Color.Red;
				invalidRows[AppSettings.ParamRow] = true;
				parameterGrid.Rows[AppSettings.ParamRow].Cells[AppSettings
				.ParamColumn].Style = new System.Windows.Forms.DataGridViewCellStyle {
					ForeColor = System.Drawing.Color.Red, BackColor = System.Drawing.Color.White
				}
				;
			} else {
				textBox.ForeColor = System.Drawing.Color.Green;
				invalidRows[AppSettings.ParamRow] = false;
				hasValidEdit = true;
			}
		}
		private bool ValidateCell(int row, string text
			) {
			bool valid = false;
			valid = IsInRange(text, row);
			if (!valid) {
				parameterGrid.Rows[row].Cells[1].Style = new System.Windows.Forms.DataGridViewCellStyle {
					ForeColor = System.Drawing.Color.Red, BackColor = System.Drawing.Color.White
				}
				;
			} else {
				parameterGrid.Rows[row].Cells[1].Style = new System.Windows.Forms.DataGridViewCellStyle {
					ForeColor = System.Drawing.Color.Green, BackColor = System.Drawing.Color.White
				}
				;
			}
			return valid;
		}
		private bool IsInRange(string text, int row
			) {
			double value;
			try {
				// Any text that does not convert, including empty or non-numeric text, counts as
				// out of range. Both limits are inclusive, so a value equal to Minimum or Maximum
				// passes.
				value = System.Convert.ToDouble(text);
			}
			catch {
				return false;
			}
			if ((value < AppSettings.ChannelStates[row].Minimum || value
				 > AppSettings.ChannelStates[row].Maximum)) return false;
			else return true;
		}
		private void ParameterGrid_CellFormatting(object sender, System.Windows.Forms
			.DataGridViewCellFormattingEventArgs e) {
			// The background is forced to white on every paint, so only the red or green text
			// colour marks a cell's state.
			e.CellStyle.BackColor = System.Drawing.Color.White;
		}
		private void PollTimer_Tick(object sender, System.EventArgs 
			e) {
			// Apply is enabled only when no row is flagged and at least one valid edit has
			// happened since the form loaded.
			if (!HasInvalidEntries() && hasValidEdit) applyButton.Enabled = true;
			else applyButton.Enabled = false;
			if (AppSettings.IsPlaying) {
				// The timer is paused while the modal question is open; otherwise later ticks
				// would open more boxes. Yes sets IsStopping, and No clears IsPlaying, which ends
				// the prompt.
				pollTimer.Enabled = false;
				System.Windows.Forms.DialogResult result = System.Windows.Forms.MessageBox.Show(this, EncodedStringTable.ReadPrefixedString(
					43044), AppSettings.TitleText, System.Windows.Forms.MessageBoxButtons.YesNo,
					System.Windows.Forms.MessageBoxIcon.Question);
				if (result == System.Windows.Forms.DialogResult.Yes) AppSettings.IsStopping = true;
				else AppSettings.IsPlaying = false;
				pollTimer.Enabled = true;
			}
		}
		private void ValueTrackBar_Scroll(object sender, System.EventArgs e
			) {
			AppSettings.ChannelStates[AppSettings.ParamRow].SetValue(
				valueTrackBar.Value / AppSettings.Timestamp);
			parameterGrid.Rows[AppSettings.ParamRow].Cells[1].Value = AppSettings
				.ChannelStates[AppSettings.ParamRow].Value.Value;
			AppSettings.IsCapturing = true;
		}
		private void ApplyButton_Click(object sender, System.EventArgs e
			) {
			// The ref local makes SetValue act on the array element itself, not on a copy.
			ref FormulaParser.RangedParameter parameter = ref AppSettings.ChannelStates[AppSettings
				.ParamRow];
			parameter.SetValue(System.Convert.ToDouble(parameterGrid.Rows[AppSettings.ParamRow
			].Cells[1].Value));
			AppSettings.IsCapturing = true;
		}
	}
}
