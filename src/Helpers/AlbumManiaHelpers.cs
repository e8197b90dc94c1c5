/*
 * Reads and writes small UTF-8 text files in the folder held by the running App's 出力先フォルダ, so
 * every method needs Application.Current to be an App. MyMemo.txt keeps one "term","memo" line per
 * MemoItem: lines are appended one at a time or rewritten all at once, and read back sorted.
 * DeletedFiles.txt gets one quoted entry appended per call and is read back as a list, and any
 * other named file holds a single quoted string. Each method opens and closes its own file, so
 * calls share only what is on disk.
 */
using AlbumMania.Models;
using AlbumMania.ViewModels;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.IO.Packaging;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Windows;
using System.Windows.Controls;

namespace AlbumMania.Helpers
{
    public class ファイルの入出力
    {

        private ファイルの入出力() { }      //private なコンストラクタ こうすると、インスタンスを作らせない。

        // メッセージの書き込み
        /// 引数はpublic staticにすれば、呼び出し元の型にかかわらず、ヒントが出てくる。
        public static void メモ項目群の追記(MemoItem item)
        {
            // Append mode creates the file when it is absent and adds one line; for example, Term
            // trip and Memo beach give "trip","beach".
            using (var writer = new StreamWriter(
            Path.Combine(((App)Application.Current).出力先フォルダ, "MyMemo.txt"),
            true,
            System.Text.Encoding.UTF8
            ))
            {
                writer.WriteLine("\"" + item.Term + "\"" + "," + "\"" + item.Memo + "\"");
            }

        }
        /// <summary>
        /// メモのファイルの上書き書き込み　（１項目ずつWriteLineで書き込む）
        /// </summary>
        /// <param name="メモ項目群"></param>
        public static void メモ項目群の総書き込み(ObservableCollection<MemoItem> メモ項目群)
        {
            // Overwrite mode replaces the whole file with the collection in its current order, and
            // an empty collection leaves an empty file.
            using (var writer = new StreamWriter(
                Path.Combine(((App)Application.Current).出力先フォルダ, "MyMemo.txt"),
                false,
                System.Text.Encoding.UTF8
                ))
            {
                foreach (var memo in メモ項目群)
                {
                    writer.WriteLine("\"" + memo.Term + "\"" + "," + "\"" + memo.Memo + "\"");
                }
            }
        }
        /// <summary>
        /// メモのファイルの総取得
        /// </summary>
        /// <returns></returns>
        public static ObservableCollection<MemoItem> メモ項目群の読み込み()
        {
            var buf = new List<string>();
            App app = (App)App.Current;
            string text = "";
            var MemoFilePath = Path.Combine(app.出力先フォルダ, "MyMemo.txt");
            // When the file is missing, text stays empty, the split yields no lines, and an empty
            // collection is returned.
            if (File.Exists(MemoFilePath))
            {
                // The UTF-8 reader skips the byte order mark the writers put at the start of a new
                // file, so the first line's opening quote stays at index 0.
                using (var reader = new StreamReader(
                    MemoFilePath,
                    System.Text.Encoding.UTF8))
                {
                    // StringBuilderを使用すると効率的に改行を結合できます
                    StringBuilder sb = new StringBuilder();
                    string line;
                    // ReadLine() が null を返すまで繰り返し
                    while ((line = reader.ReadLine()) != null)
                    {
                        sb.AppendLine(line);
                    }
                    // 結合したテキストを保持
                    text = sb.ToString();
                }
            }            
            buf = new List<string>(text.Split(["\r\n", "\n"], StringSplitOptions.RemoveEmptyEntries));
            var items = new ObservableCollection<MemoItem>();
            foreach (string line in buf)
            {
                // The term is the text before the first comma and the memo is everything after it,
                // so commas inside a memo survive. Each line needs a comma and parts of at least
                // two characters, or the indexing or Substring throws.
                string term = line.Split(",")[0];
                string memo = line.Split(",", 2)[1];
                // Substring(1, Length - 2) drops the first and last characters, which are the
                // quotes, so "beach, sunny" becomes beach, sunny.
                term = term.Substring(1, term.Length - 2);
                memo = memo.Substring(1, memo.Length - 2);
                items.Add(new MemoItem { Memo = memo, Term = term });
            }
            // Sorts by Term, then by Memo for equal terms, using the default culture-aware string
            // order, into a new collection.
            items = new ObservableCollection<MemoItem>(items.OrderBy(x => x.Term).ThenBy(x => x.Memo));
            return items;
        }
        /// <summary>
        /// 選択した分類のファイルの出力
        /// </summary>
        /// <param name="ファイル名"></param>
        /// <param name="指定分類先文字列"></param>
        public static void ファイルの出力(string ファイル名, string 指定分類先文字列)
        {
            // Overwrites the file with the text in quotes plus one newline; Family is written as
            // "Family" and a line break, which ファイルの入力 trims back.
            using (var writer = new StreamWriter(
                Path.Combine(((App)Application.Current).出力先フォルダ, ファイル名),
                false,
                System.Text.Encoding.UTF8
                ))
            {
                writer.Write("\"");
                writer.Write(指定分類先文字列);
                writer.WriteLine("\"");

            }
        }

