/*
 * Holds one validation failure found by TextFileReader: the line number, whether the line's item
 * count or individual items failed, and the error code of each failing item.
 */
using System.Collections.Generic;

namespace Evnevo.Text {
    public class TextError {
        public enum ErrorCode {
            NONE,
            REQUIRE,
            LENGTH,
            NUM_FORMAT,
            NUM_RANGE,
            NUM_PRECISION,
            OTHER
        }

        public enum ErrorType {
            NONE,
            ITEM_FORMAT,
            LINE_FORMAT,
            CUSTOM
        }

        private int lineNumber;
        private ErrorType error;
        /// <summary>
        /// Keyed by zero-based item index in ascending order; null for line-count errors, where no
        /// item is checked.
        /// </summary>
        private SortedList<int, ErrorCode> itemErrors;
        private object customError = null;

        public int LineNumber { get => lineNumber; internal set => lineNumber = value; }
        public ErrorType Error { get => error; internal set => error = value; }
        public SortedList<int, ErrorCode> ItemErrors { get => itemErrors; internal set => itemErrors = value; }
        public object CustomError { get => customError; set => customError = value; }
    }
}
