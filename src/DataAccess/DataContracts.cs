/*
 * Declares memberless gate classes and an enum ModelType without values. Also declares the empty
 * ZVK interfaces that the ZVK classes of the Modes namespace implement.
 */
namespace Modes.DataAccess
{
    public class GateTaskVersion
    {
    }

    public class GateWay
    {
    }

    public class GateConnectionParam
    {
    }

    public enum ModelType
    {
    }

    public interface IZVK
    {
    }

    public interface IZVKHeader
    {
    }

    public interface IZVKObjectMap
    {
    }

    public interface IZVKParamsMapItem
    {
    }

    public interface IZVKEquipment
    {
    }

    public interface IZVKTransferItem
    {
    }
}
