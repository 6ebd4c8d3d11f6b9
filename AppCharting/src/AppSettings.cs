/*
 * Keeps the charting program's shared state as public static fields of AppSettings. A single
 * static constructor fills each field or leaves it at its CLR default, and it runs on first access
 * to any member. Name and label arrays are read from EncodedStringTable by numeric offset, while
 * limits, step tables and flags are literal values. Several arrays and vectors take their length
 * from fields set earlier in the same constructor, so the order of assignments matters. Two nested
 * structs, ComplexEntry and DisplayOptions, hold a complex value with its flags and a set of
 * display switches and margins. All fields stay public and writable after initialization.
 */
namespace App.Charting {
    using System;
    using System.Threading;
    using Dew.Math;

    /// <summary>
    /// Has no instance fields or methods. Callers read and write its static members directly, and
    /// the two nested structs are the only types it declares.
    /// </summary>
    public class AppSettings {
        public static string TitleText;
        public static string SubtitleText;
        public static string PrefixText;
        public static string ErrorText;
        public static string WarningText;
        public static string InfoText;
        public static string SuffixText;
        /// <summary>
        /// AutoScaleEnabled starts false and ShowGridLines true. ShowMarkers, ShowLabels,
        /// ShowLegend and ShowTooltips further down all start false.
        /// </summary>
        public static bool AutoScaleEnabled;
        public static bool ShowGridLines;
        /// <summary>
        /// Starts at 1.02. Multiplying a value by it raises the value by 2 percent, so 100 becomes
        /// 102.
        /// </summary>
        public static double GrowthFactor;
        public static string OutputPath;
        public static string InputPath;
        public static string ExportPath;
        public static string ProfilePath;
        public static double SamplingRate;
        /// <summary>
        /// Starts at 500. During initialization it fixes the lengths of TimeVector and
        /// FrequencyVector (1000 each) and of MagnitudeVector and PhaseVector (500 each), and it
        /// sets BinCount, WriteIndex and ReadIndex. Assigning it later resizes none of these.
        /// </summary>
        public static int SampleCount;
        public static string[] ModeNames;
        public static string[] UnitNames;
        public static string[] DefaultLabels;
        public static string[] ChannelNames;
        public static string[] FormatNames;
        public static string[] ExtensionNames;
        public static string[] FilterNames;
        /// <summary>
        /// Holds five factors from 0.001 to 1e9, each 1000 times the one before. Index 1 holds the
        /// factor 1, and neighbouring entries differ by three decimal orders.
        /// </summary>
        public static double[] ScaleSteps;
        public static string[] ColorNames;
        public static string[] AxisNames;
        public static string[] LegendNames;
        /// <summary>
        /// Starts at 500 and sets the length of the four ComplexEntry arrays and the value of
        /// InitialBufferSize. Those are taken once, so a later change here leaves them at 500.
        /// </summary>
        public static int BufferSize;
        public static int RefreshInterval;
        public static int HistoryLength;
        public static int MaxPoints;
        public static int CurrentIndex;
        public static int SelectedIndex;
        public static bool AllowZoom;
        /// <summary>
        /// A copy of BufferSize taken during initialization. Both start at 500, but reassigning
        /// BufferSize afterwards does not update this field.
        /// </summary>
        public static int InitialBufferSize;
        /// <summary>
        /// Starts at 20 and fixes the row count of BandTable and the lengths of ChannelGains,
        /// ChannelEnabled and ChannelMuted when those are allocated.
        /// </summary>
        public static int ChannelCount;
        public static int BitDepth;
        public static int StartOffset;
        public static int BandEdgeCount;
        public static bool IsRunning;
        public static bool KeepExtraPolynomials;
        public static bool IsCalibrated;
        public static bool IsTriggered;
        public static bool IsRecording;
        public static bool IsLocked;
        /// <summary>
        /// Holds three elements, all starting at 0.
        /// </summary>
        public static double[] NormalizationValues;
        public static bool NormalizeGain;
        public static bool IsDirty;
        public static bool IsInverted;
        public static bool IsSmoothed;
        public static int ActiveChannel;
        public static bool UseDefaults;
        public static string LastMessage;
        /// <summary>
        /// One row per channel with two columns, 20 by 2 at start; every cell is 0 until written.
        /// </summary>
        public static double[,] BandTable;
        public static double[] ChannelGains;
        public static bool[] ChannelEnabled;
        public static bool[] ChannelMuted;
        /// <summary>
        /// Ten flags, all false at start, the same as DesignWarningFlags below.
        /// </summary>
        public static bool[] InvalidInputFlags;
        public static bool[] DesignWarningFlags;
        public static double MinResolution;
        public static double MinLevelDb;
        public static double MaxLevelDb;
        public static double MinRange;
        public static double MaxRange;
        public static double MinOffset;
        public static double MinStep;
        public static double MaxFrequency;
        public static double MinFrequency;
        public static double MinEdgeGap;
        public static double MinLevelGap;
        public static bool ShowMarkers;
        public static bool ShowLabels;
        public static bool ShowLegend;
        public static bool ShowTooltips;
        public static double DragStartX;
        public static double MouseX;
        /// <summary>
        /// UndefinedValue, LastValue, SelectedId, SelectedRootIndex and PendingIndex all start at
        /// -1, a value no array index can take. The drag and mouse coordinates around them keep the
        /// default 0.
        /// </summary>
        public static double UndefinedValue;
        public static double DragStartY;
        public static double DragStartY2;
        public static double MouseY;
        public static double MouseY2;
        public static double LastValue;
        public static double DragStartAxisMax;
        public static double DragStartAxisMin;
        public static int SelectedId;
        public static int PreviousIndex;
        public static int ProcessedCount;
        public static int ErrorCount;
        public static int DesignPoleCount;
        public static int DesignZeroCount;
        public static int AddedPoleCount;
        public static int AddedZeroCount;
        public static int SelectedRootIndex;
        public static bool IsArmed;
        public static bool SelectedIsPole;
        public static bool IsCalibrating;
        public static int PendingIndex;
        /// <summary>
        /// Each of these five references starts null, so a reader has to test for null until some
        /// caller stores an instance.
        /// </summary>
        public static FilterReportForm ActiveTrace;
        public static MainForm4 ActiveRender;
        public static MainForm ActiveMarkers;
        public static FunctionTable ActiveSignal;
        public static AboutForm ActiveChannelState;
        public static bool DesignFailed;
        /// <summary>
        /// Equals π/180. For example, 180 degrees times this gives about 3.14159, and 90 degrees
        /// gives about 1.5708.
        /// </summary>
        public static double DegreesToRadians;
        public static double Epsilon;
        /// <summary>
        /// Holds 38 ascending values from 1 to 5000. They rise in steps of 1 up to 10, then in
        /// uneven larger steps.
        /// </summary>
        public static double[] FrequencyTable;
        /// <summary>
        /// Holds 24 ascending values from 0.1 to 2000. Its first ten entries are exactly the ten
        /// entries of ShortTimeTable.
        /// </summary>
        public static double[] TimeBaseTable;
        public static double[] ShortTimeTable;
        /// <summary>
        /// Holds 31 ascending values from 1 to 6000.
        /// </summary>
        public static double[] LongTimeTable;
        public static int CurrentStep;
        public static double ScaleMaximum;
        public static double ScaleMinimum;
        public static double Multiplier;
        public static int Divisor;
        public static double InputScale;
        public static double InputOffset;
        public static double OutputScale;
        public static double OutputOffset;
        public static int TickCount;
        public static int GridDivisions;
        public static int LineWidth;
        public static double MarkerSize;
        public static double HandleRadius;
        public static double SnapDistance;
        public static int FontSize;
        public static double DpiScale;
        public static double BaseFontSize;
        public static bool IsSelecting;
        public static bool IsDragging;
        public static int EditRow;
        public static int EditColumn;
        /// <summary>
        /// Not assigned in the static constructor, so it stays null until a caller stores a thread.
        /// </summary>
        public static System.Threading.Thread WorkerThread;
        public static bool IsHovering;
        public static bool IsVisible;
        public static bool IsStable;
        /// <summary>
        /// Four arrays of BufferSize (500) entries each, allocated together. Entries are structs,
        /// so PoleEntries[i].IsEnabled = true changes the array, but editing a local copy of an
        /// entry does not.
        /// </summary>
        public static AppSettings.ComplexEntry[] PoleEntries;
        public static AppSettings.ComplexEntry[] ZeroEntries;
        public static AppSettings.ComplexEntry[] TertiaryEntries;
        public static AppSettings.ComplexEntry[] QuaternaryEntries;
        /// <summary>
        /// Starts at -10. MaximumIndex and PeakIndex are not assigned and start at 0.
        /// </summary>
        public static int MinimumIndex;
        public static int MaximumIndex;
        public static int PeakIndex;
        public static double MeanValue;
        public static string StatusText;
        public static double RmsValue;
        public static int ModeIndex;
        public static bool IsConnected;
        public static bool IsLoaded;
        public static bool IsSaved;
        public static bool IsExporting;
        public static string FilterText;
        /// <summary>
        /// Holds eleven labels. Their count sets LabelCount, LastLabelIndex and the length of
        /// ChannelSlots.
        /// </summary>
        public static string[] SourceLabels;
        public static int LabelCount;
        public static int LastLabelIndex;
        /// <summary>
        /// Holds one WaveformGenerator.WaveformState per entry of SourceLabels, which is 11 at
        /// start.
        /// </summary>
        public static WaveformGenerator.WaveformState[] ChannelSlots;
        /// <summary>
        /// TimeVector and FrequencyVector are built with twice SampleCount (1000) elements.
        /// MagnitudeVector and PhaseVector are built with SampleCount (500).
        /// </summary>
        public static Dew.Math.Vector TimeVector;
        public static Dew.Math.Vector FrequencyVector;
        public static Dew.Math.Vector MagnitudeVector;
        public static Dew.Math.Vector PhaseVector;
        public static int BinCount;
        /// <summary>
        /// WriteIndex and ReadIndex start at BinCount (500), one past the last index of a
        /// 500-element buffer. HeadIndex and TailIndex start at 0.
        /// </summary>
        public static int WriteIndex;
        public static int ReadIndex;
        public static int HeadIndex;
        public static int TailIndex;
        public static double NoiseFloor;
        public static double PeakLevel;
        public static double ReferenceLevel;
        public static double AverageLevel;
        /// <summary>
        /// UpperLimit and LowerLimit start at 2000 and -2000, symmetric about 0. MaxRange and
        /// MinRange above are 2000 and -200.
        /// </summary>
        public static double UpperLimit;
        public static double LowerLimit;
        public static string[] ShortcutNames;
        public static string[] TooltipNames;
        public static string[] ButtonLabels;
        public static string[] MenuLabels;
        /// <summary>
        /// A struct held by value. Copying it into a local and editing the copy leaves this field
        /// unchanged, so edits must target AppSettings.ActiveDisplayOptions itself.
        /// </summary>
        public static AppSettings.DisplayOptions ActiveDisplayOptions;
        public static double BaseFrequency;
        public static int PhaseIndex;
        public static double BaseOffset;
        public static int GridIndex;
        public static int CursorIndex;
        public static int ZoomIndex;
        public static bool IsTracking;
        /// <summary>
        /// Starts at 20000 and sizes ScratchTimeVector at 40000 elements and ScratchValueVector at
        /// 20000.
        /// </summary>
        public static int MaxBufferLength;
        public static Dew.Math.Vector ScratchTimeVector;
        public static Dew.Math.Vector ScratchValueVector;
        public static int ScanIndex;
        public static bool IsScanning;
        public static int RecordIndex;
        public static int PlaybackIndex;
        public static int SeekIndex;
        public static bool IsSeeking;
        public static bool IsMuted;
        public static int MaxHistory;
        public static string[] GainLabels;
        public static string[] PhaseLabels;
        public static string[] ModeLabels;
        public static bool UseCache;
        public static int CacheSize;
        public static int MaxChannels;
        /// <summary>
        /// Holds MaxChannels (20) entries at allocation. A later change to MaxChannels does not
        /// resize it.
        /// </summary>
        public static FormulaParser.RangedParameter[] ChannelStates;
        public static int ParamRow;
        public static int ParamColumn;
        public static double Timestamp;
        public static bool IsCapturing;
        public static int SaveCount;
        public static int ExportCount;
        public static bool IsPlaying;
        public static bool IsStopping;
        public static bool IsBusy;
        /// <summary>
        /// These four are set to default(Dew.Math.Vector) instead of being built with a length like
        /// the other Vector fields above.
        /// </summary>
        public static Dew.Math.Vector AnchorVector;
        public static Dew.Math.Vector CursorVector;
        public static Dew.Math.Vector FormulaZeros;
        public static Dew.Math.Vector FormulaPoles;
        /// <summary>
        /// Starts at 1, while FormulaZeros and FormulaPoles start at their default.
        /// </summary>
        public static double FormulaGain;
        /// <summary>
        /// Set to false as the last step of the static constructor, so finishing static
        /// initialization does not by itself mark the settings initialized.
        /// </summary>
        public static bool IsInitialized;
        
