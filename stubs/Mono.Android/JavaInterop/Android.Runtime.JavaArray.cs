// Stands in for Mono.Android's Java interop: a Java array seen as a managed list. No Java VM is hosted.
using System;
using System.Collections;
using System.Collections.Generic;

namespace Android.Runtime {

	/// <summary>
	/// A non-zero handle throws here, unlike Mono.Android, which wraps the Java array it refers to.
	/// </summary>
	[Register ("mono/android/runtime/JavaArray", DoNotGenerateAcw=true)]
	public sealed class JavaArray<T> : Java.Lang.Object, IList<T> {

		JavaArray (IntPtr handle, JniHandleOwnership transfer)
			: base (handle, transfer)
		{
		}

		public static JavaArray<T> FromJniHandle (IntPtr handle, JniHandleOwnership transfer)
		{
			if (handle == IntPtr.Zero)
				return null;
			throw JNIEnv.NoJava ("JavaArray.FromJniHandle");
		}

		public static IntPtr ToLocalJniHandle (IList<T> value)
		{
			if (value == null)
				return IntPtr.Zero;
			throw JNIEnv.NoJava ("JavaArray.ToLocalJniHandle");
		}

		public T this [int index] {
			get { throw JNIEnv.NoJava ("JavaArray indexer"); }
			set { throw JNIEnv.NoJava ("JavaArray indexer"); }
		}

		public int Count {
			get { throw JNIEnv.NoJava ("JavaArray.Count"); }
		}

		public bool IsReadOnly {
			get { return false; }
		}

		public void Add (T item)
		{
			throw new NotSupportedException ("A Java array has a fixed size.");
		}

		public void Clear ()
		{
			throw new NotSupportedException ("A Java array has a fixed size.");
		}

		public bool Contains (T item)
		{
			return IndexOf (item) >= 0;
		}

		public void CopyTo (T[] array, int arrayIndex)
		{
			throw JNIEnv.NoJava ("JavaArray.CopyTo");
		}

		public IEnumerator<T> GetEnumerator ()
		{
			throw JNIEnv.NoJava ("JavaArray.GetEnumerator");
		}

		IEnumerator IEnumerable.GetEnumerator ()
		{
			return GetEnumerator ();
		}

		public int IndexOf (T item)
		{
			throw JNIEnv.NoJava ("JavaArray.IndexOf");
		}

		public void Insert (int index, T item)
		{
			throw new NotSupportedException ("A Java array has a fixed size.");
		}

		public bool Remove (T item)
		{
			throw new NotSupportedException ("A Java array has a fixed size.");
		}

		public void RemoveAt (int index)
		{
			throw new NotSupportedException ("A Java array has a fixed size.");
		}
	}
}
