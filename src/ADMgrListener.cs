/// <summary>
/// Grants the reward of an ad video that was watched to the end and then closed.
/// </summary>
public class ADMgrListener : SingletonComponent<ADMgrListener>
{
    public void RequestReward(EADSDKType adSDKType)
    {
        GameManager.instance.VideoComple = true;
    }
}
