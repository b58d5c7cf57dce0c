/*
 * Builds a password policy from a named configuration section, copying six settings into the
 * inherited properties; if the section or its PasswdPolicy element is missing, the constructor
 * returns early and the properties keep their earlier values.
 */
using System.Configuration;



namespace Evnevo.Security
{
	/// <summary>コンフィギュレーションセクションから設定を読み込むパスワードポリシーです</summary>
	public class SrNamedPasswdPolicy : SrPasswdPolicy
	{
		/// <summary>コンフィギュレーションセクション名を指定してインスタンスを初期化します</summary>
		/// <param name="configSectionName">パスワードポリシーが定義されたコンフィギュレーションセクション名</param>
		public SrNamedPasswdPolicy(string configSectionName)
		{
			// The explicit cast throws if the named section is of another type.
			SrPasswdPolicyConfigSectionHandler h = (SrPasswdPolicyConfigSectionHandler)ConfigurationManager.GetSection(configSectionName);
			if (h == null)
				return;

			SrPasswdPolicyConfigSection cs = h.PasswdPolicy;
			if (cs == null)
				return;

			this.PasswdDate = cs[PasswdDateConfigKey];
			this.PasswdWarning = cs[PasswdWarningConfigKey];
			this.PasswdLength = cs[PasswdLengthConfigKey];
			this.PasswdFormat = cs[PasswdFormatConfigKey];
			this.PasswdSame = cs[PasswdNoSameConfigKey];
			this.FormatMessage = cs[FormatMessageConfigKey];

			return;
		}
	}
}
