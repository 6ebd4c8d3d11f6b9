namespace App.Charting
{
    public partial class MainForm4 : System.Windows.Forms.Form
    {
        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataVisualization.Charting.ChartArea chartArea1 = new System.Windows.Forms.DataVisualization.Charting.ChartArea();
            System.Windows.Forms.DataVisualization.Charting.Series series1 = new System.Windows.Forms.DataVisualization.Charting.Series();
            System.Windows.Forms.DataVisualization.Charting.Series series2 = new System.Windows.Forms.DataVisualization.Charting.Series();
            System.Windows.Forms.DataVisualization.Charting.Series series3 = new System.Windows.Forms.DataVisualization.Charting.Series();
            System.Windows.Forms.DataVisualization.Charting.Series series4 = new System.Windows.Forms.DataVisualization.Charting.Series();
            System.Windows.Forms.DataVisualization.Charting.Series series5 = new System.Windows.Forms.DataVisualization.Charting.Series();
            System.Windows.Forms.DataVisualization.Charting.Series series6 = new System.Windows.Forms.DataVisualization.Charting.Series();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm4));
            this.chart = new System.Windows.Forms.DataVisualization.Charting.Chart();
            this.statusBar = new System.Windows.Forms.StatusStrip();
            this.statusMessageLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this.statusLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this.statusLabel2 = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStrip = new System.Windows.Forms.ToolStrip();
            this.toolStripStartButton = new System.Windows.Forms.ToolStripButton();
            this.recordSplitButton = new System.Windows.Forms.ToolStripSplitButton();
            this.fileMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.viewMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.helpMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.settingsMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.exitMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparatorLeft = new System.Windows.Forms.ToolStripSeparator();
            this.optionsDropDown = new System.Windows.Forms.ToolStripDropDownButton();
            this.toolStripSeparatorMiddle = new System.Windows.Forms.ToolStripSeparator();
            this.exportDropDown = new System.Windows.Forms.ToolStripDropDownButton();
            this.toolStripSeparatorRight = new System.Windows.Forms.ToolStripSeparator();
            this.fileDropDown = new System.Windows.Forms.ToolStripDropDownButton();
            this.toolStripSeparatorFile = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripSeparatorEnd = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripStopButton = new System.Windows.Forms.ToolStripButton();
            this.toolStripInfoLabel = new System.Windows.Forms.ToolStripLabel();
            this.triggerPanel = new System.Windows.Forms.FlowLayoutPanel();
            this.settingsGroup = new System.Windows.Forms.GroupBox();
            this.commandBox = new System.Windows.Forms.TextBox();
            this.triggerLabel = new System.Windows.Forms.Label();
            this.thresholdLabel = new System.Windows.Forms.Label();
            this.applyButton = new System.Windows.Forms.Button();
            this.channelLabel = new System.Windows.Forms.Label();
            this.channelCombo = new System.Windows.Forms.ComboBox();
            this.alertPicture = new System.Windows.Forms.PictureBox();
            this.levelLabel = new System.Windows.Forms.Label();
            this.unitsLabel = new System.Windows.Forms.Label();
            this.offsetLabel = new System.Windows.Forms.Label();
            this.rangeLabel = new System.Windows.Forms.Label();
            this.manualRadio = new System.Windows.Forms.RadioButton();
            this.autoScaleCheck = new System.Windows.Forms.CheckBox();
            this.autoScaleCheckBox = new System.Windows.Forms.CheckBox();
            this.okPicture = new System.Windows.Forms.PictureBox();
            this.autoRadio = new System.Windows.Forms.RadioButton();
            this.intervalCombo = new System.Windows.Forms.ComboBox();
            this.actionButton = new System.Windows.Forms.Button();
            this.pauseCheck = new System.Windows.Forms.CheckBox();
            this.axisPanel = new System.Windows.Forms.FlowLayoutPanel();
            this.displayGroup = new System.Windows.Forms.GroupBox();
            this.overrideCheck = new System.Windows.Forms.CheckBox();
            this.customRangeCheck = new System.Windows.Forms.CheckBox();
            this.series2Label = new System.Windows.Forms.Label();
            this.colorCombo = new System.Windows.Forms.ComboBox();
            this.precisionLabel = new System.Windows.Forms.Label();
            this.series3Label = new System.Windows.Forms.Label();
            this.colorCombo2 = new System.Windows.Forms.ComboBox();
            this.series2AltLabel = new System.Windows.Forms.Label();
            this.footerLabel = new System.Windows.Forms.Label();
            this.captionLabel = new System.Windows.Forms.Label();
            this.autoScaleCheck2 = new System.Windows.Forms.CheckBox();
            this.markersCheck = new System.Windows.Forms.CheckBox();
            this.series2AltCheckBox = new System.Windows.Forms.CheckBox();
            this.series1CheckBox = new System.Windows.Forms.CheckBox();
            this.gridCheck = new System.Windows.Forms.CheckBox();
            this.logRadio = new System.Windows.Forms.RadioButton();
            this.linearRadio = new System.Windows.Forms.RadioButton();
            this.axisLabel = new System.Windows.Forms.Label();
            this.seriesPanel = new System.Windows.Forms.FlowLayoutPanel();
            this.axesGroup = new System.Windows.Forms.GroupBox();
            this.sampleRateLabel = new System.Windows.Forms.Label();
            this.bufferLabel = new System.Windows.Forms.Label();
            this.triggerLevelLabel = new System.Windows.Forms.Label();
            this.bitsInput = new System.Windows.Forms.NumericUpDown();
            this.fixedCheck = new System.Windows.Forms.CheckBox();
            this.colorLabel = new System.Windows.Forms.Label();
            this.modeCombo = new System.Windows.Forms.ComboBox();
            this.styleCombo = new System.Windows.Forms.ComboBox();
            this.styleLabel = new System.Windows.Forms.Label();
            this.axisCombo = new System.Windows.Forms.ComboBox();
            this.showLabelsCheck = new System.Windows.Forms.CheckBox();
            this.rangeCombo = new System.Windows.Forms.ComboBox();
            this.minLabel = new System.Windows.Forms.Label();
            this.maxLabel = new System.Windows.Forms.Label();
            this.saveDialog = new System.Windows.Forms.SaveFileDialog();
            this.signalOutput = new Dew.Signal.SignalOut(this.components);
            this.signalReader = new Dew.Signal.TSignalRead(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.chart)).BeginInit();
            this.statusBar.SuspendLayout();
            this.toolStrip.SuspendLayout();
            this.triggerPanel.SuspendLayout();
            this.settingsGroup.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.alertPicture)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.okPicture)).BeginInit();
            this.axisPanel.SuspendLayout();
            this.displayGroup.SuspendLayout();
            this.seriesPanel.SuspendLayout();
            this.axesGroup.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.bitsInput)).BeginInit();
            this.SuspendLayout();
            // 
            // chart
            // 
            this.chart.BackColor = System.Drawing.Color.Transparent;
            chartArea1.Name = EncodedStringTable.ReadPrefixedString(8380);
            this.chart.ChartAreas.Add(chartArea1);
            this.chart.Dock = System.Windows.Forms.DockStyle.Fill;
            this.chart.Location = new System.Drawing.Point(0, 32);
            this.chart.Name = "chart";
            series1.ChartArea = EncodedStringTable.ReadPrefixedString(8380);
            series1.ChartType = System.Windows.Forms.DataVisualization.Charting.SeriesChartType.FastLine;
            series1.Name = "s00_statsminmax";
            series2.ChartArea = EncodedStringTable.ReadPrefixedString(8380);
            series2.ChartType = System.Windows.Forms.DataVisualization.Charting.SeriesChartType.FastLine;
            series2.Name = "s01_statsavg";
            series3.ChartArea = EncodedStringTable.ReadPrefixedString(8380);
            series3.ChartType = System.Windows.Forms.DataVisualization.Charting.SeriesChartType.FastLine;
            series3.Name = "s02_statsrms";
            series4.ChartArea = EncodedStringTable.ReadPrefixedString(8380);
            series4.ChartType = System.Windows.Forms.DataVisualization.Charting.SeriesChartType.FastLine;
            series4.Name = "s03_statsstd";
            series5.ChartArea = EncodedStringTable.ReadPrefixedString(8380);
            series5.ChartType = System.Windows.Forms.DataVisualization.Charting.SeriesChartType.FastPoint;
            series5.Name = "s04_maximums";
            series6.ChartArea = EncodedStringTable.ReadPrefixedString(8380);
            series6.ChartType = System.Windows.Forms.DataVisualization.Charting.SeriesChartType.FastPoint;
            series6.Name = "sr00_maximums";
            this.chart.Series.Add(series1);
            this.chart.Series.Add(series2);
            this.chart.Series.Add(series3);
            this.chart.Series.Add(series4);
            this.chart.Series.Add(series5);
            this.chart.Series.Add(series6);
            this.chart.Size = new System.Drawing.Size(802, 371);
            this.chart.TabIndex = 0;
            this.chart.Text = "chart1";
            this.chart.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.ShiftAxisOffsets);
            this.chart.MouseDown += new System.Windows.Forms.MouseEventHandler(this.OnChartMouseDown);
            this.chart.MouseMove += new System.Windows.Forms.MouseEventHandler(this.OnChartMouseMove);
            this.chart.MouseWheel += new System.Windows.Forms.MouseEventHandler(this.OnChartMouseWheel);
            // 
            // statusBar
            // 
            this.statusBar.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.statusMessageLabel,
            this.statusLabel,
            this.statusLabel2});
            this.statusBar.Location = new System.Drawing.Point(0, 403);
            this.statusBar.Name = "statusBar";
            this.statusBar.Size = new System.Drawing.Size(802, 24);
            this.statusBar.TabIndex = 1;
            this.statusBar.Text = "statusStrip1";
            // 
            // statusMessageLabel
            // 
            this.statusMessageLabel.AutoSize = false;
            this.statusMessageLabel.BorderSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.Right;
            this.statusMessageLabel.BorderStyle = System.Windows.Forms.Border3DStyle.Bump;
            this.statusMessageLabel.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.statusMessageLabel.Name = "c42c694e7ddb37bec439e596d3ef13d8e";
            this.statusMessageLabel.Size = new System.Drawing.Size(300, 19);
            this.statusMessageLabel.Text = "c45258a7e2a47144b3cfcc4c2fcca9c38";
            this.statusMessageLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // statusLabel
            // 
            this.statusLabel.AutoSize = false;
            this.statusLabel.BorderSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.Right;
            this.statusLabel.BorderStyle = System.Windows.Forms.Border3DStyle.Bump;
            this.statusLabel.Name = "c69cc156254ea0c5c0c351204bb84c935";
            this.statusLabel.Size = new System.Drawing.Size(160, 19);
            this.statusLabel.Text = "c45258a7e2a47144b3cfcc4c2fcca9c38";
            this.statusLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // statusLabel2
            // 
            this.statusLabel2.Name = "statusLabel2";
            this.statusLabel2.Size = new System.Drawing.Size(327, 19);
            this.statusLabel2.Spring = true;
            this.statusLabel2.Text = "cb293f600664a282cc57e5b8f37746858";
            this.statusLabel2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // toolStrip
            // 
            this.toolStrip.Font = new System.Drawing.Font("Times New Roman", 10.5F);
            this.toolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripStartButton,
            this.recordSplitButton,
            this.toolStripSeparatorLeft,
            this.optionsDropDown,
            this.exportDropDown,
            this.fileDropDown,
            this.toolStripSeparatorEnd,
            this.toolStripStopButton,
            this.toolStripInfoLabel});
            this.toolStrip.Location = new System.Drawing.Point(0, 0);
            this.toolStrip.Name = "cfd99f3ff2e0c35dc800ac55907406f44";
            this.toolStrip.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            this.toolStrip.Size = new System.Drawing.Size(802, 32);
            this.toolStrip.TabIndex = 2;
            this.toolStrip.Text = "cfd99f3ff2e0c35dc800ac55907406f44";
            // 
            // toolStripStartButton
            // 
            this.toolStripStartButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripStartButton.Image = ((System.Drawing.Image)(resources.GetObject("save")));
            this.toolStripStartButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripStartButton.Name = "c79ff8c101f441c5a8124b3d713f654ce";
            this.toolStripStartButton.Size = new System.Drawing.Size(23, 29);
            this.toolStripStartButton.Text = "saveFile";
            this.toolStripStartButton.Click += new System.EventHandler(this.ExportDataToFile);
            // 
            // recordSplitButton
            // 
            this.recordSplitButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.recordSplitButton.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fileMenuItem,
            this.viewMenuItem,
            this.helpMenuItem,
            this.settingsMenuItem,
            this.exitMenuItem});
            this.recordSplitButton.Image = global::App.Charting.ImageResources.Export;
            this.recordSplitButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.recordSplitButton.Name = "c56c24b0ea608e051093a09b2e664e4b2";
            this.recordSplitButton.Size = new System.Drawing.Size(32, 29);
            this.recordSplitButton.Text = "c7a5b1953450a2975616c09e14ebe985a";
            // 
            // fileMenuItem
            // 
            this.fileMenuItem.Name = "c6a30a98909753f9a806fddedf424c052";
            this.fileMenuItem.Size = new System.Drawing.Size(137, 24);
            this.fileMenuItem.Text = "c43b72ed96fed08f605d3ebf147b33f71";
            this.fileMenuItem.Click += new System.EventHandler(this.OnFirstMenuClicked);
            // 
            // viewMenuItem
            // 
            this.viewMenuItem.Name = "c8af4a64707cd750487ad373c25264419";
            this.viewMenuItem.Size = new System.Drawing.Size(137, 24);
            this.viewMenuItem.Text = "c5bae43dc4a180ec1742e3894f234c671";
            this.viewMenuItem.Click += new System.EventHandler(this.OnSecondMenuClicked);
            // 
            // helpMenuItem
            // 
            this.helpMenuItem.Name = "c3e9d3d60903b6383f90bb5ab62e7bcfc";
            this.helpMenuItem.Size = new System.Drawing.Size(137, 24);
            this.helpMenuItem.Text = "c1ae5932d35e758f087209ec3a12a90ea";
            this.helpMenuItem.Click += new System.EventHandler(this.OnThirdMenuClicked);
            // 
            // settingsMenuItem
            // 
            this.settingsMenuItem.Name = "cda2d9d4c3b4fdddede60d3e5abd1dd65";
            this.settingsMenuItem.Size = new System.Drawing.Size(137, 24);
            this.settingsMenuItem.Text = "c2b7488523711b270c41e137e09ce22b5";
            this.settingsMenuItem.Click += new System.EventHandler(this.OnFourthMenuClicked);
            // 
            // exitMenuItem
            // 
            this.exitMenuItem.Name = "ca3741af25dc418ed3785aa1643bb22d9";
            this.exitMenuItem.Size = new System.Drawing.Size(137, 24);
            this.exitMenuItem.Text = "cf416770f572704a8c0140bdfcc6fa636";
            this.exitMenuItem.Click += new System.EventHandler(this.OnFifthMenuClicked);
            // 
            // toolStripSeparatorLeft
            // 
            this.toolStripSeparatorLeft.Margin = new System.Windows.Forms.Padding(5, 0, 5, 0);
            this.toolStripSeparatorLeft.Name = "c572f39a845eabbdb9dd9856c7ff8a314";
            this.toolStripSeparatorLeft.Size = new System.Drawing.Size(6, 32);
            // 
            // optionsDropDown
            // 
            this.optionsDropDown.AutoSize = false;
            this.optionsDropDown.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.optionsDropDown.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripSeparatorMiddle});
            this.optionsDropDown.Image = global::App.Charting.ImageResources.Zoom_In_Out;
            this.optionsDropDown.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.optionsDropDown.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.optionsDropDown.Name = "c08103af8f36fd469ffb023ab5cbc4e14";
            this.optionsDropDown.Size = new System.Drawing.Size(61, 29);
            this.optionsDropDown.Text = "cc3ab09bb508c250529a4f12d8f614814";
            // 
            // toolStripSeparatorMiddle
            // 
            this.toolStripSeparatorMiddle.Name = "cd7a84c5b01f44ae2d0885edab13af3d0";
            this.toolStripSeparatorMiddle.Size = new System.Drawing.Size(57, 6);
            // 
            // exportDropDown
            // 
            this.exportDropDown.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.exportDropDown.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripSeparatorRight});
            this.exportDropDown.Image = global::App.Charting.ImageResources.ChartOptions;
            this.exportDropDown.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.exportDropDown.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.exportDropDown.Margin = new System.Windows.Forms.Padding(5, 1, 5, 2);
            this.exportDropDown.Name = "caef741626f08f04f9cc3f3cde507aec0";
            this.exportDropDown.Size = new System.Drawing.Size(37, 29);
            this.exportDropDown.Text = "c627ac54069aeee633e41b1a21e9675c0";
            // 
            // toolStripSeparatorRight
            // 
            this.toolStripSeparatorRight.Name = "ca02d785764ae246fb2a5ca63f68cb9c7";
            this.toolStripSeparatorRight.Size = new System.Drawing.Size(57, 6);
            // 
            // fileDropDown
            // 
            this.fileDropDown.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.fileDropDown.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripSeparatorFile});
            this.fileDropDown.Image = global::App.Charting.ImageResources.setup;
            this.fileDropDown.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.fileDropDown.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.fileDropDown.Margin = new System.Windows.Forms.Padding(5, 1, 5, 2);
            this.fileDropDown.Name = "cfb422fc61cfc37aa202db0537b7841ba";
            this.fileDropDown.Size = new System.Drawing.Size(37, 29);
            this.fileDropDown.Text = "cf027637d7e4aba4eb9e5fdb987f53ab2";
            this.fileDropDown.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // toolStripSeparatorFile
            // 
            this.toolStripSeparatorFile.Name = "c21e8b177d6de457155c9951b081fc3c0";
            this.toolStripSeparatorFile.Size = new System.Drawing.Size(57, 6);
            // 
            // toolStripSeparatorEnd
            // 
            this.toolStripSeparatorEnd.Margin = new System.Windows.Forms.Padding(5, 0, 5, 0);
            this.toolStripSeparatorEnd.Name = "ce83f3b1e6a5edb78dd7d22e931149f1f";
            this.toolStripSeparatorEnd.Size = new System.Drawing.Size(6, 32);
            // 
            // toolStripStopButton
            // 
            this.toolStripStopButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripStopButton.Image = global::App.Charting.ImageResources.SgBitmap;
            this.toolStripStopButton.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripStopButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripStopButton.Name = "cae466f10c1aaf4a1b5e99bad5ceeacac";
            this.toolStripStopButton.Size = new System.Drawing.Size(28, 29);
            this.toolStripStopButton.Text = "c1d833d4fc546211ed404a5b88393f9c9";
            this.toolStripStopButton.ToolTipText = "動作停止中(ポーズ中,バイパス，閉じる)";
            this.toolStripStopButton.Click += new System.EventHandler(this.ShowMarkersForm);
            // 
            // toolStripInfoLabel
            // 
            this.toolStripInfoLabel.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.toolStripInfoLabel.Name = "c2c88388b24be72534dbb4dcc547ffb97";
            this.toolStripInfoLabel.Size = new System.Drawing.Size(101, 29);
            this.toolStripInfoLabel.Text = "c79de1fb7f52d147a995a14aec606e558";
            // 
            // triggerPanel
            // 
            this.triggerPanel.Controls.Add(this.settingsGroup);
            this.triggerPanel.Location = new System.Drawing.Point(12, 37);
            this.triggerPanel.Margin = new System.Windows.Forms.Padding(3, 3, 0, 3);
            this.triggerPanel.Name = "c31831b5067aab8a41bc90cdde5f95aa2";
            this.triggerPanel.Size = new System.Drawing.Size(268, 317);
            this.triggerPanel.TabIndex = 4;
            // 
            // settingsGroup
            // 
            this.settingsGroup.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.settingsGroup.Controls.Add(this.commandBox);
            this.settingsGroup.Controls.Add(this.triggerLabel);
            this.settingsGroup.Controls.Add(this.thresholdLabel);
            this.settingsGroup.Controls.Add(this.applyButton);
            this.settingsGroup.Controls.Add(this.channelLabel);
            this.settingsGroup.Controls.Add(this.channelCombo);
            this.settingsGroup.Controls.Add(this.alertPicture);
            this.settingsGroup.Controls.Add(this.levelLabel);
            this.settingsGroup.Controls.Add(this.unitsLabel);
            this.settingsGroup.Controls.Add(this.offsetLabel);
            this.settingsGroup.Controls.Add(this.rangeLabel);
            this.settingsGroup.Controls.Add(this.manualRadio);
            this.settingsGroup.Controls.Add(this.autoScaleCheck);
            this.settingsGroup.Controls.Add(this.autoScaleCheckBox);
            this.settingsGroup.Controls.Add(this.okPicture);
            this.settingsGroup.Controls.Add(this.autoRadio);
            this.settingsGroup.Controls.Add(this.intervalCombo);
            this.settingsGroup.Controls.Add(this.actionButton);
            this.settingsGroup.Controls.Add(this.pauseCheck);
            this.settingsGroup.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.settingsGroup.Location = new System.Drawing.Point(3, 3);
            this.settingsGroup.Name = "settingsGroup";
            this.settingsGroup.Size = new System.Drawing.Size(252, 307);
            this.settingsGroup.TabIndex = 4;
            this.settingsGroup.TabStop = false;
            // 
            // commandBox
            // 
            this.commandBox.Location = new System.Drawing.Point(85, 165);
            this.commandBox.Name = "c3cbef5634379b728b1e3c2db2c71249c";
            this.commandBox.Size = new System.Drawing.Size(73, 26);
            this.commandBox.TabIndex = 21;
            this.commandBox.TextChanged += new System.EventHandler(this.OnMinimumTextChanged);
            // 
            // triggerLabel
            // 
            this.triggerLabel.AutoSize = true;
            this.triggerLabel.Location = new System.Drawing.Point(34, 68);
            this.triggerLabel.Name = "c4ba056eb803c67c1c99240c510e9b94f";
            this.triggerLabel.Size = new System.Drawing.Size(98, 19);
            this.triggerLabel.TabIndex = 20;
            this.triggerLabel.Text = "c03485ba3c8e013204ad682e6d88b6328";
            // 
            // thresholdLabel
            // 
            this.thresholdLabel.AutoSize = true;
            this.thresholdLabel.Location = new System.Drawing.Point(34, 34);
            this.thresholdLabel.Name = "c7e7387bd59dffde61df97a0b32eda92e";
            this.thresholdLabel.Size = new System.Drawing.Size(76, 19);
            this.thresholdLabel.TabIndex = 18;
            this.thresholdLabel.Text = "c836a5038357e1f906fbcb5e8d42a6c3e";
            // 
            // applyButton
            // 
            this.applyButton.Image = global::App.Charting.ImageResources.resetzoom;
            this.applyButton.Location = new System.Drawing.Point(183, 34);
            this.applyButton.Name = "c5747d3e711a68ddd296fabf8b4ecf6cf";
            this.applyButton.Size = new System.Drawing.Size(61, 53);
            this.applyButton.TabIndex = 16;
            this.applyButton.UseVisualStyleBackColor = true;
            this.applyButton.Click += new System.EventHandler(this.OnModeChanged);
            // 
            // channelLabel
            // 
            this.channelLabel.AutoSize = true;
            this.channelLabel.Location = new System.Drawing.Point(13, 201);
            this.channelLabel.Name = "cce3ca2e82286d800105ae2ed29013cae";
            this.channelLabel.Size = new System.Drawing.Size(66, 19);
            this.channelLabel.TabIndex = 15;
            this.channelLabel.Text = "ca82e8cccc24e31c599bb21bb9034dbc4";
            // 
            // channelCombo
            // 
            this.channelCombo.FormattingEnabled = true;
            this.channelCombo.Location = new System.Drawing.Point(85, 198);
            this.channelCombo.Name = "cb78aa81904b956f16b45c9823a9e775a";
            this.channelCombo.Size = new System.Drawing.Size(55, 27);
            this.channelCombo.TabIndex = 14;
            this.channelCombo.SelectedIndexChanged += new System.EventHandler(this.OnIntervalChanged);
            // 
            // alertPicture
            // 
            this.alertPicture.Image = ((System.Drawing.Image)(resources.GetObject("playColor")));
            this.alertPicture.Location = new System.Drawing.Point(159, 269);
            this.alertPicture.MaximumSize = new System.Drawing.Size(16, 16);
            this.alertPicture.Name = "cb5c0565d650d0e3a55adefe7cd1cda77";
            this.alertPicture.Size = new System.Drawing.Size(16, 16);
            this.alertPicture.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.alertPicture.TabIndex = 13;
            this.alertPicture.TabStop = false;
            // 
            // levelLabel
            // 
            this.levelLabel.AutoSize = true;
            this.levelLabel.Font = new System.Drawing.Font("Times New Roman", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.levelLabel.Location = new System.Drawing.Point(6, 1);
            this.levelLabel.Name = "c04502b1bd99b666c08f42d054e33d199";
            this.levelLabel.Size = new System.Drawing.Size(109, 20);
            this.levelLabel.TabIndex = 12;
            this.levelLabel.Text = "c62860404cb666486a694ff029b17e29a";
            // 
            // unitsLabel
            // 
            this.unitsLabel.AutoSize = true;
            this.unitsLabel.Location = new System.Drawing.Point(85, 231);
            this.unitsLabel.Name = "cad1b0f738ce6b9c7d821e935ecf7683e";
            this.unitsLabel.Size = new System.Drawing.Size(47, 19);
            this.unitsLabel.TabIndex = 11;
            this.unitsLabel.Text = "c1c93300bbf16fda7ff00fcc7eff97634";
            // 
            // offsetLabel
            // 
            this.offsetLabel.AutoSize = true;
            this.offsetLabel.Location = new System.Drawing.Point(44, 165);
            this.offsetLabel.Name = "c53218f74893393e772c5c3939304d070";
            this.offsetLabel.Size = new System.Drawing.Size(36, 19);
            this.offsetLabel.TabIndex = 10;
            this.offsetLabel.Text = "c90763f9e8d1cc53992c90c5483ce43b5";
            // 
            // rangeLabel
            // 
            this.rangeLabel.AutoSize = true;
            this.rangeLabel.Location = new System.Drawing.Point(43, 231);
            this.rangeLabel.Name = "c14e8185e339b16cd91b856f57350edc8";
            this.rangeLabel.Size = new System.Drawing.Size(38, 19);
            this.rangeLabel.TabIndex = 9;
            this.rangeLabel.Text = "cbe39dffe382ef7d35f34b5e5ccc0f4fe";
            // 
            // manualRadio
            // 
            this.manualRadio.AutoSize = true;
            this.manualRadio.Location = new System.Drawing.Point(26, 129);
            this.manualRadio.Name = "cb2cf8bf1dbbbdb8d604bf81ea0852ef7";
            this.manualRadio.Size = new System.Drawing.Size(104, 23);
            this.manualRadio.TabIndex = 8;
            this.manualRadio.TabStop = true;
            this.manualRadio.Text = "c5b9f9a382d3a8a461805957e5fa4283d";
            this.manualRadio.UseVisualStyleBackColor = true;
            this.manualRadio.CheckedChanged += new System.EventHandler(this.OnSweepEnabledChanged);
            // 
            // autoScaleCheck
            // 
            this.autoScaleCheck.Appearance = System.Windows.Forms.Appearance.Button;
            this.autoScaleCheck.AutoSize = true;
            this.autoScaleCheck.Image = global::App.Charting.ImageResources.blueunlock;
            this.autoScaleCheck.Location = new System.Drawing.Point(6, 65);
            this.autoScaleCheck.Name = "c8306fb4fd437f8b045c006e46d8a0497";
            this.autoScaleCheck.Size = new System.Drawing.Size(22, 22);
            this.autoScaleCheck.TabIndex = 7;
            this.autoScaleCheck.UseVisualStyleBackColor = true;
            this.autoScaleCheck.CheckedChanged += new System.EventHandler(this.OnLockCheckChanged);
            // 
            // autoScaleCheckBox
            // 
            this.autoScaleCheckBox.Appearance = System.Windows.Forms.Appearance.Button;
            this.autoScaleCheckBox.AutoSize = true;
            this.autoScaleCheckBox.Image = global::App.Charting.ImageResources.blueunlock;
            this.autoScaleCheckBox.Location = new System.Drawing.Point(6, 32);
            this.autoScaleCheckBox.Name = "ca8528b258a140fb828cc086f61b7a599";
            this.autoScaleCheckBox.Size = new System.Drawing.Size(22, 22);
            this.autoScaleCheckBox.TabIndex = 6;
            this.autoScaleCheckBox.UseVisualStyleBackColor = true;
            this.autoScaleCheckBox.CheckedChanged += new System.EventHandler(this.OnIconCheckChanged);
            // 
            // okPicture
            // 
            this.okPicture.Image = ((System.Drawing.Image)(resources.GetObject("stopColor")));
            this.okPicture.Location = new System.Drawing.Point(159, 269);
            this.okPicture.MaximumSize = new System.Drawing.Size(16, 16);
            this.okPicture.Name = "c3eedf399b76bff244426800395137b83";
            this.okPicture.Size = new System.Drawing.Size(16, 16);
            this.okPicture.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.okPicture.TabIndex = 4;
            this.okPicture.TabStop = false;
            // 
            // autoRadio
            // 
            this.autoRadio.AutoSize = true;
            this.autoRadio.Checked = true;
            this.autoRadio.Location = new System.Drawing.Point(26, 98);
            this.autoRadio.Name = "c3c9d612a8cd19f1f97daf42defbf8779";
            this.autoRadio.Size = new System.Drawing.Size(71, 23);
            this.autoRadio.TabIndex = 5;
            this.autoRadio.TabStop = true;
            this.autoRadio.Text = "c63b87794ee60c9a1c96a60e958bdb5b0";
            this.autoRadio.UseVisualStyleBackColor = true;
            this.autoRadio.CheckedChanged += new System.EventHandler(this.OnAutoModeChanged);
            // 
            // intervalCombo
            // 
            this.intervalCombo.FormattingEnabled = true;
            this.intervalCombo.Location = new System.Drawing.Point(164, 164);
            this.intervalCombo.Name = "c274b282a72fb50e43cbfb6aab46b3cc2";
            this.intervalCombo.Size = new System.Drawing.Size(57, 27);
            this.intervalCombo.TabIndex = 3;
            this.intervalCombo.SelectedIndexChanged += new System.EventHandler(this.OnAutoRefreshTick);
            // 
            // actionButton
            // 
            this.actionButton.Location = new System.Drawing.Point(86, 261);
            this.actionButton.Name = "c32d40b71cbf263f32e07e49e6741e9d0";
            this.actionButton.Size = new System.Drawing.Size(54, 30);
            this.actionButton.TabIndex = 1;
            this.actionButton.Text = "c30dcfc599dae425472a28b076d195c11";
            this.actionButton.UseVisualStyleBackColor = true;
            this.actionButton.Click += new System.EventHandler(this.UpdateChart);
            // 
            // pauseCheck
            // 
            this.pauseCheck.AutoSize = true;
            this.pauseCheck.Checked = true;
            this.pauseCheck.CheckState = System.Windows.Forms.CheckState.Checked;
            this.pauseCheck.Location = new System.Drawing.Point(192, 93);
            this.pauseCheck.Name = "cd593d53f5598c46d29037b9c36a6466f";
            this.pauseCheck.Size = new System.Drawing.Size(54, 23);
            this.pauseCheck.TabIndex = 22;
            this.pauseCheck.Text = "cfd7bbce3eba6ac65b2ef472ca7ee94ff";
            this.pauseCheck.UseVisualStyleBackColor = true;
            // 
            // axisPanel
            // 
            this.axisPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.axisPanel.Controls.Add(this.displayGroup);
            this.axisPanel.Location = new System.Drawing.Point(270, 68);
            this.axisPanel.Name = "cae319acd6d1b4b44793746e9f41dd141";
            this.axisPanel.Size = new System.Drawing.Size(293, 263);
            this.axisPanel.TabIndex = 16;
            // 
            // displayGroup
            // 
            this.displayGroup.Controls.Add(this.overrideCheck);
            this.displayGroup.Controls.Add(this.customRangeCheck);
            this.displayGroup.Controls.Add(this.series2Label);
            this.displayGroup.Controls.Add(this.colorCombo);
            this.displayGroup.Controls.Add(this.precisionLabel);
            this.displayGroup.Controls.Add(this.series3Label);
            this.displayGroup.Controls.Add(this.colorCombo2);
            this.displayGroup.Controls.Add(this.series2AltLabel);
            this.displayGroup.Controls.Add(this.footerLabel);
            this.displayGroup.Controls.Add(this.captionLabel);
            this.displayGroup.Controls.Add(this.autoScaleCheck2);
            this.displayGroup.Controls.Add(this.markersCheck);
            this.displayGroup.Controls.Add(this.series2AltCheckBox);
            this.displayGroup.Controls.Add(this.series1CheckBox);
            this.displayGroup.Controls.Add(this.gridCheck);
            this.displayGroup.Controls.Add(this.logRadio);
            this.displayGroup.Controls.Add(this.linearRadio);
            this.displayGroup.Controls.Add(this.axisLabel);
            this.displayGroup.Location = new System.Drawing.Point(3, 3);
            this.displayGroup.Name = "displayGroup";
            this.displayGroup.Size = new System.Drawing.Size(281, 254);
            this.displayGroup.TabIndex = 0;
            this.displayGroup.TabStop = false;
            // 
            // overrideCheck
            // 
            this.overrideCheck.AutoSize = true;
            this.overrideCheck.Location = new System.Drawing.Point(33, 224);
            this.overrideCheck.Name = "c93fe6670dbe9af9ccf3fff41d62e7fef";
            this.overrideCheck.Size = new System.Drawing.Size(199, 23);
            this.overrideCheck.TabIndex = 51;
            this.overrideCheck.Text = "cec5c871a51e7c1a2fa7fbc351f8e169d";
            this.overrideCheck.UseVisualStyleBackColor = true;
            this.overrideCheck.CheckedChanged += new System.EventHandler(this.OnOverrideChecked);
            // 
            // customRangeCheck
            // 
            this.customRangeCheck.Appearance = System.Windows.Forms.Appearance.Button;
            this.customRangeCheck.BackColor = System.Drawing.Color.CornflowerBlue;
            this.customRangeCheck.Location = new System.Drawing.Point(31, 156);
            this.customRangeCheck.Name = "cac078ec9b798fca78a427395551d5914";
            this.customRangeCheck.Size = new System.Drawing.Size(16, 16);
            this.customRangeCheck.TabIndex = 32;
            this.customRangeCheck.UseVisualStyleBackColor = false;
            this.customRangeCheck.CheckedChanged += new System.EventHandler(this.OnRangeCheckChanged);
            // 
            // series2Label
            // 
            this.series2Label.AutoSize = true;
            this.series2Label.Location = new System.Drawing.Point(53, 186);
            this.series2Label.Name = "c59b72b3ecff33727c02ffc1e92af095d";
            this.series2Label.Size = new System.Drawing.Size(54, 19);
            this.series2Label.TabIndex = 31;
            this.series2Label.Text = "c93d05cfb8265b2c18e500c248b219a03";
            // 
            // colorCombo
            // 
            this.colorCombo.FormattingEnabled = true;
            this.colorCombo.Location = new System.Drawing.Point(132, 183);
            this.colorCombo.Name = "c118f0337db837917eb5187b389accf98";
            this.colorCombo.Size = new System.Drawing.Size(135, 27);
            this.colorCombo.TabIndex = 49;
            this.colorCombo.SelectedIndexChanged += new System.EventHandler(this.ApplySecondItemSelection);
            // 
            // precisionLabel
            // 
            this.precisionLabel.AutoSize = true;
            this.precisionLabel.Location = new System.Drawing.Point(53, 155);
            this.precisionLabel.Name = "c0ad1d6791a952c8d41081fb4e2b078c3";
            this.precisionLabel.Size = new System.Drawing.Size(42, 19);
            this.precisionLabel.TabIndex = 30;
            this.precisionLabel.Text = "cb318b352659e4d05e8c76b60b74b883e";
            // 
            // series3Label
            // 
            this.series3Label.AutoSize = true;
            this.series3Label.Location = new System.Drawing.Point(177, 82);
            this.series3Label.Name = "ceba9338912e366ecbc29e11c059f0341";
            this.series3Label.Size = new System.Drawing.Size(97, 19);
            this.series3Label.TabIndex = 29;
            this.series3Label.Text = "cbf2f08a388ee0ff25a080ec6750abfc6";
            // 
            // colorCombo2
            // 
            this.colorCombo2.FormattingEnabled = true;
            this.colorCombo2.Location = new System.Drawing.Point(132, 152);
            this.colorCombo2.Name = "c0a18b9b63a892a83def102e4c9e93955";
            this.colorCombo2.Size = new System.Drawing.Size(135, 27);
            this.colorCombo2.TabIndex = 47;
            this.colorCombo2.SelectedIndexChanged += new System.EventHandler(this.ApplyFirstItemSelection);
            // 
            // series2AltLabel
            // 
            this.series2AltLabel.AutoSize = true;
            this.series2AltLabel.Location = new System.Drawing.Point(177, 53);
            this.series2AltLabel.Name = "cc0a0f646fc9d63833a2a13e3cd15ef66";
            this.series2AltLabel.Size = new System.Drawing.Size(91, 19);
            this.series2AltLabel.TabIndex = 28;
            this.series2AltLabel.Text = "c628bf15e7f2b0a4566ae3519ab2ed344";
            // 
            // footerLabel
            // 
            this.footerLabel.AutoSize = true;
            this.footerLabel.Location = new System.Drawing.Point(52, 81);
            this.footerLabel.Name = "cc656c8483d8b8e715c21a83f6bca9d10";
            this.footerLabel.Size = new System.Drawing.Size(85, 19);
            this.footerLabel.TabIndex = 27;
            this.footerLabel.Text = "c595899a18b13f012982e763655bc1e86";
            // 
            // captionLabel
            // 
            this.captionLabel.AutoSize = true;
            this.captionLabel.Location = new System.Drawing.Point(52, 54);
            this.captionLabel.Name = "cbbea5a2f314ac431081c9d540eed668c";
            this.captionLabel.Size = new System.Drawing.Size(79, 19);
            this.captionLabel.TabIndex = 26;
            this.captionLabel.Text = "c7f1c613557946860633b78413d3e2f27";
            // 
            // autoScaleCheck2
            // 
            this.autoScaleCheck2.Appearance = System.Windows.Forms.Appearance.Button;
            this.autoScaleCheck2.BackColor = System.Drawing.Color.Red;
            this.autoScaleCheck2.Location = new System.Drawing.Point(31, 186);
            this.autoScaleCheck2.Name = "ccbec83668aa18476266e7dfc1788f915";
            this.autoScaleCheck2.Size = new System.Drawing.Size(16, 16);
            this.autoScaleCheck2.TabIndex = 24;
            this.autoScaleCheck2.UseVisualStyleBackColor = false;
            this.autoScaleCheck2.CheckedChanged += new System.EventHandler(this.OnSeries2CheckChanged);
            // 
            // markersCheck
            // 
            this.markersCheck.Appearance = System.Windows.Forms.Appearance.Button;
            this.markersCheck.BackColor = System.Drawing.Color.Green;
            this.markersCheck.Location = new System.Drawing.Point(156, 83);
            this.markersCheck.Name = "c1a8ea6f085bdc3b37d76ce591b8f6c96";
            this.markersCheck.Size = new System.Drawing.Size(16, 16);
            this.markersCheck.TabIndex = 23;
            this.markersCheck.UseVisualStyleBackColor = false;
            this.markersCheck.CheckedChanged += new System.EventHandler(this.OnSeries3CheckChanged);
            // 
            // series2AltCheckBox
            // 
            this.series2AltCheckBox.Appearance = System.Windows.Forms.Appearance.Button;
            this.series2AltCheckBox.BackColor = System.Drawing.Color.Red;
            this.series2AltCheckBox.Location = new System.Drawing.Point(156, 54);
            this.series2AltCheckBox.Name = "c3ed6e4a156e030702d4bc819b572975f";
            this.series2AltCheckBox.Size = new System.Drawing.Size(16, 16);
            this.series2AltCheckBox.TabIndex = 22;
            this.series2AltCheckBox.UseVisualStyleBackColor = false;
            this.series2AltCheckBox.CheckedChanged += new System.EventHandler(this.OnSeries2AltCheckChanged);
            // 
            // series1CheckBox
            // 
            this.series1CheckBox.Appearance = System.Windows.Forms.Appearance.Button;
            this.series1CheckBox.BackColor = System.Drawing.Color.Plum;
            this.series1CheckBox.Location = new System.Drawing.Point(29, 83);
            this.series1CheckBox.Name = "cd2af11042b8db758c431f690f9cfb51a";
            this.series1CheckBox.Size = new System.Drawing.Size(16, 16);
            this.series1CheckBox.TabIndex = 21;
            this.series1CheckBox.UseVisualStyleBackColor = false;
            this.series1CheckBox.CheckedChanged += new System.EventHandler(this.OnSeries1CheckChanged);
            // 
            // gridCheck
            // 
            this.gridCheck.Appearance = System.Windows.Forms.Appearance.Button;
            this.gridCheck.BackColor = System.Drawing.Color.CornflowerBlue;
            this.gridCheck.Location = new System.Drawing.Point(29, 56);
            this.gridCheck.Name = "cb21c6d2e93a6af2274a3a87af8013f41";
            this.gridCheck.Size = new System.Drawing.Size(16, 16);
            this.gridCheck.TabIndex = 15;
            this.gridCheck.UseVisualStyleBackColor = false;
            this.gridCheck.CheckedChanged += new System.EventHandler(this.OnSeries0CheckChanged);
            // 
            // logRadio
            // 
            this.logRadio.AutoSize = true;
            this.logRadio.Location = new System.Drawing.Point(10, 125);
            this.logRadio.Name = "c4556839fdb9cbc4678531706ef56442c";
            this.logRadio.Size = new System.Drawing.Size(142, 23);
            this.logRadio.TabIndex = 14;
            this.logRadio.TabStop = true;
            this.logRadio.Text = "ca266bf0a2b092ffdb7c4c3b0080541d7";
            this.logRadio.UseVisualStyleBackColor = true;
            this.logRadio.CheckedChanged += new System.EventHandler(this.OnChartVisibleChanged);
            // 
            // linearRadio
            // 
            this.linearRadio.AutoSize = true;
            this.linearRadio.Location = new System.Drawing.Point(10, 27);
            this.linearRadio.Name = "c93b55ca78cd660ac898591e21164e5f1";
            this.linearRadio.Size = new System.Drawing.Size(108, 23);
            this.linearRadio.TabIndex = 7;
            this.linearRadio.TabStop = true;
            this.linearRadio.Text = "c9dd929f9c8d45264e70215d245b37bd0";
            this.linearRadio.UseVisualStyleBackColor = true;
            this.linearRadio.CheckedChanged += new System.EventHandler(this.OnChartResized);
            // 
            // axisLabel
            // 
            this.axisLabel.AutoSize = true;
            this.axisLabel.Font = new System.Drawing.Font("Times New Roman", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.axisLabel.Location = new System.Drawing.Point(6, 0);
            this.axisLabel.Name = "c9a05b2269136216c37104412d6a04997";
            this.axisLabel.Size = new System.Drawing.Size(106, 20);
            this.axisLabel.TabIndex = 13;
            this.axisLabel.Text = "c96ce5bddd9a35510675a6f41868ecb8c";
            // 
            // seriesPanel
            // 
            this.seriesPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.seriesPanel.Controls.Add(this.axesGroup);
            this.seriesPanel.Location = new System.Drawing.Point(569, 56);
            this.seriesPanel.Name = "ca617cb4803a651e66c239f2c8817fc8d";
            this.seriesPanel.Size = new System.Drawing.Size(210, 335);
            this.seriesPanel.TabIndex = 17;
            // 
            // axesGroup
            // 
            this.axesGroup.Controls.Add(this.sampleRateLabel);
            this.axesGroup.Controls.Add(this.bufferLabel);
            this.axesGroup.Controls.Add(this.triggerLevelLabel);
            this.axesGroup.Controls.Add(this.bitsInput);
            this.axesGroup.Controls.Add(this.fixedCheck);
            this.axesGroup.Controls.Add(this.colorLabel);
            this.axesGroup.Controls.Add(this.modeCombo);
            this.axesGroup.Controls.Add(this.styleCombo);
            this.axesGroup.Controls.Add(this.styleLabel);
            this.axesGroup.Controls.Add(this.axisCombo);
            this.axesGroup.Controls.Add(this.showLabelsCheck);
            this.axesGroup.Controls.Add(this.rangeCombo);
            this.axesGroup.Controls.Add(this.minLabel);
            this.axesGroup.Controls.Add(this.maxLabel);
            this.axesGroup.Location = new System.Drawing.Point(3, 3);
            this.axesGroup.Name = "axesGroup";
            this.axesGroup.Size = new System.Drawing.Size(204, 316);
            this.axesGroup.TabIndex = 0;
            this.axesGroup.TabStop = false;
            this.axesGroup.Enter += new System.EventHandler(this.OnPlaceholderClick);
            // 
            // sampleRateLabel
            // 
            this.sampleRateLabel.AutoSize = true;
            this.sampleRateLabel.Location = new System.Drawing.Point(162, 73);
            this.sampleRateLabel.Name = "c157add3ec1491b40e2b2eb04d01d0224";
            this.sampleRateLabel.Size = new System.Drawing.Size(31, 19);
            this.sampleRateLabel.TabIndex = 55;
            this.sampleRateLabel.Text = "cc79a2dbc116dde6884ec08ea76db7f35";
            // 
            // bufferLabel
            // 
            this.bufferLabel.Location = new System.Drawing.Point(10, 65);
            this.bufferLabel.Name = "cd3c5be9a9f2451ea95c489c5c873c159";
            this.bufferLabel.Size = new System.Drawing.Size(94, 41);
            this.bufferLabel.TabIndex = 53;
            this.bufferLabel.Text = "c87d4092754e68bf3c140f079ed724b06";
            // 
            // triggerLevelLabel
            // 
            this.triggerLevelLabel.AutoSize = true;
            this.triggerLevelLabel.Location = new System.Drawing.Point(11, 30);
            this.triggerLevelLabel.Name = "cf3164c003cb13c9b4e7eab879964ba0e";
            this.triggerLevelLabel.Size = new System.Drawing.Size(64, 19);
            this.triggerLevelLabel.TabIndex = 52;
            this.triggerLevelLabel.Text = "c29c20fc8c779520fa1983ddb027b1213";
            // 
            // bitsInput
            // 
            this.bitsInput.Font = new System.Drawing.Font("Times New Roman", 10.25F);
            this.bitsInput.Location = new System.Drawing.Point(111, 71);
            this.bitsInput.Name = "ce318224fb9fa0c70d1f025249bd57e60";
            this.bitsInput.Size = new System.Drawing.Size(46, 26);
            this.bitsInput.TabIndex = 51;
            this.bitsInput.TextChanged += new System.EventHandler(this.OnBitsChanged);
            // 
            // fixedCheck
            // 
            this.fixedCheck.AutoSize = true;
            this.fixedCheck.Location = new System.Drawing.Point(16, 278);
            this.fixedCheck.Name = "c8a3ad3152c341a0d6418766e6dc3536a";
            this.fixedCheck.Size = new System.Drawing.Size(90, 23);
            this.fixedCheck.TabIndex = 50;
            this.fixedCheck.Text = "cf4478ad6a7914175984a2915cb1b448f";
            this.fixedCheck.UseVisualStyleBackColor = true;
            this.fixedCheck.CheckedChanged += new System.EventHandler(this.OnSwapChanged);
            // 
            // colorLabel
            // 
            this.colorLabel.AutoSize = true;
            this.colorLabel.Location = new System.Drawing.Point(12, 231);
            this.colorLabel.Name = "c2b210d5277a9e691d508e2ab1687f681";
            this.colorLabel.Size = new System.Drawing.Size(74, 19);
            this.colorLabel.TabIndex = 42;
            this.colorLabel.Text = "c40c31e275253ee386773219cf19eb507";
            // 
            // modeCombo
            // 
            this.modeCombo.FormattingEnabled = true;
            this.modeCombo.Location = new System.Drawing.Point(92, 228);
            this.modeCombo.Name = "c2825d09eabe1f27c69dc037a96f260a5";
            this.modeCombo.Size = new System.Drawing.Size(82, 27);
            this.modeCombo.TabIndex = 41;
            this.modeCombo.SelectedIndexChanged += new System.EventHandler(this.RecalculateProgress);
            // 
            // styleCombo
            // 
            this.styleCombo.FormattingEnabled = true;
            this.styleCombo.Location = new System.Drawing.Point(92, 179);
            this.styleCombo.Name = "c538b493bb14ade8e836faa7ef11dda52";
            this.styleCombo.Size = new System.Drawing.Size(82, 27);
            this.styleCombo.TabIndex = 39;
            this.styleCombo.SelectedIndexChanged += new System.EventHandler(this.SaveSecondComboSelection);
            // 
            // styleLabel
            // 
            this.styleLabel.AutoSize = true;
            this.styleLabel.Location = new System.Drawing.Point(28, 183);
            this.styleLabel.Name = "c7aa7c3f5d14d401dac540d98af453818";
            this.styleLabel.Size = new System.Drawing.Size(54, 19);
            this.styleLabel.TabIndex = 38;
            this.styleLabel.Text = "c93d05cfb8265b2c18e500c248b219a03";
            // 
            // axisCombo
            // 
            this.axisCombo.Location = new System.Drawing.Point(92, 146);
            this.axisCombo.Name = "c328ad4fbf00387ce1ce0f3fea4ddd4d0";
            this.axisCombo.Size = new System.Drawing.Size(82, 27);
            this.axisCombo.TabIndex = 37;
            this.axisCombo.SelectedIndexChanged += new System.EventHandler(this.SaveComboSelection);
            // 
            // showLabelsCheck
            // 
            this.showLabelsCheck.AutoSize = true;
            this.showLabelsCheck.Location = new System.Drawing.Point(14, 121);
            this.showLabelsCheck.Name = "cd47fb1376fb0b34d93aba82c557a22a8";
            this.showLabelsCheck.Size = new System.Drawing.Size(124, 23);
            this.showLabelsCheck.TabIndex = 36;
            this.showLabelsCheck.Text = "caa6c68546aee231834523b41fb129eeb";
            this.showLabelsCheck.UseVisualStyleBackColor = true;
            this.showLabelsCheck.CheckedChanged += new System.EventHandler(this.OnGridToggled);
            // 
            // rangeCombo
            // 
            this.rangeCombo.FormattingEnabled = true;
            this.rangeCombo.Location = new System.Drawing.Point(92, 26);
            this.rangeCombo.Name = "c02e4ccfc71a151564e9fc4b16d11e94c";
            this.rangeCombo.Size = new System.Drawing.Size(101, 27);
            this.rangeCombo.TabIndex = 35;
            this.rangeCombo.SelectedIndexChanged += new System.EventHandler(this.OnRangeSelectionChanged);
            // 
            // minLabel
            // 
            this.minLabel.AutoSize = true;
            this.minLabel.Location = new System.Drawing.Point(39, 150);
            this.minLabel.Name = "c5e7464d142a913b8eefd1c5906dfffea";
            this.minLabel.Size = new System.Drawing.Size(42, 19);
            this.minLabel.TabIndex = 30;
            this.minLabel.Text = "cb318b352659e4d05e8c76b60b74b883e";
            // 
            // maxLabel
            // 
            this.maxLabel.AutoSize = true;
            this.maxLabel.Font = new System.Drawing.Font("Times New Roman", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.maxLabel.Location = new System.Drawing.Point(10, 0);
            this.maxLabel.Name = "c2cc7684a3c3465a0d670ac1099756ca8";
            this.maxLabel.Size = new System.Drawing.Size(49, 20);
            this.maxLabel.TabIndex = 13;
            this.maxLabel.Text = "cf027637d7e4aba4eb9e5fdb987f53ab2";
            // 
            // signalOutput
            // 
            ((Dew.Signal.TSignal)(this.signalOutput)).BandWidthL = 0D;
            ((Dew.Math.TMtxComponent)(this.signalOutput)).BlockAssign = false;
            this.signalOutput.Input = null;
            ((Dew.Math.TMtxComponent)(this.signalOutput)).Name = null;
            ((Dew.Signal.AudioSignal)(this.signalOutput)).Quantization = ((ushort)(16));
            this.signalOutput.Rounding = ((Dew.Math.TRounding)(0));
            ((Dew.Signal.TSignal)(this.signalOutput)).SamplingFrequency = 22050D;
            this.signalOutput.ScaleFactor = 1D;
            // 
            // signalReader
            // 
            ((Dew.Signal.TSignal)(this.signalReader)).BandWidthL = 0D;
            ((Dew.Math.TMtxComponent)(this.signalReader)).BlockAssign = false;
            this.signalReader.FramesPerSecond = 0.0078125D;
            ((Dew.Signal.TSignal)(this.signalReader)).Input = null;
            ((Dew.Math.TMtxComponent)(this.signalReader)).Name = null;
            ((Dew.Signal.TAnalysis)(this.signalReader)).OnAfterUpdate += new Dew.Math.TNotifyEvent(this.SplitAndMergeChannels);
            // 
            // MainForm4
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(802, 427);
            this.Controls.Add(this.seriesPanel);
            this.Controls.Add(this.axisPanel);
            this.Controls.Add(this.triggerPanel);
            this.Controls.Add(this.chart);
            this.Controls.Add(this.toolStrip);
            this.Controls.Add(this.statusBar);
            this.DoubleBuffered = true;
            this.Font = new System.Drawing.Font("Times New Roman", 10.5F);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MinimumSize = new System.Drawing.Size(500, 200);
            this.Name = "c60aa76e601682b6eccc886d8d8dfd992";
            this.Text = "cebfb752c9bfba923ee48ffafa8cd53ac";
            this.Activated += new System.EventHandler(this.OnMouseEnterChart);
            this.Closing += new System.ComponentModel.CancelEventHandler(this.OnFormClosing);
            this.Deactivate += new System.EventHandler(this.OnMouseLeaveChart);
            this.Load += new System.EventHandler(this.SetupChartAndControls);
            ((System.ComponentModel.ISupportInitialize)(this.chart)).EndInit();
            this.statusBar.ResumeLayout(false);
            this.statusBar.PerformLayout();
            this.toolStrip.ResumeLayout(false);
            this.toolStrip.PerformLayout();
            this.triggerPanel.ResumeLayout(false);
            this.settingsGroup.ResumeLayout(false);
            this.settingsGroup.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.alertPicture)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.okPicture)).EndInit();
            this.axisPanel.ResumeLayout(false);
            this.displayGroup.ResumeLayout(false);
            this.displayGroup.PerformLayout();
            this.seriesPanel.ResumeLayout(false);
            this.axesGroup.ResumeLayout(false);
            this.axesGroup.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.bitsInput)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
