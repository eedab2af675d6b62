/// <summary>
/// Class for posting feeds to Facebook
/// </summary>
class FeedPost
{
    /// <summary>
    /// The constructor does nothing, and every member is a constant that is read through the class
    /// name without an instance.
    /// </summary>
    public FeedPost()
    {
    }
    //==================================================================================================
    //  圖檔路徑
    //==================================================================================================
    public const string PICTURE_DEFAULT_URL_PUBLISH = "https://patch-host.example/patch/";   // 預設路徑
    /// <summary>
    /// Folder names are relative and end in a slash, so a full picture path is the base URL, then
    /// the folder, then the file name, for example FeedPictures/ followed by lvFeed_3.jpg.
    /// </summary>
    public const string PICTURE_URL_FEED_PICTURES   = "FeedPictures/";      // 圖片目錄
    public const string PICTURE_URL_ACHIEVEMENT     = "achievement/";       // 成就的圖片目錄

    /// <summary>
    /// The ten level feed images follow one pattern, lvFeed_n.jpg for n from 0 to 9, so index 3
    /// gives lvFeed_3.jpg.
    /// </summary>
    public const string PICTURE_FILENAME_0          = "lvFeed_0.jpg";
    public const string PICTURE_FILENAME_1          = "lvFeed_1.jpg";
    public const string PICTURE_FILENAME_2          = "lvFeed_2.jpg";
    public const string PICTURE_FILENAME_3          = "lvFeed_3.jpg";
    public const string PICTURE_FILENAME_4          = "lvFeed_4.jpg";
    public const string PICTURE_FILENAME_5          = "lvFeed_5.jpg";
    public const string PICTURE_FILENAME_6          = "lvFeed_6.jpg";
    public const string PICTURE_FILENAME_7          = "lvFeed_7.jpg";
    public const string PICTURE_FILENAME_8          = "lvFeed_8.jpg";
    public const string PICTURE_FILENAME_9          = "lvFeed_9.jpg";

    public const string PICTURE_SLOTS_JACKPOT       = "lvFeed_slots_jackpot.jpg";
    public const string PICTURE_SLOTS_BIG_WIN       = "lvFeed_slots_bigwin.jpg";
}
