using System.Windows.Controls;

namespace AlbumMania.Views;

/// <summary>
/// Page2.xaml の相互作用ロジック
/// </summary>
public partial class Page2 : Page
{
    /// <summary>
    /// This page has no code-behind logic; its content comes from the shared view model.
    /// </summary>
    public Page2()
    {
        InitializeComponent();
    }
}
