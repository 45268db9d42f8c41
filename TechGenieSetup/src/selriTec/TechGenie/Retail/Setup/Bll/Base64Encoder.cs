using System;

namespace selriTec.TechGenie.Retail.Setup.Bll
{
    /// <summary>
    /// Standard Base64 encoding of a byte array, the format of the setup's settings.
    /// </summary>
    public class Base64Encoder
    {
        private readonly byte[] source;

        public Base64Encoder(byte[] input)
        {
            source = input;
        }

        public char[] GetEncoded()
        {
            return Convert.ToBase64String(source).ToCharArray();
        }
    }
}
