/*
 * Drives a serial link to a device: SendByte turns a text message into bytes, writes it, then
 * receivePacket polls the port for an 18-character reply and hands it to MsgParsing. MsgParsing
 * decodes the command code, records device details or checks the echoed address or size against
 * common.LastAddress and common.LastSendSize, and returns an integer status. The Common instance
 * from GetInstance carries that shared state and the log. Start must open the port first; until
 * then SendByte only returns 6.
 */
using System;
using System.Collections.Generic;
using System.IO.Ports;
using System.Text;
using System.Windows.Forms;

namespace FENVITRO
{
    /// <summary>
    /// Port settings copied into the SerialPort by the SerialControl constructor.
    /// </summary>
    struct ComportLayer
    {
        public string comPortName;
        public Handshake handshake;
        public int databits;
        public StopBits stopbits;
        public int baudrate;
        public Parity parity;
        public bool rts;
        public bool dtr;
    }

    class SerialControl
        {
            /// <summary>
            /// MsgParsing clears this on every return, including its error path; when no full reply
            /// arrives and receivePacket returns 1, it keeps whatever value it had.
            /// </summary>
            public bool IsSerialSending = false;
            SerialPort serialPort1 = new SerialPort();
            Common common = Common.GetInstance();

            /// <summary>
            /// With tryCount starting at 1 and the loop running while it is below this,
            /// receivePacket makes at most 6 read attempts; at the 300 ms read timeout that is
            /// about 1.8 seconds when no data comes.
            /// </summary>
            const int ERROR_COUNT = 7;
            /// <summary>
            /// Most bytes requested per Read; the 32-byte receive buffer leaves room for them.
            /// </summary>
            const int SIZE = 10;

            /// <summary>
            /// The port name set here can be replaced by Start. The 300 ms ReadTimeout bounds each
            /// receive attempt, and the 500 ms WriteTimeout makes a stalled write throw, which
            /// SendByte reports as 3.
            /// </summary>
            public SerialControl(ComportLayer comport)
            {
                serialPort1.BaudRate    = comport.baudrate;
                serialPort1.DataBits    = comport.databits;
                serialPort1.StopBits    = comport.stopbits;
                serialPort1.Parity      = comport.parity;
                serialPort1.PortName    = comport.comPortName;
                serialPort1.Handshake   = comport.handshake;
                serialPort1.Encoding    = System.Text.Encoding.ASCII;
                serialPort1.RtsEnable   = true;
                serialPort1.DtrEnable   = true;
                serialPort1.NewLine     = "\r\n";
                serialPort1.WriteTimeout = 500;
                serialPort1.ReadTimeout = 300;
                serialPort1.ReadBufferSize = 32;
                serialPort1.WriteBufferSize = 1024;
            }

            /// <summary>
            /// Unlike Close, this catches a failure while closing, logs it and returns false; an
            /// already closed port gives true.
            /// </summary>
            public bool close()
            {
                bool flag = true;
                try
                {
                    if(serialPort1.IsOpen)
                    {
                        serialPort1.Close();
                    }
                    flag = true; 
                }
                catch (Exception e)
                {
                    common.LogSystemWrite(this.GetType().ToString(), "시리얼 에러  : " + e.ToString());
                    flag = false;
                }
                return flag;
            }

            public bool isOpen()
            {
                return serialPort1.IsOpen;
            }

