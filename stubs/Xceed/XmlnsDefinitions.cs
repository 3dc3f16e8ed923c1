// Stand-in for the Xceed WPF toolkit (not served): its XAML namespace URI, mapped onto this assembly.
using System.Windows.Markup;

[assembly: XmlnsDefinition("http://schemas.xceed.com/wpf/xaml/toolkit", "Xceed.Wpf.Toolkit")]
