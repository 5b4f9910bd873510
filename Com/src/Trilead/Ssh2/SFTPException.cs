/*
 * Exposes a Java SSH library's SFTP exception to C# as a managed exception type, with four getters
 * for the server's error details. Each getter calls the Java method through the shared `_members`
 * table, using an id made of the Java method name and its JNI signature. In the other direction,
 * each `n_` callback runs when Java calls one of these methods on a managed object. The callback
 * finds the managed wrapper and reads the matching property, so a C# override can answer. Each
 * `Get...Handler` method builds its callback delegate on first use and caches it in the `cb_`
 * field beside it.
 */
using System;
using System.Text;

using Android.Runtime;

namespace Com.Trilead.Ssh2 {
	// Metadata.xml XPath class reference: path="/api/package[@name='com.trilead.ssh2']/class[@name='SFTPException']"
	[global::Android.Runtime.Register ("com/trilead/ssh2/SFTPException", DoNotGenerateAcw=true)]
	public class SFTPException : global::Java.IO.IOException {
		/// <summary>
		/// One lookup table for the Java class, shared by every instance; it resolves and caches
		/// method ids keyed by the `__id` strings below.
		/// </summary>
		static readonly global::Java.Interop.JniPeerMembers _members = new XAPeerMembers ("com/trilead/ssh2/SFTPException", typeof (SFTPException));

		/// <summary>
		/// Raw JNI handle of the Java class, taken from the shared table rather than looked up per
		/// call.
		/// </summary>
		internal static IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// Together with `ThresholdType`, tells the base wrapper which Java class and managed type
		/// this binding stands for, so calls can be routed to this class's own methods.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Wraps an existing Java object; `transfer` says whether this wrapper takes over the given
		/// reference or leaves it with the caller.
		/// </summary>
		protected SFTPException (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		static Delegate cb_getServerErrorCode;
#pragma warning disable 0169
		/// <summary>
		/// The null check means the delegate is created once and reused on later requests for this
		/// handler.
		/// </summary>
		static Delegate GetGetServerErrorCodeHandler ()
		{
			if (cb_getServerErrorCode == null)
				cb_getServerErrorCode = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_GetServerErrorCode);
			return cb_getServerErrorCode;
		}

		/// <summary>
		/// `DoNotTransfer` looks up the managed wrapper without taking ownership of Java's
		/// reference to the object; going through the virtual property lets a subclass override
		/// decide the result.
		/// </summary>
		static int n_GetServerErrorCode (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Trilead.Ssh2.SFTPException __this = global::Java.Lang.Object.GetObject<global::Com.Trilead.Ssh2.SFTPException> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.ServerErrorCode;
		}
#pragma warning restore 0169

		public virtual unsafe int ServerErrorCode {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.trilead.ssh2']/class[@name='SFTPException']/method[@name='getServerErrorCode' and count(parameter)=0]"
			[Register ("getServerErrorCode", "()I", "GetGetServerErrorCodeHandler")]
			get {
				// `()I` is the JNI signature for a method taking no arguments and returning an
				// int; the name and signature together pick the exact overload.
				const string __id = "getServerErrorCode.()I";
				
				// Virtual dispatch, so an override defined on the Java side of a subclass is the
				// one that runs.
				var __rm = _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
				return __rm;
			}
		}

		static Delegate cb_getServerErrorCodeSymbol;
#pragma warning disable 0169
		static Delegate GetGetServerErrorCodeSymbolHandler ()
		{
			if (cb_getServerErrorCodeSymbol == null)
				cb_getServerErrorCodeSymbol = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetServerErrorCodeSymbol);
			return cb_getServerErrorCodeSymbol;
		}

		static IntPtr n_GetServerErrorCodeSymbol (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Trilead.Ssh2.SFTPException __this = global::Java.Lang.Object.GetObject<global::Com.Trilead.Ssh2.SFTPException> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The managed string is turned into a new Java string, and that local reference is
			// what goes back to the Java caller.
			return JNIEnv.NewString (__this.ServerErrorCodeSymbol);
		}
#pragma warning restore 0169

		public virtual unsafe string ServerErrorCodeSymbol {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.trilead.ssh2']/class[@name='SFTPException']/method[@name='getServerErrorCodeSymbol' and count(parameter)=0]"
			[Register ("getServerErrorCodeSymbol", "()Ljava/lang/String;", "GetGetServerErrorCodeSymbolHandler")]
			get {
				const string __id = "getServerErrorCodeSymbol.()Ljava/lang/String;";
				
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				// `TransferLocalRef` lets `GetString` convert the returned Java string and then
				// release its local reference, so no reference builds up per call.
				return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		static Delegate cb_getServerErrorCodeVerbose;
#pragma warning disable 0169
		static Delegate GetGetServerErrorCodeVerboseHandler ()
		{
			if (cb_getServerErrorCodeVerbose == null)
				cb_getServerErrorCodeVerbose = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetServerErrorCodeVerbose);
			return cb_getServerErrorCodeVerbose;
		}

		static IntPtr n_GetServerErrorCodeVerbose (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Trilead.Ssh2.SFTPException __this = global::Java.Lang.Object.GetObject<global::Com.Trilead.Ssh2.SFTPException> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Same pattern as the symbol callback: read the managed property, then hand Java a new
			// Java string.
			return JNIEnv.NewString (__this.ServerErrorCodeVerbose);
		}
#pragma warning restore 0169

		public virtual unsafe string ServerErrorCodeVerbose {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.trilead.ssh2']/class[@name='SFTPException']/method[@name='getServerErrorCodeVerbose' and count(parameter)=0]"
			[Register ("getServerErrorCodeVerbose", "()Ljava/lang/String;", "GetGetServerErrorCodeVerboseHandler")]
			get {
				const string __id = "getServerErrorCodeVerbose.()Ljava/lang/String;";
				
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				// Converts the Java string and releases its local reference, as in
				// `ServerErrorCodeSymbol`.
				return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		static Delegate cb_getServerErrorMessage;
#pragma warning disable 0169
		static Delegate GetGetServerErrorMessageHandler ()
		{
			if (cb_getServerErrorMessage == null)
				cb_getServerErrorMessage = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetServerErrorMessage);
			return cb_getServerErrorMessage;
		}

		static IntPtr n_GetServerErrorMessage (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Trilead.Ssh2.SFTPException __this = global::Java.Lang.Object.GetObject<global::Com.Trilead.Ssh2.SFTPException> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Returns the managed property's value to Java as a newly created Java string.
			return JNIEnv.NewString (__this.ServerErrorMessage);
		}
#pragma warning restore 0169

		public virtual unsafe string ServerErrorMessage {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.trilead.ssh2']/class[@name='SFTPException']/method[@name='getServerErrorMessage' and count(parameter)=0]"
			[Register ("getServerErrorMessage", "()Ljava/lang/String;", "GetGetServerErrorMessageHandler")]
			get {
				const string __id = "getServerErrorMessage.()Ljava/lang/String;";
				
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				// The last getter follows the same pattern: a virtual object call, then conversion
				// that consumes the local reference.
				return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

	}
}
