using System;

namespace FENVITRO
{
    class LRC
    {
        /// <summary>
        /// Two's complement of the 8-bit sum of the bytes that the hex text holds, so the bytes
        /// and the LRC add up to 0 modulo 256.
        /// </summary>
        public static byte Compute8bitBCDLRC(string hexstring)
        {
            byte sum = 0;
            foreach (byte b in ChangeText.stringTobyteArray(hexstring))
            {
                sum += b;
            }
            return (byte)(-sum);
        }
    }
}
