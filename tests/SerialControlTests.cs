/*
 * Runs SerialControl against the device program on a real port, sending course and hole data and
 * reading back its memory dump. It also feeds MsgParsing hand-built reply frames to check the
 * codes it returns and the device state it sets in Common.
 */
using System;
using System.IO;
using System.IO.Ports;
using System.Linq;
using Xunit;

namespace FENVITRO.Tests
{
    public class SerialControlTests
    {
        Common common = Common.GetInstance();

        /// <summary>
        /// Needs the device stand-in: stubs/with-device puts its port and dump file in PORT and DUMP.
        /// </summary>
        [Fact]
        public void UpdateWritesCourseAndHoleDataIntoTheDevice()
        {
            // The bytes vary so that a misplaced byte shows up in the dump.
            string course = string.Concat(Enumerable.Range(0, 600).Select(i => (i * 7 % 256).ToString("X2")));
            string hole = string.Concat(Enumerable.Range(0, 300).Select(i => (255 - i % 256).ToString("X2")));

            using (MainFrm frm = new MainFrm())
            {
                frm.Show();
                FormParts.Call(frm, "initComport", "COM1", 19200, 8, "One", "None", "None");
                SerialControl serialcontrol = new SerialControl(common.Comport);
                FormParts.Set(frm, "serialcontrol", serialcontrol);
                Assert.True(serialcontrol.Start(Environment.GetEnvironmentVariable("PORT")));
                serialcontrol.SendByte(DefineClass.PACKET_SEARCH);
                // The reply to the search packet must mark the device connected.
                Assert.True(common.device.isConnectDevice);

                serialcontrol.SendByte("24240401");
                Assert.Equal(0, FormParts.Call(frm, "processSend", 0, course));
                // Hole data goes at 10240, which is hex 2800, so the dump holds the 600 course
                // bytes from 0 and the 300 hole bytes from 10240.
                Assert.Equal(0, FormParts.Call(frm, "processSend", 10240, hole));
                // Command 05 makes the device write its memory to DUMP before the file is read
                // below.
                serialcontrol.SendByte("24240501");
                serialcontrol.close();

                // Closing the window during an update drops the port: the next chunk fails.
                FormParts.Set(frm, "serialcontrol", null);
                // A null serialcontrol must make processSend return 3 rather than throw.
                Assert.Equal(3, FormParts.Call(frm, "processSend", 0, course));
            }

            byte[] memory = File.ReadAllBytes(Environment.GetEnvironmentVariable("DUMP"));
            Assert.Equal(ChangeText.stringTobyteArray(course), memory.Take(600));
            Assert.Equal(ChangeText.stringTobyteArray(hole), memory.Skip(10240));
        }

        [Fact]
        public void MsgParsingReadsTheDeviceReplies()
        {
            SerialControl serialcontrol = new SerialControl(new ComportLayer
            {
                comPortName = "COM1", baudrate = 19200, databits = 8,
                stopbits = StopBits.One, parity = Parity.None, handshake = Handshake.None
            });

            // The frame is 24 24, command 01, status 01, firmware 00 14, year 0F and week 1A,
            // followed by the LRC. It gives firmware 14, year 2000 + 15 and week 26.
            Assert.Equal(0, serialcontrol.MsgParsing("2424010100140F1AC1"));
            Assert.True(common.device.isConnectDevice);
            Assert.Equal(new[] { 14, 2015, 26 },
                new[] { common.device.frmVersion, common.device.deviceVersionYear, common.device.deviceVersionWeek });

            // LastAddress 00002800 is 10240. Command 02 replies echo an address: 00002800 with
            // status 00 is expected to give 2, and 00002900 with status 01 to give 4.
            common.LastAddress = "00002800";
            Assert.Equal(2, serialcontrol.MsgParsing("2424020000002800B2"));
            Assert.Equal(4, serialcontrol.MsgParsing("2424020100002900B0"));

            common.LastSendSize = 256;
            Assert.Equal(5, serialcontrol.MsgParsing("24240301000000FF00"));
            // A bare start marker, with no command or status, must give 99.
            Assert.Equal(99, serialcontrol.MsgParsing("2424"));
        }
    }
}
