/*
 * Serialized login-reward entry for a day; CanGet is true while GetFlag is 0.
 */
using Thrift.Protocol;

public class LoginInfo
{
    [TDataMember(1)]
    public int Day;

    [TDataMember(2)]
    public int GetFlag;

    public bool CanGet()
    {
        return GetFlag == 0;
    }
}
