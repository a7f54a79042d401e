namespace pdfReducer
{
    partial class frmLicenseInformation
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
            this.btDeregister = new System.Windows.Forms.Button();
            this.btUpdateLicense = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.lbLicenseKey = new System.Windows.Forms.Label();
            this.lbBoundTo = new System.Windows.Forms.Label();
            this.txtBoundTo = new System.Windows.Forms.TextBox();
            this.lbLicenseStatus = new System.Windows.Forms.Label();
            this.lbLicenseType = new System.Windows.Forms.Label();
            this.lbExpiration = new System.Windows.Forms.Label();
            this.lbActivationKey = new System.Windows.Forms.Label();
            this.lbActivations = new System.Windows.Forms.Label();
            this.txtActivations = new System.Windows.Forms.TextBox();
            this.txtActivationKey = new System.Windows.Forms.TextBox();
            this.llbRefreshInfo = new System.Windows.Forms.LinkLabel();
            this.txtExpiration = new System.Windows.Forms.TextBox();
            this.txtLicenseType = new System.Windows.Forms.TextBox();
            this.txtLicenseStatus = new System.Windows.Forms.TextBox();
            this.txtLicenseKey = new System.Windows.Forms.TextBox();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // btDeregister
            // 
            this.btDeregister.Location = new System.Drawing.Point(13, 178);
            this.btDeregister.Name = "btDeregister";
            this.btDeregister.Size = new System.Drawing.Size(174, 32);
            this.btDeregister.TabIndex = 0;
            this.btDeregister.Text = "Deregister";
            this.btDeregister.UseVisualStyleBackColor = true;
            this.btDeregister.Click += new System.EventHandler(this.btDeregister_Click);
            // 
            // btUpdateLicense
            // 
            this.btUpdateLicense.Location = new System.Drawing.Point(213, 176);
            this.btUpdateLicense.Name = "btUpdateLicense";
            this.btUpdateLicense.Size = new System.Drawing.Size(174, 32);
            this.btUpdateLicense.TabIndex = 1;
            this.btUpdateLicense.Text = "Update License";
            this.btUpdateLicense.UseVisualStyleBackColor = true;
            this.btUpdateLicense.Click += new System.EventHandler(this.btUpdateLicense_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.lbLicenseKey);
            this.groupBox1.Controls.Add(this.lbBoundTo);
            this.groupBox1.Controls.Add(this.txtBoundTo);
            this.groupBox1.Controls.Add(this.lbLicenseStatus);
            this.groupBox1.Controls.Add(this.lbLicenseType);
            this.groupBox1.Controls.Add(this.lbExpiration);
            this.groupBox1.Controls.Add(this.lbActivationKey);
            this.groupBox1.Controls.Add(this.lbActivations);
            this.groupBox1.Controls.Add(this.txtActivations);
            this.groupBox1.Controls.Add(this.txtActivationKey);
            this.groupBox1.Controls.Add(this.llbRefreshInfo);
            this.groupBox1.Controls.Add(this.txtExpiration);
            this.groupBox1.Controls.Add(this.txtLicenseType);
            this.groupBox1.Controls.Add(this.txtLicenseStatus);
            this.groupBox1.Controls.Add(this.txtLicenseKey);
            this.groupBox1.Location = new System.Drawing.Point(13, 14);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(374, 156);
            this.groupBox1.TabIndex = 2;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "groupBox1";
            // 
            // lbLicenseKey
            // 
            this.lbLicenseKey.AutoSize = true;
            this.lbLicenseKey.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.lbLicenseKey.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lbLicenseKey.Location = new System.Drawing.Point(0, 0);
            this.lbLicenseKey.MinimumSize = new System.Drawing.Size(110, 20);
            this.lbLicenseKey.Name = "lbLicenseKey";
            this.lbLicenseKey.Size = new System.Drawing.Size(110, 20);
            this.lbLicenseKey.TabIndex = 14;
            this.lbLicenseKey.Text = "License Key";
            // 
            // lbBoundTo
            // 
            this.lbBoundTo.AutoSize = true;
            this.lbBoundTo.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.lbBoundTo.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lbBoundTo.Location = new System.Drawing.Point(0, 19);
            this.lbBoundTo.MinimumSize = new System.Drawing.Size(110, 20);
            this.lbBoundTo.Name = "lbBoundTo";
            this.lbBoundTo.Size = new System.Drawing.Size(110, 20);
            this.lbBoundTo.TabIndex = 13;
            this.lbBoundTo.Text = "Bound To";
            // 
            // txtBoundTo
            // 
            this.txtBoundTo.Location = new System.Drawing.Point(109, 19);
            this.txtBoundTo.Name = "txtBoundTo";
            this.txtBoundTo.ReadOnly = true;
            this.txtBoundTo.Size = new System.Drawing.Size(265, 20);
            this.txtBoundTo.TabIndex = 1;
            // 
            // lbLicenseStatus
            // 
            this.lbLicenseStatus.AutoSize = true;
            this.lbLicenseStatus.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.lbLicenseStatus.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lbLicenseStatus.Location = new System.Drawing.Point(0, 38);
            this.lbLicenseStatus.MinimumSize = new System.Drawing.Size(110, 20);
            this.lbLicenseStatus.Name = "lbLicenseStatus";
            this.lbLicenseStatus.Size = new System.Drawing.Size(110, 20);
            this.lbLicenseStatus.TabIndex = 12;
            this.lbLicenseStatus.Text = "License status";
            // 
            // lbLicenseType
            // 
            this.lbLicenseType.AutoSize = true;
            this.lbLicenseType.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.lbLicenseType.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lbLicenseType.Location = new System.Drawing.Point(0, 57);
            this.lbLicenseType.MinimumSize = new System.Drawing.Size(110, 20);
            this.lbLicenseType.Name = "lbLicenseType";
            this.lbLicenseType.Size = new System.Drawing.Size(110, 20);
            this.lbLicenseType.TabIndex = 11;
            this.lbLicenseType.Text = "License type";
            // 
            // lbExpiration
            // 
            this.lbExpiration.AutoSize = true;
            this.lbExpiration.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.lbExpiration.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lbExpiration.Location = new System.Drawing.Point(0, 76);
            this.lbExpiration.MinimumSize = new System.Drawing.Size(110, 20);
            this.lbExpiration.Name = "lbExpiration";
            this.lbExpiration.Size = new System.Drawing.Size(110, 20);
            this.lbExpiration.TabIndex = 10;
            this.lbExpiration.Text = "Expiration";
            // 
            // lbActivationKey
            // 
            this.lbActivationKey.AutoSize = true;
            this.lbActivationKey.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.lbActivationKey.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lbActivationKey.Location = new System.Drawing.Point(0, 116);
            this.lbActivationKey.MinimumSize = new System.Drawing.Size(110, 20);
            this.lbActivationKey.Name = "lbActivationKey";
            this.lbActivationKey.Size = new System.Drawing.Size(110, 20);
            this.lbActivationKey.TabIndex = 9;
            this.lbActivationKey.Text = "Activation key";
            // 
            // lbActivations
            // 
            this.lbActivations.AutoSize = true;
            this.lbActivations.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.lbActivations.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lbActivations.Location = new System.Drawing.Point(0, 135);
            this.lbActivations.MinimumSize = new System.Drawing.Size(110, 20);
            this.lbActivations.Name = "lbActivations";
            this.lbActivations.Size = new System.Drawing.Size(110, 20);
            this.lbActivations.TabIndex = 8;
            this.lbActivations.Text = "Activations";
            // 
            // txtActivations
            // 
            this.txtActivations.Location = new System.Drawing.Point(109, 135);
            this.txtActivations.Name = "txtActivations";
            this.txtActivations.ReadOnly = true;
            this.txtActivations.Size = new System.Drawing.Size(265, 20);
            this.txtActivations.TabIndex = 7;
            // 
            // txtActivationKey
            // 
            this.txtActivationKey.Location = new System.Drawing.Point(109, 116);
            this.txtActivationKey.Name = "txtActivationKey";
            this.txtActivationKey.ReadOnly = true;
            this.txtActivationKey.Size = new System.Drawing.Size(265, 20);
            this.txtActivationKey.TabIndex = 6;
            // 
            // llbRefreshInfo
            // 
            this.llbRefreshInfo.AutoSize = true;
            this.llbRefreshInfo.Location = new System.Drawing.Point(80, 99);
            this.llbRefreshInfo.Name = "llbRefreshInfo";
            this.llbRefreshInfo.Size = new System.Drawing.Size(113, 13);
            this.llbRefreshInfo.TabIndex = 5;
            this.llbRefreshInfo.TabStop = true;
            this.llbRefreshInfo.Text = "Refresh activation info";
            this.llbRefreshInfo.Click += new System.EventHandler(this.llbRefreshInfo_Click);
            // 
            // txtExpiration
            // 
            this.txtExpiration.Location = new System.Drawing.Point(109, 76);
            this.txtExpiration.Name = "txtExpiration";
            this.txtExpiration.ReadOnly = true;
            this.txtExpiration.Size = new System.Drawing.Size(265, 20);
            this.txtExpiration.TabIndex = 4;
            // 
            // txtLicenseType
            // 
            this.txtLicenseType.Location = new System.Drawing.Point(109, 57);
            this.txtLicenseType.Name = "txtLicenseType";
            this.txtLicenseType.ReadOnly = true;
            this.txtLicenseType.Size = new System.Drawing.Size(265, 20);
            this.txtLicenseType.TabIndex = 3;
            // 
            // txtLicenseStatus
            // 
            this.txtLicenseStatus.Location = new System.Drawing.Point(109, 38);
            this.txtLicenseStatus.Name = "txtLicenseStatus";
            this.txtLicenseStatus.ReadOnly = true;
            this.txtLicenseStatus.Size = new System.Drawing.Size(265, 20);
            this.txtLicenseStatus.TabIndex = 2;
            // 
            // txtLicenseKey
            // 
            this.txtLicenseKey.Location = new System.Drawing.Point(109, 0);
            this.txtLicenseKey.Name = "txtLicenseKey";
            this.txtLicenseKey.ReadOnly = true;
            this.txtLicenseKey.Size = new System.Drawing.Size(265, 20);
            this.txtLicenseKey.TabIndex = 0;
            // 
            // frmLicenseInformation
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(415, 227);
            this.Controls.Add(this.btUpdateLicense);
            this.Controls.Add(this.btDeregister);
            this.Controls.Add(this.groupBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmLicenseInformation";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "License Information";
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
            ResourceLoading.ResourceLoader.load_resources(this);
        }

        private System.Windows.Forms.Button btDeregister;
        private System.Windows.Forms.Button btUpdateLicense;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.TextBox txtActivations;
        private System.Windows.Forms.TextBox txtActivationKey;
        private System.Windows.Forms.LinkLabel llbRefreshInfo;
        private System.Windows.Forms.TextBox txtExpiration;
        private System.Windows.Forms.TextBox txtLicenseType;
        private System.Windows.Forms.TextBox txtLicenseStatus;
        private System.Windows.Forms.TextBox txtBoundTo;
        private System.Windows.Forms.TextBox txtLicenseKey;
        private System.Windows.Forms.Label lbActivations;
        private System.Windows.Forms.Label lbActivationKey;
        private System.Windows.Forms.Label lbExpiration;
        private System.Windows.Forms.Label lbLicenseType;
        private System.Windows.Forms.Label lbLicenseStatus;
        private System.Windows.Forms.Label lbBoundTo;
        private System.Windows.Forms.Label lbLicenseKey;
    }
}
