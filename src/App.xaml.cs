/*
 * Starts the app: it creates the output folder under My Documents if needed, shows Window1 and
 * puts the first page in its frame. It then gives all four page instances one shared
 * Page2ViewModel as their DataContext.
 */
using AlbumMania.Views;
using Microsoft.WindowsAPICodePack.Dialogs;
using System.IO;
using System.Windows;

namespace AlbumMania;

/// <summary>
/// App.xaml の相互作用ロジック
/// </summary>
public partial class App : Application
{
    public string AppName = "AlbumMania";
    public string 出力先フォルダ = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments), "TalbeDex", "AlbumMania");

    public Page4 MyPage4 = new();
    public Page3 MyPage3 = new();
    public Page2 MyPage2 = new();
    public Page1 MyPage1 = new();

    protected override void OnStartup(StartupEventArgs e)
    {
        base.OnStartup(e);

        Directory.CreateDirectory(出力先フォルダ);

        // ウィンドウ生成
        var window = new Window1();
        window.Show();

        // 最初に表示するページを指定
        window.MainFrame.Navigate(MyPage1);

        // ViewModel生成と代入
        var viewModel = new ViewModels.Page2ViewModel();
        // All four pages share one view model instance, so state changed on one page is visible on
        // the others.
        MyPage1.DataContext = viewModel;
        MyPage2.DataContext = viewModel;
        MyPage3.DataContext = viewModel;
        MyPage4.DataContext = viewModel;
    }

}
