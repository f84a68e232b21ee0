namespace LORBEVIO
{
    partial class ErrorForm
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
            System.Windows.Forms.Label lblSql;
            System.Windows.Forms.Label lblBlad;
            this.txtSql = new System.Windows.Forms.TextBox();
            this.txtBlad = new System.Windows.Forms.TextBox();
            this.btnPonow = new System.Windows.Forms.Button();
            this.btnPrzerwij = new System.Windows.Forms.Button();
            lblSql = new System.Windows.Forms.Label();
            lblBlad = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // lblSql
            // 
            lblSql.AutoSize = true;
            lblSql.Location = new System.Drawing.Point(12, 9);
            lblSql.Name = "lblSql";
            lblSql.Text = "Polecenie SQL:";
            // 
            // txtSql
            // 
            this.txtSql.Location = new System.Drawing.Point(12, 25);
            this.txtSql.Multiline = true;
            this.txtSql.Name = "txtSql";
            this.txtSql.ReadOnly = true;
            this.txtSql.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.txtSql.Size = new System.Drawing.Size(560, 110);
            this.txtSql.TabIndex = 0;
            // 
            // lblBlad
            // 
            lblBlad.AutoSize = true;
            lblBlad.Location = new System.Drawing.Point(12, 143);
            lblBlad.Name = "lblBlad";
            lblBlad.Text = "Błąd:";
            // 
            // txtBlad
            // 
            this.txtBlad.Location = new System.Drawing.Point(12, 159);
            this.txtBlad.Multiline = true;
            this.txtBlad.Name = "txtBlad";
            this.txtBlad.ReadOnly = true;
            this.txtBlad.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.txtBlad.Size = new System.Drawing.Size(560, 150);
            this.txtBlad.TabIndex = 1;
            // 
            // btnPonow
            // 
            this.btnPonow.DialogResult = System.Windows.Forms.DialogResult.Retry;
            this.btnPonow.Location = new System.Drawing.Point(416, 320);
            this.btnPonow.Name = "btnPonow";
            this.btnPonow.Size = new System.Drawing.Size(75, 23);
            this.btnPonow.TabIndex = 2;
            this.btnPonow.Text = "&Ponów";
            this.btnPonow.UseVisualStyleBackColor = true;
            this.btnPonow.Click += new System.EventHandler(this.wybor_Click);
            // 
            // btnPrzerwij
            // 
            this.btnPrzerwij.DialogResult = System.Windows.Forms.DialogResult.Abort;
            this.btnPrzerwij.Location = new System.Drawing.Point(497, 320);
            this.btnPrzerwij.Name = "btnPrzerwij";
            this.btnPrzerwij.Size = new System.Drawing.Size(75, 23);
            this.btnPrzerwij.TabIndex = 3;
            this.btnPrzerwij.Text = "P&rzerwij";
            this.btnPrzerwij.UseVisualStyleBackColor = true;
            this.btnPrzerwij.Click += new System.EventHandler(this.wybor_Click);
            // 
            // ErrorForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(584, 355);
            this.ControlBox = false;
            this.Controls.Add(lblSql);
            this.Controls.Add(this.txtSql);
            this.Controls.Add(lblBlad);
            this.Controls.Add(this.txtBlad);
            this.Controls.Add(this.btnPonow);
            this.Controls.Add(this.btnPrzerwij);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "ErrorForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.TopMost = true;
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.TextBox txtSql;
        private System.Windows.Forms.TextBox txtBlad;
        private System.Windows.Forms.Button btnPonow;
        private System.Windows.Forms.Button btnPrzerwij;
    }
}
