/// <summary>
/// One blocked emoji as UTF-8 bytes: its length (2 or 3) and up to three bytes, unused ones 0.
/// </summary>
public class cs_emojiutf8_data_xml
{
    private byte _id;
    private byte _len;
    private byte _byte1;
    private byte _byte2;
    private byte _byte3;

    public cs_emojiutf8_data_xml(byte id, byte len, byte byte1, byte byte2, byte byte3)
    {
        _id = id;
        _len = len;
        _byte1 = byte1;
        _byte2 = byte2;
        _byte3 = byte3;
    }

    /// <summary>
    /// True when both hold the same character: same length and bytes. The id is only a position
    /// and is not compared.
    /// </summary>
    public bool IsIdenticalTo(cs_emojiutf8_data_xml other)
    {
        return other != null && _len == other._len && _byte1 == other._byte1 && _byte2 == other._byte2 && _byte3 == other._byte3;
    }
}
