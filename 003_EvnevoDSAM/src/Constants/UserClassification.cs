using System.Runtime.InteropServices;

namespace Evnevo.DSAM.Constants
{
    /// <summary>
    /// ユーザー区分
    /// </summary>
    [ComVisible(true)]
    public enum UserClassification
    {
        /// <summary>識別コード 0、不明  </summary>
        Unknown = 0,
        /// <summary>識別コード 1、会計事務所  </summary>
        KaikeiJimusho = 1,
        /// <summary>識別コード 2、納税者  </summary>
        KanyoSaki = 2,
    }
}
