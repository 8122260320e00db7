using System;
using System.Collections.Generic;
using System.Text.Json;
using UnityEngine;

/// <summary>
/// Makes the ad managers that a config names, configures and loads them, and passes their reports
/// on through its events.
/// </summary>
public class ADMgr : SingletonComponent<ADMgr>
{
    public event Action<EADSDKType, string> OnADShow;
    public event Action<EADSDKType, string> OnADClose;
    public event Action<EADSDKType, string> OnADComplete;
    public event Action<EADSDKType, string> OnADLoadFail;
    public event Action<EADSDKType, string> OnADLoadOk;

    private List<IADManager> managers = new List<IADManager>();

    /// <summary>
    /// The config maps each manager's class name to the methods to call on it and their values,
    /// e.g. {"CSJBannerADMgr":{"SetAPPKEY":"key","SetPOSID":"id"}}; InitSDK of each runs after them.
    /// </summary>
    public void InitSDK(string configJson)
    {
        using (JsonDocument config = JsonDocument.Parse(configJson))
        {
            foreach (JsonProperty entry in config.RootElement.EnumerateObject())
            {
                GameObject go = new GameObject(entry.Name);
                IADManager manager = (IADManager)go.AddComponent(Type.GetType(entry.Name));
                foreach (JsonProperty call in entry.Value.EnumerateObject())
                {
                    go.SendMessage(call.Name, call.Value.GetString());
                }
                manager.InitSDK();
                managers.Add(manager);
            }
        }
    }

    /// <summary>
    /// -1 loads every manager; any other code loads the one whose SDKType has it.
    /// </summary>
    public void ADLoad(int code)
    {
        foreach (IADManager manager in managers)
        {
            if (code == -1 || (int)manager.SDKType == code)
            {
                manager.ADLoad(string.Empty);
            }
        }
    }

    public void LoadAD(int code)
    {
        ADLoad(code);
    }

    public void TriggerADShow(EADSDKType adSDKType, string msg)
    {
        if (OnADShow != null) OnADShow(adSDKType, msg);
    }

    public void TriggerADClose(EADSDKType adSDKType, string msg)
    {
        if (OnADClose != null) OnADClose(adSDKType, msg);
    }

    public void TriggerADComplete(EADSDKType adSDKType, string msg)
    {
        if (OnADComplete != null) OnADComplete(adSDKType, msg);
    }

    public void TriggerADLoadFail(EADSDKType adSDKType, string msg)
    {
        if (OnADLoadFail != null) OnADLoadFail(adSDKType, msg);
    }

    public void TriggerADLoadOk(EADSDKType adSDKType, string msg)
    {
        if (OnADLoadOk != null) OnADLoadOk(adSDKType, msg);
    }
}
