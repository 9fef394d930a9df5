/*
 * Serialized finish flag and amount; the second constructor stores an ActiveAmount value as its
 * integer.
 */
using Thrift.Protocol;


public class ActiveAmountInfo
{
    [TDataMember(1)]
    public bool isFinish;

    [TDataMember(2)]
    public int amount;

    public ActiveAmountInfo()
    {
        amount = 0;
    }

    public ActiveAmountInfo(ActiveAmount activeType)
    {
        amount = (int)activeType;
    }
}
