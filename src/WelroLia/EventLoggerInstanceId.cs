namespace WelroLia
{
    /// <summary>
    /// Event ids of the start checks, the test runners and telemetry. They stay apart from the ids
    /// that the history and the notifications write as numbers (406 to 412, 421, 422).
    /// </summary>
    public enum EventLoggerInstanceId
    {
        Security = 100,
        Started,
        BadCommandLine,
        OcfUserAgreed,
        OcfUserDisagreed,
        AdministratorPrivilegesRequired,
        SystemNotSupported,
        IE11Required,
        WebServerTimeout,
        UnknownTest,
        CannotExecuteTest,
        MissingHistoryRecord,
        TestResult
    }
}
