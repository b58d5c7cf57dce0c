/*
 * Holds the request parameters for fetching a journal list. It carries the five shared
 * identification members plus a start and end bound, each sent as text and exposed as an int
 * through a private string wrapper that converts with ConvertUtil.
 */
#pragma warning disable CS0105
using System.Runtime.Serialization;

using Evnevo.DSAM.Utilities;

namespace Evnevo.DSAM.Models.TabletKaikei
{
	[DataContract]
	public class GetJournalListParam
	{
		[DataMember(Name = "KikCd")]
		private string KikCdDataMember
		{
			get { return ConvertUtil.ToString(this.KikCd); }
			set { this.KikCd = ConvertUtil.ToInt32(value); }
		}

		[IgnoreDataMember]
		public int KikCd { get; set; }

		[DataMember(Name = "UserId")]
		private string UserIdDataMember
		{
			get { return ConvertUtil.ToString(this.UserId); }
			set { this.UserId = ConvertUtil.ToString(value); }
		}

		[IgnoreDataMember]
		public string UserId { get; set; }

		[DataMember(Name = "Password")]
		private string PasswordDataMember
		{
			get { return ConvertUtil.ToString(this.Password); }
			set { this.Password = ConvertUtil.ToString(value); }
		}

		[IgnoreDataMember]
		public string Password { get; set; }

		[DataMember(Name = "UserClassification")]
		private string UserClassificationDataMember
		{
			get { return ConvertUtil.ToString(this.UserClassification); }
			set { this.UserClassification = ConvertUtil.ToInt32(value); }
		}

		[IgnoreDataMember]
		public int UserClassification { get; set; }

		[DataMember(Name = "UniKCd")]
		private string UniKCdDataMember
		{
			get { return ConvertUtil.ToString(this.UniKCd); }
			set { this.UniKCd = ConvertUtil.ToInt32(value); }
		}

		[IgnoreDataMember]
		public int UniKCd { get; set; }

		/// <summary>
		/// The contract name is StartYear while the property is StartDate, and the value is an int;
		/// this class does not fix whether it holds a year or a full date, so callers must agree
		/// with the receiver.
		/// </summary>
		[DataMember(Name = "StartYear")]
		private string StartDateDataMember
		{
			get { return ConvertUtil.ToString(this.StartDate); }
			set { this.StartDate = ConvertUtil.ToInt32(value); }
		}

		[IgnoreDataMember]
		public int StartDate { get; set; }

		/// <summary>
		/// Paired with StartYear, the value is sent as EndYear and exposed as EndDate; the class
		/// does not check that it lies after the start value.
		/// </summary>
		[DataMember(Name = "EndYear")]
		private string EndDateDataMember
		{
			get { return ConvertUtil.ToString(this.EndDate); }
			set { this.EndDate = ConvertUtil.ToInt32(value); }
		}

		[IgnoreDataMember]
		public int EndDate { get; set; }
	}
}
