/*
 * Represents one line returned by TextFileReader.Next: its number, parsed items, header or data
 * type, optional raw text and validation results. TextFileReader sets the items and
 * EnableMoreThanFormat, then calls ValidateFormat. ValidateFormat records either a whole-line
 * count error or per-item error codes, which TextFileReader then copies into a TextError.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Evnevo.Text {
    /// <summary>
    /// テキストファイルの１行を表します。
    /// </summary>
    public class TextLine {
        /// <summary>
        /// 行の種類を表します。
        /// </summary>
        public enum TextLineType {
            /// <summary>
            /// データ行
            /// </summary>
            DATA_LINE,

            /// <summary>
            /// ヘッダ行
            /// </summary>
            HEADER_LINE
        }

        private int lineNumber;
        private List<string> items;
        /// <summary>
        /// Stays null until the first item error, so HasItemError and ValidateFormat check for
        /// null.
        /// </summary>
        private SortedList<int, TextError.ErrorCode> itemErrors;
        /// <summary>
        /// Set only by ValidateFormat on a count mismatch, and never cleared.
        /// </summary>
        private bool lineError;
        private TextLineType lineType;
        private string rawLine;
        private bool enableMoreThanFormat;  // 必要な項目数を超えている場合でもエラーにしない。

        /// <summary>
        /// 行番号を取得します。
        /// </summary>
        public int LineNumber {
            get {
                return lineNumber;
            }
            private set {
                lineNumber = value;
            }
        }

        /// <summary>
        /// 行に含まれる項目を取得します。
        /// </summary>
        public List<string> Items {
            get {
                return items;
            }
            // Only TextFileReader fills this, with either the single raw text of a header line or
            // the parser's output for a data line.
            internal set {
                items = value;
            }
        }

        /// <summary>
        /// 行内で発生した項目のエラー情報を取得します。
        /// </summary>
        public SortedList<int, TextError.ErrorCode> ItemErrors {
            get {
                return itemErrors;
            }
            internal set {
                itemErrors = value;
            }
        }

        /// <summary>
        /// 行全体でのエラーが発生しているかを判定する値を取得します。
        /// </summary>
        public bool HasLineError {
            get {
                return lineError;
            }
        }

        /// <summary>
        /// 項目内でエラーが発生しているかを判定する値を取得します。
        /// </summary>
        public bool HasItemError {
            get {
                return ItemErrors != null && ItemErrors.Count > 0 ? true : false;
            }
        }

        /// <summary>
        /// 行の種類を取得します。
        /// </summary>
        public TextLineType LineType {
            get {
                return lineType;
            }
            internal set {
                lineType = value;
            }
        }

        /// <summary>
        /// 行がヘッダ行であるかを判定する値を取得します。
        /// </summary>
        public bool IsHeader {
            get {
                return lineType == TextLineType.HEADER_LINE ? true : false;
            }
        }

        /// <summary>
        /// 行の元データを取得します。
        /// </summary>
        public string RawLine {
            get {
                return rawLine;
            }
            internal set {
                rawLine = value;
            }
        }

        /// <summary>
        /// 新しいインスタンスを初期化します。
        /// </summary>
        /// <param name="lineNumber">行番号。</param>
        internal TextLine(int lineNumber) {
            LineNumber = lineNumber;
        }

        /// <summary>
        /// 必要な項目数を超えている場合でもエラーにしない。
        /// </summary>
        /// <remarks>true:必要な項目数を超えている場合でもエラーにしない。</remarks>
        public bool EnableMoreThanFormat {
            get {
                return enableMoreThanFormat;
            }
            internal set {
                enableMoreThanFormat = value;
            }
        }

        /// <summary>
        /// 指定されたフォーマットと、行情報がすべて一致しているか検証します。
        /// </summary>
        /// <param name="format">検証に用いるフォーマット。</param>
        /// <returns>検証の結果、エラーがなかった場合は true。エラーが１つでもあれば false。</returns>
        internal bool ValidateFormat(List<TextFormat> format) {
            // Strict mode: counts must match exactly. Three formats and four items, for example,
            // give a line error with no item checks. Otherwise every item is validated and all
            // failures are recorded, not just the first. Every format entry must be non-null here.
            if (!enableMoreThanFormat) {
                if (format.Count != Items.Count) {
                    lineError = true;
                    return false;
                }

                for (int i = 0; i < Items.Count; i++) {
                    string s = Items[i];
                    TextError.ErrorCode code = format[i].Validate(s);
                    if (code != TextError.ErrorCode.NONE) {
                        AddItemError(i, code);
                    }
                }
            } else {
                // Lenient mode: only too few items counts as a line error. Items past the last
                // format are not checked, and a null format entry skips its column.
                if (Items.Count < format.Count) {
                    lineError = true;
                    return false;
                }
                
                for (int i = 0; i < format.Count; i++) {
                    string s = Items[i];

                    TextFormat txtFormat = format[i];
                    if (txtFormat != null) { // フォーマットに列を残しておけば改変する必要がないように対応。
                        TextError.ErrorCode code = txtFormat.Validate(s);
                        if (code != TextError.ErrorCode.NONE) {
                            AddItemError(i, code);
                        }
                    }
                }
            }

            // True only when no item error is stored, including any stored by an earlier call on
            // this instance.
            return (ItemErrors == null || ItemErrors.Count == 0);
        }

        /// <summary>
        /// 項目エラーリストにエラーを追加します。
        /// </summary>
        /// <param name="index">項目インデックス。</param>
        /// <param name="code">エラーコード。</param>
        public void AddItemError(int index, TextError.ErrorCode code) {
            // The list is created on first use; SortedList.Add throws ArgumentException for an
            // index already present, so each index holds one code.
            if (ItemErrors == null) {
                ItemErrors = new SortedList<int, TextError.ErrorCode>();
            }
            ItemErrors.Add(index, code);
        }
    }
}
