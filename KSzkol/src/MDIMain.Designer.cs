namespace KSzkol
{
    partial class MDIMain
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            System.Windows.Forms.Label lblRok;
            System.Windows.Forms.Label lblNazwisko;
            System.Windows.Forms.Label lblFirma;
            System.Windows.Forms.Label lblRodzaj;
            this.menuStrip = new System.Windows.Forms.MenuStrip();
            this.narzedziaToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.rodzajSzkoleniaToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.pnlFiltr = new System.Windows.Forms.Panel();
            this.nudRok = new System.Windows.Forms.NumericUpDown();
            this.tbNazwisko = new System.Windows.Forms.TextBox();
            this.tbFirma = new System.Windows.Forms.TextBox();
            this.dtpWaznosc = new System.Windows.Forms.DateTimePicker();
            this.cbRodzaj = new System.Windows.Forms.RibbonComboBox();
            this.btnCzysc = new System.Windows.Forms.Button();
            this.llEdytujKlienta = new System.Windows.Forms.LinkLabel();
            lblRok = new System.Windows.Forms.Label();
            lblNazwisko = new System.Windows.Forms.Label();
            lblFirma = new System.Windows.Forms.Label();
            lblRodzaj = new System.Windows.Forms.Label();
            this.menuStrip.SuspendLayout();
            this.pnlFiltr.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudRok)).BeginInit();
            this.SuspendLayout();
            // 
            // menuStrip
            // 
            this.menuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.narzedziaToolStripMenuItem});
            this.menuStrip.Location = new System.Drawing.Point(0, 0);
            this.menuStrip.Name = "menuStrip";
            this.menuStrip.Size = new System.Drawing.Size(1024, 24);
            this.menuStrip.TabIndex = 0;
            // 
            // narzedziaToolStripMenuItem
            // 
            this.narzedziaToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.rodzajSzkoleniaToolStripMenuItem});
            this.narzedziaToolStripMenuItem.Name = "narzedziaToolStripMenuItem";
            this.narzedziaToolStripMenuItem.Text = "&Narzędzia";
            // 
            // rodzajSzkoleniaToolStripMenuItem
            // 
            this.rodzajSzkoleniaToolStripMenuItem.Name = "rodzajSzkoleniaToolStripMenuItem";
            this.rodzajSzkoleniaToolStripMenuItem.Text = "&Rodzaj szkolenia";
            this.rodzajSzkoleniaToolStripMenuItem.Click += new System.EventHandler(this.rodzajSzkoleniaToolStripMenuItem_Click);
            // 
            // pnlFiltr
            // 
            this.pnlFiltr.Controls.Add(lblRok);
            this.pnlFiltr.Controls.Add(this.nudRok);
            this.pnlFiltr.Controls.Add(lblNazwisko);
            this.pnlFiltr.Controls.Add(this.tbNazwisko);
            this.pnlFiltr.Controls.Add(lblFirma);
            this.pnlFiltr.Controls.Add(this.tbFirma);
            this.pnlFiltr.Controls.Add(this.dtpWaznosc);
            this.pnlFiltr.Controls.Add(lblRodzaj);
            this.pnlFiltr.Controls.Add(this.cbRodzaj);
            this.pnlFiltr.Controls.Add(this.btnCzysc);
            this.pnlFiltr.Controls.Add(this.llEdytujKlienta);
            this.pnlFiltr.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlFiltr.Location = new System.Drawing.Point(0, 24);
            this.pnlFiltr.Name = "pnlFiltr";
            this.pnlFiltr.Size = new System.Drawing.Size(1024, 34);
            this.pnlFiltr.TabIndex = 1;
            // 
            // lblRok
            // 
            lblRok.AutoSize = true;
            lblRok.Location = new System.Drawing.Point(8, 10);
            lblRok.Name = "lblRok";
            lblRok.Text = "Rok:";
            // 
            // nudRok
            // 
            this.nudRok.Location = new System.Drawing.Point(40, 7);
            this.nudRok.Maximum = new decimal(new int[] { 2100, 0, 0, 0 });
            this.nudRok.Minimum = new decimal(new int[] { 2000, 0, 0, 0 });
            this.nudRok.Name = "nudRok";
            this.nudRok.Size = new System.Drawing.Size(60, 20);
            this.nudRok.TabIndex = 0;
            this.nudRok.Value = new decimal(new int[] { 2000, 0, 0, 0 });
            this.nudRok.ValueChanged += new System.EventHandler(this.nudRok_ValueChanged);
            // 
            // lblNazwisko
            // 
            lblNazwisko.AutoSize = true;
            lblNazwisko.Location = new System.Drawing.Point(112, 10);
            lblNazwisko.Name = "lblNazwisko";
            lblNazwisko.Text = "Nazwisko:";
            // 
            // tbNazwisko
            // 
            this.tbNazwisko.Location = new System.Drawing.Point(172, 7);
            this.tbNazwisko.Name = "tbNazwisko";
            this.tbNazwisko.Size = new System.Drawing.Size(120, 20);
            this.tbNazwisko.TabIndex = 1;
            this.tbNazwisko.TextChanged += new System.EventHandler(this.filtr_TextChanged);
            // 
            // lblFirma
            // 
            lblFirma.AutoSize = true;
            lblFirma.Location = new System.Drawing.Point(302, 10);
            lblFirma.Name = "lblFirma";
            lblFirma.Text = "Firma:";
            // 
            // tbFirma
            // 
            this.tbFirma.Location = new System.Drawing.Point(344, 7);
            this.tbFirma.Name = "tbFirma";
            this.tbFirma.Size = new System.Drawing.Size(120, 20);
            this.tbFirma.TabIndex = 2;
            this.tbFirma.TextChanged += new System.EventHandler(this.filtr_TextChanged);
            // 
            // dtpWaznosc
            // 
            this.dtpWaznosc.Checked = false;
            this.dtpWaznosc.CustomFormat = "MM.yyyy";
            this.dtpWaznosc.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtpWaznosc.Location = new System.Drawing.Point(474, 7);
            this.dtpWaznosc.Name = "dtpWaznosc";
            this.dtpWaznosc.ShowCheckBox = true;
            this.dtpWaznosc.Size = new System.Drawing.Size(100, 20);
            this.dtpWaznosc.TabIndex = 3;
            this.dtpWaznosc.ValueChanged += new System.EventHandler(this.filtr_TextChanged);
            this.dtpWaznosc.MouseUp += new System.Windows.Forms.MouseEventHandler(this.filtr_TextChanged);
            // 
            // lblRodzaj
            // 
            lblRodzaj.AutoSize = true;
            lblRodzaj.Location = new System.Drawing.Point(584, 10);
            lblRodzaj.Name = "lblRodzaj";
            lblRodzaj.Text = "Rodzaj:";
            // 
            // cbRodzaj
            // 
            this.cbRodzaj.Location = new System.Drawing.Point(632, 7);
            this.cbRodzaj.Name = "cbRodzaj";
            this.cbRodzaj.Size = new System.Drawing.Size(160, 21);
            this.cbRodzaj.TabIndex = 4;
            this.cbRodzaj.SelectedIndexChanged += new System.EventHandler(this.filtr_TextChanged);
            // 
            // btnCzysc
            // 
            this.btnCzysc.Location = new System.Drawing.Point(802, 6);
            this.btnCzysc.Name = "btnCzysc";
            this.btnCzysc.Size = new System.Drawing.Size(75, 23);
            this.btnCzysc.TabIndex = 5;
            this.btnCzysc.Text = "&Wyczyść";
            this.btnCzysc.UseVisualStyleBackColor = true;
            this.btnCzysc.Click += new System.EventHandler(this.btnCzysc_Click);
            // 
            // llEdytujKlienta
            // 
            this.llEdytujKlienta.AutoSize = true;
            this.llEdytujKlienta.Location = new System.Drawing.Point(887, 10);
            this.llEdytujKlienta.Name = "llEdytujKlienta";
            this.llEdytujKlienta.TabIndex = 6;
            this.llEdytujKlienta.TabStop = true;
            this.llEdytujKlienta.Text = "Przydziel osobę";
            this.llEdytujKlienta.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.llEdytujKlienta_LinkClicked);
            // 
            // MDIMain
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1024, 700);
            this.Controls.Add(this.pnlFiltr);
            this.Controls.Add(this.menuStrip);
            this.IsMdiContainer = true;
            this.MainMenuStrip = this.menuStrip;
            this.Name = "MDIMain";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "KSzkol";
            this.Load += new System.EventHandler(this.MDIMain_Load);
            this.menuStrip.ResumeLayout(false);
            this.menuStrip.PerformLayout();
            this.pnlFiltr.ResumeLayout(false);
            this.pnlFiltr.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudRok)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.MenuStrip menuStrip;
        private System.Windows.Forms.ToolStripMenuItem narzedziaToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem rodzajSzkoleniaToolStripMenuItem;
        private System.Windows.Forms.Panel pnlFiltr;
        private System.Windows.Forms.NumericUpDown nudRok;
        private System.Windows.Forms.TextBox tbNazwisko;
        private System.Windows.Forms.TextBox tbFirma;
        private System.Windows.Forms.DateTimePicker dtpWaznosc;
        private System.Windows.Forms.RibbonComboBox cbRodzaj;
        private System.Windows.Forms.Button btnCzysc;
        private System.Windows.Forms.LinkLabel llEdytujKlienta;
    }
}
