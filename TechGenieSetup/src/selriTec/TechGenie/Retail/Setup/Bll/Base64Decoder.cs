using System;

namespace selriTec.TechGenie.Retail.Setup.Bll
{
    /// <summary>
    /// Standard Base64 decoding, the format of the setup's settings.
    /// </summary>
    public class Base64Decoder
    {
        private readonly char[] source;

        public Base64Decoder(char[] input)
        {
            source = input;
        }

        public byte[] GetDecoded()
        {
            return Convert.FromBase64CharArray(source, 0, source.Length);
        }
    }
}
