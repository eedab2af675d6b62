
/// <summary>
/// Two news-action codes: 0 for none and 1 for all news.
/// </summary>
class DefNewsAction
{
    public const int NEWS_ACT_NONE = 0x0000;
    public const int NEWS_ACT_GET_ALL_NEWS = 0x0001;
};