        /// <summary>
        /// Runs once, on the first access to any member of AppSettings. An exception here, such as
        /// a failed string read, surfaces as a TypeInitializationException, and the type stays
        /// unusable for the rest of the process. Fields not assigned below keep the CLR default of
        /// 0, false or null; SamplingRate, OutputScale and DragStartY are among them.
        /// </summary>
        static AppSettings() {
            // Each ReadPrefixedString call fetches one string from EncodedStringTable by numeric
            // offset. Some offsets recur, so the fields and array entries that share an offset
            // start with equal text.
            TitleText = EncodedStringTable.ReadPrefixedString(37220);
            SubtitleText = EncodedStringTable.ReadPrefixedString(37259);
            PrefixText = "";
            // ErrorText, WarningText and InfoText share offset 37274, so all three start equal.
            ErrorText = EncodedStringTable.ReadPrefixedString(37274);
            WarningText = EncodedStringTable.ReadPrefixedString(37274);
            InfoText = EncodedStringTable.ReadPrefixedString(37274);
            SuffixText = "";
            AutoScaleEnabled = false;
            ShowGridLines = true;
            GrowthFactor = 1.02;
            OutputPath = null;
            InputPath = null;
            ExportPath = null;
            ProfilePath = null;
            // Must come before the vector allocations further down, which take their lengths from
            // it.
            SampleCount = 500;
            ModeNames = new string[] {
                    EncodedStringTable.ReadPrefixedString(37281),
                    EncodedStringTable.ReadPrefixedString(37304),
                    EncodedStringTable.ReadPrefixedString(37337),
                    EncodedStringTable.ReadPrefixedString(37372)};
            // Reads the same four offsets as the first four ChannelNames, so UnitNames[i] equals
            // ChannelNames[i] for i from 0 to 3.
            UnitNames = new string[] {
                    EncodedStringTable.ReadPrefixedString(2700),
                    EncodedStringTable.ReadPrefixedString(31175),
                    EncodedStringTable.ReadPrefixedString(2732),
                    EncodedStringTable.ReadPrefixedString(2749)};
            DefaultLabels = new string[] {
                    EncodedStringTable.ReadPrefixedString(37389)};
            // Holds seven names. Entries 4 to 6 come from offsets 2766, 2785 and 2800, which no
            // other array here reads.
            ChannelNames = new string[] {
                    EncodedStringTable.ReadPrefixedString(2700),
                    EncodedStringTable.ReadPrefixedString(31175),
                    EncodedStringTable.ReadPrefixedString(2732),
                    EncodedStringTable.ReadPrefixedString(2749),
                    EncodedStringTable.ReadPrefixedString(2766),
                    EncodedStringTable.ReadPrefixedString(2785),
                    EncodedStringTable.ReadPrefixedString(2800)};
            FormatNames = new string[] {
                    EncodedStringTable.ReadPrefixedString(2500),
                    EncodedStringTable.ReadPrefixedString(2636),
                    EncodedStringTable.ReadPrefixedString(10693),
                    EncodedStringTable.ReadPrefixedString(23456)};
            ExtensionNames = new string[] {
                    EncodedStringTable.ReadPrefixedString(37420),
                    EncodedStringTable.ReadPrefixedString(9925),
                    EncodedStringTable.ReadPrefixedString(20426)};
            FilterNames = new string[] {
                    EncodedStringTable.ReadPrefixedString(37455),
                    EncodedStringTable.ReadPrefixedString(28124),
                    EncodedStringTable.ReadPrefixedString(37462),
                    EncodedStringTable.ReadPrefixedString(23034),
                    EncodedStringTable.ReadPrefixedString(37469)};
            ScaleSteps = new double[] {
                    0.001,
                    1,
                    1000,
                    1000000,
                    1000000000};
            // Holds twenty-five names, read in ascending offset order.
            ColorNames = new string[] {
                    EncodedStringTable.ReadPrefixedString(37476),
                    EncodedStringTable.ReadPrefixedString(37487),
                    EncodedStringTable.ReadPrefixedString(37498),
                    EncodedStringTable.ReadPrefixedString(37509),
                    EncodedStringTable.ReadPrefixedString(37520),
                    EncodedStringTable.ReadPrefixedString(37531),
                    EncodedStringTable.ReadPrefixedString(37544),
                    EncodedStringTable.ReadPrefixedString(37557),
                    EncodedStringTable.ReadPrefixedString(37570),
                    EncodedStringTable.ReadPrefixedString(37583),
                    EncodedStringTable.ReadPrefixedString(37596),
                    EncodedStringTable.ReadPrefixedString(37609),
                    EncodedStringTable.ReadPrefixedString(37622),
                    EncodedStringTable.ReadPrefixedString(37635),
                    EncodedStringTable.ReadPrefixedString(37648),
                    EncodedStringTable.ReadPrefixedString(37661),
                    EncodedStringTable.ReadPrefixedString(37674),
                    EncodedStringTable.ReadPrefixedString(37687),
                    EncodedStringTable.ReadPrefixedString(37700),
                    EncodedStringTable.ReadPrefixedString(37715),
                    EncodedStringTable.ReadPrefixedString(37730),
                    EncodedStringTable.ReadPrefixedString(37745),
                    EncodedStringTable.ReadPrefixedString(37760),
                    EncodedStringTable.ReadPrefixedString(37775),
                    EncodedStringTable.ReadPrefixedString(37790)};
            AxisNames = new string[] {
                    EncodedStringTable.ReadPrefixedString(37807),
                    EncodedStringTable.ReadPrefixedString(37828)};
            LegendNames = new string[] {
                    EncodedStringTable.ReadPrefixedString(37865),
                    EncodedStringTable.ReadPrefixedString(37872)};
            // BufferSize, HistoryLength and MaxPoints are each set to 500 separately, so changing
            // one of these literals leaves the others alone.
            BufferSize = 500;
            RefreshInterval = 100;
            HistoryLength = 500;
            MaxPoints = 500;
            CurrentIndex = 0;
            SelectedIndex = 0;
            AllowZoom = true;
            // Must follow the BufferSize assignment; placed earlier, it would copy the default 0.
            InitialBufferSize = BufferSize;
            // Must be set before BandTable and the per-channel arrays below, which read it for
            // their sizes. Before this assignment it is 0.
            ChannelCount = 20;
            BitDepth = 8;
            StartOffset = 0;
            BandEdgeCount = 0;
            IsRunning = false;
            KeepExtraPolynomials = false;
            IsCalibrated = false;
            IsTriggered = false;
            IsRecording = false;
            IsLocked = false;
            NormalizationValues = new double[3];
            NormalizeGain = false;
            IsDirty = false;
            IsInverted = false;
            IsSmoothed = false;
            ActiveChannel = 0;
            UseDefaults = true;
            LastMessage = null;
            // Allocates 20 rows by 2 columns from ChannelCount. Placed above the ChannelCount
            // assignment, it would get 0 rows.
            BandTable = new double[ChannelCount, 2];
            ChannelGains = new double[ChannelCount];
            ChannelEnabled = new bool[ChannelCount];
            ChannelMuted = new bool[ChannelCount];
            // Fixed at length 10, independent of ChannelCount.
            InvalidInputFlags = new bool[10];
            DesignWarningFlags = new bool[10];
            MinResolution = 0.001;
            // MinLevelDb and MaxLevelDb bound a span of 220 from -120 to 100.
            MinLevelDb = -120;
            MaxLevelDb = 100;
            MinRange = -200;
            MaxRange = 2000;
            MinOffset = -200;
            MinStep = 0.0001;
            // MaxFrequency and MinFrequency are symmetric at 1000 and -1000. MinEdgeGap and
            // MinLevelGap below are both 10.
            MaxFrequency = 1000;
            MinFrequency = -1000;
            MinEdgeGap = 10;
            MinLevelGap = 10;
            ShowMarkers = false;
            ShowLabels = false;
            ShowLegend = false;
            ShowTooltips = false;
            UndefinedValue = -1;
            LastValue = -1;
            SelectedId = -1;
            DesignPoleCount = 0;
            DesignZeroCount = 0;
            AddedPoleCount = 0;
            AddedZeroCount = 0;
            SelectedRootIndex = -1;
            IsArmed = false;
            SelectedIsPole = false;
            IsCalibrating = false;
            PendingIndex = -1;
            ActiveTrace = null;
            ActiveRender = null;
            ActiveMarkers = null;
            ActiveSignal = null;
            ActiveChannelState = null;
            DesignFailed = false;
            DegreesToRadians = 0.017453292519943295;
            Epsilon = 0.001;
            FrequencyTable = new double[] {
                    1,
                    2,
                    3,
                    4,
                    5,
                    6,
                    7,
                    8,
                    9,
                    10,
                    15,
                    20,
                    25,
                    40,
                    50,
                    75,
                    80,
                    100,
                    150,
                    200,
                    250,
                    300,
                    350,
                    400,
                    450,
                    500,
                    750,
                    1000,
                    1200,
                    1500,
                    1750,
                    2000,
                    2500,
                    3000,
                    3500,
                    4000,
                    4500,
                    5000};
            TimeBaseTable = new double[] {
                    0.1,
                    0.2,
                    0.5,
                    1,
                    2,
                    4,
                    5,
                    10,
                    15,
                    20,
                    40,
                    50,
                    100,
                    150,
                    200,
                    250,
                    300,
                    350,
                    400,
                    500,
                    750,
                    1000,
                    1500,
                    2000};
            ShortTimeTable = new double[] {
                    0.1,
                    0.2,
                    0.5,
                    1,
                    2,
                    4,
                    5,
                    10,
                    15,
                    20};
            LongTimeTable = new double[] {
                    1,
                    2,
                    4,
                    5,
                    8,
                    10,
                    20,
                    40,
                    50,
                    75,
                    100,
                    200,
                    300,
                    400,
                    500,
                    600,
                    700,
                    800,
                    1000,
                    1200,
                    1300,
                    1400,
                    1500,
                    1600,
                    1700,
                    1800,
                    2000,
                    2500,
                    4000,
                    5000,
                    6000};
            CurrentStep = 0;
            // Multiplier, Divisor and InputScale start at 1 and InputOffset at 0, the identity
            // values for multiplying, dividing and adding. OutputScale and OutputOffset are not
            // assigned and stay 0.
            Multiplier = 1;
            Divisor = 1;
            InputScale = 1;
            InputOffset = 0;
            TickCount = 10;
            GridDivisions = 10;
            LineWidth = 2;
            MarkerSize = 1.5;
            HandleRadius = 5;
            SnapDistance = 10;
            FontSize = 16;
            // DpiScale starts at 1 and BaseFontSize at 10.5, separate from the integer FontSize of
            // 16.
            DpiScale = 1;
            BaseFontSize = 10.5;
            IsSelecting = false;
            IsDragging = false;
            IsHovering = false;
            IsVisible = true;
            IsStable = false;
            // Sized from BufferSize (500), so this must come after BufferSize is set. Elements of
            // a struct array start zeroed and do not pass through the ComplexEntry constructor, so
            // each unwritten entry has IsConjugateLinked false and Index 0.
            PoleEntries = new AppSettings.ComplexEntry[BufferSize];
            ZeroEntries = new AppSettings.ComplexEntry[BufferSize];
            TertiaryEntries = new AppSettings.ComplexEntry[BufferSize];
            QuaternaryEntries = new AppSettings.ComplexEntry[BufferSize];
            MinimumIndex = -10;
            StatusText = "";
            IsConnected = false;
            IsLoaded = false;
            IsSaved = false;
            IsExporting = false;
            FilterText = "";
            SourceLabels = new string[] {
                    EncodedStringTable.ReadPrefixedString(37088),
                    EncodedStringTable.ReadPrefixedString(37101),
                    EncodedStringTable.ReadPrefixedString(37114),
                    EncodedStringTable.ReadPrefixedString(37127),
                    EncodedStringTable.ReadPrefixedString(37144),
                    EncodedStringTable.ReadPrefixedString(14808),
                    EncodedStringTable.ReadPrefixedString(37079),
                    EncodedStringTable.ReadPrefixedString(37048),
                    EncodedStringTable.ReadPrefixedString(37201),
                    EncodedStringTable.ReadPrefixedString(37161),
                    EncodedStringTable.ReadPrefixedString(37182)};
            // Derived from the array, so adding or removing a SourceLabels entry changes
            // LabelCount, LastLabelIndex and the ChannelSlots length together. With 11 labels,
            // LastLabelIndex is 10.
            LabelCount = SourceLabels.Length;
            LastLabelIndex = (SourceLabels.Length - 1);
            // Must come after LabelCount is set; placed earlier, it would allocate zero slots.
            ChannelSlots = new WaveformGenerator.WaveformState[LabelCount];
            TimeVector = new Dew.Math.Vector((SampleCount * 2));
            FrequencyVector = new Dew.Math.Vector((SampleCount * 2));
            MagnitudeVector = new Dew.Math.Vector(SampleCount);
            PhaseVector = new Dew.Math.Vector(SampleCount);
            // BinCount copies SampleCount, and WriteIndex and ReadIndex copy BinCount, so the
            // order of these three assignments matters.
            BinCount = SampleCount;
            WriteIndex = BinCount;
            ReadIndex = BinCount;
            HeadIndex = 0;
            TailIndex = 0;
            UpperLimit = 2000;
            LowerLimit = -2000;
            ShortcutNames = new string[] {
                    EncodedStringTable.ReadPrefixedString(19466),
                    EncodedStringTable.ReadPrefixedString(19489),
                    EncodedStringTable.ReadPrefixedString(19506),
                    EncodedStringTable.ReadPrefixedString(19537),
                    EncodedStringTable.ReadPrefixedString(19552),
                    EncodedStringTable.ReadPrefixedString(19567),
                    EncodedStringTable.ReadPrefixedString(19584),
                    EncodedStringTable.ReadPrefixedString(19599)};
            TooltipNames = new string[] {
                    EncodedStringTable.ReadPrefixedString(35089),
                    EncodedStringTable.ReadPrefixedString(37877),
                    EncodedStringTable.ReadPrefixedString(37884),
                    EncodedStringTable.ReadPrefixedString(37895),
                    EncodedStringTable.ReadPrefixedString(37900)};
            ButtonLabels = new string[] {
                    EncodedStringTable.ReadPrefixedString(37909),
                    EncodedStringTable.ReadPrefixedString(37918),
                    EncodedStringTable.ReadPrefixedString(37927),
                    EncodedStringTable.ReadPrefixedString(37934),
                    EncodedStringTable.ReadPrefixedString(37941),
                    EncodedStringTable.ReadPrefixedString(37948)};
            MenuLabels = new string[] {
                    EncodedStringTable.ReadPrefixedString(11282),
                    EncodedStringTable.ReadPrefixedString(11224),
                    EncodedStringTable.ReadPrefixedString(11164),
                    EncodedStringTable.ReadPrefixedString(11055)};
            // Built with the constructor instead of default, so ShowGrid, ShowTitle and the other
            // switches it turns on are active from the start.
            ActiveDisplayOptions = new AppSettings.DisplayOptions(true);
            BaseFrequency = 1;
            PhaseIndex = 0;
            BaseOffset = 0;
            IsTracking = true;
            MaxBufferLength = 20000;
            // Both scratch vectors must follow the MaxBufferLength assignment; before it, that
            // field is 0.
            ScratchTimeVector = new Dew.Math.Vector((MaxBufferLength * 2));
            ScratchValueVector = new Dew.Math.Vector(MaxBufferLength);
            ScanIndex = 0;
            IsScanning = false;
            RecordIndex = 0;
            PlaybackIndex = 0;
            SeekIndex = 0;
            IsSeeking = false;
            IsMuted = false;
            MaxHistory = 10;
            GainLabels = new string[] {
                    EncodedStringTable.ReadPrefixedString(37955),
                    EncodedStringTable.ReadPrefixedString(37988),
                    EncodedStringTable.ReadPrefixedString(38021)};
            PhaseLabels = new string[] {
                    EncodedStringTable.ReadPrefixedString(38044),
                    EncodedStringTable.ReadPrefixedString(38049)};
            ModeLabels = new string[] {
                    EncodedStringTable.ReadPrefixedString(38058),
                    EncodedStringTable.ReadPrefixedString(38075)};
            UseCache = true;
            CacheSize = 150;
            MaxChannels = 20;
            // Must follow the MaxChannels assignment. ChannelCount also equals 20 but is a
            // separate field, so changing one does not change the other.
            ChannelStates = new FormulaParser.RangedParameter[MaxChannels];
            IsCapturing = false;
            ExportCount = 0;
            IsPlaying = false;
            IsStopping = false;
            IsBusy = false;
            AnchorVector = default(Dew.Math.Vector);
            CursorVector = default(Dew.Math.Vector);
            FormulaZeros = default(Dew.Math.Vector);
            FormulaPoles = default(Dew.Math.Vector);
            FormulaGain = 1;
            IsInitialized = false;
        }
        
