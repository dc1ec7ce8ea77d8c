/*
 * Declares the Common data types as classes with no members: roles, data models and queries, ZVK
 * metadata and mappings, export schedules, event filters, business processes and news.
 */
namespace Modes.Common
{
    public class CardRole
    {
    }

    public class DataModel
    {
    }

    public class DataQuery
    {
    }

    public class DataQueryDate
    {
    }

    public class DataQueryIds
    {
    }

    public class ZVKMetaData
    {
    }

    public class CKExportShedule
    {
    }

    public class EventFilter
    {
    }

    public class ZVKMapping
    {
    }

    public class ExportObjectMapping
    {
    }

    public class ExportParamMapping
    {
    }

    public class BPStationState
    {
    }

    public class BusinessProcess
    {
    }

    public class BPRefine
    {
    }

    public class News
    {
    }

    public class NewsVersion
    {
    }
}