            /// <summary>
            /// Builds the reply as text, one converted byte at a time, across successive reads; the
            /// packet argument only appears in the error log.
            /// </summary>
            int receivePacket(string packet)
            {

                int SBSIZE = 32;
                byte[] recvbytesBuffer = new byte[SBSIZE];
                int tryCount = 1;
                StringBuilder recvMsg = new StringBuilder();

                while (tryCount < ERROR_COUNT)
                {
                    // Pumps the window message queue so the UI keeps responding while this loop
                    // blocks on reads.
                    Application.DoEvents();

                    try
                    {
                        if (serialPort1.IsOpen)
                        {
                            int readsize = serialPort1.Read(recvbytesBuffer, 0, SIZE);

                            if (readsize > 0)
                            {
                                // Change 24:Stuffing 
                                for (int i = 0; i < readsize; i++)
                                {
                                    // Two consecutive 0x24 bytes mark the start of a reply, so
                                    // text gathered so far is dropped and the builder restarts
                                    // with the marker; the pair is only seen when both bytes come
                                    // from the same Read, since the check needs i above 0.
                                    if( i>0 && recvbytesBuffer[i-1]==0x24 && recvbytesBuffer[i]==0x24 )
                                    {
                                        recvMsg.Remove(0, recvMsg.Length);
                                        recvMsg.Append("2424");
                                    }
                                    else
                                    {
                                        recvMsg.Append(ChangeText.byteTostring(recvbytesBuffer[i]));
                                    }

                                    // Eighteen characters form a complete reply; it is parsed at
                                    // once and any remaining bytes from this read are dropped.
                                    if (recvMsg.Length == 18)
                                    {
                                        string msg = recvMsg.ToString();
                                        recvMsg.Remove(0, recvMsg.Length);

                                        return MsgParsing(msg);
                                    }
                                    else if (recvMsg.Length > SBSIZE)
                                    {
                                        // Text that grows past 32 characters without landing on
                                        // exactly 18 is discarded, so the builder cannot grow
                                        // without bound.
                                        recvMsg.Remove(0, recvMsg.Length);
                                    }
                                }
                            }
                        }
                    }
                    catch (TimeoutException)
                    {
                        if (tryCount > ERROR_COUNT)
                        {
                            return 1;
                        }
                    }
                    catch (Exception e)
                    {
                        // Any other error ends the loop early and gives the same status 1 as
                        // running out of attempts.
                        common.LogSystemWrite(this.GetType().ToString(), string.Format("{0}Sending Error : {1}", packet, e.ToString()));
                        break;
                    }
                    finally
                    {
                        // Runs after reads, timeouts and errors alike, so a timeout with no data
                        // still uses up one attempt.
                        tryCount++;
                    }
                }

                return 1;
            }

            /// <summary>
            /// Opens the port under the given name only when it is closed. An already open port is
            /// logged as a failure and returns false, and errors while opening, such as a busy or
            /// missing port, are logged and also return false.
            /// </summary>
            public bool Start(String portname)
            {
                try
                {
                    if (serialPort1 != null && !serialPort1.IsOpen)
                    {
                        serialPort1.PortName = portname;
                        common.LogSystemWrite(this.GetType().ToString(), "Connecting : " + portname);
                        serialPort1.Open();
                        if (serialPort1.IsOpen == true)
                        {
                            common.LogSystemWrite(this.GetType().ToString(), FENVITRO.Resources.Lang.msg_open_serialport + " : " + portname);
                            return true;
                        }
                        else
                        {
                            return false;
                        }
                    }
                    else
                    {
                        common.LogSystemWrite(this.GetType().ToString(), FENVITRO.Resources.Lang.msg_fail_open_serialport);
                        return false;
                    }
                }
                catch (Exception e)
                {
                    common.LogSystemWrite(this.GetType().ToString(), FENVITRO.Resources.Lang.msg_fail_open_serialport + " : " + e.ToString());
                    return false;
                }
            }

