namespace KSzkol
{
    partial class DodajTypSzkoleniaForm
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
            System.Windows.Forms.Label nazwaLabel;
            System.Windows.Forms.Label label1;
            System.Windows.Forms.Label lblTyp;
            System.Windows.Forms.Label label3;
            System.Windows.Forms.Label label4;
            System.Windows.Forms.Label label5;
            System.Windows.Forms.Label nazwaLabel1;
            this.usunBtn = new System.Windows.Forms.Button();
            this.edytujBtn = new System.Windows.Forms.Button();
            this.dodajBtn = new System.Windows.Forms.Button();
            this.zastosujBtn = new System.Windows.Forms.Button();
            this.anulujBtn = new System.Windows.Forms.Button();
            this.typSzkoleniaDataGridView = new System.Windows.Forms.DataGridView();
            this.nazwa = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dni = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.lat = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.nazwaTextBox = new System.Windows.Forms.TextBox();
            this.opisTextBox = new System.Windows.Forms.TextBox();
            this.typNumeruCB = new System.Windows.Forms.ComboBox();
            this.btnTyp = new System.Windows.Forms.Button();
            this.dniNUD = new System.Windows.Forms.NumericUpDown();
            this.latNUD = new System.Windows.Forms.NumericUpDown();
            this.button1 = new System.Windows.Forms.Button();
            this.typNumeracjiOsobCB = new System.Windows.Forms.ComboBox();
            this.cbSwiadectwo1 = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.cbCountries = new System.Windows.Forms.ComboBox();
            nazwaLabel = new System.Windows.Forms.Label();
            label1 = new System.Windows.Forms.Label();
            lblTyp = new System.Windows.Forms.Label();
            label3 = new System.Windows.Forms.Label();
            label4 = new System.Windows.Forms.Label();
            label5 = new System.Windows.Forms.Label();
            nazwaLabel1 = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.typSzkoleniaDataGridView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dniNUD)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.latNUD)).BeginInit();
            this.SuspendLayout();
            // 
            // nazwaLabel
            // 
            nazwaLabel.AutoSize = true;
            nazwaLabel.Location = new System.Drawing.Point(12, 66);
            nazwaLabel.Name = "nazwaLabel";
            nazwaLabel.Size = new System.Drawing.Size(113, 13);
            nazwaLabel.TabIndex = 7;
            nazwaLabel.Text = "Nazwa typu szkolenia:";
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.Location = new System.Drawing.Point(12, 106);
            label1.Name = "label1";
            label1.Size = new System.Drawing.Size(90, 13);
            label1.TabIndex = 9;
            label1.Text = "Nazwa szkolenia:";
            // 
            // lblTyp
            // 
            lblTyp.AutoSize = true;
            lblTyp.Location = new System.Drawing.Point(12, 9);
            lblTyp.Name = "lblTyp";
            lblTyp.Size = new System.Drawing.Size(123, 13);
            lblTyp.TabIndex = 0;
            lblTyp.Text = "&Typ numeracji szkolenia:";
            // 
            // label3
            // 
            label3.AutoSize = true;
            label3.Location = new System.Drawing.Point(360, 9);
            label3.Name = "label3";
            label3.Size = new System.Drawing.Size(104, 13);
            label3.TabIndex = 3;
            label3.Text = "&Minimalna liczba dni:";
            // 
            // label4
            // 
            label4.AutoSize = true;
            label4.Location = new System.Drawing.Point(490, 9);
            label4.Name = "label4";
            label4.Size = new System.Drawing.Size(132, 13);
            label4.TabIndex = 5;
            label4.Text = "&Okres ważności szkolenia:";
            // 
            // label5
            // 
            label5.AutoSize = true;
            label5.Location = new System.Drawing.Point(176, 9);
            label5.Name = "label5";
            label5.Size = new System.Drawing.Size(146, 13);
            label5.TabIndex = 0;
            label5.Text = "&Domyślny typ numeracji osób:";
            // 
            // nazwaLabel1
            // 
            nazwaLabel1.AutoSize = true;
            nazwaLabel1.Location = new System.Drawing.Point(17, 148);
            nazwaLabel1.Name = "nazwaLabel1";
            nazwaLabel1.Size = new System.Drawing.Size(91, 13);
            nazwaLabel1.TabIndex = 20;
            nazwaLabel1.Text = "Wzór świadectwa";
            // 
            // usunBtn
            // 
            this.usunBtn.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.usunBtn.Image = global::KSzkol.Properties.Resources.del;
            this.usunBtn.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.usunBtn.Location = new System.Drawing.Point(390, 213);
            this.usunBtn.Name = "usunBtn";
            this.usunBtn.Size = new System.Drawing.Size(149, 23);
            this.usunBtn.TabIndex = 16;
            this.usunBtn.Text = "Usuń";
            this.usunBtn.UseVisualStyleBackColor = true;
            this.usunBtn.Click += new System.EventHandler(this.usunBtn_Click);
            // 
            // edytujBtn
            // 
            this.edytujBtn.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.edytujBtn.Image = global::KSzkol.Properties.Resources.edit;
            this.edytujBtn.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.edytujBtn.Location = new System.Drawing.Point(199, 213);
            this.edytujBtn.Name = "edytujBtn";
            this.edytujBtn.Size = new System.Drawing.Size(149, 23);
            this.edytujBtn.TabIndex = 15;
            this.edytujBtn.Text = "Popraw";
            this.edytujBtn.UseVisualStyleBackColor = true;
            this.edytujBtn.Click += new System.EventHandler(this.edytujBtn_Click);
            // 
            // dodajBtn
            // 
            this.dodajBtn.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.dodajBtn.Image = global::KSzkol.Properties.Resources.add;
            this.dodajBtn.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.dodajBtn.Location = new System.Drawing.Point(12, 213);
            this.dodajBtn.Name = "dodajBtn";
            this.dodajBtn.Size = new System.Drawing.Size(149, 23);
            this.dodajBtn.TabIndex = 14;
            this.dodajBtn.Text = "Dodaj";
            this.dodajBtn.UseVisualStyleBackColor = true;
            this.dodajBtn.Click += new System.EventHandler(this.dodajBtn_Click);
            // 
            // zastosujBtn
            // 
            this.zastosujBtn.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.zastosujBtn.Location = new System.Drawing.Point(462, 405);
            this.zastosujBtn.Name = "zastosujBtn";
            this.zastosujBtn.Size = new System.Drawing.Size(75, 23);
            this.zastosujBtn.TabIndex = 18;
            this.zastosujBtn.Text = "&OK";
            this.zastosujBtn.UseVisualStyleBackColor = true;
            this.zastosujBtn.Click += new System.EventHandler(this.zastosujBtn_Click);
            // 
            // anulujBtn
            // 
            this.anulujBtn.ImageAlign = System.Drawing.ContentAlignment.BottomLeft;
            this.anulujBtn.Location = new System.Drawing.Point(543, 405);
            this.anulujBtn.Name = "anulujBtn";
            this.anulujBtn.Size = new System.Drawing.Size(75, 23);
            this.anulujBtn.TabIndex = 12;
            this.anulujBtn.Text = "&Anuluj";
            this.anulujBtn.UseVisualStyleBackColor = true;
            this.anulujBtn.Click += new System.EventHandler(this.anulujBtn_Click);
            // 
            // typSzkoleniaDataGridView
            // 
            this.typSzkoleniaDataGridView.AllowUserToAddRows = false;
            this.typSzkoleniaDataGridView.AllowUserToDeleteRows = false;
            this.typSzkoleniaDataGridView.AllowUserToResizeColumns = false;
            this.typSzkoleniaDataGridView.AllowUserToResizeRows = false;
            this.typSzkoleniaDataGridView.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.typSzkoleniaDataGridView.BackgroundColor = System.Drawing.Color.Gainsboro;
            this.typSzkoleniaDataGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.typSzkoleniaDataGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.nazwa,
            this.dni,
            this.lat});
            this.typSzkoleniaDataGridView.Location = new System.Drawing.Point(12, 242);
            this.typSzkoleniaDataGridView.Name = "typSzkoleniaDataGridView";
            this.typSzkoleniaDataGridView.ReadOnly = true;
            this.typSzkoleniaDataGridView.RowHeadersVisible = false;
            this.typSzkoleniaDataGridView.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.typSzkoleniaDataGridView.Size = new System.Drawing.Size(606, 157);
            this.typSzkoleniaDataGridView.TabIndex = 17;
            this.typSzkoleniaDataGridView.SelectionChanged += new System.EventHandler(this.typSzkoleniaDataGridView_SelectionChanged);
            // 
            // nazwa
            // 
            this.nazwa.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.nazwa.DataPropertyName = "Nazwa";
            this.nazwa.FillWeight = 284.7716F;
            this.nazwa.HeaderText = "Nazwa";
            this.nazwa.MinimumWidth = 200;
            this.nazwa.Name = "nazwa";
            this.nazwa.ReadOnly = true;
            this.nazwa.Width = 400;
            // 
            // dni
            // 
            this.dni.DataPropertyName = "Dni";
            this.dni.FillWeight = 7.614212F;
            this.dni.HeaderText = "Dni";
            this.dni.Name = "dni";
            this.dni.ReadOnly = true;
            // 
            // lat
            // 
            this.lat.DataPropertyName = "Lat";
            this.lat.FillWeight = 7.614212F;
            this.lat.HeaderText = "Lat";
            this.lat.Name = "lat";
            this.lat.ReadOnly = true;
            // 
            // nazwaTextBox
            // 
            this.nazwaTextBox.Location = new System.Drawing.Point(12, 82);
            this.nazwaTextBox.MaxLength = 255;
            this.nazwaTextBox.Name = "nazwaTextBox";
            this.nazwaTextBox.Size = new System.Drawing.Size(606, 20);
            this.nazwaTextBox.TabIndex = 8;
            // 
            // opisTextBox
            // 
            this.opisTextBox.Location = new System.Drawing.Point(12, 122);
            this.opisTextBox.MaxLength = 255;
            this.opisTextBox.Name = "opisTextBox";
            this.opisTextBox.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.opisTextBox.Size = new System.Drawing.Size(606, 20);
            this.opisTextBox.TabIndex = 10;
            // 
            // typNumeruCB
            // 
            this.typNumeruCB.DisplayMember = "TypID";
            this.typNumeruCB.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.typNumeruCB.FormattingEnabled = true;
            this.typNumeruCB.Location = new System.Drawing.Point(12, 24);
            this.typNumeruCB.Name = "typNumeruCB";
            this.typNumeruCB.Size = new System.Drawing.Size(94, 21);
            this.typNumeruCB.TabIndex = 1;
            this.typNumeruCB.ValueMember = "TypID";
            // 
            // btnTyp
            // 
            this.btnTyp.Location = new System.Drawing.Point(112, 24);
            this.btnTyp.Name = "btnTyp";
            this.btnTyp.Size = new System.Drawing.Size(22, 23);
            this.btnTyp.TabIndex = 2;
            this.btnTyp.Text = "&+";
            this.btnTyp.UseVisualStyleBackColor = true;
            this.btnTyp.Click += new System.EventHandler(this.btnTyp_Click);
            // 
            // dniNUD
            // 
            this.dniNUD.Location = new System.Drawing.Point(360, 24);
            this.dniNUD.Name = "dniNUD";
            this.dniNUD.Size = new System.Drawing.Size(82, 20);
            this.dniNUD.TabIndex = 4;
            this.dniNUD.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.dniNUD.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // latNUD
            // 
            this.latNUD.Location = new System.Drawing.Point(490, 24);
            this.latNUD.Name = "latNUD";
            this.latNUD.Size = new System.Drawing.Size(82, 20);
            this.latNUD.TabIndex = 6;
            this.latNUD.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.latNUD.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(276, 24);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(22, 23);
            this.button1.TabIndex = 2;
            this.button1.Text = "&+";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.btnTyp_Click);
            // 
            // typNumeracjiOsobCB
            // 
            this.typNumeracjiOsobCB.DisplayMember = "TypID";
            this.typNumeracjiOsobCB.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.typNumeracjiOsobCB.FormattingEnabled = true;
            this.typNumeracjiOsobCB.Location = new System.Drawing.Point(176, 24);
            this.typNumeracjiOsobCB.Name = "typNumeracjiOsobCB";
            this.typNumeracjiOsobCB.Size = new System.Drawing.Size(94, 21);
            this.typNumeracjiOsobCB.TabIndex = 1;
            this.typNumeracjiOsobCB.ValueMember = "TypID";
            // 
            // cbSwiadectwo1
            // 
            this.cbSwiadectwo1.DisplayMember = "SwiadectwoID";
            this.cbSwiadectwo1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbSwiadectwo1.FormattingEnabled = true;
            this.cbSwiadectwo1.Location = new System.Drawing.Point(16, 168);
            this.cbSwiadectwo1.Name = "cbSwiadectwo1";
            this.cbSwiadectwo1.Size = new System.Drawing.Size(606, 21);
            this.cbSwiadectwo1.TabIndex = 22;
            this.cbSwiadectwo1.ValueMember = "SwiadectwoID";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(324, 58);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(96, 13);
            this.label2.TabIndex = 23;
            this.label2.Text = "Język świadectwa:";
            // 
            // cbCountries
            // 
            this.cbCountries.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbCountries.FormattingEnabled = true;
            this.cbCountries.Location = new System.Drawing.Point(426, 55);
            this.cbCountries.Name = "cbCountries";
            this.cbCountries.Size = new System.Drawing.Size(192, 21);
            this.cbCountries.TabIndex = 24;
            // 
            // DodajTypSzkoleniaForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.WhiteSmoke;
            this.ClientSize = new System.Drawing.Size(636, 438);
            this.ControlBox = false;
            this.Controls.Add(this.cbCountries);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.cbSwiadectwo1);
            this.Controls.Add(nazwaLabel1);
            this.Controls.Add(this.dniNUD);
            this.Controls.Add(this.latNUD);
            this.Controls.Add(label3);
            this.Controls.Add(label4);
            this.Controls.Add(this.typNumeracjiOsobCB);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.typNumeruCB);
            this.Controls.Add(label5);
            this.Controls.Add(this.btnTyp);
            this.Controls.Add(lblTyp);
            this.Controls.Add(this.opisTextBox);
            this.Controls.Add(this.nazwaTextBox);
            this.Controls.Add(this.usunBtn);
            this.Controls.Add(this.edytujBtn);
            this.Controls.Add(this.dodajBtn);
            this.Controls.Add(label1);
            this.Controls.Add(nazwaLabel);
            this.Controls.Add(this.zastosujBtn);
            this.Controls.Add(this.anulujBtn);
            this.Controls.Add(this.typSzkoleniaDataGridView);
            this.Name = "DodajTypSzkoleniaForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Rodzaje szkoleń";
            this.Load += new System.EventHandler(this.DodajTypSzkoleniaForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.typSzkoleniaDataGridView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dniNUD)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.latNUD)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Button usunBtn;
        private System.Windows.Forms.Button edytujBtn;
        private System.Windows.Forms.Button dodajBtn;
        private System.Windows.Forms.Button zastosujBtn;
        private System.Windows.Forms.Button anulujBtn;
        private System.Windows.Forms.DataGridView typSzkoleniaDataGridView;
        private System.Windows.Forms.TextBox nazwaTextBox;
        private System.Windows.Forms.TextBox opisTextBox;
        private System.Windows.Forms.ComboBox typNumeruCB;
        private System.Windows.Forms.Button btnTyp;
        private System.Windows.Forms.NumericUpDown dniNUD;
        private System.Windows.Forms.NumericUpDown latNUD;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.ComboBox typNumeracjiOsobCB;
        private System.Windows.Forms.ComboBox cbSwiadectwo1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.ComboBox cbCountries;
        private System.Windows.Forms.DataGridViewTextBoxColumn nazwa;
        private System.Windows.Forms.DataGridViewTextBoxColumn dni;
        private System.Windows.Forms.DataGridViewTextBoxColumn lat;
    }
}