        /// <summary>
        /// One complex value together with its per-entry state flags. Entries made by the
        /// constructor differ from zeroed array elements: the constructor sets IsConjugateLinked to true,
        /// while a zeroed element has it false.
        /// </summary>
        public struct ComplexEntry {
            
            /// <summary>
            /// Taken from the constructor's isEnabled argument, and false in array elements that
            /// were never assigned.
            /// </summary>
            public bool IsEnabled;
            
            public int Index;
            
            public Dew.Math.TCplx Value;
            
            /// <summary>
            /// IsGainLocked and IsFrequencyLocked start false, both from the constructor and in
            /// zeroed array elements.
            /// </summary>
            public bool IsGainLocked;

            public bool IsFrequencyLocked;

            public bool IsConjugateLinked;

            /// <summary>
            /// Taken from the isRadiusLimited argument.
            /// </summary>
            public bool IsRadiusLimited;

            /// <summary>
            /// Assigns all seven fields, but only IsEnabled, Index, Value and IsRadiusLimited
            /// depend on the arguments. For example, new ComplexEntry(v, true, false, 3, true)
            /// gives IsEnabled true, Index 3, Value v and IsRadiusLimited false, with the other
            /// three flags at their fixed values.
            /// </summary>
            public ComplexEntry(Dew.Math.TCplx value, bool isPole, bool isRadiusLimited, int index, bool isEnabled) {
                this.IsEnabled = isEnabled;
                this.Index = index;
                this.Value = value;
                this.IsGainLocked = false;
                this.IsFrequencyLocked = false;
                this.IsConjugateLinked = true;
                this.IsRadiusLimited = isRadiusLimited;
            }
        }
        
