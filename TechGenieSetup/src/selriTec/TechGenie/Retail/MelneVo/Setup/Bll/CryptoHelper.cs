/*
 * Converts text to and from Base64 by way of its UTF-8 bytes, handing the byte and character work
 * to Base64Encoder and Base64Decoder. Both methods are static and keep no state, so they can be
 * called in any order and the result of one can be fed to the other.
 */
using selriTec.TechGenie.Retail.Setup.Bll;
using System.Linq;
using System.Text;
using System.Security.AccessControl;
using System.Security.Principal;


namespace selriTec.TechGenie.Retail.MelneVo.Setup.Bll
{
    public class CryptoHelper
    {
        /// <summary>
        /// This is for Encrypting for Base 64 Algorithm
        /// </summary>
        public static string EncryptBase64(string Key)
        {
            byte[] inputBytes = System.Text.Encoding.UTF8.GetBytes(Key);
            Base64Encoder enc = new Base64Encoder(inputBytes);
            StringBuilder sb = new StringBuilder();

            sb.Append(enc.GetEncoded());
            return sb.ToString();
        }

        /// <summary>
        /// This is For Decrypting for Base 64 Algorithm
        /// </summary>
        public static string DecryptBase64(string Key)
        {
            StringBuilder sb = new StringBuilder();
            // Null or empty input skips the decoder entirely and yields an empty string.
            if (!string.IsNullOrEmpty(Key))
            {
                char[] EncodedChars = Key.ToCharArray();
                Base64Decoder dec = new Base64Decoder(EncodedChars);
                byte[] decoded = dec.GetDecoded();
                // The decoded bytes are read back as UTF-8, the same encoding EncryptBase64 uses,
                // so text passed through both methods comes back unchanged.
                sb.Append(System.Text.Encoding.UTF8.GetChars(decoded));
            }
            return sb.ToString();
        }

        
    }
}
