using BlowfishWrapper;
using Xunit;

namespace Meldator.Tests
{
    public class BlowfishTests
    {
        // Saved connection passwords: BESEncryptString pads to whole blocks, BDSDecryptString
        // must give back exactly the password, whatever its length.
        [Theory]
        [InlineData("secret")]
        [InlineData("eightchr")]
        [InlineData("a longer pass phrase")]
        public void SavedPasswordComesBackUnchanged(string sPassword)
        {
            string sStored = CBlowfishCryptor.BESEncryptString(sPassword);

            Assert.NotEqual(sPassword, sStored);
            Assert.Equal(sPassword, CBlowfishCryptor.BDSDecryptString(sStored));
        }

        // Exodus traffic: the sent bytes are whole 8-byte blocks and decrypt back to the message.
        [Fact]
        public void ExodusMessageRoundTrip()
        {
            byte[] pCipher = CBlowfishCryptor.BlowfishEncryptString("*START 0123456789");

            Assert.Equal(24, pCipher.Length);
            Assert.Equal("*START 0123456789", CBlowfishCryptor.BlowfishDecryptString(pCipher));
        }
    }
}
