/*
 * Defines two COM-visible structs laid out sequentially with 4-byte packing. BPR_ReportSettings
 * holds one set of report print options and compares by value, so two copies with the same
 * contents are equal even when their tray arrays are different instances. BPS_ReportAvail records
 * one report, group and paper type combination with an availability flag. Neither type has
 * behaviour beyond equality, hashing and field setup.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Drawing.Printing;
using System.Runtime.InteropServices;


namespace Evnevo.DSAM
{
    /// <summary>
    /// With LayoutKind.Sequential the native layout follows declaration order, so reordering or
    /// inserting fields changes what COM or native callers see.
    /// </summary>
    [ComVisible(true), StructLayout(LayoutKind.Sequential, Pack = 4, CharSet = CharSet.Ansi)]
    public struct BPR_ReportSettings
    {
        public int ReportKind;			// 帳票種類     
        public int LeftMargin1;			// 左余白１     
        public int TopMargin1;			// 上余白１     
        public int LeftMargin2;			// 左余白２     
        public int TopMargin2;			// 上余白２     
        public bool PrintDate;			// 日付を印刷   
        public int PrintDateStyle;		// 日付印刷形式 
        public bool PrintPageNo;		// ﾍﾟｰｼﾞを印刷  
        public bool PrintClientCode;	// 顧問先Cdを印刷 
        public bool PrintClientName;	// 顧問先名を印刷 
        public bool PrintSocietyCode;	// 納税者Cdを印刷 
        public bool PrintSocietyName;	// 納税者名を印刷 
        public int PrintHojoMotocho;	// 補助/元帳印刷:0(不定)/1(補助)/2(元帳)  
        public bool PrintChukanSwk;		// 月初残伝票を印刷  
        public bool PrintKessanSwk;		// 決算伝票を印刷    
        public bool PrintOnlyKsnSwk;	// 決算伝票のみ印刷  
        public int PaperType;			// 用紙タイプ
        public int PaperOrientation;	// 用紙方向
        /// <summary>
        /// Equality and hashing treat this array as an ordered sequence, and a null array equals
        /// only another null array.
        /// </summary>
        public BPR_PrinterTray[] PrinterTrayArray;	//Tray情報
        /// <summary>
        /// Returns false for null or for any object that is not a BPR_ReportSettings; otherwise
        /// every field must match.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj is BPR_ReportSettings)
            {
                var settings = (BPR_ReportSettings)obj;
                // The tray arrays match when they are the same reference, which covers both being
                // null. They also match when both are non-null and SequenceEqual finds the same
                // elements in the same order under BPR_PrinterTray's default equality. For
                // example, trays [A, B] against [B, A] make the settings unequal.
                return ReportKind == settings.ReportKind && LeftMargin1 == settings.LeftMargin1 && TopMargin1 == settings.TopMargin1 && LeftMargin2 == settings.LeftMargin2 && TopMargin2 == settings.TopMargin2 && PrintDate == settings.PrintDate && PrintDateStyle == settings.PrintDateStyle && PrintPageNo == settings.PrintPageNo && PrintClientCode == settings.PrintClientCode && PrintClientName == settings.PrintClientName && PrintSocietyCode == settings.PrintSocietyCode && PrintSocietyName == settings.PrintSocietyName && PrintHojoMotocho == settings.PrintHojoMotocho && PrintChukanSwk == settings.PrintChukanSwk && PrintKessanSwk == settings.PrintKessanSwk && PrintOnlyKsnSwk == settings.PrintOnlyKsnSwk && PaperType == settings.PaperType && PaperOrientation == settings.PaperOrientation && (PrinterTrayArray == settings.PrinterTrayArray || (PrinterTrayArray != null && settings.PrinterTrayArray != null && PrinterTrayArray.SequenceEqual(settings.PrinterTrayArray)));
            }
            return false;
        }
        /// <summary>
        /// Folds each field into a running multiply-and-add value in the same order that Equals
        /// compares them, so settings that Equals accepts hash alike. A field added to one of the
        /// two methods has to be added to the other.
        /// </summary>
        public override int GetHashCode()
        {
            int hashCode = -570525856;
            hashCode = hashCode * -1521134295 + ReportKind.GetHashCode();
            hashCode = hashCode * -1521134295 + LeftMargin1.GetHashCode();
            hashCode = hashCode * -1521134295 + TopMargin1.GetHashCode();
            hashCode = hashCode * -1521134295 + LeftMargin2.GetHashCode();
            hashCode = hashCode * -1521134295 + TopMargin2.GetHashCode();
            hashCode = hashCode * -1521134295 + PrintDate.GetHashCode();
            hashCode = hashCode * -1521134295 + PrintDateStyle.GetHashCode();
            hashCode = hashCode * -1521134295 + PrintPageNo.GetHashCode();
            hashCode = hashCode * -1521134295 + PrintClientCode.GetHashCode();
            hashCode = hashCode * -1521134295 + PrintClientName.GetHashCode();
            hashCode = hashCode * -1521134295 + PrintSocietyCode.GetHashCode();
            hashCode = hashCode * -1521134295 + PrintSocietyName.GetHashCode();
            hashCode = hashCode * -1521134295 + PrintHojoMotocho.GetHashCode();
            hashCode = hashCode * -1521134295 + PrintChukanSwk.GetHashCode();
            hashCode = hashCode * -1521134295 + PrintKessanSwk.GetHashCode();
            hashCode = hashCode * -1521134295 + PrintOnlyKsnSwk.GetHashCode();
            hashCode = hashCode * -1521134295 + PaperType.GetHashCode();
            hashCode = hashCode * -1521134295 + PaperOrientation.GetHashCode();
            // The tray array adds a nested fold seeded with 0, so a null array and an empty array
            // both contribute 0. This is allowed because equal hashes do not require Equals to be
            // true.
            hashCode = hashCode * -1521134295 + (PrinterTrayArray == null ? 0 : PrinterTrayArray.Aggregate(0, (h, tray) => h * -1521134295 + EqualityComparer<BPR_PrinterTray>.Default.GetHashCode(tray)));
            return hashCode;
        }
    }


    /// <summary>
    /// Explicit MarshalAs attributes fix each field as a 4-byte integer or a 4-byte Win32 BOOL in
    /// the native layout.
    /// </summary>
    [ComVisible(true), StructLayout(LayoutKind.Sequential, Pack = 4, CharSet = CharSet.Ansi)]
    public struct BPS_ReportAvail
    {
        [MarshalAs(UnmanagedType.I4)]
        public int Report;
        [MarshalAs(UnmanagedType.I4)]
        public int ReportGroup;
        [MarshalAs(UnmanagedType.I4)]
        public int PaperType;
        [MarshalAs(UnmanagedType.Bool)]
        public bool Available;
        [MarshalAs(UnmanagedType.I4)]
        public int RGIndex;

        /// <summary>
        /// A struct constructor must assign every field. The parameters map one to one in
        /// declaration order, so new BPS_ReportAvail(1, 2, 3, true, 0) gives Report 1, ReportGroup
        /// 2, PaperType 3, Available true and RGIndex 0.
        /// </summary>
        public BPS_ReportAvail(int report, int repgrp, int papertype, bool avail, int rgindex)
        {
            Report = report;
            ReportGroup = repgrp;
            PaperType = papertype;
            Available = avail;
            RGIndex = rgindex;
        }
    }
}
