/*
 * Queues win broadcasts and formats them for display. AddBroadcast parses a comma-separated
 * message, looks up the fish's name and news layer from XML data, and re-sorts the queue by layer.
 * GetNextBroadcast formats and removes the head, and GetBroadcastLength reports how many are
 * queued.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class FH2Broadcast
{
    List<FH2EventStruct.BroadcastInfo> _listBroadcast = new List<FH2EventStruct.BroadcastInfo>();

    public void AddBroadcast(string msg)
    {
        // Expects at least three fields: player name, fish ID and amount. Fewer fields throw
        // IndexOutOfRangeException, and a non-numeric ID makes int.Parse throw.
        string[] info = msg.Split(',');
        int fishID = int.Parse(info[1]);
        FH2XmlDataFish xmlFH2Fish = cs_xml_data.getInstance.GetFH2FishData(fishID);

        FH2EventStruct.BroadcastInfo broadcast = new FH2EventStruct.BroadcastInfo();
        broadcast.playerName = info[0];
        broadcast.fishName = cs_xml_data.getInstance.getStr(xmlFH2Fish.GetFishNameID());
        broadcast.money = GMethod.conversionCashPoint(info[2], 3, ",");
        broadcast.fishNewsLayer = xmlFH2Fish.GetNewsLayer();

        _listBroadcast.Add(broadcast);
        // Sorts ascending by news layer, so the lowest layer is shown first. List.Sort is not
        // stable, so entries with equal layers may change order.
        _listBroadcast.Sort(delegate(FH2EventStruct.BroadcastInfo x, FH2EventStruct.BroadcastInfo y) { return x.fishNewsLayer.CompareTo(y.fishNewsLayer); });
    }

    public string GetNextBroadcast()
    {
        // Throws on an empty queue, so check GetBroadcastLength first.
        FH2EventStruct.BroadcastInfo broadcast = _listBroadcast[0];
        // String 11195 is used as a format with player name, fish name and amount as arguments 0,
        // 1 and 2.
        string msgStr = cs_xml_data.getInstance.getStr(11195);
        string finishMsg = string.Format(msgStr, broadcast.playerName, broadcast.fishName, broadcast.money);
        _listBroadcast.RemoveAt(0);
        return finishMsg;
    }

    public int GetBroadcastLength()
    {
        return _listBroadcast.Count;
    }
}
