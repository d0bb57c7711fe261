/*
 * Text lookups after SetLanguage(1031): a format string by ResID, a text by "resource:key", an
 * unknown key, and GetError, which fills the error id, headline and message and passes the id to
 * the logging callback.
 */
using PRIVEVEX.Noah.CommonUtil;
using Xunit;

namespace Common.Tests
{
    public class TextTests
    {
        [Fact]
        public void TextsAreFoundByIdInTheLanguageSetOrInEnglish()
        {
            Text.SetLanguage(1031);
            Assert.Equal("Connection to the Noah server h:1 refused. x", string.Format(Text.GetString(ResID.NPERR_CONNECTION_REFUSED), "h", 1, "x"));
            Assert.Equal("Internet Update", Text.Get("InternetUpdatePlugInRes:Caption"));
            // An unknown key comes back as the key itself.
            Assert.Equal("NoSuchText", Text.Get("NoSuchText"));

            int errorID = -1, logged = -1;
            string headline, message;
            // The lambda receives the error id, so logged shows whether the callback ran.
            Text.GetError("PluginFailedToConnectToNoah", out errorID, out headline, out message, id => logged = id);
            Assert.Equal(1001, errorID);
            Assert.Equal(1001, logged);
            Assert.Equal("Connection failed", headline);
            Assert.Equal("The Internet update plug-in could not connect to Noah.", message);
        }
    }
}
