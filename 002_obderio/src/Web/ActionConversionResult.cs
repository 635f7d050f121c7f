/*
 * Holds input and focus positions for an action. Numeric fields default to -1, both screen fields
 * default to the active screen, and the strings start as null.
 */
namespace obderio.Web
{
    public class ActionConversionResult
    {
        public string InputAction { get; set; }
        public InputScreenType InputScreen { get; set; } = InputScreenType.ActiveScreen;
        public int InputFieldID { get; set; } = -1;
        public int InputRow { get; set; } = -1;
        public int InputColumn { get; set; } = -1;
        public int InputFocusID { get; set; } = -1;
        public InputScreenType FocusScreen { get; set; } = InputScreenType.ActiveScreen;
        public int InputFocusRow { get; set; } = -1;
        public int InputFocusColumn { get; set; } = -1;
        public string LastOption { get; set; }
        public string OldOptionValue { get; set; }
    }
}
