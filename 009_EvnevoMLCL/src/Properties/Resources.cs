namespace Evnevo.MLCL.Properties
{
    /// <summary>
    /// ログ出力、処理名とプログレスダイアログの文字列リソース
    /// </summary>
    internal static class Resources
    {
        internal static string LogMsgCantEnableTLS11TLS12 { get { return "Can't enable TLS 1.1 and TLS 1.2."; } }

        internal static string LogMsgExpDateOfSendDataAcc18HasPassed { get { return "The expiration date of sending Acc18 data has passed."; } }

        internal static string LogMsgFileNotExists { get { return "{0}: Not exists."; } }

        internal static string LogMsgLoadFileCompleted { get { return "{0}: Load completed."; } }

        internal static string LogMsgOperationCancelled { get { return "{0}: Operation cancelled."; } }

        internal static string LogMsgOperationCompleted { get { return "{0}: Operation completed."; } }

        internal static string LogMsgOperationCompletedWithError { get { return "{0}: Operation completed with error."; } }

        internal static string LogMsgPassbookInfoNotFound { get { return "Passbook info not found."; } }

        internal static string LogMsgStartingOperation { get { return "{0}: Starting operation."; } }

        internal static string ProcNameMLCLAccessInit { get { return "MLCLAccess.Init"; } }

        internal static string ProcNameMLCLAccessSendResults { get { return "MLCLAccess.SendResults"; } }

        internal static string ProcNameMLCLAccessPresumeRequest { get { return "MLCLAccess.PresumeRequest"; } }

        internal static string ProcNameMLCLModelSend { get { return "MLCLAcc18Model.Send"; } }

        internal static string ProcNameMLCLModelSendResults { get { return "MLCLModel.SendResults"; } }

        internal static string ProgressDialogMsgPresumeRequest { get { return "勘定科目を推定しています..."; } }

        internal static string ProgressDialogTitleImportMLTransactionDetails { get { return "取引明細の取込"; } }

        internal static string ProgressDialogMsgAbort { get { return "処理を途中でやめます。"; } }
    }
}
