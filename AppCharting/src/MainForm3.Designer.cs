namespace App.Charting
{
	public partial class MainForm3
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof( MainForm3 ));
			System.Windows.Forms.DataVisualization.Charting.ChartArea chartArea1 = new System.Windows.Forms.DataVisualization.Charting.ChartArea();
			System.Windows.Forms.DataVisualization.Charting.Series series1 = new System.Windows.Forms.DataVisualization.Charting.Series();
			System.Windows.Forms.DataVisualization.Charting.Series series2 = new System.Windows.Forms.DataVisualization.Charting.Series();
			System.Windows.Forms.DataVisualization.Charting.Series series3 = new System.Windows.Forms.DataVisualization.Charting.Series();
			System.Windows.Forms.DataVisualization.Charting.Series series4 = new System.Windows.Forms.DataVisualization.Charting.Series();
			System.Windows.Forms.DataVisualization.Charting.Series series5 = new System.Windows.Forms.DataVisualization.Charting.Series();
			System.Windows.Forms.DataVisualization.Charting.Series series6 = new System.Windows.Forms.DataVisualization.Charting.Series();
			System.Windows.Forms.DataVisualization.Charting.Series series7 = new System.Windows.Forms.DataVisualization.Charting.Series();
			System.Windows.Forms.DataVisualization.Charting.Series series8 = new System.Windows.Forms.DataVisualization.Charting.Series();
			System.Windows.Forms.DataVisualization.Charting.ChartArea chartArea2 = new System.Windows.Forms.DataVisualization.Charting.ChartArea();
			System.Windows.Forms.DataVisualization.Charting.Series series9 = new System.Windows.Forms.DataVisualization.Charting.Series();
			System.Windows.Forms.DataVisualization.Charting.Series series10 = new System.Windows.Forms.DataVisualization.Charting.Series();
			System.Windows.Forms.DataVisualization.Charting.Series series11 = new System.Windows.Forms.DataVisualization.Charting.Series();
			System.Windows.Forms.DataVisualization.Charting.Series series12 = new System.Windows.Forms.DataVisualization.Charting.Series();
			System.Windows.Forms.DataVisualization.Charting.Series series13 = new System.Windows.Forms.DataVisualization.Charting.Series();
			System.Windows.Forms.DataVisualization.Charting.Series series14 = new System.Windows.Forms.DataVisualization.Charting.Series();
			System.Windows.Forms.DataVisualization.Charting.Series series15 = new System.Windows.Forms.DataVisualization.Charting.Series();
			System.Windows.Forms.DataVisualization.Charting.Series series16 = new System.Windows.Forms.DataVisualization.Charting.Series();
			System.Windows.Forms.DataVisualization.Charting.Series series17 = new System.Windows.Forms.DataVisualization.Charting.Series();
			this.outerSplitContainer = new System.Windows.Forms.SplitContainer();
			this.rightPanelFlowPanel = new System.Windows.Forms.FlowLayoutPanel();
			this.signalsOriginalGr = new System.Windows.Forms.GroupBox();
			this.signalSamplingFreqValueLbl = new System.Windows.Forms.Label();
			this.signalSamplingFreqLbl = new System.Windows.Forms.Label();
			this.openSignalBt = new System.Windows.Forms.Button();
			this.saveSignalBt = new System.Windows.Forms.Button();
			this.OutputPathBox = new System.Windows.Forms.TextBox();
			this.InputPathBox = new System.Windows.Forms.TextBox();
			this.signalDurationLbl = new System.Windows.Forms.Label();
			this.signalsGr = new System.Windows.Forms.FlowLayoutPanel();
			this.signalsProcessingGr = new System.Windows.Forms.GroupBox();
			this.AxisCombo = new System.Windows.Forms.ComboBox();
			this.ModeThreeRadio = new System.Windows.Forms.RadioButton();
			this.signalWindowLenLbl = new System.Windows.Forms.Label();
			this.ModeTwoRadio = new System.Windows.Forms.RadioButton();
			this.SeriesOneCheck = new System.Windows.Forms.CheckBox();
			this.ModeOneRadio = new System.Windows.Forms.RadioButton();
			this.ModeEnableCheck = new System.Windows.Forms.CheckBox();
			this.legendPanel = new System.Windows.Forms.FlowLayoutPanel();
			this.displayOptionsGroup = new System.Windows.Forms.GroupBox();
			this.signalLenValueLbl = new System.Windows.Forms.Label();
			this.ModeLabel = new System.Windows.Forms.Label();
			this.infoValueLbl = new System.Windows.Forms.Label();
			this.LockToggleTwo = new System.Windows.Forms.CheckBox();
			this.resetRightZoomingBt = new System.Windows.Forms.Button();
			this.signalValueLbl = new System.Windows.Forms.Label();
			this.secondCombo = new System.Windows.Forms.ComboBox();
			this.okPicture = new System.Windows.Forms.PictureBox();
			this.signalNameLbl = new System.Windows.Forms.Label();
			this.resultLabel = new System.Windows.Forms.Label();
			this.signalPowerDbLbl = new System.Windows.Forms.Label();
			this.signalSegmentLenLb = new System.Windows.Forms.Label();
			this.manualRadio = new System.Windows.Forms.RadioButton();
			this.LockToggleOne = new System.Windows.Forms.CheckBox();
			this.LockToggleThree = new System.Windows.Forms.CheckBox();
			this.alertPicture = new System.Windows.Forms.PictureBox();
			this.autoRadio = new System.Windows.Forms.RadioButton();
			this.firstCombo = new System.Windows.Forms.ComboBox();
			this.inputCombo = new System.Windows.Forms.ComboBox();
			this.nextButton = new System.Windows.Forms.Button();
			this.controlPanel = new System.Windows.Forms.FlowLayoutPanel();
			this.chartOptionsGroup = new System.Windows.Forms.GroupBox();
			this.invalidIcon = new System.Windows.Forms.PictureBox();
			this.validIcon = new System.Windows.Forms.PictureBox();
			this.unitComboBox = new System.Windows.Forms.ComboBox();
			this.valueCombo = new System.Windows.Forms.ComboBox();
			this.applyButton = new System.Windows.Forms.Button();
			this.chart = new System.Windows.Forms.DataVisualization.Charting.Chart();
			this.innerSplitContainer = new System.Windows.Forms.SplitContainer();
			this.mainTabs = new System.Windows.Forms.TabControl();
			this.displayTabPage = new System.Windows.Forms.TabPage();
			this.firstTextBox = new System.Windows.Forms.TextBox();
			this.statusLabelB = new System.Windows.Forms.Label();
			this.applyButton3 = new System.Windows.Forms.Button();
			this.statusLabelA = new System.Windows.Forms.Label();
			this.checkBoxComplex = new System.Windows.Forms.CheckBox();
			this.FirstGrid = new System.Windows.Forms.DataGridView();
			this.noLimitCheck = new System.Windows.Forms.CheckBox();
			this.zeroCrossingsThLo = new System.Windows.Forms.Label();
			this.displayPointsLbl = new System.Windows.Forms.Label();
			this.filterTypeCombo = new System.Windows.Forms.ComboBox();
			this.displayColumnLbl = new System.Windows.Forms.Label();
			this.typeCombo = new System.Windows.Forms.ComboBox();
			this.analyzerTabPage = new System.Windows.Forms.TabPage();
			this.valueLabel = new System.Windows.Forms.Label();
			this.numericWindowSize = new System.Windows.Forms.NumericUpDown();
			this.saveButton = new System.Windows.Forms.Button();
			this.ValueBox = new System.Windows.Forms.TextBox();
			this.analyzerPointsLbl = new System.Windows.Forms.Label();
			this.ChannelSelector = new System.Windows.Forms.ComboBox();
			this.analyzerColumnLbl = new System.Windows.Forms.Label();
			this.kindCombo = new System.Windows.Forms.ComboBox();
			this.autoUpdateCheck = new System.Windows.Forms.CheckBox();
			this.analyzerThresholdLbl = new System.Windows.Forms.Label();
			this.DataGrid = new System.Windows.Forms.DataGridView();
			this.plotTab = new System.Windows.Forms.TabPage();
			this.LockCheckBox = new System.Windows.Forms.CheckBox();
			this.choiceLabel = new System.Windows.Forms.Label();
			this.PointCountCombo = new System.Windows.Forms.ComboBox();
			this.MenuButton = new System.Windows.Forms.Button();
			this.EndUpDown = new System.Windows.Forms.NumericUpDown();
			this.RealInput = new System.Windows.Forms.NumericUpDown();
			this.applyButton2 = new System.Windows.Forms.Button();
			this.EnableOptionCheckBox = new System.Windows.Forms.CheckBox();
			this.sizeLabel = new System.Windows.Forms.Label();
			this.StartButton = new System.Windows.Forms.Button();
			this.ChainCheck = new System.Windows.Forms.CheckBox();
			this.spaceLabel = new System.Windows.Forms.Label();
			this.pathLabel = new System.Windows.Forms.Label();
			this.EnableCheck = new System.Windows.Forms.CheckBox();
			this.FirstModeCheck = new System.Windows.Forms.CheckBox();
			this.SecondModeCheck = new System.Windows.Forms.CheckBox();
			this.OptionsGroupBox = new System.Windows.Forms.GroupBox();
			this.RangeEndInput = new System.Windows.Forms.NumericUpDown();
			this.LowerLimitUpDown = new System.Windows.Forms.NumericUpDown();
			this.titleLabel = new System.Windows.Forms.Label();
			this.spectrumPsdLb = new System.Windows.Forms.Label();
			this.unitLabel = new System.Windows.Forms.Label();
			this.ResultLabel = new System.Windows.Forms.Label();
			this.InputCombo = new System.Windows.Forms.ComboBox();
			this.tabDataTabPage = new System.Windows.Forms.TabPage();
			this.OverlayCheckBox = new System.Windows.Forms.CheckBox();
			this.OptionsGroup = new System.Windows.Forms.GroupBox();
			this.statusBox = new System.Windows.Forms.TextBox();
			this.sourceLbl = new System.Windows.Forms.Label();
			this.maxUnitLbl = new System.Windows.Forms.Label();
			this.minUnitLbl = new System.Windows.Forms.Label();
			this.MaxValueInput = new System.Windows.Forms.NumericUpDown();
			this.MinValueInput = new System.Windows.Forms.NumericUpDown();
			this.SourceSelector = new System.Windows.Forms.ComboBox();
			this.maxValueLbl = new System.Windows.Forms.Label();
			this.minValueLbl = new System.Windows.Forms.Label();
			this.RunButton = new System.Windows.Forms.Button();
			this.chartTypeLbl = new System.Windows.Forms.Label();
			this.ChartTypeSelector = new System.Windows.Forms.ComboBox();
			this.plotChart = new System.Windows.Forms.DataVisualization.Charting.Chart();
			this.gridColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.gridColumn2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.gridColumn3 = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.mainToolbar = new System.Windows.Forms.ToolStrip();
			this.signalMenuToolStripButton = new System.Windows.Forms.ToolStripSplitButton();
			this.recentItem1 = new System.Windows.Forms.ToolStripMenuItem();
			this.recentItem2 = new System.Windows.Forms.ToolStripMenuItem();
			this.recentItem3 = new System.Windows.Forms.ToolStripMenuItem();
			this.recentItem4 = new System.Windows.Forms.ToolStripMenuItem();
			this.saveSplitButton = new System.Windows.Forms.ToolStripSplitButton();
			this.rightViewMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.signalZoomingAxisOptionsTsdb = new System.Windows.Forms.ToolStripDropDownButton();
			this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
			this.toolStripSeparator7 = new System.Windows.Forms.ToolStripSeparator();
			this.highlightOptionsTsdb = new System.Windows.Forms.ToolStripDropDownButton();
			this.toolStripSeparator8 = new System.Windows.Forms.ToolStripSeparator();
			this.loadSplitButton = new System.Windows.Forms.ToolStripSplitButton();
			this.viewMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.summaryMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.spectrumMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.histogramMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.zeroCrossingMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.viewFifthMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.viewSixthMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.clearMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.clearSummaryMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.clearSpectrumMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.clearHistogramMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.clearZeroCrossingMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.clearFifthMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.clearSixthMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator9 = new System.Windows.Forms.ToolStripSeparator();
			this.dragToggle = new System.Windows.Forms.ToolStripButton();
			this.ModeDropDown = new System.Windows.Forms.ToolStripDropDownButton();
			this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
			this.menuDropDown = new System.Windows.Forms.ToolStripDropDownButton();
			this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
			this.signalViewCtrlSeparator = new System.Windows.Forms.ToolStripSeparator();
			this.detailsToolStripButton = new System.Windows.Forms.ToolStripButton();
			this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
			this.fullscreenSignalChartToolStripButton = new System.Windows.Forms.ToolStripButton();
			this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
			this.saveSignalChartToolStripButton = new System.Windows.Forms.ToolStripDropDownButton();
			this.copyImageToClipboardToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.signalSaveChartImageMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
			this.signalReportsSaveImageMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.statusStrip = new System.Windows.Forms.StatusStrip();
			this.StatusLabel = new System.Windows.Forms.ToolStripStatusLabel();
			this.statusLabel = new System.Windows.Forms.ToolStripStatusLabel();
			this.dataGridViewImageColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.dataGridViewImageColumn2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.dataGridViewImageColumn3 = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.ActionMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.unlockSignalOnTimeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.exportParentMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.ExportMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.exportSecondMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.actionMenuSeparator = new System.Windows.Forms.ToolStripSeparator();
			this.openReportMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.RowMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.rowMenuSeparator = new System.Windows.Forms.ToolStripSeparator();
			this.RowMenuItemOne = new System.Windows.Forms.ToolStripMenuItem();
			this.RowMenuItemTwo = new System.Windows.Forms.ToolStripMenuItem();
			this.SaveDialog = new System.Windows.Forms.SaveFileDialog();
			this.fileDialog = new System.Windows.Forms.OpenFileDialog();
			this.pollTimer = new System.Windows.Forms.Timer(this.components);
			this.FolderDialog = new System.Windows.Forms.FolderBrowserDialog();
			this.analyzerChartContextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
			((System.ComponentModel.ISupportInitialize)(this.outerSplitContainer)).BeginInit();
			this.outerSplitContainer.Panel1.SuspendLayout();
			this.outerSplitContainer.Panel2.SuspendLayout();
			this.outerSplitContainer.SuspendLayout();
			this.rightPanelFlowPanel.SuspendLayout();
			this.signalsOriginalGr.SuspendLayout();
			this.signalsGr.SuspendLayout();
			this.signalsProcessingGr.SuspendLayout();
			this.legendPanel.SuspendLayout();
			this.displayOptionsGroup.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.okPicture)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.alertPicture)).BeginInit();
			this.controlPanel.SuspendLayout();
			this.chartOptionsGroup.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.invalidIcon)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.validIcon)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.chart)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.innerSplitContainer)).BeginInit();
			this.innerSplitContainer.Panel1.SuspendLayout();
			this.innerSplitContainer.Panel2.SuspendLayout();
			this.innerSplitContainer.SuspendLayout();
			this.mainTabs.SuspendLayout();
			this.displayTabPage.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.FirstGrid)).BeginInit();
			this.analyzerTabPage.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.numericWindowSize)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.DataGrid)).BeginInit();
			this.plotTab.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.EndUpDown)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.RealInput)).BeginInit();
			this.OptionsGroupBox.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.RangeEndInput)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.LowerLimitUpDown)).BeginInit();
			this.tabDataTabPage.SuspendLayout();
			this.OptionsGroup.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.MaxValueInput)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.MinValueInput)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.plotChart)).BeginInit();
			this.mainToolbar.SuspendLayout();
			this.statusStrip.SuspendLayout();
			this.ActionMenu.SuspendLayout();
			this.RowMenu.SuspendLayout();
			this.SuspendLayout();
			//
			// outerSplitContainer
			//
			this.outerSplitContainer.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.outerSplitContainer.Dock = System.Windows.Forms.DockStyle.Fill;
			this.outerSplitContainer.Location = new System.Drawing.Point(0, 32);
			this.outerSplitContainer.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
			this.outerSplitContainer.MinimumSize = new System.Drawing.Size(267, 246);
			this.outerSplitContainer.Name = "splitContainer";
			//
			// outerSplitContainer.Panel1
			//
			this.outerSplitContainer.Panel1.Controls.Add(this.rightPanelFlowPanel);
			this.outerSplitContainer.Panel1.Controls.Add(this.signalsGr);
			this.outerSplitContainer.Panel1.Controls.Add(this.legendPanel);
			this.outerSplitContainer.Panel1.Controls.Add(this.controlPanel);
			this.outerSplitContainer.Panel1.Controls.Add(this.chart);
			this.outerSplitContainer.Panel1MinSize = 400;
			//
			// outerSplitContainer.Panel2
			//
			this.outerSplitContainer.Panel2.Controls.Add(this.innerSplitContainer);
			this.outerSplitContainer.Panel2MinSize = 350;
			this.outerSplitContainer.Size = new System.Drawing.Size(977, 658);
			this.outerSplitContainer.SplitterDistance = 600;
			this.outerSplitContainer.SplitterWidth = 7;
			this.outerSplitContainer.TabIndex = 0;
			this.outerSplitContainer.SplitterMoving += new System.Windows.Forms.SplitterCancelEventHandler( this.OnSplitterMoving );
			this.outerSplitContainer.SplitterMoved += new System.Windows.Forms.SplitterEventHandler( this.OnSplitterMoved );
			//
			// rightPanelFlowPanel
			//
			this.rightPanelFlowPanel.Controls.Add(this.signalsOriginalGr);
			this.rightPanelFlowPanel.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.5F);
			this.rightPanelFlowPanel.Location = new System.Drawing.Point(114, 379);
			this.rightPanelFlowPanel.Name = "rightPanelFlowPanel";
			this.rightPanelFlowPanel.Size = new System.Drawing.Size(230, 154);
			this.rightPanelFlowPanel.TabIndex = 17;
			//
			// signalsOriginalGr
			//
			this.signalsOriginalGr.Controls.Add(this.signalSamplingFreqValueLbl);
			this.signalsOriginalGr.Controls.Add(this.signalSamplingFreqLbl);
			this.signalsOriginalGr.Controls.Add(this.openSignalBt);
			this.signalsOriginalGr.Controls.Add(this.saveSignalBt);
			this.signalsOriginalGr.Controls.Add(this.OutputPathBox);
			this.signalsOriginalGr.Controls.Add(this.InputPathBox);
			this.signalsOriginalGr.Controls.Add(this.signalDurationLbl);
			this.signalsOriginalGr.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.5F);
			this.signalsOriginalGr.Location = new System.Drawing.Point(3, 3);
			this.signalsOriginalGr.Name = "signalsOriginalGr";
			this.signalsOriginalGr.Size = new System.Drawing.Size(227, 144);
			this.signalsOriginalGr.TabIndex = 16;
			this.signalsOriginalGr.TabStop = false;
			//
			// signalSamplingFreqValueLbl
			//
			this.signalSamplingFreqValueLbl.AutoSize = true;
			this.signalSamplingFreqValueLbl.Location = new System.Drawing.Point(9, 28);
			this.signalSamplingFreqValueLbl.Name = "signalSamplingFreqValueLbl";
			this.signalSamplingFreqValueLbl.Size = new System.Drawing.Size(81, 19);
			this.signalSamplingFreqValueLbl.TabIndex = 19;
			this.signalSamplingFreqValueLbl.Text = "44100 [Hz]";
			//
			// signalSamplingFreqLbl
			//
			this.signalSamplingFreqLbl.AutoSize = true;
			this.signalSamplingFreqLbl.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.5F);
			this.signalSamplingFreqLbl.Location = new System.Drawing.Point(9, 85);
			this.signalSamplingFreqLbl.Name = "signalSamplingFreqLbl";
			this.signalSamplingFreqLbl.Size = new System.Drawing.Size(73, 19);
			this.signalSamplingFreqLbl.TabIndex = 18;
			this.signalSamplingFreqLbl.Text = "f̄t [kHz] :";
			//
			// openSignalBt
			//
			this.openSignalBt.Location = new System.Drawing.Point(191, 108);
			this.openSignalBt.Name = "openSignalBt";
			this.openSignalBt.Size = new System.Drawing.Size(26, 25);
			this.openSignalBt.TabIndex = 17;
			this.openSignalBt.Text = "...";
			this.openSignalBt.UseVisualStyleBackColor = true;
			this.openSignalBt.Click += new System.EventHandler(this.OnBrowseOutputClicked);
			//
			// saveSignalBt
			//
			this.saveSignalBt.Location = new System.Drawing.Point(191, 50);
			this.saveSignalBt.Name = "saveSignalBt";
			this.saveSignalBt.Size = new System.Drawing.Size(26, 26);
			this.saveSignalBt.TabIndex = 16;
			this.saveSignalBt.Text = "...";
			this.saveSignalBt.TextAlign = System.Drawing.ContentAlignment.TopLeft;
			this.saveSignalBt.TextImageRelation = System.Windows.Forms.TextImageRelation.TextAboveImage;
			this.saveSignalBt.UseVisualStyleBackColor = true;
			this.saveSignalBt.Click += new System.EventHandler(this.OnBrowseInputClicked);
			//
			// OutputPathBox
			//
			this.OutputPathBox.Location = new System.Drawing.Point(9, 107);
			this.OutputPathBox.Name = "signalDurationTextBox";
			this.OutputPathBox.Size = new System.Drawing.Size(175, 26);
			this.OutputPathBox.TabIndex = 15;
			//
			// InputPathBox
			//
			this.InputPathBox.Location = new System.Drawing.Point(9, 50);
			this.InputPathBox.Name = "signalNameTextBox";
			this.InputPathBox.Size = new System.Drawing.Size(175, 26);
			this.InputPathBox.TabIndex = 14;
			//
			// signalDurationLbl
			//
			this.signalDurationLbl.AutoSize = true;
			this.signalDurationLbl.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.signalDurationLbl.Location = new System.Drawing.Point(6, 0);
			this.signalDurationLbl.Name = "signalDurationLbl";
			this.signalDurationLbl.Size = new System.Drawing.Size(138, 20);
			this.signalDurationLbl.TabIndex = 13;
			this.signalDurationLbl.Text = "Dźwięk oryginalny";
			//
			// signalsGr
			//
			this.signalsGr.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.signalsGr.Controls.Add(this.signalsProcessingGr);
			this.signalsGr.Location = new System.Drawing.Point(383, 171);
			this.signalsGr.Name = "signalsGr";
			this.signalsGr.Size = new System.Drawing.Size(176, 184);
			this.signalsGr.TabIndex = 15;
			//
			// signalsProcessingGr
			//
			this.signalsProcessingGr.Controls.Add(this.AxisCombo);
			this.signalsProcessingGr.Controls.Add(this.ModeThreeRadio);
			this.signalsProcessingGr.Controls.Add(this.signalWindowLenLbl);
			this.signalsProcessingGr.Controls.Add(this.ModeTwoRadio);
			this.signalsProcessingGr.Controls.Add(this.SeriesOneCheck);
			this.signalsProcessingGr.Controls.Add(this.ModeOneRadio);
			this.signalsProcessingGr.Controls.Add(this.ModeEnableCheck);
			this.signalsProcessingGr.Location = new System.Drawing.Point(3, 3);
			this.signalsProcessingGr.Name = "signalsProcessingGr";
			this.signalsProcessingGr.Size = new System.Drawing.Size(163, 170);
			this.signalsProcessingGr.TabIndex = 0;
			this.signalsProcessingGr.TabStop = false;
			//
			// AxisCombo
			//
			this.AxisCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.AxisCombo.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.AxisCombo.IntegralHeight = false;
			this.AxisCombo.ItemHeight = 19;
			this.AxisCombo.Location = new System.Drawing.Point(96, 76);
			this.AxisCombo.Name = "signalURelationCb";
			this.AxisCombo.Size = new System.Drawing.Size(47, 27);
			this.AxisCombo.TabIndex = 14;
			this.AxisCombo.SelectedIndexChanged += new System.EventHandler(this.OnSourceSelectionChanged);
			//
			// ModeThreeRadio
			//
			this.ModeThreeRadio.AutoSize = true;
			this.ModeThreeRadio.Location = new System.Drawing.Point(25, 137);
			this.ModeThreeRadio.Name = "signalUDerivativeRb";
			this.ModeThreeRadio.Size = new System.Drawing.Size(102, 23);
			this.ModeThreeRadio.TabIndex = 7;
			this.ModeThreeRadio.TabStop = true;
			this.ModeThreeRadio.Text = "Pochodna U";
			this.ModeThreeRadio.UseVisualStyleBackColor = true;
			this.ModeThreeRadio.CheckedChanged += new System.EventHandler(this.OnModeThreeChecked);
			//
			// signalWindowLenLbl
			//
			this.signalWindowLenLbl.AutoSize = true;
			this.signalWindowLenLbl.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.signalWindowLenLbl.Location = new System.Drawing.Point(6, 0);
			this.signalWindowLenLbl.Name = "signalWindowLenLbl";
			this.signalWindowLenLbl.Size = new System.Drawing.Size(113, 20);
			this.signalWindowLenLbl.TabIndex = 13;
			this.signalWindowLenLbl.Text = "Przetwarzanie";
			//
			// ModeTwoRadio
			//
			this.ModeTwoRadio.AutoSize = true;
			this.ModeTwoRadio.Location = new System.Drawing.Point(25, 111);
			this.ModeTwoRadio.Name = "signalURelationRb";
			this.ModeTwoRadio.Size = new System.Drawing.Size(99, 23);
			this.ModeTwoRadio.TabIndex = 6;
			this.ModeTwoRadio.TabStop = true;
			this.ModeTwoRadio.Text = "Stosunek U";
			this.ModeTwoRadio.UseVisualStyleBackColor = true;
			this.ModeTwoRadio.CheckedChanged += new System.EventHandler(this.OnModeTwoChecked);
			//
			// SeriesOneCheck
			//
			this.SeriesOneCheck.AutoSize = true;
			this.SeriesOneCheck.Location = new System.Drawing.Point(7, 25);
			this.SeriesOneCheck.Name = "signalUseFilterCb";
			this.SeriesOneCheck.Size = new System.Drawing.Size(121, 23);
			this.SeriesOneCheck.TabIndex = 3;
			this.SeriesOneCheck.Text = "Użyj filtracji";
			this.SeriesOneCheck.UseVisualStyleBackColor = true;
			this.SeriesOneCheck.CheckedChanged += new System.EventHandler(this.OnSeriesOneCheckChanged);
			//
			// ModeOneRadio
			//
			this.ModeOneRadio.AutoSize = true;
			this.ModeOneRadio.Location = new System.Drawing.Point(25, 80);
			this.ModeOneRadio.Name = "signalUIRb";
			this.ModeOneRadio.Size = new System.Drawing.Size(63, 23);
			this.ModeOneRadio.TabIndex = 5;
			this.ModeOneRadio.TabStop = true;
			this.ModeOneRadio.Text = "U / I";
			this.ModeOneRadio.UseVisualStyleBackColor = true;
			this.ModeOneRadio.CheckedChanged += new System.EventHandler(this.OnModeOneChecked);
			//
			// ModeEnableCheck
			//
			this.ModeEnableCheck.AutoSize = true;
			this.ModeEnableCheck.Location = new System.Drawing.Point(7, 52);
			this.ModeEnableCheck.Name = EncodedStringTable.ReadPrefixedString(20437);
			this.ModeEnableCheck.Size = new System.Drawing.Size(60, 23);
			this.ModeEnableCheck.TabIndex = 2;
			this.ModeEnableCheck.Text = EncodedStringTable.ReadPrefixedString(20472);
			this.ModeEnableCheck.UseVisualStyleBackColor = true;
			this.ModeEnableCheck.CheckedChanged += new System.EventHandler(this.OnModeEnableChanged);
			//
			// legendPanel
			//
			this.legendPanel.Controls.Add(this.displayOptionsGroup);
			this.legendPanel.Location = new System.Drawing.Point(124, 12);
			this.legendPanel.Margin = new System.Windows.Forms.Padding(3, 3, 0, 3);
			this.legendPanel.Name = "signalsRightGr";
			this.legendPanel.Size = new System.Drawing.Size(233, 343);
			this.legendPanel.TabIndex = 3;
			//
			// displayOptionsGroup
			//
			this.displayOptionsGroup.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.displayOptionsGroup.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
			this.displayOptionsGroup.Controls.Add(this.signalLenValueLbl);
			this.displayOptionsGroup.Controls.Add(this.ModeLabel);
			this.displayOptionsGroup.Controls.Add(this.infoValueLbl);
			this.displayOptionsGroup.Controls.Add(this.LockToggleTwo);
			this.displayOptionsGroup.Controls.Add(this.resetRightZoomingBt);
			this.displayOptionsGroup.Controls.Add(this.signalValueLbl);
			this.displayOptionsGroup.Controls.Add(this.secondCombo);
			this.displayOptionsGroup.Controls.Add(this.okPicture);
			this.displayOptionsGroup.Controls.Add(this.signalNameLbl);
			this.displayOptionsGroup.Controls.Add(this.resultLabel);
			this.displayOptionsGroup.Controls.Add(this.signalPowerDbLbl);
			this.displayOptionsGroup.Controls.Add(this.signalSegmentLenLb);
			this.displayOptionsGroup.Controls.Add(this.manualRadio);
			this.displayOptionsGroup.Controls.Add(this.LockToggleOne);
			this.displayOptionsGroup.Controls.Add(this.LockToggleThree);
			this.displayOptionsGroup.Controls.Add(this.alertPicture);
			this.displayOptionsGroup.Controls.Add(this.autoRadio);
			this.displayOptionsGroup.Controls.Add(this.firstCombo);
			this.displayOptionsGroup.Controls.Add(this.inputCombo);
			this.displayOptionsGroup.Controls.Add(this.nextButton);
			this.displayOptionsGroup.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.displayOptionsGroup.Location = new System.Drawing.Point(3, 3);
			this.displayOptionsGroup.Name = "signalsInfoGr";
			this.displayOptionsGroup.Size = new System.Drawing.Size(230, 329);
			this.displayOptionsGroup.TabIndex = 4;
			this.displayOptionsGroup.TabStop = false;
			//
			// signalLenValueLbl
			//
			this.signalLenValueLbl.AutoSize = true;
			this.signalLenValueLbl.Location = new System.Drawing.Point(34, 95);
			this.signalLenValueLbl.Name = "signalLenValueLbl";
			this.signalLenValueLbl.Size = new System.Drawing.Size(98, 19);
			this.signalLenValueLbl.TabIndex = 20;
			this.signalLenValueLbl.Text = "137000 próbek";
			//
			// ModeLabel
			//
			this.ModeLabel.AutoSize = true;
			this.ModeLabel.Location = new System.Drawing.Point(34, 63);
			this.ModeLabel.Name = "unlockSignalRightCb";
			this.ModeLabel.Size = new System.Drawing.Size(81, 19);
			this.ModeLabel.TabIndex = 19;
			this.ModeLabel.Text = "Stosunek U";
			//
			// infoValueLbl
			//
			this.infoValueLbl.AutoSize = true;
			this.infoValueLbl.Location = new System.Drawing.Point(34, 34);
			this.infoValueLbl.Name = EncodedStringTable.ReadPrefixedString(20575);
			this.infoValueLbl.Size = new System.Drawing.Size(76, 19);
			this.infoValueLbl.TabIndex = 18;
			this.infoValueLbl.Text = EncodedStringTable.ReadPrefixedString(9925);
			//
			// LockToggleTwo
			//
			this.LockToggleTwo.Appearance = System.Windows.Forms.Appearance.Button;
			this.LockToggleTwo.AutoSize = true;
			this.LockToggleTwo.Image = ((System.Drawing.Image)(ImageResources.bluelock));
			this.LockToggleTwo.Location = new System.Drawing.Point(6, 61);
			this.LockToggleTwo.Name = "signalFilterCb";
			this.LockToggleTwo.Size = new System.Drawing.Size(22, 22);
			this.LockToggleTwo.TabIndex = 17;
			this.LockToggleTwo.UseVisualStyleBackColor = true;
			this.LockToggleTwo.CheckedChanged += new System.EventHandler(this.UpdateLockImageTwo);
			//
			// resetRightZoomingBt
			//
			this.resetRightZoomingBt.AutoSize = true;
			this.resetRightZoomingBt.Image = ((System.Drawing.Image)(ImageResources.resetzoom));
			this.resetRightZoomingBt.Location = new System.Drawing.Point(162, 33);
			this.resetRightZoomingBt.Name = "resetRightZoomingBt";
			this.resetRightZoomingBt.Size = new System.Drawing.Size(60, 50);
			this.resetRightZoomingBt.TabIndex = 16;
			this.resetRightZoomingBt.UseVisualStyleBackColor = true;
			this.resetRightZoomingBt.Click += new System.EventHandler(this.OnResetAxisYClicked);
			//
			// signalValueLbl
			//
			this.signalValueLbl.AutoSize = true;
			this.signalValueLbl.Location = new System.Drawing.Point(9, 228);
			this.signalValueLbl.Name = "signalValueLbl";
			this.signalValueLbl.Size = new System.Drawing.Size(66, 19);
			this.signalValueLbl.TabIndex = 15;
			this.signalValueLbl.Text = "Wartość :";
			//
			// secondCombo
			//
			this.secondCombo.FormattingEnabled = true;
			this.secondCombo.Location = new System.Drawing.Point(81, 225);
			this.secondCombo.Name = "signalFreqValueLbl";
			this.secondCombo.Size = new System.Drawing.Size(55, 27);
			this.secondCombo.TabIndex = 14;
			this.secondCombo.SelectedIndexChanged += new System.EventHandler(this.OnValueChanged2);
			//
			// okPicture
			//
			this.okPicture.Image = ( (System.Drawing.Image)(resources.GetObject( "signalPowerDbPictureBox.Image" )) );
			this.okPicture.Location = new System.Drawing.Point(155, 296);
			this.okPicture.MaximumSize = new System.Drawing.Size(16, 16);
			this.okPicture.Name = "signalPowerDbPictureBox";
			this.okPicture.Size = new System.Drawing.Size(16, 16);
			this.okPicture.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.okPicture.TabIndex = 13;
			this.okPicture.TabStop = false;
			//
			// signalNameLbl
			//
			this.signalNameLbl.AutoSize = true;
			this.signalNameLbl.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.signalNameLbl.Location = new System.Drawing.Point(6, 1);
			this.signalNameLbl.Name = "signalNameLbl";
			this.signalNameLbl.Size = new System.Drawing.Size(109, 20);
			this.signalNameLbl.TabIndex = 12;
			this.signalNameLbl.Text = "Właściwości";
			//
			// resultLabel
			//
			this.resultLabel.AutoSize = true;
			this.resultLabel.Location = new System.Drawing.Point(81, 258);
			this.resultLabel.Name = "signalPowerLbl";
			this.resultLabel.Size = new System.Drawing.Size(47, 19);
			this.resultLabel.TabIndex = 11;
			this.resultLabel.Text = "--- [V]";
			//
			// signalPowerDbLbl
			//
			this.signalPowerDbLbl.AutoSize = true;
			this.signalPowerDbLbl.Location = new System.Drawing.Point(40, 192);
			this.signalPowerDbLbl.Name = "signalPowerDbLbl";
			this.signalPowerDbLbl.Size = new System.Drawing.Size(36, 19);
			this.signalPowerDbLbl.TabIndex = 10;
			this.signalPowerDbLbl.Text = "P [dB]";
			//
			// signalSegmentLenLb
			//
			this.signalSegmentLenLb.AutoSize = true;
			this.signalSegmentLenLb.Location = new System.Drawing.Point(39, 258);
			this.signalSegmentLenLb.Name = "signalSegmentLenLb";
			this.signalSegmentLenLb.Size = new System.Drawing.Size(38, 19);
			this.signalSegmentLenLb.TabIndex = 9;
			this.signalSegmentLenLb.Text = "P [W]";
			//
			// manualRadio
			//
			this.manualRadio.AutoSize = true;
			this.manualRadio.Location = new System.Drawing.Point(22, 156);
			this.manualRadio.Name = "signalZeroCrossingCb";
			this.manualRadio.Size = new System.Drawing.Size(104, 23);
			this.manualRadio.TabIndex = 8;
			this.manualRadio.TabStop = true;
			this.manualRadio.Text = EncodedStringTable.ReadPrefixedString(10307);
			this.manualRadio.UseVisualStyleBackColor = true;
			this.manualRadio.CheckedChanged += new System.EventHandler(this.OnManualModeChanged);
			//
			// LockToggleOne
			//
			this.LockToggleOne.Appearance = System.Windows.Forms.Appearance.Button;
			this.LockToggleOne.AutoSize = true;
			this.LockToggleOne.Image = ((System.Drawing.Image)(ImageResources.bluelock));
			this.LockToggleOne.Location = new System.Drawing.Point(6, 92);
			this.LockToggleOne.Name = "signalFrequencyPictureBox";
			this.LockToggleOne.Size = new System.Drawing.Size(22, 22);
			this.LockToggleOne.TabIndex = 7;
			this.LockToggleOne.UseVisualStyleBackColor = true;
			this.LockToggleOne.CheckedChanged += new System.EventHandler(this.UpdateLockImageOne);
			//
			// LockToggleThree
			//
			this.LockToggleThree.Appearance = System.Windows.Forms.Appearance.Button;
			this.LockToggleThree.AutoSize = true;
			this.LockToggleThree.Image = ((System.Drawing.Image)(ImageResources.bluelock));
			this.LockToggleThree.Location = new System.Drawing.Point(6, 32);
			this.LockToggleThree.Name = "signalPowerRb";
			this.LockToggleThree.Size = new System.Drawing.Size(22, 22);
			this.LockToggleThree.TabIndex = 6;
			this.LockToggleThree.UseVisualStyleBackColor = true;
			this.LockToggleThree.CheckedChanged += new System.EventHandler(this.UpdateLockImageThree);
			//
			// alertPicture
			//
			this.alertPicture.Image = ( (System.Drawing.Image)(resources.GetObject( EncodedStringTable.ReadPrefixedString(20935) )) );
			this.alertPicture.Location = new System.Drawing.Point(155, 296);
			this.alertPicture.MaximumSize = new System.Drawing.Size(16, 16);
			this.alertPicture.Name = EncodedStringTable.ReadPrefixedString(20986);
			this.alertPicture.Size = new System.Drawing.Size(16, 16);
			this.alertPicture.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.alertPicture.TabIndex = 4;
			this.alertPicture.TabStop = false;
			//
			// autoRadio
			//
			this.autoRadio.AutoSize = true;
			this.autoRadio.Location = new System.Drawing.Point(22, 125);
			this.autoRadio.Name = "signalFreqLbl";
			this.autoRadio.Size = new System.Drawing.Size(71, 23);
			this.autoRadio.TabIndex = 5;
			this.autoRadio.TabStop = true;
			this.autoRadio.Text = "Częstotl.";
			this.autoRadio.UseVisualStyleBackColor = true;
			//
			// firstCombo
			//
			this.firstCombo.FormattingEnabled = true;
			this.firstCombo.Location = new System.Drawing.Point(160, 191);
			this.firstCombo.Name = "signalFreqRb";
			this.firstCombo.Size = new System.Drawing.Size(57, 27);
			this.firstCombo.TabIndex = 3;
			this.firstCombo.SelectedIndexChanged += new System.EventHandler(this.OnReloadIfReady);
			//
			// inputCombo
			//
			this.inputCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.Simple;
			this.inputCombo.FormattingEnabled = true;
			this.inputCombo.Location = new System.Drawing.Point(81, 191);
			this.inputCombo.Name = "signalZeroCrossingsValueLb";
			this.inputCombo.Size = new System.Drawing.Size(71, 27);
			this.inputCombo.TabIndex = 2;
			this.inputCombo.TextChanged += new System.EventHandler(this.OnInputChanged2);
			//
			// nextButton
			//
			this.nextButton.Location = new System.Drawing.Point(82, 288);
			this.nextButton.Name = EncodedStringTable.ReadPrefixedString(21132);
			this.nextButton.Size = new System.Drawing.Size(54, 30);
			this.nextButton.TabIndex = 1;
			this.nextButton.Text = EncodedStringTable.ReadPrefixedString(10647);
			this.nextButton.UseVisualStyleBackColor = true;
			this.nextButton.Click += new System.EventHandler(this.OnXAxisChanged);
			//
			// controlPanel
			//
			this.controlPanel.Controls.Add(this.chartOptionsGroup);
			this.controlPanel.Location = new System.Drawing.Point(383, 28);
			this.controlPanel.Name = EncodedStringTable.ReadPrefixedString(21163);
			this.controlPanel.Size = new System.Drawing.Size(157, 117);
			this.controlPanel.TabIndex = 2;
			//
			// chartOptionsGroup
			//
			this.chartOptionsGroup.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.chartOptionsGroup.Controls.Add(this.invalidIcon);
			this.chartOptionsGroup.Controls.Add(this.validIcon);
			this.chartOptionsGroup.Controls.Add(this.unitComboBox);
			this.chartOptionsGroup.Controls.Add(this.valueCombo);
			this.chartOptionsGroup.Controls.Add(this.applyButton);
			this.chartOptionsGroup.Location = new System.Drawing.Point(3, 3);
			this.chartOptionsGroup.Name = EncodedStringTable.ReadPrefixedString(21198);
			this.chartOptionsGroup.Size = new System.Drawing.Size(149, 107);
			this.chartOptionsGroup.TabIndex = 4;
			this.chartOptionsGroup.TabStop = false;
			this.chartOptionsGroup.Text = EncodedStringTable.ReadPrefixedString(21249);
			//
			// invalidIcon
			//
			this.invalidIcon.Image = ( (System.Drawing.Image)(resources.GetObject( EncodedStringTable.ReadPrefixedString(21286) )) );
			this.invalidIcon.Location = new System.Drawing.Point(77, 79);
			this.invalidIcon.MaximumSize = new System.Drawing.Size(16, 16);
			this.invalidIcon.Name = EncodedStringTable.ReadPrefixedString(21333);
			this.invalidIcon.Size = new System.Drawing.Size(16, 16);
			this.invalidIcon.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.invalidIcon.TabIndex = 6;
			this.invalidIcon.TabStop = false;
			//
			// validIcon
			//
			this.validIcon.Image = ( (System.Drawing.Image)(resources.GetObject( EncodedStringTable.ReadPrefixedString(21368) )) );
			this.validIcon.Location = new System.Drawing.Point(76, 79);
			this.validIcon.MaximumSize = new System.Drawing.Size(16, 16);
			this.validIcon.Name = EncodedStringTable.ReadPrefixedString(21413);
			this.validIcon.Size = new System.Drawing.Size(16, 16);
			this.validIcon.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.validIcon.TabIndex = 5;
			this.validIcon.TabStop = false;
			//
			// unitComboBox
			//
			this.unitComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.unitComboBox.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.unitComboBox.FormattingEnabled = true;
			this.unitComboBox.Location = new System.Drawing.Point(87, 33);
			this.unitComboBox.Name = EncodedStringTable.ReadPrefixedString(21446);
			this.unitComboBox.Size = new System.Drawing.Size(56, 27);
			this.unitComboBox.TabIndex = 3;
			this.unitComboBox.SelectedIndexChanged += new System.EventHandler(this.OnUnitChanged);
			//
			// valueCombo
			//
			this.valueCombo.FormattingEnabled = true;
			this.valueCombo.Location = new System.Drawing.Point(6, 33);
			this.valueCombo.Name = EncodedStringTable.ReadPrefixedString(21473);
			this.valueCombo.Size = new System.Drawing.Size(74, 27);
			this.valueCombo.TabIndex = 2;
			this.valueCombo.SelectedIndexChanged += new System.EventHandler(this.OnValueChanged);
			this.valueCombo.TextChanged += new System.EventHandler(this.OnValueTextChanged);
			//
			// applyButton
			//
			this.applyButton.Location = new System.Drawing.Point(7, 71);
			this.applyButton.Name = EncodedStringTable.ReadPrefixedString(21494);
			this.applyButton.Size = new System.Drawing.Size(54, 30);
			this.applyButton.TabIndex = 1;
			this.applyButton.Text = EncodedStringTable.ReadPrefixedString(10647);
			this.applyButton.UseVisualStyleBackColor = true;
			this.applyButton.Click += new System.EventHandler(this.OnResetClicked);
			//
			// chart
			//
			this.chart.BackColor = System.Drawing.Color.Transparent;
			chartArea1.Name = EncodedStringTable.ReadPrefixedString(8380);
			this.chart.ChartAreas.Add(chartArea1);
			this.chart.Dock = System.Windows.Forms.DockStyle.Fill;
			this.chart.Location = new System.Drawing.Point(0, 0);
			this.chart.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
			this.chart.Name = "signalChart";
			series1.ChartArea = EncodedStringTable.ReadPrefixedString(8380);
			series1.ChartType = System.Windows.Forms.DataVisualization.Charting.SeriesChartType.Line;
			series1.Name = "Summary";
			series2.ChartArea = EncodedStringTable.ReadPrefixedString(8380);
			series2.ChartType = System.Windows.Forms.DataVisualization.Charting.SeriesChartType.Line;
			series2.Name = "SignalValue";
			series3.ChartArea = EncodedStringTable.ReadPrefixedString(8380);
			series3.ChartType = System.Windows.Forms.DataVisualization.Charting.SeriesChartType.Line;
			series3.Name = "Summary-Analyzed";
			series4.ChartArea = EncodedStringTable.ReadPrefixedString(8380);
			series4.ChartType = System.Windows.Forms.DataVisualization.Charting.SeriesChartType.FastPoint;
			series4.Name = "Zeros";
			series5.ChartArea = EncodedStringTable.ReadPrefixedString(8380);
			series5.ChartType = System.Windows.Forms.DataVisualization.Charting.SeriesChartType.FastPoint;
			series5.Name = "Data";
			series6.ChartArea = EncodedStringTable.ReadPrefixedString(8380);
			series6.ChartType = System.Windows.Forms.DataVisualization.Charting.SeriesChartType.Point;
			series6.Name = "Harmonic";
			series7.ChartArea = EncodedStringTable.ReadPrefixedString(8380);
			series7.ChartType = System.Windows.Forms.DataVisualization.Charting.SeriesChartType.Point;
			series7.Name = "CyclesData";
			series8.ChartArea = EncodedStringTable.ReadPrefixedString(8380);
			series8.ChartType = System.Windows.Forms.DataVisualization.Charting.SeriesChartType.Line;
			series8.Name = "Amplitude";
			this.chart.Series.Add(series1);
			this.chart.Series.Add(series2);
			this.chart.Series.Add(series3);
			this.chart.Series.Add(series4);
			this.chart.Series.Add(series5);
			this.chart.Series.Add(series6);
			this.chart.Series.Add(series7);
			this.chart.Series.Add(series8);
			this.chart.Size = new System.Drawing.Size(598, 656);
			this.chart.TabIndex = 0;
			this.chart.Text = "Wszystkie głosy";
			this.chart.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler( this.AdjustAxisOffsets );
			this.chart.MouseDown += new System.Windows.Forms.MouseEventHandler( this.OnChartMouseDown2 );
			this.chart.MouseLeave += new System.EventHandler( this.OnChartMouseLeave );
			this.chart.MouseMove += new System.Windows.Forms.MouseEventHandler( this.HandleChartMouse );
			this.chart.MouseUp += new System.Windows.Forms.MouseEventHandler( this.OnChartMouseUp2 );
			this.chart.MouseWheel += new System.Windows.Forms.MouseEventHandler( this.OnChartMouseWheel2 );
			//
			// innerSplitContainer
			//
			this.innerSplitContainer.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.innerSplitContainer.Dock = System.Windows.Forms.DockStyle.Fill;
			this.innerSplitContainer.IsSplitterFixed = true;
			this.innerSplitContainer.Location = new System.Drawing.Point(0, 0);
			this.innerSplitContainer.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
			this.innerSplitContainer.MinimumSize = new System.Drawing.Size(200, 200);
			this.innerSplitContainer.Name = "signalsRightPanel";
			this.innerSplitContainer.Orientation = System.Windows.Forms.Orientation.Horizontal;
			//
			// innerSplitContainer.Panel1
			//
			this.innerSplitContainer.Panel1.AutoScroll = true;
			this.innerSplitContainer.Panel1.Controls.Add(this.mainTabs);
			this.innerSplitContainer.Panel1MinSize = 100;
			//
			// innerSplitContainer.Panel2
			//
			this.innerSplitContainer.Panel2.Controls.Add(this.plotChart);
			this.innerSplitContainer.Panel2MinSize = 200;
			this.innerSplitContainer.Size = new System.Drawing.Size(370, 658);
			this.innerSplitContainer.SplitterDistance = 300;
			this.innerSplitContainer.SplitterWidth = 1;
			this.innerSplitContainer.TabIndex = 0;
			this.innerSplitContainer.SplitterMoved += new System.Windows.Forms.SplitterEventHandler(this.OnOuterSplitterMoved);
			//
			// mainTabs
			//
			this.mainTabs.Controls.Add(this.displayTabPage);
			this.mainTabs.Controls.Add(this.analyzerTabPage);
			this.mainTabs.Controls.Add(this.plotTab);
			this.mainTabs.Controls.Add(this.tabDataTabPage);
			this.mainTabs.Dock = System.Windows.Forms.DockStyle.Fill;
			this.mainTabs.Location = new System.Drawing.Point(0, 0);
			this.mainTabs.Name = "signalsTabCtrl";
			this.mainTabs.SelectedIndex = 0;
			this.mainTabs.ShowToolTips = true;
			this.mainTabs.Size = new System.Drawing.Size(368, 298);
			this.mainTabs.TabIndex = 0;
			this.mainTabs.Selecting += new System.Windows.Forms.TabControlCancelEventHandler( this.HandleTabSelecting );
			this.mainTabs.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler( this.HandleTabClick );
			//
			// displayTabPage
			//
			this.displayTabPage.AutoScroll = true;
			this.displayTabPage.BackColor = System.Drawing.SystemColors.Control;
			this.displayTabPage.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
			this.displayTabPage.Controls.Add(this.firstTextBox);
			this.displayTabPage.Controls.Add(this.statusLabelB);
			this.displayTabPage.Controls.Add(this.applyButton3);
			this.displayTabPage.Controls.Add(this.statusLabelA);
			this.displayTabPage.Controls.Add(this.checkBoxComplex);
			this.displayTabPage.Controls.Add(this.FirstGrid);
			this.displayTabPage.Controls.Add(this.noLimitCheck);
			this.displayTabPage.Controls.Add(this.zeroCrossingsThLo);
			this.displayTabPage.Controls.Add(this.displayPointsLbl);
			this.displayTabPage.Controls.Add(this.filterTypeCombo);
			this.displayTabPage.Controls.Add(this.displayColumnLbl);
			this.displayTabPage.Controls.Add(this.typeCombo);
			this.displayTabPage.Location = new System.Drawing.Point(4, 28);
			this.displayTabPage.Name = EncodedStringTable.ReadPrefixedString(21630);
			this.displayTabPage.Padding = new System.Windows.Forms.Padding(3, 3, 3, 3);
			this.displayTabPage.Size = new System.Drawing.Size(360, 266);
			this.displayTabPage.TabIndex = 0;
			this.displayTabPage.Text = "Widok";
			this.displayTabPage.ToolTipText = "Konfiguracja sposobu wyświetlania danych";
			//
			// firstTextBox
			//
			this.firstTextBox.Location = new System.Drawing.Point(75, 119);
			this.firstTextBox.Name = "displayDiscreteDotCb";
			this.firstTextBox.ReadOnly = true;
			this.firstTextBox.Size = new System.Drawing.Size(65, 26);
			this.firstTextBox.TabIndex = 14;
			this.firstTextBox.TextChanged += new System.EventHandler(this.OnFirstInputLeave);
			//
			// statusLabelB
			//
			this.statusLabelB.AutoSize = true;
			this.statusLabelB.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.statusLabelB.Location = new System.Drawing.Point(259, 54);
			this.statusLabelB.Name = "displayDiscreteSelectedValueValueLabel";
			this.statusLabelB.Size = new System.Drawing.Size(93, 17);
			this.statusLabelB.TabIndex = 13;
			this.statusLabelB.Text = "[label4]";
			this.statusLabelB.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			//
			// applyButton3
			//
			this.applyButton3.Location = new System.Drawing.Point(262, 115);
			this.applyButton3.Name = "displayDiscreteValueUpdownBt";
			this.applyButton3.Size = new System.Drawing.Size(61, 31);
			this.applyButton3.TabIndex = 12;
			this.applyButton3.Text = "..";
			this.applyButton3.UseVisualStyleBackColor = true;
			this.applyButton3.Click += new System.EventHandler( this.OnStartClick );
			//
			// statusLabelA
			//
			this.statusLabelA.AutoSize = true;
			this.statusLabelA.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.statusLabelA.Location = new System.Drawing.Point(259, 81);
			this.statusLabelA.Name = "displayDiscreteSelectedValueLbl";
			this.statusLabelA.Size = new System.Drawing.Size(71, 17);
			this.statusLabelA.TabIndex = 11;
			this.statusLabelA.Text = "[label3]";
			this.statusLabelA.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			//
			// checkBoxComplex
			//
			this.checkBoxComplex.AutoSize = true;
			this.checkBoxComplex.Location = new System.Drawing.Point(262, 25);
			this.checkBoxComplex.Name = "displayDiscreteValueUpDown";
			this.checkBoxComplex.Size = new System.Drawing.Size(76, 23);
			this.checkBoxComplex.TabIndex = 10;
			this.checkBoxComplex.Text = EncodedStringTable.ReadPrefixedString(21882);
			this.checkBoxComplex.UseVisualStyleBackColor = true;
			this.checkBoxComplex.CheckedChanged += new System.EventHandler(this.HandleLoad2);
			//
			// FirstGrid
			//
			this.FirstGrid.AllowUserToAddRows = false;
			this.FirstGrid.AllowUserToResizeRows = false;
			this.FirstGrid.Anchor = ( (System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
					| System.Windows.Forms.AnchorStyles.Left)
					| System.Windows.Forms.AnchorStyles.Right)) );
			this.FirstGrid.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
			this.FirstGrid.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.DisplayedCells;
			this.FirstGrid.BackgroundColor = System.Drawing.Color.White;
			this.FirstGrid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.FirstGrid.Location = new System.Drawing.Point(21, 158);
			this.FirstGrid.MaximumSize = new System.Drawing.Size(0, 400);
			this.FirstGrid.Name = "displaySummaryGrid";
			this.FirstGrid.RowHeadersVisible = false;
			this.FirstGrid.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.FirstGrid.ShowEditingIcon = false;
			this.FirstGrid.Size = new System.Drawing.Size(332, 103);
			this.FirstGrid.TabIndex = 9;
			this.FirstGrid.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.OnSecondTableCellClick);
			//
			// noLimitCheck
			//
			this.noLimitCheck.AutoSize = true;
			this.noLimitCheck.Checked = true;
			this.noLimitCheck.CheckState = System.Windows.Forms.CheckState.Checked;
			this.noLimitCheck.Location = new System.Drawing.Point(153, 122);
			this.noLimitCheck.Name = "calculateSummaryCb";
			this.noLimitCheck.Size = new System.Drawing.Size(58, 23);
			this.noLimitCheck.TabIndex = 8;
			this.noLimitCheck.Text = "Rysuj";
			this.noLimitCheck.UseVisualStyleBackColor = true;
			this.noLimitCheck.CheckedChanged += new System.EventHandler(this.OnNoLimitChanged);
			//
			// zeroCrossingsThLo
			//
			this.zeroCrossingsThLo.AutoSize = true;
			this.zeroCrossingsThLo.Location = new System.Drawing.Point(19, 122);
			this.zeroCrossingsThLo.Name = "zeroCrossingsThLo";
			this.zeroCrossingsThLo.Size = new System.Drawing.Size(45, 19);
			this.zeroCrossingsThLo.TabIndex = 7;
			this.zeroCrossingsThLo.Text = "Próg :";
			this.zeroCrossingsThLo.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			//
			// displayPointsLbl
			//
			this.displayPointsLbl.AutoSize = true;
			this.displayPointsLbl.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.displayPointsLbl.Location = new System.Drawing.Point(28, 73);
			this.displayPointsLbl.Name = "displayPointsLbl";
			this.displayPointsLbl.Size = new System.Drawing.Size(36, 17);
			this.displayPointsLbl.TabIndex = 3;
			this.displayPointsLbl.Text = "Próbki";
			this.displayPointsLbl.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			//
			// filterTypeCombo
			//
			this.filterTypeCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.filterTypeCombo.FormattingEnabled = true;
			this.filterTypeCombo.Location = new System.Drawing.Point(75, 69);
			this.filterTypeCombo.Name = "displayColumnCb";
			this.filterTypeCombo.Size = new System.Drawing.Size(144, 27);
			this.filterTypeCombo.TabIndex = 2;
			this.filterTypeCombo.SelectedIndexChanged += new System.EventHandler(this.ApplyFirstSelection);
			//
			// displayColumnLbl
			//
			this.displayColumnLbl.AutoSize = true;
			this.displayColumnLbl.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.displayColumnLbl.Location = new System.Drawing.Point(10, 29);
			this.displayColumnLbl.Name = "displayColumnLbl";
			this.displayColumnLbl.Size = new System.Drawing.Size(54, 17);
			this.displayColumnLbl.TabIndex = 1;
			this.displayColumnLbl.Text = "Kolumna";
			//
			// typeCombo
			//
			this.typeCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.typeCombo.FormattingEnabled = true;
			this.typeCombo.Location = new System.Drawing.Point(75, 24);
			this.typeCombo.Name = "displayRowCb";
			this.typeCombo.Size = new System.Drawing.Size(144, 27);
			this.typeCombo.TabIndex = 0;
			this.typeCombo.SelectedIndexChanged += new System.EventHandler(this.ResetPlotView);
			//
			// analyzerTabPage
			//
			this.analyzerTabPage.Controls.Add(this.valueLabel);
			this.analyzerTabPage.Controls.Add(this.numericWindowSize);
			this.analyzerTabPage.Controls.Add(this.saveButton);
			this.analyzerTabPage.Controls.Add(this.ValueBox);
			this.analyzerTabPage.Controls.Add(this.analyzerPointsLbl);
			this.analyzerTabPage.Controls.Add(this.ChannelSelector);
			this.analyzerTabPage.Controls.Add(this.analyzerColumnLbl);
			this.analyzerTabPage.Controls.Add(this.kindCombo);
			this.analyzerTabPage.Controls.Add(this.autoUpdateCheck);
			this.analyzerTabPage.Controls.Add(this.analyzerThresholdLbl);
			this.analyzerTabPage.Controls.Add(this.DataGrid);
			this.analyzerTabPage.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.analyzerTabPage.Location = new System.Drawing.Point(4, 22);
			this.analyzerTabPage.Name = EncodedStringTable.ReadPrefixedString(22108);
			this.analyzerTabPage.Padding = new System.Windows.Forms.Padding(3, 3, 3, 3);
			this.analyzerTabPage.Size = new System.Drawing.Size(360, 272);
			this.analyzerTabPage.TabIndex = 1;
			this.analyzerTabPage.Text = "Analiza";
			//
			// valueLabel
			//
			this.valueLabel.AutoSize = true;
			this.valueLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.valueLabel.Location = new System.Drawing.Point(244, 29);
			this.valueLabel.Name = EncodedStringTable.ReadPrefixedString(22121);
			this.valueLabel.Size = new System.Drawing.Size(38, 17);
			this.valueLabel.TabIndex = 21;
			this.valueLabel.Text = EncodedStringTable.ReadPrefixedString(22142);
			this.valueLabel.TextAlign = System.Drawing.ContentAlignment.TopRight;
			//
			// numericWindowSize
			//
			this.numericWindowSize.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
			this.numericWindowSize.Location = new System.Drawing.Point(288, 27);
			this.numericWindowSize.Name = EncodedStringTable.ReadPrefixedString(22153);
			this.numericWindowSize.Size = new System.Drawing.Size(45, 25);
			this.numericWindowSize.TabIndex = 20;
			this.numericWindowSize.TextChanged += new System.EventHandler(this.OnValueChanged3);
			//
			// saveButton
			//
			this.saveButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.25F);
			this.saveButton.Location = new System.Drawing.Point(272, 113);
			this.saveButton.Name = EncodedStringTable.ReadPrefixedString(22178);
			this.saveButton.Size = new System.Drawing.Size(61, 31);
			this.saveButton.TabIndex = 19;
			this.saveButton.Text = "..";
			this.saveButton.UseVisualStyleBackColor = true;
			this.saveButton.Click += new System.EventHandler(this.OnApplyClick);
			//
			// ValueBox
			//
			this.ValueBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.5F);
			this.ValueBox.Location = new System.Drawing.Point(77, 119);
			this.ValueBox.Name = EncodedStringTable.ReadPrefixedString(22209);
			this.ValueBox.ReadOnly = true;
			this.ValueBox.Size = new System.Drawing.Size(65, 26);
			this.ValueBox.TabIndex = 18;
			this.ValueBox.TextChanged += new System.EventHandler(this.OnSecondInputLeave);
			//
			// analyzerPointsLbl
			//
			this.analyzerPointsLbl.AutoSize = true;
			this.analyzerPointsLbl.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.analyzerPointsLbl.Location = new System.Drawing.Point(28, 78);
			this.analyzerPointsLbl.Name = EncodedStringTable.ReadPrefixedString(22252);
			this.analyzerPointsLbl.Size = new System.Drawing.Size(36, 17);
			this.analyzerPointsLbl.TabIndex = 17;
			this.analyzerPointsLbl.Text = "Próbki";
			this.analyzerPointsLbl.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			//
			// ChannelSelector
			//
			this.ChannelSelector.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.ChannelSelector.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.5F);
			this.ChannelSelector.FormattingEnabled = true;
			this.ChannelSelector.Location = new System.Drawing.Point(75, 71);
			this.ChannelSelector.Name = EncodedStringTable.ReadPrefixedString(22265);
			this.ChannelSelector.Size = new System.Drawing.Size(150, 27);
			this.ChannelSelector.TabIndex = 16;
			this.ChannelSelector.SelectedIndexChanged += new System.EventHandler(this.ApplySecondSelection);
			//
			// analyzerColumnLbl
			//
			this.analyzerColumnLbl.AutoSize = true;
			this.analyzerColumnLbl.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.analyzerColumnLbl.Location = new System.Drawing.Point(10, 29);
			this.analyzerColumnLbl.Name = EncodedStringTable.ReadPrefixedString(22296);
			this.analyzerColumnLbl.Size = new System.Drawing.Size(54, 17);
			this.analyzerColumnLbl.TabIndex = 15;
			this.analyzerColumnLbl.Text = "Kolumna";
			//
			// kindCombo
			//
			this.kindCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.kindCombo.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.5F);
			this.kindCombo.FormattingEnabled = true;
			this.kindCombo.Location = new System.Drawing.Point(75, 24);
			this.kindCombo.Name = EncodedStringTable.ReadPrefixedString(22311);
			this.kindCombo.Size = new System.Drawing.Size(150, 27);
			this.kindCombo.TabIndex = 14;
			//
			// autoUpdateCheck
			//
			this.autoUpdateCheck.AutoSize = true;
			this.autoUpdateCheck.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.autoUpdateCheck.Location = new System.Drawing.Point(155, 121);
			this.autoUpdateCheck.Name = EncodedStringTable.ReadPrefixedString(22346);
			this.autoUpdateCheck.Size = new System.Drawing.Size(54, 21);
			this.autoUpdateCheck.TabIndex = 13;
			this.autoUpdateCheck.Text = "Rysuj";
			this.autoUpdateCheck.UseVisualStyleBackColor = true;
			this.autoUpdateCheck.CheckedChanged += new System.EventHandler(this.OnSecondNoLimitChanged);
			//
			// analyzerThresholdLbl
			//
			this.analyzerThresholdLbl.AutoSize = true;
			this.analyzerThresholdLbl.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.analyzerThresholdLbl.Location = new System.Drawing.Point(21, 121);
			this.analyzerThresholdLbl.Name = EncodedStringTable.ReadPrefixedString(22399);
			this.analyzerThresholdLbl.Size = new System.Drawing.Size(43, 17);
			this.analyzerThresholdLbl.TabIndex = 12;
			this.analyzerThresholdLbl.Text = "Próg :";
			this.analyzerThresholdLbl.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			//
			// DataGrid
			//
			this.DataGrid.AllowUserToAddRows = false;
			this.DataGrid.AllowUserToDeleteRows = false;
			this.DataGrid.Anchor = ( (System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
					| System.Windows.Forms.AnchorStyles.Left)
					| System.Windows.Forms.AnchorStyles.Right)) );
			this.DataGrid.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
			this.DataGrid.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.AllCells;
			this.DataGrid.BackgroundColor = System.Drawing.SystemColors.Control;
			this.DataGrid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.DataGrid.Location = new System.Drawing.Point(17, 159);
			this.DataGrid.MaximumSize = new System.Drawing.Size(0, 400);
			this.DataGrid.Name = "analyzerSummaryGrid";
			this.DataGrid.RowHeadersVisible = false;
			this.DataGrid.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.DataGrid.ShowEditingIcon = false;
			this.DataGrid.Size = new System.Drawing.Size(332, 109);
			this.DataGrid.TabIndex = 0;
			this.DataGrid.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.OnFirstTableCellClick);
			this.DataGrid.CellMouseClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.OnGridCellMouseDown);
			//
			// plotTab
			//
			this.plotTab.BackColor = System.Drawing.SystemColors.Control;
			this.plotTab.Controls.Add(this.LockCheckBox);
			this.plotTab.Controls.Add(this.choiceLabel);
			this.plotTab.Controls.Add(this.PointCountCombo);
			this.plotTab.Controls.Add(this.MenuButton);
			this.plotTab.Controls.Add(this.EndUpDown);
			this.plotTab.Controls.Add(this.RealInput);
			this.plotTab.Controls.Add(this.applyButton2);
			this.plotTab.Controls.Add(this.EnableOptionCheckBox);
			this.plotTab.Controls.Add(this.sizeLabel);
			this.plotTab.Controls.Add(this.StartButton);
			this.plotTab.Controls.Add(this.ChainCheck);
			this.plotTab.Controls.Add(this.spaceLabel);
			this.plotTab.Controls.Add(this.pathLabel);
			this.plotTab.Controls.Add(this.EnableCheck);
			this.plotTab.Controls.Add(this.FirstModeCheck);
			this.plotTab.Controls.Add(this.SecondModeCheck);
			this.plotTab.Controls.Add(this.OptionsGroupBox);
			this.plotTab.Controls.Add(this.ResultLabel);
			this.plotTab.Controls.Add(this.InputCombo);
			this.plotTab.Location = new System.Drawing.Point(4, 28);
			this.plotTab.Margin = new System.Windows.Forms.Padding(0, 0, 0, 0);
			this.plotTab.Name = "spectrumParamsTabPage";
			this.plotTab.Padding = new System.Windows.Forms.Padding(3, 3, 3, 3);
			this.plotTab.Size = new System.Drawing.Size(360, 266);
			this.plotTab.TabIndex = 3;
			this.plotTab.Text = "Widmo";
			//
			// LockCheckBox
			//
			this.LockCheckBox.Appearance = System.Windows.Forms.Appearance.Button;
			this.LockCheckBox.Image = ((System.Drawing.Image)(ImageResources.blueunlock));
			this.LockCheckBox.Location = new System.Drawing.Point(152, 112);
			this.LockCheckBox.Name = EncodedStringTable.ReadPrefixedString(22477);
			this.LockCheckBox.Size = new System.Drawing.Size(24, 22);
			this.LockCheckBox.TabIndex = 40;
			this.LockCheckBox.UseVisualStyleBackColor = true;
			this.LockCheckBox.CheckedChanged += new System.EventHandler(this.OnLockCheckChanged);
			//
			// choiceLabel
			//
			this.choiceLabel.AutoSize = true;
			this.choiceLabel.Location = new System.Drawing.Point(14, 112);
			this.choiceLabel.Name = EncodedStringTable.ReadPrefixedString(22514);
			this.choiceLabel.Size = new System.Drawing.Size(75, 19);
			this.choiceLabel.TabIndex = 35;
			this.choiceLabel.Text = EncodedStringTable.ReadPrefixedString(22549);
			//
			// PointCountCombo
			//
			this.PointCountCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.PointCountCombo.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.PointCountCombo.FormattingEnabled = true;
			this.PointCountCombo.Location = new System.Drawing.Point(89, 109);
			this.PointCountCombo.Name = EncodedStringTable.ReadPrefixedString(22570);
			this.PointCountCombo.Size = new System.Drawing.Size(56, 27);
			this.PointCountCombo.TabIndex = 34;
			this.PointCountCombo.SelectedIndexChanged += new System.EventHandler(this.OnChartLostFocus);
			//
			// MenuButton
			//
			this.MenuButton.FlatAppearance.BorderColor = System.Drawing.Color.Red;
			this.MenuButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.MenuButton.Location = new System.Drawing.Point(18, 223);
			this.MenuButton.Name = EncodedStringTable.ReadPrefixedString(22611);
			this.MenuButton.Size = new System.Drawing.Size(65, 29);
			this.MenuButton.TabIndex = 33;
			this.MenuButton.Text = EncodedStringTable.ReadPrefixedString(22654);
			this.MenuButton.UseVisualStyleBackColor = true;
			this.MenuButton.MouseClick += new System.Windows.Forms.MouseEventHandler(this.ShowActionMenu);
			//
			// EndUpDown
			//
			this.EndUpDown.Location = new System.Drawing.Point(191, 156);
			this.EndUpDown.Name = EncodedStringTable.ReadPrefixedString(22669);
			this.EndUpDown.Size = new System.Drawing.Size(80, 26);
			this.EndUpDown.TabIndex = 32;
			this.EndUpDown.TextChanged += new System.EventHandler(this.OnUpperLimitChanged);
			//
			// RealInput
			//
			this.RealInput.Location = new System.Drawing.Point(89, 156);
			this.RealInput.Name = EncodedStringTable.ReadPrefixedString(22706);
			this.RealInput.Size = new System.Drawing.Size(72, 26);
			this.RealInput.TabIndex = 31;
			this.RealInput.TextChanged += new System.EventHandler(this.OnLowerLimitChanged);
			//
			// applyButton2
			//
			this.applyButton2.Image = ((System.Drawing.Image)(ImageResources.delete));
			this.applyButton2.Location = new System.Drawing.Point(324, 157);
			this.applyButton2.Name = EncodedStringTable.ReadPrefixedString(22743);
			this.applyButton2.Size = new System.Drawing.Size(25, 25);
			this.applyButton2.TabIndex = 30;
			this.applyButton2.UseVisualStyleBackColor = true;
			this.applyButton2.Click += new System.EventHandler(this.RunSweep);
			//
			// EnableOptionCheckBox
			//
			this.EnableOptionCheckBox.AutoSize = true;
			this.EnableOptionCheckBox.Location = new System.Drawing.Point(16, 10);
			this.EnableOptionCheckBox.Name = EncodedStringTable.ReadPrefixedString(22772);
			this.EnableOptionCheckBox.Size = new System.Drawing.Size(122, 23);
			this.EnableOptionCheckBox.TabIndex = 12;
			this.EnableOptionCheckBox.Text = EncodedStringTable.ReadPrefixedString(22809);
			this.EnableOptionCheckBox.UseVisualStyleBackColor = true;
			this.EnableOptionCheckBox.CheckedChanged += new System.EventHandler(this.OnEnableOptionChanged);
			//
			// sizeLabel
			//
			this.sizeLabel.AutoSize = true;
			this.sizeLabel.Location = new System.Drawing.Point(12, 159);
			this.sizeLabel.Name = EncodedStringTable.ReadPrefixedString(22842);
			this.sizeLabel.Size = new System.Drawing.Size(76, 19);
			this.sizeLabel.TabIndex = 19;
			this.sizeLabel.Text = EncodedStringTable.ReadPrefixedString(9925);
			//
			// StartButton
			//
			this.StartButton.FlatAppearance.BorderColor = System.Drawing.Color.Red;
			this.StartButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.StartButton.Location = new System.Drawing.Point(279, 223);
			this.StartButton.Name = EncodedStringTable.ReadPrefixedString(22875);
			this.StartButton.Size = new System.Drawing.Size(70, 29);
			this.StartButton.TabIndex = 17;
			this.StartButton.Text = EncodedStringTable.ReadPrefixedString(22904);
			this.StartButton.UseVisualStyleBackColor = true;
			this.StartButton.Click += new System.EventHandler(this.OnInputChanged);
			this.StartButton.MouseEnter += new System.EventHandler(this.FocusStartButton);
			//
			// ChainCheck
			//
			this.ChainCheck.AutoSize = true;
			this.ChainCheck.Location = new System.Drawing.Point(89, 192);
			this.ChainCheck.Name = EncodedStringTable.ReadPrefixedString(22917);
			this.ChainCheck.Size = new System.Drawing.Size(127, 23);
			this.ChainCheck.TabIndex = 16;
			this.ChainCheck.Text = EncodedStringTable.ReadPrefixedString(22956);
			this.ChainCheck.UseVisualStyleBackColor = true;
			this.ChainCheck.CheckedChanged += new System.EventHandler(this.OnIndexCheckChanged);
			//
			// spaceLabel
			//
			this.spaceLabel.AutoSize = true;
			this.spaceLabel.Location = new System.Drawing.Point(165, 160);
			this.spaceLabel.Name = "zeroCrossingsAnalysisLb";
			this.spaceLabel.Size = new System.Drawing.Size(22, 19);
			this.spaceLabel.TabIndex = 26;
			this.spaceLabel.Text = "[V]";
			//
			// pathLabel
			//
			this.pathLabel.AutoSize = true;
			this.pathLabel.Location = new System.Drawing.Point(275, 160);
			this.pathLabel.Name = "analyzerAmplitudeLb";
			this.pathLabel.Size = new System.Drawing.Size(38, 19);
			this.pathLabel.TabIndex = 28;
			this.pathLabel.Text = "[mA]";
			//
			// EnableCheck
			//
			this.EnableCheck.Appearance = System.Windows.Forms.Appearance.Button;
			this.EnableCheck.Checked = true;
			this.EnableCheck.CheckState = System.Windows.Forms.CheckState.Checked;
			this.EnableCheck.Location = new System.Drawing.Point(321, 6);
			this.EnableCheck.Name = EncodedStringTable.ReadPrefixedString(23041);
			this.EnableCheck.Size = new System.Drawing.Size(30, 29);
			this.EnableCheck.TabIndex = 2;
			this.EnableCheck.Text = EncodedStringTable.ReadPrefixedString(23078);
			this.EnableCheck.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.EnableCheck.UseVisualStyleBackColor = true;
			this.EnableCheck.CheckedChanged += new System.EventHandler(this.OnFirstModeChanged);
			//
			// FirstModeCheck
			//
			this.FirstModeCheck.Appearance = System.Windows.Forms.Appearance.Button;
			this.FirstModeCheck.Location = new System.Drawing.Point(292, 6);
			this.FirstModeCheck.Name = EncodedStringTable.ReadPrefixedString(23081);
			this.FirstModeCheck.Size = new System.Drawing.Size(30, 29);
			this.FirstModeCheck.TabIndex = 1;
			this.FirstModeCheck.Text = EncodedStringTable.ReadPrefixedString(23124);
			this.FirstModeCheck.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.FirstModeCheck.UseVisualStyleBackColor = true;
			this.FirstModeCheck.CheckedChanged += new System.EventHandler(this.OnSecondModeChanged);
			//
			// SecondModeCheck
			//
			this.SecondModeCheck.Appearance = System.Windows.Forms.Appearance.Button;
			this.SecondModeCheck.Location = new System.Drawing.Point(263, 6);
			this.SecondModeCheck.Name = EncodedStringTable.ReadPrefixedString(23127);
			this.SecondModeCheck.Size = new System.Drawing.Size(30, 29);
			this.SecondModeCheck.TabIndex = 0;
			this.SecondModeCheck.Text = EncodedStringTable.ReadPrefixedString(16575);
			this.SecondModeCheck.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.SecondModeCheck.UseVisualStyleBackColor = true;
			this.SecondModeCheck.CheckedChanged += new System.EventHandler(this.OnThirdModeChanged);
			//
			// OptionsGroupBox
			//
			this.OptionsGroupBox.Controls.Add(this.RangeEndInput);
			this.OptionsGroupBox.Controls.Add(this.LowerLimitUpDown);
			this.OptionsGroupBox.Controls.Add(this.titleLabel);
			this.OptionsGroupBox.Controls.Add(this.spectrumPsdLb);
			this.OptionsGroupBox.Controls.Add(this.unitLabel);
			this.OptionsGroupBox.Enabled = false;
			this.OptionsGroupBox.Location = new System.Drawing.Point(8, 13);
			this.OptionsGroupBox.Name = "spectrumGr";
			this.OptionsGroupBox.Size = new System.Drawing.Size(347, 80);
			this.OptionsGroupBox.TabIndex = 29;
			this.OptionsGroupBox.TabStop = false;
			//
			// RangeEndInput
			//
			this.RangeEndInput.Location = new System.Drawing.Point(198, 36);
			this.RangeEndInput.Name = "spectrumZeroPaddingNumUpdn";
			this.RangeEndInput.Size = new System.Drawing.Size(80, 26);
			this.RangeEndInput.TabIndex = 31;
			this.RangeEndInput.TextChanged += new System.EventHandler(this.OnResetMenuClick);
			//
			// LowerLimitUpDown
			//
			this.LowerLimitUpDown.Location = new System.Drawing.Point(81, 36);
			this.LowerLimitUpDown.Name = "spectrumWindowLenNumUpdn";
			this.LowerLimitUpDown.Size = new System.Drawing.Size(72, 26);
			this.LowerLimitUpDown.TabIndex = 30;
			this.LowerLimitUpDown.TextChanged += new System.EventHandler(this.OnResetButtonClick);
			//
			// titleLabel
			//
			this.titleLabel.AutoSize = true;
			this.titleLabel.Location = new System.Drawing.Point(7, 39);
			this.titleLabel.Name = "spectrumZeroPaddingLb";
			this.titleLabel.Size = new System.Drawing.Size(71, 19);
			this.titleLabel.TabIndex = 11;
			this.titleLabel.Text = "Zero Padding :";
			this.titleLabel.TextAlign = System.Drawing.ContentAlignment.TopRight;
			//
			// spectrumPsdLb
			//
			this.spectrumPsdLb.AutoSize = true;
			this.spectrumPsdLb.Location = new System.Drawing.Point(154, 39);
			this.spectrumPsdLb.Name = "spectrumPsdLb";
			this.spectrumPsdLb.Size = new System.Drawing.Size(42, 19);
			this.spectrumPsdLb.TabIndex = 21;
			this.spectrumPsdLb.Text = "Funkcja PSD";
			//
			// unitLabel
			//
			this.unitLabel.AutoSize = true;
			this.unitLabel.Location = new System.Drawing.Point(284, 39);
			this.unitLabel.Name = "spectrumWindowLenLb";
			this.unitLabel.Size = new System.Drawing.Size(38, 19);
			this.unitLabel.TabIndex = 22;
			this.unitLabel.Text = "[mA]";
			//
			// ResultLabel
			//
			this.ResultLabel.AutoSize = true;
			this.ResultLabel.Location = new System.Drawing.Point(187, 112);
			this.ResultLabel.Name = "loadCoeffsBt";
			this.ResultLabel.Size = new System.Drawing.Size(37, 19);
			this.ResultLabel.TabIndex = 18;
			this.ResultLabel.Text = EncodedStringTable.ReadPrefixedString(15054);
			//
			// InputCombo
			//
			this.InputCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.Simple;
			this.InputCombo.FormattingEnabled = true;
			this.InputCombo.Location = new System.Drawing.Point(229, 109);
			this.InputCombo.Name = "analysisParamsComboBox";
			this.InputCombo.Size = new System.Drawing.Size(120, 27);
			this.InputCombo.TabIndex = 13;
			this.InputCombo.TextChanged += new System.EventHandler(this.OnDisplayModeChanged);
			//
			// tabDataTabPage
			//
			this.tabDataTabPage.BackColor = System.Drawing.SystemColors.Control;
			this.tabDataTabPage.Controls.Add(this.OverlayCheckBox);
			this.tabDataTabPage.Controls.Add(this.OptionsGroup);
			this.tabDataTabPage.Controls.Add(this.RunButton);
			this.tabDataTabPage.Controls.Add(this.chartTypeLbl);
			this.tabDataTabPage.Controls.Add(this.ChartTypeSelector);
			this.tabDataTabPage.Location = new System.Drawing.Point(4, 22);
			this.tabDataTabPage.Name = "tabDataTabPage";
			this.tabDataTabPage.Padding = new System.Windows.Forms.Padding(3, 3, 3, 3);
			this.tabDataTabPage.Size = new System.Drawing.Size(360, 272);
			this.tabDataTabPage.TabIndex = 4;
			this.tabDataTabPage.Text = "Dane";
			//
			// OverlayCheckBox
			//
			this.OverlayCheckBox.AutoSize = true;
			this.OverlayCheckBox.Location = new System.Drawing.Point(150, 230);
			this.OverlayCheckBox.Name = "zeroCrossingsShowDataCb";
			this.OverlayCheckBox.Size = new System.Drawing.Size(198, 23);
			this.OverlayCheckBox.TabIndex = 7;
			this.OverlayCheckBox.Text = "Wartość";
			this.OverlayCheckBox.UseVisualStyleBackColor = true;
			this.OverlayCheckBox.CheckedChanged += new System.EventHandler(this.OnOverlayCheckedChanged);
			//
			// OptionsGroup
			//
			this.OptionsGroup.Controls.Add(this.statusBox);
			this.OptionsGroup.Controls.Add(this.sourceLbl);
			this.OptionsGroup.Controls.Add(this.maxUnitLbl);
			this.OptionsGroup.Controls.Add(this.minUnitLbl);
			this.OptionsGroup.Controls.Add(this.MaxValueInput);
			this.OptionsGroup.Controls.Add(this.MinValueInput);
			this.OptionsGroup.Controls.Add(this.SourceSelector);
			this.OptionsGroup.Controls.Add(this.maxValueLbl);
			this.OptionsGroup.Controls.Add(this.minValueLbl);
			this.OptionsGroup.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.5F, System.Drawing.FontStyle.Bold);
			this.OptionsGroup.Location = new System.Drawing.Point(6, 52);
			this.OptionsGroup.Name = EncodedStringTable.ReadPrefixedString(23543);
			this.OptionsGroup.Size = new System.Drawing.Size(347, 169);
			this.OptionsGroup.TabIndex = 5;
			this.OptionsGroup.TabStop = false;
			this.OptionsGroup.Text = EncodedStringTable.ReadPrefixedString(23584);
			//
			// statusBox
			//
			this.statusBox.Font = new System.Drawing.Font(EncodedStringTable.ReadPrefixedString(538), 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.statusBox.Location = new System.Drawing.Point(223, 17);
			this.statusBox.Multiline = true;
			this.statusBox.Name = EncodedStringTable.ReadPrefixedString(23607);
			this.statusBox.Size = new System.Drawing.Size(118, 97);
			this.statusBox.TabIndex = 12;
			this.statusBox.Text = EncodedStringTable.ReadPrefixedString(1338);
			//
			// sourceLbl
			//
			this.sourceLbl.AutoSize = true;
			this.sourceLbl.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.5F);
			this.sourceLbl.Location = new System.Drawing.Point(6, 120);
			this.sourceLbl.Name = EncodedStringTable.ReadPrefixedString(23642);
			this.sourceLbl.Size = new System.Drawing.Size(103, 19);
			this.sourceLbl.TabIndex = 11;
			this.sourceLbl.Text = EncodedStringTable.ReadPrefixedString(23657);
			this.sourceLbl.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			//
			// maxUnitLbl
			//
			this.maxUnitLbl.AutoSize = true;
			this.maxUnitLbl.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.5F);
			this.maxUnitLbl.Location = new System.Drawing.Point(176, 74);
			this.maxUnitLbl.Name = EncodedStringTable.ReadPrefixedString(12309);
			this.maxUnitLbl.Size = new System.Drawing.Size(31, 19);
			this.maxUnitLbl.TabIndex = 10;
			this.maxUnitLbl.Text = EncodedStringTable.ReadPrefixedString(23686);
			//
			// minUnitLbl
			//
			this.minUnitLbl.AutoSize = true;
			this.minUnitLbl.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.5F);
			this.minUnitLbl.Location = new System.Drawing.Point(176, 33);
			this.minUnitLbl.Name = EncodedStringTable.ReadPrefixedString(23695);
			this.minUnitLbl.Size = new System.Drawing.Size(31, 19);
			this.minUnitLbl.TabIndex = 9;
			this.minUnitLbl.Text = EncodedStringTable.ReadPrefixedString(23686);
			//
			// MaxValueInput
			//
			this.MaxValueInput.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.5F);
			this.MaxValueInput.Location = new System.Drawing.Point(116, 71);
			this.MaxValueInput.Name = EncodedStringTable.ReadPrefixedString(23710);
			this.MaxValueInput.Size = new System.Drawing.Size(53, 26);
			this.MaxValueInput.TabIndex = 8;
			this.MaxValueInput.TextChanged += new System.EventHandler(this.OnMaxValueChanged);
			//
			// MinValueInput
			//
			this.MinValueInput.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.5F);
			this.MinValueInput.Location = new System.Drawing.Point(116, 29);
			this.MinValueInput.Name = EncodedStringTable.ReadPrefixedString(23731);
			this.MinValueInput.Size = new System.Drawing.Size(53, 26);
			this.MinValueInput.TabIndex = 7;
			this.MinValueInput.TextChanged += new System.EventHandler(this.OnMinValueChanged);
			//
			// SourceSelector
			//
			this.SourceSelector.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.SourceSelector.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.5F);
			this.SourceSelector.FormattingEnabled = true;
			this.SourceSelector.Location = new System.Drawing.Point(116, 115);
			this.SourceSelector.Name = EncodedStringTable.ReadPrefixedString(23752);
			this.SourceSelector.Size = new System.Drawing.Size(53, 27);
			this.SourceSelector.TabIndex = 6;
			this.SourceSelector.SelectedIndexChanged += new System.EventHandler(this.OnEnableRunClicked);
			//
			// maxValueLbl
			//
			this.maxValueLbl.AutoSize = true;
			this.maxValueLbl.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.5F);
			this.maxValueLbl.Location = new System.Drawing.Point(6, 74);
			this.maxValueLbl.Name = EncodedStringTable.ReadPrefixedString(23785);
			this.maxValueLbl.Size = new System.Drawing.Size(105, 19);
			this.maxValueLbl.TabIndex = 5;
			this.maxValueLbl.Text = EncodedStringTable.ReadPrefixedString(23800);
			this.maxValueLbl.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			//
			// minValueLbl
			//
			this.minValueLbl.AutoSize = true;
			this.minValueLbl.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.5F);
			this.minValueLbl.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.minValueLbl.Location = new System.Drawing.Point(19, 33);
			this.minValueLbl.Name = EncodedStringTable.ReadPrefixedString(11939);
			this.minValueLbl.Size = new System.Drawing.Size(90, 19);
			this.minValueLbl.TabIndex = 4;
			this.minValueLbl.Text = EncodedStringTable.ReadPrefixedString(23831);
			this.minValueLbl.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			//
			// RunButton
			//
			this.RunButton.Location = new System.Drawing.Point(11, 226);
			this.RunButton.Name = EncodedStringTable.ReadPrefixedString(23854);
			this.RunButton.Size = new System.Drawing.Size(66, 30);
			this.RunButton.TabIndex = 6;
			this.RunButton.Text = EncodedStringTable.ReadPrefixedString(10647);
			this.RunButton.UseVisualStyleBackColor = true;
			this.RunButton.Click += new System.EventHandler(this.OnGenerateClicked);
			//
			// chartTypeLbl
			//
			this.chartTypeLbl.AutoSize = true;
			this.chartTypeLbl.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.5F);
			this.chartTypeLbl.Location = new System.Drawing.Point(7, 20);
			this.chartTypeLbl.Name = EncodedStringTable.ReadPrefixedString(23879);
			this.chartTypeLbl.Size = new System.Drawing.Size(72, 19);
			this.chartTypeLbl.TabIndex = 3;
			this.chartTypeLbl.Text = EncodedStringTable.ReadPrefixedString(23894);
			//
			// ChartTypeSelector
			//
			this.ChartTypeSelector.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.ChartTypeSelector.FormattingEnabled = true;
			this.ChartTypeSelector.Location = new System.Drawing.Point(86, 16);
			this.ChartTypeSelector.Name = EncodedStringTable.ReadPrefixedString(23915);
			this.ChartTypeSelector.Size = new System.Drawing.Size(139, 27);
			this.ChartTypeSelector.TabIndex = 2;
			this.ChartTypeSelector.SelectedIndexChanged += new System.EventHandler(this.OnChartTypeSelected);
			//
			// plotChart
			//
			this.plotChart.BackColor = System.Drawing.Color.Transparent;
			chartArea2.Name = EncodedStringTable.ReadPrefixedString(8380);
			this.plotChart.ChartAreas.Add(chartArea2);
			this.plotChart.Dock = System.Windows.Forms.DockStyle.Fill;
			this.plotChart.Location = new System.Drawing.Point(0, 0);
			this.plotChart.Margin = new System.Windows.Forms.Padding(1, 4, 4, 4);
			this.plotChart.MinimumSize = new System.Drawing.Size(27, 25);
			this.plotChart.Name = EncodedStringTable.ReadPrefixedString(23952);
			this.plotChart.Padding = new System.Windows.Forms.Padding(1);
			series9.ChartArea = EncodedStringTable.ReadPrefixedString(8380);
			series9.ChartType = System.Windows.Forms.DataVisualization.Charting.SeriesChartType.Point;
			series9.Name = "Summary";
			series10.ChartArea = EncodedStringTable.ReadPrefixedString(8380);
			series10.ChartType = System.Windows.Forms.DataVisualization.Charting.SeriesChartType.Point;
			series10.Name = "SignalValue";
			series11.ChartArea = EncodedStringTable.ReadPrefixedString(8380);
			series11.ChartType = System.Windows.Forms.DataVisualization.Charting.SeriesChartType.Line;
			series11.Color = System.Drawing.Color.Firebrick;
			series11.Name = "Summary-Analyzed";
			series12.ChartArea = EncodedStringTable.ReadPrefixedString(8380);
			series12.ChartType = System.Windows.Forms.DataVisualization.Charting.SeriesChartType.Line;
			series12.Name = "Zeros";
			series13.ChartArea = EncodedStringTable.ReadPrefixedString(8380);
			series13.ChartType = System.Windows.Forms.DataVisualization.Charting.SeriesChartType.Line;
			series13.Name = "Data";
			series14.ChartArea = EncodedStringTable.ReadPrefixedString(8380);
			series14.ChartType = System.Windows.Forms.DataVisualization.Charting.SeriesChartType.Line;
			series14.Name = "Harmonic";
			series15.ChartArea = EncodedStringTable.ReadPrefixedString(8380);
			series15.ChartType = System.Windows.Forms.DataVisualization.Charting.SeriesChartType.Line;
			series15.Name = "CyclesData";
			series16.ChartArea = EncodedStringTable.ReadPrefixedString(8380);
			series16.ChartType = System.Windows.Forms.DataVisualization.Charting.SeriesChartType.Point;
			series16.Name = "Amplitude";
			series17.ChartArea = EncodedStringTable.ReadPrefixedString(8380);
			series17.ChartType = System.Windows.Forms.DataVisualization.Charting.SeriesChartType.Point;
			series17.Name = "SegmentSumary";
			this.plotChart.Series.Add(series9);
			this.plotChart.Series.Add(series10);
			this.plotChart.Series.Add(series11);
			this.plotChart.Series.Add(series12);
			this.plotChart.Series.Add(series13);
			this.plotChart.Series.Add(series14);
			this.plotChart.Series.Add(series15);
			this.plotChart.Series.Add(series16);
			this.plotChart.Series.Add(series17);
			this.plotChart.Size = new System.Drawing.Size(368, 355);
			this.plotChart.TabIndex = 0;
			this.plotChart.Text = EncodedStringTable.ReadPrefixedString(23990);
			this.plotChart.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler( this.OnChartMouseDown );
			this.plotChart.MouseDown += new System.Windows.Forms.MouseEventHandler( this.OnChartMouseMove2 );
			this.plotChart.MouseMove += new System.Windows.Forms.MouseEventHandler( this.OnChartMouseMove );
			this.plotChart.MouseUp += new System.Windows.Forms.MouseEventHandler( this.OnChartMouseUp );
			this.plotChart.MouseWheel += new System.Windows.Forms.MouseEventHandler( this.OnChartMouseWheel );
			//
			// gridColumn1
			//
			this.gridColumn1.Name = EncodedStringTable.ReadPrefixedString(24003);
			//
			// gridColumn2
			//
			this.gridColumn2.Name = EncodedStringTable.ReadPrefixedString(24018);
			//
			// gridColumn3
			//
			this.gridColumn3.Name = EncodedStringTable.ReadPrefixedString(24033);
			//
			// mainToolbar
			//
			this.mainToolbar.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.signalMenuToolStripButton,
				this.saveSplitButton,
				this.signalZoomingAxisOptionsTsdb,
				this.toolStripSeparator7,
				this.highlightOptionsTsdb,
				this.loadSplitButton,
				this.toolStripSeparator9,
				this.dragToggle,
				this.ModeDropDown,
				this.menuDropDown,
				this.signalViewCtrlSeparator,
				this.detailsToolStripButton,
				this.toolStripSeparator1,
				this.fullscreenSignalChartToolStripButton,
				this.toolStripSeparator3,
				this.saveSignalChartToolStripButton});
			this.mainToolbar.Location = new System.Drawing.Point(0, 0);
			this.mainToolbar.Name = "signalChartToolStrip";
			this.mainToolbar.Padding = new System.Windows.Forms.Padding(0);
			this.mainToolbar.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
			this.mainToolbar.Size = new System.Drawing.Size(977, 32);
			this.mainToolbar.TabIndex = 1;
			this.mainToolbar.Text = "toolStrip1";
			//
			// signalMenuToolStripButton
			//
			this.signalMenuToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.signalMenuToolStripButton.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.recentItem1,
				this.recentItem2,
				this.recentItem3,
				this.recentItem4});
			this.signalMenuToolStripButton.Image = ( (System.Drawing.Image)(resources.GetObject( "signalMenuToolStripButton.Image" )) );
			this.signalMenuToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.signalMenuToolStripButton.Name = "signalMenuToolStripButton";
			this.signalMenuToolStripButton.Size = new System.Drawing.Size(32, 29);
			this.signalMenuToolStripButton.Text = "Metody obsługi pliku z dźwiękiem";
			this.signalMenuToolStripButton.ButtonClick += new System.EventHandler(this.OnOpenDialogClick);
			//
			// recentItem1
			//
			this.recentItem1.Name = "openSignalMenuItem";
			this.recentItem1.Size = new System.Drawing.Size(135, 22);
			this.recentItem1.Text = "Otwórz sygnał";
			this.recentItem1.Click += new System.EventHandler(this.OnRecentFile0Click);
			//
			// recentItem2
			//
			this.recentItem2.Name = "saveSignalMenuItem";
			this.recentItem2.Size = new System.Drawing.Size(135, 22);
			this.recentItem2.Text = "Zapisz sygnał";
			this.recentItem2.Visible = false;
			this.recentItem2.Click += new System.EventHandler(this.OnRecentFile1Click);
			//
			// recentItem3
			//
			this.recentItem3.Name = "toolStripMenuItem1";
			this.recentItem3.Size = new System.Drawing.Size(135, 22);
			this.recentItem3.Text = "Zapisz do ostatnio";
			this.recentItem3.Click += new System.EventHandler(this.OnRecentFile2Click);
			//
			// recentItem4
			//
			this.recentItem4.Name = "exportToWavMenuItem";
			this.recentItem4.Size = new System.Drawing.Size(135, 22);
			this.recentItem4.Text = "Zapisz WAV";
			this.recentItem4.Click += new System.EventHandler(this.OnRecentFile3Click);
			//
			// saveSplitButton
			//
			this.saveSplitButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.saveSplitButton.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.rightViewMenuItem});
			this.saveSplitButton.Image = ( (System.Drawing.Image)(resources.GetObject( "viewSignalsToolStripButton.Image" )) );
			this.saveSplitButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.saveSplitButton.Name = "viewSignalsToolStripButton";
			this.saveSplitButton.Size = new System.Drawing.Size(32, 29);
			this.saveSplitButton.Text = "Wszystkie sygnały";
			this.saveSplitButton.ButtonClick += new System.EventHandler(this.ViewSignalsToolStripButtonClick);
			//
			// rightViewMenuItem
			//
			this.rightViewMenuItem.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			this.rightViewMenuItem.Name = "rightViewMenuItem";
			this.rightViewMenuItem.Size = new System.Drawing.Size(152, 22);
			this.rightViewMenuItem.Text = "Prawa polaryzacja";
			this.rightViewMenuItem.Click += new System.EventHandler(this.rightViewMenuItemClick);
			//
			// signalZoomingAxisOptionsTsdb
			//
			this.signalZoomingAxisOptionsTsdb.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.signalZoomingAxisOptionsTsdb.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.toolStripSeparator6});
			this.signalZoomingAxisOptionsTsdb.Image = ((System.Drawing.Image)(ImageResources.FolderOpen_24x24_72));
			this.signalZoomingAxisOptionsTsdb.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.signalZoomingAxisOptionsTsdb.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.signalZoomingAxisOptionsTsdb.Name = "signalZoomingAxisOptionsTsdb";
			this.signalZoomingAxisOptionsTsdb.Size = new System.Drawing.Size(33, 29);
			this.signalZoomingAxisOptionsTsdb.Text = "Opcje zoomowania i przesuwania osi";
			this.signalZoomingAxisOptionsTsdb.Click += new System.EventHandler(this.OnRefreshPathsClicked);
			//
			// toolStripSeparator6
			//
			this.toolStripSeparator6.Name = "toolStripSeparator6";
			this.toolStripSeparator6.Size = new System.Drawing.Size(57, 6);
			//
			// toolStripSeparator7
			//
			this.toolStripSeparator7.Margin = new System.Windows.Forms.Padding(5, 0, 2, 0);
			this.toolStripSeparator7.Name = "toolStripSeparator7";
			this.toolStripSeparator7.Size = new System.Drawing.Size(6, 32);
			//
			// highlightOptionsTsdb
			//
			this.highlightOptionsTsdb.AutoSize = false;
			this.highlightOptionsTsdb.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.highlightOptionsTsdb.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.toolStripSeparator8});
			this.highlightOptionsTsdb.Image = ( (System.Drawing.Image)(resources.GetObject( "highlightOptionsTsdb.Image" )) );
			this.highlightOptionsTsdb.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.highlightOptionsTsdb.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.highlightOptionsTsdb.Name = "highlightOptionsTsdb";
			this.highlightOptionsTsdb.Size = new System.Drawing.Size(61, 29);
			this.highlightOptionsTsdb.Text = "== ZAZN ==";
			this.highlightOptionsTsdb.ToolTipText = "•";
			this.highlightOptionsTsdb.Click += new System.EventHandler(this.OnViewRefresh);
			//
			// toolStripSeparator8
			//
			this.toolStripSeparator8.Name = "toolStripSeparator8";
			this.toolStripSeparator8.Size = new System.Drawing.Size(57, 6);
			//
			// loadSplitButton
			//
			this.loadSplitButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.loadSplitButton.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.viewMenuItem,
				this.clearMenuItem});
			this.loadSplitButton.Image = ((System.Drawing.Image)(ImageResources.Export));
			this.loadSplitButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.loadSplitButton.Margin = new System.Windows.Forms.Padding(5, 1, 0, 2);
			this.loadSplitButton.Name = "configurationSplitButton";
			this.loadSplitButton.Size = new System.Drawing.Size(32, 29);
			this.loadSplitButton.Text = EncodedStringTable.ReadPrefixedString(25137);
			this.loadSplitButton.ToolTipText = "Ekran Zaawansowany";
			//
			// viewMenuItem
			//
			this.viewMenuItem.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			this.viewMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.summaryMenuItem,
				this.spectrumMenuItem,
				this.histogramMenuItem,
				this.zeroCrossingMenuItem,
				this.viewFifthMenuItem,
				this.viewSixthMenuItem});
			this.viewMenuItem.Name = "viewMenuItem";
			this.viewMenuItem.Size = new System.Drawing.Size(182, 22);
			this.viewMenuItem.Text = "Widoki";
			//
			// summaryMenuItem
			//
			this.summaryMenuItem.Name = "summaryMenuItem";
			this.summaryMenuItem.Size = new System.Drawing.Size(126, 22);
			this.summaryMenuItem.Text = "Podsumowanie";
			this.summaryMenuItem.Click += new System.EventHandler(this.OnExportWithChartClicked);
			//
			// spectrumMenuItem
			//
			this.spectrumMenuItem.Name = "spectrumMenuItem";
			this.spectrumMenuItem.Size = new System.Drawing.Size(126, 22);
			this.spectrumMenuItem.Text = EncodedStringTable.ReadPrefixedString(8941);
			this.spectrumMenuItem.Click += new System.EventHandler(this.OnExportWithChartClicked);
			//
			// histogramMenuItem
			//
			this.histogramMenuItem.Name = "histogramMenuItem";
			this.histogramMenuItem.Size = new System.Drawing.Size(126, 22);
			this.histogramMenuItem.Text = "Spektrogram";
			this.histogramMenuItem.Click += new System.EventHandler(this.OnExportWithChartClicked);
			//
			// zeroCrossingMenuItem
			//
			this.zeroCrossingMenuItem.Name = "zeroCrossingMenuItem";
			this.zeroCrossingMenuItem.Size = new System.Drawing.Size(126, 22);
			this.zeroCrossingMenuItem.Text = "Przejścia 0";
			this.zeroCrossingMenuItem.Click += new System.EventHandler(this.OnExportWithChartClicked);
			//
			// viewFifthMenuItem
			//
			this.viewFifthMenuItem.Name = EncodedStringTable.ReadPrefixedString(25492);
			this.viewFifthMenuItem.Size = new System.Drawing.Size(126, 22);
			this.viewFifthMenuItem.Text = EncodedStringTable.ReadPrefixedString(9101);
			this.viewFifthMenuItem.Click += new System.EventHandler(this.OnExportWithChartClicked);
			//
			// viewSixthMenuItem
			//
			this.viewSixthMenuItem.Name = EncodedStringTable.ReadPrefixedString(25545);
			this.viewSixthMenuItem.Size = new System.Drawing.Size(126, 22);
			this.viewSixthMenuItem.Text = EncodedStringTable.ReadPrefixedString(9149);
			this.viewSixthMenuItem.Click += new System.EventHandler(this.OnExportWithChartClicked);
			//
			// clearMenuItem
			//
			this.clearMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.clearSummaryMenuItem,
				this.clearSpectrumMenuItem,
				this.clearHistogramMenuItem,
				this.clearZeroCrossingMenuItem,
				this.clearFifthMenuItem,
				this.clearSixthMenuItem});
			this.clearMenuItem.Name = "clearMenuItem";
			this.clearMenuItem.Size = new System.Drawing.Size(182, 22);
			this.clearMenuItem.Text = "Usuń pomiar";
			//
			// clearSummaryMenuItem
			//
			this.clearSummaryMenuItem.Name = "clearSummaryMenuItem";
			this.clearSummaryMenuItem.Size = new System.Drawing.Size(126, 22);
			this.clearSummaryMenuItem.Text = "Podsumowanie";
			this.clearSummaryMenuItem.Click += new System.EventHandler(this.OnExportDataClicked);
			//
			// clearSpectrumMenuItem
			//
			this.clearSpectrumMenuItem.Name = "clearSpectrumMenuItem";
			this.clearSpectrumMenuItem.Size = new System.Drawing.Size(126, 22);
			this.clearSpectrumMenuItem.Text = EncodedStringTable.ReadPrefixedString(8941);
			this.clearSpectrumMenuItem.Click += new System.EventHandler(this.OnExportDataClicked);
			//
			// clearHistogramMenuItem
			//
			this.clearHistogramMenuItem.Name = EncodedStringTable.ReadPrefixedString(25778);
			this.clearHistogramMenuItem.Size = new System.Drawing.Size(126, 22);
			this.clearHistogramMenuItem.Text = "Spektrogram";
			this.clearHistogramMenuItem.Click += new System.EventHandler(this.OnExportDataClicked);
			//
			// clearZeroCrossingMenuItem
			//
			this.clearZeroCrossingMenuItem.Name = "clearZeroCrossingMenuItem";
			this.clearZeroCrossingMenuItem.Size = new System.Drawing.Size(126, 22);
			this.clearZeroCrossingMenuItem.Text = "Przejścia 0";
			this.clearZeroCrossingMenuItem.Click += new System.EventHandler(this.OnExportDataClicked);
			//
			// clearFifthMenuItem
			//
			this.clearFifthMenuItem.Name = EncodedStringTable.ReadPrefixedString(25902);
			this.clearFifthMenuItem.Size = new System.Drawing.Size(126, 22);
			this.clearFifthMenuItem.Text = EncodedStringTable.ReadPrefixedString(9101);
			this.clearFifthMenuItem.Click += new System.EventHandler(this.OnExportDataClicked);
			//
			// clearSixthMenuItem
			//
			this.clearSixthMenuItem.Name = EncodedStringTable.ReadPrefixedString(25963);
			this.clearSixthMenuItem.Size = new System.Drawing.Size(126, 22);
			this.clearSixthMenuItem.Text = EncodedStringTable.ReadPrefixedString(9149);
			this.clearSixthMenuItem.Click += new System.EventHandler(this.OnExportDataClicked);
			//
			// toolStripSeparator9
			//
			this.toolStripSeparator9.Margin = new System.Windows.Forms.Padding(5, 0, 2, 0);
			this.toolStripSeparator9.Name = "toolStripSeparator9";
			this.toolStripSeparator9.Size = new System.Drawing.Size(6, 32);
			//
			// dragToggle
			//
			this.dragToggle.BackColor = System.Drawing.SystemColors.ControlDarkDark;
			this.dragToggle.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
			this.dragToggle.Checked = true;
			this.dragToggle.CheckState = System.Windows.Forms.CheckState.Checked;
			this.dragToggle.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.dragToggle.Image = ((System.Drawing.Image)(ImageResources.DmBitmap));
			this.dragToggle.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.dragToggle.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.dragToggle.Margin = new System.Windows.Forms.Padding(0, 1, 7, 2);
			this.dragToggle.Name = "audioSignalsToolStripButton";
			this.dragToggle.Size = new System.Drawing.Size(28, 29);
			this.dragToggle.Text = "DM";
			this.dragToggle.TextImageRelation = System.Windows.Forms.TextImageRelation.Overlay;
			this.dragToggle.ToolTipText = "Włącza / Wyłącza DM";
			this.dragToggle.Click += new System.EventHandler(this.OnToggleClick);
			//
			// ModeDropDown
			//
			this.ModeDropDown.AutoSize = false;
			this.ModeDropDown.BackColor = System.Drawing.Color.White;
			this.ModeDropDown.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			this.ModeDropDown.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.toolStripSeparator4});
			this.ModeDropDown.Image = ( (System.Drawing.Image)(resources.GetObject( "exportSignalSpectrumMenuItem.Image" )) );
			this.ModeDropDown.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.ModeDropDown.Name = "exportSignalSpectrumMenuItem";
			this.ModeDropDown.Size = new System.Drawing.Size(210, 29);
			this.ModeDropDown.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.ModeDropDown.ToolTipText = "Eksport danych podsumowania i danych z analizy";
			//
			// toolStripSeparator4
			//
			this.toolStripSeparator4.Name = "toolStripSeparator4";
			this.toolStripSeparator4.Size = new System.Drawing.Size(57, 6);
			//
			// menuDropDown
			//
			this.menuDropDown.AutoSize = false;
			this.menuDropDown.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.menuDropDown.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.toolStripSeparator2});
			this.menuDropDown.Image = ((System.Drawing.Image)(ImageResources.FsBitmap));
			this.menuDropDown.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
			this.menuDropDown.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.menuDropDown.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.menuDropDown.Name = EncodedStringTable.ReadPrefixedString(26290);
			this.menuDropDown.ShowDropDownArrow = false;
			this.menuDropDown.Size = new System.Drawing.Size(32, 22);
			this.menuDropDown.Text = EncodedStringTable.ReadPrefixedString(26341);
			this.menuDropDown.ToolTipText = EncodedStringTable.ReadPrefixedString(26346);
			this.menuDropDown.Click += new System.EventHandler(this.OnDisplayToggled);
			//
			// toolStripSeparator2
			//
			this.toolStripSeparator2.Name = "toolStripSeparator2";
			this.toolStripSeparator2.Size = new System.Drawing.Size(57, 6);
			//
			// signalViewCtrlSeparator
			//
			this.signalViewCtrlSeparator.Name = "signalViewCtrlSeparator";
			this.signalViewCtrlSeparator.Size = new System.Drawing.Size(6, 32);
			//
			// detailsToolStripButton
			//
			this.detailsToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.detailsToolStripButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.detailsToolStripButton.Image = ((System.Drawing.Image)(ImageResources.HzBitmap));
			this.detailsToolStripButton.ImageAlign = System.Drawing.ContentAlignment.BottomCenter;
			this.detailsToolStripButton.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.detailsToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.detailsToolStripButton.Margin = new System.Windows.Forms.Padding(5, 1, 0, 2);
			this.detailsToolStripButton.Name = EncodedStringTable.ReadPrefixedString(26420);
			this.detailsToolStripButton.Size = new System.Drawing.Size(28, 29);
			this.detailsToolStripButton.Text = EncodedStringTable.ReadPrefixedString(26475);
			this.detailsToolStripButton.ToolTipText = EncodedStringTable.ReadPrefixedString(26484);
			this.detailsToolStripButton.Click += new System.EventHandler(this.ShowDetailForm);
			//
			// toolStripSeparator1
			//
			this.toolStripSeparator1.Margin = new System.Windows.Forms.Padding(5, 0, 5, 0);
			this.toolStripSeparator1.Name = "toolStripSeparator1";
			this.toolStripSeparator1.Size = new System.Drawing.Size(6, 32);
			//
			// fullscreenSignalChartToolStripButton
			//
			this.fullscreenSignalChartToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.fullscreenSignalChartToolStripButton.Image = ((System.Drawing.Image)(ImageResources.SaBitmap));
			this.fullscreenSignalChartToolStripButton.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.fullscreenSignalChartToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.fullscreenSignalChartToolStripButton.Name = "fullscreenSignalChartToolStripButton";
			this.fullscreenSignalChartToolStripButton.Size = new System.Drawing.Size(28, 29);
			this.fullscreenSignalChartToolStripButton.Text = "SA";
			this.fullscreenSignalChartToolStripButton.ToolTipText = "Pełny ekran";
			this.fullscreenSignalChartToolStripButton.Click += new System.EventHandler(this.FullscreenSignalChartToolStripButtonClick);
			//
			// toolStripSeparator3
			//
			this.toolStripSeparator3.Margin = new System.Windows.Forms.Padding(5, 0, 5, 0);
			this.toolStripSeparator3.Name = "toolStripSeparator3";
			this.toolStripSeparator3.Size = new System.Drawing.Size(6, 32);
			//
			// saveSignalChartToolStripButton
			//
			this.saveSignalChartToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.saveSignalChartToolStripButton.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.copyImageToClipboardToolStripMenuItem,
				this.signalSaveChartImageMenuItem1,
				this.toolStripSeparator5,
				this.signalReportsSaveImageMenuItem});
			this.saveSignalChartToolStripButton.Image = ( (System.Drawing.Image)(resources.GetObject( "saveSignalChartToolStripButton.Image" )) );
			this.saveSignalChartToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.saveSignalChartToolStripButton.Name = "saveSignalChartToolStripButton";
			this.saveSignalChartToolStripButton.Size = new System.Drawing.Size(29, 29);
			this.saveSignalChartToolStripButton.Text = "Eksportuj obraz wykresu";
			//
			// copyImageToClipboardToolStripMenuItem
			//
			this.copyImageToClipboardToolStripMenuItem.Name = "copyImageToClipboardToolStripMenuItem";
			this.copyImageToClipboardToolStripMenuItem.Size = new System.Drawing.Size(179, 22);
			this.copyImageToClipboardToolStripMenuItem.Text = "Skopiuj do schowka";
			this.copyImageToClipboardToolStripMenuItem.Click += new System.EventHandler(this.OnOpenAppFolderClicked);
			//
			// signalSaveChartImageMenuItem1
			//
			this.signalSaveChartImageMenuItem1.Name = "signalSaveChartImageMenuItem1";
			this.signalSaveChartImageMenuItem1.Size = new System.Drawing.Size(179, 22);
			this.signalSaveChartImageMenuItem1.Text = "Właściwości dźwięku";
			this.signalSaveChartImageMenuItem1.Click += new System.EventHandler(this.OnOpenHelpClicked);
			//
			// toolStripSeparator5
			//
			this.toolStripSeparator5.Name = "toolStripSeparator5";
			this.toolStripSeparator5.Size = new System.Drawing.Size(176, 6);
			//
			// signalReportsSaveImageMenuItem
			//
			this.signalReportsSaveImageMenuItem.Name = "signalReportsSaveImageMenuItem";
			this.signalReportsSaveImageMenuItem.Size = new System.Drawing.Size(179, 22);
			this.signalReportsSaveImageMenuItem.Text = "Podsumowanie + Fala";
			this.signalReportsSaveImageMenuItem.Click += new System.EventHandler(this.OnShowDetailsClicked);
			//
			// statusStrip
			//
			this.statusStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.StatusLabel,
				this.statusLabel});
			this.statusStrip.Location = new System.Drawing.Point(0, 690);
			this.statusStrip.Name = "statusStrip";
			this.statusStrip.Padding = new System.Windows.Forms.Padding(1, 0, 19, 0);
			this.statusStrip.Size = new System.Drawing.Size(977, 22);
			this.statusStrip.TabIndex = 2;
			this.statusStrip.Text = "statusStrip1";
			//
			// StatusLabel
			//
			this.StatusLabel.Image = ((System.Drawing.Image)(ImageResources.Complete_ok));
			this.StatusLabel.Name = "signalNameStatusLb";
			this.StatusLabel.Size = new System.Drawing.Size(133, 17);
			this.StatusLabel.Text = "toolStripStatusLabel1";
			//
			// statusLabel
			//
			this.statusLabel.Name = "statusBarLabel";
			this.statusLabel.Size = new System.Drawing.Size(824, 17);
			this.statusLabel.Spring = true;
			this.statusLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			//
			// dataGridViewImageColumn1
			//
			this.dataGridViewImageColumn1.FillWeight = 68.5279F;
			this.dataGridViewImageColumn1.HeaderText = "t";
			this.dataGridViewImageColumn1.Name = "dataGridViewImageColumn1";
			//
			// dataGridViewImageColumn2
			//
			this.dataGridViewImageColumn2.FillWeight = 147.6327F;
			this.dataGridViewImageColumn2.HeaderText = "U";
			this.dataGridViewImageColumn2.Name = "dataGridViewImageColumn2";
			//
			// dataGridViewImageColumn3
			//
			this.dataGridViewImageColumn3.FillWeight = 83.83932F;
			this.dataGridViewImageColumn3.HeaderText = "I";
			this.dataGridViewImageColumn3.Name = "dataGridViewImageColumn3";
			//
			// ActionMenu
			//
			this.ActionMenu.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.25F);
			this.ActionMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.unlockSignalOnTimeToolStripMenuItem,
				this.exportParentMenuItem,
				this.actionMenuSeparator,
				this.openReportMenuItem});
			this.ActionMenu.Name = "signalChartContextMenu";
			this.ActionMenu.ShowImageMargin = false;
			this.ActionMenu.Size = new System.Drawing.Size(180, 82);
			//
			// unlockSignalOnTimeToolStripMenuItem
			//
			this.unlockSignalOnTimeToolStripMenuItem.Name = "unlockSignalOnTimeToolStripMenuItem";
			this.unlockSignalOnTimeToolStripMenuItem.Size = new System.Drawing.Size(179, 24);
			this.unlockSignalOnTimeToolStripMenuItem.Text = "Dźwięk na czasie";
			this.unlockSignalOnTimeToolStripMenuItem.Click += new System.EventHandler(this.OnLoadClicked);
			//
			// exportParentMenuItem
			//
			this.exportParentMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.ExportMenuItem,
				this.exportSecondMenuItem});
			this.exportParentMenuItem.Name = EncodedStringTable.ReadPrefixedString(27334);
			this.exportParentMenuItem.Size = new System.Drawing.Size(179, 24);
			this.exportParentMenuItem.Text = EncodedStringTable.ReadPrefixedString(27393);
			//
			// ExportMenuItem
			//
			this.ExportMenuItem.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			this.ExportMenuItem.Name = EncodedStringTable.ReadPrefixedString(27430);
			this.ExportMenuItem.Size = new System.Drawing.Size(162, 24);
			this.ExportMenuItem.Text = EncodedStringTable.ReadPrefixedString(27477);
			this.ExportMenuItem.Click += new System.EventHandler(this.OnMenuOpening);
			//
			// exportSecondMenuItem
			//
			this.exportSecondMenuItem.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			this.exportSecondMenuItem.Name = EncodedStringTable.ReadPrefixedString(27490);
			this.exportSecondMenuItem.Size = new System.Drawing.Size(162, 24);
			this.exportSecondMenuItem.Text = EncodedStringTable.ReadPrefixedString(27551);
			this.exportSecondMenuItem.Click += new System.EventHandler(this.OnMenuClosing);
			//
			// actionMenuSeparator
			//
			this.actionMenuSeparator.Name = EncodedStringTable.ReadPrefixedString(27580);
			this.actionMenuSeparator.Size = new System.Drawing.Size(176, 6);
			//
			// openReportMenuItem
			//
			this.openReportMenuItem.Name = EncodedStringTable.ReadPrefixedString(27621);
			this.openReportMenuItem.Size = new System.Drawing.Size(179, 24);
			this.openReportMenuItem.Text = EncodedStringTable.ReadPrefixedString(27666);
			this.openReportMenuItem.Click += new System.EventHandler(this.OnOpenReportClicked);
			//
			// RowMenu
			//
			this.RowMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.rowMenuSeparator,
				this.RowMenuItemOne,
				this.RowMenuItemTwo});
			this.RowMenu.Name = "summaryChartContextMenu";
			this.RowMenu.ShowImageMargin = false;
			this.RowMenu.Size = new System.Drawing.Size(113, 54);
			this.RowMenu.Text = "Mark summary";
			//
			// rowMenuSeparator
			//
			this.rowMenuSeparator.Name = EncodedStringTable.ReadPrefixedString(9472);
			this.rowMenuSeparator.Size = new System.Drawing.Size(109, 6);
			//
			// RowMenuItemOne
			//
			this.RowMenuItemOne.Name = "labelsToolStripMenuItem";
			this.RowMenuItemOne.Size = new System.Drawing.Size(112, 22);
			this.RowMenuItemOne.Text = "Ukryj opis";
			this.RowMenuItemOne.Click += new System.EventHandler(this.OnRefreshClick);
			//
			// RowMenuItemTwo
			//
			this.RowMenuItemTwo.Name = EncodedStringTable.ReadPrefixedString(27835);
			this.RowMenuItemTwo.Size = new System.Drawing.Size(112, 22);
			this.RowMenuItemTwo.Text = EncodedStringTable.ReadPrefixedString(27874);
			this.RowMenuItemTwo.Click += new System.EventHandler(this.OnActionClick);
			//
			// fileDialog
			//
			this.fileDialog.FileName = "openDataFileDialog";
			//
			// analyzerChartContextMenu
			//
			this.analyzerChartContextMenu.Name = "analyzerChartContextMenu";
			this.analyzerChartContextMenu.Size = new System.Drawing.Size(61, 4);
			//
			// MainForm3
			//
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.ClientSize = new System.Drawing.Size(977, 712);
			this.Controls.Add(this.outerSplitContainer);
			this.Controls.Add(this.statusStrip);
			this.Controls.Add(this.mainToolbar);
			this.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.5F);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
			this.MinimumSize = new System.Drawing.Size(950, 726);
			this.Name = "MainForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Dźwięk - Raport Analizatora";
			this.AllowDrop = true;
			this.Activated += new System.EventHandler( this.EnableTracking );
			this.Closing += new System.ComponentModel.CancelEventHandler( this.OnFormClosing );
			this.Deactivate += new System.EventHandler( this.DisableTracking );
			this.DragDrop += new System.Windows.Forms.DragEventHandler( this.OnDragDrop );
			this.DragEnter += new System.Windows.Forms.DragEventHandler( this.OnDragEnter );
			this.Load += new System.EventHandler(this.HandleLoad);
			this.Resize += new System.EventHandler( this.OnFormResize );
			this.outerSplitContainer.Panel1.ResumeLayout(false);
			this.outerSplitContainer.Panel2.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.outerSplitContainer)).EndInit();
			this.outerSplitContainer.ResumeLayout(false);
			this.rightPanelFlowPanel.ResumeLayout(false);
			this.signalsOriginalGr.ResumeLayout(false);
			this.signalsOriginalGr.PerformLayout();
			this.signalsGr.ResumeLayout(false);
			this.signalsProcessingGr.ResumeLayout(false);
			this.signalsProcessingGr.PerformLayout();
			this.legendPanel.ResumeLayout(false);
			this.displayOptionsGroup.ResumeLayout(false);
			this.displayOptionsGroup.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.okPicture)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.alertPicture)).EndInit();
			this.controlPanel.ResumeLayout(false);
			this.chartOptionsGroup.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.invalidIcon)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.validIcon)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.chart)).EndInit();
			this.innerSplitContainer.Panel1.ResumeLayout(false);
			this.innerSplitContainer.Panel2.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.innerSplitContainer)).EndInit();
			this.innerSplitContainer.ResumeLayout(false);
			this.mainTabs.ResumeLayout(false);
			this.displayTabPage.ResumeLayout(false);
			this.displayTabPage.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.FirstGrid)).EndInit();
			this.analyzerTabPage.ResumeLayout(false);
			this.analyzerTabPage.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.numericWindowSize)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.DataGrid)).EndInit();
			this.plotTab.ResumeLayout(false);
			this.plotTab.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.EndUpDown)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.RealInput)).EndInit();
			this.OptionsGroupBox.ResumeLayout(false);
			this.OptionsGroupBox.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.RangeEndInput)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.LowerLimitUpDown)).EndInit();
			this.tabDataTabPage.ResumeLayout(false);
			this.tabDataTabPage.PerformLayout();
			this.OptionsGroup.ResumeLayout(false);
			this.OptionsGroup.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.MaxValueInput)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.MinValueInput)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.plotChart)).EndInit();
			this.mainToolbar.ResumeLayout(false);
			this.mainToolbar.PerformLayout();
			this.statusStrip.ResumeLayout(false);
			this.statusStrip.PerformLayout();
			this.ActionMenu.ResumeLayout(false);
			this.RowMenu.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion

		private System.Windows.Forms.FlowLayoutPanel rightPanelFlowPanel;
		private System.Windows.Forms.GroupBox signalsOriginalGr;
		private System.Windows.Forms.Label signalSamplingFreqValueLbl;
		private System.Windows.Forms.Label signalSamplingFreqLbl;
		private System.Windows.Forms.Button openSignalBt;
		private System.Windows.Forms.Button saveSignalBt;
		private System.Windows.Forms.TextBox OutputPathBox;
		private System.Windows.Forms.TextBox InputPathBox;
		private System.Windows.Forms.Label signalDurationLbl;
		private System.Windows.Forms.FlowLayoutPanel signalsGr;
		private System.Windows.Forms.GroupBox signalsProcessingGr;
		private System.Windows.Forms.ComboBox AxisCombo;
		private System.Windows.Forms.RadioButton ModeThreeRadio;
		private System.Windows.Forms.Label signalWindowLenLbl;
		private System.Windows.Forms.RadioButton ModeTwoRadio;
		private System.Windows.Forms.CheckBox SeriesOneCheck;
		private System.Windows.Forms.RadioButton ModeOneRadio;
		private System.Windows.Forms.CheckBox ModeEnableCheck;
		private System.Windows.Forms.FlowLayoutPanel legendPanel;
		private System.Windows.Forms.GroupBox displayOptionsGroup;
		private System.Windows.Forms.Label signalLenValueLbl;
		private System.Windows.Forms.Label ModeLabel;
		private System.Windows.Forms.Label infoValueLbl;
		private System.Windows.Forms.Button resetRightZoomingBt;
		private System.Windows.Forms.Label signalValueLbl;
		private System.Windows.Forms.ComboBox secondCombo;
		private System.Windows.Forms.PictureBox okPicture;
		private System.Windows.Forms.Label signalNameLbl;
		private System.Windows.Forms.Label resultLabel;
		private System.Windows.Forms.Label signalPowerDbLbl;
		private System.Windows.Forms.Label signalSegmentLenLb;
		private System.Windows.Forms.RadioButton manualRadio;
		private System.Windows.Forms.PictureBox alertPicture;
		private System.Windows.Forms.ComboBox firstCombo;
		private System.Windows.Forms.ComboBox inputCombo;
		private System.Windows.Forms.Button nextButton;
		private System.Windows.Forms.FlowLayoutPanel controlPanel;
		private System.Windows.Forms.GroupBox chartOptionsGroup;
		private System.Windows.Forms.PictureBox invalidIcon;
		private System.Windows.Forms.PictureBox validIcon;
		private System.Windows.Forms.ComboBox valueCombo;
		private System.Windows.Forms.Button applyButton;
		private System.Windows.Forms.TabControl mainTabs;
		private System.Windows.Forms.TabPage displayTabPage;
		private System.Windows.Forms.TextBox firstTextBox;
		private System.Windows.Forms.Label statusLabelB;
		private System.Windows.Forms.Button applyButton3;
		private System.Windows.Forms.Label statusLabelA;
		private System.Windows.Forms.DataGridView FirstGrid;
		private System.Windows.Forms.CheckBox noLimitCheck;
		private System.Windows.Forms.Label zeroCrossingsThLo;
		private System.Windows.Forms.Label displayPointsLbl;
		private System.Windows.Forms.Label displayColumnLbl;
		private System.Windows.Forms.ComboBox typeCombo;
		private System.Windows.Forms.TabPage analyzerTabPage;
		private System.Windows.Forms.Label valueLabel;
		private System.Windows.Forms.Button saveButton;
		private System.Windows.Forms.TextBox ValueBox;
		private System.Windows.Forms.Label analyzerPointsLbl;
		private System.Windows.Forms.Label analyzerColumnLbl;
		private System.Windows.Forms.ComboBox kindCombo;
		private System.Windows.Forms.CheckBox autoUpdateCheck;
		private System.Windows.Forms.Label analyzerThresholdLbl;
		private System.Windows.Forms.DataGridView DataGrid;
		private System.Windows.Forms.TabPage plotTab;
		private System.Windows.Forms.CheckBox LockCheckBox;
		private System.Windows.Forms.Label choiceLabel;
		private System.Windows.Forms.NumericUpDown EndUpDown;
		private System.Windows.Forms.NumericUpDown RealInput;
		private System.Windows.Forms.Button applyButton2;
		private System.Windows.Forms.Label sizeLabel;
		private System.Windows.Forms.Button StartButton;
		private System.Windows.Forms.CheckBox ChainCheck;
		private System.Windows.Forms.Label spaceLabel;
		private System.Windows.Forms.Label pathLabel;
		private System.Windows.Forms.GroupBox OptionsGroupBox;
		private System.Windows.Forms.Label titleLabel;
		private System.Windows.Forms.Label spectrumPsdLb;
		private System.Windows.Forms.Label unitLabel;
		private System.Windows.Forms.Label ResultLabel;
		private System.Windows.Forms.ComboBox InputCombo;
		private System.Windows.Forms.TabPage tabDataTabPage;
		private System.Windows.Forms.CheckBox OverlayCheckBox;
		private System.Windows.Forms.GroupBox OptionsGroup;
		private System.Windows.Forms.TextBox statusBox;
		private System.Windows.Forms.Label sourceLbl;
		private System.Windows.Forms.Label maxUnitLbl;
		private System.Windows.Forms.Label minUnitLbl;
		private System.Windows.Forms.Label maxValueLbl;
		private System.Windows.Forms.Label minValueLbl;
		private System.Windows.Forms.Button RunButton;
		private System.Windows.Forms.Label chartTypeLbl;
		private System.Windows.Forms.DataGridViewTextBoxColumn gridColumn1;
		private System.Windows.Forms.DataGridViewTextBoxColumn gridColumn2;
		private System.Windows.Forms.DataGridViewTextBoxColumn gridColumn3;
		private System.Windows.Forms.ToolStrip mainToolbar;
		private System.Windows.Forms.ToolStripSplitButton signalMenuToolStripButton;
		private System.Windows.Forms.ToolStripMenuItem recentItem1;
		private System.Windows.Forms.ToolStripMenuItem recentItem2;
		private System.Windows.Forms.ToolStripMenuItem recentItem3;
		private System.Windows.Forms.ToolStripMenuItem recentItem4;
		private System.Windows.Forms.ToolStripSplitButton saveSplitButton;
		private System.Windows.Forms.ToolStripMenuItem rightViewMenuItem;
		private System.Windows.Forms.ToolStripDropDownButton signalZoomingAxisOptionsTsdb;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator6;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator7;
		private System.Windows.Forms.ToolStripDropDownButton highlightOptionsTsdb;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator8;
		private System.Windows.Forms.ToolStripSplitButton loadSplitButton;
		private System.Windows.Forms.ToolStripMenuItem viewMenuItem;
		private System.Windows.Forms.ToolStripMenuItem summaryMenuItem;
		private System.Windows.Forms.ToolStripMenuItem spectrumMenuItem;
		private System.Windows.Forms.ToolStripMenuItem histogramMenuItem;
		private System.Windows.Forms.ToolStripMenuItem zeroCrossingMenuItem;
		private System.Windows.Forms.ToolStripMenuItem viewFifthMenuItem;
		private System.Windows.Forms.ToolStripMenuItem viewSixthMenuItem;
		private System.Windows.Forms.ToolStripMenuItem clearMenuItem;
		private System.Windows.Forms.ToolStripMenuItem clearSummaryMenuItem;
		private System.Windows.Forms.ToolStripMenuItem clearSpectrumMenuItem;
		private System.Windows.Forms.ToolStripMenuItem clearHistogramMenuItem;
		private System.Windows.Forms.ToolStripMenuItem clearZeroCrossingMenuItem;
		private System.Windows.Forms.ToolStripMenuItem clearFifthMenuItem;
		private System.Windows.Forms.ToolStripMenuItem clearSixthMenuItem;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator9;
		private System.Windows.Forms.ToolStripButton dragToggle;
		private System.Windows.Forms.ToolStripDropDownButton ModeDropDown;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
		private System.Windows.Forms.ToolStripDropDownButton menuDropDown;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
		private System.Windows.Forms.ToolStripSeparator signalViewCtrlSeparator;
		private System.Windows.Forms.ToolStripButton detailsToolStripButton;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
		private System.Windows.Forms.ToolStripButton fullscreenSignalChartToolStripButton;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
		private System.Windows.Forms.ToolStripDropDownButton saveSignalChartToolStripButton;
		private System.Windows.Forms.ToolStripMenuItem copyImageToClipboardToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem signalSaveChartImageMenuItem1;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator5;
		private System.Windows.Forms.ToolStripMenuItem signalReportsSaveImageMenuItem;
		private System.Windows.Forms.StatusStrip statusStrip;
		private System.Windows.Forms.ToolStripStatusLabel StatusLabel;
		private System.Windows.Forms.ToolStripStatusLabel statusLabel;
		private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewImageColumn1;
		private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewImageColumn2;
		private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewImageColumn3;
		private System.Windows.Forms.ContextMenuStrip ActionMenu;
		private System.Windows.Forms.ToolStripMenuItem unlockSignalOnTimeToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem exportParentMenuItem;
		private System.Windows.Forms.ToolStripMenuItem ExportMenuItem;
		private System.Windows.Forms.ToolStripMenuItem exportSecondMenuItem;
		private System.Windows.Forms.ToolStripSeparator actionMenuSeparator;
		private System.Windows.Forms.ToolStripMenuItem openReportMenuItem;
		private System.Windows.Forms.ContextMenuStrip RowMenu;
		private System.Windows.Forms.ToolStripSeparator rowMenuSeparator;
		private System.Windows.Forms.ToolStripMenuItem RowMenuItemOne;
		private System.Windows.Forms.ToolStripMenuItem RowMenuItemTwo;
		private System.Windows.Forms.SaveFileDialog SaveDialog;
		private System.Windows.Forms.Timer pollTimer;
		private System.Windows.Forms.FolderBrowserDialog FolderDialog;
		private System.Windows.Forms.ContextMenuStrip analyzerChartContextMenu;
		private System.Windows.Forms.ToolStripDropDownButton toolsDropDown = new System.Windows.Forms.ToolStripDropDownButton();
		private System.Windows.Forms.ToolStripDropDownButton optionsDropDown = new System.Windows.Forms.ToolStripDropDownButton();
		private System.Windows.Forms.ToolTip optionsToolTip = new System.Windows.Forms.ToolTip();
		private System.Windows.Forms.ToolTip chartToolTip = new System.Windows.Forms.ToolTip();
		private System.Windows.Forms.ToolTip lockToolTip = new System.Windows.Forms.ToolTip();
		private System.Windows.Forms.ToolTip axisToolTip = new System.Windows.Forms.ToolTip();
	}
}
