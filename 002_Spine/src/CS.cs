/// <summary>
/// Client action of the level bank (valueA the bank action, valueB the item).
/// </summary>
public class CS
{
    public class Protocol
    {
        public class CMD_P2C
        {
            public const uint BANK_ACTION = 189;
        }
    }
}
