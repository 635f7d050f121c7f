/*
 * Contract for handling a KeyDown event raised in a PropertyGrid.
 */
using System.Windows.Forms;

namespace Meldator.HelperClasses.TypeEditors
{
  public interface IKeyDownEventHandler
  {
    bool HandleKeyDown(KeyEventArgs e, PropertyGrid PropertyGrid);
  }
}
