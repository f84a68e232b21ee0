namespace KSzkol
{
    partial class SDIHistoriaKli
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
            aForm = null;
        }

        private void InitializeComponent()
        {
            this.dgvKlienci = new System.Windows.Forms.DataGridView();
            ((System.ComponentModel.ISupportInitialize)(this.dgvKlienci)).BeginInit();
            this.SuspendLayout();
            // 
            // dgvKlienci
            // 
            this.dgvKlienci.AllowUserToAddRows = false;
            this.dgvKlienci.AllowUserToDeleteRows = false;
            this.dgvKlienci.AllowUserToResizeRows = false;
            this.dgvKlienci.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dgvKlienci.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvKlienci.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvKlienci.Location = new System.Drawing.Point(0, 0);
            this.dgvKlienci.Name = "dgvKlienci";
            this.dgvKlienci.ReadOnly = true;
            this.dgvKlienci.RowHeadersVisible = false;
            this.dgvKlienci.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvKlienci.Size = new System.Drawing.Size(1028, 441);
            this.dgvKlienci.TabIndex = 16;
            this.dgvKlienci.DoubleClick += new System.EventHandler(this.dgvKlienci_DoubleClick);
            // 
            // SDIHistoriaKli
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1028, 441);
            this.ControlBox = false;
            this.Controls.Add(this.dgvKlienci);
            this.Name = "SDIHistoriaKli";
            this.Text = "Szkolenia";
            this.Load += new System.EventHandler(this.SDIHistoriaKli_Load);
            ((System.ComponentModel.ISupportInitialize)(this.dgvKlienci)).EndInit();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.DataGridView dgvKlienci;
    }
}
