// STAND-IN: replaces the card-code security library (DWSecurity), which cannot be had here.
// Card codes travel encrypted with a key the caller gives (the client uses the MD5 of the card's
// serial): Triple DES in ECB mode over the first 24 characters of the key, written as hex text.
// The pay-service stand-in encrypts with Encrypt, the client decrypts with Decrypt.
using System;
using System.Security.Cryptography;
using System.Text;

namespace DWSecurity
{
    public class DWSecurity
    {
        public string Encrypt(string code, string key)
        {
            using (ICryptoTransform t = CreateCipher(key).CreateEncryptor())
            {
                byte[] data = Encoding.ASCII.GetBytes(code);
                return BitConverter.ToString(t.TransformFinalBlock(data, 0, data.Length)).Replace("-", "");
            }
        }

        public string Decrypt(string code, string key)
        {
            byte[] data = new byte[code.Length / 2];
            for (int i = 0; i < data.Length; i++)
                data[i] = Convert.ToByte(code.Substring(i * 2, 2), 16);
            using (ICryptoTransform t = CreateCipher(key).CreateDecryptor())
                return Encoding.ASCII.GetString(t.TransformFinalBlock(data, 0, data.Length));
        }

        /// <summary>
        /// Groups the digits by four for reading, e.g. 123456789012 gives 1234-5678-9012.
        /// </summary>
        public string FormatPINCode(string pin)
        {
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < pin.Length; i += 4)
            {
                if (sb.Length > 0) sb.Append('-');
                sb.Append(pin.Substring(i, Math.Min(4, pin.Length - i)));
            }
            return sb.ToString();
        }

        private static TripleDES CreateCipher(string key)
        {
            TripleDES des = TripleDES.Create();
            des.Key = Encoding.ASCII.GetBytes(key.Substring(0, 24));
            des.Mode = CipherMode.ECB;
            des.Padding = PaddingMode.PKCS7;
            return des;
        }
    }
}
