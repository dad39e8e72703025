// Stand-in for the store keys Unity IAP generates per project (UnityEngine.Purchasing.Security.GooglePlayTangle, AppleTangle): none are held here.
namespace UnityEngine.Purchasing.Security
{
    public static class GooglePlayTangle
    {
        public static byte[] Data()
        {
            return new byte[0];
        }
    }

    public static class AppleTangle
    {
        public static byte[] Data()
        {
            return new byte[0];
        }
    }
}
