/*
 * Declares a three-value enum whose default zero value is Disabled.
 */
namespace VelnoLia.TunnelRush
{
    public enum AdvertMode
    {
        Disabled,
        Simple,
        WatchToContinue
    }
}
