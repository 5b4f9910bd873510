/*
 * Presents the Java class com/trilead/ssh2/sftp/ErrorCodes to .NET as a managed peer with integer
 * SFTP status constants and one static lookup. GetDescription forwards an int to the Java method
 * of the same name and turns the returned Java string array into a managed string[]. One static
 * member table resolves the Java class, answers the handle and type properties and performs the
 * static call. As in the other peers, the default constructor creates a Java object only when no
 * handle is already bound.
 */
namespace Com.Trilead.Ssh2.Sftp
{
	// Metadata.xml XPath class reference: path="/api/package[@name='com.trilead.ssh2.sftp']/class[@name='ErrorCodes']"
	[global::Android.Runtime.Register ("com/trilead/ssh2/sftp/ErrorCodes", DoNotGenerateAcw=true)]
	public class ErrorCodes : global::Java.Lang.Object {

		/// <summary>
		/// Built once when the type initializes; GetDescription goes through its StaticMethods, so
		/// the lookup works without any instance of this class.
		/// </summary>
		static readonly global::Java.Interop.JniPeerMembers _members = new global::Android.Runtime.XAPeerMembers ("com/trilead/ssh2/sftp/ErrorCodes", typeof (ErrorCodes));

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

		protected ErrorCodes (global::System.IntPtr javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base (javaReference, transfer) {}

		/// <java-name>
		/// &lt;init&gt;
		/// </java-name>
		[global::Android.Runtime.Register (".ctor", "()V", "")]
		public unsafe ErrorCodes () : base (global::System.IntPtr.Zero, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)
		{
			// Skipping creation when a handle already exists keeps a peer that is bound to an
			// existing Java object from allocating a second one.
			if (Handle != global::System.IntPtr.Zero)
				return;
			// The ()V signature selects the Java no-argument constructor, and the local reference
			// is handed to this peer by SetHandle before FinishCreateInstance runs.
			Java.Interop.JniObjectReference __r = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
			SetHandle (__r.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
			_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.trilead.ssh2.sftp']/class[@name='ErrorCodes']/method[@name='getDescription' and count(parameter)=1 and parameter[1][@type='int']]"
		[global::Android.Runtime.Register ("getDescription", "(I)[Ljava/lang/String;", "")]
		public static unsafe string[] GetDescription (int p0)
		{
			// The key combines the Java method name and its JNI signature: one int parameter and a
			// String array result; both must match the Java declaration for the lookup to resolve.
			const string __id = "getDescription.(I)[Ljava/lang/String;";
			// A single stack slot holds the one argument, and it stays valid for the duration of
			// the synchronous invoke below.
			Java.Interop.JniArgumentValue* __args = stackalloc Java.Interop.JniArgumentValue [1];
			__args [0] = new Java.Interop.JniArgumentValue (p0);
			// This static invoke needs no instance handle, and its result is a local JNI
			// reference.
			var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
			// TransferLocalRef gives the local reference to GetArray, which releases it after
			// building the managed string array. For example, GetDescription(SshFxNoSuchFile)
			// sends 2 to Java and returns whatever strings the Java method gives for that code.
			return (string[]) Android.Runtime.JNIEnv.GetArray (__rm.Handle, Android.Runtime.JniHandleOwnership.TransferLocalRef, typeof (string));
		}

		/// <summary>
		/// The status constants are listed by name rather than by value. Together they use every
		/// integer from 0 (SshFxOk) to 31 (SshFxNoMatchingByteRangeLock) exactly once, so any code
		/// in that range matches one name.
		/// </summary>
		[global::Android.Runtime.Register ("SSH_FX_BAD_MESSAGE")]
		public const int SshFxBadMessage = 5;
		[global::Android.Runtime.Register ("SSH_FX_BYTE_RANGE_LOCK_CONFLICT")]
		public const int SshFxByteRangeLockConflict = 25;
		[global::Android.Runtime.Register ("SSH_FX_BYTE_RANGE_LOCK_REFUSED")]
		public const int SshFxByteRangeLockRefused = 26;
		[global::Android.Runtime.Register ("SSH_FX_CANNOT_DELETE")]
		public const int SshFxCannotDelete = 22;
		[global::Android.Runtime.Register ("SSH_FX_CONNECTION_LOST")]
		public const int SshFxConnectionLost = 7;
		[global::Android.Runtime.Register ("SSH_FX_DELETE_PENDING")]
		public const int SshFxDeletePending = 27;
		[global::Android.Runtime.Register ("SSH_FX_DIR_NOT_EMPTY")]
		public const int SshFxDirNotEmpty = 18;
		/// <summary>
		/// SshFxEof is 1, the value just after SshFxOk's 0.
		/// </summary>
		[global::Android.Runtime.Register ("SSH_FX_EOF")]
		public const int SshFxEof = 1;
		[global::Android.Runtime.Register ("SSH_FX_FAILURE")]
		public const int SshFxFailure = 4;
		[global::Android.Runtime.Register ("SSH_FX_FILE_ALREADY_EXISTS")]
		public const int SshFxFileAlreadyExists = 11;
		[global::Android.Runtime.Register ("SSH_FX_FILE_CORRUPT")]
		public const int SshFxFileCorrupt = 28;
		[global::Android.Runtime.Register ("SSH_FX_FILE_IS_A_DIRECTORY")]
		public const int SshFxFileIsADirectory = 24;
		[global::Android.Runtime.Register ("SSH_FX_GROUP_INVALID")]
		public const int SshFxGroupInvalid = 30;
		[global::Android.Runtime.Register ("SSH_FX_INVALID_FILENAME")]
		public const int SshFxInvalidFilename = 20;
		[global::Android.Runtime.Register ("SSH_FX_INVALID_HANDLE")]
		public const int SshFxInvalidHandle = 9;
		[global::Android.Runtime.Register ("SSH_FX_INVALID_PARAMETER")]
		public const int SshFxInvalidParameter = 23;
		[global::Android.Runtime.Register ("SSH_FX_LINK_LOOP")]
		public const int SshFxLinkLoop = 21;
		[global::Android.Runtime.Register ("SSH_FX_LOCK_CONFLICT")]
		public const int SshFxLockConflict = 17;
		[global::Android.Runtime.Register ("SSH_FX_NO_CONNECTION")]
		public const int SshFxNoConnection = 6;
		[global::Android.Runtime.Register ("SSH_FX_NO_MATCHING_BYTE_RANGE_LOCK")]
		public const int SshFxNoMatchingByteRangeLock = 31;
		[global::Android.Runtime.Register ("SSH_FX_NO_MEDIA")]
		public const int SshFxNoMedia = 13;
		[global::Android.Runtime.Register ("SSH_FX_NO_SPACE_ON_FILESYSTEM")]
		public const int SshFxNoSpaceOnFilesystem = 14;
		[global::Android.Runtime.Register ("SSH_FX_NO_SUCH_FILE")]
		public const int SshFxNoSuchFile = 2;
		[global::Android.Runtime.Register ("SSH_FX_NO_SUCH_PATH")]
		public const int SshFxNoSuchPath = 10;
		[global::Android.Runtime.Register ("SSH_FX_NOT_A_DIRECTORY")]
		public const int SshFxNotADirectory = 19;
		/// <summary>
		/// SshFxOk is the only constant with value 0; every other name here carries a value from 1
		/// to 31.
		/// </summary>
		[global::Android.Runtime.Register ("SSH_FX_OK")]
		public const int SshFxOk = 0;
		[global::Android.Runtime.Register ("SSH_FX_OP_UNSUPPORTED")]
		public const int SshFxOpUnsupported = 8;
		[global::Android.Runtime.Register ("SSH_FX_OWNER_INVALID")]
		public const int SshFxOwnerInvalid = 29;
		[global::Android.Runtime.Register ("SSH_FX_PERMISSION_DENIED")]
		public const int SshFxPermissionDenied = 3;
		[global::Android.Runtime.Register ("SSH_FX_QUOTA_EXCEEDED")]
		public const int SshFxQuotaExceeded = 15;
		[global::Android.Runtime.Register ("SSH_FX_UNKNOWN_PRINCIPAL")]
		public const int SshFxUnknownPrincipal = 16;
		[global::Android.Runtime.Register ("SSH_FX_WRITE_PROTECT")]
		public const int SshFxWriteProtect = 12;
	}
}
