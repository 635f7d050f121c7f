// Replaces Scintilla.ModifiedEventArgs (the outside editor control's text-modified event data).
using System;

namespace Scintilla
{
    public class ModifiedEventArgs : EventArgs
    {
    }
}
