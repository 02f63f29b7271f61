/*
 * Holds shared constants: element names for the XML course data, the command strings sent to the
 * device, the program name and two sizes.
 */
using System;

namespace FENVITRO
{
    class DefineClass
    {
        public const string XML_DATASET = "Dataset";
        public const string XML_CLUBLIST = "ClubList";
        public const string XML_COUNTRY = "Country";
        public const string XML_CLUBNAME = "ClubName";
        public const string XML_DATA = "Data";
        public const string XML_COURSE = "Course";
        public const string XML_HOLE = "Hole";
        public const string XML_REGIONCODE = "Region";
        public const string XML_VERSION = "Version";
        public const string XML_NAME = "Name";
        public const string XML_COMMENT = "Comment";
        public const string XML_CLUBCOUNT = "ClubCount";
        public const string XML_CREATIONDATETIME = "CreationDateTime";
        public const string XML_WEEKS = "Weeks";
        public const string XML_NO = "No";
        public const string XML_ADDRESS = "Addr";
        public const string XML_LENGTH = "Length";

        /// <summary>
        /// Each command string starts with 2424, the same pair that receivePacket in SerialControl
        /// treats as the start of a reply; only the last two digits differ between commands.
        /// </summary>
        public const string PACKET_SEARCH = "242401";
        public const string PACKET_WRITE_START = "242404";
        public const string PACKET_HEADER_SEND = "242402";
        public const string PACKET_DATA_SEND = "242403";
        public const string PACKET_WRITE_END = "242405";

        public const string PROGRAMNAME = "GENIETIME";

        public const int PACKET_SIZE = 512;

        public const int LOG_SIZE = 1024;
    }

    
}
