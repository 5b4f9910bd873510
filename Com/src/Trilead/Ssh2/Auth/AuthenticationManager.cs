/*
 * Exposes a Java authentication class to managed code in both directions. Public virtual methods
 * call into the Java object through JNI, and static n_ callbacks let Java call back into managed
 * overrides. For each overridable Java method, the Register attribute names a Get...Handler method
 * that creates a delegate once and caches it in a static cb_ field. A Java call into an overridden
 * method lands in the matching n_ callback, which finds the managed wrapper, converts the JNI
 * arguments, calls the virtual method and copies array arguments back to Java. Outgoing calls turn
 * managed arguments into local JNI references, invoke through the peer-member table and release
 * those references in finally blocks.
 */
using System;
using System.Text;
using Android.Runtime;
using Java.Interop;

namespace Com.Trilead.Ssh2.Auth {
	// Metadata.xml XPath class reference: path="/api/package[@name='com.trilead.ssh2.auth']/class[@name='AuthenticationManager']"
	[global::Android.Runtime.Register ("com/trilead/ssh2/auth/AuthenticationManager", DoNotGenerateAcw=true)]
	public class AuthenticationManager : global::Java.Lang.Object, global::Com.Trilead.Ssh2.Transport.IMessageHandler {
		/// <summary>
		/// Peer table keyed by the JNI class name. Each outgoing call is routed through its
		/// InstanceMethods using a "name.signature" key.
		/// </summary>
		internal new static readonly JniPeerMembers _members = new XAPeerMembers ("com/trilead/ssh2/auth/AuthenticationManager", typeof (AuthenticationManager));

		/// <summary>
		/// JNI class handle for this class; 'new' hides the base member so lookups resolve against
		/// this class.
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
		/// through this wrapper resolve to this class.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Used by the runtime to wrap an existing Java object; transfer says whether this wrapper
		/// takes over the passed reference.
		/// </summary>
		protected AuthenticationManager (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		/// <summary>
		/// Creates the Java object around a transport manager. A null p0 reaches Java as a null
		/// reference.
		/// </summary>
		[Register (".ctor", "(Lcom/trilead/ssh2/transport/TransportManager;)V", "")]
		public unsafe AuthenticationManager (global::Com.Trilead.Ssh2.Transport.TransportManager p0) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// The instance is already bound to an existing Java object, so a second Java instance
			// must not be created.
			if (Handle != IntPtr.Zero)
				return;

			const string __id = "(Lcom/trilead/ssh2/transport/TransportManager;)V";
			// The argument block lives on the stack only for this call. The one argument is an
			// existing handle and no local reference is created, so nothing needs releasing and
			// there is no finally block.
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
			// GetType() lets a managed subclass create its own Java peer. The returned local
			// reference is handed to this wrapper before FinishCreateInstance runs the Java
			// constructor.
			var __o = _members.InstanceMethods.StartCreateInstance (__id, GetType (), __args);
			SetHandle (__o.Handle, JniHandleOwnership.TransferLocalRef);
			_members.InstanceMethods.FinishCreateInstance (__id, this, __args);
		}

		/// <summary>
		/// Delegates for Java-to-managed calls, one per overridable method. Each is created lazily
		/// by its Get...Handler method and then reused, so it is built at most once.
		/// </summary>
		static Delegate cb_getPartialSuccess;
		static Delegate cb_authenticateInteractive_Ljava_lang_String_arrayLjava_lang_String_Lcom_trilead_ssh2_InteractiveCallback_;
		static Delegate cb_authenticateNone_Ljava_lang_String_;
		static Delegate cb_authenticatePassword_Ljava_lang_String_Ljava_lang_String_;
		static Delegate cb_authenticatePublicKey_Ljava_lang_String_arrayCLjava_lang_String_Ljava_security_SecureRandom_;
		static Delegate cb_authenticatePublicKey_Ljava_lang_String_Ljava_security_KeyPair_Ljava_security_SecureRandom_;
		static Delegate cb_getRemainingMethods_Ljava_lang_String_;
		static Delegate cb_handleMessage_arrayBI;
		#pragma warning disable 1591

		/// <summary>
		/// Read-only. Each read calls the Java getter, so the value reflects the Java object's
		/// state at that moment.
		/// </summary>
		public unsafe virtual bool PartialSuccess {
			[global::Android.Runtime.Register ("getPartialSuccess", "()Z", "GetGetPartialSuccessHandler")]
			get {
				const string __id = "getPartialSuccess.()Z";
				return _members.InstanceMethods.InvokeVirtualBooleanMethod ("getPartialSuccess.()Z", this, null);
			}
		}

