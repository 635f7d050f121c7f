/*
 * Option enums for global rule settings; each ends with Inherit, which gets the highest value in
 * its enum, and ETreatLastRowAs adds Description attributes.
 */
using System.ComponentModel;

namespace Meldator.HelperClasses.Enums
{
  public enum ETreatLastRowAs
  {
    /// <summary>
    /// The description text adds spacing the member name lacks, for code that displays choices by
    /// DescriptionAttribute.
    /// </summary>
    [Description("Message Subfile")]
    MessageSubfile,
    [Description("Regular Row")]
    RegularRow,
    Inherit
  }

  public enum EToggleStatusWithInherit
  {
    False,
    True,
    Inherit
  }

  public enum EFunctionKeyOpt
  {
    Text,
    Button,
    Link,
    Inherit
  }

  public enum EFunctionKeyPosition
  {
    Bottom,
    Left,
    Right,
    Inherit
  }

  public enum EMenuLinksFormat
  {
    Link,
    Button,
    Inherit
  }

  public enum EMenuLinksAddClass
  {
    None,
    Arrow,
    Inherit
  }

  public enum EAutoFormatting
  {
    None,
    Left,
    Right,
    Inherit
  }

  public enum EDisplayWindowAs
  {
    Window,
    Panel,
    Inherit
  }

  public enum EAutoFormatOpt
  {
    None,
    Auto,
    Custom,
    Inherit
  }
}
