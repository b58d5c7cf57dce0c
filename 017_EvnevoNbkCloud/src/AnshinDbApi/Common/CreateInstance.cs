/*
 * Turns the user record of the Anshin DB API (a JSON string) into SCloudUserStruct and back.
 * CreateSCloudUserStruct never returns null: an empty or missing record gives empty fields, since
 * CloudAccess reads userInfo.Company straight after Authenticate.
 */
using Evnevo.Nbk.Cloud.Model;
using Newtonsoft.Json;

namespace AnshinDbApi.Common
{
    public static class CreateInstance
    {
        public static SCloudUserStruct CreateSCloudUserStruct(string json)
        {
            SCloudUserStruct user = string.IsNullOrEmpty(json) ? null : JsonConvert.DeserializeObject<SCloudUserStruct>(json);
            user = user ?? new SCloudUserStruct();
            user.SerialKey = user.SerialKey ?? string.Empty;
            user.Password = user.Password ?? string.Empty;
            user.Company = user.Company ?? string.Empty;
            user.CompanyKana = user.CompanyKana ?? string.Empty;
            user.Name = user.Name ?? string.Empty;
            user.NameKana = user.NameKana ?? string.Empty;
            user.Tel = user.Tel ?? string.Empty;
            user.Mail = user.Mail ?? string.Empty;
            return user;
        }

        public static string CreateJsonString(SCloudUserStruct user)
        {
            return JsonConvert.SerializeObject(user);
        }
    }
}
