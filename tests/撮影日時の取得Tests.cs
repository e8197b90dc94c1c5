/*
 * Checks that 日時に変換 turns a colon-separated date-time string into a DateTime, and returns null for
 * plain text and for all-zero, blank or truncated values.
 */
using AlbumMania.Helpers;
using Xunit;

namespace AlbumMania.Tests;

public class 撮影日時の取得Tests
{
    [Fact]
    public void 日時に変換_EXIFの日時を読み_日時のないものはnull()
    {
        var target = new 撮影日時の取得();
        Assert.Equal(new DateTime(2021, 5, 3, 14, 7, 9), target.日時に変換("2021:05:03 14:07:09"));
        Assert.Null(target.日時に変換("EXIF情報なし"));
        Assert.Null(target.日時に変換("0000:00:00 00:00:00"));
        Assert.Null(target.日時に変換("    :  :     :  :  "));
        Assert.Null(target.日時に変換("2021:05"));
    }
}
