/*
 * Wraps two Java classes so managed code can create them and read or write their public fields
 * through JNI. BasicSSHParameter holds an SSHClient reference in its Java field, and SFTPParameter
 * extends it with a remote path string and a byte array. Each class keeps its own static
 * peer-member table. Field IDs are looked up on first use and then cached in static fields shared
 * by all instances. Every property reads or writes the Java object directly, so no field value is
 * held on the managed side between calls.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Android.Runtime;
using Java.Interop;

namespace Com.Quanotia.Androidssh {
	[global::Android.Runtime.Register ("com/quanotia/androidssh/BasicSSHParameter", DoNotGenerateAcw=true)]
	public class BasicSSHParameter : global::Java.Lang.Object {
		/// <summary>
		/// Keyed by the JNI class name and this managed type. The constructor calls go through its
		/// InstanceMethods, and class_ref is taken from its peer type.
		/// </summary>
		internal new static readonly JniPeerMembers _members = new XAPeerMembers ("com/quanotia/androidssh/BasicSSHParameter", typeof (BasicSSHParameter));

		/// <summary>
		/// Raw JNI class handle that the field accessors pass to GetFieldID. The 'new' modifier
		/// hides the base member, so the lookups resolve against this class.
		/// </summary>
		internal new static IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// Reports this class's JNI class and managed type to the Java.Lang.Object base, so lookups
		/// through this wrapper resolve to this class rather than to the base.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Used to wrap a Java object that already exists; transfer says whether this wrapper takes
		/// over the passed reference.
		/// </summary>
		protected BasicSSHParameter (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.quanotia.androidssh']/class[@name='BasicSSHParameter']/constructor[@name='BasicSSHParameter']"
		[Register (".ctor", "()V", "")]
		public unsafe BasicSSHParameter () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A handle that is already set means the runtime has bound this instance to an
			// existing Java object, so no new Java object may be created.
			if (Handle != IntPtr.Zero)
				return;

			const string __id = "()V";
			try {
				// StartCreateInstance uses GetType(), so a managed subclass gets its own Java
				// peer. SetHandle with TransferLocalRef makes this wrapper own the returned local
				// reference. FinishCreateInstance then runs the no-argument Java constructor on
				// it.
				var __o = _members.InstanceMethods.StartCreateInstance (__id, GetType (), null);
				SetHandle (__o.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance (__id, this, null);
			} finally {
			}
		}

		/// <summary>
		/// Cached JNI field ID, zero until the first get or set. It is static, so the lookup
		/// normally runs once for all instances.
		/// </summary>
		static IntPtr id_sshclient;
		// Metadata.xml XPath field reference: path="/api/package[@name='com.quanotia.androidssh']/class[@name='BasicSSHParameter']/field[@name='sshclient']"
		[Register ("sshclient")]
		public Com.Quanotia.Androidssh.SSHClient Sshclient {
			get {
				if (id_sshclient == IntPtr.Zero)
					id_sshclient = JNIEnv.GetFieldID (class_ref, "sshclient", "Lcom/quanotia/androidssh/SSHClient;");
				// GetObjectField returns a new local reference. TransferLocalRef lets GetObject
				// take it over and release it while returning the managed wrapper.
				return global::Java.Lang.Object.GetObject<global::Com.Quanotia.Androidssh.SSHClient> (JNIEnv.GetObjectField (Handle, id_sshclient), JniHandleOwnership.TransferLocalRef);
			}
			set {
				if (id_sshclient == IntPtr.Zero)
					id_sshclient = JNIEnv.GetFieldID (class_ref, "sshclient", "Lcom/quanotia/androidssh/SSHClient;");
				// The temporary local reference is deleted after SetField because the Java field
				// keeps its own reference; keeping it would pile up local references on repeated
				// sets.
				IntPtr native_value = JNIEnv.ToLocalJniHandle (value);
				JNIEnv.SetField (Handle, id_sshclient, native_value);
				JNIEnv.DeleteLocalRef (native_value);
			}
		}

	}

	[global::Android.Runtime.Register ("com/quanotia/androidssh/SFTPParameter", DoNotGenerateAcw=true)]
	public class SFTPParameter : global::Com.Quanotia.Androidssh.BasicSSHParameter {
		/// <summary>
		/// A separate table from the base class, so class_ref and the constructor resolve to the
		/// SFTPParameter Java class.
		/// </summary>
		internal new static readonly JniPeerMembers _members = new XAPeerMembers ("com/quanotia/androidssh/SFTPParameter", typeof (SFTPParameter));

		internal new static IntPtr class_ref {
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

		protected SFTPParameter (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.quanotia.androidssh']/class[@name='SFTPParameter']/constructor[@name='SFTPParameter' and count(parameter)=3 and parameter[1][@type='com.quanotia.androidssh.SSHClient'] and parameter[2][@type='java.lang.String'] and parameter[3][@type='byte[]']]"
		[Register (".ctor", "(Lcom/quanotia/androidssh/SSHClient;Ljava/lang/String;[B)V", "")]
		public unsafe SFTPParameter (global::Com.Quanotia.Androidssh.SSHClient p0, string p1, byte[] p2) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			if (Handle != IntPtr.Zero)
				return;

			// Both conversions happen before the try so the finally block can release them. A null
			// p0 is passed to Java as a null reference instead of a handle.
			IntPtr native_p1 = JNIEnv.NewString (p1);
			IntPtr native_p2 = JNIEnv.NewArray (p2);
			const string __id = "(Lcom/quanotia/androidssh/SSHClient;Ljava/lang/String;[B)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				__args [1] = new JniArgumentValue (native_p1);
				__args [2] = new JniArgumentValue (native_p2);
				var __o = _members.InstanceMethods.StartCreateInstance (__id, GetType (), __args);
				SetHandle (__o.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance (__id, this, __args);
			} finally {
				// The Java array is copied back into p2 before its local reference is deleted, so
				// changes the Java constructor made to the bytes show up in the caller's array.
				// With a null p2 there is nothing to copy or free.
				JNIEnv.DeleteLocalRef (native_p1);
				if (p2 != null) {
					JNIEnv.CopyArray (native_p2, p2);
					JNIEnv.DeleteLocalRef (native_p2);
				}
			}
		}

		static IntPtr id_RemoteFilePath;
		// Metadata.xml XPath field reference: path="/api/package[@name='com.quanotia.androidssh']/class[@name='SFTPParameter']/field[@name='RemoteFilePath']"
		[Register ("RemoteFilePath")]
		public string RemoteFilePath {
			get {
				if (id_RemoteFilePath == IntPtr.Zero)
					id_RemoteFilePath = JNIEnv.GetFieldID (class_ref, "RemoteFilePath", "Ljava/lang/String;");
				// Each read builds a new managed string from the field; later changes on the Java
				// side are seen only by reading the property again.
				return JNIEnv.GetString (JNIEnv.GetObjectField (Handle, id_RemoteFilePath), JniHandleOwnership.TransferLocalRef);
			}
			set {
				if (id_RemoteFilePath == IntPtr.Zero)
					id_RemoteFilePath = JNIEnv.GetFieldID (class_ref, "RemoteFilePath", "Ljava/lang/String;");
				IntPtr native_value = JNIEnv.NewString (value);
				JNIEnv.SetField (Handle, id_RemoteFilePath, native_value);
				JNIEnv.DeleteLocalRef (native_value);
			}
		}

		static IntPtr id_FileData;
		// Metadata.xml XPath field reference: path="/api/package[@name='com.quanotia.androidssh']/class[@name='SFTPParameter']/field[@name='FileData']"
		[Register ("FileData")]
		public System.Collections.Generic.IList<byte> FileData {
			get {
				if (id_FileData == IntPtr.Zero)
					id_FileData = JNIEnv.GetFieldID (class_ref, "FileData", "[B");
				// Returns a JavaArray<byte> over the Java array read from the field and hands it
				// ownership of the local reference.
				return global::Android.Runtime.JavaArray<byte>.FromJniHandle (JNIEnv.GetObjectField (Handle, id_FileData), JniHandleOwnership.TransferLocalRef);
			}
			set {
				if (id_FileData == IntPtr.Zero)
					id_FileData = JNIEnv.GetFieldID (class_ref, "FileData", "[B");
				// ToLocalJniHandle builds a Java byte array from the list. The field keeps it, so
				// the local reference is freed right after SetField.
				IntPtr native_value = global::Android.Runtime.JavaArray<byte>.ToLocalJniHandle (value);
				JNIEnv.SetField (Handle, id_FileData, native_value);
				JNIEnv.DeleteLocalRef (native_value);
			}
		}

	}
}
