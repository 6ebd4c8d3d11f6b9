using System;
using System.Linq;
using System.Text;
using System.Security.Cryptography;
using System.IO;

namespace App.Charting
{
    class LicenseValidator
    {
        //Salt value for encrypted data
        private static byte[] salt = Encoding.ASCII.GetBytes("SALT_PLACEHOLDER_0000000000");

        //Key and initialisation vector length in bytes (128 bit)
        private static int keySizeBytes = 16;

        /// <summary>
        /// Returns the SHA1 hash of the text as dash separated hex pairs
        /// </summary>
        public static string ComputeSha1Hex(string text)
        {
            // A 20-byte hash comes back as 59 characters: 40 hex digits joined by 19 dashes.
            var sha1 = new System.Security.Cryptography.SHA1CryptoServiceProvider();
            var bytes = Encoding.UTF8.GetBytes(text);
            var hash = sha1.ComputeHash(bytes);
            var hex = BitConverter.ToString(hash);
            return hex;
        }

        /// <summary>
        /// Reverses text, appends suffix, then turns the SHA1 of that into 8 groups of 5 uppercase
        /// hex digits joined by dashes.
        /// </summary>
        public static string BuildProductKey(string text, string suffix)
        {
            //Generate a Ticket value that is SHA1Encrypted and Hashed
            var sha1 = new System.Security.Cryptography.SHA1CryptoServiceProvider();

            int length = text.Length;
            char[] reversed = text.ToCharArray();
            for (int i = 0; i < length; i++)
            {
                reversed[i] = text[length - 1 - i];
            }
            string combined = (new string(reversed)) + (suffix);
            //SHA1 the information
            string hash = ComputeSha1Hex(combined);

            //Reduce the size to 47
            length = hash.Length;
            int count = 0;
            int groupPosition = 0;
            int groupSize = 5;
            // 40 hex digits plus 7 dashes is exactly 47, so the buffer fills with no trailing dash
            // after the last group.
            int maxLength = 49 - 2;
            char[] key = new char[maxLength];
            for (int i = 0; i < length; i++)
            {
                if (count < maxLength)
                {
                    // Dashes from ComputeSha1Hex are dropped so that only the hex digits are
                    // regrouped.
                    if (hash[i] == '-') continue;
                    key[count] = hash[i];
                    count++;
                    if (groupPosition == groupSize - 1 && count < maxLength)
                    {
                        key[count] = '-';
                        count++;
                        groupPosition = 0;
                    }
                    else groupPosition++;
                }
            }
            string productKey = new string(key);

            return productKey;
        }
        /// <summary>
        /// Validate an encrpted Licence Key - Licence keys are stored in a file that has to be decrypted
        /// </summary>
        /// <param name="licenseText">The encrypted licence content, or null to read it from the licence file</param>
        /// <returns>0 if valid, 1 if invalid, 2 if the licence file cannot be read</returns>
        public static int ValidateLicense(string licenseText)
        {
            string decrypted = null;

            //The password used
            Rfc2898DeriveBytes keyDerivation = new Rfc2898DeriveBytes("KEY_PASSWORD_PLACEHOLDER", salt);
            Rfc2898DeriveBytes ivDerivation = new Rfc2898DeriveBytes("IV_PASSWORD_PLACEHOLDER", salt);
            //Initilization Vector used within the Key
            byte[] iv = ivDerivation.GetBytes(keySizeBytes);
            // Both values come from the same salt at 16 bytes each, so AES runs with a 128-bit
            // key. They must match whatever was used with EncryptAes.
            byte[] key = keyDerivation.GetBytes(keySizeBytes);

            if (licenseText == null)
            {
                try
                {
                    licenseText = System.IO.File.ReadAllText(AppSettings.ProfilePath + @"/license3.mwlk");
                }
                catch
                {
                    //Unable to open file
                    return 2;
                }
            }

            // Any failure from here on gives 1, never 2. That covers bad Base64, a decrypt error
            // or too few lines.
            try
            {
                //Convert the returned data from the content file to bytes
                byte[] encrypted = Convert.FromBase64String(licenseText);

                decrypted = DecryptAes(encrypted, key, iv);
                System.IO.StringReader reader = new System.IO.StringReader(decrypted);
                // The first line is skipped and takes no part in the signature.
                reader.ReadLine(); //Last Update Date
                string licenceData = reader.ReadLine(); //Keylicence data
                string unlockPassword = reader.ReadLine(); //unlock password if needed
                string passwordHash = reader.ReadLine(); //password hash
                // A missing line reads as null. A null signature throws on Replace and ends as 1.
                string signature = reader.ReadLine(); //signiture

                // The signature covers the lines with their marker text still in place, so the
                // markers are stripped only after the comparison.
                decrypted = licenceData + unlockPassword + passwordHash + "SIGNATURE_SUFFIX_PLACEHOLDER";
                string expectedSignature = BuildProductKey(decrypted, "SIGNATURE_KEY_PLACEHOLDER");

                //Remove the NS verification
                signature = signature.Replace(" ;**", "");
                // AppSettings is changed only when the signature matches.
                if (expectedSignature != signature) return 1;

                //Change all the variables to the working variables
                licenceData = licenceData.Replace("UNLICENCED", "");
                unlockPassword = unlockPassword.Replace("LOCK___password___", "");
                passwordHash = passwordHash.Replace("___password__hash___", "");

                if (passwordHash.StartsWith("SAMPLE")) AppSettings.PrefixText = "SAMPLE SPECIAL RELEASE"; else
                    AppSettings.PrefixText = "LICENCED RELEASE";
                AppSettings.InfoText = passwordHash;
                AppSettings.ErrorText = licenceData;
                AppSettings.WarningText = unlockPassword;

                return 0;
            }
            catch
            {
                return 1;
            }
        }

        public static byte[] EncryptAes(string plainText, byte[] key, byte[] iv)
        {
            byte[] encrypted;
            using (AesCryptoServiceProvider aes = new AesCryptoServiceProvider())
            {
                aes.Mode = CipherMode.CBC;
                ICryptoTransform encryptor = aes.CreateEncryptor(key, iv);

                using (MemoryStream memoryStream = new MemoryStream())
                {
                    using (CryptoStream cryptoStream = new CryptoStream(memoryStream, encryptor, CryptoStreamMode.Write))
                    {
                        using (StreamWriter writer = new StreamWriter(cryptoStream))
                        {
                            writer.Write(plainText);
                        }
                        // Disposing the writer also closes the CryptoStream, which writes the
                        // final padded block. ToArray must come after that or the output is cut
                        // short.
                        encrypted = memoryStream.ToArray();
                    }
                }

            }

            return encrypted;
        }

        /// <summary>
        /// This is the inverse of EncryptAes and needs the same key, IV and CBC mode. A wrong key
        /// usually fails on padding and throws.
        /// </summary>
        public static string DecryptAes(byte[] cipherData, byte[] key, byte[] iv)
        {
            string plainText = null;

            using (AesCryptoServiceProvider aes = new AesCryptoServiceProvider())
            {
                aes.Mode = CipherMode.CBC;
                ICryptoTransform decryptor = aes.CreateDecryptor(key, iv);

                using (MemoryStream memoryStream = new MemoryStream(cipherData))
                {
                    using (CryptoStream cryptoStream = new CryptoStream(memoryStream, decryptor, CryptoStreamMode.Read))
                    {
                        using (StreamReader reader = new StreamReader(cryptoStream))
                        {
                            plainText = reader.ReadToEnd();
                        }
                    }
                }
            }

            return plainText;
        }
    }
}
