/*
 * Maps WPF Dock values to the integers 1 to 4 (Left, Top, Right, Bottom) for bindings, and maps
 * those integers back. Input of the wrong type gives 0 in one direction and a null Dock in the
 * other.
 */
using System;
using System.Globalization;
using System.Windows.Controls;
using System.Windows.Data;

namespace PrintStation.Converters
{
  [ValueConversion(typeof(Dock), typeof(int))]
  internal class DockToIndexConverter : IValueConverter
  {
    /// <summary>
    /// Converts Dock to integer value
    /// </summary>
    /// <returns>Int representation of Dock</returns>
    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
      // 0 is returned for non-Dock input and for any Dock value outside the four cases below.
      int index = 0;
      if (!(value is Dock))
        return index;

      var dockValue = (Dock)value;
      switch (dockValue)
      {
        case Dock.Left:
          index = 1; break;
        case Dock.Top:
          index = 2; break;
        case Dock.Right:
          index = 3; break;
        case Dock.Bottom:
          index = 4; break;
      }

      return index;
    }

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
      // Stays null for non-int input or any int outside 1 to 4, so both 0 and 5 convert back to
      // null.
      Nullable<Dock> dockValue = null;
      if (!(value is int))
        return dockValue;

      var index = (int)value;
      switch (index)
      {
        case 1:
          dockValue = Dock.Left; break;
        case 2:
          dockValue = Dock.Top; break;
        case 3:
          dockValue = Dock.Right; break;
        case 4:
          dockValue = Dock.Bottom; break;
      }

      return dockValue;

    }

  }
}
