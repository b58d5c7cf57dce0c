/*
 * Holds an inclusive range between two bounds stored as IComparable<T>, and tells whether a value
 * lies in it or pulls a value back inside it. Every test calls CompareTo on a stored bound with
 * the tested value, so the bounds must be boxed values of T. SrRangeHelper and the time-of-day and
 * date-time ranges build their instances through the constructor.
 */
using System;

namespace Evnevo.Types
{
    /// <summary>
    /// 指定された数値範囲に含まれるかどうかを取り扱うクラスです。
    /// </summary>
    [Serializable]
    public struct SrRange<T> :
        IEquatable<SrRange<T>>
    {
        #region field

        /// <summary>
        /// Both bounds are null in a default SrRange, so IsInside, Justify, Equals and ToString
        /// need an instance built with the constructor.
        /// </summary>
        private IComparable<T> min;
        private IComparable<T> max;

        /// <summary>
        /// 指定された範囲の最小値を参照します。
        /// </summary>
        public System.IComparable<T> Min { get { return this.min; } }

        /// <summary>
        /// 指定された範囲の最大値を参照します。
        /// </summary>
        public System.IComparable<T> Max { get { return this.max; } }

        #endregion

        #region constructor

        /// <summary>
        /// 新しいインスタンスを生成します。
        /// </summary>
        /// <param name="min">最小値</param>
        /// <param name="max">最大値</param>
        public SrRange(System.IComparable<T> min, System.IComparable<T> max)
        {
            // The bounds are stored as given; if min is greater than max they are not swapped, and
            // IsInside is false for every value.
            this.min = min;
            this.max = max;
        }

        #endregion

        #region method

        /// <summary>
        /// 指定された値が、この範囲に含まれるかどうかを判定します。
        /// </summary>
        /// <param name="val">値</param>
        /// <returns>
        /// trueは、この範囲内に値を含みます。<br/>
        /// falseは、この範囲内に値を含みません。
        /// </returns>
        public bool IsInside(T val)
        {
            // Both ends are inclusive: for 100..500, 100 and 500 are inside and 501 is not.
            return this.min.CompareTo(val) <= 0 &&
                this.max.CompareTo(val) >= 0;
        }

        /// <summary>
        /// 指定された値が現在の値と等しいかどうかを判断します。
        /// </summary>
        /// <param name="other">値</param>
        /// <returns>
        /// 指定された値が現在の値と一致する場合は true。それ以外の場合は false。
        /// </returns>
        public bool Equals(SrRange<T> other)
        {
            // Bounds are compared with Equals on the boxed values, so two ranges built from equal
            // numbers are equal.
            return other.min.Equals(this.min) &&
                other.max.Equals(this.max);
        }

        /// <summary>
        /// 指定された値が、この範囲内に値を含んでいるかどうかを判定します。
        /// </summary>
        /// <param name="val">値</param>
        /// <returns>
        /// この範囲内に値を含んでいる場合は値を返します。<br/>
        /// この範囲内に値を含んでいない場合は、この範囲内の値を返します。
        /// </returns>
        public T Justify(T val)
        {
            // Clamps into the range: for 100..500, 50 gives 100, 600 gives 500 and 300 comes back
            // unchanged. The cast unboxes the stored bound back to T.
            if (this.min.CompareTo(val) > 0)
                return (T)min;
            else if (this.max.CompareTo(val) < 0)
                return (T)max;
            else
                return val;
        }

        public override string ToString()
        {
            return string.Format("SrRange[Min={0}, Max={1}]",
                this.min.ToString(), this.max.ToString());
        }

        #endregion
    }
}