		/// <summary>
		/// Named in the Register attribute on the getter. The runtime uses the returned delegate
		/// when it binds a managed override to the Java method.
		/// </summary>
		private static Delegate GetGetPartialSuccessHandler ()
		{
			if (cb_getPartialSuccess == null)
				cb_getPartialSuccess = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_GetPartialSuccess);
			return cb_getPartialSuccess;
		}

		static bool n_GetPartialSuccess (IntPtr jnienv, IntPtr native__this)
		{
			// DoNotTransfer is used because the reference belongs to the calling Java frame and
			// the wrapper must not release it. Reading the virtual property runs a managed
			// override if there is one.
			global::Com.Trilead.Ssh2.Auth.AuthenticationManager __this = global::Java.Lang.Object.GetObject<global::Com.Trilead.Ssh2.Auth.AuthenticationManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.PartialSuccess;
		}

		[global::Android.Runtime.Register ("authenticateInteractive", "(Ljava/lang/String;[Ljava/lang/String;Lcom/trilead/ssh2/InteractiveCallback;)Z", "GetAuthenticateInteractive_Ljava_lang_String_arrayLjava_lang_String_Lcom_trilead_ssh2_InteractiveCallback_Handler")]
		public unsafe virtual bool AuthenticateInteractive (string p0, string[] p1, global::Com.Trilead.Ssh2.IInteractiveCallback p2)
		{
			const string __id = "authenticateInteractive.(Ljava/lang/String;[Ljava/lang/String;Lcom/trilead/ssh2/InteractiveCallback;)Z";

			// The string and the string array become local references before the try, so the
			// finally block can free them even if the Java call throws.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			IntPtr native_p1 = JNIEnv.NewArray (p1);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue (native_p0);
				__args [1] = new JniArgumentValue (native_p1);
				// The callback is passed as its existing Java handle rather than being converted.
				__args [2] = new JniArgumentValue ((p2 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p2).Handle);
				return _members.InstanceMethods.InvokeVirtualBooleanMethod ("authenticateInteractive.(Ljava/lang/String;[Ljava/lang/String;Lcom/trilead/ssh2/InteractiveCallback;)Z", this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
				// The Java array is copied back into p1 before it is freed, so element changes
				// made on the Java side reach the caller. A null p1 has nothing to copy or free.
				if (p1 != null) {
					JNIEnv.CopyArray (native_p1, p1);
					JNIEnv.DeleteLocalRef (native_p1);
				}
			}
		}

