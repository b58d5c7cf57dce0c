namespace Evnevo.QPAAM.Properties
{
    /// <summary>
    /// ログ出力と操作名の文字列リソース
    /// </summary>
    internal static class Resources
    {
        internal static string LogMsgLoadFileCompleted { get { return "{0}: Load completed."; } }

        internal static string LogMsgOperationCancelled { get { return "{0}: Operation cancelled."; } }

        internal static string LogMsgOperationCompleted { get { return "{0}: Operation completed."; } }

        internal static string LogMsgOperationCompletedWithError { get { return "{0}: Operation completed with error."; } }

        internal static string LogMsgRequestingCancellation { get { return "Requesting cancellation."; } }

        internal static string LogMsgStartingOperation { get { return "{0}: Starting operation."; } }

        internal static string OperationNameGetUriageNippo { get { return "GetUriageNippo"; } }
    }
}
