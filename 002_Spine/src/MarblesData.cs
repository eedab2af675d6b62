/*
 * Parses the marbles game state from one server packet, reading it in the constructor in strict
 * wire order. First comes a ready flag; only when it is set do the game type, last pay count,
 * time, pay item ID, ten box rewards and one resource ID per Reward value follow. When not ready,
 * parsing stops after the flag and both lists stay null.
 */
using System.Collections.Generic;
using TcpNet;

public class MarblesData
{
    public MarblesData(FlashResponseBase prt)
    {
        IsReady = prt.readC_BOOL();
        if (IsReady)
        {
            Type = (MarblesEvent.GameType)prt.readUnsignedShort();
            LastPayCount = prt.readUnsignedShort();
            Time = (int)prt.readC_DWORD();
            IsBallReady = false;
            PayItemId = prt.readUnsignedShort();

            Boxs = new List<MarblesEvent.Reward>();
            for (int i = 0; i < 10; i++)
            {
                Boxs.Add((MarblesEvent.Reward)prt.readUnsignedShort());
            }
            Rewords = new List<IResourceItem>();
            // The loop count is the size of the Reward enum, five members here, so adding a member
            // changes how many IDs are read from the packet.
            for (int i = 0, imax = System.Enum.GetValues(typeof(MarblesEvent.Reward)).Length; i < imax; i++)
            {
                var item = ResourceManager.GetResourceItemFromXml(cs_xml_data.getInstance.GetCommonResourceData(prt.readUnsignedShort()).Item);
                Rewords.Add(item);
            }
            GetReword = MarblesEvent.Reward.White;
        }
    }

    public bool IsReady { get; set; }
    public MarblesEvent.GameType Type { get; private set; }
    public int LastPayCount { get; set; }
    public int Time { get; set; }
    public bool IsBallReady { get; set; }
    public int PayItemId { get; private set; }

    public List<MarblesEvent.Reward> Boxs { get; private set; }
    public List<IResourceItem> Rewords { get; private set; }
    public MarblesEvent.Reward GetReword { get; set; }
}
