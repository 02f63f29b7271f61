using System;

namespace FENVITRO
{
    class ChangeText
    {
        /// <summary>
        /// Two uppercase hex digits, as MainFrm writes the addresses that replies are compared with.
        /// </summary>
        public static string byteTostring(byte data)
        {
            return data.ToString("X2");
        }

        /// <summary>
        /// The bytes of hex text, two digits a byte: "242401" gives 24 24 01.
        /// </summary>
        public static byte[] stringTobyteArray(string hexstring)
        {
            byte[] data = new byte[hexstring.Length / 2];
            for (int i = 0; i < data.Length; i++)
            {
                data[i] = Convert.ToByte(hexstring.Substring(i * 2, 2), 16);
            }
            return data;
        }
    }
}
