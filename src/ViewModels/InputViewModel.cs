/*
 * Backs the text-input dialog: InputText is bound through the toolkit's generated property.
 * Confirm and Cancel find the open InputWindow among the application's windows and set its
 * DialogResult, which closes a window shown with ShowDialog.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using AlbumMania.Views;
using System.Windows;

namespace AlbumMania.ViewModels;

public partial class InputViewModel : ObservableObject
{
    [ObservableProperty]
    private string inputText = string.Empty;

    [RelayCommand]
    public void Confirm()
    {
        var windows = Application.Current.Windows;
        InputWindow? window = null;

        foreach (var w in windows)
        {
            // A window matches when its string form contains the type name; if several match, the
            // last one found wins, and with none the command does nothing.
            if ((w!).ToString()!.Contains("InputWindow"))
            {
                window = (InputWindow)w;
            }

        }

        if (window == null)
        {
            return;
        }
        window.DialogResult = true;
        // Tag carries the typed text out to the code that opened the dialog.
        window.Tag = InputText;

    }

    [RelayCommand]
    public void Cancel()
    {
        var windows = Application.Current.Windows;
        InputWindow? window = null;

        foreach (var w in windows)
        {
            if ((w!).ToString()!.Contains("InputWindow"))
            {
                window = (InputWindow)w;
            }

        }

        if (window == null)
        {
            return;
        }
        window.DialogResult = false;
    }
}
