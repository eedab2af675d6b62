using System.Collections.Generic;
using UnityEngine;
using Xunit;
using static GameTestKit;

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

    [Fact]
    public void AWindowsOrderSetsItsPanelsDepthOnceAndAgainFromTheNewOrder()
    {
        // The unions battle board orders its info pages twice: the pay table's own order, then the board's. The root
        // lies at -order and its pages (child panels at depth 0) with it; the top bar, ordered once, at -TOP_BAR.
        Server.RunningActivities = new HashSet<int> { ActivityDef.ACT_UNIONSBATTLE };
        try
        {
            GuestLoginToLobby();
            Assert.Equal(-DefNguiOrder.TOP_BAR, Find("PanelTopBar(Clone)").GetComponent<UIPanel>().depth);
            Click("ButtonUnionsBattle");
            Click("panel_unionsbattle_rank(Clone)/background/Info");
            RunUntil(() => Shown("panel_unionsbattle_paytable(Clone)"), "the board's info pages");
            GameObject paytable = Find("panel_unionsbattle_paytable(Clone)");
            Assert.Equal(-DefNguiOrder.UNIONSBATTLE_INFO, paytable.GetComponent<UIPanel>().depth);
            Assert.All(paytable.GetComponentsInChildren<UIPanel>(true), p => Assert.Equal(-DefNguiOrder.UNIONSBATTLE_INFO, p.depth));
        }
        finally
        {
            Server.RunningActivities = null;
        }
    }
}
