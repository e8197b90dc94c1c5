/*
 * Main window hosting MainFrame; its title comes from App's AppName when it is constructed.
 */
using System.Windows;

namespace AlbumMania.Views;

/// <summary>
/// Window1.xaml の相互作用ロジック
/// </summary>
public partial class Window1 : Window
{
    public Window1()
    {
        InitializeComponent();
        var app = (AlbumMania.App)Application.Current;
        Title = app.AppName;
    }
}
