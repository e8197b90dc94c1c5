/*
 * Text-input dialog whose constructor moves keyboard focus to the text box so typing can start at
 * once.
 */
using System.Windows;
namespace AlbumMania.Views;

/// <summary>
/// InputWindow.xaml の相互作用ロジック
/// </summary>
public partial class InputWindow : Window
{
    public string ResultText { get; private set; } = string.Empty;

    public InputWindow()
    {
        InitializeComponent();
        InputTextBox.Focus();
    }
}
