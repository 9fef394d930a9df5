/*
 * Leaderboard data persisted as JSON through LitJson. Create prefers the saved file and falls back
 * to a bundled resource, and Save writes it back under the same name.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using LitJson;


#region data define

public class ServerInfo
{
    public Dictionary<int, RankInfo> Ranks = new Dictionary<int, RankInfo>();

    public override string ToString()
    {
        // JsonFX不支持字典反序列化，改用LitJson
        return LitJson.JsonMapper.ToJson(this);
    }

    public void Save()
    {
        GameSaveLoadMng.saveStringToFile(ToString(), "ServerInfo");
    }

    public static ServerInfo Create()
    {
        ServerInfo info = GameSaveLoadMng.loadStringFromFile<ServerInfo>("ServerInfo", false);
        if (info == null)
        {
            TextAsset asset = Resources.Load<TextAsset>("documents/server");
            info = LitJson.JsonMapper.ToObject<ServerInfo>(asset.text);
        }
        // Portraits are re-rolled on every load. The int Random.Range excludes 3, giving 0 to 2,
        // which are the keys GetImage accepts.
        foreach (var kv in info.Ranks)
        {
            kv.Value.Portrait = RankInfo.GetImage(UnityEngine.Random.Range(0, 3));
        }
        return info;
    }
}
#endregion
