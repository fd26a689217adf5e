namespace TouchzoneManageTool
{
    partial class FormConfirmBk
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

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormConfirmBk));
            this.label1 = new System.Windows.Forms.Label();
            this.btnBackupSystem = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.lblSizeFile = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // btnBackupSystem
            // 
            this.btnBackupSystem.Cursor = System.Windows.Forms.Cursors.Hand;
            resources.ApplyResources(this.btnBackupSystem, "btnBackupSystem");
            this.btnBackupSystem.Name = "btnBackupSystem";
            this.btnBackupSystem.UseVisualStyleBackColor = true;
            this.btnBackupSystem.Click += new System.EventHandler(this.btnBackupSystem_Click);
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.ForeColor = System.Drawing.Color.Red;
            this.label2.Name = "label2";
            // 
            // lblSizeFile
            // 
            this.lblSizeFile.BackColor = System.Drawing.Color.WhiteSmoke;
            resources.ApplyResources(this.lblSizeFile, "lblSizeFile");
            this.lblSizeFile.Name = "lblSizeFile";
            // 
            // FormConfirmBk
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ControlBox = false;
            this.Controls.Add(this.label2);
            this.Controls.Add(this.lblSizeFile);
            this.Controls.Add(this.btnBackupSystem);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormConfirmBk";
            this.ShowIcon = false;
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button btnBackupSystem;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label lblSizeFile;
    }
}
