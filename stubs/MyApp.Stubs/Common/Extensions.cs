// Stand-in for the ERP framework's MyApp.Common.Extensions (not available here).
using System.Reflection;

namespace MyApp.Common.Extensions;

public static class EnumExtensions
{
  /// <summary>The attribute of type <typeparamref name="TAttr"/> on the enum member, or null.</summary>
  public static TAttr GetAttribute<TAttr>(this Enum value) where TAttr : Attribute =>
    value.GetType().GetField(value.ToString())?.GetCustomAttribute<TAttr>();
}
