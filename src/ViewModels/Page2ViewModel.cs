/*
 * Backs a WPF page that sorts photos into per-month folders by the date they were taken, browses
 * one month's photos at a time, and keeps free-text memos keyed by month. Memos are loaded from
 * the helper into the private list, changed there, written back in full or appended, and then
 * copied into the bound MemoItems collection sorted by Term. MyDisplayDate is the shared cursor:
 * the month commands move it, AddMemoItem and EditMonthMemo read it as the memo's month, and
 * DisplayPhotos reads it to pick the folder to list. Folder choices are saved to two text files
 * that the constructor reads back on the next start.
 */
using CommunityToolkit.Mvvm.Input;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using AlbumMania.Helpers;
using AlbumMania.Models;
using AlbumMania.Views;
using CommunityToolkit.Mvvm.ComponentModel;
using Microsoft.WindowsAPICodePack.Dialogs;
using System.Linq.Expressions;

namespace AlbumMania.ViewModels
{
    public partial class Page2ViewModel : ObservableObject
    {
        /// <summary>
        /// Paths read back from the helper before each photo listing; any file whose full path is
        /// in this list is left out of PhotoCollection.
        /// </summary>
        private List<string> 削除項目リスト= [];
        /// <summary>
        /// Working copy of the stored memos. Most commands reload it from the helper before
        /// changing it, and メモの検索 reads whatever it last held.
        /// </summary>
        private ObservableCollection<MemoItem> メモ項目リスト = [];
        /// <summary>
        /// Starts on today's date, restores the two folders chosen in an earlier session, and fills
        /// MemoItems from the stored memos.
        /// </summary>
        public Page2ViewModel()
        {
            MyDisplayDate = DateTime.Now.Date;
            SelectedFolderFrom = ファイルの入出力.ファイルの入力("PhotosFolder.txt");
            SelectedFolderTo = ファイルの入出力.ファイルの入力("CategoriesedFolder.txt");
            メモ項目リスト = ファイルの入出力.メモ項目群の読み込み();
            foreach (var item in メモ項目リスト)
            {
                MemoItems.Add(item);
            }
            var sortedItems = MemoItems.OrderBy(q => q.Term);
            // A new sorted collection is assigned rather than sorting in place, so the property
            // setter raises a change notification and the bound list shows the sorted order.
            MemoItems = new ObservableCollection<MemoItem>(sortedItems);
        }
        private InputWindow? Dialog { get; set; }

        /// <summary>
        /// Reloads the memos and shows only those whose text contains SearchText, in the order the
        /// helper returns them.
        /// </summary>
        [RelayCommand]
        public void SearchMemo()
        {
            メモ項目リスト = ファイルの入出力.メモ項目群の読み込み();
            MemoItems.Clear();
            foreach (var item in メモ項目リスト)
            {
                // Contains is an ordinal, case-sensitive match, and an empty SearchText matches
                // every memo that has text.
                if (item.Memo != null && item.Memo.Contains(SearchText))
                {
                    if (item != null)
                        MemoItems.Add(item);
                }
            }
        }
        /// <summary>
        /// Empties the search box and shows every stored memo again, sorted by Term.
        /// </summary>
        [RelayCommand]
        public void ClearSearch()
        {
            SearchText = string.Empty;
            メモ項目リスト = ファイルの入出力.メモ項目群の読み込み();
            MemoItems.Clear();
            foreach (var item in メモ項目リスト)
            {
                    MemoItems.Add(item);
            }
            var sortedItems = MemoItems.OrderBy(q => q.Term);
            MemoItems = new ObservableCollection<MemoItem>(sortedItems);
        }
        [ObservableProperty]
        private string searchText = string.Empty;
        [ObservableProperty]
        private string selectedDateText = string.Empty;
        [ObservableProperty]
        private ObservableCollection<MemoItem> memoItems = [];
        [ObservableProperty]
        private ObservableCollection<Photos> photoCollection = [];
        [ObservableProperty]
        private string selectedFolderFrom = string.Empty;
        [ObservableProperty]
        private string selectedFolderTo = string.Empty;
        /// <summary>
        /// SliderValue counts the files handled so far and SliderMax is the total file count of the
        /// current listing or copy run.
        /// </summary>
        [ObservableProperty]
        private int sliderValue;
        [ObservableProperty]
        private int sliderMax;
        /// <summary>
        /// The month being shown. Commands that change a month keep it on the first day of the
        /// month, but the constructor sets it to today.
        /// </summary>
        [ObservableProperty]
        private DateTime myDisplayDate;

