/*
 * Encrypts strings with Triple DES under a key and IV derived from a password string, and renders
 * the ciphertext as text: the byte count, then one dot-prefixed two-character token per byte taken
 * from the cmap alphabet. The two Encrypt overloads produce that text. The string Decrypt parses
 * it back into bytes with GetMapping and reverses the cipher, while the byte-array Decrypt takes
 * raw ciphertext. All four methods derive key and IV in the same way, so output only round-trips
 * when both sides pass the same password string.
 */
using System;
using System.Text;
using System.Security.Cryptography;
using System.IO;

namespace NorraTor.Function
{
    public class AGSecurity
    {
        public AGSecurity()
        {
        }
        /// <summary>
        /// The 26-symbol alphabet is shared by encoding and decoding: a byte b becomes cmap[b / 26]
        /// followed by cmap[b % 26], so the first symbol index is at most 9 (255 / 26) and the
        /// second at most 25.
        /// </summary>
        private static char[] cmap = new char[] { 'a', 'b', 'c', 'd', 'e', 'f', 'o', 'p', 'q', 'r', 's', 't', '0', '1', '2', 'x', '4', '3', 'g', 'h', 'i', 'j', 'k', 'l', 'm', 'n' };
        /// <summary>
        /// Reverse lookup into cmap that returns the index of gc, or 0 when the character is not in
        /// the table, so an unknown symbol decodes like cmap[0] instead of failing.
        /// </summary>
        private byte GetMapping(char gc)
        {
            for (byte i = 0; i < 26; i++)
            {
                if (cmap[i] == gc) return i;
            }
            return 0;
        }
        public static String Encrypt(string encryptStr, string input)
        {
            // Note: Must use the same input value to encrypt original and encrypt later
            PasswordDeriveBytes pdb = new PasswordDeriveBytes(input, null);

            // The key takes the first 24 bytes of the derived stream and the IV the next 8. Every
            // method uses the same call order, which is what lets decryption reproduce the key and
            // IV used for encryption.
            byte[] key = pdb.GetBytes(24);
            byte[] IV = pdb.GetBytes(8);

            // ASCII encoding turns any non-ASCII character into '?', so such characters do not
            // survive a round trip.
            System.Text.Encoding ByteConverter = new System.Text.ASCIIEncoding();
            TripleDESCryptoServiceProvider des = new TripleDESCryptoServiceProvider();

            ICryptoTransform encryptor = des.CreateEncryptor(key, IV);
            MemoryStream ms = new MemoryStream();

            CryptoStream cs = new CryptoStream(ms, encryptor, CryptoStreamMode.Write);

            byte[] inputBytes = ByteConverter.GetBytes(encryptStr);
            cs.Write(inputBytes, 0, inputBytes.Length);
            // Writes the final padded block; with the default PKCS7 padding the ciphertext is a
            // whole number of 8-byte blocks, so a 5-character input gives 8 bytes.
            cs.FlushFinalBlock();

            ms.Position = 0;
            byte[] encryptedBytes = new byte[ms.Length];
            ms.Read(encryptedBytes, 0, (int)(ms.Length));
            cs.Close();

            // The text starts with the byte count, so 8 ciphertext bytes give "8" followed by
            // eight tokens; a byte of 200 gives 200 / 26 = 7 and 200 % 26 = 18, written as cmap[7]
            // then cmap[18].
            string rez = encryptedBytes.Length.ToString();
            for (int i = 0; i < encryptedBytes.Length; i++)
            {
                rez += string.Format(".{0}{1}", cmap[encryptedBytes[i] / 26], cmap[encryptedBytes[i] % 26]);
            }

            return rez;
        }
        /// <summary>
        /// Works like the two-argument overload, except that the password string is also the
        /// plaintext.
        /// </summary>
        public static String Encrypt(string input)
        {
            // Note: Must use the same input value to encrypt original and encrypt later
            PasswordDeriveBytes pdb = new PasswordDeriveBytes(input, null);

            byte[] key = pdb.GetBytes(24);
            byte[] IV = pdb.GetBytes(8);

            System.Text.Encoding ByteConverter = new System.Text.ASCIIEncoding();
            TripleDESCryptoServiceProvider des = new TripleDESCryptoServiceProvider();

            ICryptoTransform encryptor = des.CreateEncryptor(key, IV);
            MemoryStream ms = new MemoryStream();

            CryptoStream cs = new CryptoStream(ms, encryptor, CryptoStreamMode.Write);

            byte[] inputBytes = ByteConverter.GetBytes(input);
            cs.Write(inputBytes, 0, inputBytes.Length);
            cs.FlushFinalBlock();

            ms.Position = 0;
            byte[] encryptedBytes = new byte[ms.Length];
            ms.Read(encryptedBytes, 0, (int)(ms.Length));
            cs.Close();

            string rez = encryptedBytes.Length.ToString();
            for (int i = 0; i < encryptedBytes.Length; i++)
            {
                rez += string.Format(".{0}{1}", cmap[encryptedBytes[i] / 26], cmap[encryptedBytes[i] % 26]);
            }

            return rez;
        }
        /// <summary>
        /// Decrypts raw ciphertext bytes and decodes the result as UTF-8; a wrong password or
        /// damaged data can make FlushFinalBlock throw a CryptographicException.
        /// </summary>
        public String Decrypt(byte[] encryptedBytes, String input)
        {
            // Note: Must use the same input value to encrypt original and encrypt later 
            PasswordDeriveBytes pdb = new PasswordDeriveBytes(input, null);
            byte[] key = pdb.GetBytes(24);
            byte[] IV = pdb.GetBytes(8);

            System.Text.Encoding ByteConverter = new System.Text.UTF8Encoding();
            TripleDESCryptoServiceProvider des = new TripleDESCryptoServiceProvider();

            ICryptoTransform decryptor = des.CreateDecryptor(key, IV);
            MemoryStream ms = new MemoryStream();

            CryptoStream cs = new CryptoStream(ms, decryptor, CryptoStreamMode.Write);

            cs.Write(encryptedBytes, 0, encryptedBytes.Length);
            cs.FlushFinalBlock();

            ms.Position = 0;
            byte[] decryptedBytes = new byte[ms.Length];
            ms.Read(decryptedBytes, 0, (int)(ms.Length));
            cs.Close();

            return ByteConverter.GetString(decryptedBytes);

        }
        public String Decrypt(string encryptedStr, String input)
        {
            // Note: Must use the same input value to encrypt original and encrypt later 
            PasswordDeriveBytes pdb = new PasswordDeriveBytes(input, null);
            byte[] key = pdb.GetBytes(24);
            byte[] IV = pdb.GetBytes(8);

            byte[] encryptedBytes;
            // Splitting on '.' with empty entries removed yields the count in arr[0] and one token
            // per byte; an empty string leaves arr empty, and arr[0] then throws.
            string[] arr = encryptedStr.Split(new char[] { '.' }, StringSplitOptions.RemoveEmptyEntries);
            int lenTotal;
            // Returns null when the count is not a number or does not match the number of tokens;
            // for example, "3.ab.cd" has 2 tokens and is rejected.
            if (!int.TryParse(arr[0], out lenTotal) || lenTotal != (arr.Length - 1)) return null;

            encryptedBytes = new byte[lenTotal];
            for (int i = 0; i < lenTotal; i++)
            {
                if (arr[i + 1].Length != 2) return null;
                // Inverts the Encrypt mapping as first index * 26 + second index. Tokens from
                // Encrypt stay within 0..255, while larger sums are truncated by the byte cast.
                encryptedBytes[i] = (byte)(GetMapping(arr[i + 1][0]) * 26 + GetMapping(arr[i + 1][1]));
            }

            System.Text.Encoding ByteConverter = new System.Text.ASCIIEncoding();
            TripleDESCryptoServiceProvider des = new TripleDESCryptoServiceProvider();

            ICryptoTransform decryptor = des.CreateDecryptor(key, IV);
            MemoryStream ms = new MemoryStream();

            CryptoStream cs = new CryptoStream(ms, decryptor, CryptoStreamMode.Write);

            cs.Write(encryptedBytes, 0, encryptedBytes.Length);
            cs.FlushFinalBlock();

            ms.Position = 0;
            byte[] decryptedBytes = new byte[ms.Length];
            ms.Read(decryptedBytes, 0, (int)(ms.Length));
            cs.Close();

            // Decodes as ASCII, matching the encoding used by Encrypt.
            return ByteConverter.GetString(decryptedBytes);
        }
    }
}
