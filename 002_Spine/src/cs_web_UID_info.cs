/// <summary>
/// A player's web login: the account id, the login web type and the user id on that platform.
/// strLenForRead_LoginWebUID holds the UID's byte length while a packet is read.
/// </summary>
public class cs_web_UID_info
{
    public uint acc_id;
    public int login_web_type;
    public int strLenForRead_LoginWebUID;
    public string login_web_UID = string.Empty;
}
