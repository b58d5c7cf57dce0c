using System.Linq;
using Evnevo.CSAM;
using Xunit;

namespace Evnevo.Tests.CSAM
{
    /// <summary>
    /// The CSAM collection shares one CsamFixture and its server and runs with parallelization
    /// disabled, so data these tests add is visible to the other CSAM tests.
    /// </summary>
    [Collection("CSAM")]
    public class AttendanceTests
    {
        readonly CsamFixture _fx;

        public AttendanceTests(CsamFixture fx)
        {
            _fx = fx;
        }

        [Fact]
        public void CompanyIsAddedReadUpdatedAndDeleted()
        {
            var cs = _fx.LoggedIn();
            cs.CompanyName = "支店";
            cs.Biko = "20日締め";
            cs.PayYM = 202405;
            Assert.Equal("001|正常終了", cs.AddCompData());
            int id = cs.CompanyID;
            // The fixture seeds company 1, so the new company is expected to get a higher ID.
            Assert.True(id > 1);

            Assert.Equal("001|正常終了", cs.GetCompanyDataByID(id, out string name, out string biko));
            Assert.Equal(("支店", "20日締め"), (name, biko));
            cs.CompanyName = "大阪支店";
            Assert.Equal("001|正常終了", cs.UpdateCompData());
            Assert.Equal("001|正常終了", cs.GetCompanyDataList());
            // Selects the edited company from the full list by ID, so company 1 and any companies
            // added by other tests do not matter.
            var listed = Enumerable.Range(0, cs.GetCompanyListCount()).Select(cs.GetOneCompanyData).Single(c => c.CompanyID == id);
            Assert.Equal("大阪支店", listed.CompanyName);
            Assert.Equal(202405, listed.PayYM);

            Assert.Equal("001|正常終了", cs.DeleteCompData());
            // After the delete, the lookup returns the not-found status (100) and an empty name.
            Assert.Equal("100|取得対象ファイルが存在しない", cs.GetCompanyDataByID(id, out name, out biko));
            Assert.Equal("", name);
            // Department and input-user calls for the deleted company find nothing either.
            Assert.Equal("100|取得対象ファイルが存在しない", cs.DeleteBumonAllData());
        }

        [Fact]
        public void DepartmentsAndInputUsersAreSentOnceEach()
        {
            var cs = _fx.LoggedIn();
            cs.CompanyID = 1;
            // Department 10 is queued twice, and AddBumonAllData must still succeed with the
            // duplicate present.
            foreach (var (id, name) in new[] { (10, "総務"), (20, "営業"), (10, "総務") })
            {
                cs.BumonID = id;
                cs.BumonName = name;
                cs.AddBumonData();
            }
            Assert.Equal("001|正常終了", cs.AddBumonAllData());
            Assert.Equal("001|正常終了", cs.SynchronizedBumonData());

            cs.UserType = 0;
            // The third entry reuses shain 1 under a different name, which is the case the checks
            // below test.
            foreach (var (id, name) in new[] { (1, "山田　太郎"), (2, "鈴木　一郎"), (1, "別名") })
            {
                cs.ShainID = id;
                cs.ShainName = name;
                cs.AddInputUserData();
            }
            Assert.Equal("001|正常終了", cs.SynchronizedInputUserData());
            Assert.Equal("001|正常終了", cs.CreateInputUserDataList(1));
            // The second entry for shain 1 was dropped before sending.
            Assert.True(cs.IsExistShainName(1, "山田　太郎"));
            Assert.False(cs.IsExistShainName(1, "別名"));
            Assert.True(cs.IsExistShainName(2, "鈴木　一郎"));
            // A known name under an unknown shain ID does not count as existing.
            Assert.False(cs.IsExistShainName(3, "山田　太郎"));
        }

