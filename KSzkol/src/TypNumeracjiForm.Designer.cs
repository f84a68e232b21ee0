namespace KSzkol
{
    partial class TypNumeracjiForm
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
            System.Windows.Forms.Label lblNazwa;
            System.Windows.Forms.Label lblRodzaj;
            this.tbNazwa = new System.Windows.Forms.TextBox();
            this.tbRodzaj = new System.Windows.Forms.TextBox();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnAnuluj = new System.Windows.Forms.Button();
            lblNazwa = new System.Windows.Forms.Label();
            lblRodzaj = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // lblNazwa
            // 
            lblNazwa.AutoSize = true;
            lblNazwa.Location = new System.Drawing.Point(12, 15);
            lblNazwa.Name = "lblNazwa";
            lblNazwa.Text = "&Nazwa:";
            // 
            // tbNazwa
            // 
            this.tbNazwa.Location = new System.Drawing.Point(70, 12);
            this.tbNazwa.MaxLength = 50;
            this.tbNazwa.Name = "tbNazwa";
            this.tbNazwa.Size = new System.Drawing.Size(200, 20);
            this.tbNazwa.TabIndex = 0;
            // 
            // lblRodzaj
            // 
            lblRodzaj.AutoSize = true;
            lblRodzaj.Location = new System.Drawing.Point(12, 41);
            lblRodzaj.Name = "lblRodzaj";
            lblRodzaj.Text = "&Rodzaj:";
            // 
            // tbRodzaj
            // 
            this.tbRodzaj.Location = new System.Drawing.Point(70, 38);
            this.tbRodzaj.MaxLength = 50;
            this.tbRodzaj.Name = "tbRodzaj";
            this.tbRodzaj.Size = new System.Drawing.Size(200, 20);
            this.tbRodzaj.TabIndex = 1;
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(114, 72);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 2;
            this.btnOK.Text = "&OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnAnuluj
            // 
            this.btnAnuluj.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnAnuluj.Location = new System.Drawing.Point(195, 72);
            this.btnAnuluj.Name = "btnAnuluj";
            this.btnAnuluj.Size = new System.Drawing.Size(75, 23);
            this.btnAnuluj.TabIndex = 3;
            this.btnAnuluj.Text = "&Anuluj";
            this.btnAnuluj.UseVisualStyleBackColor = true;
            // 
            // TypNumeracjiForm
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnAnuluj;
            this.ClientSize = new System.Drawing.Size(284, 107);
            this.Controls.Add(lblNazwa);
            this.Controls.Add(this.tbNazwa);
            this.Controls.Add(lblRodzaj);
            this.Controls.Add(this.tbRodzaj);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnAnuluj);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "TypNumeracjiForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Typ numeracji";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.TextBox tbNazwa;
        private System.Windows.Forms.TextBox tbRodzaj;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnAnuluj;
    }
}
