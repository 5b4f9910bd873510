// Stands in for Mono.Android's Java interop: Java classes that the binding names only as types
// (Integer, KeyPair, SecureRandom, BigInteger, Socket), and the namespace Java.Util.
using System;
using Android.Runtime;

namespace Java.Lang {

	[Register ("java/lang/Integer", DoNotGenerateAcw=true)]
	public sealed class Integer : Object {

		Integer (IntPtr javaReference, JniHandleOwnership transfer)
			: base (javaReference, transfer)
		{
		}
	}
}

namespace Java.Security {

	[Register ("java/security/KeyPair", DoNotGenerateAcw=true)]
	public sealed class KeyPair : Java.Lang.Object {

		KeyPair (IntPtr javaReference, JniHandleOwnership transfer)
			: base (javaReference, transfer)
		{
		}
	}

	[Register ("java/security/SecureRandom", DoNotGenerateAcw=true)]
	public class SecureRandom : Java.Lang.Object {

		protected SecureRandom (IntPtr javaReference, JniHandleOwnership transfer)
			: base (javaReference, transfer)
		{
		}
	}
}

namespace Java.Math {

	[Register ("java/math/BigInteger", DoNotGenerateAcw=true)]
	public class BigInteger : Java.Lang.Object {

		protected BigInteger (IntPtr javaReference, JniHandleOwnership transfer)
			: base (javaReference, transfer)
		{
		}
	}
}

namespace Java.Net {

	[Register ("java/net/Socket", DoNotGenerateAcw=true)]
	public class Socket : Java.Lang.Object {

		protected Socket (IntPtr javaReference, JniHandleOwnership transfer)
			: base (javaReference, transfer)
		{
		}
	}
}

namespace Java.Util {

	// A namespace only exists in an assembly through a type in it; the binding only imports Java.Util.
	static class NamespaceAnchor {
	}
}
