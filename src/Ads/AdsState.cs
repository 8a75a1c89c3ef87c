/*
 * Byte-sized enum of three values; Any is zero, so it is the default.
 */
namespace Ads
{
    public enum AdsState : byte
    {
        Any,
        On,
        Off
    }
}