            /// <summary>
            /// Reads fixed positions in the reply text: characters 4-5 hold the command code in
            /// hex, 6-7 a status, and 8-15 a payload. For example, a reply whose characters 4-5 are
            /// "03" takes the size branch and compares the eight hex digits at 8-15 with
            /// common.LastSendSize.
            /// </summary>
            public int MsgParsing(string packet)
            {
                string sts = "";
                int size;
                int flag = 0;
                try
                {
                    int Command = int.Parse(packet.Substring(4, 2), System.Globalization.NumberStyles.HexNumber);
                    switch (Command)
                    {
                        case 0x1:
                            {
                                // The firmware field is parsed as decimal, so hex letters in
                                // characters 8-11 throw and give 99; the year is a hex byte added
                                // to 2000, and the week is hex too, so "0A" gives week 10.
                                common.device.frmVersion = int.Parse(packet.Substring(8, 4));
                                common.device.deviceVersionYear = 2000 + int.Parse(packet.Substring(12, 2), System.Globalization.NumberStyles.HexNumber);
                                common.device.deviceVersionWeek = int.Parse(packet.Substring(14, 2), System.Globalization.NumberStyles.HexNumber);
                                common.LogSystemWrite(this.GetType().ToString(), string.Format("FIRMWARE Ver : 20{0} , MAP Ver : {1}year {2}weeks", common.device.frmVersion, common.device.deviceVersionYear, common.device.deviceVersionWeek));
                                common.device.isConnectDevice = true;
                                break;
                            }
                          
                        case 0x2:
                            {
                                sts = packet.Substring(6, 2);
                                string addr = packet.Substring(8, 8);
                                // Exact string comparison: the address echoed by the device must
                                // equal common.LastAddress, letter case included, or the result is
                                // 4.
                                if (addr.Equals(common.LastAddress))
                                {
                                    // A status other than "01" or "00" changes nothing and leaves
                                    // the result at 0.
                                    switch (sts)
                                    {
                                        case "01":
                                            flag = 0;
                                            // Clearing LastAddress means a repeated reply for the
                                            // same address would now count as a mismatch.
                                            common.LastAddress = "";
                                            break;
                                        case "00":
                                            IsSerialSending = false;
                                            common.LogSystemWrite(this.GetType().ToString(), string.Format("[{0}]  HEADER CRC ERROR ", packet));
                                            flag = 2;
                                            break;
                                    }
                                }
                                else
                                {
                                    IsSerialSending = false;
                                    common.LogSystemWrite(this.GetType().ToString(), string.Format("[{0}]  Commnd Mismatch , ADDR :{1}-{2}", packet, common.LastAddress, addr));
                                    flag = 4;
                                }
                                break;
                            }
                        case 0x3:
                            {
                                sts = packet.Substring(6, 2);
                                string sizeText = packet.Substring(8, 8);
                                // Eight hex digits, so "00000200" decodes to 512 before the
                                // comparison with common.LastSendSize.
                                size = int.Parse(sizeText,System.Globalization.NumberStyles.HexNumber);
                                if (size.Equals(common.LastSendSize))
                                {
                                    switch (sts)
                                    {
                                        case "01":
                                            flag = 0;
                                            common.LastAddress = "";
                                            break;
                                        case "00":
                                            IsSerialSending = false;
                                            common.LogSystemWrite(this.GetType().ToString(), string.Format("[{0}]  CRC Error ", packet));
                                            flag = 2;
                                            break;
                                    }
                                }
                                else
                                {
                                    IsSerialSending = false;
                                    common.LogSystemWrite(this.GetType().ToString(), string.Format("[{0}] Size mismatched , SIZE :{1}-{2}", packet, common.LastSendSize, size));
                                    flag = 5;
                                }
                                break;
                            }
                        case 0x4:
                            {
                                // Codes 4 and 5 only clear LastAddress and return 0; unknown codes
                                // return 0 with nothing changed.
                                common.LastAddress = "";
                                break;
                            }
                        case 0x5:
                            {
                                common.LastAddress = "";
                                break;
                            }
                        default:
                            {
                                break;
                            }
                    }
                }
                catch (Exception e)
                {
                    // Parse failures, such as non-hex text or a reply shorter than 16 characters
                    // passed in directly, log the error, reset both shared fields and return 99.
                    common.LogSystemWrite(this.GetType().ToString(), "Error : " + e.ToString());
                    IsSerialSending = false;
                    common.LastAddress = "";
                    return 99;
                }
                IsSerialSending = false;
                return flag;
            }

            public bool IsOpen()
            {
                return serialPort1.IsOpen;
            }

            /// <summary>
            /// Logs first, then closes only an open port; unlike close, exceptions while closing
            /// are not caught here.
            /// </summary>
            public bool Close()
            {
                common.LogSystemWrite(this.GetType().ToString(), "Serialport closing.");
                if (serialPort1.IsOpen)
                {
                    serialPort1.Close();
                }
                return true;
            }

            /// <summary>
            /// Returns 0 on success, 1 when no full reply arrives, 2 for a reported CRC error, 3
            /// when conversion or writing throws, 4 and 5 for address and size mismatches, 6 when
            /// the port is closed, and 99 when the reply cannot be parsed.
            /// </summary>
            public int SendByte(string msg)
            {
 
                if (serialPort1.IsOpen)
                {
                    try
                    {
                        byte[] sendBytes = ChangeText.stringTobyteArray(msg);
                        if (serialPort1 != null)
                        {
                            serialPort1.Write(sendBytes, 0, sendBytes.Length);
                        }

                        // The wait for the reply runs on the caller's thread, so SendByte blocks
                        // until a reply is parsed or the attempts run out.
                        return receivePacket(msg);
                    }
                    catch(Exception e)
                    {
                        common.LogSystemWrite("ERROR", e.ToString());
                        // Reached when conversion or Write throws, for instance a write timeout
                        // after 500 ms; receivePacket and MsgParsing catch their own errors, so
                        // they never lead here.
                        return 3;
                    }


                }
                else
                {
                    return 6;
                }
            }

        }
}
