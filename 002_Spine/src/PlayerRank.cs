using System.Collections.Generic;

/// <summary>
/// The player's places in today's top lists, one per list kind.
/// </summary>
public class PlayerRank
{
    private Dictionary<int, uint> _ranks = new Dictionary<int, uint>();

    /// <summary>
    /// RANKST_DATA: u8 count, then count times (u8 list kind, u32 place); place 0 means not
    /// ranked. The lists sent replace the stored ones.
    /// </summary>
    public void OnRankStData(TcpNet.FlashResponseBase prt)
    {
        int count = prt.readUnsignedByte();
        for (int i = 0; i < count; i++)
        {
            int kind = prt.readUnsignedByte();
            _ranks[kind] = prt.readUint();
        }
    }
}
