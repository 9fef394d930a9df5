using System.Collections.Generic;

/// <summary>
/// The missions document (documents/mission).
/// </summary>
public class MissionConfigDB
{
    public Dictionary<int, MissionConfig> MissionConfigData = new Dictionary<int, MissionConfig>();
}
