/*
 * Setting bit 3 of word 1 must read as flag 35 (1*32+3), not 34 or 3, with two words stored.
 */
using Xunit;

public class RuleTests
{
    [Fact]
    public void ServerBitArrayReadsFlagNAsBitNMod32OfWordNDiv32()
    {
        var bits = new ServerBitArray();
        bits.SetRawDataValue(1, 1u << 3);
        Assert.True(bits.GetBit(35));
        Assert.False(bits.GetBit(34));
        Assert.False(bits.GetBit(3));
        Assert.Equal(2, bits.GetRawDataNum());
    }
}
