namespace KSzkol
{
    partial class DodajPrzydzialForm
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
            System.Windows.Forms.Label lblNazwisko;
            System.Windows.Forms.Label lblImie;
            System.Windows.Forms.Label lblFirma;
            System.Windows.Forms.Label lblDataUr;
            System.Windows.Forms.Label lblMiejsceUr;
            System.Windows.Forms.Label lblKursantNr;
            System.Windows.Forms.Label lblCena;
            this.lblSzkolenie = new System.Windows.Forms.Label();
            this.tbNazwisko = new System.Windows.Forms.TextBox();
            this.tbImie = new System.Windows.Forms.TextBox();
            this.cbFirma = new System.Windows.Forms.ComboBox();
            this.dtpDataUr = new System.Windows.Forms.DateTimePicker();
            this.tbMiejsceUr = new System.Windows.Forms.TextBox();
            this.tbKursantNr = new System.Windows.Forms.TextBox();
            this.nudCena = new System.Windows.Forms.NumericUpDown();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnAnuluj = new System.Windows.Forms.Button();
            lblNazwisko = new System.Windows.Forms.Label();
            lblImie = new System.Windows.Forms.Label();
            lblFirma = new System.Windows.Forms.Label();
            lblDataUr = new System.Windows.Forms.Label();
            lblMiejsceUr = new System.Windows.Forms.Label();
            lblKursantNr = new System.Windows.Forms.Label();
            lblCena = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.nudCena)).BeginInit();
            this.SuspendLayout();
            // 
            // lblSzkolenie
            // 
            this.lblSzkolenie.AutoSize = true;
            this.lblSzkolenie.Location = new System.Drawing.Point(12, 9);
            this.lblSzkolenie.Name = "lblSzkolenie";
            // 
            // lblNazwisko
            // 
            lblNazwisko.AutoSize = true;
            lblNazwisko.Location = new System.Drawing.Point(12, 38);
            lblNazwisko.Name = "lblNazwisko";
            lblNazwisko.Text = "&Nazwisko:";
            // 
            // tbNazwisko
            // 
            this.tbNazwisko.Location = new System.Drawing.Point(130, 35);
            this.tbNazwisko.MaxLength = 64;
            this.tbNazwisko.Name = "tbNazwisko";
            this.tbNazwisko.Size = new System.Drawing.Size(240, 20);
            this.tbNazwisko.TabIndex = 0;
            // 
            // lblImie
            // 
            lblImie.AutoSize = true;
            lblImie.Location = new System.Drawing.Point(12, 64);
            lblImie.Name = "lblImie";
            lblImie.Text = "&Imię:";
            // 
            // tbImie
            // 
            this.tbImie.Location = new System.Drawing.Point(130, 61);
            this.tbImie.MaxLength = 64;
            this.tbImie.Name = "tbImie";
            this.tbImie.Size = new System.Drawing.Size(240, 20);
            this.tbImie.TabIndex = 1;
            // 
            // lblFirma
            // 
            lblFirma.AutoSize = true;
            lblFirma.Location = new System.Drawing.Point(12, 90);
            lblFirma.Name = "lblFirma";
            lblFirma.Text = "&Firma:";
            // 
            // cbFirma
            // 
            this.cbFirma.Location = new System.Drawing.Point(130, 87);
            this.cbFirma.Name = "cbFirma";
            this.cbFirma.Size = new System.Drawing.Size(240, 21);
            this.cbFirma.TabIndex = 2;
            // 
            // lblDataUr
            // 
            lblDataUr.AutoSize = true;
            lblDataUr.Location = new System.Drawing.Point(12, 117);
            lblDataUr.Name = "lblDataUr";
            lblDataUr.Text = "&Data urodzenia:";
            // 
            // dtpDataUr
            // 
            this.dtpDataUr.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dtpDataUr.Location = new System.Drawing.Point(130, 114);
            this.dtpDataUr.Name = "dtpDataUr";
            this.dtpDataUr.Size = new System.Drawing.Size(120, 20);
            this.dtpDataUr.TabIndex = 3;
            // 
            // lblMiejsceUr
            // 
            lblMiejsceUr.AutoSize = true;
            lblMiejsceUr.Location = new System.Drawing.Point(12, 143);
            lblMiejsceUr.Name = "lblMiejsceUr";
            lblMiejsceUr.Text = "&Miejsce urodzenia:";
            // 
            // tbMiejsceUr
            // 
            this.tbMiejsceUr.Location = new System.Drawing.Point(130, 140);
            this.tbMiejsceUr.MaxLength = 64;
            this.tbMiejsceUr.Name = "tbMiejsceUr";
            this.tbMiejsceUr.Size = new System.Drawing.Size(240, 20);
            this.tbMiejsceUr.TabIndex = 4;
            // 
            // lblKursantNr
            // 
            lblKursantNr.AutoSize = true;
            lblKursantNr.Location = new System.Drawing.Point(12, 169);
            lblKursantNr.Name = "lblKursantNr";
            lblKursantNr.Text = "Nr &uczestnika:";
            // 
            // tbKursantNr
            // 
            this.tbKursantNr.Location = new System.Drawing.Point(130, 166);
            this.tbKursantNr.MaxLength = 15;
            this.tbKursantNr.Name = "tbKursantNr";
            this.tbKursantNr.Size = new System.Drawing.Size(120, 20);
            this.tbKursantNr.TabIndex = 5;
            // 
            // lblCena
            // 
            lblCena.AutoSize = true;
            lblCena.Location = new System.Drawing.Point(12, 195);
            lblCena.Name = "lblCena";
            lblCena.Text = "&Cena:";
            // 
            // nudCena
            // 
            this.nudCena.DecimalPlaces = 2;
            this.nudCena.Location = new System.Drawing.Point(130, 192);
            this.nudCena.Maximum = new decimal(new int[] { 1000000, 0, 0, 0 });
            this.nudCena.Name = "nudCena";
            this.nudCena.Size = new System.Drawing.Size(120, 20);
            this.nudCena.TabIndex = 6;
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(214, 228);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 7;
            this.btnOK.Text = "&OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnAnuluj
            // 
            this.btnAnuluj.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnAnuluj.Location = new System.Drawing.Point(295, 228);
            this.btnAnuluj.Name = "btnAnuluj";
            this.btnAnuluj.Size = new System.Drawing.Size(75, 23);
            this.btnAnuluj.TabIndex = 8;
            this.btnAnuluj.Text = "&Anuluj";
            this.btnAnuluj.UseVisualStyleBackColor = true;
            // 
            // DodajPrzydzialForm
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnAnuluj;
            this.ClientSize = new System.Drawing.Size(384, 263);
            this.Controls.Add(this.lblSzkolenie);
            this.Controls.Add(lblNazwisko);
            this.Controls.Add(this.tbNazwisko);
            this.Controls.Add(lblImie);
            this.Controls.Add(this.tbImie);
            this.Controls.Add(lblFirma);
            this.Controls.Add(this.cbFirma);
            this.Controls.Add(lblDataUr);
            this.Controls.Add(this.dtpDataUr);
            this.Controls.Add(lblMiejsceUr);
            this.Controls.Add(this.tbMiejsceUr);
            this.Controls.Add(lblKursantNr);
            this.Controls.Add(this.tbKursantNr);
            this.Controls.Add(lblCena);
            this.Controls.Add(this.nudCena);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnAnuluj);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DodajPrzydzialForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            ((System.ComponentModel.ISupportInitialize)(this.nudCena)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label lblSzkolenie;
        private System.Windows.Forms.TextBox tbNazwisko;
        private System.Windows.Forms.TextBox tbImie;
        private System.Windows.Forms.ComboBox cbFirma;
        private System.Windows.Forms.DateTimePicker dtpDataUr;
        private System.Windows.Forms.TextBox tbMiejsceUr;
        private System.Windows.Forms.TextBox tbKursantNr;
        private System.Windows.Forms.NumericUpDown nudCena;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnAnuluj;
    }
}
