/*
 * User preferences for control rates, audio and music volume and auto-login, saved as JSON to the
 * "Setting" file. Defaults are used when no file exists.
 */
using UnityEngine;
using LitJson;

public class Setting
{
    private float rateMin = 0.1f;
    private float rateMax = 1.0f;
    public float xRate = 0.5f;
    public float yRate = 0.65f;
    public float AudioVolume = 1.0f;
    public float MusicVolume = 1.0f;
    public bool autologin = true;
    public static Setting Load()
    {
        Setting setting = GameSaveLoadMng.loadStringFromFile<Setting>("Setting", false);
        if (setting == null)
            setting = new Setting();
        return setting;
    }

    public void Save()
    {
        string s = LitJson.JsonMapper.ToJson(this);
        GameSaveLoadMng.saveStringToFile(s, "Setting");
    }

    private float GetRate(float rate)
    {
        // Maps a 0 to 1 value onto 0.1 to 1.0. Example: xRate 0.5 gives 0.1 + 0.9 * 0.5 = 0.55.
        return rateMin + ((rateMax - rateMin) * rate);
    }

    public float GetXRateReal()
    {
        return GetRate(xRate);
    }

    /// <summary>
    /// Stores raw 0 to 1 rates; GetXRateReal applies the mapping.
    /// </summary>
    public void SetRate(float xRate, float yRate)
    {
        this.xRate = xRate;
        this.yRate = yRate;
    }

    public void SetRate(float xRate)
    {
        this.xRate = xRate;
    }

    public void SetAudio(float volume)
    {
        AudioVolume = volume;
    }
    public void SetAudio(bool enable)
    {
        AudioVolume = enable ? 1 : 0;
    }

    public bool IsAudioEnable()
    {
        // Exactly 0.5 counts as off. The bool setters store 1 or 0, well clear of that threshold.
        return AudioVolume > 0.5f;
    }

    public void SetMusic(float volume)
    {
        MusicVolume = volume;
    }
    public void SetMusic(bool enable)
    {
        MusicVolume = enable ? 1 : 0;
    }

    public bool IsMusicEnable()
    {
        return MusicVolume > 0.5f;
    }

    public bool IsAutoLogin()
    {
        return autologin;
    }

    public void SetAutoLogin(bool value)
    {
        autologin = value;
    }
}
