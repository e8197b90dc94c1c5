/*
 * When the start date changes, the page reloads all memo items from file. It then shows the chosen
 * year and month followed by every memo whose Term contains that month as yyyy-MM.
 */
using AlbumMania.Helpers;
using AlbumMania.Models;
using AlbumMania.ViewModels;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using Button = System.Windows.Controls.Button;
using ContextMenu = System.Windows.Controls.ContextMenu;
using ListViewItem = System.Windows.Controls.ListViewItem;
using Point = System.Windows.Point;

namespace AlbumMania.Views;

/// <summary>
/// Page3.xaml の相互作用ロジック
/// </summary>
public partial class Page3 : Page
{
    ObservableCollection<MemoItem> メモ項目リスト = new();

    public Page3()
    {
        InitializeComponent();
    }

    private void DatePickerFrom_SelectedDateChanged(object sender, SelectionChangedEventArgs e)
    {
        // Reloaded on each change so the search sees the file's current contents.
        メモの項目リストの取得();
        var selectedDate = DatePickerFrom.SelectedDate;
        // A null date formats as empty, so the label reads just 未選択.
        開始月日.Text = $"{selectedDate:[yyyy年MM月]}" + メモの表示(selectedDate);
    }

    private void メモの項目リストの取得()
    {
        メモ項目リスト = ファイルの入出力.メモ項目群の読み込み();
    } // メモの項目リストの取得

    private string メモの表示(DateTime? dateValue)
    {
        if (dateValue == null)
        {
            return "未選択";
        }
        var memo = メモの検索(dateValue);
        return memo;
    }

    /// <summary>
    /// 指定月のメモを検索
    /// </summary>
    private string メモの検索(DateTime? dateValue)
    {
        string memos = string.Empty;

        if (dateValue == null)
        {
            return string.Empty;
        }

        foreach (var item in メモ項目リスト)
        {
            var searchString = ((DateTime)dateValue).ToString("yyyy-MM");
            // Substring match: the month string may appear anywhere in Term; with no match the
            // result is empty.
            if (item.Term.Contains(searchString))
            {
                if (item.Memo != null)
                {
                    // Null memos are skipped, and each kept memo is followed by a space, so the
                    // text ends in a space.
                    memos += item.Memo + " ";
                }
            }
        }
        return memos;
    }
}
