// Replaces Scintilla.Configuration.IScintillaConfig / ScintillaConfig (the outside editor's colouring
// configuration built from SciTE properties); the stand-in keeps the properties it was built from.
using Scintilla.Configuration.SciTE;

namespace Scintilla.Configuration
{
    public interface IScintillaConfig
    {
    }

    public class ScintillaConfig : IScintillaConfig
    {
        private readonly SciTEProperties m_Properties;

        public ScintillaConfig(SciTEProperties properties)
        {
            m_Properties = properties;
        }
    }
}
