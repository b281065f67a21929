// Stand-in for the Xceed WPF Toolkit (Xceed.Wpf.Toolkit.dll): maps the toolkit's XAML namespace
// "http://schemas.xceed.com/wpf/xaml/toolkit" (xmlns:xctk in the designer's XAML) onto these types.
using System.Windows.Markup;

[assembly: XmlnsDefinition("http://schemas.xceed.com/wpf/xaml/toolkit", "Xceed.Wpf.Toolkit")]
[assembly: XmlnsDefinition("http://schemas.xceed.com/wpf/xaml/toolkit", "Xceed.Wpf.Toolkit.Primitives")]
