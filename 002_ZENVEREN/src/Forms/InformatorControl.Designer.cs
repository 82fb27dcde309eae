namespace ZENVEREN.Forms
{
    partial class InformatorControl
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox txtInformatorAdress;
        private System.Windows.Forms.CheckBox chbIdentify;
        private System.Windows.Forms.Panel pnlInformator;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.Button btnTestConnection;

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
            this.components = new System.ComponentModel.Container();
            this.label3 = new System.Windows.Forms.Label();
            this.txtInformatorAdress = new System.Windows.Forms.TextBox();
            this.chbIdentify = new System.Windows.Forms.CheckBox();
            this.pnlInformator = new System.Windows.Forms.Panel();
            this.btnTestConnection = new System.Windows.Forms.Button();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.pnlInformator.SuspendLayout();
            this.SuspendLayout();
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(0, 0);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(150, 13);
            this.label3.TabIndex = 10;
            this.label3.Text = "Adresa pre webový informátor:";
            this.toolTip1.SetToolTip(this.label3, "Adresa pre webový informátor (napr.: \"//serverName/dochadzka/\")");
            // 
            // txtInformatorAdress
            // 
            this.txtInformatorAdress.Location = new System.Drawing.Point(3, 16);
            this.txtInformatorAdress.Name = "txtInformatorAdress";
            this.txtInformatorAdress.Size = new System.Drawing.Size(261, 20);
            this.txtInformatorAdress.TabIndex = 1;
            this.toolTip1.SetToolTip(this.txtInformatorAdress, "Adresa pre webový informátor (napr.: \"//serverName/dochadzka/\")");
            // 
            // chbIdentify
            // 
            this.chbIdentify.AutoSize = true;
            this.chbIdentify.Location = new System.Drawing.Point(3, 42);
            this.chbIdentify.Name = "chbIdentify";
            this.chbIdentify.Size = new System.Drawing.Size(137, 17);
            this.chbIdentify.TabIndex = 2;
            this.chbIdentify.Text = "Požadovať identifikáciu";
            this.toolTip1.SetToolTip(this.chbIdentify, "Požadovať identifikáciu užívateľa (napr. kartou)");
            this.chbIdentify.UseVisualStyleBackColor = true;
            // 
            // pnlInformator
            // 
            this.pnlInformator.Controls.Add(this.btnTestConnection);
            this.pnlInformator.Controls.Add(this.chbIdentify);
            this.pnlInformator.Controls.Add(this.label3);
            this.pnlInformator.Controls.Add(this.txtInformatorAdress);
            this.pnlInformator.Location = new System.Drawing.Point(3, 168);
            this.pnlInformator.Name = "pnlInformator";
            this.pnlInformator.Size = new System.Drawing.Size(348, 108);
            this.pnlInformator.TabIndex = 2;
            // 
            // btnTestConnection
            // 
            this.btnTestConnection.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnTestConnection.Location = new System.Drawing.Point(189, 42);
            this.btnTestConnection.Name = "btnTestConnection";
            this.btnTestConnection.Size = new System.Drawing.Size(75, 23);
            this.btnTestConnection.TabIndex = 10;
            this.btnTestConnection.Text = "Test spoj.";
            this.btnTestConnection.UseVisualStyleBackColor = true;
            this.btnTestConnection.Click += new System.EventHandler(this.btnTestConnection_Click);
            // 
            // InformatorControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.pnlInformator);
            this.Name = "InformatorControl";
            this.Size = new System.Drawing.Size(365, 297);
            this.Load += new System.EventHandler(this.InformatorControl_Load);
            this.Controls.SetChildIndex(this.pnlInformator, 0);
            this.pnlInformator.ResumeLayout(false);
            this.pnlInformator.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
