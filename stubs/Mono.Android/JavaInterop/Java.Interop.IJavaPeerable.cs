// Stands in for Mono.Android's Java interop: a managed peer of a Java object.
using System;

namespace Java.Interop {

	public interface IJavaPeerable : IDisposable {
	}
}