        /// <summary>
        /// Opens the About window modally, owned by the main window so it stays on top of it.
        /// </summary>
        [RelayCommand]
        public void ShowAboutWindow()
        {
            AboutWindow aboutWindow = new AboutWindow
            {
                Owner = Application.Current.MainWindow
            };
            aboutWindow.ShowDialog();
        }

        /// <summary>
        /// Switches the frame to the photo page, moves MyDisplayDate to the memo's month, and lists
        /// that month's photos only if the user confirms.
        /// </summary>
        [RelayCommand]

        private async Task ViewMemo(MemoItem memoItem)
        {
            if (memoItem == null || string.IsNullOrEmpty(memoItem.Term))
            {
                return;
            }
            Window1 mainWindow = (Window1)Application.Current.MainWindow;
            App app = (App)Application.Current;
            mainWindow.MainFrame.Navigate(app.MyPage3);

            // Term must be in yyyy-MM form: for "2024-03", the first four characters give 2024 and
            // the two characters from index 5 give 3, so the date becomes 1 March 2024.
            int myYear = int.Parse(memoItem.Term[..4]);
            int myMonth = int.Parse(memoItem.Term.Substring(5, 2));
            MyDisplayDate = new DateTime(myYear, myMonth, 1).Date;

            if (MessageBox.Show("表示しますか？", app.AppName, MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
            {
                await DisplayPhotos();
            }
        }
        /// <summary>
        /// Removes the stored memo that matches the clicked one in both Term and Memo, then
        /// rewrites the whole store and refreshes the list from it.
        /// </summary>
        [RelayCommand]
        private void DeleteMemoItem(MemoItem memoItem)
        {
            if (memoItem == null) return;

            // Reloaded first, so a memo added since the last load is not lost when the list is
            // written back.
            メモ項目リスト = ファイルの入出力.メモ項目群の読み込み();
            foreach (var item in メモ項目リスト)
            {
                // Only the first match is removed, so if two memos have the same month and the
                // same text, one of them stays.
                if (item.Term == memoItem.Term && item.Memo == memoItem.Memo)
                {
                    メモ項目リスト.Remove(item);
                    break;
                }
            }
            ファイルの入出力.メモ項目群の総書き込み(メモ項目リスト);
            // The list is read back after the write so MemoItems shows what is actually stored.
            メモ項目リスト = ファイルの入出力.メモ項目群の読み込み();
            MemoItems.Clear();
            foreach (var item in メモ項目リスト)
            {
                MemoItems.Add(item);
            }
            var sortedItems = MemoItems.OrderBy(q => q.Term);
            MemoItems = new ObservableCollection<MemoItem>(sortedItems);
        }
        /// <summary>
        /// Edits the memo for the displayed month, or adds one if that month has none. With several
        /// memos for the month, only the first in stored order is shown and changed.
        /// </summary>
        [RelayCommand]
        private void EditMonthMemo()
        {
            string strBefore = string.Empty;
            メモ項目リスト = ファイルの入出力.メモ項目群の読み込み();

            foreach (var item in メモ項目リスト)
            {
                if (item.Term == MyDisplayDate.ToString("yyyy-MM"))
                {
                    strBefore = item.Memo??string.Empty;
                    break;
                }
            }
            var inputWindow = new InputWindow
            {
                Owner = Application.Current.MainWindow,
                DataContext = new InputViewModel { InputText = strBefore },
                Title = "メモの編集"
            };
            var result = inputWindow.ShowDialog();
            if (result == true)
            {
                // If no memo exists yet for the month, the text is added as its first memo.
                bool edited = false;
                foreach (var item in メモ項目リスト)
                {
                    if (item.Term == MyDisplayDate.ToString("yyyy-MM"))
                    {
                        // The dialog hands back the edited text through its Tag property.
                        item.Memo = inputWindow.Tag.ToString();
                        edited = true;
                        break;
                    }
                }
                if (!edited) メモ項目リスト.Add(new MemoItem { Term = MyDisplayDate.ToString("yyyy-MM"), Memo = inputWindow.Tag.ToString() });
                ファイルの入出力.メモ項目群の総書き込み(メモ項目リスト);

                MemoItems.Clear();
                foreach (var item in メモ項目リスト)
                {
                    MemoItems.Add(item);
                }
                var sortedItems = MemoItems.OrderBy(q => q.Term);
                MemoItems = new ObservableCollection<MemoItem>(sortedItems);
                // Stepping forward a day and back gives the same date but raises two change
                // notifications, since setting the property to an equal value raises none; this
                // makes views bound to MyDisplayDate refresh.
                MyDisplayDate = MyDisplayDate.AddDays(1);
                MyDisplayDate = MyDisplayDate.AddDays(-1);
            }

        }
        /// <summary>
        /// Opens the clicked memo's text for editing and saves the result over the stored entry
        /// that has the same Term and Memo.
        /// </summary>
        [RelayCommand]
        private void EditMemoItem(MemoItem memoItem)
        {
            if (memoItem == null) return;

            string strBefore = memoItem.Memo ?? string.Empty;
            var inputWindow = new InputWindow
            {
                Owner = Application.Current.MainWindow,
                DataContext = new InputViewModel { InputText = strBefore },
                Title = "メモの編集"
            };
            var result = inputWindow.ShowDialog();
            if (result == true)
            {
                // The list is reloaded before applying the edit so the change is applied to the
                // current file content. Matching is by Term and Memo, as in DeleteMemoItem, so the
                // entry that was clicked is updated even when its month holds several.
                メモ項目リスト = ファイルの入出力.メモ項目群の読み込み();
                foreach (var item in メモ項目リスト)
                {
                    if (item.Term == memoItem.Term && item.Memo == memoItem.Memo)
                    {
                        item.Memo = inputWindow.Tag.ToString();
                        break;
                    }
                }
                ファイルの入出力.メモ項目群の総書き込み(メモ項目リスト);

                MemoItems.Clear();
                foreach (var item in メモ項目リスト)
                {
                    MemoItems.Add(item);
                }
                var sortedItems = MemoItems.OrderBy(q => q.Term);
                MemoItems = new ObservableCollection<MemoItem>(sortedItems);
            }
        }
        /// <summary>
        /// Offers a new memo for the displayed month, with the dialog prefilled with all existing
        /// memos for that month joined together.
        /// </summary>
        [RelayCommand]
        private void AddMemoItem()
        {

            var myYear = MyDisplayDate.Year;
            var myMonth = MyDisplayDate.Month;
            var memoItem = new MemoItem
            {
                Term = MyDisplayDate.ToString("yyyy-MM"),
                Memo = メモの表示(new DateTime(myYear, myMonth, 1))
            };
            if (memoItem == null) return;

            string strBefore = memoItem.Memo ?? string.Empty;
            var inputWindow = new InputWindow
            {
                Owner = Application.Current.MainWindow,
                DataContext = new InputViewModel { InputText = strBefore },
                Title = "メモの追加"
            };
            var result = inputWindow.ShowDialog();
            if (result == true)
            {
                var newMemoItem = new MemoItem
                {
                    Memo = inputWindow.Tag.ToString(),
                    Term = MyDisplayDate.ToString("yyyy-MM")
                };
                // The new memo is added to the screen list and appended to the store; the rest of
                // the store is not rewritten.
                MemoItems.Add(newMemoItem);
                ファイルの入出力.メモ項目群の追記(newMemoItem);
                var sortedItems = MemoItems.OrderBy(q => q.Term);
                MemoItems = new ObservableCollection<MemoItem>(sortedItems);
            }
            // These run even when the dialog is cancelled, so the date-bound views refresh either
            // way.
            MyDisplayDate = MyDisplayDate.AddDays(1);
            MyDisplayDate = MyDisplayDate.AddDays(-1);
        }
        /// <summary>
        /// Moves back one month and snaps to day 1: from 31 March 2024, AddMonths gives 29
        /// February, which becomes 1 February.
        /// </summary>
        [RelayCommand]
        private async Task DisplayPreviousMonth()
        {
            MyDisplayDate = MyDisplayDate.AddMonths(-1);
            var myDate = MyDisplayDate.Date;
            MyDisplayDate = new DateTime(myDate.Year, myDate.Month, 1).Date;
        }
        /// <summary>
        /// Jumps to today and then to the first day of the current month.
        /// </summary>
        [RelayCommand]
        private async Task DisplayCurrentMonth()
        {
            var myDate = DateTime.Now.Date;
            MyDisplayDate = myDate;
            myDate = MyDisplayDate.Date;
            MyDisplayDate = new DateTime(myDate.Year, myDate.Month, 1).Date;
        }
        /// <summary>
        /// Moves forward one month and snaps to day 1, the same way as DisplayPreviousMonth.
        /// </summary>
        [RelayCommand]
        private async Task DisplayNextMonth()
        {
            MyDisplayDate = MyDisplayDate.AddMonths(1);
            var myDate = MyDisplayDate.Date;
            MyDisplayDate = new DateTime(myDate.Year, myDate.Month, 1).Date;
        }

        [RelayCommand]
        private void DateChanged()
        {
        }

        /// <summary>
        /// Takes the photo off the screen and passes its path to the helper whose read side
        /// DisplayPhotos uses to skip files. The file on disk is not touched here.
        /// </summary>
        [RelayCommand]
        private void DeletePhoto(string photoPath)
        {
            foreach (var photo in PhotoCollection)
            {
                if (photo.PhotosPath == photoPath)
                {
                    // Returning right after Remove means the loop never moves on over the changed
                    // collection, which would otherwise throw.
                    PhotoCollection.Remove(photo);
                    ファイルの入出力.削除指定ファイル群の書き込み(photoPath);
                    return;  // photo.PhotosPathの要素が存在すれば削除して終了
                }
            }
        }
        /// <summary>
        /// With UseShellExecute, the path is opened by whatever program the shell associates with
        /// the file type. A failure is written to the console and not shown to the user.
        /// </summary>
        [RelayCommand]
        private void OpenPhoto(string photoPath)
        {
            try
            {
                Process.Start(new ProcessStartInfo
                {
                    FileName = photoPath,
                    UseShellExecute = true,
                    CreateNoWindow = true
                });
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
        }
        /// <summary>
        /// Switches the main frame to the photo page without changing the month or the listing.
        /// </summary>
        [RelayCommand]
        private void ShowMyPictures()
        {
            Window1 mainWindow = (Window1)Application.Current.MainWindow;
            App app = (App)Application.Current;
            mainWindow.MainFrame.Navigate(app.MyPage3);
        }

        /// <summary>
        /// Lists the files in the sorted folder for the displayed month, skipping .ini files and
        /// paths marked as deleted, while a progress window counts through them.
        /// </summary>
        [RelayCommand]
        private async Task DisplayPhotos()
        {
            // 削除対象のファイル
            削除項目リスト = ファイルの入出力.削除指定ファイル群の読み込み();
            // The path must match the layout MakeCategories writes: target\yyyy\yyyy-MM, for
            // example target\2024\2024-03.
            string ToFolder = Path.Combine(SelectedFolderTo, MyDisplayDate.ToString("yyyy"), MyDisplayDate.ToString("yyyy") + "-" + MyDisplayDate.ToString("MM"));
            // A month with no folder just shows an empty listing, with no progress window.
            if (!Directory.Exists(ToFolder))
            {
                PhotoCollection.Clear();
                return;
            }
            var progressWindow = new ProgressWindow();
            progressWindow.Owner = Application.Current.MainWindow;
            progressWindow.Show();
            // The short delay lets the progress window render before the file listing starts.
            await Task.Delay(100);
            var photoFiles = new 撮影日時の取得().フォルダのファイルの一覧の取得(ToFolder);
            SliderMax = photoFiles.Length;
            SliderValue = 0;
            progressWindow.ProgressBar.IsIndeterminate = false; // ★不定モードを解除
            progressWindow.ProgressBar.Maximum = SliderMax;     // ★最大値を設定

            PhotoCollection.Clear();
            foreach (var myFilePath in photoFiles)
            {
                // Skipped files still advance SliderValue, so the count reaches SliderMax at the
                // end of the loop.
                if (Path.GetExtension(myFilePath).ToLower() == ".ini") {SliderValue++; continue; }

                if (削除項目リスト.Contains(myFilePath)) { SliderValue++; continue; }

                PhotoCollection.Add(new Photos { PhotosPath = myFilePath, ThumbnailPath = myFilePath, PhotosDate = MyDisplayDate.Date });

                // The bar shows the count before this file, and the text shows it plus one, so the
                // third file reads "表示中: 3 / N".
                await progressWindow.Dispatcher.InvokeAsync(() =>
                {
                    progressWindow.ProgressBar.Value = SliderValue;
                    progressWindow.StatusText.Text = $"表示中: {SliderValue + 1} / {SliderMax}";
                });
                SliderValue++;

                // Yields briefly on each file so the window can repaint while the loop runs.
                await Task.Delay(10);
            }
            progressWindow.Close();
        }
        /// <summary>
        /// Lets the user pick the source folder and saves the choice so the next start restores it.
        /// </summary>
        [RelayCommand]
        private void SelectFrom()
        {
            var dialog = new CommonOpenFileDialog();
            dialog.IsFolderPicker = true;
            dialog.Title = "入力フォルダーを選択してください";
            dialog.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.MyPictures);
            dialog.Multiselect = false;

            if (dialog.ShowDialog() == CommonFileDialogResult.Ok)
            {
                SelectedFolderFrom = dialog.FileName;
                ファイルの入出力.ファイルの出力("PhotosFolder.txt", SelectedFolderFrom);
            }
        }
        /// <summary>
        /// Lets the user pick the target folder and saves the choice under its own file name.
        /// </summary>
        [RelayCommand]
        private void SelectTo()
        {
            var dialog = new CommonOpenFileDialog();
            dialog.IsFolderPicker = true;
            dialog.Title = "出力フォルダーを選択してください";
            dialog.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.MyPictures);
            dialog.Multiselect = false;

            if (dialog.ShowDialog() == CommonFileDialogResult.Ok)
            {
                SelectedFolderTo = dialog.FileName;
                ファイルの入出力.ファイルの出力("CategoriesedFolder.txt", SelectedFolderTo);
            }
        }
        /// <summary>
        /// Copies every file in the source folder into target folders by the month it was taken,
        /// then reports completion and opens the target in Explorer.
        /// </summary>
        [RelayCommand]
        private async Task MakeCategories()
        {
            App app = (App)Application.Current;
            var progressWindow = new ProgressWindow();
            progressWindow.Owner = Application.Current.MainWindow;
            progressWindow.Show();
            // The progress window is shown and given time to render before the folder checks, so
            // an empty folder setting closes it again before the warning.
            await Task.Delay(100);
            if (SelectedFolderFrom == "")
            {
                progressWindow.Close();
                MessageBox.Show("分類元を指定してください", app.AppName, MessageBoxButton.OK, MessageBoxImage.Warning);
                return;
            }
            if (SelectedFolderTo == "")
            {
                progressWindow.Close();
                MessageBox.Show("分類先を指定してください", app.AppName, MessageBoxButton.OK, MessageBoxImage.Warning);
                return;
            }
            // The source folder is listed only after both folders are checked for being empty.
            var photoFiles = new 撮影日時の取得().フォルダのファイルの一覧の取得(SelectedFolderFrom);
            SliderMax = photoFiles.Length;
            SliderValue = 0;
            progressWindow.ProgressBar.IsIndeterminate = false; // ★不定モードを解除
            progressWindow.ProgressBar.Maximum = SliderMax;     // ★最大値を設定
            int cnt = 0;
            SliderValue = 0;
            foreach (string filePath in photoFiles)
            {
                string folderPathTo = "";
                if (Path.GetExtension(filePath).ToLower() == ".ini") { SliderValue++; continue; }
                DateTime? taken = new 撮影日時の取得().撮影年月日の取得(filePath);
                if (taken.HasValue)
                {
                    // Year and month are zero-padded: a photo taken in March 2024 goes to 2024-03,
                    // the same form DisplayPhotos looks for.
                    folderPathTo = SelectedFolderTo + "\\" + taken.Value.Year.ToString("0000") + "\\" + taken.Value.Year.ToString("0000") + "-" + taken.Value.Month.ToString("00");
                }
                else
                {
                    // Files for which no date taken is found all go into one folder under the
                    // target.
                    folderPathTo = SelectedFolderTo + "\\未分類"; //撮影日時がない画像をそれぞれ見れるように
                }
                Directory.CreateDirectory(folderPathTo);
                try
                {
                    // File.Copy does not overwrite here. If a file with that name is already in
                    // the destination, the exception is caught, the source path is written to the
                    // console, and the run goes on.
                    File.Copy(filePath, folderPathTo + "\\" + Path.GetFileName(filePath));

                } catch {
                    Console.WriteLine(filePath);
                }
                SliderValue++;

                // The progress display counts with cnt, which grows only for files that reach the
                // copy step.
                await progressWindow.Dispatcher.InvokeAsync(() =>
                {
                    progressWindow.ProgressBar.Value = cnt + 1;
                    progressWindow.StatusText.Text = $"登録中: {cnt + 1} / {SliderMax}";
                });
                cnt++;
                await Task.Delay(10);
            }
            progressWindow.Close();
            MessageBox.Show("バックアップが完了しました。", app.AppName, MessageBoxButton.OK, MessageBoxImage.Information);
            // Opens Explorer on the target folder so the result can be checked.
            System.Diagnostics.Process.Start("explorer.exe", SelectedFolderTo);
        }

        /// <summary>
        /// Returns the month's joined memos, or "未選択" when no date is given.
        /// </summary>
        private string メモの表示(DateTime? dateValue)
        {
            return (dateValue.HasValue) ? メモの検索(dateValue) : "未選択";
        }
        /// <summary>
        /// Joins the text of every memo in the working list whose Term contains the date's yyyy-MM,
        /// each followed by a space. With no match or a null date, it returns an empty string.
        /// </summary>
        private string メモの検索(DateTime? dateValue)
        {
            string memo = string.Empty;
            if (dateValue == null) return string.Empty;
            foreach (var value in メモ項目リスト)
            {
                var myValueYm = (((DateTime)dateValue).ToString("yyyy-MM"));
                if ((value.Term.Contains(myValueYm)) && (value.Memo != null))
                {
                    memo += value.Memo + " ";
                }
            }

            return memo;
        }
    }
}
