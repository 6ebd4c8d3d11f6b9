/*
 * Shows licence text loaded from an RTF file and controls when the dialog may close. The
 * acceptance check box is mirrored into AppSettings.AutoScaleEnabled and decides whether OK is
 * enabled. A timer blinks an arrow beside OK while it can be pressed. Choosing the new-licence
 * radio button unlocks a box for a key, which is validated on every edit. On an accepted close
 * with a valid key, the key is wrapped into lines and written under the profile path.
 */
#region

using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

#endregion

namespace App.Charting
{
    public class LicenceForm : Form
    {
        private RichTextBox richTextBoxLicence;
        private CheckBox checkBoxShowLicence;
        private RadioButton radioButtonCurrent;
        private RadioButton radioButtonNew;
        private GroupBox groupBoxLicence;
        private PictureBox pictureBoxNoLic;
        private RichTextBox richTextBoxLicData;
        private Label labelPaste;
        private PictureBox pictureBoxShowLic;
        private Button buttonPaste;
        private Button buttonOK;
        private Label labelTitle;
        private Label labelCurrentVersion;
        private LinkLabel linkLabelContactus;
        private PictureBox pictureBoxArrow;
        private Timer timerBlink;
        private IContainer components = null;

        /// <summary>
        /// True only while the current text in the key box passes LicenseValidator; closing saves
        /// the key only when this is set.
        /// </summary>
        private bool definedLicence = false;
        /// <summary>
        /// Only the OK button sets this; any other close asks the user to confirm instead of
        /// saving.
        /// </summary>
        private bool licenceAccepted = false;
        /// <summary>
        /// Trimmed copy of the key box text, refreshed on each edit; it stays null until the box
        /// first changes.
        /// </summary>
        private string xlicence = null;
        private ToolTip toolTips = new ToolTip();

