/*
 * Declares four memberless Sdc classes and two enums, SdcPurpose and SdcPackDeliveredState, with
 * no values.
 */
namespace Modes.Sdc
{
    public class SdcListItem
    {
    }

    public class SdcPackAgrInfo
    {
    }

    public class SdcPackAgreement
    {
    }

    public class SdcChangeInfo
    {
    }

    public enum SdcPurpose
    {
    }

    public enum SdcPackDeliveredState
    {
    }
}
