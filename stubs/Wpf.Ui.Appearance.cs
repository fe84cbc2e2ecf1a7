// Stand-in for the WPF-UI package, which the NuGet registry here does not serve: it only declares
// the namespace that Models/AppConfig.cs imports. Nothing in it is called.
namespace Wpf.Ui.Appearance
{
}
