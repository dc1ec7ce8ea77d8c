/*
 * Declares IServiceClient and IApiZVK, two interfaces that have no members.
 */
namespace Modes.Api
{
    public interface IServiceClient
    {
    }

    public interface IApiZVK
    {
    }
}
