/*
 * Memo page whose code-behind only loads its layout; the list's selection handler does nothing.
 */
using System.Windows.Controls;

namespace AlbumMania.Views;

/// <summary>
/// Page4.xaml の相互作用ロジック
/// </summary>
public partial class Page4 : Page
{
    public Page4()
    {
        InitializeComponent();
    }

    private void MemoListView_SelectionChanged(object sender, SelectionChangedEventArgs e)
    {
    }
}
