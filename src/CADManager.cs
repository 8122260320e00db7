using CSJ;

/// <summary>
/// What ADMgr calls on each ad manager that it made, whatever the manager's class.
/// </summary>
public interface IADManager
{
    EADSDKType SDKType { get; }
    void InitSDK();
    void ADLoad(string userId);
}

/// <summary>
/// Base of the ad managers: each drives one ad of one SDK through its Android bridge, and its
/// public methods take the bridge's reports, sent to the manager's object by name.
/// </summary>
public abstract class CADManager<T> : SingletonBehavior<T>, IADManager where T : CADManager<T>
{
    protected bool m_IsDebug;
    /// <summary>
    /// Set by a complete report, so that the close after it requests the reward.
    /// </summary>
    protected bool m_IsCompleted;
    protected bool m_WhenLoadFailIsReload;

    public abstract void SetAPPKEY(string appKey);
    public abstract void SetPOSID(string posID);
    public abstract EADSDKType SDKType { get; }
    public abstract EADStyle ADStyle { get; }
    public abstract void InitSDK();
    public abstract void ADLoad(string userId);
    public abstract bool HasCached();

    public virtual bool ADShow()
    {
        return false;
    }

    public virtual void ADClose()
    {
    }

    public virtual bool HasCachedAll()
    {
        return HasCached();
    }
}
