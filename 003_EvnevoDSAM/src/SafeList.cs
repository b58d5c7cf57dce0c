/*
 * List wrapper in which each member that touches the inner List<T> after construction takes the
 * same private lock, so single calls from different threads do not interleave. Enumeration copies
 * the list under the lock and iterates the copy, so a foreach sees a snapshot. Sequences of calls,
 * such as reading Count and then an index, are not atomic as a whole.
 */
using System;
using System.Collections.Generic;
using System.Collections;
 
namespace Evnevo.DSAM
{
    /// <summary>
    /// 　スレッドセーフなListを作成します。
    /// </summary>
    /// <typeparam name="T">Listで保持する型を指定します。</typeparam>
    /// <remarks>
    /// 　IListとICollectionとIEnumerableを継承してLockを実装しています。
    /// 　これにより連携関数を記述する必要がなくなりました。
    /// 
    /// 　（注意）
    /// 　IListのRemoveを実装するには引数が<typeparamref name="T"/>
    /// 　でなければならないので、Generics型の<typeparamref name="T"/>に
    /// 　objectを指定できないのと同じくそのIListを引数はを指定しなければなりません。
    /// </remarks>
    internal class SafeList<T> : IList<T>
    {
        private List<T> _internalList;
        /// <summary>
        /// The lock object is private and readonly, so outside code cannot lock on it and it cannot
        /// be swapped while a thread holds it.
        /// </summary>
        private readonly object _syncLock = new object();

        public SafeList() {
            this._internalList = new List<T>();
        }

        /// <summary>
        /// The collection is copied, so later changes to the source do not reach this list.
        /// </summary>
        public SafeList(IEnumerable<T> collection) {
            this._internalList = new List<T>(collection);
        }

        public SafeList(int capacity) {
            this._internalList = new List<T>(capacity);
        }

        #region IList<T> メンバ

        public int IndexOf(T item) {
            lock(this._syncLock) {
                return this._internalList.IndexOf(item);
            }
        }

        /// <summary>
        /// Index rules are those of List&lt;T&gt;: Insert accepts 0 to Count, so with 3 items,
        /// index 3 appends and index 4 throws ArgumentOutOfRangeException.
        /// </summary>
        public void Insert(int index, T item) {
            lock (this._syncLock) {
                this._internalList.Insert(index, item);
            }
        }

        public void RemoveAt(int index) {
            lock (this._syncLock) {
                this._internalList.RemoveAt(index);
            }
        }

        /// <summary>
        /// The lock guards only the single read or write; an item of a reference type can still be
        /// changed by callers outside the lock.
        /// </summary>
        public T this[int index] {
            get {
                lock (this._syncLock) {
                    return this._internalList[index];
                }
            }
            set {
                lock (this._syncLock) {
                    this._internalList[index] = value;
                }
            }
        }

        #endregion

        #region ICollection<T> メンバ

        public void Add(T item) {
            lock (this._syncLock) {
                this._internalList.Add(item);
            }
        }

        public void Clear() {
            lock (this._syncLock) {
                this._internalList.Clear();
            }
        }

        public bool Contains(T item) {
            lock (this._syncLock) {
                return this._internalList.Contains(item);
            }
        }

        public void CopyTo(T[] array, int arrayIndex) {
            lock (this._syncLock) {
                this._internalList.CopyTo(array, arrayIndex);
            }
        }

        public int Count {
            get {
                lock (this._syncLock) {
                    return this._internalList.Count;
                }
            }
        }

        public bool IsReadOnly {
            get { return false; }
        }
        #region 　Remove
        public bool Remove(T item) {
            lock (this._syncLock) {
                return this._internalList.Remove(item);
            }
        }
        #endregion
        #endregion

        #region IEnumerable メンバ
        #region 　GetEnumerator
        /// <summary>
        /// Copying costs O(n) per enumeration but releases the lock before iteration starts;
        /// removing an item inside a foreach over this list does not throw, and the loop still
        /// visits the removed item.
        /// </summary>
        public IEnumerator<T> GetEnumerator() {
            lock(this._syncLock) {
                return (IEnumerator<T>)new List<T>(this._internalList).GetEnumerator();
            }
        }
        #endregion

        #endregion

        #region IEnumerable メンバ

        IEnumerator IEnumerable.GetEnumerator() {
            lock (this._syncLock) {
                return (IEnumerator)new List<T>(this._internalList).GetEnumerator();
            }
        }

        #endregion
    }
}
