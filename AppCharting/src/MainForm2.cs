/*
 * Shows a text file in a rich text box, one numbered line per file line, and colours each line up
 * to its first '!' in red or green from a per-line flag vector. The Load event calls Leesregels,
 * which reads the file through Console input, fills the box and then colours it. Toolbar buttons
 * copy, cut and paste, save the box text to a chosen file, and open the file's folder in Explorer.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Dew.Math;

namespace App.Charting    //* Deze code staat in bestand: "Dialogen.cs"
{

    public partial class MainForm2 : Form
    {
        private RichTextBox rtBox;
        private ToolStrip toolStrip1;
        private ToolStripButton kopieerbtn;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripButton knipbtn;
        private ToolStripButton plakkenbtn;
        private ToolStripButton browsebtn;
        private ToolStripSeparator toolStripSeparator2;
        private SaveFileDialog saveFileDialog1;
        private ToolStripButton opentestbtn;
        //*______________________________________
        private String textbestand = "";
        /// <summary>
        /// While false, each line is shown with its number and a line break; the other branch
        /// appends the raw text with no break.
        /// </summary>
        private Boolean meldingen = false;
        /// <summary>
        /// Holds one flag per file line; entry i decides the colour of the box's line i, red only
        /// when it equals exactly 1.
        /// </summary>
        private Vector c = new Vector();
        //*______________________________________
        public MainForm2(String tekstBestand, Vector cc)
        {
            InitializeComponent();
            this.textbestand = tekstBestand;
            c.Copy(cc);
            // Font size scales with BaseFontSize and shrinks as DpiScale grows; 0.85 times BaseFontSize
            // 12 at DpiScale 1 gives 10.2 points. A DpiScale of zero would divide by zero.
            rtBox.Font = new Font("Courier New", (float)(0.85d * AppSettings.BaseFontSize / AppSettings.DpiScale), FontStyle.Regular);

        }

        //*_____________________________________
        private void Melding_Load(object sender, EventArgs e)
        {
            Leesregels();
        }

        private void Leesregels()
        {
            StreamReader sr = null;
            String tekstregel = "";
            int i = 1;

            // Any exception while reading or colouring ends the method silently, keeping whatever
            // text and colours were already applied.
            try
            {
                //*...bestand openen en leesregels wegschrijven naar rt component
                sr = new StreamReader(textbestand, false);
                // Title and position change only after the file has opened, since a failing open
                // jumps straight to the catch.
                this.Text = $"Meldingenkanaal van FIRtool: {textbestand}";
                this.Location = new Point(300, 15);
                // Console.ReadLine below reads from this reader, so the loop's EndOfStream test
                // and the reads share one stream.
                Console.SetIn(sr);
                //*...
                while (sr.EndOfStream == false)
                {
                    tekstregel = Console.ReadLine();
                    if (meldingen == false)
                        rtBox.Text += String.Format("{0:d2}  {1}\n", i.ToString(), tekstregel);
                    else
                        rtBox.Text += String.Format("{0}", tekstregel);
                    i++;
                }
                sr.Close();
                //*highlight fouten en sluit
                int nn = i - 1;
                for (i = 0; i < nn; i++)
                {
                    // Only the first 70 characters of the line are searched for '!', and the
                    // second selection colours the text before it.
                    rtBox.Select(rtBox.GetFirstCharIndexFromLine(i), 70);
                    int nn_ = rtBox.SelectedText.IndexOf("!");
                    rtBox.Select(rtBox.GetFirstCharIndexFromLine(i), nn_);
                    if (c.Values[i] == 1d)
                        rtBox.SelectionColor = Color.Red;
                    else
                        rtBox.SelectionColor = Color.LimeGreen;
                    rtBox.Select(rtBox.GetFirstCharIndexFromLine(i), 0);
                }
                // Selecting and collapsing each red line leaves the caret at the start of the last
                // line whose flag is 1.
                for (i = 0; i < nn; i++)
                {
                    if (c.Values[i] == 1d)
                    {
                        rtBox.Select(rtBox.GetFirstCharIndexFromLine(i), 70);
                        rtBox.Select(rtBox.GetFirstCharIndexFromLine(i), 0);
                    }
                }
            }
            catch 
            {
            }
            finally
            {
                // Covers the path where an exception skipped the earlier Close; closing a
                // StreamReader twice is allowed.
                if (sr != null)
                    sr.Close();
            }
        }

        private void Melding_Closing(object sender, CancelEventArgs e)
        {
            TopMost = false;
        }
        //*________________________________________
        //*________________________________________

        private void Nieuw_Click(object sender, EventArgs e)
        {
            // Leesregels appends to the box, so it is cleared first or the file would appear
            // twice.
            rtBox.Clear();
            Leesregels();
        }
        //*_________________________________________

		private void opentestbtn_Click(object sender, System.EventArgs e)
        {
            // The folder is quoted so a path with spaces reaches Explorer as one argument.
            System.Diagnostics.Process.Start("explorer", "\"" + Path.GetDirectoryName(textbestand) + "\"");
        }
        //*_________________________________________
        //*_________________________________________

        private void rtBox_TextChanged(object sender, EventArgs e)
        {
        }
        //*_________________________________________
        private void browsebtn_Click(object sender, EventArgs e)
        {
            saveFileDialog1.Filter = "Txt-bestanden (.txt)|txt";
            saveFileDialog1.InitialDirectory = Application.StartupPath + "/../../uitvoer/Tests/";
            // Clearing the name means a cancelled dialog leaves FileName empty, so the check below
            // skips writing.
            saveFileDialog1.FileName = null;
            saveFileDialog1.FilterIndex = 1;
            saveFileDialog1.ShowDialog();

            StreamWriter sw = null;
            string t = rtBox.Text;

            if (saveFileDialog1.FileName != "")
            {
                try
                {
                    sw = new StreamWriter(saveFileDialog1.FileName, false);
                    Console.SetOut(sw);

                    for (int i = 0; i < t.Length; i++)
                        Console.Write(t[i].ToString());
                }
                catch (Exception ex) when (ex is IOException || ex is UnauthorizedAccessException)
                {
                    MessageBox.Show(ex.Message, "fouten bij opslaan", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    // Nulling the writer keeps the finally block from reporting success after a
                    // failed save.
                    if (sw != null) sw.Close();
                    sw = null;
                }
                finally
                {
                    if (sw != null)
                    {
                        sw.Close();
                        MessageBox.Show("opslaan gelukt", "fouten bij opslaan", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    }
                }
            }
        }
        //*_________________________________________

        private void knipbtn_Click(object sender, EventArgs e)
        {
            // Cut and Copy run only when some text is selected.
            if (rtBox.SelectionLength > 0)
                rtBox.Cut();
        }
        //*_________________________________________

        private void kopieerbtn_Click(object sender, EventArgs e)
        {
            if (rtBox.SelectionLength > 0)
                rtBox.Copy();
        }
        //*_________________________________________

        private void plakkenbtn_Click(object sender, EventArgs e)
        {
            rtBox.Paste();
        }
        //*_________________________________________

    }//*..class

}
