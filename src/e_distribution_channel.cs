/// <summary>
/// The store channel the build is made for.
/// </summary>
public enum e_distribution_channel
{
    channel_android_universal,
    channel_ios,
    channel_android_google,
}
