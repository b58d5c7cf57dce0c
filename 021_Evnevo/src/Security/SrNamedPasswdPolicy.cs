/*
 * Builds a password policy from a named configuration section by copying six entries of its
 * PasswdPolicy element into the inherited properties. If the section or that element is absent,
 * the properties are left as base construction set them.
 */
namespace Evnevo.Security
{
  /// <summary>
  /// 名称付きのパスワードポリシーをシステム設定から作成
  /// </summary>
  public class SrNamedPasswdPolicy :SrPasswdPolicy
  {
    /// <summary>
    /// 指定した設定セクションからパスワードポリシーを読み込む
    /// </summary>
    public SrNamedPasswdPolicy(string configSectionName)
    {
        // The cast throws InvalidCastException if the section exists but is of another type. A
        // missing section yields null, which the check below handles.
        SrPasswdPolicyConfigSectionHandler conf=(SrPasswdPolicyConfigSectionHandler)
            System.Configuration.ConfigurationManager.GetSection(configSectionName);
        
        if(conf!=null){
            SrPasswdPolicyConfigSection policy=conf.PasswdPolicy;
            if(policy!=null){
                PasswdDate=policy[PasswdDateConfigKey];
                PasswdWarning=policy[PasswdWarningConfigKey];
                PasswdLength=policy[PasswdLengthConfigKey];
                PasswdFormat=policy[PasswdFormatConfigKey];
                PasswdSame=policy[PasswdNoSameConfigKey];
                FormatMessage=policy[FormatMessageConfigKey];
            }           
        }
    }
  }
}
