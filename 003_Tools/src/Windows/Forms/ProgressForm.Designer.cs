namespace Tools.Windows.Forms
{
    partial class ProgressForm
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ProgressForm));
            this.prgPrograss = new System.Windows.Forms.ProgressBar();
            this.lblText = new System.Windows.Forms.Label();
            this.lblCounter = new System.Windows.Forms.Label();
            this.btnStop = new System.Windows.Forms.Button();
            this.txtLog = new System.Windows.Forms.TextBox();
            this.btnLog = new System.Windows.Forms.Button();
            this.picInfinite = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.picInfinite)).BeginInit();
            this.SuspendLayout();
            // 
            // prgPrograss
            // 
            this.prgPrograss.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.prgPrograss.BackColor = System.Drawing.SystemColors.Control;
            this.prgPrograss.ForeColor = System.Drawing.Color.Black;
            this.prgPrograss.Location = new System.Drawing.Point(3, 46);
            this.prgPrograss.Name = "prgPrograss";
            this.prgPrograss.Size = new System.Drawing.Size(345, 23);
            this.prgPrograss.Step = 1;
            this.prgPrograss.Style = System.Windows.Forms.ProgressBarStyle.Continuous;
            this.prgPrograss.TabIndex = 1;
            // 
            // lblText
            // 
            this.lblText.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblText.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lblText.Location = new System.Drawing.Point(5, 7);
            this.lblText.Name = "lblText";
            this.lblText.Size = new System.Drawing.Size(343, 34);
            this.lblText.TabIndex = 2;
            this.lblText.Text = "Inicializácia...";
            // 
            // lblCounter
            // 
            this.lblCounter.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lblCounter.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lblCounter.Location = new System.Drawing.Point(254, 29);
            this.lblCounter.Name = "lblCounter";
            this.lblCounter.Size = new System.Drawing.Size(97, 17);
            this.lblCounter.TabIndex = 3;
            this.lblCounter.Text = "0 / 0";
            this.lblCounter.TextAlign = System.Drawing.ContentAlignment.TopRight;
            this.lblCounter.Visible = false;
            // 
            // btnStop
            // 
            this.btnStop.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.btnStop.Location = new System.Drawing.Point(176, 71);
            this.btnStop.Name = "btnStop";
            this.btnStop.Size = new System.Drawing.Size(66, 23);
            this.btnStop.TabIndex = 4;
            this.btnStop.Text = "Prerušiť";
            this.btnStop.UseVisualStyleBackColor = true;
            this.btnStop.Click += new System.EventHandler(this.btnStop_Click);
            // 
            // txtLog
            // 
            this.txtLog.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtLog.Location = new System.Drawing.Point(3, 96);
            this.txtLog.Multiline = true;
            this.txtLog.Name = "txtLog";
            this.txtLog.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.txtLog.Size = new System.Drawing.Size(345, 0);
            this.txtLog.TabIndex = 5;
            this.txtLog.WordWrap = false;
            // 
            // btnLog
            // 
            this.btnLog.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.btnLog.Location = new System.Drawing.Point(104, 71);
            this.btnLog.Name = "btnLog";
            this.btnLog.Size = new System.Drawing.Size(66, 23);
            this.btnLog.TabIndex = 6;
            this.btnLog.Text = "Viac >>";
            this.btnLog.UseVisualStyleBackColor = true;
            this.btnLog.Click += new System.EventHandler(this.btnLog_Click);
            // 
            // picInfinite
            // 
            this.picInfinite.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.picInfinite.Location = new System.Drawing.Point(3, 46);
            this.picInfinite.Name = "picInfinite";
            this.picInfinite.Size = new System.Drawing.Size(345, 23);
            this.picInfinite.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.picInfinite.TabIndex = 7;
            this.picInfinite.TabStop = false;
            // 
            // ProgressForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(351, 95);
            this.Controls.Add(this.picInfinite);
            this.Controls.Add(this.btnLog);
            this.Controls.Add(this.txtLog);
            this.Controls.Add(this.btnStop);
            this.Controls.Add(this.lblCounter);
            this.Controls.Add(this.lblText);
            this.Controls.Add(this.prgPrograss);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ProgressForm";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Priebeh komunikácie";
            this.Load += new System.EventHandler(this.Progress_Load);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.ProgressForm_FormClosed);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Progress_FormClosing);
            ((System.ComponentModel.ISupportInitialize)(this.picInfinite)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label lblText;
        private System.Windows.Forms.Label lblCounter;
        private System.Windows.Forms.ProgressBar prgPrograss;
        private System.Windows.Forms.Button btnStop;
        private System.Windows.Forms.TextBox txtLog;
        private System.Windows.Forms.Button btnLog;
        private System.Windows.Forms.PictureBox picInfinite;
    }
}
