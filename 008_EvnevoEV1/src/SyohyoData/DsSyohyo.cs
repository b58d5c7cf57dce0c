// The viewer's typed DataSet: DaImage (one row per evidence image of the company, with its files,
// state and display settings) and DaLink (the journal entries an image is linked to). Written by
// hand in the shape the designer generates: typed tables, rows and column properties.
using System;
using System.Data;

namespace Evnevo.VM1EX.SyohyoData
{
    [Serializable]
    public class DsSyohyo : DataSet
    {
        /// <summary>
        /// Both tables are created and added here, so the properties are never null on a new
        /// instance. No relation or key links the tables, so DaLink rows match DaImage rows only by
        /// values such as Uuid and UniKCd.
        /// </summary>
        public DsSyohyo()
        {
            DataSetName = "DsSyohyo";
            DaImage = new DaImageDataTable();
            DaLink = new DaLinkDataTable();
            Tables.Add(DaImage);
            Tables.Add(DaLink);
        }

        public DaImageDataTable DaImage { get; private set; }
        public DaLinkDataTable DaLink { get; private set; }

        /// <summary>
        /// A null defaultValue leaves the column default at DBNull, so Uuid, FileName and
        /// FileNameThumb start as DBNull on a new row. The other columns start at the given typed
        /// value.
        /// </summary>
        static DataColumn Add(DataTable table, string name, Type type, object defaultValue)
        {
            var column = new DataColumn(name, type);
            if (defaultValue != null) column.DefaultValue = defaultValue;
            table.Columns.Add(column);
            return column;
        }

        /// <summary>
        /// A DBNull cell fails the cast to T with InvalidCastException, which is rethrown as
        /// StrongTypingException naming the table and column. For example, reading FileName from a
        /// new row throws, so test IsFileNameNull first.
        /// </summary>
        static T Get<T>(DataRow row, string name, string table)
        {
            try
            {
                return (T)row[name];
            }
            catch (InvalidCastException e)
            {
                throw new StrongTypingException($"テーブル '{table}' にある列 '{name}' の値は DBNull です。", e);
            }
        }

        /// <summary>
        /// Columns are added in this order, so ordinals follow it: UniKCd 0 through FileNameThumb
        /// 16, 17 columns in all.
        /// </summary>
        public class DaImageDataTable : TypedTableBase<DaImageRow>
        {
            public DaImageDataTable()
            {
                TableName = "DaImage";
                Add(this, "UniKCd", typeof(long), 0L);
                Add(this, "Uuid", typeof(string), null);
                // status is short with default 0, which matches the base type of E_SYOHYO_STATUS
                // and its NONE member, so the enum casts to and from this column without change.
                Add(this, "status", typeof(short), (short)0);
                Add(this, "imageRoll", typeof(short), (short)0);
                Add(this, "GroupNo", typeof(long), 0L);
                Add(this, "RelationNo", typeof(short), (short)0);
                Add(this, "JunNo", typeof(short), (short)0);
                Add(this, "Kind", typeof(short), (short)0);
                Add(this, "EviNo", typeof(string), "");
                Add(this, "Edited", typeof(byte), (byte)0);
                Add(this, "UserMemo", typeof(string), "");
                Add(this, "JoinInfo", typeof(string), "");
                Add(this, "LeadJoin", typeof(string), "");
                Add(this, "DocKbn", typeof(long), 0L);
                Add(this, "expand", typeof(bool), false);
                Add(this, "FileName", typeof(string), null);
                Add(this, "FileNameThumb", typeof(string), null);
            }

            public DaImageRow NewDaImageRow() => (DaImageRow)NewRow();
            /// <summary>
            /// Clone and Copy build their table through CreateInstance, so the copy keeps the
            /// DaImage columns and row type.
            /// </summary>
            protected override DataTable CreateInstance() => new DaImageDataTable();
            /// <summary>
            /// NewRow calls this builder, which is what lets NewDaImageRow cast its result to
            /// DaImageRow.
            /// </summary>
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) => new DaImageRow(builder);
            protected override Type GetRowType() => typeof(DaImageRow);
        }

        public class DaImageRow : DataRow
        {
            internal DaImageRow(DataRowBuilder rb) : base(rb) { }

