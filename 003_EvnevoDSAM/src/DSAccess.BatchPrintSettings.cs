/*
 * Turns the cached batch-print settings in _SBSSettings into the list of reports a user may pick.
 * It also moves those settings, and per-report layout settings, between the caller and the
 * batch-print REST service. BPsGetReportAvail only reads _SBSSettings, which
 * BPsDownloadSettingsProc fills and BPsSetSettings overwrites, so its result reflects whichever of
 * those ran last. BPsSetSettings and BPsUpdateReportSettings follow one pattern: check
 * _ctx.IsAuthenticated (903 if not), build a JSON body, run ServicePointManagerConfig setup, send
 * it through a client from ClientFactory, and return the service's code with its Result text as
 * the message, or 901 with the exception text. BPsGetSettings and BPsGetJSettings make no server
 * call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Evnevo.DSAM.Mgrs;
using Evnevo.DSAM.Utilities;
using Evnevo.DSAM.Web;

namespace Evnevo.DSAM
{
    public partial class DSAccess : IDSAccess
    {
        //■帳票印刷対象データ取得
        public int BPsGetReportAvail(int BatchProc, out BPS_ReportAvail[] RepAvails, out string errorMessage)
        {
            // No message is ever set in this method and it returns 0 on both paths. A problem such
            // as an R_Report or S_Report array that is too short surfaces as an exception to the
            // caller, not as a code.
            errorMessage = null;
            // Only 0 selects the monthly table and its R_Report flags. Every other value, not just
            // one specific value, falls into the else branch, which has its own table and reads
            // S_Report instead.
            if (BatchProc == 0) /*月次*/
            {
                //a.計員
                int[] GaiinAvail = new int[6];
                // GaiinAvail holds one 1/0 per report group, indexed by each row's RGIndex in step
                // c: 0 AllowMotocho, 1 AllowGetKes, 2 AllowAoiro, 3 AllowBunseki, 4 AllowKakutei,
                // 5 AllowShohizei.
                GaiinAvail[0] = _SBSSettings.AllowMotocho != false ? 1 : 0;
                GaiinAvail[1] = _SBSSettings.AllowGetKes != false ? 1 : 0;
                GaiinAvail[2] = _SBSSettings.AllowAoiro != false ? 1 : 0;
                GaiinAvail[3] = _SBSSettings.AllowBunseki != false ? 1 : 0;
                GaiinAvail[4] = _SBSSettings.AllowKakutei != false ? 1 : 0;
                GaiinAvail[5] = _SBSSettings.AllowShohizei != false ? 1 : 0;

                // Fixed row list for the monthly path. The blocks below switch rows on by
                // position, so adding, removing or reordering a row shifts every later index and
                // must be matched there. Rows 0–9 and 10–19 repeat the same first arguments with
                // second argument 0 and 1. The returned array keeps this row order.
                BPS_ReportAvail[] AllRepAvails =
                        {
                         new BPS_ReportAvail(1,  0, 0, false, 0),
                         new BPS_ReportAvail(2,  0, 0, false, 0),
                         new BPS_ReportAvail(3,  0, 0, false, 0),
                         new BPS_ReportAvail(4,  0, 0, false, 0),
                         new BPS_ReportAvail(17, 0, 3, false, 0),
                         new BPS_ReportAvail(18, 0, 3, false, 0),
                         new BPS_ReportAvail(5,  0, 0, false, 1),
                         new BPS_ReportAvail(15, 0, 0, false, 1),
                         new BPS_ReportAvail(6,  0, 0, false, 1),
                         new BPS_ReportAvail(16, 0, 0, false, 1),

                         new BPS_ReportAvail(1,  1, 0, false, 0),
                         new BPS_ReportAvail(2,  1, 0, false, 0),
                         new BPS_ReportAvail(3,  1, 0, false, 0),
                         new BPS_ReportAvail(4,  1, 0, false, 0),
                         new BPS_ReportAvail(17, 1, 3, false, 0),
                         new BPS_ReportAvail(18, 1, 3, false, 0),
                         new BPS_ReportAvail(5,  1, 0, false, 1),
                         new BPS_ReportAvail(15, 1, 0, false, 1),
                         new BPS_ReportAvail(6,  1, 0, false, 1),
                         new BPS_ReportAvail(16, 1, 0, false, 1),

                         new BPS_ReportAvail(7,  1, 1, false, 2),
                         new BPS_ReportAvail(13, 1, 2, false, 2),
                         new BPS_ReportAvail(19, 1, 3, false, 2),
                         new BPS_ReportAvail(8,  1, 1, false, 2),
                         new BPS_ReportAvail(14, 1, 2, false, 2),
                         new BPS_ReportAvail(20, 1, 3, false, 2),

                         new BPS_ReportAvail(22, 1, 0, false, 4),
                         new BPS_ReportAvail(21, 1, 0, false, 5),
                         new BPS_ReportAvail(9,  2, 0, false, 3)
                        };

                //b.支所個別設定 
                if (_SBSSettings.R_Report[0])
                {
                    // R_Report[0] alone turns on rows 0 and 1. Rows 2–3 also need
                    // Motocho_Print_Hak, and rows 4–5 also need Motocho_Print_SP1. Example:
                    // R_Report[0] true, Hak true and SP1 false gives rows 0–3.
                    AllRepAvails[0].Available = true;
                    AllRepAvails[1].Available = true;

                    if (_SBSSettings.Motocho_Print_Hak)
                    {
                        AllRepAvails[2].Available = true;
                        AllRepAvails[3].Available = true;
                    }
                    if (_SBSSettings.Motocho_Print_SP1)
                    {
                        AllRepAvails[4].Available = true;
                        AllRepAvails[5].Available = true;
                    }
                }
                // R_Report[2] feeds rows 6–9, each gated by one paper flag alone. Unlike rows 0–1,
                // no row here is switched on by the report flag by itself, so with all four paper
                // flags off this block adds nothing.
                if (_SBSSettings.R_Report[2])
                {
                    if (_SBSSettings.Shisanhyo_Print_A4Y)
                        AllRepAvails[6].Available = true;
                    if (_SBSSettings.Shisanhyo_Print_A3Y)
                        AllRepAvails[7].Available = true;
                    if (_SBSSettings.Suiihyo_Print_A4Y)
                        AllRepAvails[8].Available = true;
                    if (_SBSSettings.Suiihyo_Print_A3Y)
                        AllRepAvails[9].Available = true;
                }
                // R_Report[1] repeats the rows 0–5 logic for rows 10–15, with the same two Motocho
                // paper flags.
                if (_SBSSettings.R_Report[1])
                {
                    AllRepAvails[10].Available = true;
                    AllRepAvails[11].Available = true;

                    if (_SBSSettings.Motocho_Print_Hak)
                    {
                        AllRepAvails[12].Available = true;
                        AllRepAvails[13].Available = true;
                    }
                    if (_SBSSettings.Motocho_Print_SP1)
                    {
                        AllRepAvails[14].Available = true;
                        AllRepAvails[15].Available = true;
                    }
                }
                // R_Report[3] repeats the rows 6–9 paper logic for rows 16–19.
                if (_SBSSettings.R_Report[3])
                {
                    if (_SBSSettings.Shisanhyo_Print_A4Y)
                        AllRepAvails[16].Available = true;
                    if (_SBSSettings.Shisanhyo_Print_A3Y)
                        AllRepAvails[17].Available = true;
                    if (_SBSSettings.Suiihyo_Print_A4Y)
                        AllRepAvails[18].Available = true;
                    if (_SBSSettings.Suiihyo_Print_A3Y)
                        AllRepAvails[19].Available = true;
                }
                // Rows 20–25 come in pairs three apart. Hak turns on 20 and 23. OCR turns on 21
                // and 24 for paper type 0, or 22 and 25 otherwise. Example: OCR on, paper type 1
                // and Hak off yields rows 22 and 25 only.
                if (_SBSSettings.R_Report[4])
                {
                    if (_SBSSettings.Aoiro_Print_Hak)
                    {
                        AllRepAvails[20].Available = true;
                        AllRepAvails[23].Available = true;
                    }
                    if (_SBSSettings.Aoiro_Print_OCR)
                    {
                        // Any Aoiro_Print_OCR_Paper value other than 0 takes the else branch, so
                        // the two layouts are 0 and everything else.
                        if (_SBSSettings.Aoiro_Print_OCR_Paper == 0) //様式1
                        {
                            AllRepAvails[21].Available = true;
                            AllRepAvails[24].Available = true;
                        }
                        else
                        {
                            AllRepAvails[22].Available = true;
                            AllRepAvails[25].Available = true;
                        }
                    }
                }
                // Rows 26, 27 and 28 take R_Report[6], [7] and [5] in that order, so the flag
                // index does not follow the row order here.
                if (_SBSSettings.R_Report[6])
                    AllRepAvails[26].Available = true;

                if (_SBSSettings.R_Report[7])
                    AllRepAvails[27].Available = true;

                if (_SBSSettings.R_Report[5])
                    AllRepAvails[28].Available = true;

                //c.申請書と計員の状態からの帳票指定制御を実装
                for (int i1 = 0; i1 < AllRepAvails.Length; i1++)
                {
                    // Step c clears a row whenever its group's permission is 0, even if the blocks
                    // above turned it on, so a monthly report needs both its R_Report flag and its
                    // Allow flag. RGIndex must lie in 0–5, or this indexing throws
                    // IndexOutOfRangeException.
                    if (GaiinAvail[AllRepAvails[i1].RGIndex] == 0)
                        AllRepAvails[i1].Available = false;
                }

                //d.表示すべきリストのみ抽出
                List<BPS_ReportAvail> tlt1 = new List<BPS_ReportAvail>();
                // Step d keeps Available rows in table order. If nothing qualifies, the result is
                // an empty array rather than null.
                foreach (var wrep in AllRepAvails)
                {
                    if (wrep.Available)
                        tlt1.Add(wrep);
                }
                // RepAvails is assigned on both paths, so the out parameter is always set when the
                // method returns normally.
                RepAvails = tlt1.ToArray();
            }
            else           /*自計*/
            {
                // Table for every non-zero BatchProc. Its rows are again addressed by fixed index
                // below: rows 0–9 use second argument 0, rows 10–26 use 1, and the last row uses
                // 2.
                BPS_ReportAvail[] AllRepAvails =
                {
                    new BPS_ReportAvail(3,  0, 0, false, 0),
                    new BPS_ReportAvail(4,  0, 0, false, 0),
                    new BPS_ReportAvail(17, 0, 3, false, 0),
                    new BPS_ReportAvail(18, 0, 3, false, 0),
                    new BPS_ReportAvail(5,  0, 0, false, 0),
                    new BPS_ReportAvail(15, 0, 0, false, 0),
                    new BPS_ReportAvail(6,  0, 0, false, 0),
                    new BPS_ReportAvail(16, 0, 0, false, 0),

                    new BPS_ReportAvail(10, 0, 0, false, 0),
                    new BPS_ReportAvail(12, 0, 0, false, 0),

                    new BPS_ReportAvail(3,  1, 0, false, 0),
                    new BPS_ReportAvail(4,  1, 0, false, 0),
                    new BPS_ReportAvail(17, 1, 3, false, 0),
                    new BPS_ReportAvail(18, 1, 3, false, 0),
                    new BPS_ReportAvail(5,  1, 0, false, 0),
                    new BPS_ReportAvail(15, 1, 0, false, 0),
                    new BPS_ReportAvail(6,  1, 0, false, 0),
                    new BPS_ReportAvail(16, 1, 0, false, 0),

                    new BPS_ReportAvail(7,  1, 1, false, 0),
                    new BPS_ReportAvail(13, 1, 2, false, 0),
                    new BPS_ReportAvail(8,  1, 1, false, 0),
                    new BPS_ReportAvail(14, 1, 2, false, 0),

                    new BPS_ReportAvail(22, 1, 0, false, 2),
                    new BPS_ReportAvail(21, 1, 0, false, 2),
                    new BPS_ReportAvail(11, 1, 0, false, 0),
                    new BPS_ReportAvail(10, 1, 0, false, 0),
                    new BPS_ReportAvail(12, 1, 0, false, 0),
                    new BPS_ReportAvail(9,  2, 0, false, 0)
                };

                //b.支所個別設定
                if (_SBSSettings.S_Report[0])
                {
                    // Unlike the monthly path, S_Report[0] turns nothing on by itself. Rows 0–1
                    // need Motocho_Print_Hak and rows 2–3 need Motocho_Print_SP1.
                    if (_SBSSettings.Motocho_Print_Hak)
                    {
                        AllRepAvails[0].Available = true;
                        AllRepAvails[1].Available = true;

                    }
                    if (_SBSSettings.Motocho_Print_SP1)
                    {
                        AllRepAvails[2].Available = true;
                        AllRepAvails[3].Available = true;
                    }
                }
                // S_Report[1] gates rows 4–7, one row per paper flag, the same way R_Report[2]
                // does on the monthly path.
                if (_SBSSettings.S_Report[1])
                {
                    if (_SBSSettings.Shisanhyo_Print_A4Y)
                        AllRepAvails[4].Available = true;
                    if (_SBSSettings.Shisanhyo_Print_A3Y)
                        AllRepAvails[5].Available = true;
                    if (_SBSSettings.Suiihyo_Print_A4Y)
                        AllRepAvails[6].Available = true;
                    if (_SBSSettings.Suiihyo_Print_A3Y)
                        AllRepAvails[7].Available = true;
                }
                // Rows 8 and 9 take S_Report[2] and S_Report[10]. S_Report indexes do not follow
                // row order, so check the flag index before moving a row.
                if (_SBSSettings.S_Report[2])
                    AllRepAvails[8].Available = true;

                if (_SBSSettings.S_Report[10])
                    AllRepAvails[9].Available = true;

                // S_Report[3] and S_Report[4] repeat the rows 0–7 paper logic for rows 10–17.
                if (_SBSSettings.S_Report[3])
                {
                    if (_SBSSettings.Motocho_Print_Hak)
                    {
                        AllRepAvails[10].Available = true;
                        AllRepAvails[11].Available = true;
                    }
                    if (_SBSSettings.Motocho_Print_SP1)
                    {
                        AllRepAvails[12].Available = true;
                        AllRepAvails[13].Available = true;
                    }
                }
                if (_SBSSettings.S_Report[4])
                {
                    if (_SBSSettings.Shisanhyo_Print_A4Y)
                        AllRepAvails[14].Available = true;
                    if (_SBSSettings.Shisanhyo_Print_A3Y)
                        AllRepAvails[15].Available = true;
                    if (_SBSSettings.Suiihyo_Print_A4Y)
                        AllRepAvails[16].Available = true;
                    if (_SBSSettings.Suiihyo_Print_A3Y)
                        AllRepAvails[17].Available = true;
                }
                // Rows 18–21: Hak enables 18 and 20, and OCR enables 19 and 21.
                // Aoiro_Print_OCR_Paper is not consulted on this path, so both OCR rows appear
                // whatever its value.
                if (_SBSSettings.S_Report[5])
                {
                    if (_SBSSettings.Aoiro_Print_Hak)
                    {
                        AllRepAvails[18].Available = true;
                        AllRepAvails[20].Available = true;
                    }
                    if (_SBSSettings.Aoiro_Print_OCR)
                    {
                        AllRepAvails[19].Available = true;
                        AllRepAvails[21].Available = true;
                    }
                }
                // Rows 22–27 are gated by S_Report[11], [12], [7], [8], [9] and [6] respectively,
                // with no paper flag involved.
                if (_SBSSettings.S_Report[11])
                    AllRepAvails[22].Available = true;

                if (_SBSSettings.S_Report[12])
                    AllRepAvails[23].Available = true;

                if (_SBSSettings.S_Report[7])
                    AllRepAvails[24].Available = true;

                if (_SBSSettings.S_Report[8])
                    AllRepAvails[25].Available = true;

                if (_SBSSettings.S_Report[9])
                    AllRepAvails[26].Available = true;

                if (_SBSSettings.S_Report[6])
                    AllRepAvails[27].Available = true;

                //d.表示すべきリストのみ抽出
                List<BPS_ReportAvail> tlt2 = new List<BPS_ReportAvail>();
                // This path has no step c. The Allow flags in _SBSSettings remove no row here;
                // only S_Report and the paper flags decide.
                foreach (var wrep in AllRepAvails)
                {
                    if (wrep.Available)
                        tlt2.Add(wrep);
                }
                RepAvails = tlt2.ToArray();
            }
            // Both paths end here with 0, so callers cannot tell an empty selection from a full
            // one by the return code.
            return 0;
        }

        //一括設定,11.帳票設定情報
        public int BPsGetSettings(out BPS_Settings SbpSettings, out string errorMessage)
        {
            errorMessage = null;
            // Hands out the cache without contacting the server. The values are whatever
            // BPsDownloadSettingsProc or BPsSetSettings last wrote, or the cache's starting values
            // if neither has run.
            SbpSettings = _SBSSettings;
            return 0;
        }

        //一括設定,11.帳票設定情報
        public int BPsSetSettings(BPS_Settings SbpSettings, out string errorMessage)
        {
            errorMessage = null;

            // An unauthenticated call returns 903 before anything changes, so the cache stays
            // untouched.
            if (!_ctx.IsAuthenticated)
            {
                return 903;
            }

            /* member */
            this._SBSSettings.S_Settings_Enabled = SbpSettings.S_Settings_Enabled;
            // The cache is overwritten before the try and before the server call, so it keeps the
            // new values even when the upload fails or throws. A null argument, an R_Report or
            // R_Busu shorter than 8, or an S_Report shorter than 13 throws here, outside the try,
            // straight to the caller. R_Settings_Enabled and the Allow flags are not copied, so
            // step c in BPsGetReportAvail keeps using the downloaded permissions.
            this._SBSSettings.R_BatchPrint = SbpSettings.R_BatchPrint;
            this._SBSSettings.R_Report[0] = SbpSettings.R_Report[0];
            this._SBSSettings.R_Report[2] = SbpSettings.R_Report[2];
            this._SBSSettings.R_Report[1] = SbpSettings.R_Report[1];
            this._SBSSettings.R_Report[3] = SbpSettings.R_Report[3];
            this._SBSSettings.R_Report[4] = SbpSettings.R_Report[4];
            this._SBSSettings.R_Report[5] = SbpSettings.R_Report[5];

            this._SBSSettings.R_Report[6] = SbpSettings.R_Report[6];

            this._SBSSettings.R_Report[7] = SbpSettings.R_Report[7];

            // Copy counts are taken as given. The 0-to-1 adjustment done on download is not
            // applied here.
            this._SBSSettings.R_Busu[0] = SbpSettings.R_Busu[0];
            this._SBSSettings.R_Busu[1] = SbpSettings.R_Busu[1];
            this._SBSSettings.R_Busu[2] = SbpSettings.R_Busu[2];
            this._SBSSettings.R_Busu[3] = SbpSettings.R_Busu[3];
            this._SBSSettings.R_Busu[4] = SbpSettings.R_Busu[4];
            this._SBSSettings.R_Busu[5] = SbpSettings.R_Busu[5];
            this._SBSSettings.R_Busu[6] = SbpSettings.R_Busu[6];
            this._SBSSettings.R_Busu[7] = SbpSettings.R_Busu[7];

            // S_Report is copied in full, indexes 0–12, in the same index order
            // BPsDownloadSettingsProc uses.
            this._SBSSettings.S_BatchPrint = SbpSettings.S_BatchPrint;
            this._SBSSettings.S_Report[0] = SbpSettings.S_Report[0];
            this._SBSSettings.S_Report[1] = SbpSettings.S_Report[1];
            this._SBSSettings.S_Report[2] = SbpSettings.S_Report[2];
            this._SBSSettings.S_Report[3] = SbpSettings.S_Report[3];
            this._SBSSettings.S_Report[4] = SbpSettings.S_Report[4];
            this._SBSSettings.S_Report[5] = SbpSettings.S_Report[5];
            this._SBSSettings.S_Report[6] = SbpSettings.S_Report[6];
            this._SBSSettings.S_Report[7] = SbpSettings.S_Report[7];
            this._SBSSettings.S_Report[8] = SbpSettings.S_Report[8];
            this._SBSSettings.S_Report[9] = SbpSettings.S_Report[9];

            this._SBSSettings.S_Report[10] = SbpSettings.S_Report[10];
            this._SBSSettings.S_Report[11] = SbpSettings.S_Report[11];
            this._SBSSettings.S_Report[12] = SbpSettings.S_Report[12];

            this._SBSSettings.NewPageByMonth = SbpSettings.NewPageByMonth;
            this._SBSSettings.KamokuOption = SbpSettings.KamokuOption;

            this._SBSSettings.Motocho_Print_Hak = SbpSettings.Motocho_Print_Hak;
            this._SBSSettings.Motocho_Print_SP1 = SbpSettings.Motocho_Print_SP1;
            this._SBSSettings.Motocho_KisuuPageStart = SbpSettings.Motocho_KisuuPageStart;

            this._SBSSettings.Aoiro_Print_Hak = SbpSettings.Aoiro_Print_Hak;
            this._SBSSettings.Aoiro_Print_OCR = SbpSettings.Aoiro_Print_OCR;
            this._SBSSettings.Aoiro_Print_OCR_Paper = SbpSettings.Aoiro_Print_OCR_Paper;

            this._SBSSettings.Shisanhyo_Print_A4Y = SbpSettings.Shisanhyo_Print_A4Y;
            this._SBSSettings.Shisanhyo_Print_A3Y = SbpSettings.Shisanhyo_Print_A3Y;
            this._SBSSettings.Suiihyo_Print_A4Y = SbpSettings.Suiihyo_Print_A4Y;
            this._SBSSettings.Suiihyo_Print_A3Y = SbpSettings.Suiihyo_Print_A3Y;

            // GH_Sheet1 is a bool while GH_Sheet2–13 and the type, unit and sign settings are
            // integers. The JSON below keeps that split.
            this._SBSSettings.GH_Sheet1 = SbpSettings.GH_Sheet1;
            this._SBSSettings.GH_Sheet2 = SbpSettings.GH_Sheet2;
            this._SBSSettings.GH_Sheet3 = SbpSettings.GH_Sheet3;
            this._SBSSettings.GH_Sheet4 = SbpSettings.GH_Sheet4;
            this._SBSSettings.GH_Sheet5 = SbpSettings.GH_Sheet5;
            this._SBSSettings.GH_Sheet6 = SbpSettings.GH_Sheet6;
            this._SBSSettings.GH_Sheet7 = SbpSettings.GH_Sheet7;
            this._SBSSettings.GH_Sheet8 = SbpSettings.GH_Sheet8;
            this._SBSSettings.GH_Sheet9 = SbpSettings.GH_Sheet9;
            this._SBSSettings.GH_Sheet10 = SbpSettings.GH_Sheet10;
            this._SBSSettings.GH_Sheet11 = SbpSettings.GH_Sheet11;
            this._SBSSettings.GH_Sheet12 = SbpSettings.GH_Sheet12;
            this._SBSSettings.GH_Sheet13 = SbpSettings.GH_Sheet13;
            this._SBSSettings.GH_BSType = SbpSettings.GH_BSType;
            this._SBSSettings.GH_PLType = SbpSettings.GH_PLType;
            this._SBSSettings.GH_Sheet9_EndTotal = SbpSettings.GH_Sheet9_EndTotal;
            this._SBSSettings.GH_PLType2 = SbpSettings.GH_PLType2;
            this._SBSSettings.GH_AmtUnit = SbpSettings.GH_AmtUnit;
            this._SBSSettings.GH_MinKigo = SbpSettings.GH_MinKigo;
            this._SBSSettings.GH_Monochrome = SbpSettings.GH_Monochrome;
            this._SBSSettings.GH_UriageTaihi = SbpSettings.GH_UriageTaihi;

            this._SBSSettings.KS_Sheet1 = SbpSettings.KS_Sheet1;
            this._SBSSettings.KS_Sheet2 = SbpSettings.KS_Sheet2;
            this._SBSSettings.KS_Sheet3 = SbpSettings.KS_Sheet3;
            this._SBSSettings.KS_Sheet4 = SbpSettings.KS_Sheet4;
            this._SBSSettings.KS_Sheet5 = SbpSettings.KS_Sheet5;
            this._SBSSettings.KS_Sheet6 = SbpSettings.KS_Sheet6;
            this._SBSSettings.KS_Sheet7 = SbpSettings.KS_Sheet7;
            this._SBSSettings.KS_Sheet8 = SbpSettings.KS_Sheet8;
            this._SBSSettings.KS_KmkAlign = SbpSettings.KS_KmkAlign;
            this._SBSSettings.KS_AmountUnit = SbpSettings.KS_AmountUnit;
            this._SBSSettings.KS_BS_Format = SbpSettings.KS_BS_Format;
            this._SBSSettings.KS_KH_Style = SbpSettings.KS_KH_Style;

            this._SBSSettings.TS_Item1 = SbpSettings.TS_Item1;
            this._SBSSettings.TS_Item2 = SbpSettings.TS_Item2;
            this._SBSSettings.TS_Item3 = SbpSettings.TS_Item3;
            this._SBSSettings.TS_DispHojoKmk = SbpSettings.TS_DispHojoKmk;
            this._SBSSettings.TS_DispTaishogai = SbpSettings.TS_DispTaishogai;
            this._SBSSettings.TS_NewPageByItem = SbpSettings.TS_NewPageByItem;

            this._SBSSettings.CF_DispMethod = SbpSettings.CF_DispMethod;
            this._SBSSettings.CF_AmountUnit = SbpSettings.CF_AmountUnit;
            this._SBSSettings.CF_UseShuseiSwk = SbpSettings.CF_UseShuseiSwk;

            this._SBSSettings.KT_ColorMode = SbpSettings.KT_ColorMode;
            this._SBSSettings.KT_OutputHikae = SbpSettings.KT_OutputHikae;
            this._SBSSettings.KT_HikaeOrder = SbpSettings.KT_HikaeOrder;
            this._SBSSettings.KT_PrintTsusanmae = SbpSettings.KT_PrintTsusanmae;

            this._SBSSettings.TX_HojinIppyo = SbpSettings.TX_HojinIppyo;
            this._SBSSettings.TX_HojinNihyo = SbpSettings.TX_HojinNihyo;
            this._SBSSettings.TX_KojinIppyo = SbpSettings.TX_KojinIppyo;
            this._SBSSettings.TX_KojinNihyo = SbpSettings.TX_KojinNihyo;

            try
            {
                SafeList<LogMgr.stLogData> LogList = new SafeList<LogMgr.stLogData>();
                // The body is built from the argument, not the cache. Bools become 1 or 0 and
                // integers pass through unchanged. Field names match those BPsDownloadSettingsProc
                // reads from ShokokaiBatchPrint. R_Report[0..7] map to GL month, GL ksan, BPB
                // month, BPB ksan, BRFS, AR, ITR, CTR, and S_Report[0..12] follow the download's
                // order too, so a download followed by an upload sends back the same flags.
                string jsonCtx = JsonUtil.SerializeToString<ShokokaiSettings>(new ShokokaiSettings
                {
                    /*[社中]連絡所*/
                    rengo_select_batchprint = SbpSettings.R_BatchPrint != false ? 1 : 0,
                    rengo_GL_month = SbpSettings.R_Report[0] != false ? 1 : 0,
                    rengo_GL_ksan = SbpSettings.R_Report[1] != false ? 1 : 0,
                    rengo_BPB_month = SbpSettings.R_Report[2] != false ? 1 : 0,
                    rengo_BPB_ksan = SbpSettings.R_Report[3] != false ? 1 : 0,
                    rengo_BRFS = SbpSettings.R_Report[4] != false ? 1 : 0,
                    rengo_AR = SbpSettings.R_Report[5] != false ? 1 : 0,
                    rengo_ITR = SbpSettings.R_Report[6] != false ? 1 : 0,
                    rengo_CTR = SbpSettings.R_Report[7] != false ? 1 : 0,
                    rengo_printnum_GL_month = SbpSettings.R_Busu[0],
                    rengo_printnum_GL_ksan = SbpSettings.R_Busu[1],
                    rengo_printnum_BPB_month = SbpSettings.R_Busu[2],
                    rengo_printnum_BPB_ksan = SbpSettings.R_Busu[3],
                    rengo_printnum_BRFS = SbpSettings.R_Busu[4],
                    rengo_printnum_AR = SbpSettings.R_Busu[5],
                    rengo_printnum_ITR = SbpSettings.R_Busu[6],
                    rengo_printnum_CTR = SbpSettings.R_Busu[7],

                    /*[支所]連絡所*/
                    shokokai_select_batchprint = SbpSettings.S_BatchPrint != false ? 1 : 0,
                    shokokai_GL_month = SbpSettings.S_Report[0] != false ? 1 : 0,
                    shokokai_BPB_month = SbpSettings.S_Report[1] != false ? 1 : 0,
                    shokokai_TaxList_month = SbpSettings.S_Report[2] != false ? 1 : 0,
                    shokokai_GL_ksan = SbpSettings.S_Report[3] != false ? 1 : 0,
                    shokokai_BPB_ksan = SbpSettings.S_Report[4] != false ? 1 : 0,
                    shokokai_BRFS = SbpSettings.S_Report[5] != false ? 1 : 0,
                    shokokai_AR = SbpSettings.S_Report[6] != false ? 1 : 0,
                    shokokai_FS = SbpSettings.S_Report[7] != false ? 1 : 0,
                    shokokai_TaxList_ksan = SbpSettings.S_Report[8] != false ? 1 : 0,
                    shokokai_CF_ksan = SbpSettings.S_Report[9] != false ? 1 : 0,
                    shokokai_CF = SbpSettings.S_Report[10] != false ? 1 : 0,
                    shokokai_ITR = SbpSettings.S_Report[11] != false ? 1 : 0,
                    shokokai_CTR = SbpSettings.S_Report[12] != false ? 1 : 0,

                    /*[総勘定元帳]支所個別設定*/
                    ledger_manthofnewpage = SbpSettings.NewPageByMonth != false ? 1 : 0,
                    ledger_target_kamoku = SbpSettings.KamokuOption,
                    /*[総勘定元帳]出力先設定情報*/
                    GL_Hakusi = SbpSettings.Motocho_Print_Hak != false ? 1 : 0,
                    GL_ExclusiveSheet1 = SbpSettings.Motocho_Print_SP1 != false ? 1 : 0,
                    GL_KisuuPageStart = SbpSettings.Motocho_KisuuPageStart != false ? 1 : 0,

                    /*[青色申告書・決算書]支所個別設定*/
                    brfs_Hakusi = SbpSettings.Aoiro_Print_Hak != false ? 1 : 0,
                    brfs_OCR = SbpSettings.Aoiro_Print_OCR != false ? 1 : 0,
                    brfs_OCR_type = SbpSettings.Aoiro_Print_OCR_Paper,

                    /*[試算表・収益の速報表]支所個別設定*/
                    bspl_A4Y = SbpSettings.Shisanhyo_Print_A4Y != false ? 1 : 0,
                    bspl_A3Y = SbpSettings.Shisanhyo_Print_A3Y != false ? 1 : 0,
                    bt_A4Y = SbpSettings.Suiihyo_Print_A4Y != false ? 1 : 0,
                    bt_A3Y = SbpSettings.Suiihyo_Print_A3Y != false ? 1 : 0,

                    /*[総勘定・月次貸借対照表]出力先設定情報*/
                    BPBX_out_sheet1 = SbpSettings.GH_Sheet1 != false ? 1 : 0,
                    BPBX_out_sheet2 = SbpSettings.GH_Sheet2,
                    BPBX_out_sheet3 = SbpSettings.GH_Sheet3,
                    BPBX_out_sheet4 = SbpSettings.GH_Sheet4,
                    BPBX_out_sheet5 = SbpSettings.GH_Sheet5,
                    BPBX_out_sheet6 = SbpSettings.GH_Sheet6,
                    BPBX_out_sheet7 = SbpSettings.GH_Sheet7,
                    BPBX_out_sheet8 = SbpSettings.GH_Sheet8,
                    BPBX_out_sheet9 = SbpSettings.GH_Sheet9,
                    BPBX_out_sheet10 = SbpSettings.GH_Sheet10,
                    BPBX_out_sheet11 = SbpSettings.GH_Sheet11,
                    BPBX_out_sheet12 = SbpSettings.GH_Sheet12,
                    BPBX_out_sheet13 = SbpSettings.GH_Sheet13,
                    BPBX_bstype = SbpSettings.GH_BSType,
                    BPBX_pltype = SbpSettings.GH_PLType,
                    BPBX_sheet9_EndTotal = SbpSettings.GH_Sheet9_EndTotal != false ? 1 : 0,
                    BPBX_pltype2 = SbpSettings.GH_PLType2,
                    BPBX_AmtUnit = SbpSettings.GH_AmtUnit,
                    BPBX_sign = SbpSettings.GH_MinKigo,
                    BPBX_color_mode = SbpSettings.GH_Monochrome != false ? 1 : 0,
                    BPBX_uriagetaihi = SbpSettings.GH_UriageTaihi != false ? 1 : 0,

                    /*[決算書]支所個別設定情報*/
                    FS_out_cover = SbpSettings.KS_Sheet1 != false ? 1 : 0,
                    FS_out_BS = SbpSettings.KS_Sheet2 != false ? 1 : 0,
                    FS_out_PL = SbpSettings.KS_Sheet3 != false ? 1 : 0,
                    FS_out_SGandA = SbpSettings.KS_Sheet4 != false ? 1 : 0,
                    FS_out_manufacture = SbpSettings.KS_Sheet5 != false ? 1 : 0,
                    FS_out_SS = SbpSettings.KS_Sheet6 != false ? 1 : 0,
                    FS_out_note = SbpSettings.KS_Sheet7 != false ? 1 : 0,
                    FS_out_sealing = SbpSettings.KS_Sheet8 != false ? 1 : 0,
                    FS_subjectname_align = SbpSettings.KS_KmkAlign,
                    FS_money_unit = SbpSettings.KS_AmountUnit,
                    FS_BS_dispform = SbpSettings.KS_BS_Format,
                    FS_SS_dispform = SbpSettings.KS_KH_Style,

                    /*[対象税額、控除税額一覧表]支所個別設定情報*/
                    TaxList_out_sales = SbpSettings.TS_Item1 != false ? 1 : 0,
                    TaxList_out_purchase = SbpSettings.TS_Item2 != false ? 1 : 0,
                    TaxList_out_etc = SbpSettings.TS_Item3 != false ? 1 : 0,
                    TaxList_disp_sub = SbpSettings.TS_DispHojoKmk != false ? 1 : 0,
                    TaxList_disp_notapply = SbpSettings.TS_DispTaishogai != false ? 1 : 0,
                    TaxList_itemnewpage = SbpSettings.TS_NewPageByItem != false ? 1 : 0,
                    /*[個別消費税集計表]出力先設定情報*/
                    CF_disptype = SbpSettings.CF_DispMethod,
                    CF_moneyunit = SbpSettings.CF_AmountUnit,
                    CF_use_adjust = SbpSettings.CF_UseShuseiSwk != false ? 1 : 0,

                    /*[科目別金額一覧表]支所個別設定*/
                    ITR_color_mode = SbpSettings.KT_ColorMode,
                    ITR_copy = SbpSettings.KT_OutputHikae != false ? 1 : 0,
                    ITR_copy_order = SbpSettings.KT_HikaeOrder,
                    ITR_before_amount = SbpSettings.KT_PrintTsusanmae != false ? 1 : 0,

                    /*[税理士事務所用主要科目情報印刷]出力先設定情報*/
                    CTR_style_corp1 = SbpSettings.TX_HojinIppyo,
                    CTR_style_corp2 = SbpSettings.TX_HojinNihyo,
                    CTR_style_person1 = SbpSettings.TX_KojinIppyo,
                    CTR_style_person2 = SbpSettings.TX_KojinNihyo,
                });

                /* 通信対応 */
                ServicePointManagerConfig.Inst().Setup();

                // The service's code is cast to int and returned. Its Result text becomes
                // errorMessage whether or not the code is 0.
                var baseClient = ClientFactory.CreateBatchPrintRestClient();
                SimpleResultOp resultOp = baseClient.UpdateSocietyBatchPrint(_ctx, jsonCtx, ref LogList);
                errorMessage = resultOp.Result;
                return (int)resultOp.ErrCode;
                
            }
            catch (Exception ex)
            {
                // Any exception from serialization, connection setup or the call becomes 901 with
                // the full exception text, stack trace included. The cache keeps the values copied
                // above.
                errorMessage = ex.ToString();
                return 901;

            }
        }

        //5.支所個別設定
        public int BPsGetJSettings(long UniKCd, out BPS_JigyoshoSettings settings, out string errorMessage)
        {
            errorMessage = null;

            // Reads _JSettingsMap directly by UniKCd, with no key check or try block. The map's
            // own handling of an absent code is what the caller sees, and no server call is made.
            settings = _JSettingsMap[UniKCd];

            return 0;
        }

        /*20 ～ 22.帳票専用設定情報*/
        public int BPsUpdateReportSettings(BPS_ReportSettings[] settings, int arraySize, out string errorMessage)
        {
            errorMessage = null;

            // As in BPsSetSettings, an unauthenticated context returns 903 before anything is
            // sent.
            if (!_ctx.IsAuthenticated)
            {
                return 903;
            }

            try
            {
                SafeList<LogMgr.stLogData> LogList = new SafeList<LogMgr.stLogData>();
                var PrintReports = new List<PrintReport>();
                // Each element becomes one PrintReport in input order, and the whole list goes in
                // a single request. A null settings array throws inside the try and comes back as
                // 901.
                foreach (BPS_ReportSettings brs in settings)
                {
                    // DispDateTime packs a switch and a format into one value: day_print is 1 for
                    // any non-zero value and day_type carries it as is. Example: 2 gives day_print
                    // 1 and day_type 2, while 0 gives 0 and 0. BPsDownloadReportSettingsProc
                    // reverses this, so both values come back as the same DispDateTime.
                    var printreport = new PrintReport
                    {
                        tyohyo = brs.Report,
                        margin_left1 = brs.LeftMgn1,
                        margin_top1 = brs.TopMgn1,
                        margin_left2 = brs.LeftMgn2,
                        margin_top2 = brs.TopMgn2,
                        day_print = brs.DispDateTime != 0 ? 1 : 0,
                        day_type = brs.DispDateTime,
                        pagenum_print = brs.DispPageNo,
                        knycd_print = brs.DispJCode,
                        knynm_print = brs.DispJName,
                        kikcd_print = brs.DispSCode,
                        kiknm_print = brs.DispSName,
                        SL_print = brs.OutputHojo,
                        half_ksanswk_print = brs.OutputChukanSwk,
                        ksanswk_print = brs.OutputKessanSwk,
                        ksanonly_print = brs.OutputOnlyKsnSwk,
                        paper_size = brs.PaperSize,
                        paper_orientation = brs.PaperOrient
                    };
                    PrintReports.Add(printreport);
                }
                // Serialized as one JSON array of PrintReport objects. An empty input array sends
                // an empty list rather than skipping the call.
                string jsonCtx = JsonUtil.SerializeToString<List<PrintReport>>(PrintReports);

                /* 通信対応 */
                ServicePointManagerConfig.Inst().Setup();

                // Same result handling as BPsSetSettings: the service code is the method result
                // and its Result text is errorMessage.
                var baseClient = ClientFactory.CreateBatchPrintRestClient();
                SimpleResultOp resultOp = baseClient.UpdatePrintReport(_ctx, jsonCtx, ref LogList);
                errorMessage = resultOp.Result;
                return (int)resultOp.ErrCode;

            }
            catch (Exception e)
            {
                // Exceptions anywhere in building or sending the list map to 901 with the
                // exception text, so a failed send cannot be told apart from a failed
                // serialization by code.
                errorMessage = e.ToString();
                return 901;
            }


        }
    }
}
