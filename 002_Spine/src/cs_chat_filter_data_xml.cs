/// <summary>
/// One word of the chat filter.
/// </summary>
public class cs_chat_filter_data_xml
{
    private int _id;
    private string _content;

    public cs_chat_filter_data_xml(int id, string content)
    {
        _id = id;
        _content = content;
    }

    public string getContent { get { return _content; } }
}
