/*
 * Internal counterpart of the SendResults and PresumeRequest operations of IMLCLAccess. It takes
 * plain arrays instead of pointer-and-size pairs and returns nothing instead of an error code.
 * requestingServiceId is passed as an argument rather than held as a property.
 */
using Evnevo.MLCL.ComDef;
using System;

namespace Evnevo.MLCL.Models.MLCL
{
    public interface IMLCLModel : IDisposable
    {
        void SendResults(
                    ref MLCLDataInfo dataInfo,
                    MLCLPassbookInfo[] passbookInfos,
                    MLCLSwkInfo[] swkInfos);

        void PresumeRequest(
                    int maxCount,
                    MLCLPresumeRequest[] presumeRequests,
                    out MLCLPresumeResult[] presumeResults,
                    int requestingServiceId);
    }
}
