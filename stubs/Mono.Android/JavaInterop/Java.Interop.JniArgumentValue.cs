// Stands in for Mono.Android's Java interop: one argument of a JNI call (a jvalue).
using System;
using System.Runtime.InteropServices;

namespace Java.Interop {

	[StructLayout (LayoutKind.Explicit)]
	public struct JniArgumentValue {

		[FieldOffset (0)] bool z;
		[FieldOffset (0)] int i;
		[FieldOffset (0)] long j;
		[FieldOffset (0)] IntPtr l;

		public JniArgumentValue (bool value)
		{
			this = new JniArgumentValue ();
			z = value;
		}

		public JniArgumentValue (int value)
		{
			this = new JniArgumentValue ();
			i = value;
		}

		public JniArgumentValue (long value)
		{
			this = new JniArgumentValue ();
			j = value;
		}

		public JniArgumentValue (IntPtr value)
		{
			this = new JniArgumentValue ();
			l = value;
		}
	}
}
