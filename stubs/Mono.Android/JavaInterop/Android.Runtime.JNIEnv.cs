// Stands in for Mono.Android's Java interop: JNIEnv, the raw JNI calls. No Java VM is hosted, so each call that
// would reach Java throws NotSupportedException; null values map to IntPtr.Zero and back, as JNI does.
using System;

namespace Android.Runtime {

	public static class JNIEnv {

		internal static NotSupportedException NoJava (string what)
		{
			return new NotSupportedException ("No Java VM is hosted: " + what + " needs Java.");
		}

		public static IntPtr NewString (string text)
		{
			if (text == null)
				return IntPtr.Zero;
			throw NoJava ("JNIEnv.NewString");
		}

		public static string GetString (IntPtr value, JniHandleOwnership transfer)
		{
			if (value == IntPtr.Zero)
				return null;
			throw NoJava ("JNIEnv.GetString");
		}

		public static void DeleteLocalRef (IntPtr handle)
		{
			if (handle == IntPtr.Zero)
				return;
			throw NoJava ("JNIEnv.DeleteLocalRef");
		}

		public static IntPtr NewArray (byte[] array)
		{
			if (array == null)
				return IntPtr.Zero;
			throw NoJava ("JNIEnv.NewArray");
		}

		public static IntPtr NewArray (char[] array)
		{
			if (array == null)
				return IntPtr.Zero;
			throw NoJava ("JNIEnv.NewArray");
		}

		public static IntPtr NewArray (string[] array)
		{
			if (array == null)
				return IntPtr.Zero;
			throw NoJava ("JNIEnv.NewArray");
		}

		public static void CopyArray (IntPtr src, byte[] dest)
		{
			throw NoJava ("JNIEnv.CopyArray");
		}

		public static void CopyArray (IntPtr src, char[] dest)
		{
			throw NoJava ("JNIEnv.CopyArray");
		}

		public static void CopyArray (IntPtr src, string[] dest)
		{
			throw NoJava ("JNIEnv.CopyArray");
		}

		public static void CopyArray (byte[] src, IntPtr dest)
		{
			throw NoJava ("JNIEnv.CopyArray");
		}

		public static void CopyArray (char[] src, IntPtr dest)
		{
			throw NoJava ("JNIEnv.CopyArray");
		}

		public static void CopyArray (string[] src, IntPtr dest)
		{
			throw NoJava ("JNIEnv.CopyArray");
		}

		public static Array GetArray (IntPtr array_ptr, JniHandleOwnership transfer, Type element_type)
		{
			if (array_ptr == IntPtr.Zero)
				return null;
			throw NoJava ("JNIEnv.GetArray");
		}

		public static IntPtr ToLocalJniHandle (IJavaObject value)
		{
			if (value == null || value.Handle == IntPtr.Zero)
				return IntPtr.Zero;
			throw NoJava ("JNIEnv.ToLocalJniHandle");
		}

		public static IntPtr GetFieldID (IntPtr jclass, string name, string sig)
		{
			throw NoJava ("JNIEnv.GetFieldID");
		}

		public static IntPtr GetObjectField (IntPtr jobject, IntPtr jfieldID)
		{
			throw NoJava ("JNIEnv.GetObjectField");
		}

		public static void SetField (IntPtr jobject, IntPtr jfieldID, IntPtr val)
		{
			throw NoJava ("JNIEnv.SetField");
		}
	}
}
