/*
 * Async settings-form contract; without a modifier the interface is internal to its assembly.
 */
using System.Threading.Tasks;

namespace Meldator.SettingsForms
{
  interface ISettingsFormInterface
  {
    Task<bool> ValidateSettings(bool bTabClosing);
    Task RefreshContent();
  }
}
