/*
 * Declares EventRequestType, an enum with no named values at all.
 */
namespace Renteza.Modes.Event.Filtration
{
    public enum EventRequestType
    {
    }
}
