using System;

namespace Evnevo.Nbk.Cloud.Views
{
    /// <summary>
    /// 登録済み利用者情報 (新規利用者登録画面が保持する)
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public class SadbSCloudUserStruct
    {
        public String SerialKey { get; set; }
        public String Password { get; set; }
        public String Company { get; set; }
        public String CompanyKana { get; set; }
        public String Name { get; set; }
        public String NameKana { get; set; }
        public String Tel { get; set; }
        public String Mail { get; set; }
    }
}
