/*
 * Implements the main window of a map updater: the user opens a .gni map file, its club table is
 * listed and can be searched, and the update button finds a device on a serial port and writes the
 * map's course and hole data to it. Shared state lives in the Common singleton: port settings,
 * device details gathered during the search, the loaded map, and the last address, size and phase
 * sent, which the error report logs. The update button stays disabled from form load until a map
 * has loaded. processSend splits each hex string into framed chunks, and getErrorMessage turns its
 * return code into a localized message. LanguageManager and Languages switch the culture behind
 * the localized resources, and setLangSettings reapplies texts and images after each switch.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.IO.Ports;
using System.Threading;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Linq;
using System.Text;

using FENVITRO.Properties;


namespace FENVITRO
{
	public class MainFrm : System.Windows.Forms.Form
	{
	    /// <summary>
	    /// Cursor position inside the control that got the mouse-down, used as the anchor while
	    /// dragging the borderless window.
	    /// </summary>
	    private System.Drawing.Point mousePoint;
	    /// <summary>
	    /// Null until the first update attempt; each update replaces it with a new SerialControl,
	    /// and form closing closes it and sets it back to null.
	    /// </summary>
	    private SerialControl serialcontrol;
	    public bool lockLog;
		private LogFrm logfrm;
		
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
		private System.Windows.Forms.ToolStripMenuItem 복사ToolStripMenuItem;
		private System.Windows.Forms.Label labelMemo;
		private System.Windows.Forms.ProgressBar progressBar1;
		private System.Windows.Forms.Button buttonClose;
		private System.Windows.Forms.PictureBox pictureBoxSearchButton;
		private System.Windows.Forms.PictureBox pictureBoxUpdateButton;
		private System.Windows.Forms.OpenFileDialog openFileDialog1;
		private System.Windows.Forms.TextBox textBoxClubname;
		private System.Windows.Forms.ListView listView1;
		private System.Windows.Forms.ColumnHeader columnHeader1;
		private System.Windows.Forms.ColumnHeader columnHeader2;
		private System.Windows.Forms.ColumnHeader columnHeader3;
		private System.Windows.Forms.Label labelInfo;
		private System.Windows.Forms.PictureBox pictureBoxClubSearch;
		private System.Windows.Forms.Label labelTitle;
		private System.Windows.Forms.Label labelLanguageChange;
		
		/// <summary>
		/// Singleton shared with the rest of the program; the port settings, device state, loaded
		/// map and Last* send details are all read and written through it.
		/// </summary>
		Common common = Common.GetInstance();
        DateTime lastLogedTime = DateTime.Now;
		

		public MainFrm()
		{
			InitializeComponent();

			logfrm = new LogFrm();
		}

		protected override void OnClosing(CancelEventArgs e)
		{
			base.OnClosing (e);
		}
        
		/// <summary>
		/// Writes the settings into the shared common.Comport, which SerialControl is then built
		/// from; stop bits, parity and handshake are given by enum member name, turned into values
		/// with common.EnumFind and cast.
		/// </summary>
		private void initComport(string comport, int baudrate, int databits, string stopbits, string parity, string handshake){
			common.Comport.comPortName = comport;
			common.Comport.baudrate = baudrate;
			common.Comport.databits = databits;
			common.Comport.stopbits = (StopBits)common.EnumFind(typeof(StopBits), stopbits);
			common.Comport.parity = (Parity)common.EnumFind(typeof(Parity), parity);
			common.Comport.handshake = (Handshake)common.EnumFind(typeof(Handshake), handshake);
		}

		/// <summary>
		/// During a Windows shutdown it returns at once and does not close the port; any other
		/// close goes on and closes serialcontrol, if one exists.
		/// </summary>
		private void MainFrm_FormClosing(object sender, FormClosingEventArgs e)
		{
			if (e.CloseReason == CloseReason.WindowsShutDown) {
				e.Cancel = false;
				return;
			}
			
			e.Cancel = false;
			
			//serialport Close()
			if (serialcontrol != null) {
				serialcontrol.close();
				serialcontrol = null;
            }
            
		}
		
		/// <summary>
		/// Reverses the two bytes whatever the machine's byte order, so 0x1234 becomes 0x3412.
		/// </summary>
		private static UInt16 BigToLittle(UInt16 bigNumber)
		{
			byte[] data = System.BitConverter.GetBytes(bigNumber);
			System.Array.Reverse(data);
			
			return System.BitConverter.ToUInt16(data, 0);
		}
		
		/// <summary>
		/// Writes a hex string to device memory in chunks of at most 512 hex characters (256
		/// bytes). Each chunk is a request frame "242402" + 8-digit address + 4-digit byte count +
		/// LRC, then a data frame "242403" + data + LRC. For a 1300-character string the chunks are
		/// 512, 512 and 276 characters, sent at addresses 0x00000000, 0x00000100 and 0x00000200
		/// with sizes 0x0100, 0x0100 and 0x008A. A nonzero result from either frame is returned at
		/// once, and an exception gives 3; otherwise the result is 0.
		/// </summary>
		private int processSend(int address, string source_string){

			
			
			try{
  			    int indexpos = 0;
			    
			    
			    // Progress is counted in hex characters of the source string, not bytes; an empty
			    // string skips the loop and returns 0.
			    progressBar1.Value=0;
			    progressBar1.Maximum = source_string.Length;
			    
			    while (indexpos < source_string.Length){
			        
			        string cmdline = "";
			        // The address is a byte offset shown as uppercase hex padded to 8 digits, so
			        // 10240 becomes "00002800".
			        string addr8byte = string.Format("{0:X}", address).PadLeft(8, '0');
			        
			        common.LogSystemWrite(this.GetType().ToString(), "mem addr 0x" + addr8byte);
			        
			        cmdline += addr8byte;    
			        
			        // The chunk length is the packet size, or the remaining characters for the
			        // final chunk.
			        int tmpsize = ((indexpos + DefineClass.PACKET_SIZE )< source_string.Length ? DefineClass.PACKET_SIZE : (source_string.Length - indexpos));
			        
			        common.LogSystemWrite(this.GetType().ToString(), string.Format("size (int) {0} - HEX {0:X}", tmpsize/2));
			        
			        cmdline += string.Format("{0:X}", tmpsize/2).PadLeft(4, '0') ;   //size
			        
			        common.LastAddress = addr8byte;
			        // In phase 0 the size logged is that of the request body: 8 address digits
			        // plus 4 size digits give 12 characters, so 6.
			        common.LastSendSize = cmdline.Length/2;
			        common.LastPhase = 0;
			        
			        
			        	// send data request...
				        int rtn = serialcontrol.SendByte(DefineClass.PACKET_HEADER_SEND + cmdline + getCRC(cmdline) );

			        	//send data...
				        if (rtn == 0){

				        	// The data frame is sent only after the request frame has returned 0.
				        	string tmpsend = source_string.Substring(indexpos, tmpsize);

					        common.LastSendSize = tmpsend.Length/2;
					        common.LastPhase = 1;
				        
					        rtn = serialcontrol.SendByte(DefineClass.PACKET_DATA_SEND + tmpsend + getCRC(tmpsend) );
					        if ( rtn == 0 ){
					            // Position and address move forward only after the data frame
					            // succeeds; the address grows by bytes, which is half the
					            // characters.
					            indexpos = indexpos + tmpsize;
					            address = address + (tmpsize/2);
					        }
					        else{
					        	return rtn;
					        }
				        }
				        else{
				        	return rtn;
				        }

			        // Updated once per completed chunk, so the bar jumps in steps of one chunk.
			        progressBar1.Value = indexpos;
			    }
			    
			    
			}catch(Exception ex){
				common.LogSystemWrite(this.GetType().ToString(), ex.ToString());		        
				return 3;
			}
				
			return 0;	//정상처리됨.
		}
		
		/// <summary>
		/// Formats the value from LRC.Compute8bitBCDLRC as uppercase hex, left-padded to at least
		/// two digits, and also echoes input and result to the console.
		/// </summary>
		private string getCRC(string inputstring){
           string crc_return =  string.Format("{0:X}", LRC.Compute8bitBCDLRC(inputstring)).PadLeft(2, '0');
           System.Console.WriteLine(inputstring + "  === CRC " + crc_return);
           
           return crc_return;
		}
		
		/// <summary>
		/// The 100 ms sleep and DoEvents before and after the message box let the window repaint
		/// around the modal dialog. Codes 0 to 6 and 99 each get a localized message; any other
		/// code leaves the text empty. The log line adds the last address and phase that
		/// processSend recorded.
		/// </summary>
		private void getErrorMessage(int error_code){
		  	System.Threading.Thread.Sleep(100);    // 100ms 간격으로..
		  	System.Windows.Forms.Application.DoEvents();
		  	
		    string errormsg = "";      		
		  	switch(error_code){
		  		case 2: 
		  			errormsg = Resources.Lang.msg_error_crc;
		  			break;
		  		case 4: 
		  			errormsg = Resources.Lang.msg_command_mismatch;
		  			break;
		  		case 6: 
		  			errormsg = Resources.Lang.msg_fail_connect_device;
		  			break;
		  		case 3: 
		  			errormsg = Resources.Lang.msg_error_data_transfer;
		  			break;
		  		case 5: 
		  			errormsg = Resources.Lang.msg_size_mismatched;
		  			break;
		  		case 0: 
		  			errormsg = Resources.Lang.msg_success_data_complete;
		  			break;
		  		case 1:
		  			errormsg = Resources.Lang.msg_not_responding;	//설정한 시간만큼 기다렸는데,,, 응답이 없는경우...	
		  			break;
		  		case 99:
		  			errormsg = Resources.Lang.msg_unknown_error;
		  			break;
		  	}	  	

		  	labelMemo.Text = errormsg;
		  	common.LogSystemWrite(this.GetType().ToString(), errormsg + 
		  	                      string.Format("[0x{0}] {1}steps", common.LastAddress.PadLeft(8, '0'), common.LastPhase ) );
		  	System.Windows.Forms.MessageBox.Show(
			    errormsg,
			    DefineClass.PROGRAMNAME,
			    System.Windows.Forms.MessageBoxButtons.OK,
			    System.Windows.Forms.MessageBoxIcon.Asterisk,
			    System.Windows.Forms.MessageBoxDefaultButton.Button1,
			    System.Windows.Forms.MessageBoxOptions.DefaultDesktopOnly
		    );
		    
		  	System.Threading.Thread.Sleep(100);    // 100ms 간격으로..
		  	System.Windows.Forms.Application.DoEvents();
		}
		
		void MainFrm_Load(object sender, EventArgs e)
		{
			// The culture starts from the system's current culture; setLangSettings must follow,
			// because controls are not refreshed when the culture changes.
			LanguageManager.SetLanguage( System.Globalization.CultureInfo.CurrentCulture );
			setLangSettings();

			this.Text = "GENIETIME Updater " + common.GetVersion();
			labelMemo.Text = this.Text + ",   SAMPLE TRADING LTD.";
			
			// The update button stays disabled until a map file loads successfully.
			pictureBoxUpdateButton.Enabled = false;
			pictureBoxUpdateButton.BackgroundImage = Resources.Lang.btn_recent_off;

		}
		
		void MainFrm_MouseDown(object sender, MouseEventArgs e)
		{
			mousePoint = new Point(e.X, e.Y);
		}
		
		void MainFrm_MouseMove(object sender, MouseEventArgs e)
		{
			// Moves the window by the distance the cursor has moved from the anchor; with an
			// anchor at (10,10) and the cursor at (15,12), the form shifts 5 right and 2 down.
			if ((e.Button & MouseButtons.Left) == MouseButtons.Left)
			{
				this.Location = new Point(this.Left - (this.mousePoint.X - e.X), this.Top - (this.mousePoint.Y - e.Y));
			}
		}
		
		void buttonClose_Click(object sender, EventArgs e)
		{
			this.Close();
		}
		
		void pictureBoxSearchButton_Click(object sender, EventArgs e)
		{
			try{
				
				//File Select
				openFileDialog1.DefaultExt = "gni";
				openFileDialog1.FileName = "";
				openFileDialog1.Filter = "(*.gni)|*.gni";
			    openFileDialog1.RestoreDirectory = true;
			    openFileDialog1.Title = "GENIETIME Map file open";
			    
			    if (openFileDialog1.ShowDialog() == System.Windows.Forms.DialogResult.OK){
			    	
					// On success the update button is enabled, and the map's comment is shown only
					// when it is not empty.
					if (loadGNIFile(openFileDialog1.FileName)){
						pictureBoxUpdateButton.Enabled = true;
						pictureBoxUpdateButton.BackgroundImage = Resources.Lang.btn_recent_on;

						labelMemo.Text = openFileDialog1.FileName + Resources.Lang.msg_map_loaded;
						
						if (common.Gnifileinfo.Comment.Length > 0){
							System.Windows.Forms.MessageBox.Show(
							    common.Gnifileinfo.Comment,
							    DefineClass.PROGRAMNAME,
							    System.Windows.Forms.MessageBoxButtons.OK,
							    System.Windows.Forms.MessageBoxIcon.Asterisk,
							    System.Windows.Forms.MessageBoxDefaultButton.Button1,
							    System.Windows.Forms.MessageBoxOptions.DefaultDesktopOnly
						    );
						    
						}
					}
					else{
						// On failure the update button keeps whatever state it had before.
						labelMemo.Text = string.Format( Resources.Lang.msg_not_validmap + " [{0}] ", openFileDialog1.FileName);
						System.Windows.Forms.MessageBox.Show(
							labelMemo.Text,
							DefineClass.PROGRAMNAME,
							System.Windows.Forms.MessageBoxButtons.OK,
							System.Windows.Forms.MessageBoxIcon.Hand,
							System.Windows.Forms.MessageBoxDefaultButton.Button1,
							System.Windows.Forms.MessageBoxOptions.DefaultDesktopOnly
						);
						
					}
			    	
			    	
			    }
			    
			}
			catch(Exception ex){
				System.Windows.Forms.MessageBox.Show(ex.ToString());
			}
		}
		
		private bool loadGNIFile(string gnifile){
			
			try{
				// The list is cleared first, so a failed load leaves it empty instead of showing
				// the previous map.
				listView1.Items.Clear();
				
				if (common.Gnifileinfo.LoadGNIFile(gnifile) == false){
					
					return false;
				}
				
				labelTitle.Text = common.Gnifileinfo.Name;
				// Only arguments 1 to 3 appear in the text: creation year, weeks and club count.
				labelInfo.Text = string.Format("{1}year {2}weeks ({3}club)"
											, common.Gnifileinfo.Name
											, common.Gnifileinfo.CreationDatetime.Year
				                            , common.Gnifileinfo.Weeks
				                            , common.Gnifileinfo.Club_count);
				
				// Club_name is read as a 2-D array with one column per club; row 0 is the item
				// text and key, and rows 1 and 2 fill the two subitem columns.
				for ( int i= 0 ; i < common.Gnifileinfo.Club_name.GetLength(1) ; i++){
					
					ListViewItem item = new ListViewItem(common.Gnifileinfo.Club_name[0, i]);
					
					item.Name = common.Gnifileinfo.Club_name[0, i];
					
					//아이템에 Sub 아이템 추가
					item.SubItems.AddRange(new String[] {
						               common.Gnifileinfo.Club_name[1, i]                                      
					                   ,common.Gnifileinfo.Club_name[2, i]  
					               });
					listView1.Items.Add(item);
				}
			}
			catch(Exception ex){
				System.Windows.Forms.MessageBox.Show(ex.ToString());
				return false;
			}			
			
			return true;
		}
		
		void pictureBoxUpdateButton_Click(object sender, EventArgs e)
		{
			try{
				
				
				// The device flags are cleared first, so the check after each port reflects only
				// this search.
				common.device.isConnectDevice = false;
				common.device.deviceVersionWeek = 0;
				common.device.deviceVersionYear = 0;
				common.device.frmVersion = 0;
				
				//시리얼포트 찾기
				labelMemo.Text = Resources.Lang.msg_finding_device;

				// Any port still open from an earlier run is closed before probing starts.
				if (serialcontrol != null && serialcontrol.IsOpen()){
					serialcontrol.Close();
				}
				
			    string[] PortList = SerialPort.GetPortNames();
			    
			    if(PortList.Length == 0)
			    {
					System.Windows.Forms.MessageBox.Show(
					    Resources.Lang.msg_no_serialport,
					    DefineClass.PROGRAMNAME,
					    System.Windows.Forms.MessageBoxButtons.OK,
					    System.Windows.Forms.MessageBoxIcon.Exclamation,
					    System.Windows.Forms.MessageBoxDefaultButton.Button1,
					    System.Windows.Forms.MessageBoxOptions.DefaultDesktopOnly
				    );
			    	
			    	// Returning from here still runs the finally block, which re-enables the
			    	// buttons.
			    	return;
			    }


				// The settings are 19200 baud, 8 data bits, one stop bit, no parity and no
				// handshake; each port is opened by name through Start, and the port that answers
				// is written back to comPortName.
				initComport("COM1", 19200, 8, "One", "None","None");
				serialcontrol = new SerialControl(common.Comport);
				serialcontrol.IsSerialSending = false;
			    
			    foreach (string portName in PortList)
			    {
					
					// If a port fails to open, a message is shown and the loop goes on to the next
					// port.
					if (serialcontrol.Start(portName))
					{
						serialcontrol.SendByte(DefineClass.PACKET_SEARCH);
					}
					else{
						//error.....
						common.LogSystemWrite(this.GetType().ToString(), Resources.Lang.msg_fail_connect_serialport);
					
						System.Windows.Forms.MessageBox.Show(
						    Resources.Lang.msg_fail_connect_serialport,
						    DefineClass.PROGRAMNAME,
						    System.Windows.Forms.MessageBoxButtons.OK,
						    System.Windows.Forms.MessageBoxIcon.Exclamation,
						    System.Windows.Forms.MessageBoxDefaultButton.Button1,
						    System.Windows.Forms.MessageBoxOptions.DefaultDesktopOnly
					    );
					}
					
					// The search stops at the first port where the device flag is set; any port
					// without a device is closed before the next one is tried.
					if ( common.device.isConnectDevice ){
						common.Comport.comPortName = portName;
						break;
					}
					else{
						serialcontrol.close();
					}
					
			    }

				if ( common.device.isConnectDevice ){
					labelMemo.Text = string.Format( Resources.Lang.msg_found_device + "[{0}]\r\n", common.Comport.comPortName);
					common.LogSystemWrite(this.GetType().ToString(), labelMemo.Text);
					
					labelMemo.Text += string.Format("FIRMWARE Ver : 20{0} , MAP Ver : {1} {2}weeks\r\n", common.device.frmVersion, common.device.deviceVersionYear, common.device.deviceVersionWeek);

					// Shows the firmware and map versions reported by the device and lets the user
					// stop before anything is written.
					if (System.Windows.Forms.MessageBox.Show(
					    labelMemo.Text + Resources.Lang.msg_is_newversion,
					    DefineClass.PROGRAMNAME,
					    System.Windows.Forms.MessageBoxButtons.YesNo,
					    System.Windows.Forms.MessageBoxIcon.Asterisk,
					    System.Windows.Forms.MessageBoxDefaultButton.Button1,
					    System.Windows.Forms.MessageBoxOptions.DefaultDesktopOnly
				    )==System.Windows.Forms.DialogResult.No){
						
						return;
					}
				}
				else{
					System.Windows.Forms.MessageBox.Show(
					    Resources.Lang.msg_first_find_device,
					    DefineClass.PROGRAMNAME,
					    System.Windows.Forms.MessageBoxButtons.OK,
					    System.Windows.Forms.MessageBoxIcon.Asterisk,
					    System.Windows.Forms.MessageBoxDefaultButton.Button1,
					    System.Windows.Forms.MessageBoxOptions.DefaultDesktopOnly
				    );
					labelMemo.Text = Resources.Lang.msg_first_find_device;
					return;
				}

				
				
				labelMemo.Text = Resources.Lang.msg_download_start;
				
				// Checked again because the port of the last probe may have been closed.
				if (serialcontrol != null && serialcontrol.isOpen()){
						// Search, update and close are disabled for the whole transfer; the
						// finally block re-enables them on every path, including errors and early
						// returns.
						pictureBoxSearchButton.Enabled = false;
						pictureBoxSearchButton.BackgroundImage = Resources.Lang.btn_load_off;

						pictureBoxUpdateButton.Enabled = false;
						pictureBoxUpdateButton.BackgroundImage = Resources.Lang.btn_recent_off;

						buttonClose.Enabled = false;
						
						int rtn = 99;
						//전송시작.
						serialcontrol.SendByte("24240401");
						
						labelMemo.Text = Resources.Lang.msg_club_update;
						labelMemo.Height = 20;
						// Course data starts at byte address 0 and hole data at 10240 (0x2800), so
						// course data longer than 20480 hex characters would reach the hole
						// region.
						rtn = processSend( 0, common.Gnifileinfo.Course );
						// The first nonzero result stops the update and is reported with its
						// message.
						if ( rtn != 0){
							getErrorMessage(rtn);
							
							return;
						}
						
						labelMemo.Text = Resources.Lang.msg_hole_update;
						rtn = processSend( 10240 , common.Gnifileinfo.Hole );
						if (rtn != 0){
							getErrorMessage(rtn);
							return;
						}

						serialcontrol.SendByte("24240501");
						
						// rtn is 0 here, so the success message is shown.
						getErrorMessage(rtn);
						
				}
				else{
					//오류
					System.Windows.Forms.MessageBox.Show(
					    Resources.Lang.msg_close_serialport,
					    DefineClass.PROGRAMNAME,
					    System.Windows.Forms.MessageBoxButtons.OK,
					    System.Windows.Forms.MessageBoxIcon.Asterisk,
					    System.Windows.Forms.MessageBoxDefaultButton.Button1,
					    System.Windows.Forms.MessageBoxOptions.DefaultDesktopOnly
				    );
				}
				
			}
			catch(Exception ex){
				System.Windows.Forms.MessageBox.Show(
				    "ERROR : " + ex.ToString(),
				    DefineClass.PROGRAMNAME,
				    System.Windows.Forms.MessageBoxButtons.OK,
				    System.Windows.Forms.MessageBoxIcon.Asterisk,
				    System.Windows.Forms.MessageBoxDefaultButton.Button1,
				    System.Windows.Forms.MessageBoxOptions.DefaultDesktopOnly
			    );
			}
			finally{
				pictureBoxSearchButton.Enabled = true;
				pictureBoxSearchButton.BackgroundImage = Resources.Lang.btn_load_on;

				pictureBoxUpdateButton.Enabled = true;
				pictureBoxUpdateButton.BackgroundImage = Resources.Lang.btn_recent_on;

				
				buttonClose.Enabled = true;
				
				// Restores the memo height that was reduced to 20 during the transfer.
				labelMemo.Height = 40;
				
				
			}
		}
		
		void pictureBoxClubSearch_Click(object sender, EventArgs e)
		{
			// The checks go in order: empty input, then an empty list, then no match, and each
			// case has its own message.
			if (textBoxClubname.Text.Length > 0){
				if (listView1.Items.Count > 0){
					// Returns the first item, starting at index 0, whose text or a subitem's text
					// begins with the input; the match is selected, focused and scrolled into
					// view.
					ListViewItem item = listView1.FindItemWithText(textBoxClubname.Text, true, 0);
					
					if (item != null){
						listView1.Items[item.Index].Selected = true;
						listView1.Items[item.Index].Focused = true;
						listView1.Focus();
						listView1.Items[item.Index].EnsureVisible();
					}
					else{
						System.Windows.Forms.MessageBox.Show(
						    Resources.Lang.msg_fail_finding_club,
						    DefineClass.PROGRAMNAME,
						    System.Windows.Forms.MessageBoxButtons.OK,
						    System.Windows.Forms.MessageBoxIcon.Exclamation,
						    System.Windows.Forms.MessageBoxDefaultButton.Button1,
						    System.Windows.Forms.MessageBoxOptions.DefaultDesktopOnly
					    );
					}
				}
				else{
					//리스트에 클럽이 없음
					System.Windows.Forms.MessageBox.Show(
					    Resources.Lang.msg_no_clubname,
					    DefineClass.PROGRAMNAME,
					    System.Windows.Forms.MessageBoxButtons.OK,
					    System.Windows.Forms.MessageBoxIcon.Exclamation,
					    System.Windows.Forms.MessageBoxDefaultButton.Button1,
					    System.Windows.Forms.MessageBoxOptions.DefaultDesktopOnly
				    );
				}
			}
			else{
				//입력값 없음
				System.Windows.Forms.MessageBox.Show(
				    Resources.Lang.msg_input_clubname,
				    DefineClass.PROGRAMNAME,
				    System.Windows.Forms.MessageBoxButtons.OK,
				    System.Windows.Forms.MessageBoxIcon.Exclamation,
				    System.Windows.Forms.MessageBoxDefaultButton.Button1,
				    System.Windows.Forms.MessageBoxOptions.DefaultDesktopOnly
			    );
			}
		}
		
		/// <summary>
		/// Reloads every culture-dependent image and text from Resources.Lang; the two button
		/// images follow each button's current Enabled state, so switching language keeps the
		/// enabled or disabled look.
		/// </summary>
		private void setLangSettings(){
			this.BackgroundImage = Resources.Lang.background;
			columnHeader2.Text = Resources.Lang.msg_country;
			columnHeader3.Text = Resources.Lang.msg_club;
			
			pictureBoxClubSearch.BackgroundImage = Resources.Lang.btn_search;
			
			if (pictureBoxSearchButton.Enabled){
				pictureBoxSearchButton.BackgroundImage = Resources.Lang.btn_load_on;
			}
			else{
				pictureBoxSearchButton.BackgroundImage =  Resources.Lang.btn_load_off;
			}

			if (pictureBoxUpdateButton.Enabled){
				pictureBoxUpdateButton.BackgroundImage = Resources.Lang.btn_recent_on;
			}
			else{
				pictureBoxUpdateButton.BackgroundImage = Resources.Lang.btn_recent_off;
			}	
			
			labelLanguageChange.Text = Resources.Lang.msg_language_change; 
			
		}
		
		void labelLanguageChange_Click(object sender, EventArgs e)
		{
			// The dialog opens with the current culture; the new one is applied and the controls
			// refreshed only when the user confirms with OK.
			ChangeLanguageFrm frm = new ChangeLanguageFrm(LanguageManager.GetLanguage());
			        
            if (frm.ShowDialog() == DialogResult.OK)
            {
				LanguageManager.SetLanguage( frm.LanguageSelected);
				setLangSettings();
            }

		}
		
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		
		/// <summary>
		/// Creates the controls, applies layout and text from the form's resource file, and wires
		/// the event handlers. The form has no border, so it is moved through the mouse handlers on
		/// the form and on labelMemo.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainFrm));
			this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.복사ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.labelMemo = new System.Windows.Forms.Label();
			this.progressBar1 = new System.Windows.Forms.ProgressBar();
			this.buttonClose = new System.Windows.Forms.Button();
			this.pictureBoxSearchButton = new System.Windows.Forms.PictureBox();
			this.pictureBoxUpdateButton = new System.Windows.Forms.PictureBox();
			this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
			this.labelInfo = new System.Windows.Forms.Label();
			this.textBoxClubname = new System.Windows.Forms.TextBox();
			this.listView1 = new System.Windows.Forms.ListView();
			this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
			this.pictureBoxClubSearch = new System.Windows.Forms.PictureBox();
			this.labelTitle = new System.Windows.Forms.Label();
			this.labelLanguageChange = new System.Windows.Forms.Label();
			this.contextMenuStrip1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxSearchButton)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxUpdateButton)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxClubSearch)).BeginInit();
			this.SuspendLayout();
			// 
			// contextMenuStrip1
			// 
			this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
									this.복사ToolStripMenuItem});
			this.contextMenuStrip1.Name = "contextMenuStrip1";
			resources.ApplyResources(this.contextMenuStrip1, "contextMenuStrip1");
			// 
			// 복사ToolStripMenuItem
			// 
			this.복사ToolStripMenuItem.Name = "복사ToolStripMenuItem";
			resources.ApplyResources(this.복사ToolStripMenuItem, "복사ToolStripMenuItem");
			// 
			// labelMemo
			// 
			this.labelMemo.BackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources(this.labelMemo, "labelMemo");
			this.labelMemo.ForeColor = System.Drawing.Color.White;
			this.labelMemo.Name = "labelMemo";
			this.labelMemo.MouseDown += new System.Windows.Forms.MouseEventHandler(this.MainFrm_MouseDown);
			this.labelMemo.MouseMove += new System.Windows.Forms.MouseEventHandler(this.MainFrm_MouseMove);
			// 
			// progressBar1
			// 
			resources.ApplyResources(this.progressBar1, "progressBar1");
			this.progressBar1.Name = "progressBar1";
			// 
			// buttonClose
			// 
			this.buttonClose.BackColor = System.Drawing.Color.DimGray;
			this.buttonClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			resources.ApplyResources(this.buttonClose, "buttonClose");
			this.buttonClose.Name = "buttonClose";
			this.buttonClose.UseVisualStyleBackColor = false;
			this.buttonClose.Click += new System.EventHandler(this.buttonClose_Click);
			// 
			// pictureBoxSearchButton
			// 
			this.pictureBoxSearchButton.BackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources(this.pictureBoxSearchButton, "pictureBoxSearchButton");
			this.pictureBoxSearchButton.Name = "pictureBoxSearchButton";
			this.pictureBoxSearchButton.TabStop = false;
			this.pictureBoxSearchButton.Click += new System.EventHandler(this.pictureBoxSearchButton_Click);
			// 
			// pictureBoxUpdateButton
			// 
			this.pictureBoxUpdateButton.BackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources(this.pictureBoxUpdateButton, "pictureBoxUpdateButton");
			this.pictureBoxUpdateButton.Name = "pictureBoxUpdateButton";
			this.pictureBoxUpdateButton.TabStop = false;
			this.pictureBoxUpdateButton.Click += new System.EventHandler(this.pictureBoxUpdateButton_Click);
			// 
			// openFileDialog1
			// 
			this.openFileDialog1.FileName = "openFileDialog1";
			// 
			// labelInfo
			// 
			this.labelInfo.BackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources(this.labelInfo, "labelInfo");
			this.labelInfo.ForeColor = System.Drawing.Color.Silver;
			this.labelInfo.Name = "labelInfo";
			// 
			// textBoxClubname
			// 
			resources.ApplyResources(this.textBoxClubname, "textBoxClubname");
			this.textBoxClubname.Name = "textBoxClubname";
			// 
			// listView1
			// 
			this.listView1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.listView1.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
									this.columnHeader1,
									this.columnHeader2,
									this.columnHeader3});
			this.listView1.FullRowSelect = true;
			resources.ApplyResources(this.listView1, "listView1");
			this.listView1.MultiSelect = false;
			this.listView1.Name = "listView1";
			this.listView1.UseCompatibleStateImageBehavior = false;
			this.listView1.View = System.Windows.Forms.View.Details;
			// 
			// columnHeader1
			// 
			resources.ApplyResources(this.columnHeader1, "columnHeader1");
			// 
			// columnHeader2
			// 
			resources.ApplyResources(this.columnHeader2, "columnHeader2");
			// 
			// columnHeader3
			// 
			resources.ApplyResources(this.columnHeader3, "columnHeader3");
			// 
			// pictureBoxClubSearch
			// 
			resources.ApplyResources(this.pictureBoxClubSearch, "pictureBoxClubSearch");
			this.pictureBoxClubSearch.Name = "pictureBoxClubSearch";
			this.pictureBoxClubSearch.TabStop = false;
			this.pictureBoxClubSearch.Click += new System.EventHandler(this.pictureBoxClubSearch_Click);
			// 
			// labelTitle
			// 
			this.labelTitle.BackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources(this.labelTitle, "labelTitle");
			this.labelTitle.ForeColor = System.Drawing.Color.White;
			this.labelTitle.Name = "labelTitle";
			// 
			// labelLanguageChange
			// 
			this.labelLanguageChange.BackColor = System.Drawing.Color.Transparent;
			this.labelLanguageChange.ForeColor = System.Drawing.Color.White;
			resources.ApplyResources(this.labelLanguageChange, "labelLanguageChange");
			this.labelLanguageChange.Name = "labelLanguageChange";
			this.labelLanguageChange.Click += new System.EventHandler(this.labelLanguageChange_Click);
			// 
			// MainFrm
			// 
			this.BackColor = System.Drawing.Color.White;
			this.BackgroundImage = Properties.Resources.background;
			resources.ApplyResources(this, "$this");
			this.Controls.Add(this.labelLanguageChange);
			this.Controls.Add(this.labelTitle);
			this.Controls.Add(this.labelInfo);
			this.Controls.Add(this.textBoxClubname);
			this.Controls.Add(this.pictureBoxClubSearch);
			this.Controls.Add(this.listView1);
			this.Controls.Add(this.buttonClose);
			this.Controls.Add(this.pictureBoxUpdateButton);
			this.Controls.Add(this.pictureBoxSearchButton);
			this.Controls.Add(this.labelMemo);
			this.Controls.Add(this.progressBar1);
			this.DoubleBuffered = true;
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "MainFrm";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainFrm_FormClosing);
			this.Load += new System.EventHandler(this.MainFrm_Load);
			this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.MainFrm_MouseDown);
			this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.MainFrm_MouseMove);
			this.contextMenuStrip1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxSearchButton)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxUpdateButton)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxClubSearch)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
	
	//Language Resource manager..
	public class LanguageManager{

		/// <summary>
		/// Sets the culture used by later Resources.Lang lookups; values already shown on controls
		/// change only when they are reapplied.
		/// </summary>
		public static void SetLanguage( System.Globalization.CultureInfo culture ){
			Resources.Lang.Culture = culture;

		}
		
		/// <summary>
		/// Returns the culture Resources.Lang currently uses, which the language dialog takes as
		/// its starting choice.
		/// </summary>
		public static System.Globalization.CultureInfo GetLanguage(){
			return Resources.Lang.Culture;
		}
	}
	
	/// <summary>
	/// Pairs the two supported language codes with their cultures.
	/// </summary>
	public struct Languages{
        public const String KOREAN = "ko-KR";
        public const String ENGLISH = "en-US";

        /// <summary>
        /// Returns a new array each call, with Korean first and English second.
        /// </summary>
        public static String[] GetByArray()
        {
            return new String[] { KOREAN, ENGLISH };
        }

        /// <summary>
        /// Any code other than the two constants, null included, falls back to an English culture.
        /// </summary>
        public static System.Globalization.CultureInfo GetLanguageCulture(string lang)
        {
            switch (lang)
            {
                case ENGLISH:
                    {
                        return new System.Globalization.CultureInfo(ENGLISH);
                    }
                case KOREAN:
                    {
                        return new System.Globalization.CultureInfo(KOREAN);
                    }
            }

            return new System.Globalization.CultureInfo(ENGLISH);
        }
    }

}
