namespace Bridenia.FW.AsynTaskWin.View
{
    partial class TaskProgressWindow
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

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.pnlTaskTitle = new System.Windows.Forms.Panel();
            this.pnlTask = new System.Windows.Forms.Panel();
            this.cmbTaskTime = new System.Windows.Forms.ComboBox();
            this.lblTaskTimeStart = new System.Windows.Forms.Label();
            this.lblTaskTime = new System.Windows.Forms.Label();
            this.lblTaskPercentage = new System.Windows.Forms.Label();
            this.prgTask = new System.Windows.Forms.ProgressBar();
            this.lblTaskNumberOfTotal = new System.Windows.Forms.Label();
            this.lblTaskItemName = new System.Windows.Forms.Label();
            this.lblTaskName = new System.Windows.Forms.Label();
            this.pnlSpace = new System.Windows.Forms.Panel();
            this.pnlButtons = new System.Windows.Forms.Panel();
            this.btnClose = new System.Windows.Forms.Button();
            this.btnPause = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnStart = new System.Windows.Forms.Button();
            this.pnlSubTaskTitle = new System.Windows.Forms.Panel();
            this.pnlSubTask = new System.Windows.Forms.Panel();
            this.cmbSubTaskTime = new System.Windows.Forms.ComboBox();
            this.lblSubTaskTimeStart = new System.Windows.Forms.Label();
            this.lblSubTaskTime = new System.Windows.Forms.Label();
            this.prgSubTask = new System.Windows.Forms.ProgressBar();
            this.lblSubTaskItemName = new System.Windows.Forms.Label();
            this.lblSubTaskPercentage = new System.Windows.Forms.Label();
            this.lblSubTaskNumberOfTotal = new System.Windows.Forms.Label();
            this.lblSubTaskName = new System.Windows.Forms.Label();
            this.pnlTaskTitle.SuspendLayout();
            this.pnlTask.SuspendLayout();
            this.pnlButtons.SuspendLayout();
            this.pnlSubTaskTitle.SuspendLayout();
            this.pnlSubTask.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlTaskTitle
            // 
            this.pnlTaskTitle.BackColor = System.Drawing.Color.LightBlue;
            this.pnlTaskTitle.Controls.Add(this.pnlTask);
            this.pnlTaskTitle.Controls.Add(this.lblTaskName);
            this.pnlTaskTitle.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlTaskTitle.Location = new System.Drawing.Point(0, 0);
            this.pnlTaskTitle.Name = "pnlTaskTitle";
            this.pnlTaskTitle.Size = new System.Drawing.Size(420, 110);
            this.pnlTaskTitle.TabIndex = 26;
            // 
            // pnlTask
            // 
            this.pnlTask.BackColor = System.Drawing.Color.White;
            this.pnlTask.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnlTask.Controls.Add(this.cmbTaskTime);
            this.pnlTask.Controls.Add(this.lblTaskTimeStart);
            this.pnlTask.Controls.Add(this.lblTaskTime);
            this.pnlTask.Controls.Add(this.lblTaskPercentage);
            this.pnlTask.Controls.Add(this.prgTask);
            this.pnlTask.Controls.Add(this.lblTaskNumberOfTotal);
            this.pnlTask.Controls.Add(this.lblTaskItemName);
            this.pnlTask.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlTask.Location = new System.Drawing.Point(0, 25);
            this.pnlTask.Name = "pnlTask";
            this.pnlTask.Size = new System.Drawing.Size(420, 85);
            this.pnlTask.TabIndex = 32;
            // 
            // cmbTaskTime
            // 
            this.cmbTaskTime.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbTaskTime.DropDownWidth = 185;
            this.cmbTaskTime.FormattingEnabled = true;
            this.cmbTaskTime.Location = new System.Drawing.Point(238, 52);
            this.cmbTaskTime.Name = "cmbTaskTime";
            this.cmbTaskTime.Size = new System.Drawing.Size(100, 21);
            this.cmbTaskTime.TabIndex = 22;
            // 
            // lblTaskTimeStart
            // 
            this.lblTaskTimeStart.AutoSize = true;
            this.lblTaskTimeStart.Location = new System.Drawing.Point(60, 52);
            this.lblTaskTimeStart.Name = "lblTaskTimeStart";
            this.lblTaskTimeStart.Size = new System.Drawing.Size(54, 13);
            this.lblTaskTimeStart.TabIndex = 21;
            this.lblTaskTimeStart.Text = "Start time:";
            // 
            // lblTaskTime
            // 
            this.lblTaskTime.AutoSize = true;
            this.lblTaskTime.Location = new System.Drawing.Point(60, 68);
            this.lblTaskTime.Name = "lblTaskTime";
            this.lblTaskTime.Size = new System.Drawing.Size(104, 13);
            this.lblTaskTime.TabIndex = 20;
            this.lblTaskTime.Text = "Total time:  00:00:00";
            // 
            // lblTaskPercentage
            // 
            this.lblTaskPercentage.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lblTaskPercentage.Location = new System.Drawing.Point(345, 52);
            this.lblTaskPercentage.Name = "lblTaskPercentage";
            this.lblTaskPercentage.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.lblTaskPercentage.Size = new System.Drawing.Size(70, 13);
            this.lblTaskPercentage.TabIndex = 19;
            this.lblTaskPercentage.Text = "100.00%";
            this.lblTaskPercentage.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // prgTask
            // 
            this.prgTask.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.prgTask.Location = new System.Drawing.Point(5, 25);
            this.prgTask.Name = "prgTask";
            this.prgTask.Size = new System.Drawing.Size(405, 23);
            this.prgTask.Style = System.Windows.Forms.ProgressBarStyle.Continuous;
            this.prgTask.TabIndex = 15;
            // 
            // lblTaskNumberOfTotal
            // 
            this.lblTaskNumberOfTotal.AutoSize = true;
            this.lblTaskNumberOfTotal.Location = new System.Drawing.Point(3, 52);
            this.lblTaskNumberOfTotal.Name = "lblTaskNumberOfTotal";
            this.lblTaskNumberOfTotal.Size = new System.Drawing.Size(24, 13);
            this.lblTaskNumberOfTotal.TabIndex = 18;
            this.lblTaskNumberOfTotal.Text = "1/1";
            // 
            // lblTaskItemName
            // 
            this.lblTaskItemName.AutoEllipsis = true;
            this.lblTaskItemName.AutoSize = true;
            this.lblTaskItemName.BackColor = System.Drawing.SystemColors.Control;
            this.lblTaskItemName.Location = new System.Drawing.Point(3, 0);
            this.lblTaskItemName.Name = "lblTaskItemName";
            this.lblTaskItemName.Size = new System.Drawing.Size(82, 13);
            this.lblTaskItemName.TabIndex = 11;
            this.lblTaskItemName.Text = "Task item name";
            // 
            // lblTaskName
            // 
            this.lblTaskName.AutoEllipsis = true;
            this.lblTaskName.AutoSize = true;
            this.lblTaskName.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblTaskName.Location = new System.Drawing.Point(0, 3);
            this.lblTaskName.Margin = new System.Windows.Forms.Padding(3, 10, 3, 10);
            this.lblTaskName.Name = "lblTaskName";
            this.lblTaskName.Size = new System.Drawing.Size(43, 16);
            this.lblTaskName.TabIndex = 9;
            this.lblTaskName.Text = "Task";
            // 
            // pnlSpace
            // 
            this.pnlSpace.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlSpace.Location = new System.Drawing.Point(0, 110);
            this.pnlSpace.Name = "pnlSpace";
            this.pnlSpace.Size = new System.Drawing.Size(420, 10);
            this.pnlSpace.TabIndex = 31;
            // 
            // pnlButtons
            // 
            this.pnlButtons.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.pnlButtons.Controls.Add(this.btnClose);
            this.pnlButtons.Controls.Add(this.btnPause);
            this.pnlButtons.Controls.Add(this.btnCancel);
            this.pnlButtons.Controls.Add(this.btnStart);
            this.pnlButtons.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlButtons.Location = new System.Drawing.Point(0, 241);
            this.pnlButtons.Name = "pnlButtons";
            this.pnlButtons.Size = new System.Drawing.Size(420, 49);
            this.pnlButtons.TabIndex = 33;
            // 
            // btnClose
            // 
            this.btnClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnClose.Location = new System.Drawing.Point(317, 12);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(95, 25);
            this.btnClose.TabIndex = 7;
            this.btnClose.Text = "Cerrar";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // btnPause
            // 
            this.btnPause.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnPause.Enabled = false;
            this.btnPause.Location = new System.Drawing.Point(109, 12);
            this.btnPause.Name = "btnPause";
            this.btnPause.Size = new System.Drawing.Size(95, 25);
            this.btnPause.TabIndex = 13;
            this.btnPause.Text = "Pausa";
            this.btnPause.UseVisualStyleBackColor = true;
            this.btnPause.Click += new System.EventHandler(this.btnPause_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.Enabled = false;
            this.btnCancel.Location = new System.Drawing.Point(213, 12);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(95, 25);
            this.btnCancel.TabIndex = 9;
            this.btnCancel.Text = "Cancelar";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnStart
            // 
            this.btnStart.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnStart.Location = new System.Drawing.Point(5, 12);
            this.btnStart.Name = "btnStart";
            this.btnStart.Size = new System.Drawing.Size(95, 25);
            this.btnStart.TabIndex = 12;
            this.btnStart.Text = "Iniciar";
            this.btnStart.UseVisualStyleBackColor = true;
            this.btnStart.Click += new System.EventHandler(this.btnStart_Click);
            // 
            // pnlSubTaskTitle
            // 
            this.pnlSubTaskTitle.BackColor = System.Drawing.Color.LightBlue;
            this.pnlSubTaskTitle.Controls.Add(this.pnlSubTask);
            this.pnlSubTaskTitle.Controls.Add(this.lblSubTaskName);
            this.pnlSubTaskTitle.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlSubTaskTitle.Location = new System.Drawing.Point(0, 120);
            this.pnlSubTaskTitle.Name = "pnlSubTaskTitle";
            this.pnlSubTaskTitle.Size = new System.Drawing.Size(420, 110);
            this.pnlSubTaskTitle.TabIndex = 34;
            // 
            // pnlSubTask
            // 
            this.pnlSubTask.BackColor = System.Drawing.Color.White;
            this.pnlSubTask.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnlSubTask.Controls.Add(this.cmbSubTaskTime);
            this.pnlSubTask.Controls.Add(this.lblSubTaskTimeStart);
            this.pnlSubTask.Controls.Add(this.lblSubTaskTime);
            this.pnlSubTask.Controls.Add(this.prgSubTask);
            this.pnlSubTask.Controls.Add(this.lblSubTaskItemName);
            this.pnlSubTask.Controls.Add(this.lblSubTaskPercentage);
            this.pnlSubTask.Controls.Add(this.lblSubTaskNumberOfTotal);
            this.pnlSubTask.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlSubTask.Location = new System.Drawing.Point(0, 25);
            this.pnlSubTask.Name = "pnlSubTask";
            this.pnlSubTask.Size = new System.Drawing.Size(420, 85);
            this.pnlSubTask.TabIndex = 33;
            // 
            // cmbSubTaskTime
            // 
            this.cmbSubTaskTime.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbSubTaskTime.DropDownWidth = 185;
            this.cmbSubTaskTime.FormattingEnabled = true;
            this.cmbSubTaskTime.Location = new System.Drawing.Point(238, 52);
            this.cmbSubTaskTime.Name = "cmbSubTaskTime";
            this.cmbSubTaskTime.Size = new System.Drawing.Size(100, 21);
            this.cmbSubTaskTime.TabIndex = 23;
            // 
            // lblSubTaskTimeStart
            // 
            this.lblSubTaskTimeStart.AutoSize = true;
            this.lblSubTaskTimeStart.Location = new System.Drawing.Point(60, 52);
            this.lblSubTaskTimeStart.Name = "lblSubTaskTimeStart";
            this.lblSubTaskTimeStart.Size = new System.Drawing.Size(54, 13);
            this.lblSubTaskTimeStart.TabIndex = 22;
            this.lblSubTaskTimeStart.Text = "Start time:";
            // 
            // lblSubTaskTime
            // 
            this.lblSubTaskTime.AutoSize = true;
            this.lblSubTaskTime.Location = new System.Drawing.Point(60, 68);
            this.lblSubTaskTime.Name = "lblSubTaskTime";
            this.lblSubTaskTime.Size = new System.Drawing.Size(101, 13);
            this.lblSubTaskTime.TabIndex = 21;
            this.lblSubTaskTime.Text = "Total time: 00:00:00";
            // 
            // prgSubTask
            // 
            this.prgSubTask.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.prgSubTask.Location = new System.Drawing.Point(5, 25);
            this.prgSubTask.Name = "prgSubTask";
            this.prgSubTask.Size = new System.Drawing.Size(405, 23);
            this.prgSubTask.TabIndex = 14;
            // 
            // lblSubTaskItemName
            // 
            this.lblSubTaskItemName.AutoEllipsis = true;
            this.lblSubTaskItemName.AutoSize = true;
            this.lblSubTaskItemName.Location = new System.Drawing.Point(3, 0);
            this.lblSubTaskItemName.Name = "lblSubTaskItemName";
            this.lblSubTaskItemName.Size = new System.Drawing.Size(101, 13);
            this.lblSubTaskItemName.TabIndex = 10;
            this.lblSubTaskItemName.Text = "SubTask item name";
            // 
            // lblSubTaskPercentage
            // 
            this.lblSubTaskPercentage.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lblSubTaskPercentage.Location = new System.Drawing.Point(345, 52);
            this.lblSubTaskPercentage.Name = "lblSubTaskPercentage";
            this.lblSubTaskPercentage.Size = new System.Drawing.Size(70, 13);
            this.lblSubTaskPercentage.TabIndex = 20;
            this.lblSubTaskPercentage.Text = "100.00%";
            this.lblSubTaskPercentage.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // lblSubTaskNumberOfTotal
            // 
            this.lblSubTaskNumberOfTotal.AutoSize = true;
            this.lblSubTaskNumberOfTotal.Location = new System.Drawing.Point(3, 52);
            this.lblSubTaskNumberOfTotal.Name = "lblSubTaskNumberOfTotal";
            this.lblSubTaskNumberOfTotal.Size = new System.Drawing.Size(24, 13);
            this.lblSubTaskNumberOfTotal.TabIndex = 17;
            this.lblSubTaskNumberOfTotal.Text = "1/1";
            // 
            // lblSubTaskName
            // 
            this.lblSubTaskName.AutoEllipsis = true;
            this.lblSubTaskName.AutoSize = true;
            this.lblSubTaskName.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblSubTaskName.Location = new System.Drawing.Point(0, 3);
            this.lblSubTaskName.Margin = new System.Windows.Forms.Padding(3, 10, 3, 10);
            this.lblSubTaskName.Name = "lblSubTaskName";
            this.lblSubTaskName.Size = new System.Drawing.Size(70, 16);
            this.lblSubTaskName.TabIndex = 10;
            this.lblSubTaskName.Text = "SubTask";
            // 
            // TaskProgressWindow
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.DodgerBlue;
            this.Controls.Add(this.pnlSubTaskTitle);
            this.Controls.Add(this.pnlButtons);
            this.Controls.Add(this.pnlSpace);
            this.Controls.Add(this.pnlTaskTitle);
            this.Name = "TaskProgressWindow";
            this.Size = new System.Drawing.Size(420, 290);
            this.pnlTaskTitle.ResumeLayout(false);
            this.pnlTaskTitle.PerformLayout();
            this.pnlTask.ResumeLayout(false);
            this.pnlTask.PerformLayout();
            this.pnlButtons.ResumeLayout(false);
            this.pnlSubTaskTitle.ResumeLayout(false);
            this.pnlSubTaskTitle.PerformLayout();
            this.pnlSubTask.ResumeLayout(false);
            this.pnlSubTask.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion
        private System.Windows.Forms.Panel pnlTaskTitle;
        private System.Windows.Forms.Label lblTaskName;
        private System.Windows.Forms.Panel pnlSpace;
        private System.Windows.Forms.Panel pnlButtons;
        private System.Windows.Forms.Button btnClose;
        private System.Windows.Forms.Button btnPause;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnStart;
        private System.Windows.Forms.Panel pnlTask;
        private System.Windows.Forms.Label lblTaskTimeStart;
        private System.Windows.Forms.Label lblTaskTime;
        private System.Windows.Forms.Label lblTaskPercentage;
        private System.Windows.Forms.ProgressBar prgTask;
        private System.Windows.Forms.Label lblTaskNumberOfTotal;
        private System.Windows.Forms.Label lblTaskItemName;
        private System.Windows.Forms.Panel pnlSubTaskTitle;
        private System.Windows.Forms.Panel pnlSubTask;
        private System.Windows.Forms.Label lblSubTaskTimeStart;
        private System.Windows.Forms.Label lblSubTaskTime;
        private System.Windows.Forms.ProgressBar prgSubTask;
        private System.Windows.Forms.Label lblSubTaskItemName;
        private System.Windows.Forms.Label lblSubTaskPercentage;
        private System.Windows.Forms.Label lblSubTaskNumberOfTotal;
        private System.Windows.Forms.Label lblSubTaskName;
        private System.Windows.Forms.ComboBox cmbTaskTime;
        private System.Windows.Forms.ComboBox cmbSubTaskTime;
    }
}
