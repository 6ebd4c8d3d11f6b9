namespace App.Charting {
    using System;
    using Dew.Math;
    using Dew.Signal.Audio;

public class MainForm : System.Windows.Forms.Form
{
    // required designer variable
    private System.ComponentModel.IContainer components = null;

    public static string[] filterNames = new string[] {
        EncodedStringTable.ReadPrefixedString(39243),
        EncodedStringTable.ReadPrefixedString(42560),
        EncodedStringTable.ReadPrefixedString(42573) };

    public static string[] channelNames = new string[] {
        EncodedStringTable.ReadPrefixedString(10918),
        EncodedStringTable.ReadPrefixedString(11009) };
    public static double[] sampleRates = new double[] { 8000d, 11025d, 16000d };

    private System.Windows.Forms.Label phaseLabel;
    private System.Windows.Forms.TrackBar amplitudeTrackBar;
    private System.Windows.Forms.NumericUpDown amplitudeUpDown;
    private System.Windows.Forms.Label amplitudeLabel;

    private System.Windows.Forms.TrackBar gainTrackBar;
    private System.Windows.Forms.NumericUpDown gainUpDown;
    private System.Windows.Forms.Label gainLabel;
    private System.Windows.Forms.StatusStrip statusStrip;
    private System.Windows.Forms.CheckedListBox sourceList;
    private System.Windows.Forms.CheckBox complexCheckBox;
    private System.Windows.Forms.Label degreesUnitLabel;
    private System.Windows.Forms.TrackBar bufferTrackBar;
    private System.Windows.Forms.Label bufferMinLabel;
    private System.Windows.Forms.Button runButton;
    private System.Windows.Forms.Label bufferMaxLabel;
    private System.Windows.Forms.Button rerunButton;
    private System.Windows.Forms.Label unitLabel;
    private System.Windows.Forms.NumericUpDown phaseUpDown;
    private System.Windows.Forms.GroupBox fileGroupBox;

    private System.Windows.Forms.ComboBox filterComboBox;
    private System.Windows.Forms.Label filterLabel;
    private System.Windows.Forms.Label delayLabel;
    private System.Windows.Forms.Label delayUnitLabel;
    private System.Windows.Forms.NumericUpDown delayUpDown;
    private System.Windows.Forms.TextBox fileInfoTextBox;
    private System.Windows.Forms.OpenFileDialog openFileDialog;
    private System.Windows.Forms.ToolStripStatusLabel statusLabel;
    private System.Windows.Forms.ToolStripStatusLabel modeStatusLabel;
    private Dew.Signal.TSignalRead signalReader;
    private System.Windows.Forms.GroupBox audioGroupBox;
    private System.Windows.Forms.TextBox audioInfoTextBox;
    private System.Windows.Forms.Label channelLabel;
    private System.Windows.Forms.Label audioGainLabel;
    private System.Windows.Forms.ComboBox channelComboBox;
    private System.Windows.Forms.TrackBar audioGainTrackBar;



    private System.Windows.Forms.Label audioGainMaxLabel;
    private System.Windows.Forms.Label audioGainMinLabel;
    private bool isInitialized = false;
    private bool dropAccepted = false;
    private bool lastDisplayEnabled = !AppSettings.ActiveDisplayOptions.Fixed;
    public System.Windows.Forms.Timer refreshTimer = new System.Windows.Forms.Timer();
    private System.Windows.Forms.ToolTip toolTip = new System.Windows.Forms.ToolTip();
    public MainForm2 plotForm = null;

    public MainForm()
    {
        InitializeComponent();
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null)
            components.Dispose();
        base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
        this.components = new System.ComponentModel.Container();
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));

        
        
        
        
        this.phaseLabel = new System.Windows.Forms.Label();
        this.amplitudeTrackBar = new System.Windows.Forms.TrackBar();
        this.amplitudeUpDown = new System.Windows.Forms.NumericUpDown();
        this.amplitudeLabel = new System.Windows.Forms.Label();
        this.gainTrackBar = new System.Windows.Forms.TrackBar();
        this.gainUpDown = new System.Windows.Forms.NumericUpDown();
        this.gainLabel = new System.Windows.Forms.Label();
        this.statusStrip = new System.Windows.Forms.StatusStrip();
        this.statusLabel = new System.Windows.Forms.ToolStripStatusLabel();
        this.modeStatusLabel = new System.Windows.Forms.ToolStripStatusLabel();
        this.sourceList = new System.Windows.Forms.CheckedListBox();
        this.complexCheckBox = new System.Windows.Forms.CheckBox();
        this.degreesUnitLabel = new System.Windows.Forms.Label();
        this.bufferTrackBar = new System.Windows.Forms.TrackBar();
        this.bufferMinLabel = new System.Windows.Forms.Label();
        this.bufferMaxLabel = new System.Windows.Forms.Label();
        this.runButton = new System.Windows.Forms.Button();
        this.rerunButton = new System.Windows.Forms.Button();
        this.unitLabel = new System.Windows.Forms.Label();
        this.phaseUpDown = new System.Windows.Forms.NumericUpDown();
        this.fileGroupBox = new System.Windows.Forms.GroupBox();
        this.fileInfoTextBox = new System.Windows.Forms.TextBox();
        this.delayUnitLabel = new System.Windows.Forms.Label();
        this.delayUpDown = new System.Windows.Forms.NumericUpDown();
        this.filterComboBox = new System.Windows.Forms.ComboBox();
        this.filterLabel = new System.Windows.Forms.Label();
        this.delayLabel = new System.Windows.Forms.Label();
        this.openFileDialog = new System.Windows.Forms.OpenFileDialog();
        this.signalReader = new Dew.Signal.TSignalRead(this.components);
        this.audioGroupBox = new System.Windows.Forms.GroupBox();
        this.audioGainMaxLabel = new System.Windows.Forms.Label();
        this.audioGainMinLabel = new System.Windows.Forms.Label();
        this.channelLabel = new System.Windows.Forms.Label();
        this.audioGainLabel = new System.Windows.Forms.Label();
        this.channelComboBox = new System.Windows.Forms.ComboBox();
        this.audioInfoTextBox = new System.Windows.Forms.TextBox();
        this.audioGainTrackBar = new System.Windows.Forms.TrackBar();
        ((System.ComponentModel.ISupportInitialize)(this.amplitudeTrackBar)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.amplitudeUpDown)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.gainTrackBar)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.gainUpDown)).BeginInit();
        this.statusStrip.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(this.bufferTrackBar)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.phaseUpDown)).BeginInit();
        this.fileGroupBox.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(this.delayUpDown)).BeginInit();
        this.audioGroupBox.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(this.audioGainTrackBar)).BeginInit();
        this.SuspendLayout();
        // 
        // phaseLabel
        // 
        this.phaseLabel.AutoSize = true;
        this.phaseLabel.Font = new System.Drawing.Font(EncodedStringTable.ReadPrefixedString(790), 10.25F);
        this.phaseLabel.Location = new System.Drawing.Point(169, 174);
        this.phaseLabel.Name = EncodedStringTable.ReadPrefixedString(11772);
        this.phaseLabel.Size = new System.Drawing.Size(86, 19);
        this.phaseLabel.TabIndex = 29;
        this.phaseLabel.Text = EncodedStringTable.ReadPrefixedString(39490);
        // 
        // amplitudeTrackBar
        // 
        this.amplitudeTrackBar.Location = new System.Drawing.Point(162, 45);
        this.amplitudeTrackBar.Margin = new System.Windows.Forms.Padding(3, 5, 3, 5);
        this.amplitudeTrackBar.Name = EncodedStringTable.ReadPrefixedString(39515);
        this.amplitudeTrackBar.Size = new System.Drawing.Size(209, 45);
        this.amplitudeTrackBar.TabIndex = 24;
        this.amplitudeTrackBar.Scroll += new System.EventHandler(this.amplitudeTrackBar_Scroll);
        // 
        // amplitudeUpDown
        // 
        this.amplitudeUpDown.Location = new System.Drawing.Point(246, 15);
        this.amplitudeUpDown.Margin = new System.Windows.Forms.Padding(3, 5, 3, 5);
        this.amplitudeUpDown.Name = EncodedStringTable.ReadPrefixedString(39550);
        this.amplitudeUpDown.Size = new System.Drawing.Size(87, 26);
        this.amplitudeUpDown.TabIndex = 23;
        this.amplitudeUpDown.ValueChanged += new System.EventHandler(this.amplitudeUpDown_ValueChanged);
        // 
        // amplitudeLabel
        // 
        this.amplitudeLabel.AutoSize = true;
        this.amplitudeLabel.Font = new System.Drawing.Font(EncodedStringTable.ReadPrefixedString(790), 10.25F);
        this.amplitudeLabel.Location = new System.Drawing.Point(168, 17);
        this.amplitudeLabel.Name = EncodedStringTable.ReadPrefixedString(1770);
        this.amplitudeLabel.Size = new System.Drawing.Size(72, 19);
        this.amplitudeLabel.TabIndex = 22;
        this.amplitudeLabel.Text = EncodedStringTable.ReadPrefixedString(13995);
        // 
        // gainTrackBar
        // 
        this.gainTrackBar.Location = new System.Drawing.Point(160, 125);
        this.gainTrackBar.Margin = new System.Windows.Forms.Padding(3, 5, 3, 5);
        this.gainTrackBar.Name = EncodedStringTable.ReadPrefixedString(39583);
        this.gainTrackBar.Size = new System.Drawing.Size(211, 45);
        this.gainTrackBar.TabIndex = 21;
        this.gainTrackBar.Scroll += new System.EventHandler(this.gainTrackBar_Scroll);
        // 
        // gainUpDown
        // 
        this.gainUpDown.Location = new System.Drawing.Point(262, 91);
        this.gainUpDown.Margin = new System.Windows.Forms.Padding(3, 5, 3, 5);
        this.gainUpDown.Name = EncodedStringTable.ReadPrefixedString(39618);
        this.gainUpDown.Size = new System.Drawing.Size(71, 26);
        this.gainUpDown.TabIndex = 20;
        this.gainUpDown.Value = new decimal(new int[] {
            1234,
            0,
            0,
            196608});
        this.gainUpDown.ValueChanged += new System.EventHandler(this.gainUpDown_ValueChanged);
        // 
        // gainLabel
        // 
        this.gainLabel.AutoSize = true;
        this.gainLabel.Font = new System.Drawing.Font(EncodedStringTable.ReadPrefixedString(790), 10.25F);
        this.gainLabel.Location = new System.Drawing.Point(169, 93);
        this.gainLabel.Name = EncodedStringTable.ReadPrefixedString(706);
        this.gainLabel.Size = new System.Drawing.Size(72, 19);
        this.gainLabel.TabIndex = 19;
        this.gainLabel.Text = EncodedStringTable.ReadPrefixedString(12423);
        // 
        // statusStrip
        // 
        this.statusStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.statusLabel,
            this.modeStatusLabel});
        this.statusStrip.Location = new System.Drawing.Point(0, 264);
        this.statusStrip.Name = EncodedStringTable.ReadPrefixedString(39651);
        this.statusStrip.Padding = new System.Windows.Forms.Padding(1, 0, 18, 0);
        this.statusStrip.Size = new System.Drawing.Size(382, 22);
        this.statusStrip.TabIndex = 58;
        this.statusStrip.Text = EncodedStringTable.ReadPrefixedString(8558);
        // 
        // statusLabel
        // 
        this.statusLabel.AutoSize = false;
        this.statusLabel.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
        this.statusLabel.Name = EncodedStringTable.ReadPrefixedString(39680);
        this.statusLabel.Size = new System.Drawing.Size(225, 17);
        this.statusLabel.Text = EncodedStringTable.ReadPrefixedString(12835);
        this.statusLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
        // 
        // modeStatusLabel
        // 
        this.modeStatusLabel.Name = EncodedStringTable.ReadPrefixedString(39709);
        this.modeStatusLabel.Size = new System.Drawing.Size(138, 17);
        this.modeStatusLabel.Spring = true;
        this.modeStatusLabel.Text = EncodedStringTable.ReadPrefixedString(39750);
        this.modeStatusLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
        // 
        // sourceList
        // 
        this.sourceList.FormattingEnabled = true;
        this.sourceList.Location = new System.Drawing.Point(0, 4);
        this.sourceList.Margin = new System.Windows.Forms.Padding(3, 5, 3, 5);
        this.sourceList.Name = EncodedStringTable.ReadPrefixedString(39777);
        this.sourceList.Size = new System.Drawing.Size(148, 214);
        this.sourceList.TabIndex = 60;
        this.sourceList.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.sourceList_ItemCheck);
        this.sourceList.SelectedIndexChanged += new System.EventHandler(this.sourceList_SelectedIndexChanged);
        // 
        // complexCheckBox
        // 
        this.complexCheckBox.AutoSize = true;
        this.complexCheckBox.Location = new System.Drawing.Point(12, 223);
        this.complexCheckBox.Name = EncodedStringTable.ReadPrefixedString(39796);
        this.complexCheckBox.Size = new System.Drawing.Size(81, 23);
        this.complexCheckBox.TabIndex = 61;
        this.complexCheckBox.Text = EncodedStringTable.ReadPrefixedString(39827);
        this.complexCheckBox.UseVisualStyleBackColor = true;
        this.complexCheckBox.CheckedChanged += new System.EventHandler(this.complexCheckBox_CheckedChanged);
        // 
        // degreesUnitLabel
        // 
        this.degreesUnitLabel.AutoSize = true;
        this.degreesUnitLabel.Font = new System.Drawing.Font(EncodedStringTable.ReadPrefixedString(790), 10.25F);
        this.degreesUnitLabel.Location = new System.Drawing.Point(339, 174);
        this.degreesUnitLabel.Name = EncodedStringTable.ReadPrefixedString(22007);
        this.degreesUnitLabel.Size = new System.Drawing.Size(32, 19);
        this.degreesUnitLabel.TabIndex = 62;
        this.degreesUnitLabel.Text = EncodedStringTable.ReadPrefixedString(30949);
        // 
        // bufferTrackBar
        // 
        this.bufferTrackBar.AutoSize = false;
        this.bufferTrackBar.Location = new System.Drawing.Point(222, 226);
        this.bufferTrackBar.Margin = new System.Windows.Forms.Padding(3, 5, 3, 5);
        this.bufferTrackBar.Name = EncodedStringTable.ReadPrefixedString(39842);
        this.bufferTrackBar.Size = new System.Drawing.Size(149, 36);
        this.bufferTrackBar.TabIndex = 63;
        this.bufferTrackBar.Scroll += new System.EventHandler(this.bufferTrackBar_Scroll);
        // 
        // bufferMinLabel
        // 
        this.bufferMinLabel.AutoSize = true;
        this.bufferMinLabel.Font = new System.Drawing.Font(EncodedStringTable.ReadPrefixedString(790), 10.25F);
        this.bufferMinLabel.Location = new System.Drawing.Point(226, 208);
        this.bufferMinLabel.Name = EncodedStringTable.ReadPrefixedString(10246);
        this.bufferMinLabel.Size = new System.Drawing.Size(37, 19);
        this.bufferMinLabel.TabIndex = 64;
        this.bufferMinLabel.Text = EncodedStringTable.ReadPrefixedString(39869);
        // 
        // bufferMaxLabel
        // 
        this.bufferMaxLabel.AutoSize = true;
        this.bufferMaxLabel.Font = new System.Drawing.Font(EncodedStringTable.ReadPrefixedString(790), 10.25F);
        this.bufferMaxLabel.Location = new System.Drawing.Point(330, 208);
        this.bufferMaxLabel.Name = EncodedStringTable.ReadPrefixedString(10224);
        this.bufferMaxLabel.Size = new System.Drawing.Size(34, 19);
        this.bufferMaxLabel.TabIndex = 67;
        this.bufferMaxLabel.Text = EncodedStringTable.ReadPrefixedString(39878);
        // 
        // runButton
        // 
        this.runButton.Image = ImageResources.Run;
        this.runButton.Location = new System.Drawing.Point(174, 224);
        this.runButton.Name = EncodedStringTable.ReadPrefixedString(39887);
        this.runButton.Size = new System.Drawing.Size(22, 22);
        this.runButton.TabIndex = 65;
        this.runButton.UseVisualStyleBackColor = true;
        this.runButton.Click += new System.EventHandler(this.runButton_Click);
        // 
        // rerunButton
        // 
        this.rerunButton.Image = ImageResources.Rerun;
        this.rerunButton.Location = new System.Drawing.Point(196, 224);
        this.rerunButton.Name = EncodedStringTable.ReadPrefixedString(39908);
        this.rerunButton.Size = new System.Drawing.Size(22, 22);
        this.rerunButton.TabIndex = 68;
        this.rerunButton.UseVisualStyleBackColor = true;
        this.rerunButton.Click += new System.EventHandler(this.rerunButton_Click);
        // 
        // unitLabel
        // 
        this.unitLabel.AutoSize = true;
        this.unitLabel.Font = new System.Drawing.Font(EncodedStringTable.ReadPrefixedString(790), 10.25F);
        this.unitLabel.Location = new System.Drawing.Point(339, 17);
        this.unitLabel.Name = EncodedStringTable.ReadPrefixedString(39931);
        this.unitLabel.Size = new System.Drawing.Size(25, 19);
        this.unitLabel.TabIndex = 69;
        this.unitLabel.Text = EncodedStringTable.ReadPrefixedString(28124);
        // 
        // phaseUpDown
        // 
        this.phaseUpDown.Location = new System.Drawing.Point(262, 172);
        this.phaseUpDown.Margin = new System.Windows.Forms.Padding(3, 5, 3, 5);
        this.phaseUpDown.Name = EncodedStringTable.ReadPrefixedString(39954);
        this.phaseUpDown.Size = new System.Drawing.Size(71, 26);
        this.phaseUpDown.TabIndex = 70;
        this.phaseUpDown.Value = new decimal(new int[] {
            1234,
            0,
            0,
            196608});
        this.phaseUpDown.ValueChanged += new System.EventHandler(this.phaseUpDown_ValueChanged);
        // 
        // fileGroupBox
        // 
        this.fileGroupBox.Controls.Add(this.fileInfoTextBox);
        this.fileGroupBox.Controls.Add(this.delayUnitLabel);
        this.fileGroupBox.Controls.Add(this.delayUpDown);
        this.fileGroupBox.Controls.Add(this.filterComboBox);
        this.fileGroupBox.Controls.Add(this.filterLabel);
        this.fileGroupBox.Controls.Add(this.delayLabel);
        this.fileGroupBox.Location = new System.Drawing.Point(154, 8);
        this.fileGroupBox.Name = EncodedStringTable.ReadPrefixedString(39993);
        this.fileGroupBox.Size = new System.Drawing.Size(213, 190);
        this.fileGroupBox.TabIndex = 71;
        this.fileGroupBox.TabStop = false;
        this.fileGroupBox.Text = EncodedStringTable.ReadPrefixedString(37182);
        // 
        // fileInfoTextBox
        // 
        this.fileInfoTextBox.BackColor = System.Drawing.SystemColors.Window;
        this.fileInfoTextBox.Location = new System.Drawing.Point(10, 25);
        this.fileInfoTextBox.Multiline = true;
        this.fileInfoTextBox.Name = EncodedStringTable.ReadPrefixedString(40022);
        this.fileInfoTextBox.ReadOnly = true;
        this.fileInfoTextBox.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
        this.fileInfoTextBox.Size = new System.Drawing.Size(195, 60);
        this.fileInfoTextBox.TabIndex = 23;
        this.fileInfoTextBox.Text = EncodedStringTable.ReadPrefixedString(35089);
        this.fileInfoTextBox.TextChanged += new System.EventHandler(this.fileInfoTextBox_TextChanged);
        this.fileInfoTextBox.DoubleClick += new System.EventHandler(this.fileInfoTextBox_DoubleClick);
        // 
        // delayUnitLabel
        // 
        this.delayUnitLabel.AutoSize = true;
        this.delayUnitLabel.Location = new System.Drawing.Point(147, 100);
        this.delayUnitLabel.Name = EncodedStringTable.ReadPrefixedString(9979);
        this.delayUnitLabel.Size = new System.Drawing.Size(59, 19);
        this.delayUnitLabel.TabIndex = 22;
        this.delayUnitLabel.Text = EncodedStringTable.ReadPrefixedString(13980);
        // 
        // delayUpDown
        // 
        this.delayUpDown.Location = new System.Drawing.Point(88, 96);
        this.delayUpDown.Margin = new System.Windows.Forms.Padding(3, 5, 3, 5);
        this.delayUpDown.Maximum = new decimal(new int[] {
            10000,
            0,
            0,
            0});
        this.delayUpDown.Name = EncodedStringTable.ReadPrefixedString(40057);
        this.delayUpDown.Size = new System.Drawing.Size(54, 26);
        this.delayUpDown.TabIndex = 21;
        this.delayUpDown.Value = new decimal(new int[] {
            1234,
            0,
            0,
            0});
        this.delayUpDown.ValueChanged += new System.EventHandler(this.delayUpDown_ValueChanged);
        // 
        // filterComboBox
        // 
        this.filterComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
        this.filterComboBox.FormattingEnabled = true;
        this.filterComboBox.Location = new System.Drawing.Point(88, 139);
        this.filterComboBox.Name = EncodedStringTable.ReadPrefixedString(40090);
        this.filterComboBox.Size = new System.Drawing.Size(106, 27);
        this.filterComboBox.TabIndex = 5;
        this.filterComboBox.SelectedIndexChanged += new System.EventHandler(this.filterComboBox_SelectedIndexChanged);
        // 
        // filterLabel
        // 
        this.filterLabel.Location = new System.Drawing.Point(6, 138);
        this.filterLabel.Name = EncodedStringTable.ReadPrefixedString(22252);
        this.filterLabel.Size = new System.Drawing.Size(79, 42);
        this.filterLabel.TabIndex = 3;
        this.filterLabel.Text = EncodedStringTable.ReadPrefixedString(40131);
        // 
        // delayLabel
        // 
        this.delayLabel.AutoSize = true;
        this.delayLabel.Location = new System.Drawing.Point(27, 100);
        this.delayLabel.Name = EncodedStringTable.ReadPrefixedString(10144);
        this.delayLabel.Size = new System.Drawing.Size(54, 19);
        this.delayLabel.TabIndex = 2;
        this.delayLabel.Text = EncodedStringTable.ReadPrefixedString(40168);
        // 
        // openFileDialog
        // 
        this.openFileDialog.FileName = EncodedStringTable.ReadPrefixedString(18362);
        // 
        // signalReader
        // 
        this.signalReader.BandWidthL = 0D;
        this.signalReader.BlockAssign = false;
        this.signalReader.FramesPerSecond = 0.0078125D;
        this.signalReader.Input = null;
        this.signalReader.Name = null;
        // 
        // audioGroupBox
        // 
        this.audioGroupBox.Controls.Add(this.audioGainMaxLabel);
        this.audioGroupBox.Controls.Add(this.audioGainMinLabel);
        this.audioGroupBox.Controls.Add(this.channelLabel);
        this.audioGroupBox.Controls.Add(this.audioGainLabel);
        this.audioGroupBox.Controls.Add(this.channelComboBox);
        this.audioGroupBox.Controls.Add(this.audioInfoTextBox);
        this.audioGroupBox.Controls.Add(this.audioGainTrackBar);
        this.audioGroupBox.Location = new System.Drawing.Point(160, 5);
        this.audioGroupBox.Name = EncodedStringTable.ReadPrefixedString(40183);
        this.audioGroupBox.Size = new System.Drawing.Size(213, 200);
        this.audioGroupBox.TabIndex = 72;
        this.audioGroupBox.TabStop = false;
        this.audioGroupBox.Text = EncodedStringTable.ReadPrefixedString(37161);
        // 
        // audioGainMaxLabel
        // 
        this.audioGainMaxLabel.AutoSize = true;
        this.audioGainMaxLabel.Font = new System.Drawing.Font(EncodedStringTable.ReadPrefixedString(790), 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.audioGainMaxLabel.Location = new System.Drawing.Point(166, 142);
        this.audioGainMaxLabel.Name = EncodedStringTable.ReadPrefixedString(20541);
        this.audioGainMaxLabel.Size = new System.Drawing.Size(32, 17);
        this.audioGainMaxLabel.TabIndex = 66;
        this.audioGainMaxLabel.Text = EncodedStringTable.ReadPrefixedString(40214);
        // 
        // audioGainMinLabel
        // 
        this.audioGainMinLabel.AutoSize = true;
        this.audioGainMinLabel.Font = new System.Drawing.Font(EncodedStringTable.ReadPrefixedString(790), 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.audioGainMinLabel.Location = new System.Drawing.Point(93, 142);
        this.audioGainMinLabel.Name = EncodedStringTable.ReadPrefixedString(20575);
        this.audioGainMinLabel.Size = new System.Drawing.Size(37, 17);
        this.audioGainMinLabel.TabIndex = 65;
        this.audioGainMinLabel.Text = EncodedStringTable.ReadPrefixedString(40221);
        // 
        // channelLabel
        // 
        this.channelLabel.AutoSize = true;
        this.channelLabel.Location = new System.Drawing.Point(11, 105);
        this.channelLabel.Name = EncodedStringTable.ReadPrefixedString(22296);
        this.channelLabel.Size = new System.Drawing.Size(62, 19);
        this.channelLabel.TabIndex = 29;
        this.channelLabel.Text = EncodedStringTable.ReadPrefixedString(40230);
        // 
        // audioGainLabel
        // 
        this.audioGainLabel.Location = new System.Drawing.Point(12, 149);
        this.audioGainLabel.Name = EncodedStringTable.ReadPrefixedString(22399);
        this.audioGainLabel.Size = new System.Drawing.Size(72, 42);
        this.audioGainLabel.TabIndex = 28;
        this.audioGainLabel.Text = EncodedStringTable.ReadPrefixedString(40249);
        // 
        // channelComboBox
        // 
        this.channelComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
        this.channelComboBox.DropDownWidth = 95;
        this.channelComboBox.FormattingEnabled = true;
        this.channelComboBox.Location = new System.Drawing.Point(97, 101);
        this.channelComboBox.Name = EncodedStringTable.ReadPrefixedString(40280);
        this.channelComboBox.Size = new System.Drawing.Size(95, 27);
        this.channelComboBox.TabIndex = 26;
        this.channelComboBox.SelectedIndexChanged += new System.EventHandler(this.channelComboBox_SelectedIndexChanged);
        // 
        // audioInfoTextBox
        // 
        this.audioInfoTextBox.BackColor = System.Drawing.SystemColors.Window;
        this.audioInfoTextBox.Location = new System.Drawing.Point(10, 25);
        this.audioInfoTextBox.Multiline = true;
        this.audioInfoTextBox.Name = EncodedStringTable.ReadPrefixedString(40319);
        this.audioInfoTextBox.ReadOnly = true;
        this.audioInfoTextBox.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
        this.audioInfoTextBox.Size = new System.Drawing.Size(195, 68);
        this.audioInfoTextBox.TabIndex = 23;
        this.audioInfoTextBox.Text = EncodedStringTable.ReadPrefixedString(35089);
        this.audioInfoTextBox.DoubleClick += new System.EventHandler(this.audioInfoTextBox_DoubleClick);
        // 
        // audioGainTrackBar
        // 
        this.audioGainTrackBar.AutoSize = false;
        this.audioGainTrackBar.Location = new System.Drawing.Point(87, 163);
        this.audioGainTrackBar.Name = EncodedStringTable.ReadPrefixedString(40364);
        this.audioGainTrackBar.Size = new System.Drawing.Size(117, 32);
        this.audioGainTrackBar.TabIndex = 27;
        this.audioGainTrackBar.Scroll += new System.EventHandler(this.audioGainTrackBar_Scroll);
        // 
        // MainForm
        // 
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
        this.ClientSize = new System.Drawing.Size(382, 286);
        this.Controls.Add(this.audioGroupBox);
        this.Controls.Add(this.fileGroupBox);
        this.Controls.Add(this.phaseUpDown);
        this.Controls.Add(this.unitLabel);
        this.Controls.Add(this.rerunButton);
        this.Controls.Add(this.bufferMaxLabel);
        this.Controls.Add(this.runButton);
        this.Controls.Add(this.bufferMinLabel);
        this.Controls.Add(this.degreesUnitLabel);
        this.Controls.Add(this.complexCheckBox);
        this.Controls.Add(this.sourceList);
        this.Controls.Add(this.statusStrip);
        this.Controls.Add(this.phaseLabel);
        this.Controls.Add(this.amplitudeTrackBar);
        this.Controls.Add(this.amplitudeUpDown);
        this.Controls.Add(this.amplitudeLabel);
        this.Controls.Add(this.gainTrackBar);
        this.Controls.Add(this.gainUpDown);
        this.Controls.Add(this.gainLabel);
        this.Controls.Add(this.bufferTrackBar);
        this.DoubleBuffered = true;
        this.Font = new System.Drawing.Font(EncodedStringTable.ReadPrefixedString(790), 10.25F);
        this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
        this.Icon = ((System.Drawing.Icon)(resources.GetObject(EncodedStringTable.ReadPrefixedString(894))));
        this.Margin = new System.Windows.Forms.Padding(3, 5, 3, 5);
        this.MaximizeBox = false;
        this.MinimizeBox = false;
        this.Name = EncodedStringTable.ReadPrefixedString(40409);
        this.Text = EncodedStringTable.ReadPrefixedString(40442);
        this.Load += new System.EventHandler(this.MainForm_Load);
        ((System.ComponentModel.ISupportInitialize)(this.amplitudeTrackBar)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.amplitudeUpDown)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.gainTrackBar)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.gainUpDown)).EndInit();
        this.statusStrip.ResumeLayout(false);
        this.statusStrip.PerformLayout();
        ((System.ComponentModel.ISupportInitialize)(this.bufferTrackBar)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.phaseUpDown)).EndInit();
        this.fileGroupBox.ResumeLayout(false);
        this.fileGroupBox.PerformLayout();
        ((System.ComponentModel.ISupportInitialize)(this.delayUpDown)).EndInit();
        this.audioGroupBox.ResumeLayout(false);
        this.audioGroupBox.PerformLayout();
        ((System.ComponentModel.ISupportInitialize)(this.audioGainTrackBar)).EndInit();
        this.ResumeLayout(false);
        this.PerformLayout();
    }
    private void MainForm_Load(object sender, System.EventArgs e) {
        this.Font = new System.Drawing.Font(EncodedStringTable.ReadPrefixedString(790), System.Convert.ToSingle(AppSettings.BaseFontSize / AppSettings.DpiScale), System.Drawing.FontStyle.Regular);
        this.sourceList.Font = new System.Drawing.Font(EncodedStringTable.ReadPrefixedString(790), System.Convert.ToSingle(AppSettings.BaseFontSize / AppSettings.DpiScale), System.Drawing.FontStyle.Regular);
        this.fileGroupBox.Font = new System.Drawing.Font(EncodedStringTable.ReadPrefixedString(790), System.Convert.ToSingle(AppSettings.BaseFontSize / AppSettings.DpiScale), System.Drawing.FontStyle.Regular);
        this.fileInfoTextBox.Font = new System.Drawing.Font(EncodedStringTable.ReadPrefixedString(538), System.Convert.ToSingle(0.85 * AppSettings.BaseFontSize / AppSettings.DpiScale), System.Drawing.FontStyle.Regular);
        this.audioGroupBox.Font = new System.Drawing.Font(EncodedStringTable.ReadPrefixedString(790), System.Convert.ToSingle(AppSettings.BaseFontSize / AppSettings.DpiScale), System.Drawing.FontStyle.Regular);
        this.audioInfoTextBox.Font = new System.Drawing.Font(EncodedStringTable.ReadPrefixedString(538), System.Convert.ToSingle(0.85 * AppSettings.BaseFontSize / AppSettings.DpiScale), System.Drawing.FontStyle.Regular);
        
        this.amplitudeTrackBar.Minimum = 1;
        this.amplitudeTrackBar.Maximum = System.Convert.ToInt32(9d * AppSettings.SamplingRate / 2d);
        this.amplitudeTrackBar.TickFrequency = 1000;
        this.amplitudeUpDown.Minimum = System.Convert.ToDecimal(0.1);
        this.amplitudeUpDown.Maximum = System.Convert.ToDecimal(0.9 * AppSettings.SamplingRate / 2d);
        this.amplitudeUpDown.Increment = new decimal(new int[] { 1, 0, 0, 131072 });
        this.amplitudeUpDown.DecimalPlaces = 3;
        this.amplitudeUpDown.Enabled = true;
        this.phaseUpDown.Minimum = new decimal(new int[] { 180, 0, 0, -2147483648 });
        this.phaseUpDown.Maximum = new decimal(new int[] { 180, 0, 0, 0 });
        this.phaseUpDown.Increment = new decimal(new int[] { 1, 0, 0, 0 });
        this.phaseUpDown.DecimalPlaces = 1;
        this.phaseUpDown.Enabled = true;
        this.gainTrackBar.Minimum = 0;
        this.gainTrackBar.Maximum = 1000;
        this.gainTrackBar.TickFrequency = 100;
        this.gainUpDown.Minimum = new decimal(new int[] {0, 0, 0, 0});
        this.gainUpDown.Maximum = new decimal(new int[] {10, 0, 0, 0});
        this.gainUpDown.Increment = new decimal(new int[] {1, 0, 0, 65536});
        this.gainUpDown.DecimalPlaces = 3;
        this.gainUpDown.Enabled = true;
        this.audioGainTrackBar.Minimum = 0;
        this.audioGainTrackBar.Maximum = 20;
        this.audioGainTrackBar.TickFrequency = 20;
        this.audioGainTrackBar.Value = 10;
        this.channelComboBox.Items.AddRange(MainForm.channelNames);

        this.bufferTrackBar.Minimum = 1;
        this.bufferTrackBar.Maximum = 100;
        this.bufferTrackBar.Value = 100;
        this.bufferTrackBar.TickFrequency = 100;
        this.delayUpDown.Minimum = new decimal(new int[] { 0, 0, 0, 0 });
        this.delayUpDown.Maximum = new decimal(new int[] { 5000, 0, 0, 0 });
        this.delayUpDown.Increment = new decimal(new int[] { 1, 0, 0, 0 });
        this.delayUpDown.DecimalPlaces = 0;
        this.toolTip.SetToolTip(this.fileInfoTextBox, EncodedStringTable.ReadPrefixedString(40497));
        this.toolTip.SetToolTip(this.delayUpDown, EncodedStringTable.ReadPrefixedString(40552));
        this.toolTip.SetToolTip(this.bufferTrackBar, EncodedStringTable.ReadPrefixedString(40766));
        this.toolTip.SetToolTip(this.runButton, EncodedStringTable.ReadPrefixedString(40803));
        this.toolTip.SetToolTip(this.rerunButton, EncodedStringTable.ReadPrefixedString(40858));
        this.toolTip.SetToolTip(this.amplitudeTrackBar, EncodedStringTable.ReadPrefixedString(40893));
        this.toolTip.SetToolTip(this.gainTrackBar, EncodedStringTable.ReadPrefixedString(40926));
        this.toolTip.SetToolTip(this.channelComboBox, EncodedStringTable.ReadPrefixedString(40959));
        this.toolTip.SetToolTip(this.audioGainTrackBar, EncodedStringTable.ReadPrefixedString(41032));
        this.toolTip.SetToolTip(this.audioInfoTextBox, EncodedStringTable.ReadPrefixedString(41137));
        this.toolTip.AutoPopDelay = 5000;
        this.toolTip.InitialDelay = 1000;
        this.toolTip.ReshowDelay = 500;
        this.audioInfoTextBox.AllowDrop = true;
        this.audioInfoTextBox.DragEnter += new System.Windows.Forms.DragEventHandler(this.audioInfoTextBox_DragEnter);
        this.audioInfoTextBox.DragDrop += new System.Windows.Forms.DragEventHandler(this.audioInfoTextBox_DragDrop);
        this.fileInfoTextBox.AllowDrop = true;
        this.fileInfoTextBox.DragEnter += new System.Windows.Forms.DragEventHandler(this.fileInfoTextBox_DragEnter);
        this.fileInfoTextBox.DragDrop += new System.Windows.Forms.DragEventHandler(this.fileInfoTextBox_DragDrop);

        this.unitLabel.Text = AppSettings.FilterNames[AppSettings.Divisor];
        this.refreshTimer.Tick += new System.EventHandler(this.refreshTimer_Tick);
        this.refreshTimer.Interval = 500;

        this.sourceList.Items.AddRange(AppSettings.SourceLabels);
        this.filterComboBox.Items.AddRange(MainForm.filterNames);
        UpdateRunButton();
        LoadSourceSettings();
        AppSettings.WriteIndex = AppSettings.BinCount * bufferTrackBar.Value / 100;
        
        this.isInitialized = true;
        
        this.refreshTimer.Enabled = true;
        this.refreshTimer.Start();
    } 
    private void UpdateRunButton()
    {
        if (AppSettings.IsLoaded)
        {
            this.runButton.Image = ImageResources.Pause;
            SetStatus(EncodedStringTable.ReadPrefixedString(41188), 0);
        }
        else
        {
            this.runButton.Image = ImageResources.Run;
            SetStatus(EncodedStringTable.ReadPrefixedString(41213), 0);
        }
        this.runButton.Refresh();
    }
    private void LoadSourceSettings()
    {
        for (int i = 0; i < AppSettings.LabelCount; i++)
        {
            if (AppSettings.ChannelSlots[i].IsDefault)
                sourceList.SetItemChecked(i, true);
            else
                sourceList.SetItemChecked(i, false);
            this.gainTrackBar.Maximum = 1000;
            this.gainTrackBar.Minimum = 0;
            this.gainUpDown.Minimum = 0;
            this.gainUpDown.Maximum = 10;
            if (AppSettings.ChannelSlots[i].ShapeName == EncodedStringTable.ReadPrefixedString(37201))
            {
                this.gainTrackBar.Maximum = 500;
                this.gainTrackBar.Minimum = -500;
                this.gainUpDown.Maximum = 5;
                this.gainUpDown.Minimum = -5;
            }
            if (AppSettings.ChannelSlots[i].ShapeName == EncodedStringTable.ReadPrefixedString(14808))
            {
                this.gainTrackBar.Maximum = 250;
                this.gainUpDown.Maximum = 2.5M;
            }
            if (AppSettings.ChannelSlots[i].ShapeName == EncodedStringTable.ReadPrefixedString(37161))
            {
                audioInfoTextBox.Text = AppSettings.ChannelSlots[i].Spec.FileName;
                AppSettings.LastLabelIndex = i;
                if (AppSettings.ChannelSlots[i].Spec.FileName == "")
                {
                    audioGainTrackBar.Value = 10;
                    AppSettings.ChannelSlots[i].Gain = 1;
                }                
            }
            gainUpDown.Value = System.Convert.ToDecimal(AppSettings.ChannelSlots[i].Gain);
            gainTrackBar.Value = System.Convert.ToInt16(100d*AppSettings.ChannelSlots[i].Gain);

            if (
                    AppSettings.ChannelSlots[i].ShapeName != EncodedStringTable.ReadPrefixedString(37048)
                    && AppSettings.ChannelSlots[i].ShapeName != EncodedStringTable.ReadPrefixedString(37079)
                    && AppSettings.ChannelSlots[i].ShapeName != EncodedStringTable.ReadPrefixedString(14808)
                    && AppSettings.ChannelSlots[i].ShapeName != EncodedStringTable.ReadPrefixedString(37201)
                    && AppSettings.ChannelSlots[i].ShapeName != EncodedStringTable.ReadPrefixedString(37182)
                    && AppSettings.ChannelSlots[i].ShapeName != EncodedStringTable.ReadPrefixedString(37161)
                )
            {
                amplitudeTrackBar.Value = System.Convert.ToInt16(10d * AppSettings.ChannelSlots[i].Amplitude / AppSettings.InputScale);
                amplitudeUpDown.Value = System.Convert.ToDecimal(AppSettings.ChannelSlots[i].Amplitude / AppSettings.InputScale);
                phaseUpDown.Value = System.Convert.ToDecimal(AppSettings.ChannelSlots[i].LastDegrees);
            }
            if (AppSettings.ChannelSlots[i].ShapeName == EncodedStringTable.ReadPrefixedString(37161))
            {
                audioInfoTextBox.Text = AppSettings.ChannelSlots[i].Spec.FileName;
                AppSettings.LastLabelIndex = i;
                audioGainTrackBar.Value = System.Convert.ToInt16(AppSettings.ChannelSlots[i].Gain * 10);
                if (AppSettings.ChannelSlots[i].IsDefault)
                {
                    bufferTrackBar.Value = bufferTrackBar.Maximum;
                    bufferTrackBar.Enabled = false;
                }
                if (!AppSettings.IsLoaded && AppSettings.ChannelSlots[i].Spec.FileName != "")
                {
                    sourceList.SelectedIndex = AppSettings.LastLabelIndex;
                    if (!AppSettings.IsSeeking) 
                        LoadAudioFile(AppSettings.ChannelSlots[i].Spec.FileName);

                }
            }            
            if (AppSettings.ChannelSlots[i].ShapeName == EncodedStringTable.ReadPrefixedString(37182))
            {
                fileInfoTextBox.Text = AppSettings.ChannelSlots[i].Spec.FileName;
                delayUpDown.Value = System.Convert.ToDecimal(AppSettings.ChannelSlots[i].Spec.Delay);
                filterComboBox.SelectedIndex = AppSettings.ChannelSlots[i].Spec.FilterIndex;
            }
        }
        try
        {
            sourceList.SelectedIndex = 0;
        }
        catch
        {
        }
        this.fileGroupBox.Location = new System.Drawing.Point(159, 11);
        this.fileGroupBox.Visible = false;
        this.audioGroupBox.Location = new System.Drawing.Point(159, 5);
        this.audioGroupBox.Visible = false;
        
    }
    private void audioInfoTextBox_DragEnter(object sender, System.Windows.Forms.DragEventArgs e) {
        string[] files = (string[])e.Data.GetData(System.Windows.Forms.DataFormats.FileDrop);
        this.dropAccepted = false;
        if (files != null && files.Length == 1)
        {
            if (files[0].EndsWith(EncodedStringTable.ReadPrefixedString(41236)))
            {
                e.Effect = System.Windows.Forms.DragDropEffects.Copy;
                this.dropAccepted = true;
            }
        }
        if (!this.dropAccepted)
            e.Effect = System.Windows.Forms.DragDropEffects.None;
    }
    private void audioInfoTextBox_DragDrop(object sender, System.Windows.Forms.DragEventArgs e) {
        if (!this.dropAccepted)
            return;
        string[] files = (string[])e.Data.GetData(System.Windows.Forms.DataFormats.FileDrop);
        if (files.Length == 1)
            LoadAudioFile(files[0]);
    }
    private void fileInfoTextBox_DragEnter(object sender, System.Windows.Forms.DragEventArgs e) {
        string[] files = (string[])e.Data.GetData(System.Windows.Forms.DataFormats.FileDrop);
        this.dropAccepted = false;
        if (files != null && files.Length == 1)
        {
            if (files[0].EndsWith(EncodedStringTable.ReadPrefixedString(41245))
                || files[0].EndsWith(EncodedStringTable.ReadPrefixedString(41250))
                || files[0].EndsWith(EncodedStringTable.ReadPrefixedString(41259))
            )
            {
                e.Effect = System.Windows.Forms.DragDropEffects.Copy;
                this.dropAccepted = true;
            }
        }
        if (!this.dropAccepted)
            e.Effect = System.Windows.Forms.DragDropEffects.None;
    }
    private void fileInfoTextBox_DragDrop(object sender, System.Windows.Forms.DragEventArgs e) {
        if (!this.dropAccepted)
            return;
        string[] files = (string[])e.Data.GetData(System.Windows.Forms.DataFormats.FileDrop);
        if (files.Length == 1)
            LoadTextFile(files[0]);
    }
    private void refreshTimer_Tick(object sender, System.EventArgs e) {
        if (AppSettings.ActiveDisplayOptions.Fixed != this.lastDisplayEnabled)
        {
            this.lastDisplayEnabled = AppSettings.ActiveDisplayOptions.Fixed;
            this.bufferTrackBar.Enabled = AppSettings.ActiveDisplayOptions.Fixed;
        }
        RefreshStatus();
        UpdateModeStatus();
        if (AppSettings.IsMuted)
        {
            AppSettings.IsMuted = false;
            isInitialized = false;
            this.LoadSourceSettings();
            isInitialized = true;
        }
    }
    private void UpdateModeStatus()
    {
        if (AppSettings.ActiveDisplayOptions.Fixed)
            modeStatusLabel.Text = EncodedStringTable.ReadPrefixedString(41268);
        else
            modeStatusLabel.Text = EncodedStringTable.ReadPrefixedString(41297);
    }
    private void UpdateWriteIndex()
    {
        double percent, count = 0;
        percent = System.Math.Round(-6.7797d + 6.7797d * System.Math.Exp(0.0275 * bufferTrackBar.Value)) + 1;
        count = System.Convert.ToInt16(AppSettings.BinCount * percent / 100);
        AppSettings.WriteIndex = System.Convert.ToInt16(count);
    }    
    private void bufferTrackBar_Scroll(object sender, System.EventArgs e) {
        UpdateWriteIndex();
    }
    private void audioGainTrackBar_Scroll(object sender, System.EventArgs e) {
        AppSettings.ChannelSlots[sourceList.SelectedIndex].Gain = System.Convert.ToDouble(audioGainTrackBar.Value) / 10;
    }
    private void channelComboBox_SelectedIndexChanged(object sender, System.EventArgs e) {
        AppSettings.ChannelSlots[sourceList.SelectedIndex].IsComplex = System.Convert.ToBoolean(channelComboBox.SelectedIndex);
    }
    private void amplitudeTrackBar_Scroll(object sender, System.EventArgs e) {
        AppSettings.ChannelSlots[sourceList.SelectedIndex].Amplitude = (System.Convert.ToDouble(amplitudeTrackBar.Value) / 10) * AppSettings.InputScale;
        amplitudeUpDown.Value = System.Convert.ToDecimal(AppSettings.ChannelSlots[sourceList.SelectedIndex].Amplitude / AppSettings.InputScale);
    }
    private void gainTrackBar_Scroll(object sender, System.EventArgs e) {
        if (isInitialized)
        {
            AppSettings.ChannelSlots[sourceList.SelectedIndex].Gain = System.Convert.ToDouble(gainTrackBar.Value) / 100;
            gainUpDown.Value = System.Convert.ToDecimal(AppSettings.ChannelSlots[sourceList.SelectedIndex].Gain);
        }
    }
    private void amplitudeUpDown_ValueChanged(object sender, System.EventArgs e) {
        if (isInitialized)
        {
            AppSettings.ChannelSlots[sourceList.SelectedIndex].Amplitude = System.Convert.ToDouble(amplitudeUpDown.Value) * AppSettings.InputScale;
        }
    }    
    private void gainUpDown_ValueChanged(object sender, System.EventArgs e) {
        if (isInitialized)
        {
            AppSettings.ChannelSlots[sourceList.SelectedIndex].Gain = System.Convert.ToDouble(gainUpDown.Value);
            if (AppSettings.ChannelSlots[sourceList.SelectedIndex].ShapeName == EncodedStringTable.ReadPrefixedString(37048)
                || AppSettings.ChannelSlots[sourceList.SelectedIndex].ShapeName == EncodedStringTable.ReadPrefixedString(37079)
                )
                AppSettings.ChannelSlots[sourceList.SelectedIndex].Step = AppSettings.ChannelSlots[sourceList.SelectedIndex].Gain;
        }
    }       
    private void phaseUpDown_ValueChanged(object sender, System.EventArgs e) {
        if (isInitialized)
        {
            AppSettings.ChannelSlots[sourceList.SelectedIndex].TrySetDegrees(System.Convert.ToDouble(phaseUpDown.Value));
        }
    }
    private void complexCheckBox_CheckedChanged(object sender, System.EventArgs e) {
        if (isInitialized)
            AppSettings.ChannelSlots[sourceList.SelectedIndex].IsComplex = complexCheckBox.Checked;
    }
    private void sourceList_ItemCheck(object sender, System.Windows.Forms.ItemCheckEventArgs e) {
        AppSettings.ChannelSlots[e.Index].IsDefault = !System.Convert.ToBoolean(e.CurrentValue);
        if (AppSettings.ChannelSlots[e.Index].ShapeName == EncodedStringTable.ReadPrefixedString(37161))
        {
            if (!AppSettings.ChannelSlots[e.Index].IsDefault)
            {
                AppSettings.IsSaved = true;
                AppSettings.ChannelSlots[e.Index + 1].IsDefault = false;
                sourceList.SetItemChecked(e.Index + 1, false);
                bufferTrackBar.Value = bufferTrackBar.Maximum;
                bufferTrackBar.Enabled = false;
                if (AppSettings.PrefixText == EncodedStringTable.ReadPrefixedString(12872))
                {
                    AppSettings.RefreshInterval = 20;
                    AppSettings.HistoryLength = 200;
                }
            }
            else
            {
                AppSettings.IsSaved = false;
                bufferTrackBar.Enabled = true;
                if (AppSettings.PrefixText == EncodedStringTable.ReadPrefixedString(12872))
                {
                    AppSettings.RefreshInterval = 100;
                    AppSettings.HistoryLength = 500;
                }
                if (AppSettings.ChannelSlots[e.Index].Spec.FileName != "")
                    signalReader.CloseFile();
            }            
            VectorConversion.InitializeItems();
            AppSettings.IsConnected = true;
        }
        if (AppSettings.ChannelSlots[e.Index].ShapeName == EncodedStringTable.ReadPrefixedString(37182))
        {
            if (AppSettings.ChannelSlots[e.Index].IsDefault
                && AppSettings.ChannelSlots[e.Index - 1].IsDefault)
            {
                e.NewValue = System.Windows.Forms.CheckState.Unchecked;
                AppSettings.ChannelSlots[e.Index].IsDefault = false;
            }
        }
    }
    private void sourceList_SelectedIndexChanged(object sender, System.EventArgs e) {
        if (sourceList.SelectedIndex == -1)
            return;
        string sourceName = AppSettings.SourceLabels[sourceList.SelectedIndex];
        this.gainTrackBar.Maximum = 1000;
        this.gainTrackBar.Minimum = 0;
        this.gainTrackBar.Minimum = 0;
        this.gainUpDown.Maximum = 10;
        this.fileGroupBox.Visible = false;
        this.audioGroupBox.Visible = false;
        this.complexCheckBox.Text = EncodedStringTable.ReadPrefixedString(39827);
        this.complexCheckBox.Enabled = true;
        if (sourceName == EncodedStringTable.ReadPrefixedString(37088)
            || sourceName == EncodedStringTable.ReadPrefixedString(37101)
            || sourceName == EncodedStringTable.ReadPrefixedString(37114)
            || sourceName == EncodedStringTable.ReadPrefixedString(37127)
            || sourceName == EncodedStringTable.ReadPrefixedString(37144)
        )
        {
            amplitudeTrackBar.Enabled = true;
            amplitudeUpDown.Enabled = true;
            phaseUpDown.Enabled = true;
            amplitudeTrackBar.Value = System.Convert.ToInt16(10d * AppSettings.ChannelSlots[sourceList.SelectedIndex].Amplitude / AppSettings.InputScale);
            amplitudeUpDown.Value = System.Convert.ToDecimal(AppSettings.ChannelSlots[sourceList.SelectedIndex].Amplitude / AppSettings.InputScale);
            phaseUpDown.Value = System.Convert.ToDecimal(AppSettings.ChannelSlots[sourceList.SelectedIndex].LastDegrees);
            complexCheckBox.Text = EncodedStringTable.ReadPrefixedString(41328);
        }
        else
        {
            amplitudeTrackBar.Enabled = false;
            amplitudeUpDown.Enabled = false;
            phaseUpDown.Enabled = false;
        }
        if (sourceName == EncodedStringTable.ReadPrefixedString(37048)
            || sourceName == EncodedStringTable.ReadPrefixedString(37079)
        )
            AppSettings.ChannelSlots[sourceList.SelectedIndex].Step = AppSettings.ChannelSlots[sourceList.SelectedIndex].Gain;
        if (sourceName == EncodedStringTable.ReadPrefixedString(14808))
        {
            this.gainTrackBar.Maximum = 250;
            this.gainUpDown.Maximum = 2.5M;
        }
        if (sourceName == EncodedStringTable.ReadPrefixedString(37201))
        {
            this.gainTrackBar.Maximum = 500;
            this.gainTrackBar.Minimum = -500;
            this.gainUpDown.Maximum = 5;
            this.gainUpDown.Minimum = -5;
        }
        if (sourceName == EncodedStringTable.ReadPrefixedString(37182))
        {
            fileGroupBox.Visible = true;
            if (AppSettings.ChannelSlots[sourceList.SelectedIndex].Spec.FileName == "")
                fileInfoTextBox.Text = EncodedStringTable.ReadPrefixedString(41349);
            complexCheckBox.Checked = false;
            complexCheckBox.Enabled = false;
        }
        if (sourceName == EncodedStringTable.ReadPrefixedString(37161))
        {
            audioGroupBox.Visible = true;
            audioGainTrackBar.Value = System.Convert.ToInt16(AppSettings.ChannelSlots[sourceList.SelectedIndex].Gain * 10);
            channelComboBox.SelectedIndex = System.Convert.ToInt16(AppSettings.ChannelSlots[sourceList.SelectedIndex].IsComplex);
            if (AppSettings.ChannelSlots[sourceList.SelectedIndex].Spec.FileName == "")
                audioInfoTextBox.Text = EncodedStringTable.ReadPrefixedString(41448);
            complexCheckBox.Checked = false;
            complexCheckBox.Enabled = false;
        }
        gainUpDown.Value = System.Convert.ToDecimal(AppSettings.ChannelSlots[sourceList.SelectedIndex].Gain);
        gainTrackBar.Value = System.Convert.ToInt16(100d * AppSettings.ChannelSlots[sourceList.SelectedIndex].Gain);
        if (sourceName != EncodedStringTable.ReadPrefixedString(37161)) complexCheckBox.Checked = AppSettings.ChannelSlots[sourceList.SelectedIndex].IsComplex;
    }
    private void rerunButton_Click(object sender, System.EventArgs e) {
        VectorConversion.InitializeItems();
        RunState.ResetRequested = true;
        AppSettings.IsLoaded = true;
        UpdateWriteIndex();
        UpdateRunButton();
    }    
    private void runButton_Click(object sender, System.EventArgs e) {
        if (!AppSettings.IsLoaded)
        {
            AppSettings.IsLoaded = true;
            UpdateWriteIndex();
            if (AppSettings.IsExporting && AppSettings.ChannelSlots[AppSettings.LastLabelIndex].IsDefault)
                AppSettings.IsSaved = true;
        }
        else
        {
            AppSettings.IsLoaded = false;
            AppSettings.IsSaved = false;
        }
        UpdateRunButton();
    }    
    private void filterComboBox_SelectedIndexChanged(object sender, System.EventArgs e) {
        if (isInitialized)
        {
            AppSettings.ChannelSlots[sourceList.SelectedIndex].Spec.FilterIndex = filterComboBox.SelectedIndex;
            VectorConversion.InitializeItems();
        }
    }
    private void fileInfoTextBox_DoubleClick(object sender, System.EventArgs e) {
        openFileDialog.Filter = EncodedStringTable.ReadPrefixedString(41551);
        openFileDialog.InitialDirectory = System.Windows.Forms.Application.StartupPath + EncodedStringTable.ReadPrefixedString(41644);
        openFileDialog.FileName = null;
        openFileDialog.ShowDialog();
        if (openFileDialog.FileName != "")
            LoadTextFile(openFileDialog.FileName);
    }
    private void LoadTextFile(string fileName) {
        if (fileName != "")
        {
            SetStatus(EncodedStringTable.ReadPrefixedString(41667), 1);
            ReadTextFile(fileName);
            string info = fileName + EncodedStringTable.ReadPrefixedString(2042);
            if (AppSettings.IsScanning)
            {
                var maxValue = Dew.Math.Units.Math387.CAbs(AppSettings.ScratchTimeVector.Maxc());
                var minValue = Dew.Math.Units.Math387.CAbs(AppSettings.ScratchTimeVector.Minc());

                if ((System.Math.Abs(maxValue) > AppSettings.UpperLimit) || (System.Math.Abs(minValue) > AppSettings.UpperLimit))
                    SetStatus(EncodedStringTable.ReadPrefixedString(41714), 2);
                else
                    SetStatus(EncodedStringTable.ReadPrefixedString(41783), 1);
                info = info + EncodedStringTable.ReadPrefixedString(41844) + AppSettings.ScanIndex.ToString() + EncodedStringTable.ReadPrefixedString(1338);
                AppSettings.ChannelSlots[sourceList.SelectedIndex].IsDefault = true;
                sourceList.SetItemChecked(sourceList.SelectedIndex, true);
                AppSettings.ChannelSlots[sourceList.SelectedIndex].Spec.FileName = fileName;
                VectorConversion.InitializeItems();
            }
            else
            {
                info += EncodedStringTable.ReadPrefixedString(41947);
                SetStatus(EncodedStringTable.ReadPrefixedString(41984), 2);
                AppSettings.ChannelSlots[sourceList.SelectedIndex].IsDefault = false;
                sourceList.SetItemChecked(sourceList.SelectedIndex, false);
                AppSettings.ChannelSlots[sourceList.SelectedIndex].Spec.FileName = "";
            }
            fileInfoTextBox.Text = info;
        }
    }    
    private void delayUpDown_ValueChanged(object sender, System.EventArgs e) {
        if (isInitialized)
        {
            AppSettings.IsLoaded = false;
            UpdateRunButton();
            AppSettings.HeadIndex = 0;
            Dew.Math.TVec shiftedBack = AppSettings.ScratchTimeVector.Shift(-AppSettings.ChannelSlots[sourceList.SelectedIndex].Spec.Delay);
            AppSettings.ChannelSlots[sourceList.SelectedIndex].Spec.Delay = System.Convert.ToInt16(delayUpDown.Value);
            Dew.Math.TVec shifted = AppSettings.ScratchTimeVector.Shift(AppSettings.ChannelSlots[sourceList.SelectedIndex].Spec.Delay);
            for (int i = 0; i < AppSettings.ChannelSlots[sourceList.SelectedIndex].Spec.Delay; i++)
                AppSettings.ScratchTimeVector.CValues[i] = MatrixBuilders.DefaultComplexB;
        }
    }
    private void ReadTextFile(string fileName) {
        string line;
        int index = 0, result;
        System.IO.StreamReader reader = null;
        AppSettings.IsScanning = true;
        AppSettings.ScanIndex = 0;
        AppSettings.ScratchTimeVector = new Dew.Math.Vector(AppSettings.MaxBufferLength * 2);
        AppSettings.ScratchTimeVector.Complex = true;
        AppSettings.ScratchValueVector = new Dew.Math.Vector(AppSettings.MaxBufferLength * 2);
        if (plotForm != null)
            plotForm.Close();
        try
        {
            reader = new System.IO.StreamReader(fileName, false);
            System.Console.SetIn(reader);
            while (!reader.EndOfStream && index < AppSettings.MaxBufferLength)
            {
                line = System.Console.ReadLine();
                result = ParseSampleLine(ref line);
                if (result == 0)
                {
                    AppSettings.ScratchTimeVector.CValues[AppSettings.ScanIndex++] = (Dew.Math.TCplx)line;
                    AppSettings.ScratchValueVector.Values[index] = 0;
                }
                else if (result > 1)
                {
                    AppSettings.ScratchValueVector.Values[index] = 1;
                    AppSettings.IsScanning = false;
                }
                index++;
            }
        }
        catch (System.Exception ex)
        {
            AppSettings.IsScanning = false;
            System.Windows.Forms.DialogResult answer = System.Windows.Forms.MessageBox.Show(this, ex.Message, EncodedStringTable.ReadPrefixedString(42043), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
        }
        finally
        {
            if (reader != null)
            {
                reader.Close();
                if (AppSettings.IsScanning)
                    ShowPlotForm(fileName);
            }
        }
    }
    private int ParseSampleLine(ref string line) {
        int commentIndex = line.IndexOf(EncodedStringTable.ReadPrefixedString(2037), System.StringComparison.Ordinal);
        if (commentIndex > -1)
            line = line.Remove(commentIndex, line.Length - commentIndex);
        char[] separators = new char[] { (char)9, (char)32 };
        string[] parts = line.Split(separators, System.StringSplitOptions.RemoveEmptyEntries);
        if (parts.Length == 0)
            return 1;
        line = parts[0];
        separators = new char[] {(char)48, (char)49, (char)50, (char)51, (char)52, (char)53, (char)54, (char)55, (char)56, (char)57, (char)48, (char)105, (char)106, (char)46, (char)43, (char)45};
        parts = line.Split(separators, System.StringSplitOptions.RemoveEmptyEntries);
        if (parts.Length != 0)
            return 2;
        int imaginaryCount = 0, i;
        for (i = 0; i < line.Length; i++)
            if (line[i] == (char)'i' || line[i] == (char)'j')
                imaginaryCount++;
        if (imaginaryCount > 1)
            return 3;
        if (imaginaryCount == 0)
        {
            int plusIndex = line.IndexOf(EncodedStringTable.ReadPrefixedString(42088), System.StringComparison.Ordinal), minusIndex = line.IndexOf(EncodedStringTable.ReadPrefixedString(37042), System.StringComparison.Ordinal);
            if (plusIndex > 0 || minusIndex > 0)
                return 3;
            line = line + EncodedStringTable.ReadPrefixedString(42091);
        }
        else
            line = line.Replace(EncodedStringTable.ReadPrefixedString(42098), EncodedStringTable.ReadPrefixedString(19463));
        return 0;
    }
    private void ShowPlotForm(string fileName) {
        plotForm = null;
        if ((plotForm = (MainForm2)FindOpenForm(typeof(MainForm2))) == null)
        {
            plotForm = new MainForm2(fileName, AppSettings.ScratchValueVector);
            plotForm.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            plotForm.Show();
        }
    }
    public static System.Windows.Forms.Form FindOpenForm(System.Type formType) {
        foreach (System.Windows.Forms.Form form in System.Windows.Forms.Application.OpenForms)
            if (form.GetType() == formType)
                return form;
        return null;
    }
    private void fileInfoTextBox_TextChanged(object sender, System.EventArgs e) {
    }
    private void audioInfoTextBox_DoubleClick(object sender, System.EventArgs e) {
        LoadAudioFile("");
    }
    private void LoadAudioFile(string fileName) {
        AppSettings.IsLoaded = false;
        AppSettings.IsExporting = false;
        string info = EncodedStringTable.ReadPrefixedString(35089);
        if (fileName == "")
        {
            openFileDialog.Filter = EncodedStringTable.ReadPrefixedString(42101);
            openFileDialog.InitialDirectory = System.Windows.Forms.Application.StartupPath + EncodedStringTable.ReadPrefixedString(41644);
            openFileDialog.FileName = "";
            audioInfoTextBox.Text = info;
            openFileDialog.ShowDialog();
        }
        else
            openFileDialog.FileName = fileName;
        if (openFileDialog.FileName != "")
        {
            try
            {
                info = openFileDialog.FileName + EncodedStringTable.ReadPrefixedString(2042);
                signalReader.FileName = openFileDialog.FileName;
                signalReader.OpenFile();
                bool sampleRateSupported = false;
                for (int index = 0; index < sampleRates.Length; index++)
                    if (signalReader.SamplingFrequency == sampleRates[index])
                    {
                        sampleRateSupported = true;
                        break;
                    }
                bool channelsSupported = false;
                if (signalReader.ChannelCount < 3)
                    channelsSupported = true;
                if (!sampleRateSupported || !channelsSupported)
                {
                    if (!sampleRateSupported) SetStatus(EncodedStringTable.ReadPrefixedString(42146), 3);
                    if (!channelsSupported) SetStatus(EncodedStringTable.ReadPrefixedString(42207), 3);
                    AppSettings.ChannelSlots[sourceList.SelectedIndex].IsDefault = false;
                    sourceList.SetItemChecked(sourceList.SelectedIndex, false);
                    AppSettings.ChannelSlots[sourceList.SelectedIndex].Spec.FileName = "";
                    AppSettings.IsExporting = false;
                    AppSettings.FilterText = "";
                }
                else
                {
                    AppSettings.IsExporting = true;
                    AppSettings.IsConnected = true;
                    AppSettings.FilterText = signalReader.FileName;
                    AppSettings.ChannelSlots[sourceList.SelectedIndex].IsDefault = true;
                    sourceList.SetItemChecked(sourceList.SelectedIndex, true);
                    AppSettings.ChannelSlots[sourceList.SelectedIndex].Spec.FileName = signalReader.FileName;
                    SetStatus(EncodedStringTable.ReadPrefixedString(42272), 0);
                    info = info + EncodedStringTable.ReadPrefixedString(42333) + signalReader.SamplingFrequency / 1000d + EncodedStringTable.ReadPrefixedString(42352);
                    
                    string channelText = EncodedStringTable.ReadPrefixedString(42363);
                    if (signalReader.ChannelCount == 2)
                        channelText = EncodedStringTable.ReadPrefixedString(42376);
                    
                    info += channelText;
                    if (AppSettings.PrefixText == EncodedStringTable.ReadPrefixedString(12872))
                    {
                        AppSettings.RefreshInterval = 20;
                        AppSettings.HistoryLength = 200;
                    }
                    if (!CheckFilterOrder()) SetStatus(EncodedStringTable.ReadPrefixedString(42393), 3);
                    if (signalReader.SamplingFrequency != AppSettings.SamplingRate * AppSettings.InputScale) SetStatus(EncodedStringTable.ReadPrefixedString(42464), 2);
                }
                signalReader.CloseFile();
                audioInfoTextBox.Text = info;
                audioInfoTextBox.SelectionStart = audioInfoTextBox.Text.Length;
                audioInfoTextBox.ScrollToCaret();
            }
            catch
            {
                SetStatus(EncodedStringTable.ReadPrefixedString(42509), 3);
                AppSettings.ChannelSlots[sourceList.SelectedIndex].IsDefault = false;
            }
        }
    }    
    private bool CheckFilterOrder() {
        int passes = 1;
        if (FilterSettings.FilterKind == Dew.Signal.TFilterType.TwoWay || FilterSettings.FilterKind == Dew.Signal.TFilterType.Reverse)
            passes = 2;
        if (FilterSettings.Title == EncodedStringTable.ReadPrefixedString(2500))
        {
            if (FilterDesigner.FilterOrder > AppSettings.RefreshInterval / passes)
            {
                runButton.Enabled = false;
                rerunButton.Enabled = false;
                return false;
            }            
        }
        else
        {
            if (FilterDesigner.FilterOrder > AppSettings.HistoryLength)
            {
                runButton.Enabled = false;
                rerunButton.Enabled = false;
                return false;
            }
        }
        AppSettings.RecordIndex = 0;
        runButton.Enabled = true;
        rerunButton.Enabled = true;
        return true;
    }
    private void RefreshStatus()
    {
        AppSettings.SeekIndex++;
        CheckFilterOrder();
        if (AppSettings.SeekIndex >= 5)
        {
            AppSettings.SeekIndex = 0;
            if (AppSettings.RecordIndex < 2) UpdateRunButton();
        }
    }
    private void SetStatus(string message, int level) {
        if (AppSettings.TailIndex > 1 && level == 1) {
            return;   
        }
        else
        {
            AppSettings.SeekIndex = 0;
            if (level == 0)
                statusLabel.Image = ImageResources.Complete_ok;
            else
                if (level == 1)
                    statusLabel.Image = ImageResources.information;
                else
                    if (level == 2)
                        statusLabel.Image = ImageResources.warning;
                    else
                        if (level == 3)
                            statusLabel.Image = ImageResources.error;
            statusLabel.Text = message;
            AppSettings.RecordIndex = level;
            statusStrip.Refresh();
        }

    }
}
}
