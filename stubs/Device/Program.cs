// Stand-in for the handheld device, which these machines lack. It plays the device's side of
// the update protocol on standard input and output, so that socat can put it behind a
// pseudo-terminal (see stubs/with-device).
// Usage: Device.exe DUMP [FIRMWARE [YEAR [WEEK]]]
//   DUMP      file that receives the memory, from address 0 to the last byte written, on write end
//   FIRMWARE  up to four decimal digits, sent as two bytes (14 is sent as 00 14); default 14
//   YEAR      map year less 2000; default 15
//   WEEK      map week; default 26
using System;
using System.IO;

namespace Device
{
    static class Program
    {
        static Stream input = Console.OpenStandardInput();
        static Stream output = Console.OpenStandardOutput();

        static void Main(string[] args)
        {
            string dump = args[0];
            int firmware = args.Length > 1 ? int.Parse(args[1]) : 14;
            byte year = args.Length > 2 ? byte.Parse(args[2]) : (byte)15;
            byte week = args.Length > 3 ? byte.Parse(args[3]) : (byte)26;

            MemoryStream memory = new MemoryStream();
            uint address = 0;
            int size = 0;
            int previous = -1, current;

            // Every frame starts with 24 24 and a command byte.
            while ((current = input.ReadByte()) >= 0)
            {
                if (previous != 0x24 || current != 0x24)
                {
                    previous = current;
                    continue;
                }
                previous = -1;
                switch (input.ReadByte())
                {
                    case 0x01:
                        Reply(0x01, 0x01, (byte)Bcd(firmware / 100), (byte)Bcd(firmware % 100), year, week);
                        break;
                    case 0x04:
                        input.ReadByte();
                        Reply(0x04, 0x01, 0, 0, 0, 0);
                        break;
                    case 0x05:
                        input.ReadByte();
                        File.WriteAllBytes(dump, memory.ToArray());
                        Reply(0x05, 0x01, 0, 0, 0, 0);
                        break;
                    case 0x02:
                        {
                            byte[] header = Read(7);
                            bool good = Checks(header);
                            if (good)
                            {
                                address = (uint)(header[0] << 24 | header[1] << 16 | header[2] << 8 | header[3]);
                                size = header[4] << 8 | header[5];
                            }
                            Reply(0x02, (byte)(good ? 1 : 0), header[0], header[1], header[2], header[3]);
                            break;
                        }
                    case 0x03:
                        {
                            byte[] data = Read(size + 1);
                            bool good = Checks(data);
                            if (good)
                            {
                                memory.Position = address;
                                memory.Write(data, 0, size);
                            }
                            Reply(0x03, (byte)(good ? 1 : 0), (byte)(size >> 24), (byte)(size >> 16), (byte)(size >> 8), (byte)size);
                            break;
                        }
                }
            }
        }

        /// <summary>
        /// Two decimal digits as one byte that reads the same in hex: 14 gives 0x14.
        /// </summary>
        static int Bcd(int value)
        {
            return value / 10 << 4 | value % 10;
        }

        static byte[] Read(int count)
        {
            byte[] data = new byte[count];
            int done = 0, read;
            while (done < count && (read = input.Read(data, done, count - done)) > 0)
            {
                done += read;
            }
            return data;
        }

        /// <summary>
        /// The last byte is the LRC of the others: all of them add up to 0 modulo 256.
        /// </summary>
        static bool Checks(byte[] frame)
        {
            int sum = 0;
            foreach (byte b in frame)
            {
                sum += b;
            }
            return (sum & 0xFF) == 0;
        }

        static void Reply(byte command, byte status, byte b1, byte b2, byte b3, byte b4)
        {
            byte[] reply = { 0x24, 0x24, command, status, b1, b2, b3, b4, 0 };
            int sum = 0;
            for (int i = 2; i < 8; i++)
            {
                sum += reply[i];
            }
            reply[8] = (byte)(-sum);
            output.Write(reply, 0, reply.Length);
            output.Flush();
        }
    }
}