        /// <summary>
        /// Switches, margins and indexes for chart display, held by value in ActiveDisplayOptions.
        /// No parameterless constructor is declared, so default(DisplayOptions) or new
        /// DisplayOptions() leaves every flag false and every number 0, unlike the one-argument
        /// constructor.
        /// </summary>
        public struct DisplayOptions {
            
            public bool ShowAxes;
            
            public bool ShowGrid;

            public bool ShowMarkers;

            public bool ShowTitle;

            public bool ShowFrame;

            public bool ShowValues;

            public bool ShowUnits;

            public bool ShowHelp;

            public bool ShowTicks;

            public bool ShowMinorTicks;

            /// <summary>
            /// Margins are integers. The constructor sets left and right to 7 and top and bottom to
            /// 0.
            /// </summary>
            public int LeftMargin;

            public int RightMargin;

            public bool ShowStatus;

            public int TopMargin;

            public int BottomMargin;

            public int LineIndex;

            /// <summary>
            /// Starts at 2 through the constructor and at 0 in a default instance.
            /// </summary>
            public int Precision;

            public bool IsLinear;

            public bool ShowSeries1;

            public bool ShowSeries2Alt;

            public bool Series0Active;

            public bool Series2Active;

            public int Color2Index;

            public int ColorIndex;

