/*
 * Calls the remote bookkeeping Web API by sending JSON POST requests. Each endpoint address is the
 * configured base URL with the method name appended. Every public call goes through Post, which
 * serializes the parameter, logs the request and response details and elapsed time, and
 * deserializes the reply's errcode/objects envelope. The public methods then turn any nonzero
 * errcode into an MlAccWebApiException. The client keeps no state between calls, and Dispose does
 * nothing.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Text;
using Evnevo.MLCL.Log;
using Evnevo.MLCL.Models.Helpers;
using Evnevo.MLCL.Models.Settings;
using Evnevo.MLCL.Utilities;
using System.Linq;
using System.Runtime.Serialization;
using System.Security.Permissions;


namespace Evnevo.MLCL.Models.MLCL
{
    /// <summary>
    /// 経理簿記補助を呼び出すためのアプリケーションインターフェイスのWebAPIクライアントです。
    /// </summary>
    public class MlAccWebApiClient : IDisposable
    {
        public MlAccWebApiClient()
		{
		}
        
        public void Dispose()
        {
        }

        public void CreateVoucherJournalData(MlAccCreateVoucherJournalDataParam param)
        {
			var settingModel = ServiceLocator.Instance.GetInstance<IAppSettingModel>();
            // The method name is concatenated directly onto the setting, so MlAccWebApiUrl must
            // already end with a separator such as '/'.
            var uri = new Uri(settingModel.MlAccWebApiUrl + "CreateVoucherJournalData");
            // The payload is typed as object because only ErrCode is checked here.
            var result = Post<object, MlAccCreateVoucherJournalDataParam>(uri, param);
            if (result.ErrCode != 0)
            {
                throw new MlAccWebApiException(result.ErrCode);
            }

        }

        #region GetAccountsCandidate

        public MlAccGetAccountsCandidateResult GetAccountsCandidate(MlAccGetAccountsCandidateParam param)
		{
			var settingModel = ServiceLocator.Instance.GetInstance<IAppSettingModel>();
			var uri = new Uri(settingModel.MlAccWebApiUrl + "GetAccountsCandidate");
			var result = Post<MlAccGetAccountsCandidateResult, MlAccGetAccountsCandidateParam>(uri, param);
			if (result.ErrCode != 0)
			{
				throw new MlAccWebApiException(result.ErrCode);
			}
			return result.Result;
		}
        #endregion

		#region Private methods

        /// <summary>
        /// This is the response envelope. "errcode" holds the API status, and "objects" holds the
        /// typed payload.
        /// </summary>
        [DataContract]
		private class MlAccWebApiResult<T>
			where T : class 
        {
			[DataMember(Name = "errcode")]
			public int ErrCode { get; set; }

			[DataMember(Name = "objects")]
            public T Result { get; set; }
        }

		/// <summary>
		/// Transport failures propagate as exceptions rather than as ErrCode values. This includes
		/// the WebException that HttpWebRequest.GetResponse throws for error HTTP statuses. The
		/// catch block logs the elapsed time first and then rethrows.
		/// </summary>
		private MlAccWebApiResult<TResult> Post<TResult, TParam>(Uri uri, TParam param)
			where TResult : class
			where TParam : class
		{
			var tracestopwatch = new Stopwatch();
			tracestopwatch.Start();
			try
			{
				var requestString = JsonUtil.SerializeToString(param);
				var helper = new HttpWebRequestHelper();
				var req = helper.Create(uri);
				req.Method			= "POST";
				req.ContentType		= "application/json; charset=utf-8";
				// The length is the UTF-8 byte count, not the character count. For example, "仕訳"
				// is 2 characters but 6 bytes. StreamWriter's default UTF-8 encoding writes no
				// BOM, so the body it writes matches this length.
				req.ContentLength	= Encoding.GetEncoding("UTF-8").GetByteCount(requestString);

				Logging.Info("HttpWebRequestUri={0}", req.RequestUri.AbsoluteUri);
				Logging.Info("HttpWebRequestMethod={0}", req.Method);
				var sb = new StringBuilder();
				foreach (var key in req.Headers.Keys)
				{
					sb.AppendFormat("{0}: {1}", key, string.Join(", ", req.Headers.GetValues((string)key)));
					sb.AppendLine();
				}
				Logging.Info("HttpWebRequestHeader={0}", sb.ToString());

				// The body stream must be written and disposed before GetResponse is called, so
				// that the request is complete when it is sent.
				using (var sw = new StreamWriter(req.GetRequestStream()))
				{
					sw.Write(requestString);
				}
				
				using (var response = (HttpWebResponse)req.GetResponse())
				using (var responseStream = response.GetResponseStream())
				using (var sr = new StreamReader(response.GetResponseStream()))
				{
					string json = sr.ReadToEnd();

					// The stopwatch stops only after the whole body has been read, so the logged
					// time includes the download.
					tracestopwatch.Stop();
					Logging.TraceApi("MlAccWebApiClient.Post()", tracestopwatch.Elapsed, uri.ToString());
					Logging.Info("HttpStatusCode={0}", (int)response.StatusCode);
					var sb2 = new StringBuilder();
					foreach (var key in response.Headers.Keys)
					{
						sb2.AppendFormat("{0}: {1}", key, string.Join(", ", response.Headers.GetValues((string)key)));
						sb2.AppendLine();
					}
					Logging.Info("HttpWebResponseHeader={0}", sb2.ToString());

					var result = JsonUtil.Deserialize<MlAccWebApiResult<TResult>>(json);
					return result;
				}
			}
			catch
			{
				tracestopwatch.Stop();
				Logging.TraceApi("MlAccWebApiClient.Post()", tracestopwatch.Elapsed, uri.ToString());
				// A bare throw keeps the original exception and its stack trace.
				throw;
			}
		}

		#endregion
    }

	[Serializable]
	public class MlAccWebApiException : System.Exception
	{
		public MlAccWebApiException() { }
		/// <summary>
		/// Only ErrorCode is set here, so Message falls back to the base Exception default.
		/// </summary>
		public MlAccWebApiException(int errorCode) { ErrorCode = errorCode; }
		public MlAccWebApiException(string message) : base(message) { }
		public MlAccWebApiException(string message, int errorCode) : base(message) { ErrorCode = errorCode; }
		public MlAccWebApiException(string message, System.Exception innerException) : base(message, innerException) { }
		public MlAccWebApiException(string message, int errorCode, System.Exception innerException) : base(message, innerException) { ErrorCode = errorCode; }
		/// <summary>
		/// Restores ErrorCode under the same "ErrorCode" key that GetObjectData writes, so the two
		/// names must stay in step.
		/// </summary>
		protected MlAccWebApiException(
			System.Runtime.Serialization.SerializationInfo info,
			System.Runtime.Serialization.StreamingContext context)
			: base(info, context)
		{ ErrorCode = (int)info.GetValue("ErrorCode", typeof(int)); }
		public int ErrorCode { get; private set; }

		[SecurityPermission(SecurityAction.Demand, SerializationFormatter = true)]
		public override void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
		{
			if (info == null)
				throw new System.ArgumentNullException("info");
			info.AddValue("ErrorCode", this.ErrorCode, typeof(int));
			base.GetObjectData(info, context);
		}
	}
}
