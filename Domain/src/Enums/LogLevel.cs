/*
 * Levels of a log event in rising order, so that a writer's minimum compares with <=.
 */
namespace QuaveRel.Mobile.Domain.Enums
{
    public enum LogLevel
    {
        Debug,
        Info,
        Warning,
        Error
    }
}
