// Stands in for Mono.Android's Java interop: a JNI object reference.
using System;

namespace Java.Interop {

	public struct JniObjectReference {

		public JniObjectReference (IntPtr handle)
		{
			Handle = handle;
		}

		public IntPtr Handle { get; }
	}
}
