/*
 * Dialog that lets the user pick English or Korean and exposes the pick as a CultureInfo in
 * LanguageSelected. The constructor stores the starting culture, Load checks the matching radio
 * button, and OK turns the checked button back into a culture before closing with DialogResult.OK.
 * Cancel closes with DialogResult.Cancel and leaves LanguageSelected as it was.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using FENVITRO.Resources;
using System.Globalization;

namespace FENVITRO
{
	public class ChangeLanguageFrm : System.Windows.Forms.Form
	{
		private System.ComponentModel.IContainer components;

		private System.Windows.Forms.Button buttonOK;
		private System.Windows.Forms.Button buttonCancel;
		private System.Windows.Forms.RadioButton radioButtonEnglish;
		private System.Windows.Forms.RadioButton radioButtonKorean;
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
            this.buttonOK = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.radioButtonEnglish = new System.Windows.Forms.RadioButton();
            this.radioButtonKorean = new System.Windows.Forms.RadioButton();
            this.SuspendLayout();
            // 
            // buttonOK
            // 
            this.buttonOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonOK.Location = new System.Drawing.Point(75, 80);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(75, 23);
            this.buttonOK.TabIndex = 0;
            this.buttonOK.Text = "OK";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonCancel.Location = new System.Drawing.Point(156, 80);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.TabIndex = 1;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // radioButtonEnglish
            // 
            this.radioButtonEnglish.AutoSize = true;
            this.radioButtonEnglish.Location = new System.Drawing.Point(34, 34);
            this.radioButtonEnglish.Name = "radioButtonEnglish";
            this.radioButtonEnglish.Size = new System.Drawing.Size(65, 16);
            this.radioButtonEnglish.TabIndex = 2;
            this.radioButtonEnglish.TabStop = true;
            this.radioButtonEnglish.Text = "English";
            this.radioButtonEnglish.UseVisualStyleBackColor = true;
            // 
            // radioButtonKorean
            // 
            this.radioButtonKorean.AutoSize = true;
            this.radioButtonKorean.Location = new System.Drawing.Point(140, 34);
            this.radioButtonKorean.Name = "radioButtonKorean";
            this.radioButtonKorean.Size = new System.Drawing.Size(59, 16);
            this.radioButtonKorean.TabIndex = 3;
            this.radioButtonKorean.TabStop = true;
            this.radioButtonKorean.Text = "한국어";
            this.radioButtonKorean.UseVisualStyleBackColor = true;
            // 
            // ChangeLanguageFrm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(243, 115);
            this.Controls.Add(this.radioButtonKorean);
            this.Controls.Add(this.radioButtonEnglish);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOK);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "ChangeLanguageFrm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Load += new System.EventHandler(this.ChangeLanguageFrm_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
		}
        /// <summary>
        /// The initializer runs before the constructor body, which then replaces this value with
        /// the constructor's argument.
        /// </summary>
        public CultureInfo LanguageSelected = LanguageManager.GetLanguage();

		public ChangeLanguageFrm(CultureInfo Language)
		{
			InitializeComponent();
            LanguageSelected = Language;

		}

		private void buttonCancel_Click(object sender, EventArgs e)
		{
            this.DialogResult = DialogResult.Cancel;
			this.Close();
		}

		private void buttonOK_Click(object sender, EventArgs e)
		{
			if(radioButtonKorean.Checked)
			{
				LanguageSelected = Languages.GetLanguageCulture(Languages.KOREAN);
			}
			else
			{
				LanguageSelected = Languages.GetLanguageCulture(Languages.ENGLISH);
			}

			this.DialogResult = DialogResult.OK;
			this.Close();
		}

		private void ChangeLanguageFrm_Load(object sender, EventArgs e)
		{
            this.Text = Resources.Lang.msg_language_setting_text;
			// Any culture name other than Languages.KOREAN checks the English button.
			switch(LanguageSelected.Name)
			{
				case Languages.KOREAN:
					radioButtonKorean.Checked = true;
					break;
				default:
					radioButtonEnglish.Checked = true;
					break;
			
			}
		}
		
		
	}
}
