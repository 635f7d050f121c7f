/*
 * Steps for applying submitted input: apply focus, find the target screen and field by screen kind
 * and field ID, process fields and fire an action field's event.
 */
using ixrinia.Fields;
using ixrinia.ApplicationContext;

namespace obderio.Web
{
    public interface IProcessInputHandler
    {
        void ApplyFocusToScreen(ActionConversionResult action);
        Screen FindTargetScreen(InputScreenType inputScreen, int fieldID, out Field inputField);
        void ProcessFields(ActionConversionResult action);
        bool TriggerActionFieldEvent(Screen targetScreen, Field actionField, ActionConversionResult action);
    }
}
