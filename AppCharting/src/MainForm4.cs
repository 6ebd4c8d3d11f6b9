/*
 * Declares the state of a Windows Forms window: a chart, a toolbar, a status bar and groups of
 * settings controls, plus objects for reading, filtering and analysing signals and a ThreadStart
 * and Thread pair for acquisition. The inline field initializers run before the constructor body,
 * so every buffer, matrix and tooltip exists before InitializeComponent is called. Dispose
 * releases the component container, when there is one, before handing over to the base Form.
 */
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using Dew;
using Dew.Math;
using Dew.Signal;
using Dew.Signal.Audio;

namespace App.Charting
{
  public partial class MainForm4 : Form
  {
    #region controls
    /// <summary>
    /// None of the control fields has an initializer, so each stays null until it is assigned;
    /// touching one earlier throws a NullReferenceException.
    /// </summary>
    private Chart chart;
    private StatusStrip statusBar;
    private ToolStrip toolStrip;
    private ToolStripButton toolStripStartButton;
    private ToolStripSeparator toolStripSeparatorLeft;
    private ToolStripButton toolStripStopButton;
    private FlowLayoutPanel triggerPanel;
    private GroupBox settingsGroup;
    private Label triggerLabel;
    private Label thresholdLabel;
    private Button applyButton;
    private Label channelLabel;
    private ComboBox channelCombo;
    private PictureBox alertPicture;
    private Label levelLabel;
    private Label unitsLabel;
    private Label offsetLabel;
    private Label rangeLabel;
    private RadioButton manualRadio;
    private CheckBox autoScaleCheck;
    private CheckBox autoScaleCheckBox;
    private PictureBox okPicture;
    private RadioButton autoRadio;
    private ComboBox intervalCombo;
    private Button actionButton;
    private ToolStripDropDownButton optionsDropDown;
    private FlowLayoutPanel axisPanel;
    private Label axisLabel;
    private RadioButton linearRadio;
    private RadioButton logRadio;
    private GroupBox displayGroup;
    private CheckBox gridCheck;
    private CheckBox autoScaleCheck2;
    private CheckBox markersCheck;
    private CheckBox series2AltCheckBox;
    private CheckBox series1CheckBox;
    private CheckBox customRangeCheck;
    private Label series2Label;
    private Label precisionLabel;
    private Label series3Label;
    private Label series2AltLabel;
    private Label footerLabel;
    private Label captionLabel;
    private ToolStripSeparator toolStripSeparatorMiddle;
    private ToolStripDropDownButton exportDropDown;
    private ToolStripSeparator toolStripSeparatorRight;
    private FlowLayoutPanel seriesPanel;
    private GroupBox axesGroup;
    private CheckBox fixedCheck;
    private ComboBox colorCombo;
    private ComboBox colorCombo2;
    private Label colorLabel;
    private ComboBox modeCombo;
    private ComboBox styleCombo;
    private Label styleLabel;
    private ComboBox axisCombo;
    private CheckBox showLabelsCheck;
    private Label minLabel;
    private Label maxLabel;
    private ToolStripDropDownButton fileDropDown;
    private ToolStripSeparator toolStripSeparatorFile;
    private ToolStripStatusLabel statusMessageLabel;
    private ToolStripStatusLabel statusLabel2;
    private ToolStripSeparator toolStripSeparatorEnd;
    private TextBox commandBox;
    private ToolStripStatusLabel statusLabel;
    private SaveFileDialog saveDialog;
    private Label sampleRateLabel;
    private Label bufferLabel;
    private Label triggerLevelLabel;
    private NumericUpDown bitsInput;
    private ComboBox rangeCombo;
    private CheckBox overrideCheck;
    private ToolStripSplitButton recordSplitButton;
    private ToolStripMenuItem fileMenuItem;
    private ToolStripMenuItem viewMenuItem;
    private ToolStripMenuItem helpMenuItem;
    private ToolStripMenuItem settingsMenuItem;
    private ToolStripMenuItem exitMenuItem;
    private CheckBox pauseCheck;
    private ToolStripLabel toolStripInfoLabel;
    #endregion
    #region variables
    private SignalOut signalOutput;
    private TSignalRead signalReader;
    /// <summary>
    /// Starts at 0.0 until it is assigned.
    /// </summary>
    private double sampleInterval;
    /// <summary>
    /// The delegate and the thread are both null until they are set up.
    /// </summary>
    private System.Threading.ThreadStart acquisitionStart;
    private System.Threading.Thread acquisitionThread;
    private ComplexHelpers.FirstOrderFilter
      dataSource;
    private ComplexHelpers.SecondOrderFilter
      primaryBuffer;
    private ComplexHelpers.SecondOrderFilter
      secondaryBuffer;
    private int channelIndex;
    private int sampleIndex;
    #endregion
    #region dispose
    /// <summary>
    /// Stays null unless a container is assigned, which is why Dispose checks it before use.
    /// </summary>
    private System.ComponentModel.IContainer components = null;
    /// <summary>
    /// This field is public, static and writable. It is read only by the instance initializer for
    /// cursorPosition, so a change affects only forms built afterwards. With 1500, each new form
    /// gets a 3000-element vector.
    /// </summary>
    public static int DefaultBufferLength = 1500;

    /// <summary>Clean up any resources being used.</summary>
    protected override void Dispose(bool disposing)
    {
      // A false disposing value means the call came from finalization, so managed components are
      // left alone then.
      if (disposing && components != null)
      {
        components.Dispose();
      }
      // This runs on every path, so the base Form always releases its own resources.
      base.Dispose(disposing);
    }
    #endregion

    /// <summary>
    /// Each form gets its own four readers, allocated at construction.
    /// </summary>
    public TSignalRead inputSignalA = new TSignalRead();
    public TSignalRead inputSignalB = new TSignalRead();
    public TSignalRead inputSignalC = new TSignalRead();
    public TSignalRead inputSignalD = new TSignalRead();
    public Vector cursorPosition = new Vector(DefaultBufferLength * 2);

    /// <summary>
    /// Only the array is allocated here, with AppSettings.InitialBufferSize slots; no filter object
    /// is constructed for its elements.
    /// </summary>
    private ComplexHelpers.StateSpaceFilter[] cells =
      new ComplexHelpers.StateSpaceFilter
      [AppSettings.InitialBufferSize];
    SpectrumAnalyzer channelProcessor = new SpectrumAnalyzer();
    public double originX = 1.0;
    /// <summary>
    /// Unlike cursorPosition, firstVector and secondVector are not constructed here and start as
    /// default(Vector).
    /// </summary>
    public Vector firstVector = default(Vector);
    public double originY = 1.0;
    public Vector secondVector = default(Vector);
    /// <summary>
    /// The matrix is sized from AppSettings.BinCount and AppSettings.MaxHistory when the form is
    /// built, so later changes to those settings do not resize it.
    /// </summary>
    public Matrix dataMatrix = new Matrix(
      AppSettings.BinCount,
      AppSettings.MaxHistory);
    /// <summary>
    /// Starts off, so nothing refreshes automatically until this flag is set.
    /// </summary>
    private bool autoRefresh = false;
    /// <summary>
    /// Takes its starting value from AppSettings.Divisor.
    /// </summary>
    private int initialUnitIndex = AppSettings.Divisor;

    private ToolTip runTooltip = new ToolTip();
    private ToolTip stopTooltip = new ToolTip();
    private ToolTip helpTooltip = new ToolTip();

    public MainForm4()
    {
      // This runs after all the field initializers, so the arrays, matrix and tooltips already
      // exist when the controls are created.
      InitializeComponent();
    }
  }
}
