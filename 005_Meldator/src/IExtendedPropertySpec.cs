using System;
using System.Collections.Generic;
using System.Collections;

namespace Meldator
{
  /// <summary>
  /// an interface to be implemented by any PropertySpec that takes a type convertor that extends
  /// Meldator.Type.StandardValuesConverter (such as the Meldator.Property.ExtendedStringConverter)
  /// </summary>
  /// <remarks>
  /// The StandardValuesConvertor list is created before the PropertySpec can be set within the
  /// PropertyGrid allowing any changes to the PropertySpec to be updated before it is set.
  /// This means that the Convertor must call the PropertySpec to Refresh that item's list because
  /// it did not exist when the list was created BEFORE the PropertySpec was set.
  /// </remarks>
  internal interface IExtendedPropertySpec
  {
    /// <summary>
    /// this method is used to update the list after the PropertySpec was set in the PropertyGrid
    /// </summary>
    /// <returns>the new list of items to be used as the convertor</returns>
    ICollection GetList();
  }
}
