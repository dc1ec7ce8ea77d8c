/*
 * Defines fixed integer codes 0 through 8 that name kinds of synchronization.
 */
namespace Modes.DataAccess
{
    internal enum TypeSynchronize
    {
        SyncGetNSI53500 = 0,
        SyncGetNSIzvk = 1,
        SyncGetData53500 = 2,
        SyncGetMaket = 3,
        SyncSetNSIzvk = 4,
        /// <summary>
        /// SyncNone is 5, not 0, so default(TypeSynchronize) is SyncGetNSI53500, not SyncNone.
        /// </summary>
        SyncNone = 5,
        SyncGetImpotrPGOIK = 6,
        SyncSetImpotrPGOIK = 7,
        GateDataPG = 8
    }
}
