// Stands in for Mono.Android's Java interop: who owns a JNI reference handed to a wrapper.
namespace Android.Runtime {

	public enum JniHandleOwnership {
		DoNotTransfer = 0,
		TransferLocalRef = 1,
	}
}