        public LicenceForm()
        {
            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
                this.components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new Container();
            var resources = new ComponentResourceManager(typeof(LicenceForm));
            this.richTextBoxLicence = new RichTextBox();
            this.checkBoxShowLicence = new CheckBox();
            this.radioButtonCurrent = new RadioButton();
            this.radioButtonNew = new RadioButton();
            this.groupBoxLicence = new GroupBox();
            this.pictureBoxShowLic = new PictureBox();
            this.buttonPaste = new Button();
            this.labelPaste = new Label();
            this.richTextBoxLicData = new RichTextBox();
            this.pictureBoxNoLic = new PictureBox();
            this.buttonOK = new Button();
            this.labelTitle = new Label();
            this.labelCurrentVersion = new Label();
            this.linkLabelContactus = new LinkLabel();
            this.pictureBoxArrow = new PictureBox();
            this.timerBlink = new Timer(this.components);
            this.groupBoxLicence.SuspendLayout();
            ((ISupportInitialize)(this.pictureBoxShowLic)).BeginInit();
            ((ISupportInitialize)(this.pictureBoxNoLic)).BeginInit();
            ((ISupportInitialize)(this.pictureBoxArrow)).BeginInit();
            this.SuspendLayout();
            // 
            // richTextBoxLicence
            // 
            this.richTextBoxLicence.BackColor = SystemColors.Window;
            this.richTextBoxLicence.Font = new Font(EncodedStringTable.ReadPrefixedString(1), 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.richTextBoxLicence.Location = new Point(20, 42);
            this.richTextBoxLicence.Name = EncodedStringTable.ReadPrefixedString(42);
            this.richTextBoxLicence.ReadOnly = true;
            this.richTextBoxLicence.Size = new Size(431, 242);
            this.richTextBoxLicence.TabIndex = 0;
            this.richTextBoxLicence.Text = "";
            // 
            // checkBoxShowLicence
            // 
            this.checkBoxShowLicence.AutoSize = true;
            this.checkBoxShowLicence.Font = new Font(EncodedStringTable.ReadPrefixedString(1), 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.checkBoxShowLicence.Location = new Point(20, 292);
            this.checkBoxShowLicence.Name = EncodedStringTable.ReadPrefixedString(73);
            this.checkBoxShowLicence.Size = new Size(236, 20);
            this.checkBoxShowLicence.TabIndex = 1;
            this.checkBoxShowLicence.Text = EncodedStringTable.ReadPrefixedString(100);
            this.checkBoxShowLicence.UseVisualStyleBackColor = true;
            this.checkBoxShowLicence.CheckedChanged += new EventHandler(this.checkBoxShowLicence_CheckedChanged);
            // 
            // radioButtonCurrent
            // 
            this.radioButtonCurrent.AutoSize = true;
            this.radioButtonCurrent.Checked = true;
            this.radioButtonCurrent.Font = new Font(EncodedStringTable.ReadPrefixedString(1), 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.radioButtonCurrent.Location = new Point(14, 26);
            this.radioButtonCurrent.Name = EncodedStringTable.ReadPrefixedString(171);
            this.radioButtonCurrent.Size = new Size(174, 20);
            this.radioButtonCurrent.TabIndex = 6;
            this.radioButtonCurrent.TabStop = true;
            this.radioButtonCurrent.Text = EncodedStringTable.ReadPrefixedString(202);
            this.radioButtonCurrent.UseVisualStyleBackColor = true;
            // 
            // radioButtonNew
            // 
            this.radioButtonNew.AutoSize = true;
            this.radioButtonNew.Font = new Font(EncodedStringTable.ReadPrefixedString(1), 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.radioButtonNew.Location = new Point(14, 54);
            this.radioButtonNew.Name = EncodedStringTable.ReadPrefixedString(251);
            this.radioButtonNew.Size = new Size(169, 20);
            this.radioButtonNew.TabIndex = 7;
            this.radioButtonNew.Text = EncodedStringTable.ReadPrefixedString(282);
            this.radioButtonNew.UseVisualStyleBackColor = true;
            this.radioButtonNew.CheckedChanged += new EventHandler(this.radioButtonNew_CheckedChanged);
            // 
            // groupBoxLicence
            // 
            this.groupBoxLicence.Controls.Add(this.pictureBoxShowLic);
            this.groupBoxLicence.Controls.Add(this.buttonPaste);
            this.groupBoxLicence.Controls.Add(this.labelPaste);
            this.groupBoxLicence.Controls.Add(this.richTextBoxLicData);
            this.groupBoxLicence.Controls.Add(this.pictureBoxNoLic);
            this.groupBoxLicence.Controls.Add(this.radioButtonCurrent);
            this.groupBoxLicence.Controls.Add(this.radioButtonNew);
            this.groupBoxLicence.Font = new Font(EncodedStringTable.ReadPrefixedString(1), 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.groupBoxLicence.Location = new Point(20, 330);
            this.groupBoxLicence.Name = EncodedStringTable.ReadPrefixedString(329);
            this.groupBoxLicence.Size = new Size(431, 225);
            this.groupBoxLicence.TabIndex = 8;
            this.groupBoxLicence.TabStop = false;
            this.groupBoxLicence.Text = EncodedStringTable.ReadPrefixedString(348);
            // 
            // pictureBoxShowLic
            // 
            this.pictureBoxShowLic.Cursor = Cursors.Default;
            this.pictureBoxShowLic.Image = ((Image)(resources.GetObject(EncodedStringTable.ReadPrefixedString(379))));
            this.pictureBoxShowLic.Location = new Point(380, 102);
            this.pictureBoxShowLic.Name = EncodedStringTable.ReadPrefixedString(420);
            this.pictureBoxShowLic.Size = new Size(32, 32);
            this.pictureBoxShowLic.SizeMode = PictureBoxSizeMode.CenterImage;
            this.pictureBoxShowLic.TabIndex = 30;
            this.pictureBoxShowLic.TabStop = false;
            // 
            // buttonPaste
            // 
            this.buttonPaste.Image = ImageResources.LicencePaste;
            this.buttonPaste.Location = new Point(380, 154);
            this.buttonPaste.Name = EncodedStringTable.ReadPrefixedString(449);
            this.buttonPaste.Size = new Size(32, 42);
            this.buttonPaste.TabIndex = 17;
            this.buttonPaste.UseVisualStyleBackColor = true;
            this.buttonPaste.Click += new EventHandler(this.buttonPaste_Click);
            // 
            // labelPaste
            // 
            this.labelPaste.AutoSize = true;
            this.labelPaste.Location = new Point(95, 83);
            this.labelPaste.Name = EncodedStringTable.ReadPrefixedString(472);
            this.labelPaste.Size = new Size(200, 16);
            this.labelPaste.TabIndex = 16;
            this.labelPaste.Text = EncodedStringTable.ReadPrefixedString(483);
            // 
            // richTextBoxLicData
            // 
            this.richTextBoxLicData.Font = new Font(EncodedStringTable.ReadPrefixedString(538), 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.richTextBoxLicData.Location = new Point(14, 102);
            this.richTextBoxLicData.Name = EncodedStringTable.ReadPrefixedString(561);
            this.richTextBoxLicData.Size = new Size(353, 109);
            this.richTextBoxLicData.TabIndex = 15;
            this.richTextBoxLicData.Text = "";
            this.richTextBoxLicData.TextChanged += new EventHandler(this.richTextBoxLicData_TextChanged);
            // 
            // pictureBoxNoLic
            // 
            this.pictureBoxNoLic.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.pictureBoxNoLic.Image = ((Image)(resources.GetObject(EncodedStringTable.ReadPrefixedString(590))));
            this.pictureBoxNoLic.Location = new Point(380, 102);
            this.pictureBoxNoLic.MaximumSize = new Size(32, 32);
            this.pictureBoxNoLic.Name = EncodedStringTable.ReadPrefixedString(633);
            this.pictureBoxNoLic.Size = new Size(32, 32);
            this.pictureBoxNoLic.SizeMode = PictureBoxSizeMode.CenterImage;
            this.pictureBoxNoLic.TabIndex = 8;
            this.pictureBoxNoLic.TabStop = false;
            // 
            // buttonOK
            // 
            this.buttonOK.Font = new Font(EncodedStringTable.ReadPrefixedString(1), 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.buttonOK.Location = new Point(34, 573);
            this.buttonOK.Name = EncodedStringTable.ReadPrefixedString(664);
            this.buttonOK.Size = new Size(75, 25);
            this.buttonOK.TabIndex = 9;
            this.buttonOK.Text = EncodedStringTable.ReadPrefixedString(693);
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new EventHandler(this.buttonOK_Click);
            // 
            // labelTitle
            // 
            this.labelTitle.AutoSize = true;
            this.labelTitle.Font = new Font(EncodedStringTable.ReadPrefixedString(1), 11.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.labelTitle.Location = new Point(21, 14);
            this.labelTitle.Name = EncodedStringTable.ReadPrefixedString(706);
            this.labelTitle.Size = new Size(145, 18);
            this.labelTitle.TabIndex = 17;
            this.labelTitle.Text = EncodedStringTable.ReadPrefixedString(719);
            // 
            // labelCurrentVersion
            // 
            this.labelCurrentVersion.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.labelCurrentVersion.Font = new Font(EncodedStringTable.ReadPrefixedString(1), 11.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.labelCurrentVersion.Location = new Point(303, 14);
            this.labelCurrentVersion.Name = EncodedStringTable.ReadPrefixedString(752);
            this.labelCurrentVersion.RightToLeft = RightToLeft.No;
            this.labelCurrentVersion.Size = new Size(145, 18);
            this.labelCurrentVersion.TabIndex = 18;
            this.labelCurrentVersion.Text = EncodedStringTable.ReadPrefixedString(781);
            this.labelCurrentVersion.TextAlign = ContentAlignment.TopRight;
            // 
            // linkLabelContactus
            // 
            this.linkLabelContactus.AutoSize = true;
            this.linkLabelContactus.Font = new Font(EncodedStringTable.ReadPrefixedString(790), 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.linkLabelContactus.Location = new Point(322, 576);
            this.linkLabelContactus.Name = EncodedStringTable.ReadPrefixedString(807);
            this.linkLabelContactus.Size = new Size(126, 17);
            this.linkLabelContactus.TabIndex = 19;
            this.linkLabelContactus.TabStop = true;
            this.linkLabelContactus.Text = EncodedStringTable.ReadPrefixedString(828);
            this.linkLabelContactus.TextAlign = ContentAlignment.MiddleCenter;
            this.linkLabelContactus.LinkClicked += new LinkLabelLinkClickedEventHandler(this.linkLabelContactus_LinkClicked);
            // 
            // pictureBoxArrow
            // 
            this.pictureBoxArrow.Image = ImageResources.LeftArrow;
            this.pictureBoxArrow.Location = new Point(128, 573);
            this.pictureBoxArrow.Name = EncodedStringTable.ReadPrefixedString(863);
            this.pictureBoxArrow.Size = new Size(31, 25);
            this.pictureBoxArrow.TabIndex = 20;
            this.pictureBoxArrow.TabStop = false;
            // 
            // LicenceForm
            // 
            this.AutoScaleMode = AutoScaleMode.None;
            this.BackColor = SystemColors.Control;
            this.ClientSize = new Size(470, 610);
            this.Controls.Add(this.pictureBoxArrow);
            this.Controls.Add(this.linkLabelContactus);
            this.Controls.Add(this.labelCurrentVersion);
            this.Controls.Add(this.labelTitle);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.groupBoxLicence);
            this.Controls.Add(this.checkBoxShowLicence);
            this.Controls.Add(this.richTextBoxLicence);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.Icon = ((Icon)(resources.GetObject(EncodedStringTable.ReadPrefixedString(894))));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = EncodedStringTable.ReadPrefixedString(915);
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = EncodedStringTable.ReadPrefixedString(932);
            this.FormClosing += new FormClosingEventHandler(this.Form_FormClosing);
            this.Load += new EventHandler(this.LicenceForm_Load);
            this.groupBoxLicence.ResumeLayout(false);
            this.groupBoxLicence.PerformLayout();
            ((ISupportInitialize)(this.pictureBoxShowLic)).EndInit();
            ((ISupportInitialize)(this.pictureBoxNoLic)).EndInit();
            ((ISupportInitialize)(this.pictureBoxArrow)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private void LicenceForm_Load(object sender, EventArgs e)
        {
            try
            {
                // The file name is relative, so it resolves against the process working directory;
                // only IOException is caught here.
                this.richTextBoxLicence.LoadFile(@"LandeRel.rtf", RichTextBoxStreamType.RichText);
            }
            catch (IOException xx)
            {
                MessageBox.Show(@"General Error: " + xx.Message);
                // Close raises FormClosing while licenceAccepted is still false, so the
                // confirmation prompt appears on this path too.
                Close();
            }


            this.toolTips.SetToolTip(this.buttonPaste,
                @"Paste licence from clipboard" + Environment.NewLine +
                @"To paste a licence just copy it from the registration email" + Environment.NewLine +
                @"(select its text in the email ,copy it ,then click ""Paste"",then click ""Save"")");

            this.toolTips.SetToolTip(this.checkBoxShowLicence,
                @"Displays the current licence data (When the licence is added)");
            this.toolTips.SetToolTip(this.buttonOK, EncodedStringTable.ReadPrefixedString(1155));

            this.richTextBoxLicData.Enabled = false;
            this.pictureBoxShowLic.Visible = false;
            this.pictureBoxNoLic.Visible = false;
            this.labelPaste.Enabled = false;
            this.buttonPaste.Enabled = false;
            // Restores the tick and the OK state from the stored flag, so OK can be pressed at
            // once if the flag is already set.
            this.checkBoxShowLicence.Checked = AppSettings.AutoScaleEnabled;
            this.buttonOK.Enabled = AppSettings.AutoScaleEnabled;

            this.labelCurrentVersion.Text = AppSettings.SubtitleText;

            this.timerBlink.Tick += new EventHandler(this.timerBlink_Tick);
            this.timerBlink.Interval = 350;
            this.timerBlink.Enabled = true;
        }

        /// <summary>
        /// While OK is enabled, each 350 ms tick flips the arrow, so it blinks; when OK is
        /// disabled, the arrow is forced hidden rather than left in its last state.
        /// </summary>
        private void timerBlink_Tick(object sender, EventArgs e)
        {
            if (this.buttonOK.Enabled)
                this.pictureBoxArrow.Visible = !this.pictureBoxArrow.Visible;
            else this.pictureBoxArrow.Visible = false;
        }

        /// <summary>
        /// The tick alone sets both the stored flag and OK's Enabled state, so anything that
        /// unchecks it also disables OK.
        /// </summary>
        private void checkBoxShowLicence_CheckedChanged(object sender, EventArgs e)
        {
            AppSettings.AutoScaleEnabled = this.checkBoxShowLicence.Checked;
            if (this.checkBoxShowLicence.Checked)
                this.buttonOK.Enabled = true;
            else this.buttonOK.Enabled = false;
        }

        private void Form_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (!this.licenceAccepted)
            {
                // Button2 makes No the default, so pressing Enter keeps the dialog open.
                var rtrn =
                    MessageBox.Show(this, @"To use this Software you have to sign the above licence!",
                        AppSettings.TitleText + @" - Licence", MessageBoxButtons.YesNo, MessageBoxIcon.Question,
                        MessageBoxDefaultButton.Button2);
                // No cancels the close; Yes lets it close and clears the stored flag.
                if (rtrn == DialogResult.No)
                    e.Cancel = true;
                else AppSettings.AutoScaleEnabled = false;
            }
            else
            {
                // Editing the key unchecks the box, so the user must tick it again after entering
                // a key for the key to be saved.
                if (this.definedLicence && AppSettings.AutoScaleEnabled)
                {
                    try
                    {
                        // Inserts a newline at every 40th position of the already-lengthened
                        // string. With a 100-character key and a two-character newline, breaks go
                        // before original characters 40 and 78, and the loop ends when zx reaches
                        // 120 against a length of 104.
                        for (var zx = 40; zx < this.xlicence.Length; zx = zx + 40)
                            this.xlicence = this.xlicence.Insert(zx, Environment.NewLine);
                        File.WriteAllText(AppSettings.ProfilePath + @"/license3.mwlk", this.xlicence);
                    }
                    catch
                    {
                        // A failure while wrapping or writing lands here, and the dialog still
                        // closes.
                        MessageBox.Show(this, @"The current licence file is damaged.You must enter a valid licence!",
                            AppSettings.TitleText + @" - Licence", MessageBoxButtons.OK,
                            MessageBoxIcon.Hand);
                    }
                }
            }
        }

        private void radioButtonNew_CheckedChanged(object sender, EventArgs e)
        {
            // Switching between the current and the new licence always clears the tick, so OK
            // needs a fresh tick.
            this.checkBoxShowLicence.Checked = false;
            if (this.radioButtonNew.Checked)
            {
                this.richTextBoxLicData.Enabled = true;
                this.pictureBoxShowLic.Visible = false;
                this.pictureBoxNoLic.Visible = true;
                this.labelPaste.Enabled = true;
                this.buttonPaste.Enabled = true;
            }
            else
            {
                this.richTextBoxLicData.Enabled = false;
                this.pictureBoxShowLic.Visible = false;
                this.pictureBoxNoLic.Visible = false;
                this.labelPaste.Enabled = false;
                this.buttonPaste.Enabled = false;
            }
        }

        private void richTextBoxLicData_TextChanged(object sender, EventArgs e)
        {
            this.checkBoxShowLicence.Checked = false;
            this.xlicence = this.richTextBoxLicData.Text.Trim();
            // A result of 0 counts as valid and shows the tick icon; any other value shows the
            // cross icon and clears definedLicence.
            var valid = LicenseValidator.ValidateLicense(this.xlicence);
            if (valid == 0)
            {
                this.pictureBoxShowLic.Visible = true;
                this.pictureBoxNoLic.Visible = false;
                this.definedLicence = true;
            }
            else
            {
                this.pictureBoxShowLic.Visible = false;
                this.pictureBoxNoLic.Visible = true;
                this.definedLicence = false;
            }
        }

        private void buttonPaste_Click(object sender, EventArgs e)
        {
            // Pastes only when the clipboard holds text; the paste raises TextChanged, which
            // validates the key.
            if (Clipboard.ContainsText(TextDataFormat.Text))
                this.richTextBoxLicData.Paste(DataFormats.GetFormat(DataFormats.UnicodeText));
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            // Setting the flag before Close makes FormClosing skip the prompt and take the save
            // branch.
            this.licenceAccepted = true;
            this.Close();
        }

        private void linkLabelContactus_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                // Marked visited before launching, so it shows as visited even if Process.Start
                // throws; any exception shows a message instead of propagating.
                this.linkLabelContactus.LinkVisited = true;
                System.Diagnostics.Process.Start(EncodedStringTable.ReadPrefixedString(1450));
            }
            catch (Exception)
            {
                var dr = MessageBox.Show(EncodedStringTable.ReadPrefixedString(1499));
            }
        }
    }
}