        /// <summary>
        /// 指定したファイルを文字列で入力
        /// </summary>
        /// <param name="ファイル名"></param>
        /// <returns></returns>
        public static string ファイルの入力(string ファイル名)
        {
            App app = (App)App.Current;
            string text = "";
            string FilePath = Path.Combine(app.出力先フォルダ, ファイル名);
            if(File.Exists(FilePath))
            {
                using (var reader = new StreamReader(
                    FilePath,
                    System.Text.Encoding.UTF8))
                {
                    text = reader.ReadToEnd();
                }
            }
            // Trim removes any run of CR, LF and double quotes from both ends, so "Family" plus a
            // newline reads back as Family, and a missing file gives an empty string.
            return(text.Trim(new char[] { '\r', '\n','\"' }));
        }
        /// <summary>
        /// 削除指定したファイルの追記
        /// </summary>
        /// <param name="削除項目"></param>
        public static void 削除指定ファイル群の書き込み(string 削除項目)
        {
            // Appends one quoted entry per call and creates the file when it is absent; repeated
            // entries are written again.
            using (var writer = new StreamWriter(
                Path.Combine(((App)Application.Current).出力先フォルダ, "DeletedFiles.txt"),
                true,
                System.Text.Encoding.UTF8

                ))
            {
                writer.WriteLine("\"" + 削除項目 + "\"");
            }
        }
        /// <summary>
        /// 削除指定したファイル群の読み込み
        /// </summary>
        /// <returns></returns>
        public static List<string> 削除指定ファイル群の読み込み()
        {
            var buf = new List<string>();
            App app = (App)App.Current;
            string text = "";
            string delFilePath = Path.Combine(app.出力先フォルダ, "DeletedFiles.txt");
            if (File.Exists(delFilePath))
            {
                using (var reader = new StreamReader(
                    delFilePath,
                    System.Text.Encoding.UTF8))
                {
                    // StringBuilderを使用すると効率的に改行を結合できます
                    StringBuilder sb = new StringBuilder();
                    string line;
                    // ReadLine() が null を返すまで繰り返し
                    while ((line = reader.ReadLine()) != null)
                    {
                        sb.AppendLine(line);
                    }
                    // 結合したテキストを保持
                    text = sb.ToString();
                }
            }
            buf = new List<string>(text.Split(["\r\n", "\n"], StringSplitOptions.RemoveEmptyEntries));
            var files = new List<string>();
            foreach (string line in buf)
            {
                // Each line loses its first and last characters, which are the quotes, and a line
                // shorter than two characters makes Substring throw.
                files.Add(line.Substring(1, line.Length - 2));
            }
            return files;
        }
    }
}
