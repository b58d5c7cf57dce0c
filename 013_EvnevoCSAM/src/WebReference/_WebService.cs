namespace Evnevo.CSAM.WebReference
{
    using Evnevo.CSAM;
    using System.CodeDom.Compiler;

    [GeneratedCode("System.Web.Services", "4.8.9032.0")]
    public delegate void AddBumonAllDataCompletedEventHandler(object sender, AddBumonAllDataCompletedEventArgs e);

    [GeneratedCode("System.Web.Services", "4.8.9032.0")]
    public delegate void AddCompanyDataCompletedEventHandler(object sender, AddCompanyDataCompletedEventArgs e);

    [GeneratedCode("System.Web.Services", "4.8.9032.0")]
    public delegate void AddInputUserAllDataCompletedEventHandler(object sender, AddInputUserAllDataCompletedEventArgs e);

    [GeneratedCode("System.Web.Services", "4.8.9032.0")]
    public delegate void AddKintaiAllDataCompletedEventHandler(object sender, AddKintaiAllDataCompletedEventArgs e);

    [GeneratedCode("System.Web.Services", "4.8.9032.0")]
    public delegate void AddOtherSvcUserCompletedEventHandler(object sender, AddOtherSvcUserCompletedEventArgs e);

    [GeneratedCode("System.Web.Services", "4.8.9032.0")]
    public delegate void AddSCloudUserCompletedEventHandler(object sender, AddSCloudUserCompletedEventArgs e);

    [GeneratedCode("System.Web.Services", "4.8.9032.0")]
    public delegate void AddUserCompletedEventHandler(object sender, AddUserCompletedEventArgs e);

    [GeneratedCode("System.Web.Services", "4.8.9032.0")]
    public delegate void Auth_GeneralCompletedEventHandler(object sender, Auth_GeneralCompletedEventArgs e);

    [GeneratedCode("System.Web.Services", "4.8.9032.0")]
    public delegate void Auth_SCloudCompletedEventHandler(object sender, Auth_SCloudCompletedEventArgs e);
}
