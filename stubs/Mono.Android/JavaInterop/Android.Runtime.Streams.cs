// Stands in for Mono.Android's Java interop: the bridges between java.io streams and System.IO.Stream.
// No Java VM is hosted, so only null passes through.
using System;
using System.IO;

namespace Android.Runtime {

	public class InputStreamInvoker {

		public static Stream FromJniHandle (IntPtr handle, JniHandleOwnership transfer)
		{
			if (handle == IntPtr.Zero)
				return null;
			throw JNIEnv.NoJava ("InputStreamInvoker.FromJniHandle");
		}
	}

	public class OutputStreamInvoker {

		public static Stream FromJniHandle (IntPtr handle, JniHandleOwnership transfer)
		{
			if (handle == IntPtr.Zero)
				return null;
			throw JNIEnv.NoJava ("OutputStreamInvoker.FromJniHandle");
		}
	}

	public class InputStreamAdapter {

		public static IntPtr ToLocalJniHandle (Stream value)
		{
			if (value == null)
				return IntPtr.Zero;
			throw JNIEnv.NoJava ("InputStreamAdapter.ToLocalJniHandle");
		}
	}

	public class OutputStreamAdapter {

		public static IntPtr ToLocalJniHandle (Stream value)
		{
			if (value == null)
				return IntPtr.Zero;
			throw JNIEnv.NoJava ("OutputStreamAdapter.ToLocalJniHandle");
		}
	}
}
