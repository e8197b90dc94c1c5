/*
 * Code-behind for the About window: one button closes it, and two hyperlink handlers open the
 * link's target through the shell. Both link handlers do nothing when the sender is not a
 * Hyperlink or has no NavigateUri.
 */
using System.Diagnostics;
using System.Windows;

namespace AlbumMania.Views;

/// <summary>
/// AboutWindow.xaml の相互作用ロジック
/// </summary>
public partial class AboutWindow : Window
{
    public AboutWindow()
    {
        InitializeComponent();
    }

    /// <summary>
    /// 閉じるボタンへ
    /// </summary>
    private void Close_Click(object sender, RoutedEventArgs e)
    {
        Close();
    }

    /// <summary>
    /// リンクへ
    /// </summary>
    private void Hyperlink_Click(object sender, RoutedEventArgs e)
    {
        if(sender is System.Windows.Documents.Hyperlink hyperlink && hyperlink.NavigateUri != null)
        {
            var url = hyperlink.NavigateUri.ToString();

            // UseShellExecute lets the shell open the URL with its registered handler; without it
            // the URL would be treated as a program to start.
            Process.Start(new ProcessStartInfo
            {
                FileName = url,
                UseShellExecute = true
            });
        }
    }

    private void HyperlinkBlog_Click(object sender, RoutedEventArgs e)
    {
        if (sender is System.Windows.Documents.Hyperlink hyperlink && hyperlink.NavigateUri != null)
        {
            var url = hyperlink.NavigateUri.ToString();

            Process.Start(new ProcessStartInfo
            {
                FileName = url,
                UseShellExecute = true
            });
        }
    }
}
