// Stands in for Mono.Android's Java interop: wraps the handlers that Java calls back into.
using System;

namespace Android.Runtime {

	public static class JNINativeWrapper {

		public static Delegate CreateDelegate (Delegate dlg)
		{
			throw JNIEnv.NoJava ("JNINativeWrapper.CreateDelegate");
		}
	}
}
