using System.Linq;
using ixrinia.Communications;
using ixrinia.Configuration;
using ixrinia.Fields;
using ixrinia.Utilities;
using obderio.Web.Configuration;
using Xunit;

namespace obderio.Tests
{
    public class HttpSettingsTests
    {
        [Fact]
        public void SettingsSurviveTheXmlRoundTrip()
        {
            var settings = new HttpSettings
            {
                SignonUsername = "user",
                SignonPassword = "secret",
                ConnectionName = "HOST1",
                StartupMacro = "Begin",
                ActiveSkin = "PostModernSkin",
                WebServicesNamespace = "urn:test",
                AdminsList = new[] { "admin1", "admin2" }
            };
            // A limit of 5 leaves room for both commands added below.
            settings.Commands.MaxCommands = 5;
            settings.Commands.Add("wrkactjob");
            settings.Commands.Add("dspmsg");
            settings.Display.BgAlignment = PictureAlignment.BottomRight;
            settings.Display.BgMaskColor = new LookColor(1, 2, 3);
            settings.Display.ScalingPercentage = 150;
            // The Message entry of the scheme is changed in place, and its formatted string is
            // compared after loading.
            var message = settings.Display.CurrentDisplayScheme[DisplayCategory.Message];
            message.IsFontBold = true;
            message.ForegroundColors[(int)HostColors.Red] = new LookColor(200, 10, 20);
            // Both the round trip and the defaults test start from the node of a default
            // HttpConfiguration.
            var emptyNode = XmlNodeSerialiser.Serialize(typeof(HttpConfiguration), new HttpConfiguration());

            var loaded = HttpSettings.Deserialize(HttpSettings.Serialize(settings, emptyNode));

            Assert.Equal(new[] { "user", "secret", "HOST1", "Begin", "PostModernSkin", "urn:test" },
                new[] { loaded.SignonUsername, loaded.SignonPassword, loaded.ConnectionName, loaded.StartupMacro, loaded.ActiveSkin, loaded.WebServicesNamespace });
            Assert.Equal(settings.AdminsList, loaded.AdminsList);
            Assert.Equal(5, loaded.Commands.MaxCommands);
            // Only the first two entries are compared, and they must come back in the order they
            // were added.
            Assert.Equal(new[] { "wrkactjob", "dspmsg" }, loaded.Commands.History.Take(2));
            Assert.Equal(PictureAlignment.BottomRight, loaded.Display.BgAlignment);
            // LookColor(1, 2, 3) prints as &H00030201: a 00 byte, then the third, second and first
            // components in hex.
            Assert.Equal("&H00030201", loaded.Display.BgMaskColor.ToHexString());
            Assert.Equal(150, loaded.Display.ScalingPercentage);
            Assert.Equal(message.ToFormattedString(), loaded.Display.CurrentDisplayScheme[DisplayCategory.Message].ToFormattedString());
        }

        [Fact]
        public void BlankValuesKeepTheDefaults()
        {
            // A blank configuration gives these defaults, and an empty admins list rather than
            // null.
            var loaded = HttpSettings.Deserialize(XmlNodeSerialiser.Serialize(typeof(HttpConfiguration), new HttpConfiguration()));

            Assert.Equal("Startup", loaded.StartupMacro);
            Assert.Equal(2, loaded.RedirectionDelay);
            Assert.Equal(PictureAlignment.TopCentre, loaded.Display.BgAlignment);
            Assert.Empty(loaded.AdminsList);
        }
    }
}
