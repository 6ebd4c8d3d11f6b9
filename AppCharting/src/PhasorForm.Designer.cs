namespace App.Charting {
    partial class PhasorForm {
        private System.Windows.Forms.CheckBox optionCheckBox;
        private System.Windows.Forms.CheckBox conjugateCheckBox;
        private System.Windows.Forms.Label titleLabel;
        private System.Windows.Forms.Label orderLabel;
        private System.Windows.Forms.NumericUpDown gainUpDown;
        private System.Windows.Forms.NumericUpDown frequencyUpDown;
        private System.Windows.Forms.Label gainLabel;
        private System.Windows.Forms.Label frequencyLabel;
        private System.Windows.Forms.CheckBox frequencyLockCheckBox;
        private System.Windows.Forms.CheckBox gainLockCheckBox;
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PhasorForm));
            this.optionCheckBox = new System.Windows.Forms.CheckBox();
            this.conjugateCheckBox = new System.Windows.Forms.CheckBox();
            this.titleLabel = new System.Windows.Forms.Label();
            this.orderLabel = new System.Windows.Forms.Label();
            this.gainUpDown = new System.Windows.Forms.NumericUpDown();
            this.frequencyUpDown = new System.Windows.Forms.NumericUpDown();
            this.gainLabel = new System.Windows.Forms.Label();
            this.frequencyLabel = new System.Windows.Forms.Label();
            this.frequencyLockCheckBox = new System.Windows.Forms.CheckBox();
            this.gainLockCheckBox = new System.Windows.Forms.CheckBox();
            ((System.ComponentModel.ISupportInitialize)(this.gainUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.frequencyUpDown)).BeginInit();
            this.SuspendLayout();
            // 
            // optionCheckBox
            // 
            this.optionCheckBox.AutoSize = true;
            this.optionCheckBox.Location = new System.Drawing.Point(12, 155);
            this.optionCheckBox.Name = EncodedStringTable.ReadPrefixedString(38347);
            this.optionCheckBox.Size = new System.Drawing.Size(161, 21);
            this.optionCheckBox.TabIndex = 3;
            this.optionCheckBox.Text = EncodedStringTable.ReadPrefixedString(38356);
            this.optionCheckBox.UseVisualStyleBackColor = true;
            // 
            // conjugateCheckBox
            // 
            this.conjugateCheckBox.AutoSize = true;
            this.conjugateCheckBox.Location = new System.Drawing.Point(12, 187);
            this.conjugateCheckBox.Name = EncodedStringTable.ReadPrefixedString(38405);
            this.conjugateCheckBox.Size = new System.Drawing.Size(124, 21);
            this.conjugateCheckBox.TabIndex = 4;
            this.conjugateCheckBox.Text = EncodedStringTable.ReadPrefixedString(38418);
            this.conjugateCheckBox.UseVisualStyleBackColor = true;
            // 
            // titleLabel
            // 
            this.titleLabel.AutoSize = true;
            this.titleLabel.Location = new System.Drawing.Point(12, 9);
            this.titleLabel.Name = EncodedStringTable.ReadPrefixedString(38451);
            this.titleLabel.Size = new System.Drawing.Size(43, 17);
            this.titleLabel.TabIndex = 5;
            this.titleLabel.Text = EncodedStringTable.ReadPrefixedString(706);
            // 
            // orderLabel
            // 
            this.orderLabel.AutoSize = true;
            this.orderLabel.Location = new System.Drawing.Point(13, 37);
            this.orderLabel.Name = EncodedStringTable.ReadPrefixedString(38470);
            this.orderLabel.Size = new System.Drawing.Size(43, 17);
            this.orderLabel.TabIndex = 6;
            this.orderLabel.Text = EncodedStringTable.ReadPrefixedString(1770);
            // 
            // gainUpDown
            // 
            this.gainUpDown.Location = new System.Drawing.Point(92, 76);
            this.gainUpDown.Name = EncodedStringTable.ReadPrefixedString(22706);
            this.gainUpDown.Size = new System.Drawing.Size(72, 25);
            this.gainUpDown.TabIndex = 32;
            this.gainUpDown.TextChanged += new System.EventHandler(this.gainUpDown_TextChanged);
            // 
            // frequencyUpDown
            // 
            this.frequencyUpDown.Location = new System.Drawing.Point(92, 114);
            this.frequencyUpDown.Name = EncodedStringTable.ReadPrefixedString(22669);
            this.frequencyUpDown.Size = new System.Drawing.Size(72, 25);
            this.frequencyUpDown.TabIndex = 33;
            this.frequencyUpDown.TextChanged += new System.EventHandler(this.frequencyUpDown_TextChanged);
            // 
            // gainLabel
            // 
            this.gainLabel.AutoSize = true;
            this.gainLabel.Location = new System.Drawing.Point(16, 77);
            this.gainLabel.Name = EncodedStringTable.ReadPrefixedString(706);
            this.gainLabel.Size = new System.Drawing.Size(71, 17);
            this.gainLabel.TabIndex = 34;
            this.gainLabel.Text = EncodedStringTable.ReadPrefixedString(9925);
            // 
            // frequencyLabel
            // 
            this.frequencyLabel.AutoSize = true;
            this.frequencyLabel.Location = new System.Drawing.Point(19, 114);
            this.frequencyLabel.Name = EncodedStringTable.ReadPrefixedString(1770);
            this.frequencyLabel.Size = new System.Drawing.Size(67, 17);
            this.frequencyLabel.TabIndex = 35;
            this.frequencyLabel.Text = EncodedStringTable.ReadPrefixedString(13995);
            // 
            // frequencyLockCheckBox
            // 
            this.frequencyLockCheckBox.Appearance = System.Windows.Forms.Appearance.Button;
            this.frequencyLockCheckBox.Image = ((System.Drawing.Image)(ImageResources.blueunlock));
            this.frequencyLockCheckBox.Location = new System.Drawing.Point(174, 116);
            this.frequencyLockCheckBox.Name = EncodedStringTable.ReadPrefixedString(38501);
            this.frequencyLockCheckBox.Size = new System.Drawing.Size(24, 22);
            this.frequencyLockCheckBox.TabIndex = 38;
            this.frequencyLockCheckBox.UseVisualStyleBackColor = true;
            this.frequencyLockCheckBox.CheckedChanged += new System.EventHandler(this.frequencyLockCheckBox_CheckedChanged);
            // 
            // gainLockCheckBox
            // 
            this.gainLockCheckBox.Appearance = System.Windows.Forms.Appearance.Button;
            this.gainLockCheckBox.Image = ((System.Drawing.Image)(ImageResources.blueunlock));
            this.gainLockCheckBox.Location = new System.Drawing.Point(174, 78);
            this.gainLockCheckBox.Name = EncodedStringTable.ReadPrefixedString(38532);
            this.gainLockCheckBox.Size = new System.Drawing.Size(24, 22);
            this.gainLockCheckBox.TabIndex = 39;
            this.gainLockCheckBox.UseVisualStyleBackColor = true;
            this.gainLockCheckBox.CheckedChanged += new System.EventHandler(this.gainLockCheckBox_CheckedChanged);
            // 
            // PhasorForm
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(213, 217);
            this.Controls.Add(this.gainLockCheckBox);
            this.Controls.Add(this.frequencyLockCheckBox);
            this.Controls.Add(this.frequencyLabel);
            this.Controls.Add(this.gainLabel);
            this.Controls.Add(this.frequencyUpDown);
            this.Controls.Add(this.gainUpDown);
            this.Controls.Add(this.orderLabel);
            this.Controls.Add(this.titleLabel);
            this.Controls.Add(this.conjugateCheckBox);
            this.Controls.Add(this.optionCheckBox);
            this.Font = new System.Drawing.Font(EncodedStringTable.ReadPrefixedString(790), 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject(EncodedStringTable.ReadPrefixedString(894))));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = EncodedStringTable.ReadPrefixedString(38563);
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = EncodedStringTable.ReadPrefixedString(38600);
            this.Closing += new System.ComponentModel.CancelEventHandler(this.PhasorForm_Closing);
            this.Load += new System.EventHandler(this.PhasorForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.gainUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.frequencyUpDown)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
