/*
 * Wraps calls to the CSAMS web service for checking a storage contract, reading contract user
 * details and reading storage volumes. Each method gets a new service object from
 * SvcFactory.CreateSvc and passes its arguments straight through. Only IsExistUser catches
 * exceptions; the other methods let them reach the caller.
 */
using System;
using System.Web;
using System.Security.Cryptography;

using Evnevo.CSAM.WebReference;

namespace Evnevo.CSAM.Mgr
{
    public class CSAMSMgr
    {
        /// <summary>
        /// 記憶領域契約が存在するかどうかを確認する
        /// </summary>
        /// <param name="serial">記憶領域契約のシリアル</param>
        /// <returns>サーバからの応答</returns>
        public string IsExistUser( string serial )
        {
            CSAMS svc = SvcFactory.CreateSvc();
            try
            {
                return svc.IsExistUser( serial );
            }
            catch( Exception ex )
            {
                // A failure comes back in the same pipe-separated form as a server reply, with
                // code 999 first and the exception message as the third field.
                return string.Format( "999|異常終了|{0}",
                    ex.Message 
                );
            }
        }

        /// <summary>
        /// 契約者情報を取得する
        /// </summary>
        /// <param name="serial">記憶領域契約のシリアル</param>
        /// <param name="user">契約者情報の構造体</param>
        /// <returns>取得成否</returns>
        public bool GetUserInfo( string serial, out SCloudUserStruct user )
        {
            CSAMS svc = SvcFactory.CreateSvc();
            string res = svc.GetUserInfo( serial, out user );

            // Success needs only "OK" somewhere in the reply, and user is filled by the service
            // call whatever the result.
            if( res.IndexOf( "OK" ) == -1 )
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// 最大使用容量を取得する
        /// </summary>
        /// <param name="serviceserial"></param>
        /// <returns></returns>
        public string GetMaxStorageVol( string serviceserial )
        {
            CSAMS svc = SvcFactory.CreateSvc();
            return svc.GetMaxStorageVol( serviceserial );
        }

        /// <summary>
        /// 使用中の容量を取得する
        /// </summary>
        /// <param name="serviceserial"></param>
        /// <returns></returns>
        public string GetUseStorageVol( string serviceserial )
        {
            CSAMS svc = SvcFactory.CreateSvc();
            string usevol = string.Empty;
            // The service's return value is discarded, and only the out value is passed back.
            svc.GetUseStorageVol( serviceserial, out usevol );
            return usevol;
        }
    }
}
