/*
 * Encrypts and decrypts strings and byte arrays with Blowfish in ECB mode through BlowFishCS,
 * using one static key shared by every method. Each call builds a fresh BlowFish from that key, so
 * no cipher state carries between calls. Some string methods pad plaintext with NULs or trim NULs
 * after decrypting.
 */
using System;



using System.Text;

using BlowFishCS;

namespace BlowfishWrapper

{
    public class CBlowfishCryptor

    {

        #region variables

        #region static variable

        /// <summary>
        /// Every BlowFish constructor below receives this key, so data encrypted here decrypts only
        /// with the same key.
        /// </summary>
        static byte[] m_pKey = new byte[] { 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00 };

        #endregion static variable

        #endregion variables

        #region Functions

        #region Static Functions

        #region Blowfish Decrypt

        public static string BDSDecryptString(byte[] pEncryptedText)

        {

            BlowFish pBF = new BlowFish(m_pKey);

            // Encoding.Default depends on runtime and system, and unlike the string overload this
            // result keeps its trailing NULs.
            string sEncryptedString = Encoding.Default.GetString(pEncryptedText);

            return pBF.Decrypt_ECB(sEncryptedString);

        }

        public static string BDSDecryptString(string sEncryptedString)
        {
            BlowFish pBF = new BlowFish(m_pKey);
            // Removes the NUL padding that BESEncryptString appends before encrypting.
            return pBF.Decrypt_ECB(sEncryptedString).TrimEnd('\0');




        }


        #endregion Blowfish Decrypt


        static public string BESEncryptString(string sPlainText)

        {

            int nIndex;

            // nIndex receives the length modulo 8; for example, length 13 gives 5, so 3 NULs pad
            // it to 16.
            Math.DivRem(sPlainText.Length, 8, out nIndex);

            if (nIndex != 0)
            {

                sPlainText = sPlainText.PadRight(sPlainText.Length + (8 - nIndex), '\0');

            }

            BlowFish pBF = new BlowFish(m_pKey);

            return pBF.Encrypt_ECB(sPlainText);

        }


        public static string BlowfishDecryptString(byte[] pCipherText)

        {

            BlowFish pBF = new BlowFish(m_pKey);

            var xResult = pBF.Decrypt_ECB(pCipherText);

            // Encoding.ASCII turns bytes above 127 into '?', and trailing NULs are trimmed.
            return Encoding.ASCII.GetString(xResult).TrimEnd('\0');

        }


        public static byte[] BlowfishEncryptString(string sPlainText)

        {

            BlowFish pBF = new BlowFish(m_pKey);

            return pBF.Encrypt_ECB(Encoding.ASCII.GetBytes(sPlainText));

        }



        public static byte[] BlowfishDecryptBytes(byte[] pEncryptedBytes)
        {

            BlowFish pBF = new BlowFish(m_pKey);

            return pBF.Decrypt_ECB(pEncryptedBytes);

        }


        public static byte[] BlowfishEncryptBytes(byte[] pPlainBytes)
        {

            BlowFish pBF = new BlowFish(m_pKey);

            return pBF.Encrypt_ECB(pPlainBytes);

        }


        #endregion Static Functions





        #endregion Functions

    }

}