            /// <summary>
            /// Each getter goes through Get, so reading a DBNull cell throws instead of returning
            /// null or 0.
            /// </summary>
            public long UniKCd { get => Get<long>(this, "UniKCd", "DaImage"); set => this["UniKCd"] = value; }
            public string Uuid { get => Get<string>(this, "Uuid", "DaImage"); set => this["Uuid"] = value; }
            public short status { get => Get<short>(this, "status", "DaImage"); set => this["status"] = value; }
            public short imageRoll { get => Get<short>(this, "imageRoll", "DaImage"); set => this["imageRoll"] = value; }
            public long GroupNo { get => Get<long>(this, "GroupNo", "DaImage"); set => this["GroupNo"] = value; }
            public short RelationNo { get => Get<short>(this, "RelationNo", "DaImage"); set => this["RelationNo"] = value; }
            public short JunNo { get => Get<short>(this, "JunNo", "DaImage"); set => this["JunNo"] = value; }
            public short Kind { get => Get<short>(this, "Kind", "DaImage"); set => this["Kind"] = value; }
            public string EviNo { get => Get<string>(this, "EviNo", "DaImage"); set => this["EviNo"] = value; }
            public byte Edited { get => Get<byte>(this, "Edited", "DaImage"); set => this["Edited"] = value; }
            public string UserMemo { get => Get<string>(this, "UserMemo", "DaImage"); set => this["UserMemo"] = value; }
            public string JoinInfo { get => Get<string>(this, "JoinInfo", "DaImage"); set => this["JoinInfo"] = value; }
            public string LeadJoin { get => Get<string>(this, "LeadJoin", "DaImage"); set => this["LeadJoin"] = value; }
            public long DocKbn { get => Get<long>(this, "DocKbn", "DaImage"); set => this["DocKbn"] = value; }
            public bool expand { get => Get<bool>(this, "expand", "DaImage"); set => this["expand"] = value; }
            public string FileName { get => Get<string>(this, "FileName", "DaImage"); set => this["FileName"] = value; }
            public string FileNameThumb { get => Get<string>(this, "FileNameThumb", "DaImage"); set => this["FileNameThumb"] = value; }

            /// <summary>
            /// FileName is the only column with a null test. The other columns with no default
            /// (Uuid, FileNameThumb) have none, so they can be read only after being set.
            /// </summary>
            public bool IsFileNameNull() => IsNull("FileName");
        }

        /// <summary>
        /// Ordinals here are Uuid 0, SwkSerNo 1, denno 2, UniKCd 3 and status 4; only Uuid starts
        /// as DBNull.
        /// </summary>
        public class DaLinkDataTable : TypedTableBase<DaLinkRow>
        {
            public DaLinkDataTable()
            {
                TableName = "DaLink";
                Add(this, "Uuid", typeof(string), null);
                Add(this, "SwkSerNo", typeof(int), 0);
                Add(this, "denno", typeof(int), 0);
                Add(this, "UniKCd", typeof(long), 0L);
                Add(this, "status", typeof(short), (short)0);
            }

            public DaLinkRow NewDaLinkRow() => (DaLinkRow)NewRow();
            protected override DataTable CreateInstance() => new DaLinkDataTable();
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) => new DaLinkRow(builder);
            protected override Type GetRowType() => typeof(DaLinkRow);
        }

        public class DaLinkRow : DataRow
        {
            internal DaLinkRow(DataRowBuilder rb) : base(rb) { }

            /// <summary>
            /// This row has no IsNull helper, so reading Uuid from a row where it was never set
            /// throws StrongTypingException.
            /// </summary>
            public string Uuid { get => Get<string>(this, "Uuid", "DaLink"); set => this["Uuid"] = value; }
            public int SwkSerNo { get => Get<int>(this, "SwkSerNo", "DaLink"); set => this["SwkSerNo"] = value; }
            public int denno { get => Get<int>(this, "denno", "DaLink"); set => this["denno"] = value; }
            public long UniKCd { get => Get<long>(this, "UniKCd", "DaLink"); set => this["UniKCd"] = value; }
            public short status { get => Get<short>(this, "status", "DaLink"); set => this["status"] = value; }
        }
    }
}
