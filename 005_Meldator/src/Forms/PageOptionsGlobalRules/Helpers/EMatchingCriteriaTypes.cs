/*
 * Enumerates the kinds of matching criterion, numbered from zero in declaration order.
 */
using System.ComponentModel.Design;

namespace Meldator.Forms.PageOptionsGlobalRules.Helpers
{
  public enum EMatchingCriteriaTypes
  {
    TEXT,
    FIELD,
    DISPLAYFILE,
    WINDOW
  }
}