        [Fact]
        public void AttendanceOfMoreThanAPageIsReadInPagesOf200()
        {
            var cs = _fx.LoggedIn();
            cs.CompanyID = 1;
            cs.PayYM = 202404;
            // 250 employees are more than one page of 200, so reading employee 250 needs the
            // second page.
            for (int shain = 1; shain <= 250; shain++)
            {
                cs.ShainID = shain;
                cs.AddKintaiData("11001", 1, "出勤日数", shain % 23);
                // Only 11001, 11002 and 11012 keep their count; the others are sent as 0.
                cs.AddKintaiData("12001", 2, "残業時間", 99);
            }
            Assert.Equal("001|正常終了", cs.AddKintaiAllData());

            Assert.Equal("001|正常終了", cs.CreateKintaiDetailDataList(1, 202404));
            Assert.True(cs.CreateOneKintaiDetailData(250));
            Assert.Equal(2, cs.GetKintaiDetailListCount());
            // 250 % 23 is 20, which is the count sent for employee 250.
            Assert.Equal(("11001", 250 % 23), (cs.GetOneKintaiDetailData(0).KintaiID, cs.GetOneKintaiDetailData(0).KintaiTimeCount));
            Assert.Equal(("12001", 0), (cs.GetOneKintaiDetailData(1).KintaiID, cs.GetOneKintaiDetailData(1).KintaiTimeCount));
            // No employee 251 was sent, so the lookup fails and leaves the detail list empty.
            Assert.False(cs.CreateOneKintaiDetailData(251));
            Assert.Equal(0, cs.GetKintaiDetailListCount());

            // One employee directly.
            Assert.Equal("001|正常終了", cs.GetKintaiDetailDataList(1, 7, "", 202404));
            // 7 % 23 is 7, the count sent for employee 7.
            Assert.Equal(7 % 23, cs.GetOneKintaiDetailData(0).KintaiTimeCount);

            Assert.Equal("001|正常終了", cs.DeleteKintaiAllData());
            Assert.Equal("001|正常終了", cs.CreateKintaiDetailDataList(1, 202404));
            // After the delete, even employee 1 from the first page is gone.
            Assert.False(cs.CreateOneKintaiDetailData(1));
        }

        [Fact]
        public void TimeClockRecordsAreReadInPagesOf300AndFiltered()
        {
            var cs = _fx.LoggedIn();
            // 70 employees × 5 days = 350 records: two pages.
            Assert.Equal("001|正常終了", cs.CreateDakokuDataList(1, 20240401, 20240430));
            // Shain 70 falls on the second page of 300, and the 2 to 4 April range keeps three of
            // its five days.
            Assert.True(cs.CreateOneDakokuData(70, 20240402, 20240404));
            Assert.Equal(new[] { 20240402, 20240403, 20240404 }, Enumerable.Range(0, cs.GetDakokuListCount()).Select(i => cs.GetOneDakokuData(i).DakokuYMD));
            var d = cs.GetOneDakokuData(0);
            // The fixture stores go time 800 + shain and leave time 1700 + day, which gives 870
            // and 1702 for shain 70 on day 2.
            Assert.Equal((870, 1200, 1300, 1702), (d.GoTime, d.OutTime, d.InTime, d.LeaveTime));

            // The server-side range: only 2024-04-05.
            Assert.Equal("001|正常終了", cs.CreateDakokuDataList(1, 20240405, 20240405));
            // This client-side range spans the whole month, so the single record shows that the
            // server-side range did the narrowing.
            cs.CreateOneDakokuData(3, 20240401, 20240430);
            Assert.Equal(1, cs.GetDakokuListCount());

            Assert.Equal("001|正常終了", cs.GetDakokuDataList(1, 5, "", 20240401, 20240430));
            Assert.Equal(20240401, cs.GetOneDakokuData(0).DakokuYMD);
            // 805 is 800 + 5 for shain 5 on its first day.
            Assert.Equal(805, cs.GetOneDakokuData(0).GoTime);
        }
    }
}
