/*
 * Keeps a rolling list of log lines. It subscribes to the shared Common log event when built and
 * unsubscribes when disposed.
 */
using System;
using System.Windows.Forms;

namespace FENVITRO
{
	/// <summary>
	/// The log window: lists the lines that Common.LogSystemWrite raises, the newest
	/// DefineClass.LOG_SIZE of them.
	/// </summary>
	public class LogFrm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.ListBox listBoxLog;

		Common common = Common.GetInstance();

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				// Common outlives the form, so without this the event would keep calling into a
				// disposed list.
				common.LogEvent -= LogSystemWrite;
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
            this.listBoxLog = new System.Windows.Forms.ListBox();
            this.SuspendLayout();
            // 
            // listBoxLog
            // 
            this.listBoxLog.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listBoxLog.HorizontalScrollbar = true;
            this.listBoxLog.Name = "listBoxLog";
            this.listBoxLog.TabIndex = 0;
            // 
            // LogFrm
            // 
            this.ClientSize = new System.Drawing.Size(600, 300);
            this.Controls.Add(this.listBoxLog);
            this.Name = "LogFrm";
            this.Text = "Log";
            this.ResumeLayout(false);
		}

		public LogFrm()
		{
			InitializeComponent();
			common.LogEvent += LogSystemWrite;
		}

		private void LogSystemWrite(string category, string msg)
		{
			listBoxLog.Items.Add(string.Format("{0:HH:mm:ss} [{1}] {2}", DateTime.Now, category, msg));
			// A loop rather than a single removal trims the oldest lines down to LOG_SIZE.
			while (listBoxLog.Items.Count > DefineClass.LOG_SIZE)
			{
				listBoxLog.Items.RemoveAt(0);
			}
		}
	}
}
