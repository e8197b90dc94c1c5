/*
 * Holds a Term and its Memo text, saved as one quoted line.
 */
namespace AlbumMania.Models
{
    public class MemoItem
    {
        public string Memo { get; set; }
        public string Term { get; set; }
    }
}
