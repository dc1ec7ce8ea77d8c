/*
 * Declares memberless Modes data classes, among them lock, history, comment and report types. Also
 * declares six ZVK classes, each implementing the matching empty interface of Modes.DataAccess, so
 * they can be passed wherever those interfaces are asked for.
 */
namespace Modes
{
    public class LocalCCInfo
    {
    }

    public class CommentInfo
    {
    }

    public class HistoryValue
    {
    }

    public class TaskToLock
    {
    }

    public class InfoLock
    {
    }

    public class ModuleDate
    {
    }

    public class ReportDef
    {
    }

    public class SerializeGenObjectId
    {
    }

    public class ModesLayerChange
    {
    }

    public class ZVK : Modes.DataAccess.IZVK
    {
    }

    public class ZVKHeader : Modes.DataAccess.IZVKHeader
    {
    }

    public class ZVKObjectMap : Modes.DataAccess.IZVKObjectMap
    {
    }

    public class ZVKParamsMapItem : Modes.DataAccess.IZVKParamsMapItem
    {
    }

    public class ZVKEquipment : Modes.DataAccess.IZVKEquipment
    {
    }

    public class ZVKTransferItem : Modes.DataAccess.IZVKTransferItem
    {
    }
}
