/*
 * Card library asset created from the Design/Monopoly menu. Cards are looked up by a one-based id,
 * and an invalid id is logged as an error and returns null.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName="MonopolyDesign", menuName="Design/Monopoly", order=1)]
public class MonopolyDesignData : ScriptableObject
{
    public List<Monopoly.MNPLCard> CardLibrary;

    public MonopolyDesignData()
    {
    }

    public Monopoly.MNPLCard GetMNPLCard(int CardID)
    {
        if(CardLibrary != null)
        {
            // Ids are one-based, so CardID 1 reads index 0; with 10 cards, CardID 0 or 11 fails
            // the range check.
            int cardIndex = CardID-1;
            if(cardIndex >= 0 && cardIndex < CardLibrary.Count)
                return CardLibrary[cardIndex];
        }
        Debug.LogError("[Monopoly Design] Invalid CardID: " + CardID);
        return null;
    }

    public int TotalCards()
    {
        // A null library counts as zero cards.
        if(CardLibrary != null)
            return CardLibrary.Count;
        return 0;
    }
}
