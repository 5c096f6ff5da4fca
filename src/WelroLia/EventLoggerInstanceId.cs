// SKELETON: to be written (issue 5)
namespace WelroLia
{
    public enum EventLoggerInstanceId
    {
        Security = 100, Started, BadCommandLine, OcfUserAgreed, OcfUserDisagreed, AdministratorPrivilegesRequired, SystemNotSupported, IE11Required,
        WebServerTimeout, UnknownTest, CannotExecuteTest, MissingHistoryRecord, TestResult
    }
}
