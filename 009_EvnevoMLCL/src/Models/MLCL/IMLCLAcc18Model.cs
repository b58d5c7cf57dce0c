using System;
using Evnevo.MLCL.ComDef;

namespace Evnevo.MLCL.Models.MLCL
{
    /// <summary>
    /// MLCLオンライン用ClassModelインターフェース
    /// </summary>
    public interface IMLCLAcc18Model : IDisposable
    {
        /// <summary>
        /// データ送信
        /// </summary>
        void Send(ref MLCLAcc18DataInfo dataInfo, MLCLAcc18PassbookInfo[] passbookInfos, MLCLAcc18ShiwakeInfo[] shiwakeInfos);
    }
}
