/*
 * Exposes a Java SSH session object to managed code and lets managed subclasses override its
 * methods when Java calls them. Each Java method has two paths. Outbound, the public virtual
 * member packs its managed arguments into a JniArgumentValue array and invokes the Java method
 * through the static _members table, using a "name.signature" key. Inbound, a static n_ callback
 * receives the raw JNI handles from Java, finds the managed peer and forwards to that same virtual
 * member. The Get...Handler methods named in each Register attribute build the delegates for those
 * callbacks and cache them in the cb_ fields on first request.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Trilead.Ssh2 {
	/// <summary>
	/// Binds this type to the Java class com/trilead/ssh2/Session. DoNotGenerateAcw stops the build
	/// from emitting a Java wrapper class, because the Java type already exists.
	/// </summary>
	[global::Android.Runtime.Register ("com/trilead/ssh2/Session", DoNotGenerateAcw=true)]
	public class Session : global::Java.Lang.Object {

		/// <summary>
		/// One cached callback delegate per overridable Java method, each paired with a
		/// Get...Handler method below. Each stays null until its handler method first runs.
		/// </summary>
		static Delegate cb_getExitSignal;
		static Delegate cb_getExitStatus;
		static Delegate cb_getStderr;
		static Delegate cb_getStdin;
		static Delegate cb_getStdout;
		static Delegate cb_close;
		static Delegate cb_execCommand_Ljava_lang_String_;
		static Delegate cb_ping;
		static Delegate cb_requestAuthAgentForwarding_Lcom_trilead_ssh2_AuthAgentCallback_;
		static Delegate cb_requestDumbPTY;
		static Delegate cb_requestPTY_Ljava_lang_String_;
		static Delegate cb_requestPTY_Ljava_lang_String_IIIIarrayB;
		static Delegate cb_requestX11Forwarding_Ljava_lang_String_IarrayBZ;
		static Delegate cb_resizePTY_IIII;
		static Delegate cb_startShell;
		static Delegate cb_startSubSystem_Ljava_lang_String_;
		static Delegate cb_waitForCondition_IJ;
		static Delegate cb_waitUntilDataAvailable_J;

		/// <summary>
		/// Raw JNI handle of the bound Java class, taken from the shared _members table. It is
		/// internal, so only code in this assembly can read it.
		/// </summary>
		internal static IntPtr class_ref {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		/// <summary>
		/// Hands the base Java.Lang.Object the same member table, so its lookups resolve against
		/// this Java class.
		/// </summary>
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// Reports the Java class handle this binding is declared for. That is the declared class,
		/// not that of any managed subclass instance.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		/// <summary>
		/// Managed counterpart of ThresholdClass: the type registered with _members, which is
		/// Session itself.
		/// </summary>
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Wraps an existing Java reference. The transfer value says whether this peer takes over
		/// the handle or leaves it with the caller. With no public constructor, instances come from
		/// Java-returned handles or from subclasses calling this one.
		/// </summary>
		protected Session (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

#pragma warning disable 0169
		/// <summary>
		/// Runs when the runtime registers native methods for a managed subclass that overrides
		/// ExitSignal, through the name in the Register attribute. JNINativeWrapper.CreateDelegate
		/// wraps n_GetExitSignal so that managed exceptions are handled at the JNI boundary.
		/// </summary>
		static Delegate GetGetExitSignalHandler ()
		{
			if (cb_getExitSignal == null)
				cb_getExitSignal = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetExitSignal);
			return cb_getExitSignal;
		}

		/// <summary>
		/// Entry point from Java. The incoming this-handle belongs to the JNI frame, hence
		/// DoNotTransfer, and the result goes back as a new local string reference.
		/// </summary>
		static IntPtr n_GetExitSignal (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Trilead.Ssh2.Session __this = global::Java.Lang.Object.GetObject<global::Com.Trilead.Ssh2.Session> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.NewString (__this.ExitSignal);
		}
#pragma warning restore 0169

		public virtual unsafe string ExitSignal {
			[Register ("getExitSignal", "()Ljava/lang/String;", "GetGetExitSignalHandler")]
			get {
				// Invokes the Java getter virtually, so a Java subclass override is honoured. The
				// result is a local reference.
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("getExitSignal.()Ljava/lang/String;", this, null);
				// Converts the Java string to a managed one. TransferLocalRef makes the call
				// release the local reference afterwards, so repeated reads do not accumulate
				// references.
				return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		static Delegate GetGetExitStatusHandler ()
		{
			if (cb_getExitStatus == null)
				cb_getExitStatus = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetExitStatus);
			return cb_getExitStatus;
		}

		/// <summary>
		/// Inbound getter for ExitStatus. The managed Integer is turned back into a local JNI
		/// handle for Java.
		/// </summary>
		static IntPtr n_GetExitStatus (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Trilead.Ssh2.Session __this = global::Java.Lang.Object.GetObject<global::Com.Trilead.Ssh2.Session> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return global::Android.Runtime.JNIEnv.ToLocalJniHandle (__this.ExitStatus);
		}

		/// <summary>
		/// Exit status comes back as a Java Integer reference rather than a primitive int, so a
		/// Java null arrives here as null.
		/// </summary>
		public virtual unsafe global::Java.Lang.Integer ExitStatus {
			[Register ("getExitStatus", "()Ljava/lang/Integer;", "GetGetExitStatusHandler")]
			get {
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("getExitStatus.()Ljava/lang/Integer;", this, null);
				// Wraps the returned local reference as a managed Integer peer and takes ownership
				// of the handle.
				return global::Java.Lang.Object.GetObject<global::Java.Lang.Integer> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		static Delegate GetGetStderrHandler ()
		{
			if (cb_getStderr == null)
				cb_getStderr = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetStderr);
			return cb_getStderr;
		}

		static IntPtr n_GetStderr (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Trilead.Ssh2.Session __this = global::Java.Lang.Object.GetObject<global::Com.Trilead.Ssh2.Session> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// InputStreamAdapter turns the managed Stream from an override back into a Java
			// InputStream for the Java caller.
			return global::Android.Runtime.InputStreamAdapter.ToLocalJniHandle (__this.Stderr);
		}

		public virtual unsafe global::System.IO.Stream Stderr {
			[Register ("getStderr", "()Ljava/io/InputStream;", "GetGetStderrHandler")]
			get {
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("getStderr.()Ljava/io/InputStream;", this, null);
				// Java hands back an InputStream, which InputStreamInvoker exposes as a readable
				// System.IO.Stream. Stdout below follows the same path.
				return global::Android.Runtime.InputStreamInvoker.FromJniHandle (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		static Delegate GetGetStdinHandler ()
		{
			if (cb_getStdin == null)
				cb_getStdin = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetStdin);
			return cb_getStdin;
		}

		static IntPtr n_GetStdin (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Trilead.Ssh2.Session __this = global::Java.Lang.Object.GetObject<global::Com.Trilead.Ssh2.Session> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Stdin is the writable side, so OutputStreamAdapter is used here rather than the
			// input adapter used for Stderr and Stdout.
			return global::Android.Runtime.OutputStreamAdapter.ToLocalJniHandle (__this.Stdin);
		}

		public virtual unsafe global::System.IO.Stream Stdin {
			[Register ("getStdin", "()Ljava/io/OutputStream;", "GetGetStdinHandler")]
			get {
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("getStdin.()Ljava/io/OutputStream;", this, null);
				// Wraps the Java OutputStream as a System.IO.Stream. Bytes written to it reach the
				// Java stream.
				return global::Android.Runtime.OutputStreamInvoker.FromJniHandle (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		static Delegate GetGetStdoutHandler ()
		{
			if (cb_getStdout == null)
				cb_getStdout = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetStdout);
			return cb_getStdout;
		}

		static IntPtr n_GetStdout (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Trilead.Ssh2.Session __this = global::Java.Lang.Object.GetObject<global::Com.Trilead.Ssh2.Session> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return global::Android.Runtime.InputStreamAdapter.ToLocalJniHandle (__this.Stdout);
		}

		public virtual unsafe global::System.IO.Stream Stdout {
			[Register ("getStdout", "()Ljava/io/InputStream;", "GetGetStdoutHandler")]
			get {
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("getStdout.()Ljava/io/InputStream;", this, null);
				return global::Android.Runtime.InputStreamInvoker.FromJniHandle (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		static Delegate GetCloseHandler ()
		{
			if (cb_close == null)
				cb_close = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_Close);
			return cb_close;
		}

		static void n_Close (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Trilead.Ssh2.Session __this = global::Java.Lang.Object.GetObject<global::Com.Trilead.Ssh2.Session> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Forwards a Java-side close() to the managed override, if one exists, or to the base
			// implementation.
			__this.Close ();
		}

		[Register ("close", "()V", "GetCloseHandler")]
		public virtual unsafe void Close ()
		{
			// close takes no parameters, so no argument array is built and null is passed.
			_members.InstanceMethods.InvokeVirtualVoidMethod ("close.()V", this, null);
		}

		static Delegate GetExecCommand_Ljava_lang_String_Handler ()
		{
			if (cb_execCommand_Ljava_lang_String_ == null)
				cb_execCommand_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_ExecCommand_Ljava_lang_String_);
			return cb_execCommand_Ljava_lang_String_;
		}

		static void n_ExecCommand_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Trilead.Ssh2.Session __this = global::Java.Lang.Object.GetObject<global::Com.Trilead.Ssh2.Session> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Copies the Java string argument into a managed string. The caller keeps ownership of
			// the Java reference.
			string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.ExecCommand (p0);
		}

		[Register ("execCommand", "(Ljava/lang/String;)V", "GetExecCommand_Ljava_lang_String_Handler")]
		public virtual unsafe void ExecCommand (string p0)
		{
			// Creates a Java string local reference that must live until the Java call returns.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				// Stack-allocated argument block, one slot per Java parameter, in the order the
				// signature lists them.
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_p0);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("execCommand.(Ljava/lang/String;)V", this, __args);
			} finally {
				// Deleted in finally so the local reference is released even when the Java method
				// throws. JNI local reference tables have limited capacity.
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		static Delegate GetPingHandler ()
		{
			if (cb_ping == null)
				cb_ping = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_Ping);
			return cb_ping;
		}

		static void n_Ping (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Trilead.Ssh2.Session __this = global::Java.Lang.Object.GetObject<global::Com.Trilead.Ssh2.Session> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.Ping ();
		}

		[Register ("ping", "()V", "GetPingHandler")]
		public virtual unsafe void Ping ()
		{
			// Parameterless void call, like Close, StartShell and RequestDumbPTY.
			_members.InstanceMethods.InvokeVirtualVoidMethod ("ping.()V", this, null);
		}

		static Delegate GetRequestAuthAgentForwarding_Lcom_trilead_ssh2_AuthAgentCallback_Handler ()
		{
			if (cb_requestAuthAgentForwarding_Lcom_trilead_ssh2_AuthAgentCallback_ == null)
				cb_requestAuthAgentForwarding_Lcom_trilead_ssh2_AuthAgentCallback_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, bool>) n_RequestAuthAgentForwarding_Lcom_trilead_ssh2_AuthAgentCallback_);
			return cb_requestAuthAgentForwarding_Lcom_trilead_ssh2_AuthAgentCallback_;
		}

		static bool n_RequestAuthAgentForwarding_Lcom_trilead_ssh2_AuthAgentCallback_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Trilead.Ssh2.Session __this = global::Java.Lang.Object.GetObject<global::Com.Trilead.Ssh2.Session> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Resolves the Java callback object to its managed peer, so a managed override sees an
			// IAuthAgentCallback.
			global::Com.Trilead.Ssh2.IAuthAgentCallback p0 = global::Java.Lang.Object.GetObject<global::Com.Trilead.Ssh2.IAuthAgentCallback> (native_p0, JniHandleOwnership.DoNotTransfer);
			bool __ret = __this.RequestAuthAgentForwarding (p0);
			return __ret;
		}

		[Register ("requestAuthAgentForwarding", "(Lcom/trilead/ssh2/AuthAgentCallback;)Z", "GetRequestAuthAgentForwarding_Lcom_trilead_ssh2_AuthAgentCallback_Handler")]
		public virtual unsafe bool RequestAuthAgentForwarding (global::Com.Trilead.Ssh2.IAuthAgentCallback p0)
		{
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			// A null callback is sent as IntPtr.Zero, which Java sees as null. A non-null callback
			// must derive from Java.Lang.Object, or the cast throws InvalidCastException before
			// Java is called.
			__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
			// Returns Java's boolean result unchanged.
			return _members.InstanceMethods.InvokeVirtualBooleanMethod ("requestAuthAgentForwarding.(Lcom/trilead/ssh2/AuthAgentCallback;)Z", this, __args);
		}

		static Delegate GetRequestDumbPTYHandler ()
		{
			if (cb_requestDumbPTY == null)
				cb_requestDumbPTY = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_RequestDumbPTY);
			return cb_requestDumbPTY;
		}

		static void n_RequestDumbPTY (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Trilead.Ssh2.Session __this = global::Java.Lang.Object.GetObject<global::Com.Trilead.Ssh2.Session> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.RequestDumbPTY ();
		}

		[Register ("requestDumbPTY", "()V", "GetRequestDumbPTYHandler")]
		public virtual unsafe void RequestDumbPTY ()
		{
			_members.InstanceMethods.InvokeVirtualVoidMethod ("requestDumbPTY.()V", this, null);
		}

		static Delegate GetRequestPTY_Ljava_lang_String_Handler ()
		{
			if (cb_requestPTY_Ljava_lang_String_ == null)
				cb_requestPTY_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_RequestPTY_Ljava_lang_String_);
			return cb_requestPTY_Ljava_lang_String_;
		}

		static void n_RequestPTY_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Trilead.Ssh2.Session __this = global::Java.Lang.Object.GetObject<global::Com.Trilead.Ssh2.Session> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Same string-marshalling pattern as ExecCommand, for the one-argument requestPTY
			// overload.
			string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.RequestPTY (p0);
		}

		[Register ("requestPTY", "(Ljava/lang/String;)V", "GetRequestPTY_Ljava_lang_String_Handler")]
		public virtual unsafe void RequestPTY (string p0)
		{
			// Only a string crosses the boundary here. Its local reference is freed in finally.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_p0);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("requestPTY.(Ljava/lang/String;)V", this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		static Delegate GetRequestPTY_Ljava_lang_String_IIIIarrayBHandler ()
		{
			if (cb_requestPTY_Ljava_lang_String_IIIIarrayB == null)
				cb_requestPTY_Ljava_lang_String_IIIIarrayB = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, int, int, int, int, IntPtr>) n_RequestPTY_Ljava_lang_String_IIIIarrayB);
			return cb_requestPTY_Ljava_lang_String_IIIIarrayB;
		}

		static void n_RequestPTY_Ljava_lang_String_IIIIarrayB (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, int p1, int p2, int p3, int p4, IntPtr native_p5)
		{
			global::Com.Trilead.Ssh2.Session __this = global::Java.Lang.Object.GetObject<global::Com.Trilead.Ssh2.Session> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			// Copies the Java byte array into a new managed array, which is null when Java passed
			// null.
			byte[] p5 = (byte[]) JNIEnv.GetArray (native_p5, JniHandleOwnership.DoNotTransfer, typeof (byte));
			__this.RequestPTY (p0, p1, p2, p3, p4, p5);
			// Writes any in-place edits made by the managed override back into the Java array, so
			// the Java caller sees them. A null array skips the copy.
			if (p5 != null)
				JNIEnv.CopyArray (p5, native_p5);
		}

		[Register ("requestPTY", "(Ljava/lang/String;IIII[B)V", "GetRequestPTY_Ljava_lang_String_IIIIarrayBHandler")]
		public virtual unsafe void RequestPTY (string p0, int p1, int p2, int p3, int p4, byte[] p5)
		{
			IntPtr native_p0 = JNIEnv.NewString (p0);
			// NewArray copies p5 into a fresh Java byte array. Its handle is passed as the sixth
			// argument.
			IntPtr native_p5 = JNIEnv.NewArray (p5);
			try {
				// Six slots match "(Ljava/lang/String;IIII[B)V": a string, four ints and a byte
				// array, in that order.
				JniArgumentValue* __args = stackalloc JniArgumentValue [6];
				__args [0] = new JniArgumentValue (native_p0);
				__args [1] = new JniArgumentValue (p1);
				__args [2] = new JniArgumentValue (p2);
				__args [3] = new JniArgumentValue (p3);
				__args [4] = new JniArgumentValue (p4);
				__args [5] = new JniArgumentValue (native_p5);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("requestPTY.(Ljava/lang/String;IIII[B)V", this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
				if (p5 != null) {
					// Copies the Java array back into p5 after the call. For example, with p5 =
					// {1,2,3}, if Java sets element 0 to 9, p5 reads {9,2,3} on return. This
					// happens only when p5 is non-null, and the Java array reference is deleted
					// afterwards.
					JNIEnv.CopyArray (native_p5, p5);
					JNIEnv.DeleteLocalRef (native_p5);
				}
			}
		}

		static Delegate GetRequestX11Forwarding_Ljava_lang_String_IarrayBZHandler ()
		{
			if (cb_requestX11Forwarding_Ljava_lang_String_IarrayBZ == null)
				cb_requestX11Forwarding_Ljava_lang_String_IarrayBZ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, int, IntPtr, bool>) n_RequestX11Forwarding_Ljava_lang_String_IarrayBZ);
			return cb_requestX11Forwarding_Ljava_lang_String_IarrayBZ;
		}

		static void n_RequestX11Forwarding_Ljava_lang_String_IarrayBZ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, int p1, IntPtr native_p2, bool p3)
		{
			global::Com.Trilead.Ssh2.Session __this = global::Java.Lang.Object.GetObject<global::Com.Trilead.Ssh2.Session> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			// Marshals the byte array argument. As with RequestPTY, changes made by the override
			// are copied back below.
			byte[] p2 = (byte[]) JNIEnv.GetArray (native_p2, JniHandleOwnership.DoNotTransfer, typeof (byte));
			__this.RequestX11Forwarding (p0, p1, p2, p3);
			if (p2 != null)
				JNIEnv.CopyArray (p2, native_p2);
		}

		[Register ("requestX11Forwarding", "(Ljava/lang/String;I[BZ)V", "GetRequestX11Forwarding_Ljava_lang_String_IarrayBZHandler")]
		public virtual unsafe void RequestX11Forwarding (string p0, int p1, byte[] p2, bool p3)
		{
			IntPtr native_p0 = JNIEnv.NewString (p0);
			// The byte array is the third Java parameter, so its handle goes in slot 2. The int
			// and bool go in slots 1 and 3.
			IntPtr native_p2 = JNIEnv.NewArray (p2);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [4];
				__args [0] = new JniArgumentValue (native_p0);
				__args [1] = new JniArgumentValue (p1);
				__args [2] = new JniArgumentValue (native_p2);
				// The bool selects the JniArgumentValue overload for a Java boolean, matching the
				// Z in the signature.
				__args [3] = new JniArgumentValue (p3);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("requestX11Forwarding.(Ljava/lang/String;I[BZ)V", this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
				if (p2 != null) {
					// Copy-back of Java-side changes into p2, then release of the array reference.
					// Both happen only for a non-null p2.
					JNIEnv.CopyArray (native_p2, p2);
					JNIEnv.DeleteLocalRef (native_p2);
				}
			}
		}

		static Delegate GetResizePTY_IIIIHandler ()
		{
			if (cb_resizePTY_IIII == null)
				cb_resizePTY_IIII = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int, int, int, int>) n_ResizePTY_IIII);
			return cb_resizePTY_IIII;
		}

		static void n_ResizePTY_IIII (IntPtr jnienv, IntPtr native__this, int p0, int p1, int p2, int p3)
		{
			global::Com.Trilead.Ssh2.Session __this = global::Java.Lang.Object.GetObject<global::Com.Trilead.Ssh2.Session> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The four ints arrive by value, so nothing needs releasing.
			__this.ResizePTY (p0, p1, p2, p3);
		}

		[Register ("resizePTY", "(IIII)V", "GetResizePTY_IIIIHandler")]
		public virtual unsafe void ResizePTY (int p0, int p1, int p2, int p3)
		{
			// Four int slots matching "(IIII)V". p0 to p3 are passed in that order.
			JniArgumentValue* __args = stackalloc JniArgumentValue [4];
			__args [0] = new JniArgumentValue (p0);
			__args [1] = new JniArgumentValue (p1);
			__args [2] = new JniArgumentValue (p2);
			__args [3] = new JniArgumentValue (p3);
			_members.InstanceMethods.InvokeVirtualVoidMethod ("resizePTY.(IIII)V", this, __args);
		}

		static Delegate GetStartShellHandler ()
		{
			if (cb_startShell == null)
				cb_startShell = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_StartShell);
			return cb_startShell;
		}

		static void n_StartShell (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Trilead.Ssh2.Session __this = global::Java.Lang.Object.GetObject<global::Com.Trilead.Ssh2.Session> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Forwards a Java-side startShell() to the managed member.
			__this.StartShell ();
		}

		[Register ("startShell", "()V", "GetStartShellHandler")]
		public virtual unsafe void StartShell ()
		{
			_members.InstanceMethods.InvokeVirtualVoidMethod ("startShell.()V", this, null);
		}

		static Delegate GetStartSubSystem_Ljava_lang_String_Handler ()
		{
			if (cb_startSubSystem_Ljava_lang_String_ == null)
				cb_startSubSystem_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_StartSubSystem_Ljava_lang_String_);
			return cb_startSubSystem_Ljava_lang_String_;
		}

		static void n_StartSubSystem_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Trilead.Ssh2.Session __this = global::Java.Lang.Object.GetObject<global::Com.Trilead.Ssh2.Session> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Converts the Java string argument before calling the managed StartSubSystem.
			string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.StartSubSystem (p0);
		}

		[Register ("startSubSystem", "(Ljava/lang/String;)V", "GetStartSubSystem_Ljava_lang_String_Handler")]
		public virtual unsafe void StartSubSystem (string p0)
		{
			// Same create, invoke and delete pattern as ExecCommand, with the local reference
			// released in finally.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_p0);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("startSubSystem.(Ljava/lang/String;)V", this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		static Delegate GetWaitForCondition_IJHandler ()
		{
			if (cb_waitForCondition_IJ == null)
				cb_waitForCondition_IJ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int, long, int>) n_WaitForCondition_IJ);
			return cb_waitForCondition_IJ;
		}

		static int n_WaitForCondition_IJ (IntPtr jnienv, IntPtr native__this, int p0, long p1)
		{
			global::Com.Trilead.Ssh2.Session __this = global::Java.Lang.Object.GetObject<global::Com.Trilead.Ssh2.Session> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Returns the override's int directly to Java. Primitives need no handle conversion.
			int __ret = __this.WaitForCondition (p0, p1);
			return __ret;
		}

		[Register ("waitForCondition", "(IJ)I", "GetWaitForCondition_IJHandler")]
		public virtual unsafe int WaitForCondition (int p0, long p1)
		{
			JniArgumentValue* __args = stackalloc JniArgumentValue [2];
			__args [0] = new JniArgumentValue (p0);
			// p1 is a long, so the 64-bit JniArgumentValue overload is chosen to match the J in
			// the signature. Passing an int here would select a different overload.
			__args [1] = new JniArgumentValue (p1);
			// Returns the Java int result as-is.
			return _members.InstanceMethods.InvokeVirtualInt32Method ("waitForCondition.(IJ)I", this, __args);
		}

		static Delegate GetWaitUntilDataAvailable_JHandler ()
		{
			if (cb_waitUntilDataAvailable_J == null)
				cb_waitUntilDataAvailable_J = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, long, int>) n_WaitUntilDataAvailable_J);
			return cb_waitUntilDataAvailable_J;
		}

		static int n_WaitUntilDataAvailable_J (IntPtr jnienv, IntPtr native__this, long p0)
		{
			global::Com.Trilead.Ssh2.Session __this = global::Java.Lang.Object.GetObject<global::Com.Trilead.Ssh2.Session> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Inbound path for waitUntilDataAvailable. The long arrives by value and the int
			// result goes straight back.
			int __ret = __this.WaitUntilDataAvailable (p0);
			return __ret;
		}

		[Register ("waitUntilDataAvailable", "(J)I", "GetWaitUntilDataAvailable_JHandler")]
		public virtual unsafe int WaitUntilDataAvailable (long p0)
		{
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (p0);
			// Single long argument, matching "(J)I".
			return _members.InstanceMethods.InvokeVirtualInt32Method ("waitUntilDataAvailable.(J)I", this, __args);
		}

		/// <summary>
		/// Shared lookup table for the Java class. Every outbound call above resolves its method
		/// through it by the exact "name.signature" key, so a mismatched key fails at call time,
		/// not at build time. class_ref and the threshold members also read from it.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/trilead/ssh2/Session", typeof (Session));
	}
}
