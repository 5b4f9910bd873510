// Stands in for Mono.Android's Java interop: a managed object that wraps a Java object.
using System;

namespace Android.Runtime {

	public interface IJavaObject : IDisposable {

		IntPtr Handle { get; }
	}
}
