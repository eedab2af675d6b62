////+= ===========================================================================
///|  This file is common defines.
////+= ===========================================================================

class DefPurchasePipeline
{
    /// <summary>
    /// The codes skip 1: General is 0 and Other is 2.
    /// </summary>
    public const int General = 0;
    public const int Other = 2;
};
