/*
 * Declares the callback signatures used for log messages and packet notifications.
 */
using System;

namespace FENVITRO
{
    public delegate void LogEventHandler(string category, string msg);
    public delegate void PacketEventHandler(Object data, int gubun);
}
