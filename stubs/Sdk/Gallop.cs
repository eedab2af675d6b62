// Stand-in for the Gallop analytics SDK (Gaia.Analytics.Gallop): only the account web type enum the game reads.
namespace Gaia.Analytics.Gallop
{
    public static class GallopInfo
    {
        public enum AccountWebType { GUEST = DefLoginType.LOGIN_WEB_TYPE_EXTERNAL_ACC }
    }
}
