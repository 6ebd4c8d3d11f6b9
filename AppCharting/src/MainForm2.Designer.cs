using System.Windows.Forms;
using System.Drawing;

namespace App.Charting   //* Deze code staat in bestand: "Dialogen.Designer.cs"
{ //*..namespace
    public partial class MainForm2
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm2));
            this.rtBox = new System.Windows.Forms.RichTextBox();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.kopieerbtn = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.knipbtn = new System.Windows.Forms.ToolStripButton();
            this.plakkenbtn = new System.Windows.Forms.ToolStripButton();
            this.browsebtn = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.opentestbtn = new System.Windows.Forms.ToolStripButton();
            this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
            this.toolStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // rtBox
            // 
            this.rtBox.BackColor = System.Drawing.Color.White;
            this.rtBox.Location = new System.Drawing.Point(0, 28);
            this.rtBox.Name = "rtBox";
            this.rtBox.Size = new System.Drawing.Size(302, 404);
            this.rtBox.TabIndex = 0;
            this.rtBox.Text = "";
            this.rtBox.WordWrap = false;
            this.rtBox.TextChanged += new System.EventHandler(this.rtBox_TextChanged);
            // 
            // toolStrip1
            // 
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.kopieerbtn,
            this.toolStripSeparator1,
            this.knipbtn,
            this.plakkenbtn,
            this.browsebtn,
            this.toolStripSeparator2,
            this.opentestbtn});
            this.toolStrip1.Location = new System.Drawing.Point(0, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(302, 25);
            this.toolStrip1.TabIndex = 3;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // kopieerbtn
            // 
            this.kopieerbtn.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.kopieerbtn.Image = ((System.Drawing.Image)(resources.GetObject("kopieerbtn.Image")));
            this.kopieerbtn.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.kopieerbtn.Name = "kopieerbtn";
            this.kopieerbtn.Size = new System.Drawing.Size(23, 22);
            this.kopieerbtn.Text = "toolStripButton1";
            this.kopieerbtn.Click += new System.EventHandler(this.kopieerbtn_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 25);
            // 
            // knipbtn
            // 
            this.knipbtn.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.knipbtn.Image = ((System.Drawing.Image)(resources.GetObject("knipbtn.Image")));
            this.knipbtn.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.knipbtn.Name = "knipbtn";
            this.knipbtn.Size = new System.Drawing.Size(23, 22);
            this.knipbtn.Text = "toolStripButton3";
            this.knipbtn.Click += new System.EventHandler(this.knipbtn_Click);
            // 
            // plakkenbtn
            // 
            this.plakkenbtn.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.plakkenbtn.Image = ((System.Drawing.Image)(resources.GetObject("plakkenbtn.Image")));
            this.plakkenbtn.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.plakkenbtn.Name = "plakkenbtn";
            this.plakkenbtn.Size = new System.Drawing.Size(23, 22);
            this.plakkenbtn.Text = "toolStripButton2";
            this.plakkenbtn.Click += new System.EventHandler(this.plakkenbtn_Click);
            // 
            // browsebtn
            // 
            this.browsebtn.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.browsebtn.Image = ((System.Drawing.Image)(resources.GetObject("browsebtn.Image")));
            this.browsebtn.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.browsebtn.Name = "browsebtn";
            this.browsebtn.Size = new System.Drawing.Size(23, 22);
            this.browsebtn.Text = "toolStripButton4";
            this.browsebtn.Click += new System.EventHandler(this.browsebtn_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(6, 25);
            // 
            // opentestbtn
            // 
            this.opentestbtn.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.opentestbtn.Image = ImageResources.browse;
            this.opentestbtn.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.opentestbtn.Name = "opentestbtn";
            this.opentestbtn.Size = new System.Drawing.Size(23, 22);
            this.opentestbtn.ToolTipText = "toon map met textbestand";
            this.opentestbtn.Click += new System.EventHandler(this.opentestbtn_Click);
            // 
            // MainForm2
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(302, 432);
            this.Controls.Add(this.toolStrip1);
            this.Controls.Add(this.rtBox);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size(463, 470);
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(300, 470);
            this.Name = "Melding";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "fouten feedback";
            this.Closing += new System.ComponentModel.CancelEventHandler(this.Melding_Closing);
            this.Load += new System.EventHandler(this.Melding_Load);
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
