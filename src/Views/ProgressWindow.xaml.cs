/*
 * Progress window that only loads its layout from XAML.
 */
using System.Windows;
namespace AlbumMania.Views;

/// <summary>
/// ProgressWindow.xaml の相互作用ロジック
/// </summary>
public partial class ProgressWindow : Window
{

    public ProgressWindow()
    {
        InitializeComponent();
    }
}
