/*
 * Keeps shared state in a lazily created Common that GetInstance hands out, beside a DeviceInfo
 * record of the connected device. LogSystemWrite prints a timestamped line to the console, then
 * passes the category and message to any LogEvent subscribers; the map loader reports load
 * failures through it.
 */
using System;
using System.Reflection;

namespace FENVITRO
{
    /// <summary>
    /// What the last probe reply (command 01) told about the connected device.
    /// </summary>
    class DeviceInfo
    {
        public int frmVersion;
        public int deviceVersionYear;
        public int deviceVersionWeek;
        public bool isConnectDevice;
    }

    /// <summary>
    /// The program's one shared state: port settings, device, transfer progress and the loaded
    /// map.
    /// </summary>
    class Common
    {
        private static Common instance;

        public ComportLayer Comport;
        public DeviceInfo device = new DeviceInfo();
        public GniFileInfo Gnifileinfo = new GniFileInfo();

        public string LastAddress = "";
        public int LastSendSize;
        public int LastPhase;

        public event LogEventHandler LogEvent;

        public static Common GetInstance()
        {
            if (instance == null)
            {
                // The first call creates it and later calls return the same object, so state one
                // caller sets is seen by the others.
                instance = new Common();
            }
            return instance;
        }

        public object EnumFind(Type enumType, string name)
        {
            // Throws ArgumentException when the enum has no member with exactly this name.
            return Enum.Parse(enumType, name);
        }

        public string GetVersion()
        {
            return Assembly.GetExecutingAssembly().GetName().Version.ToString();
        }

        public void LogSystemWrite(string category, string msg)
        {
            Console.WriteLine("{0:yyyy-MM-dd HH:mm:ss} [{1}] {2}", DateTime.Now, category, msg);
            // Skipped when no handler is attached, but the console line is still written.
            if (LogEvent != null)
            {
                LogEvent(category, msg);
            }
        }
    }
}
