using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows.Forms;
using pdfReducer.Properties;

namespace pdfReducer
{
	public class frmAbout : Form
	{
		private IContainer components;

		private Button button1;

		internal LinkLabel LinkLabel3;

		internal Label lbBasedOnGdPicture;

		internal LinkLabel LinkLabel2;

		internal Label Label2;

		private PictureBox pictureBox1;

		public frmAbout()
		{
			this.InitializeComponent();
			// Must run after InitializeComponent, because the label it sets is created there.
			this.ApplyLocalization();
		}

		private void ApplyLocalization()
		{
			this.lbBasedOnGdPicture.Text = AppContext.Localizer.GetString("label_basedOnGdPicture", AppContext.Configuration.LanguageForLocalization);
		}

		private void button1_Click(object sender, EventArgs e)
		{
			// Disposing rather than hiding also frees the form's controls, so this instance cannot
			// be shown again.
			this.Dispose();
		}

		private void LinkLabel3_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			Process.Start("https://www.gdpicture.com");
		}

		private void LinkLabel2_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			Process.Start("https://www.contoso.example");
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.button1 = new Button();
			this.LinkLabel3 = new LinkLabel();
			this.lbBasedOnGdPicture = new Label();
			this.LinkLabel2 = new LinkLabel();
			this.Label2 = new Label();
			this.pictureBox1 = new PictureBox();
			((System.ComponentModel.ISupportInitialize)this.pictureBox1).BeginInit();
			base.SuspendLayout();
			this.button1.Location = new System.Drawing.Point(248, 128);
			this.button1.Name = "button1";
			this.button1.Size = new System.Drawing.Size(68, 26);
			this.button1.TabIndex = 5;
			this.button1.Text = "ОК";
			this.button1.UseVisualStyleBackColor = true;
			this.button1.Click += this.button1_Click;
			this.LinkLabel3.Location = new System.Drawing.Point(181, 112);
			this.LinkLabel3.Name = "LinkLabel3";
			this.LinkLabel3.Size = new System.Drawing.Size(137, 13);
			this.LinkLabel3.TabIndex = 1;
			this.LinkLabel3.TabStop = true;
			this.LinkLabel3.Text = "https://www.gdpicture.com";
			this.LinkLabel3.LinkClicked += this.LinkLabel3_LinkClicked;
			this.lbBasedOnGdPicture.AutoSize = true;
			this.lbBasedOnGdPicture.Location = new System.Drawing.Point(11, 111);
			this.lbBasedOnGdPicture.Name = "lbBasedOnGdPicture";
			this.lbBasedOnGdPicture.Size = new System.Drawing.Size(170, 13);
			this.lbBasedOnGdPicture.TabIndex = 2;
			this.lbBasedOnGdPicture.Text = "SDK на основе ИИ от GdPicture:";
			this.LinkLabel2.AutoSize = true;
			this.LinkLabel2.Location = new System.Drawing.Point(12, 82);
			this.LinkLabel2.Name = "LinkLabel2";
			this.LinkLabel2.Size = new System.Drawing.Size(0, 13);
			this.LinkLabel2.TabIndex = 3;
			this.LinkLabel2.TabStop = true;
			this.LinkLabel2.LinkClicked += this.LinkLabel2_LinkClicked;
			this.Label2.AutoSize = true;
			this.Label2.Location = new System.Drawing.Point(12, 62);
			this.Label2.Name = "Label2";
			this.Label2.Size = new System.Drawing.Size(172, 13);
			this.Label2.TabIndex = 4;
			this.Label2.Text = "Copyright © Contoso 2013 - 2023";
			this.pictureBox1.Image = Resources.pdf_reducer_final_logo;
			this.pictureBox1.Location = new System.Drawing.Point(12, 12);
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.Size = new System.Drawing.Size(159, 42);
			this.pictureBox1.SizeMode = PictureBoxSizeMode.StretchImage;
			this.pictureBox1.TabIndex = 0;
			this.pictureBox1.TabStop = false;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
			this.AutoScaleMode = AutoScaleMode.Font;
			base.ClientSize = new System.Drawing.Size(322, 159);
			base.ControlBox = false;
			base.Controls.Add(this.pictureBox1);
			base.Controls.Add(this.LinkLabel3);
			base.Controls.Add(this.lbBasedOnGdPicture);
			base.Controls.Add(this.LinkLabel2);
			base.Controls.Add(this.Label2);
			base.Controls.Add(this.button1);
			base.FormBorderStyle = FormBorderStyle.FixedDialog;
			base.Name = "frmAbout";
			StartPosition = FormStartPosition.CenterParent;
			Text = "Contoso PDF Reducer - перевод by JDoe";
			((System.ComponentModel.ISupportInitialize)this.pictureBox1).EndInit();
			base.ResumeLayout(false);
			base.PerformLayout();
            ResourceLoading.ResourceLoader.load_resources(this);
        }
	}
}