            public bool Override;

            public bool Fixed;

            public bool ShowLabels;

            public int AxisIndex;

            public int StyleIndex;

            public int ModeIndex;

            public bool Paused;

            public bool QuantOptSet;

            /// <summary>
            /// Only ShowAxes comes from the argument. The constructor turns on ShowGrid, ShowTitle,
            /// ShowValues, ShowUnits, ShowTicks and ShowMinorTicks, and sets both side margins to 7
            /// and Precision to 2. It leaves every other flag false and every other integer 0.
            /// </summary>
            public DisplayOptions(bool showAxes) {
                this.ShowAxes = showAxes;
                this.ShowGrid = true;
                this.ShowMarkers = false;
                this.ShowTitle = true;
                this.ShowFrame = false;
                this.ShowValues = true;
                this.ShowUnits = true;
                this.ShowTicks = true;
                this.ShowMinorTicks = true;
                this.LeftMargin = 7;
                this.RightMargin = 7;
                this.ShowHelp = false;
                this.ShowStatus = false;
                this.TopMargin = 0;
                this.BottomMargin = 0;
                this.LineIndex = 0;
                this.Precision = 2;
                this.IsLinear = false;
                this.ShowSeries1 = false;
                this.ShowSeries2Alt = false;
                this.Series0Active = false;
                this.Series2Active = false;
                this.Color2Index = 0;
                this.ColorIndex = 0;
                this.Override = false;
                this.Fixed = false;
                this.ShowLabels = false;
                this.AxisIndex = 0;
                this.StyleIndex = 0;
                this.ModeIndex = 0;
                this.Paused = false;
                this.QuantOptSet = false;
            }
        }
    }
}
