// Stand-in for the WeChat SDK's Unity bridge (a sign-in service): the WeChat app is never installed here.
public static class WeChatUnity
{
    public static bool IsWXAppInstalled() { return false; }
}
