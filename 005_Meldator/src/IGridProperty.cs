/*
 * Contract for producing a property's value as a string from PropertySpecEventArgs.
 */
namespace Meldator
{
  internal interface IGridProperty
  {
    string GetPropertyValue(PropertySpecEventArgs e);
  }
}
