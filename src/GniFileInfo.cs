using System;
using System.Globalization;
using System.IO;
using System.Xml;

namespace FENVITRO
{
    /// <summary>
    /// The loaded map. A map file (.gni) is an XML document, compressed with gzip, whose root is
    /// Dataset.
    /// </summary>
    class GniFileInfo
    {
        public string Name = "";
        public string Comment = "";
        public DateTime CreationDatetime;
        public int Weeks;
        public int Club_count;
        /// <summary>
        /// [field, club]: row 0 the number, row 1 the country, row 2 the club's name.
        /// </summary>
        public string[,] Club_name = new string[3, 0];
        /// <summary>
        /// The data to send as hex text, two digits a byte.
        /// </summary>
        public string Course = "";
        public string Hole = "";

        /// <summary>
        /// Returns false, keeping the map held before, for a file that is not gzip, not XML, or
        /// whose root is not Dataset.
        /// </summary>
        public bool LoadGNIFile(string path)
        {
            XmlDocument doc = new XmlDocument();
            try
            {
                using (FileStream fileStream = File.OpenRead(path))
                {
                    MemoryStream xmlStream = GZipClass.ToGunZip(fileStream);
                    xmlStream.Position = 0;
                    doc.Load(xmlStream);
                }

                XmlElement root = doc.DocumentElement;
                if (root.Name != DefineClass.XML_DATASET)
                {
                    return false;
                }

                XmlNodeList clubs = root.SelectNodes(DefineClass.XML_CLUBLIST + "/" + DefineClass.XML_DATA);
                string[,] club_name = new string[3, clubs.Count];
                for (int i = 0; i < clubs.Count; i++)
                {
                    club_name[0, i] = GetText(clubs[i], DefineClass.XML_NO);
                    club_name[1, i] = GetText(clubs[i], DefineClass.XML_COUNTRY);
                    club_name[2, i] = GetText(clubs[i], DefineClass.XML_CLUBNAME);
                }

                DateTime creation = DateTime.Parse(GetText(root, DefineClass.XML_CREATIONDATETIME), CultureInfo.InvariantCulture);
                int weeks = int.Parse(GetText(root, DefineClass.XML_WEEKS));
                int club_count = int.Parse(GetText(root, DefineClass.XML_CLUBCOUNT));

                Name = GetText(root, DefineClass.XML_NAME);
                Comment = GetText(root, DefineClass.XML_COMMENT);
                CreationDatetime = creation;
                Weeks = weeks;
                Club_count = club_count;
                Club_name = club_name;
                Course = GetText(root, DefineClass.XML_COURSE);
                Hole = GetText(root, DefineClass.XML_HOLE);
            }
            catch (Exception ex)
            {
                Common.GetInstance().LogSystemWrite(this.GetType().ToString(), path + " : " + ex.Message);
                return false;
            }
            return true;
        }

        private static string GetText(XmlNode node, string name)
        {
            XmlNode child = node.SelectSingleNode(name);
            return child == null ? "" : child.InnerText.Trim();
        }
    }
}
