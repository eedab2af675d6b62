/// <summary>
/// Holds one news entry: expiry, table, game, play area, account, type, two numeric parameters, and
/// a string parameter with its length. A game id of 0 marks all-area news, and GetWeight looks up
/// the weight in DefAllAreaNews by play area id.
/// </summary>
public class cs_news_content
{
    public long news_expiration_time;   //新聞過期時間
    public uint news_game_table_id;     //新聞中獎台位
    public uint news_game_id;           //新聞中獎台位
    public uint news_play_area_id;      //新聞中獎台位
    public uint news_acc_id;            //新聞中獎會員
    public uint news_type;              //新聞類別
    public uint news_param_A;           //新聞參數A
    public uint news_param_B;           //新聞參數B
    public int  news_param_str_len;     //游戏玩家玩家角色昵稱字符串长度
    public string news_param_str;       //新聞字串參數

    //判断是否是全区新闻，id为0
    public bool IsAllAreaNews()
    {
        if(news_game_id == 0)
            return true;
        return false;
    }

    //获取该新闻的权重数值
    public int GetWeight()
    {
        return DefAllAreaNews.GetWeight(news_play_area_id);
    }
}
