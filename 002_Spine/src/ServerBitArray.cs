/*
 * Packs numbered flags into a growable list of 32-bit words. Bit nID lives in word nID / 32 at
 * position nID % 32, so nID 37 is word 1 with mask 0x20. Raw words can also be read and written
 * directly, and a write past the end zero-fills the gap.
 */
using System;
using System.Collections.Generic;
using System.Linq;

public class ServerBitArray
{
    private List<UInt32> DwordRawData;

    public ServerBitArray()
    {
        DwordRawData = new List<uint>();

        
    }
    public int GetRawDataNum() { return DwordRawData.Count; }
    /// <summary>
    /// Only reserves capacity; the word count returned by GetRawDataNum does not change.
    /// </summary>
    public void SetRawDataNum(int num) { DwordRawData.Capacity = num; }
    public void SetRawDataValue(int index, UInt32 value) 
    {
        // A negative index is ignored, and an index past the end appends zero words until that
        // index exists.
        if (index >= 0 && index < DwordRawData.Count) 
        {
            DwordRawData[index] = value;
        }
        else if (index >= DwordRawData.Count)
        {
            while (index >= DwordRawData.Count)
            {
                DwordRawData.Add(0);
            }
            DwordRawData[index] = value;
        }
    }
    public UInt32 GetRawDataValue(int index) { if (index >= 0 && index < DwordRawData.Count) { return DwordRawData[index]; } return 0; }
    
    public bool GetBit(int nID)
    {
        
       
            int nIndex = nID / 32;

          
	    if (nIndex >= 0 && nIndex < DwordRawData.Count)
        {
            

		    UInt32 uBit = (UInt32)(1 << (nID % 32));

		    UInt32 uValue = DwordRawData[nIndex];

		    UInt32 uSerachValue = (uValue & uBit);

		    return (uSerachValue == uBit);
	    }

        // Words that were never stored read as all zeros, so flags outside them are false.
        return false;
    }

    public void SetBit(int nID, bool bitValue)
    {
     
	    int nIndex = nID / 32;

        //add new value to array 
        if (nIndex >= DwordRawData.Count)
        {
            while (nIndex >= DwordRawData.Count)
            {
                DwordRawData.Add(0);
            }
        }


	    if (nIndex >= 0 && nIndex < DwordRawData.Count)
        {


            UInt32 uBit = (UInt32)(1 << (nID % 32));

            if (bitValue)
            {

                DwordRawData[nIndex] |= uBit;
            }
            else
	        {
                DwordRawData[nIndex] &= ~uBit;
            }
        }
    }

}
