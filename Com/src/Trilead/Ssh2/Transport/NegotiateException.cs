/*
 * Wraps the Java exception class com/trilead/ssh2/transport/NegotiateException so .NET code can
 * create, throw and catch it through JNI. One static member table resolves the Java class. The
 * handle properties and the constructor share it, and the constructor builds the Java object in
 * three ordered steps.
 */
using System;
using System.Runtime.CompilerServices;
using Android.Runtime;
using Java.Interop;

namespace Com.Trilead.Ssh2.Transport {
	[global::Android.Runtime.Register ("com/trilead/ssh2/transport/NegotiateException", DoNotGenerateAcw=true)]
	public partial class NegotiateException : global::Java.Lang.Exception {

		/// <summary>
		/// The Java class is looked up once by its JNI name, and every property and the constructor
		/// below read from this one table.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/trilead/ssh2/transport/NegotiateException", typeof (NegotiateException));

		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		protected NegotiateException (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.trilead.ssh2.transport']/class[@name='NegotiateException']/constructor[@name='NegotiateException' and count(parameter)=0]"
		[Register (".ctor", "()V", "")]
		public unsafe NegotiateException () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// If a Java peer is already attached when this constructor runs, no second Java object
			// is created.
			if (Handle != IntPtr.Zero)
				return;

			try {
				// The Java object is allocated for GetType() so a subclass gets its own registered
				// class. It is bound to this wrapper before its no-argument constructor runs. The
				// local reference is handed over with TransferLocalRef so it is not leaked.
				JniObjectReference o = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
				SetHandle (o.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
			} finally {
			}
		}
	}
}
