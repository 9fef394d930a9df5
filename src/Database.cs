/*
 * Creates one Database on the first read of instance and parses the documents/mission text asset
 * into missionConfigDB with LitJson; later reads return that same object.
 */
using UnityEngine;

/// <summary>
/// Config documents besides gameinfo, loaded on first use.
/// </summary>
public class Database
{
    private static Database database;

    public MissionConfigDB missionConfigDB;

    public static Database instance
    {
        get
        {
            if (database == null)
            {
                database = new Database();
                TextAsset asset = Resources.Load<TextAsset>("documents/mission");
                database.missionConfigDB = LitJson.JsonMapper.ToObject<MissionConfigDB>(asset.text);
            }
            return database;
        }
    }
}
