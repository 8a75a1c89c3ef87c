/*
 * Declares a parameterless delegate returning nothing, usable as an event handler type.
 */
namespace Ads
{
    public delegate void AdEvent();
}
