/*
 * Declares the data-contract shapes that print-order records, report file entries and general
 * settings take when they are serialized or deserialized. BPAList is a flat record carrying both
 * order_no and order_sub_no. BPAData groups a single order_no with lists of BPADataList,
 * BPODataList and OrderStates entries. BPADataList repeats BPAList's members without order_no, so
 * in that shape the order number is carried once on the parent. ReportList links an order and
 * sub-order to a file URI and a page count, and the two settings classes hold output switches plus
 * a banner text. None of these types have logic; every value is stored as received.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Evnevo.DSAM
{
    /// <summary>
    /// The wire name for this contract is set explicitly, so the C# class can be renamed without
    /// changing what the serializer reads or writes. Each property is serialized under the Name in
    /// its DataMember attribute, not under its C# name. Changing one of those strings breaks
    /// compatibility with existing payloads. Properties added without DataMember are ignored by the
    /// serializer.
    /// </summary>
    [DataContract(Name = "BPAList")]
    class BPAList
    {
        /// <summary>
        /// Every int member here is non-nullable, so a payload that omits a member cannot be told
        /// apart from one that sends 0.
        /// </summary>
        [DataMember(Name = "order_no")]
        public int order_no { get; set; }

        /// <summary>
        /// Together with order_no this identifies one sub-order; ReportList uses the same pair of
        /// names to point at its output file.
        /// </summary>
        [DataMember(Name = "order_sub_no")]
        public int order_sub_no { get; set; }

        [DataMember(Name = "print_achieve")]
        public int print_achieve { get; set; }

        [DataMember(Name = "kik_cd")]
        public int kik_cd { get; set; }

        /// <summary>
        /// String members are left null when absent from the input, since no property here has an
        /// initializer; callers should null-check before use.
        /// </summary>
        [DataMember(Name = "kik_nm")]
        public string kik_nm { get; set; }

        [DataMember(Name = "uni_k_cd")]
        public int uni_k_cd { get; set; }

        /// <summary>
        /// kny_cd is typed as a string while kik_cd and uni_k_cd are ints, so code that compares or
        /// joins these codes must not assume they share a type.
        /// </summary>
        [DataMember(Name = "kny_cd")]
        public string kny_cd { get; set; }

        [DataMember(Name = "kny_nm")]
        public string kny_nm { get; set; }

        [DataMember(Name = "del_flg")]
        public int del_flg { get; set; }

        /// <summary>
        /// The kai_day values are ints, while order_print_day and print_day below are strings, so
        /// day-like fields here do not share one type or format.
        /// </summary>
        [DataMember(Name = "kai_day_s")]
        public int kai_day_s { get; set; }

        [DataMember(Name = "kai_day_e")]
        public int kai_day_e { get; set; }

        /// <summary>
        /// target_year is a string, not a number; nothing in this class parses or checks it.
        /// </summary>
        [DataMember(Name = "target_year")]
        public string target_year { get; set; }

        /// <summary>
        /// Nothing ties month_count to month_s and month_e. For example, month_s 4 and month_e 3
        /// are accepted unchanged, so any consistency check has to happen in the code that reads
        /// them.
        /// </summary>
        [DataMember(Name = "month_count")]
        public int month_count { get; set; }

        [DataMember(Name = "month_s")]
        public int month_s { get; set; }

        [DataMember(Name = "month_e")]
        public int month_e { get; set; }

        [DataMember(Name = "order_print_day")]
        public string order_print_day { get; set; }

        [DataMember(Name = "print_day")]
        public string print_day { get; set; }

        /// <summary>
        /// order_type, order_status and order_status2 are plain ints with no enum or range check
        /// here, so any integer value deserializes.
        /// </summary>
        [DataMember(Name = "order_type")]
        public int order_type { get; set; }

        [DataMember(Name = "order_detail")]
        public string order_detail { get; set; }

        [DataMember(Name = "order_status")]
        public int order_status { get; set; }

        [DataMember(Name = "order_status2")]
        public int order_status2 { get; set; }

        /// <summary>
        /// output_count and form_print_count are independent of the per-form counters below; no sum
        /// over the printnum_ members is computed here.
        /// </summary>
        [DataMember(Name = "output_count")]
        public int output_count { get; set; }

        [DataMember(Name = "form_print_count")]
        public int form_print_count { get; set; }

        /// <summary>
        /// Counting reserve0 as 0, the seventeen named form members take positions 0 to 16, which
        /// is why the generic names pick up at 17. The block ends at 30, 31 members in all.
        /// </summary>
        [DataMember(Name = "form_status_reserve0")]
        public int form_status_reserve0 { get; set; }

        [DataMember(Name = "form_status_GL_cover_shokokai")]
        public int form_status_GL_cover_shokokai { get; set; }

        [DataMember(Name = "form_status_GL_cover_jigyosho")]
        public int form_status_GL_cover_jigyosho { get; set; }

        [DataMember(Name = "form_status_GL")]
        public int form_status_GL { get; set; }

        [DataMember(Name = "form_status_SL")]
        public int form_status_SL { get; set; }

        [DataMember(Name = "form_status_BSPL_A4Y")]
        public int form_status_BSPL_A4Y { get; set; }

        [DataMember(Name = "form_status_BT_A4Y")]
        public int form_status_BT_A4Y { get; set; }

        [DataMember(Name = "form_status_BRFS")]
        public int form_status_BRFS { get; set; }

        [DataMember(Name = "form_status_IEB")]
        public int form_status_IEB { get; set; }

        [DataMember(Name = "form_status_MR")]
        public int form_status_MR { get; set; }

        [DataMember(Name = "form_status_TaxList")]
        public int form_status_TaxList { get; set; }

        [DataMember(Name = "form_status_FS")]
        public int form_status_FS { get; set; }

        [DataMember(Name = "form_status_CF")]
        public int form_status_CF { get; set; }

        [DataMember(Name = "form_status_BRFS_OCR")]
        public int form_status_BRFS_OCR { get; set; }

        [DataMember(Name = "form_status_IEB_OCR")]
        public int form_status_IEB_OCR { get; set; }

        [DataMember(Name = "form_status_BSPL_A3Y")]
        public int form_status_BSPL_A3Y { get; set; }

        [DataMember(Name = "form_status_BT_A3Y")]
        public int form_status_BT_A3Y { get; set; }

        /// <summary>
        /// The numbered members from 17 to 30 carry no specific meaning in this class. Giving one a
        /// specific name only requires changing the C# property name, provided the DataMember Name
        /// stays the same.
        /// </summary>
        [DataMember(Name = "form_status_17")]
        public int form_status_17 { get; set; }

        [DataMember(Name = "form_status_18")]
        public int form_status_18 { get; set; }

        [DataMember(Name = "form_status_19")]
        public int form_status_19 { get; set; }

        [DataMember(Name = "form_status_20")]
        public int form_status_20 { get; set; }

        [DataMember(Name = "form_status_21")]
        public int form_status_21 { get; set; }

        [DataMember(Name = "form_status_22")]
        public int form_status_22 { get; set; }

        [DataMember(Name = "form_status_23")]
        public int form_status_23 { get; set; }

        [DataMember(Name = "form_status_24")]
        public int form_status_24 { get; set; }

        [DataMember(Name = "form_status_25")]
        public int form_status_25 { get; set; }

        [DataMember(Name = "form_status_26")]
        public int form_status_26 { get; set; }

        [DataMember(Name = "form_status_27")]
        public int form_status_27 { get; set; }

        [DataMember(Name = "form_status_28")]
        public int form_status_28 { get; set; }

        [DataMember(Name = "form_status_29")]
        public int form_status_29 { get; set; }

        [DataMember(Name = "form_status_30")]
        public int form_status_30 { get; set; }

        /// <summary>
        /// The printnum_ block repeats the form_status_ suffixes one for one, reserve0 through 30,
        /// 31 members. A form added or renamed in one block must be matched in the other, and in
        /// BPADataList as well.
        /// </summary>
        [DataMember(Name = "printnum_reserve0")]
        public int printnum_reserve0 { get; set; }

        [DataMember(Name = "printnum_GL_cover_shokokai")]
        public int printnum_GL_cover_shokokai { get; set; }

        [DataMember(Name = "printnum_GL_cover_jigyosho")]
        public int printnum_GL_cover_jigyosho { get; set; }

        [DataMember(Name = "printnum_GL")]
        public int printnum_GL { get; set; }

        [DataMember(Name = "printnum_SL")]
        public int printnum_SL { get; set; }

        [DataMember(Name = "printnum_BSPL_A4Y")]
        public int printnum_BSPL_A4Y { get; set; }

        [DataMember(Name = "printnum_BT_A4Y")]
        public int printnum_BT_A4Y { get; set; }

        [DataMember(Name = "printnum_BRFS")]
        public int printnum_BRFS { get; set; }

        [DataMember(Name = "printnum_IEB")]
        public int printnum_IEB { get; set; }

        [DataMember(Name = "printnum_MR")]
        public int printnum_MR { get; set; }

        [DataMember(Name = "printnum_TaxList")]
        public int printnum_TaxList { get; set; }

        [DataMember(Name = "printnum_FS")]
        public int printnum_FS { get; set; }

        [DataMember(Name = "printnum_CF")]
        public int printnum_CF { get; set; }

        [DataMember(Name = "printnum_BRFS_OCR")]
        public int printnum_BRFS_OCR { get; set; }

        [DataMember(Name = "printnum_IEB_OCR")]
        public int printnum_IEB_OCR { get; set; }

        [DataMember(Name = "printnum_BSPL_A3Y")]
        public int printnum_BSPL_A3Y { get; set; }

        [DataMember(Name = "printnum_BT_A3Y")]
        public int printnum_BT_A3Y { get; set; }

        [DataMember(Name = "printnum_17")]
        public int printnum_17 { get; set; }

        [DataMember(Name = "printnum_18")]
        public int printnum_18 { get; set; }

        [DataMember(Name = "printnum_19")]
        public int printnum_19 { get; set; }

        [DataMember(Name = "printnum_20")]
        public int printnum_20 { get; set; }

        [DataMember(Name = "printnum_21")]
        public int printnum_21 { get; set; }

        [DataMember(Name = "printnum_22")]
        public int printnum_22 { get; set; }

        [DataMember(Name = "printnum_23")]
        public int printnum_23 { get; set; }

        [DataMember(Name = "printnum_24")]
        public int printnum_24 { get; set; }

        [DataMember(Name = "printnum_25")]
        public int printnum_25 { get; set; }

        [DataMember(Name = "printnum_26")]
        public int printnum_26 { get; set; }

        [DataMember(Name = "printnum_27")]
        public int printnum_27 { get; set; }

        [DataMember(Name = "printnum_28")]
        public int printnum_28 { get; set; }

        [DataMember(Name = "printnum_29")]
        public int printnum_29 { get; set; }

        /// <summary>
        /// Last member of the 31-entry printnum_ block.
        /// </summary>
        [DataMember(Name = "printnum_30")]
        public int printnum_30 { get; set; }
    }

    /// <summary>
    /// No contract Name is given, so the serializer uses the class name BPAData as the contract
    /// name. Renaming this class therefore changes the wire name.
    /// </summary>
    [DataContract]
    class BPAData
    {
        /// <summary>
        /// In this grouped shape the order number appears once here rather than on each BPADataList
        /// entry, so the number for an entry comes from its parent object.
        /// </summary>
        [DataMember(Name = "order_no")]
        public int order_no { get; set; }
        /// <summary>
        /// The list properties have no initializers, and the serializer does not run constructors.
        /// A payload that omits one of these lists leaves it null rather than empty, so iterate
        /// only after a null check.
        /// </summary>
        [DataMember(Name = "BPADataList")]
        public List<BPADataList> BPADataList { get; set; }

        /// <summary>
        /// BPODataList entries sit alongside BPADataList entries under the same order_no. This
        /// class does not link the two lists to each other.
        /// </summary>
        [DataMember(Name = "BPODataList")]
        public List<BPODataList> BPODataList { get; set; }

        /// <summary>
        /// Typed as OrderStates even though its member name suggests a print list, so serialized
        /// entries must match that contract's shape.
        /// </summary>
        [DataMember(Name = "BatchPrintList")]
        public List<OrderStates> BatchPrintList { get; set; }

    }

    /// <summary>
    /// Mirrors BPAList member for member except that order_no is absent. A field added to or
    /// removed from one of the two classes has to be changed in the other to keep both payload
    /// shapes in step.
    /// </summary>
    [DataContract]
    class BPADataList
    {
        /// <summary>
        /// Within one BPAData, order_sub_no is what tells the entries of BPADataList apart; nothing
        /// here enforces that the values are unique.
        /// </summary>
        [DataMember(Name = "order_sub_no")]
        public int order_sub_no { get; set; }

        [DataMember(Name = "print_achieve")]
        public int print_achieve { get; set; }

        [DataMember(Name = "kik_cd")]
        public int kik_cd { get; set; }

        [DataMember(Name = "kik_nm")]
        public string kik_nm { get; set; }

        [DataMember(Name = "uni_k_cd")]
        public int uni_k_cd { get; set; }

        [DataMember(Name = "kny_cd")]
        public string kny_cd { get; set; }

        [DataMember(Name = "kny_nm")]
        public string kny_nm { get; set; }

        [DataMember(Name = "del_flg")]
        public int del_flg { get; set; }

        /// <summary>
        /// As in BPAList, the kai_day values are ints while the print day fields are strings.
        /// </summary>
        [DataMember(Name = "kai_day_s")]
        public int kai_day_s { get; set; }

        [DataMember(Name = "kai_day_e")]
        public int kai_day_e { get; set; }

        [DataMember(Name = "target_year")]
        public string target_year { get; set; }

        /// <summary>
        /// The month fields are stored as received, with no check that month_count agrees with the
        /// span from month_s to month_e.
        /// </summary>
        [DataMember(Name = "month_count")]
        public int month_count { get; set; }

        [DataMember(Name = "month_s")]
        public int month_s { get; set; }

        [DataMember(Name = "month_e")]
        public int month_e { get; set; }

        [DataMember(Name = "order_print_day")]
        public string order_print_day { get; set; }

        [DataMember(Name = "print_day")]
        public string print_day { get; set; }

        [DataMember(Name = "order_type")]
        public int order_type { get; set; }

        [DataMember(Name = "order_detail")]
        public string order_detail { get; set; }

        [DataMember(Name = "order_status")]
        public int order_status { get; set; }

        [DataMember(Name = "order_status2")]
        public int order_status2 { get; set; }

        [DataMember(Name = "output_count")]
        public int output_count { get; set; }

        [DataMember(Name = "form_print_count")]
        public int form_print_count { get; set; }

        /// <summary>
        /// The same 31-slot form_status_ block as in BPAList, in the same order, with named forms
        /// at positions 0 to 16 and numbered ones from 17 to 30.
        /// </summary>
        [DataMember(Name = "form_status_reserve0")]
        public int form_status_reserve0 { get; set; }

        [DataMember(Name = "form_status_GL_cover_shokokai")]
        public int form_status_GL_cover_shokokai { get; set; }

        [DataMember(Name = "form_status_GL_cover_jigyosho")]
        public int form_status_GL_cover_jigyosho { get; set; }

        [DataMember(Name = "form_status_GL")]
        public int form_status_GL { get; set; }

        [DataMember(Name = "form_status_SL")]
        public int form_status_SL { get; set; }

        [DataMember(Name = "form_status_BSPL_A4Y")]
        public int form_status_BSPL_A4Y { get; set; }

        [DataMember(Name = "form_status_BT_A4Y")]
        public int form_status_BT_A4Y { get; set; }

        [DataMember(Name = "form_status_BRFS")]
        public int form_status_BRFS { get; set; }

        [DataMember(Name = "form_status_IEB")]
        public int form_status_IEB { get; set; }

        [DataMember(Name = "form_status_MR")]
        public int form_status_MR { get; set; }

        [DataMember(Name = "form_status_TaxList")]
        public int form_status_TaxList { get; set; }

        [DataMember(Name = "form_status_FS")]
        public int form_status_FS { get; set; }

        [DataMember(Name = "form_status_CF")]
        public int form_status_CF { get; set; }

        [DataMember(Name = "form_status_BRFS_OCR")]
        public int form_status_BRFS_OCR { get; set; }

        [DataMember(Name = "form_status_IEB_OCR")]
        public int form_status_IEB_OCR { get; set; }

        [DataMember(Name = "form_status_BSPL_A3Y")]
        public int form_status_BSPL_A3Y { get; set; }

        [DataMember(Name = "form_status_BT_A3Y")]
        public int form_status_BT_A3Y { get; set; }

        [DataMember(Name = "form_status_17")]
        public int form_status_17 { get; set; }

        [DataMember(Name = "form_status_18")]
        public int form_status_18 { get; set; }

        [DataMember(Name = "form_status_19")]
        public int form_status_19 { get; set; }

        [DataMember(Name = "form_status_20")]
        public int form_status_20 { get; set; }

        [DataMember(Name = "form_status_21")]
        public int form_status_21 { get; set; }

        [DataMember(Name = "form_status_22")]
        public int form_status_22 { get; set; }

        [DataMember(Name = "form_status_23")]
        public int form_status_23 { get; set; }

        [DataMember(Name = "form_status_24")]
        public int form_status_24 { get; set; }

        [DataMember(Name = "form_status_25")]
        public int form_status_25 { get; set; }

        [DataMember(Name = "form_status_26")]
        public int form_status_26 { get; set; }

        [DataMember(Name = "form_status_27")]
        public int form_status_27 { get; set; }

        [DataMember(Name = "form_status_28")]
        public int form_status_28 { get; set; }

        [DataMember(Name = "form_status_29")]
        public int form_status_29 { get; set; }

        [DataMember(Name = "form_status_30")]
        public int form_status_30 { get; set; }

        /// <summary>
        /// The printnum_ block pairs one for one with the form_status_ block above, matching
        /// BPAList.
        /// </summary>
        [DataMember(Name = "printnum_reserve0")]
        public int printnum_reserve0 { get; set; }

        [DataMember(Name = "printnum_GL_cover_shokokai")]
        public int printnum_GL_cover_shokokai { get; set; }

        [DataMember(Name = "printnum_GL_cover_jigyosho")]
        public int printnum_GL_cover_jigyosho { get; set; }

        [DataMember(Name = "printnum_GL")]
        public int printnum_GL { get; set; }

        [DataMember(Name = "printnum_SL")]
        public int printnum_SL { get; set; }

        [DataMember(Name = "printnum_BSPL_A4Y")]
        public int printnum_BSPL_A4Y { get; set; }

        [DataMember(Name = "printnum_BT_A4Y")]
        public int printnum_BT_A4Y { get; set; }

        [DataMember(Name = "printnum_BRFS")]
        public int printnum_BRFS { get; set; }

        [DataMember(Name = "printnum_IEB")]
        public int printnum_IEB { get; set; }

        [DataMember(Name = "printnum_MR")]
        public int printnum_MR { get; set; }

        [DataMember(Name = "printnum_TaxList")]
        public int printnum_TaxList { get; set; }

        [DataMember(Name = "printnum_FS")]
        public int printnum_FS { get; set; }

        [DataMember(Name = "printnum_CF")]
        public int printnum_CF { get; set; }

        [DataMember(Name = "printnum_BRFS_OCR")]
        public int printnum_BRFS_OCR { get; set; }

        [DataMember(Name = "printnum_IEB_OCR")]
        public int printnum_IEB_OCR { get; set; }

        [DataMember(Name = "printnum_BSPL_A3Y")]
        public int printnum_BSPL_A3Y { get; set; }

        [DataMember(Name = "printnum_BT_A3Y")]
        public int printnum_BT_A3Y { get; set; }

        [DataMember(Name = "printnum_17")]
        public int printnum_17 { get; set; }

        [DataMember(Name = "printnum_18")]
        public int printnum_18 { get; set; }

        [DataMember(Name = "printnum_19")]
        public int printnum_19 { get; set; }

        [DataMember(Name = "printnum_20")]
        public int printnum_20 { get; set; }

        [DataMember(Name = "printnum_21")]
        public int printnum_21 { get; set; }

        [DataMember(Name = "printnum_22")]
        public int printnum_22 { get; set; }

        [DataMember(Name = "printnum_23")]
        public int printnum_23 { get; set; }

        [DataMember(Name = "printnum_24")]
        public int printnum_24 { get; set; }

        [DataMember(Name = "printnum_25")]
        public int printnum_25 { get; set; }

        [DataMember(Name = "printnum_26")]
        public int printnum_26 { get; set; }

        [DataMember(Name = "printnum_27")]
        public int printnum_27 { get; set; }

        [DataMember(Name = "printnum_28")]
        public int printnum_28 { get; set; }

        [DataMember(Name = "printnum_29")]
        public int printnum_29 { get; set; }

        [DataMember(Name = "printnum_30")]
        public int printnum_30 { get; set; }
    }

    /// <summary>
    /// Associates an order and sub-order with one output file. The contract name is set explicitly,
    /// so the class can be renamed without affecting the wire format.
    /// </summary>
    [DataContract(Name = "ReportList")]
    class ReportList
    {
        [DataMember(Name = "order_no")]
        public int order_no { get; set; }

        [DataMember(Name = "order_sub_no")]
        public int order_sub_no { get; set; }

        /// <summary>
        /// Kept as a string; no Uri parsing or validation happens here, so a malformed or null
        /// value deserializes without error.
        /// </summary>
        [DataMember(Name = "fileuri")]
        public string fileuri { get; set; }

        /// <summary>
        /// An int page count defaulting to 0 when absent, so a missing count and an empty document
        /// look the same to callers.
        /// </summary>
        [DataMember(Name = "pdf_page_count")]
        public int pdf_page_count { get; set; }
    }

    /// <summary>
    /// The output switches here are ints rather than bools, so any integer value deserializes and
    /// interpreting it is up to the caller.
    /// </summary>
    [DataContract]
    class GeneralSettings
    {
        [DataMember(Name = "GL_output")]
        public int GL_output { get; set; }

        [DataMember(Name = "BPB_output")]
        public int BPB_output { get; set; }

        [DataMember(Name = "BRFS_output")]
        public int BRFS_output { get; set; }

        [DataMember(Name = "ITR_output")]
        public int ITR_output { get; set; }

        [DataMember(Name = "CTR_output")]
        public int CTR_output { get; set; }

        [DataMember(Name = "AR_output")]
        public int AR_output { get; set; }

        /// <summary>
        /// shokokai_batchprint is another int switch with no range check.
        /// </summary>
        [DataMember(Name = "shokokai_batchprint")]
        public int shokokai_batchprint { get; set; }

        /// <summary>
        /// save_period is an int whose unit is not defined by this class.
        /// </summary>
        [DataMember(Name = "save_period")]
        public int save_period { get; set; }

        /// <summary>
        /// banner_text is null when the payload omits it.
        /// </summary>
        [DataMember(Name = "banner_text")]
        public string banner_text { get; set; }
    }

    /// <summary>
    /// Holds every member of GeneralSettings under the same wire names plus staff_use_wkts. The two
    /// classes are not related by inheritance, so a change to a shared member has to be repeated in
    /// both.
    /// </summary>
    [DataContract]
    class GeneralSettings_RO
    {
        [DataMember(Name = "GL_output")]
        public int GL_output { get; set; }

        [DataMember(Name = "BPB_output")]
        public int BPB_output { get; set; }

        [DataMember(Name = "BRFS_output")]
        public int BRFS_output { get; set; }

        [DataMember(Name = "ITR_output")]
        public int ITR_output { get; set; }

        [DataMember(Name = "CTR_output")]
        public int CTR_output { get; set; }

        [DataMember(Name = "AR_output")]
        public int AR_output { get; set; }

        [DataMember(Name = "shokokai_batchprint")]
        public int shokokai_batchprint { get; set; }

        /// <summary>
        /// staff_use_wkts is the only member this class has that GeneralSettings lacks.
        /// Deserializing a GeneralSettings payload into this type leaves it at 0.
        /// </summary>
        [DataMember(Name = "staff_use_wkts")]
        public int staff_use_wkts { get; set; }

        /// <summary>
        /// Same wire name and type as GeneralSettings.save_period, so values carry across between
        /// the two contracts unchanged.
        /// </summary>
        [DataMember(Name = "save_period")]
        public int save_period { get; set; }

        [DataMember(Name = "banner_text")]
        public string banner_text { get; set; }
    }
}
