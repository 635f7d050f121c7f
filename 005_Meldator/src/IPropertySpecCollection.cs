/*
 * Contract for finding a PropertySpec by element type and property name.
 */
namespace Meldator
{
  public interface IPropertySpecCollection
  {
    PropertySpec GetPropertySpecByName(string sElementType, string sPropertyName);
  }
}