		/// <summary>
		/// Returns the cached delegate the runtime registers for a managed override of
		/// AuthenticateInteractive, creating it on first request.
		/// </summary>
		private static Delegate GetAuthenticateInteractive_Ljava_lang_String_arrayLjava_lang_String_Lcom_trilead_ssh2_InteractiveCallback_Handler ()
		{
			if (cb_authenticateInteractive_Ljava_lang_String_arrayLjava_lang_String_Lcom_trilead_ssh2_InteractiveCallback_ == null)
				cb_authenticateInteractive_Ljava_lang_String_arrayLjava_lang_String_Lcom_trilead_ssh2_InteractiveCallback_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr, IntPtr, bool>) n_AuthenticateInteractive_Ljava_lang_String_arrayLjava_lang_String_Lcom_trilead_ssh2_InteractiveCallback_);
			return cb_authenticateInteractive_Ljava_lang_String_arrayLjava_lang_String_Lcom_trilead_ssh2_InteractiveCallback_;
		}

		static bool n_AuthenticateInteractive_Ljava_lang_String_arrayLjava_lang_String_Lcom_trilead_ssh2_InteractiveCallback_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1, IntPtr native_p2)
		{
			global::Com.Trilead.Ssh2.Auth.AuthenticationManager __this = global::Java.Lang.Object.GetObject<global::Com.Trilead.Ssh2.Auth.AuthenticationManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			// GetArray makes a managed copy of the Java string array. Changes the override makes
			// to that copy are written back below, before control returns to Java.
			string[] p1 = (string[]) JNIEnv.GetArray (native_p1, JniHandleOwnership.DoNotTransfer, typeof (string));
			global::Com.Trilead.Ssh2.IInteractiveCallback p2 = global::Java.Lang.Object.GetObject<global::Com.Trilead.Ssh2.IInteractiveCallback> (native_p2, JniHandleOwnership.DoNotTransfer);
			bool __ret = __this.AuthenticateInteractive (p0, p1, p2);
			if (p1 != null)
				JNIEnv.CopyArray (p1, native_p1);
			return __ret;
		}

		[global::Android.Runtime.Register ("authenticateNone", "(Ljava/lang/String;)Z", "GetAuthenticateNone_Ljava_lang_String_Handler")]
		public unsafe virtual bool AuthenticateNone (string p0)
		{
			const string __id = "authenticateNone.(Ljava/lang/String;)Z";

			// Only the single string needs a local reference, and it is freed in finally whether
			// the call returns or throws.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_p0);
				return _members.InstanceMethods.InvokeVirtualBooleanMethod ("authenticateNone.(Ljava/lang/String;)Z", this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		private static Delegate GetAuthenticateNone_Ljava_lang_String_Handler ()
		{
			if (cb_authenticateNone_Ljava_lang_String_ == null)
				cb_authenticateNone_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, bool>) n_AuthenticateNone_Ljava_lang_String_);
			return cb_authenticateNone_Ljava_lang_String_;
		}

		static bool n_AuthenticateNone_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Trilead.Ssh2.Auth.AuthenticationManager __this = global::Java.Lang.Object.GetObject<global::Com.Trilead.Ssh2.Auth.AuthenticationManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			// The string was copied into a managed string, and the reference stays owned by the
			// Java caller.
			return __this.AuthenticateNone (p0);
		}

		[global::Android.Runtime.Register ("authenticatePassword", "(Ljava/lang/String;Ljava/lang/String;)Z", "GetAuthenticatePassword_Ljava_lang_String_Ljava_lang_String_Handler")]
		public unsafe virtual bool AuthenticatePassword (string p0, string p1)
		{
			const string __id = "authenticatePassword.(Ljava/lang/String;Ljava/lang/String;)Z";

			// Both strings become local references, and both are freed in finally after the Java
			// call, even when it throws.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			IntPtr native_p1 = JNIEnv.NewString (p1);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_p0);
				__args [1] = new JniArgumentValue (native_p1);
				return _members.InstanceMethods.InvokeVirtualBooleanMethod ("authenticatePassword.(Ljava/lang/String;Ljava/lang/String;)Z", this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
				JNIEnv.DeleteLocalRef (native_p1);
			}
		}

		private static Delegate GetAuthenticatePassword_Ljava_lang_String_Ljava_lang_String_Handler ()
		{
			if (cb_authenticatePassword_Ljava_lang_String_Ljava_lang_String_ == null)
				cb_authenticatePassword_Ljava_lang_String_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr, bool>) n_AuthenticatePassword_Ljava_lang_String_Ljava_lang_String_);
			return cb_authenticatePassword_Ljava_lang_String_Ljava_lang_String_;
		}

		static bool n_AuthenticatePassword_Ljava_lang_String_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
		{
			global::Com.Trilead.Ssh2.Auth.AuthenticationManager __this = global::Java.Lang.Object.GetObject<global::Com.Trilead.Ssh2.Auth.AuthenticationManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			// Both strings are copied into managed strings; their references stay owned by the
			// Java caller.
			string p1 = JNIEnv.GetString (native_p1, JniHandleOwnership.DoNotTransfer);
			return __this.AuthenticatePassword (p0, p1);
		}

		[global::Android.Runtime.Register ("authenticatePublicKey", "(Ljava/lang/String;[CLjava/lang/String;Ljava/security/SecureRandom;)Z", "GetAuthenticatePublicKey_Ljava_lang_String_arrayCLjava_lang_String_Ljava_security_SecureRandom_Handler")]
		public unsafe virtual bool AuthenticatePublicKey (string p0, char[] p1, string p2, global::Java.Security.SecureRandom p3)
		{
			const string __id = "authenticatePublicKey.(Ljava/lang/String;[CLjava/lang/String;Ljava/security/SecureRandom;)Z";

			IntPtr native_p0 = JNIEnv.NewString (p0);
			// The char array is converted to a new Java array; the finally block copies its
			// contents back into p1, so changes the Java method makes to it reach the caller.
			IntPtr native_p1 = JNIEnv.NewArray (p1);
			IntPtr native_p2 = JNIEnv.NewString (p2);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [4];
				__args [0] = new JniArgumentValue (native_p0);
				__args [1] = new JniArgumentValue (native_p1);
				__args [2] = new JniArgumentValue (native_p2);
				__args [3] = new JniArgumentValue ((p3 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p3).Handle);
				return _members.InstanceMethods.InvokeVirtualBooleanMethod ("authenticatePublicKey.(Ljava/lang/String;[CLjava/lang/String;Ljava/security/SecureRandom;)Z", this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
				// The copy-back has to come before DeleteLocalRef because it reads through that
				// handle.
				if (p1 != null) {
					JNIEnv.CopyArray (native_p1, p1);
					JNIEnv.DeleteLocalRef (native_p1);
				}
				JNIEnv.DeleteLocalRef (native_p2);
			}
		}

		private static Delegate GetAuthenticatePublicKey_Ljava_lang_String_arrayCLjava_lang_String_Ljava_security_SecureRandom_Handler ()
		{
			if (cb_authenticatePublicKey_Ljava_lang_String_arrayCLjava_lang_String_Ljava_security_SecureRandom_ == null)
				cb_authenticatePublicKey_Ljava_lang_String_arrayCLjava_lang_String_Ljava_security_SecureRandom_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr, IntPtr, IntPtr, bool>) n_AuthenticatePublicKey_Ljava_lang_String_arrayCLjava_lang_String_Ljava_security_SecureRandom_);
			return cb_authenticatePublicKey_Ljava_lang_String_arrayCLjava_lang_String_Ljava_security_SecureRandom_;
		}

		static bool n_AuthenticatePublicKey_Ljava_lang_String_arrayCLjava_lang_String_Ljava_security_SecureRandom_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1, IntPtr native_p2, IntPtr native_p3)
		{
			global::Com.Trilead.Ssh2.Auth.AuthenticationManager __this = global::Java.Lang.Object.GetObject<global::Com.Trilead.Ssh2.Auth.AuthenticationManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			// The char array arrives as a managed copy and is written back to the Java array after
			// the override returns, so both sides end with the same contents.
			char[] p1 = (char[]) JNIEnv.GetArray (native_p1, JniHandleOwnership.DoNotTransfer, typeof (char));
			string p2 = JNIEnv.GetString (native_p2, JniHandleOwnership.DoNotTransfer);
			global::Java.Security.SecureRandom p3 = global::Java.Lang.Object.GetObject<global::Java.Security.SecureRandom> (native_p3, JniHandleOwnership.DoNotTransfer);
			bool __ret = __this.AuthenticatePublicKey (p0, p1, p2, p3);
			if (p1 != null)
				JNIEnv.CopyArray (p1, native_p1);
			return __ret;
		}

		[global::Android.Runtime.Register ("authenticatePublicKey", "(Ljava/lang/String;Ljava/security/KeyPair;Ljava/security/SecureRandom;)Z", "GetAuthenticatePublicKey_Ljava_lang_String_Ljava_security_KeyPair_Ljava_security_SecureRandom_Handler")]
		public unsafe virtual bool AuthenticatePublicKey (string p0, global::Java.Security.KeyPair p1, global::Java.Security.SecureRandom p2)
		{
			const string __id = "authenticatePublicKey.(Ljava/lang/String;Ljava/security/KeyPair;Ljava/security/SecureRandom;)Z";

			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue (native_p0);
				// The key pair and the random source are passed as their existing Java handles, so
				// only the string needs a local reference to free.
				__args [1] = new JniArgumentValue ((p1 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p1).Handle);
				__args [2] = new JniArgumentValue ((p2 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p2).Handle);
				return _members.InstanceMethods.InvokeVirtualBooleanMethod ("authenticatePublicKey.(Ljava/lang/String;Ljava/security/KeyPair;Ljava/security/SecureRandom;)Z", this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		private static Delegate GetAuthenticatePublicKey_Ljava_lang_String_Ljava_security_KeyPair_Ljava_security_SecureRandom_Handler ()
		{
			if (cb_authenticatePublicKey_Ljava_lang_String_Ljava_security_KeyPair_Ljava_security_SecureRandom_ == null)
				cb_authenticatePublicKey_Ljava_lang_String_Ljava_security_KeyPair_Ljava_security_SecureRandom_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr, IntPtr, bool>) n_AuthenticatePublicKey_Ljava_lang_String_Ljava_security_KeyPair_Ljava_security_SecureRandom_);
			return cb_authenticatePublicKey_Ljava_lang_String_Ljava_security_KeyPair_Ljava_security_SecureRandom_;
		}

		static bool n_AuthenticatePublicKey_Ljava_lang_String_Ljava_security_KeyPair_Ljava_security_SecureRandom_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1, IntPtr native_p2)
		{
			global::Com.Trilead.Ssh2.Auth.AuthenticationManager __this = global::Java.Lang.Object.GetObject<global::Com.Trilead.Ssh2.Auth.AuthenticationManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			// Wrappers for the key pair and the random source are looked up without taking over
			// the caller's references.
			global::Java.Security.KeyPair p1 = global::Java.Lang.Object.GetObject<global::Java.Security.KeyPair> (native_p1, JniHandleOwnership.DoNotTransfer);
			global::Java.Security.SecureRandom p2 = global::Java.Lang.Object.GetObject<global::Java.Security.SecureRandom> (native_p2, JniHandleOwnership.DoNotTransfer);
			bool __ret = __this.AuthenticatePublicKey (p0, p1, p2);
			return __ret;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.trilead.ssh2.auth']/class[@name='AuthenticationManager']/method[@name='getRemainingMethods' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("getRemainingMethods", "(Ljava/lang/String;)[Ljava/lang/String;", "GetGetRemainingMethods_Ljava_lang_String_Handler")]
		public virtual unsafe string[] GetRemainingMethods (string p0)
		{
			const string __id = "getRemainingMethods.(Ljava/lang/String;)[Ljava/lang/String;";

			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_p0);
				// The Java string array comes back as a local reference. GetArray with
				// TransferLocalRef converts it to a new string[] and takes over releasing that
				// reference.
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
				return (string[]) JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (string));
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		/// <summary>
		/// The delegate returns IntPtr because the result goes back to Java as a JNI array
		/// reference and not as a managed array.
		/// </summary>
		private static Delegate GetGetRemainingMethods_Ljava_lang_String_Handler ()
		{
			if (cb_getRemainingMethods_Ljava_lang_String_ == null)
				cb_getRemainingMethods_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_GetRemainingMethods_Ljava_lang_String_);
			return cb_getRemainingMethods_Ljava_lang_String_;
		}

		static IntPtr n_GetRemainingMethods_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Trilead.Ssh2.Auth.AuthenticationManager __this = global::Java.Lang.Object.GetObject<global::Com.Trilead.Ssh2.Auth.AuthenticationManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			// The managed result becomes a new Java array whose local reference is returned to the
			// Java caller.
			return JNIEnv.NewArray (__this.GetRemainingMethods (p0));
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.trilead.ssh2.auth']/class[@name='AuthenticationManager']/method[@name='handleMessage' and count(parameter)=2 and parameter[1][@type='byte[]'] and parameter[2][@type='int']]"
		[Register ("handleMessage", "([BI)V", "GetHandleMessage_arrayBIHandler")]
		public virtual unsafe void HandleMessage (byte[] p0, int p1)
		{
			const string __id = "handleMessage.([BI)V";

			// p0 is passed as a Java byte array and p1 as a plain int, so only the array needs a
			// local reference.
			IntPtr native_p0 = JNIEnv.NewArray (p0);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_p0);
				__args [1] = new JniArgumentValue (p1);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				// Changes the Java handler makes to the message bytes are copied back into p0
				// before the reference is freed.
				if (p0 != null) {
					JNIEnv.CopyArray (native_p0, p0);
					JNIEnv.DeleteLocalRef (native_p0);
				}
			}
		}

		/// <summary>
		/// The delegate is an Action because the Java method returns void, and the int parameter is
		/// passed through unchanged.
		/// </summary>
		private static Delegate GetHandleMessage_arrayBIHandler ()
		{
			if (cb_handleMessage_arrayBI == null)
				cb_handleMessage_arrayBI = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, int>) n_HandleMessage_arrayBI);
			return cb_handleMessage_arrayBI;
		}

		static void n_HandleMessage_arrayBI (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, int p1)
		{
			global::Com.Trilead.Ssh2.Auth.AuthenticationManager __this = global::Java.Lang.Object.GetObject<global::Com.Trilead.Ssh2.Auth.AuthenticationManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The message bytes arrive as a managed copy and are written back after the override
			// runs, so the Java caller sees any changes to them.
			byte[] p0 = (byte[]) JNIEnv.GetArray (native_p0, JniHandleOwnership.DoNotTransfer, typeof (byte));
			__this.HandleMessage (p0, p1);
			if (p0 != null)
				JNIEnv.CopyArray (p0, native_p0);
		}

		#pragma warning restore 1591
	}
}
