/*
 * Declares eight DataSet subclasses that add nothing, so each behaves as a plain DataSet under its
 * own type name.
 */
using System.Data;

namespace Modes.DataAccess
{
    public class OptionsDataSet : DataSet
    {
    }

    public class MetadataDataSet : DataSet
    {
    }

    public class EquipmentsDataSet : DataSet
    {
    }

    public class DataDataSet : DataSet
    {
    }

    public class EventsDataSet : DataSet
    {
    }

    public class MaketListDataSet : DataSet
    {
    }

    public class ModulesDataSet : DataSet
    {
    }

    public class PlanDataSet : DataSet
    {
    }
}
