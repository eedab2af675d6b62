/// <summary>
/// Holds one notice's activity id, display seconds and string-table ids for its content and button
/// text. GetContent returns the literal text given to the constructor when it is non-empty, and
/// otherwise looks up the content id through cs_xml_data. The public bStart flag is not read here.
/// </summary>
public class NoticeEvent
{
    int _activityID;
    int _showSec;
    int _strContentID;
    int _strBtnID;
    public bool bStart;
    public string _strContent = string.Empty;
    
    public NoticeEvent(int activityID, int strContentID, int strBtnID, int showSec, string strContent = "")
    {
        _activityID = activityID;
        _strContentID = strContentID;
        _strBtnID = strBtnID;
        _showSec = showSec;
        _strContent = strContent;
    }
    
    public int GetActivtiyID() { return _activityID; }
    
    public int GetShowSec() { return _showSec; }
    
    public int GetContentID() { return _strContentID; }
    
    public int GetBtnID() { return _strBtnID; }
    
    public string GetContent() 
    {
        if (_strContent != string.Empty)
        {
            return _strContent;
        }
        return cs_xml_data.getInstance.getStr(_strContentID);
    }
}
