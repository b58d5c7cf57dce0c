/*
 * Carries one user's registration data (serial, password, company and name with kana readings,
 * phone, mail) as settable strings, each null until assigned; hidden from COM.
 */
using System;

namespace Evnevo.Nbk.Cloud.Model
{
    [System.Runtime.InteropServices.ComVisible(false)]
    public class SCloudUserStruct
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
