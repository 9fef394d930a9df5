/// <summary>
/// Lazily builds one PlatformHelper for the configured PlatformHelper.PlatType and returns that
/// same instance on later calls.
/// </summary>
public class PlatformFactory
{
    private static PlatformHelper platformHelper;

    public static PlatformHelper getPlatformHelper()
    {
        // The switch runs only while platformHelper is null. PlatType is therefore read at the
        // first successful call, and changing it afterwards has no effect.
        if (null == platformHelper)
        {
            // Each platform type maps to its own subclass, which sets its own login steps and
            // center and binding flags; None uses the base class defaults.
            switch (PlatformHelper.PlatType)
            {
                case PlatformType.None:
                    {
                        platformHelper = new PlatformHelper();
                        break;
                    }
                case PlatformType.zy:
                    {
                        platformHelper = new ZYPlatformHelper();
                        break;
                    }
                case PlatformType.eg:
                    {
                        platformHelper = new EGPlatformHelper();
                        break;
                    }
                case PlatformType.wg:
                    {
                        platformHelper = new WGPlatformHelper();
                        break;
                    }
                case PlatformType.mg:
                    {
                        platformHelper = new MGPlatformHelper();
                        break;
                    }
                case PlatformType.baidu:
                    {
                        platformHelper = new BaiduPlatformHelper();
                        break;
                    }
                case PlatformType.tencent:
                    {
                        platformHelper = new TencentPlatformHelper();
                        break;
                    }
                case PlatformType.mm:
                    {
                        platformHelper = new MMPlatformHelper();
                        break;
                    }
                case PlatformType.mgd:
                    {
                        platformHelper = new MGDPlatformHelper();
                        break;
                    }
                case PlatformType.wogame:
                    {
                        platformHelper = new WOGAMEPlatformHelper();
                        break;
                    }
                case PlatformType.yj:
                    {
                        platformHelper = new YJPlatformHelper();
                        break;
                    }
                default:
                    {
                        // An unknown type logs an error and returns null. Since nothing is cached,
                        // the next call runs the switch again.
                        UnityEngine.Debug.LogError("PlatformType not found");
                        break;
                    }
            }
        }

        return platformHelper;
    }
}
