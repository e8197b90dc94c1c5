/*
 * Start page with three buttons, each sending the main window's frame to one of the page instances
 * held as fields on App.
 */
using System.Windows;
using System.Windows.Controls;

namespace AlbumMania.Views;

/// <summary>
/// Page1.xaml の相互作用ロジック
/// </summary>
public partial class Page1 : Page
{
    public Page1()
    {
        InitializeComponent();
    }

    private void BtnDataBackup_Click(object sender, RoutedEventArgs e)
    {
        // ページを移動
        var window = (Window1)Application.Current.MainWindow!;
        var app = (App)Application.Current;
        // Navigating to App's stored instance keeps that page and its shared DataContext instead
        // of building a new page.
        window.MainFrame.Navigate(app.MyPage2);
    }

    private void BtnDisplayAlbum_Click(object sender, RoutedEventArgs e)
    {
        // ページを移動
        var window = (Window1)Application.Current.MainWindow!;
        var app = (App)Application.Current;
        window.MainFrame.Navigate(app.MyPage3);
    }

    private void BtnDisplayAlbumFromMemo_Click(object sender, RoutedEventArgs e)
    {
        // ページを移動
        var window = (Window1)Application.Current.MainWindow!;
        var app = (App)Application.Current;
        window.MainFrame.Navigate(app.MyPage4);
    }
}
