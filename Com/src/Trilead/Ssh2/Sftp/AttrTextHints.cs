/*
 * Presents the Java class com/trilead/ssh2/sftp/AttrTextHints to .NET as a managed peer that holds
 * four integer text-hint constants. The static member table resolves the Java type once, and the
 * handle and type properties read from it so the Android runtime can bind calls. The default
 * constructor creates a Java object only when no handle is already bound.
 */
namespace Com.Trilead.Ssh2.Sftp
{
	// Metadata.xml XPath class reference: path="/api/package[@name='com.trilead.ssh2.sftp']/class[@name='AttrTextHints']"
	[global::Android.Runtime.Register ("com/trilead/ssh2/sftp/AttrTextHints", DoNotGenerateAcw=true)]
	public class AttrTextHints : global::Java.Lang.Object {

		/// <summary>
		/// Shared by all instances and by class_ref, and built once when the type initializes; it
		/// pairs the JNI class name with this managed type.
		/// </summary>
		static readonly global::Java.Interop.JniPeerMembers _members = new global::Android.Runtime.XAPeerMembers ("com/trilead/ssh2/sftp/AttrTextHints", typeof (AttrTextHints));

		internal static new global::System.IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get {
				return _members;
			}
		}

		protected override global::System.IntPtr ThresholdClass {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		protected override global::System.Type ThresholdType {
			get {
				return _members.ManagedPeerType;
			}
		}

		protected AttrTextHints (global::System.IntPtr javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base (javaReference, transfer) {}

		/// <java-name>
		/// &lt;init&gt;
		/// </java-name>
		[global::Android.Runtime.Register (".ctor", "()V", "")]
		public unsafe AttrTextHints () : base (global::System.IntPtr.Zero, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)
		{
			// A non-zero handle means this peer is already bound to a Java instance, for example
			// when it was created through the protected constructor, so a second Java object must
			// not be made.
			if (Handle != global::System.IntPtr.Zero)
				return;
			// Creation is split across two calls with the no-argument signature ()V, and SetHandle
			// between them takes ownership of the returned local reference so the peer is bound
			// before FinishCreateInstance completes construction.
			Java.Interop.JniObjectReference __r = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
			SetHandle (__r.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
			_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
		}

		/// <summary>
		/// The four constants use each value from 0 to 3 once; known text is 0, guessed text 1,
		/// known binary 2 and guessed binary 3.
		/// </summary>
		[global::Android.Runtime.Register ("SSH_FILEXFER_ATTR_GUESSED_BINARY")]
		public const int SshFilexferAttrGuessedBinary = 3;
		[global::Android.Runtime.Register ("SSH_FILEXFER_ATTR_GUESSED_TEXT")]
		public const int SshFilexferAttrGuessedText = 1;
		[global::Android.Runtime.Register ("SSH_FILEXFER_ATTR_KNOWN_BINARY")]
		public const int SshFilexferAttrKnownBinary = 2;
		[global::Android.Runtime.Register ("SSH_FILEXFER_ATTR_KNOWN_TEXT")]
		public const int SshFilexferAttrKnownText = 0;
	}
}
