/*
 * Describes one photo by path, thumbnail path and date; PhotosName takes the file name from
 * PhotosPath, so pics/b.jpg gives b.jpg.
 */
using System;
using System.IO;
using CommunityToolkit.Mvvm.ComponentModel;

namespace AlbumMania.Models
{
    public class Photos
    {
        public string PhotosPath { get; set; }
        public string ThumbnailPath { get; set; }
        public DateTime PhotosDate { get; set; }
        public string PhotosName { get { return Path.GetFileName(PhotosPath); } }
    }
}
