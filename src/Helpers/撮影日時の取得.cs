/*
 * Finds the date a photo was taken. 撮影年月日の取得 first calls EXIF情報の取得, which reads the EXIF date text
 * of a JPEG through WPF's BitmapMetadata and turns each failure into the sentinel "EXIF情報なし". It
 * then calls 日時に変換, which parses that text or gives null. Only the sentinel sends it to the file's
 * own timestamps instead. The class keeps no state.
 */
using System;
using System.Linq;
using System.IO;
using System.Windows.Controls;
using System.Windows;
using System.Windows.Media.Imaging;

using AlbumMania.Models;
using AlbumMania.ViewModels;
using System.Xaml;



namespace AlbumMania.Helpers
{
    public class 撮影日時の取得
    {
        /// <summary>
        /// Returns the full paths of the files directly in folderPath, not those in subfolders.
        /// </summary>
        public string[] フォルダのファイルの一覧の取得(string folderPath)
        {
            return Directory.GetFiles(folderPath);
        }
        /// <summary>
        /// A date string that is present but fails to parse returns null here, not the file-date
        /// fallback.
        /// </summary>
        public DateTime? 撮影年月日の取得(string apath)
        {
            string exifdate = EXIF情報の取得(apath);
            if ( exifdate != "EXIF情報なし" &&  exifdate != "System.String[]")
            {
                return 日時に変換(exifdate);
            }
            else
            {
                // The earlier of the creation and last-write dates, with the clock part removed.
                DateTime createDate = File.GetCreationTime(apath).Date;
                DateTime lastDate = File.GetLastWriteTime(apath).Date;
                // A negative CompareTo means the last write fell on an earlier day than the
                // creation; equal days return the creation date.
                if (lastDate.CompareTo(createDate) < 0)
                {
                    return lastDate;
                }
                else
                {
                    return createDate;
                }
            }
        }

        /// <summary>
        /// Checks the extension lower-cased, so .JPG counts too. The Uri is built before the try,
        /// so apath must already be in a form Uri accepts, such as an absolute path.
        /// </summary>
        public string EXIF情報の取得(string apath)
        {
            string exifstr;
            Uri uri = new Uri(apath);
            string ext = Path.GetExtension(apath).ToLower();
            if (ext != ".jpg" && ext != ".jpeg")
            {
                return "EXIF情報なし";
            }
            try
            {
                // The as cast leaves bitmapMetadata null when the metadata is not BitmapMetadata,
                // and ContainsQuery then raises the NullReferenceException caught below.
                BitmapMetadata bitmapMetadata =
                   BitmapFrame.Create(uri).Metadata
                   as BitmapMetadata;

                //撮影日時のタグ
                int tag = 36867;
                //GetQueryで取得するための Query文を作る

                string query = string.Format("/app1/ifd/exif/{{uint={0}}}", tag);

                //タグが存在したら、その値を返す 
                // ContainsQueryがtrueを返していても、以降でnullreferenceが発生する場合がある。
                // 基本raw画像のExif情報がとれないだけだが、rawファイル出ない場合もnullreferenceが発生する。
                bool ContainsQuery;

                try
                {
                    ContainsQuery = bitmapMetadata.ContainsQuery(query);
                }
                catch (System.NullReferenceException e)
                {
                    return "EXIF情報なし";
                }

                if (ContainsQuery == true)
                {
                    object tempValue = bitmapMetadata.GetQuery(query);
                    if (tempValue != null)
                    {
                        exifstr = tempValue.ToString();
                        // ToString on a string array gives its type name, so this text marks an
                        // array value, and its first element is used instead.
                        if (exifstr == "System.String[]")
                        {
                            exifstr = ((string[])tempValue)[0];
                        }

                    }
                    else
                    {
                        exifstr = "EXIF情報なし";
                    }
                }
                else
                {
                    exifstr = "EXIF情報なし";
                }
            }
            catch (System.IO.FileFormatException ex)
            {
                Console.WriteLine("ファイルが壊れています");
                exifstr = "EXIF情報なし";
            }
            catch (System.NotSupportedException ex)
            {
                exifstr = "EXIF情報なし";
            }
            catch (System.IO.FileNotFoundException ex)
            {
                Console.WriteLine("ファイルが見つかりません");
                exifstr = "EXIF情報なし";
            }
            catch (Exception c)
            {
                // Any other exception is written to the console in full and still mapped to the
                // sentinel, so callers get a string rather than an exception.
                Console.WriteLine("☆" + c.ToString());
                exifstr = "EXIF情報なし";
            }
            return exifstr;
        }

        public DateTime? 日時に変換(string str撮影時間)
        {
            DateTime? factdate;
            // Both sentinel strings skip parsing and return null.
            if (str撮影時間 != "EXIF情報なし" && str撮影時間 != "アンサポートファイル")
            {
                try
                {
                    // Expects the EXIF layout "yyyy:MM:dd HH:mm:ss"; for example "2021:05:03 14:07:09"
                    // gives 2021-05-03 14:07:09. Blank, shorter or impossible text, which some cameras
                    // store for an unknown date, gives no date, as a year of 0 does.
                    int year = int.Parse(str撮影時間.Substring(0, 4));
                    int month = int.Parse(str撮影時間.Substring(5, 2));
                    int day = int.Parse(str撮影時間.Substring(8, 2));
                    int hour = int.Parse(str撮影時間.Substring(11, 2));
                    int minute = int.Parse(str撮影時間.Substring(14, 2));
                    int second = int.Parse(str撮影時間.Substring(17, 2));
                    if(year != 0)
                    {
                        factdate = new DateTime(year, month, day, hour, minute, second);
                    }
                    else
                    {
                        factdate = null;
                    }
                }
                catch (Exception ex) when (ex is FormatException || ex is ArgumentOutOfRangeException)
                {
                    factdate = null;
                }
            }
            else
            {
                factdate = null;
            }
            return factdate;
        }
    }
}
