// Replaces BlowFishCS.BlowFish (the outside Blowfish library used by 005's CBlowfishCryptor):
// only the members CBlowfishCryptor calls; the cipher itself is Portable.BouncyCastle's Blowfish engine.
// Byte forms work on raw bytes, padded with zeros to whole 8-byte blocks; string forms carry the
// cipher text as hex digits so that it can be stored in XML.
using System;
using System.Text;
using Org.BouncyCastle.Crypto.Engines;
using Org.BouncyCastle.Crypto.Parameters;

namespace BlowFishCS
{
    public class BlowFish
    {
        private const int BLOCK_SIZE = 8;
        private readonly byte[] m_pKey;

        public BlowFish(byte[] pKey)
        {
            m_pKey = (byte[])pKey.Clone();
        }

        public byte[] Encrypt_ECB(byte[] pPlain)
        {
            return Crypt(pPlain, true);
        }

        public byte[] Decrypt_ECB(byte[] pCipher)
        {
            return Crypt(pCipher, false);
        }

        public string Encrypt_ECB(string sPlain)
        {
            byte[] pCipher = Crypt(Encoding.UTF8.GetBytes(sPlain), true);
            StringBuilder sb = new StringBuilder(pCipher.Length * 2);
            foreach (byte b in pCipher)
                sb.Append(b.ToString("x2"));
            return sb.ToString();
        }

        public string Decrypt_ECB(string sCipherHex)
        {
            byte[] pCipher = new byte[sCipherHex.Length / 2];
            for (int i = 0; i < pCipher.Length; i++)
                pCipher[i] = Convert.ToByte(sCipherHex.Substring(i * 2, 2), 16);
            return Encoding.UTF8.GetString(Crypt(pCipher, false));
        }

        private byte[] Crypt(byte[] pIn, bool bEncrypt)
        {
            int nLength = (pIn.Length + BLOCK_SIZE - 1) / BLOCK_SIZE * BLOCK_SIZE;
            byte[] pData = new byte[nLength];
            Array.Copy(pIn, pData, pIn.Length);
            byte[] pOut = new byte[nLength];
            BlowfishEngine pEngine = new BlowfishEngine();
            pEngine.Init(bEncrypt, new KeyParameter(m_pKey));
            for (int nOffset = 0; nOffset < nLength; nOffset += BLOCK_SIZE)
                pEngine.ProcessBlock(pData, nOffset, pOut, nOffset);
            return pOut;
        }
    }
}
