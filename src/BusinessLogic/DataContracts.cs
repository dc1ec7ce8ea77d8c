/*
 * Declares CertificateDescriptor, MaketMaketOffLineCross and GateInteractionOptions, three classes
 * without members.
 */
namespace Modes.BusinessLogic
{
    public class CertificateDescriptor
    {
    }

    public class MaketMaketOffLineCross
    {
    }

    public class GateInteractionOptions
    {
    }
}
