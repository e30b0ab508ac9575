namespace Bridenia.FW.AsynTaskWin.View
{
    partial class frmTaskProgressWindow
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmTaskProgressWindow));
            this.tpWindow = new TaskProgressWindow();
            this.SuspendLayout();
            // 
            // tpWindow
            // 
            this.tpWindow.BackColor = System.Drawing.Color.DodgerBlue;
            this.tpWindow.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tpWindow.Id = null;
            this.tpWindow.Location = new System.Drawing.Point(0, 0);
            this.tpWindow.Name = "tpWindow";
            this.tpWindow.Size = new System.Drawing.Size(424, 292);
            this.tpWindow.TabIndex = 0;
            // 
            // frmTaskProgressWindow
            // 
            this.ClientSize = new System.Drawing.Size(424, 292);
            this.Controls.Add(this.tpWindow);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "frmTaskProgressWindow";
            this.Text = "Progreso de ejecución";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmTaskProgressWindow_FormClosing);
            this.ResumeLayout(false);
        }
    }
}
