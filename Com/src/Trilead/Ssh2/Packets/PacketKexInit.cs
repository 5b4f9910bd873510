/*
 * Wraps the Java class com/trilead/ssh2/packets/PacketKexInit for managed code. An instance is
 * created either from a CryptoWishList or from a byte array with two ints. It is then read through
 * a boolean property, a KexParameters property, an int property and twelve getters, two returning
 * byte[] and ten returning string[]. Each read is a JNI call resolved through the shared _members
 * table, with the result converted to the managed type. Every member also has a static n_ callback
 * and a handler that caches its delegate, which Java uses to reach overrides in managed
 * subclasses.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Trilead.Ssh2.Packets {
	/// <summary>
	/// DoNotGenerateAcw is set because the Java class already exists, so no Android callable
	/// wrapper is produced for this type.
	/// </summary>
	[global::Android.Runtime.Register ("com/trilead/ssh2/packets/PacketKexInit", DoNotGenerateAcw=true)]
	public class PacketKexInit : global::Java.Lang.Object {
		/// <summary>
		/// Shared by all instances; it resolves the Java class and the method IDs the constructors
		/// and getters use.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/trilead/ssh2/packets/PacketKexInit", typeof (PacketKexInit));

		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// Handle of the Java class, taken from the peer member table rather than looked up again.
		/// </summary>
		internal static IntPtr class_ref {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		/// <summary>
		/// ThresholdType and ThresholdClass report this type's managed type and Java class, so the
		/// base class can tell a direct instance from a managed subclass.
		/// </summary>
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		/// <summary>
		/// Wraps an existing Java reference; transfer decides whether this object takes over that
		/// reference or leaves it with the caller.
		/// </summary>
		protected PacketKexInit (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		/// <summary>
		/// Fifteen cached delegates, one per Java-visible member; each stays null until its handler
		/// method is first asked for it.
		/// </summary>
		static Delegate cb_isFirst_kex_packet_follows;
		static Delegate cb_getKexParameters;
		static Delegate cb_getReserved_field1;
		static Delegate cb_getCompression_algorithms_client_to_server;
		static Delegate cb_getCompression_algorithms_server_to_client;
		static Delegate cb_getCookie;
		static Delegate cb_getEncryption_algorithms_client_to_server;
		static Delegate cb_getEncryption_algorithms_server_to_client;
		static Delegate cb_getKex_algorithms;
		static Delegate cb_getLanguages_client_to_server;
		static Delegate cb_getLanguages_server_to_client;
		static Delegate cb_getMac_algorithms_client_to_server;
		static Delegate cb_getMac_algorithms_server_to_client;
		static Delegate cb_getPayload;
		static Delegate cb_getServer_host_key_algorithms;
		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.trilead.ssh2.packets']/class[@name='PacketKexInit']/constructor[@name='PacketKexInit' and count(parameter)=1 and parameter[1][@type='com.trilead.ssh2.crypto.CryptoWishList']]"
		[Register (".ctor", "(Lcom/trilead/ssh2/crypto/CryptoWishList;)V", "")]
		public unsafe PacketKexInit (global::Com.Trilead.Ssh2.Crypto.CryptoWishList p0) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// Skips creation when a Java peer is already attached, so one managed object never
			// gets two Java instances.
			if (Handle != IntPtr.Zero)
				return;

			// One argument slot on the stack, valid only for the duration of this constructor.
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			// A null wish list is passed to Java as a null reference rather than rejected here.
			__args [0] = new JniArgumentValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
			// Start creates the Java object for the runtime type and SetHandle adopts its local
			// reference before Finish completes construction. This order lets callbacks during
			// Java construction find this peer.
			var __r = _members.InstanceMethods.StartCreateInstance ("(Lcom/trilead/ssh2/crypto/CryptoWishList;)V", GetType (), __args);
			SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
			_members.InstanceMethods.FinishCreateInstance ("(Lcom/trilead/ssh2/crypto/CryptoWishList;)V", this, __args);
		}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.trilead.ssh2.packets']/class[@name='PacketKexInit']/constructor[@name='PacketKexInit' and count(parameter)=3 and parameter[1][@type='byte[]'] and parameter[2][@type='int'] and parameter[3][@type='int']]"
		[Register (".ctor", "([BII)V", "")]
		public unsafe PacketKexInit (byte[] p0, int p1, int p2) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// Same guard as the wish-list constructor.
			if (Handle != IntPtr.Zero)
				return;

			// Copies p0 into a new Java array; p1 and p2 cross unchanged as Java ints.
			global::System.IntPtr native_p0 = JNIEnv.NewArray (p0);
			try {

				// Three slots matching the ([BII)V signature: the array reference, then the two
				// ints in order.
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue (native_p0);
				__args [1] = new JniArgumentValue (p1);
				__args [2] = new JniArgumentValue (p2);
				var __r = _members.InstanceMethods.StartCreateInstance ("([BII)V", GetType (), __args);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("([BII)V", this, __args);
			} finally {
				// Runs even when construction throws. It copies the Java array back into p0 so
				// Java-side changes reach the caller, then deletes the local reference so it does
				// not pile up. Both steps are skipped for a null p0.
				if (p0 != null) {
					JNIEnv.CopyArray (native_p0, p0);
					JNIEnv.DeleteLocalRef (native_p0);
				}
			}
		}


		/// <summary>
		/// Called from Java when isFirst_kex_packet_follows reaches a managed override;
		/// DoNotTransfer leaves the caller's reference alone while finding the managed peer.
		/// </summary>
		static bool n_IsFirst_kex_packet_follows (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Trilead.Ssh2.Packets.PacketKexInit __this = global::Java.Lang.Object.GetObject<global::Com.Trilead.Ssh2.Packets.PacketKexInit> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.IsFirst_kex_packet_follows;
		}

		static Delegate GetIsFirst_kex_packet_followsHandler ()
		{
			// On the first call this wraps n_IsFirst_kex_packet_follows in a JNI-callable
			// delegate, and later calls return the same one.
			if (cb_isFirst_kex_packet_follows == null)
				cb_isFirst_kex_packet_follows = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_IsFirst_kex_packet_follows);
			return cb_isFirst_kex_packet_follows;
		}

		/// <summary>
		/// Each read calls the Java method again; ()Z is a method with no arguments that returns a
		/// Java boolean.
		/// </summary>
		public virtual unsafe bool IsFirst_kex_packet_follows {
			[Register ("isFirst_kex_packet_follows", "()Z", "GetIsFirst_kex_packet_followsHandler")]
			get { return _members.InstanceMethods.InvokeVirtualBooleanMethod ("isFirst_kex_packet_follows.()Z", this, null); }
		}


		static IntPtr n_GetKexParameters (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Trilead.Ssh2.Packets.PacketKexInit __this = global::Java.Lang.Object.GetObject<global::Com.Trilead.Ssh2.Packets.PacketKexInit> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Returns the managed KexParameters as a new local JNI reference for the Java caller.
			return JNIEnv.ToLocalJniHandle (__this.KexParameters);
		}

		static Delegate GetGetKexParametersHandler ()
		{
			if (cb_getKexParameters == null)
				cb_getKexParameters = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetKexParameters);
			return cb_getKexParameters;
		}

		/// <summary>
		/// The Java result is wrapped in its managed peer, and TransferLocalRef hands the local
		/// reference to that peer. Callers therefore get a KexParameters object, not a raw handle.
		/// </summary>
		public virtual unsafe global::Com.Trilead.Ssh2.Transport.KexParameters KexParameters {
			[Register ("getKexParameters", "()Lcom/trilead/ssh2/transport/KexParameters;", "GetGetKexParametersHandler")]
			get { return global::Java.Lang.Object.GetObject<global::Com.Trilead.Ssh2.Transport.KexParameters> (_members.InstanceMethods.InvokeVirtualObjectMethod ("getKexParameters.()Lcom/trilead/ssh2/transport/KexParameters;", this, null).Handle, JniHandleOwnership.TransferLocalRef); }
		}

		static int n_GetReserved_field1 (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Trilead.Ssh2.Packets.PacketKexInit __this = global::Java.Lang.Object.GetObject<global::Com.Trilead.Ssh2.Packets.PacketKexInit> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// An int crosses JNI as a plain value, so unlike the array getters no conversion or
			// reference cleanup is needed.
			return __this.Reserved_field1;
		}

		static Delegate GetGetReserved_field1Handler ()
		{
			if (cb_getReserved_field1 == null)
				cb_getReserved_field1 = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_GetReserved_field1);
			return cb_getReserved_field1;
		}

		public virtual unsafe int Reserved_field1 {
			[Register ("getReserved_field1", "()I", "GetGetReserved_field1Handler")]
			get { return _members.InstanceMethods.InvokeVirtualInt32Method ("getReserved_field1.()I", this, null); }
		}


		static IntPtr n_GetCompression_algorithms_client_to_server (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Trilead.Ssh2.Packets.PacketKexInit __this = global::Java.Lang.Object.GetObject<global::Com.Trilead.Ssh2.Packets.PacketKexInit> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Converts the managed string[] into a new Java String array for the Java caller.
			return JNIEnv.NewArray (__this.GetCompression_algorithms_client_to_server ());
		}

		static Delegate GetGetCompression_algorithms_client_to_serverHandler ()
		{
			if (cb_getCompression_algorithms_client_to_server == null)
				cb_getCompression_algorithms_client_to_server = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetCompression_algorithms_client_to_server);
			return cb_getCompression_algorithms_client_to_server;
		}

		/// <summary>
		/// ()[Ljava/lang/String; is a method with no arguments that returns a Java String array.
		/// </summary>
		[Register ("getCompression_algorithms_client_to_server", "()[Ljava/lang/String;", "GetGetCompression_algorithms_client_to_serverHandler")]
		public virtual unsafe string[] GetCompression_algorithms_client_to_server ()
		{
			global::System.IntPtr fromObject = _members.InstanceMethods.InvokeVirtualObjectMethod ("getCompression_algorithms_client_to_server.()[Ljava/lang/String;", this, null).Handle;
			// GetArray with typeof(string) builds a managed string[] from the Java array and,
			// through TransferLocalRef, releases that array's local reference.
			return (string[]) global::Android.Runtime.JNIEnv.GetArray (fromObject, JniHandleOwnership.TransferLocalRef, typeof (string));
		}

		static IntPtr n_GetCompression_algorithms_server_to_client (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Trilead.Ssh2.Packets.PacketKexInit __this = global::Java.Lang.Object.GetObject<global::Com.Trilead.Ssh2.Packets.PacketKexInit> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.NewArray (__this.GetCompression_algorithms_server_to_client ());
		}

		static Delegate GetGetCompression_algorithms_server_to_clientHandler ()
		{
			if (cb_getCompression_algorithms_server_to_client == null)
				cb_getCompression_algorithms_server_to_client = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetCompression_algorithms_server_to_client);
			return cb_getCompression_algorithms_server_to_client;
		}

		/// <summary>
		/// Same steps as the client-to-server variant, but it calls
		/// getCompression_algorithms_server_to_client.
		/// </summary>
		[Register ("getCompression_algorithms_server_to_client", "()[Ljava/lang/String;", "GetGetCompression_algorithms_server_to_clientHandler")]
		public virtual unsafe string[] GetCompression_algorithms_server_to_client ()
		{
			global::System.IntPtr fromObject = _members.InstanceMethods.InvokeVirtualObjectMethod ("getCompression_algorithms_server_to_client.()[Ljava/lang/String;", this, null).Handle;
			return (string[]) global::Android.Runtime.JNIEnv.GetArray (fromObject, JniHandleOwnership.TransferLocalRef, typeof (string));
		}

		static IntPtr n_GetCookie (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Trilead.Ssh2.Packets.PacketKexInit __this = global::Java.Lang.Object.GetObject<global::Com.Trilead.Ssh2.Packets.PacketKexInit> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.NewArray (__this.GetCookie ());
		}

		static Delegate GetGetCookieHandler ()
		{
			if (cb_getCookie == null)
				cb_getCookie = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetCookie);
			return cb_getCookie;
		}

		/// <summary>
		/// One of the two byte-array getters in this type; it uses ()[B and converts with
		/// typeof(byte).
		/// </summary>
		[Register ("getCookie", "()[B", "GetGetCookieHandler")]
		public virtual unsafe byte[] GetCookie ()
		{
			global::System.IntPtr fromObject = _members.InstanceMethods.InvokeVirtualObjectMethod ("getCookie.()[B", this, null).Handle;
			return (byte[]) global::Android.Runtime.JNIEnv.GetArray (fromObject, JniHandleOwnership.TransferLocalRef, typeof (byte));
		}

		static IntPtr n_GetEncryption_algorithms_client_to_server (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Trilead.Ssh2.Packets.PacketKexInit __this = global::Java.Lang.Object.GetObject<global::Com.Trilead.Ssh2.Packets.PacketKexInit> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.NewArray (__this.GetEncryption_algorithms_client_to_server ());
		}

		static Delegate GetGetEncryption_algorithms_client_to_serverHandler ()
		{
			// The Register attribute on the method below names this handler. The runtime calls it
			// to get the delegate it binds to the Java method.
			if (cb_getEncryption_algorithms_client_to_server == null)
				cb_getEncryption_algorithms_client_to_server = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetEncryption_algorithms_client_to_server);
			return cb_getEncryption_algorithms_client_to_server;
		}

		[Register ("getEncryption_algorithms_client_to_server", "()[Ljava/lang/String;", "GetGetEncryption_algorithms_client_to_serverHandler")]
		public virtual unsafe string[] GetEncryption_algorithms_client_to_server ()
		{
			global::System.IntPtr fromObject = _members.InstanceMethods.InvokeVirtualObjectMethod ("getEncryption_algorithms_client_to_server.()[Ljava/lang/String;", this, null).Handle;
			return (string[]) global::Android.Runtime.JNIEnv.GetArray (fromObject, JniHandleOwnership.TransferLocalRef, typeof (string));
		}

		static IntPtr n_GetEncryption_algorithms_server_to_client (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Trilead.Ssh2.Packets.PacketKexInit __this = global::Java.Lang.Object.GetObject<global::Com.Trilead.Ssh2.Packets.PacketKexInit> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.NewArray (__this.GetEncryption_algorithms_server_to_client ());
		}

		static Delegate GetGetEncryption_algorithms_server_to_clientHandler ()
		{
			if (cb_getEncryption_algorithms_server_to_client == null)
				cb_getEncryption_algorithms_server_to_client = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetEncryption_algorithms_server_to_client);
			return cb_getEncryption_algorithms_server_to_client;
		}

		/// <summary>
		/// Server-to-client encryption list, read through the same invoke-then-convert path as its
		/// client-to-server pair.
		/// </summary>
		[Register ("getEncryption_algorithms_server_to_client", "()[Ljava/lang/String;", "GetGetEncryption_algorithms_server_to_clientHandler")]
		public virtual unsafe string[] GetEncryption_algorithms_server_to_client ()
		{
			global::System.IntPtr fromObject = _members.InstanceMethods.InvokeVirtualObjectMethod ("getEncryption_algorithms_server_to_client.()[Ljava/lang/String;", this, null).Handle;
			return (string[]) global::Android.Runtime.JNIEnv.GetArray (fromObject, JniHandleOwnership.TransferLocalRef, typeof (string));
		}

		static IntPtr n_GetKex_algorithms (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Trilead.Ssh2.Packets.PacketKexInit __this = global::Java.Lang.Object.GetObject<global::Com.Trilead.Ssh2.Packets.PacketKexInit> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.NewArray (__this.GetKex_algorithms ());
		}

		static Delegate GetGetKex_algorithmsHandler ()
		{
			if (cb_getKex_algorithms == null)
				cb_getKex_algorithms = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetKex_algorithms);
			return cb_getKex_algorithms;
		}

		/// <summary>
		/// Converted with the same String-array steps as the other algorithm lists.
		/// </summary>
		[Register ("getKex_algorithms", "()[Ljava/lang/String;", "GetGetKex_algorithmsHandler")]
		public virtual unsafe string[] GetKex_algorithms ()
		{
			global::System.IntPtr fromObject = _members.InstanceMethods.InvokeVirtualObjectMethod ("getKex_algorithms.()[Ljava/lang/String;", this, null).Handle;
			return (string[]) global::Android.Runtime.JNIEnv.GetArray (fromObject, JniHandleOwnership.TransferLocalRef, typeof (string));
		}

		static IntPtr n_GetLanguages_client_to_server (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Trilead.Ssh2.Packets.PacketKexInit __this = global::Java.Lang.Object.GetObject<global::Com.Trilead.Ssh2.Packets.PacketKexInit> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.NewArray (__this.GetLanguages_client_to_server ());
		}

		static Delegate GetGetLanguages_client_to_serverHandler ()
		{
			if (cb_getLanguages_client_to_server == null)
				cb_getLanguages_client_to_server = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetLanguages_client_to_server);
			return cb_getLanguages_client_to_server;
		}

		/// <summary>
		/// The language lists follow the same string[] path, client-to-server first.
		/// </summary>
		[Register ("getLanguages_client_to_server", "()[Ljava/lang/String;", "GetGetLanguages_client_to_serverHandler")]
		public virtual unsafe string[] GetLanguages_client_to_server ()
		{
			global::System.IntPtr fromObject = _members.InstanceMethods.InvokeVirtualObjectMethod ("getLanguages_client_to_server.()[Ljava/lang/String;", this, null).Handle;
			return (string[]) global::Android.Runtime.JNIEnv.GetArray (fromObject, JniHandleOwnership.TransferLocalRef, typeof (string));
		}

		static IntPtr n_GetLanguages_server_to_client (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Trilead.Ssh2.Packets.PacketKexInit __this = global::Java.Lang.Object.GetObject<global::Com.Trilead.Ssh2.Packets.PacketKexInit> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.NewArray (__this.GetLanguages_server_to_client ());
		}

		static Delegate GetGetLanguages_server_to_clientHandler ()
		{
			if (cb_getLanguages_server_to_client == null)
				cb_getLanguages_server_to_client = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetLanguages_server_to_client);
			return cb_getLanguages_server_to_client;
		}

		[Register ("getLanguages_server_to_client", "()[Ljava/lang/String;", "GetGetLanguages_server_to_clientHandler")]
		public virtual unsafe string[] GetLanguages_server_to_client ()
		{
			global::System.IntPtr fromObject = _members.InstanceMethods.InvokeVirtualObjectMethod ("getLanguages_server_to_client.()[Ljava/lang/String;", this, null).Handle;
			return (string[]) global::Android.Runtime.JNIEnv.GetArray (fromObject, JniHandleOwnership.TransferLocalRef, typeof (string));
		}

		static IntPtr n_GetMac_algorithms_client_to_server (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Trilead.Ssh2.Packets.PacketKexInit __this = global::Java.Lang.Object.GetObject<global::Com.Trilead.Ssh2.Packets.PacketKexInit> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.NewArray (__this.GetMac_algorithms_client_to_server ());
		}

		static Delegate GetGetMac_algorithms_client_to_serverHandler ()
		{
			if (cb_getMac_algorithms_client_to_server == null)
				cb_getMac_algorithms_client_to_server = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetMac_algorithms_client_to_server);
			return cb_getMac_algorithms_client_to_server;
		}

		/// <summary>
		/// MAC algorithm list, client-to-server direction, resolved through _members by name plus
		/// signature.
		/// </summary>
		[Register ("getMac_algorithms_client_to_server", "()[Ljava/lang/String;", "GetGetMac_algorithms_client_to_serverHandler")]
		public virtual unsafe string[] GetMac_algorithms_client_to_server ()
		{
			global::System.IntPtr fromObject = _members.InstanceMethods.InvokeVirtualObjectMethod ("getMac_algorithms_client_to_server.()[Ljava/lang/String;", this, null).Handle;
			return (string[]) global::Android.Runtime.JNIEnv.GetArray (fromObject, JniHandleOwnership.TransferLocalRef, typeof (string));
		}

		static IntPtr n_GetMac_algorithms_server_to_client (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Trilead.Ssh2.Packets.PacketKexInit __this = global::Java.Lang.Object.GetObject<global::Com.Trilead.Ssh2.Packets.PacketKexInit> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.NewArray (__this.GetMac_algorithms_server_to_client ());
		}

		static Delegate GetGetMac_algorithms_server_to_clientHandler ()
		{
			if (cb_getMac_algorithms_server_to_client == null)
				cb_getMac_algorithms_server_to_client = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetMac_algorithms_server_to_client);
			return cb_getMac_algorithms_server_to_client;
		}

		[Register ("getMac_algorithms_server_to_client", "()[Ljava/lang/String;", "GetGetMac_algorithms_server_to_clientHandler")]
		public virtual unsafe string[] GetMac_algorithms_server_to_client ()
		{
			global::System.IntPtr fromObject = _members.InstanceMethods.InvokeVirtualObjectMethod ("getMac_algorithms_server_to_client.()[Ljava/lang/String;", this, null).Handle;
			return (string[]) global::Android.Runtime.JNIEnv.GetArray (fromObject, JniHandleOwnership.TransferLocalRef, typeof (string));
		}

		static IntPtr n_GetPayload (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Trilead.Ssh2.Packets.PacketKexInit __this = global::Java.Lang.Object.GetObject<global::Com.Trilead.Ssh2.Packets.PacketKexInit> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Turns the managed byte[] into a new Java byte array whose reference goes back to
			// Java as the return value.
			return JNIEnv.NewArray (__this.GetPayload ());
		}

		static Delegate GetGetPayloadHandler ()
		{
			if (cb_getPayload == null)
				cb_getPayload = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetPayload);
			return cb_getPayload;
		}

		/// <summary>
		/// Second byte-array getter; each call builds a new managed array from the Java result.
		/// </summary>
		[Register ("getPayload", "()[B", "GetGetPayloadHandler")]
		public virtual unsafe byte[] GetPayload ()
		{
			global::System.IntPtr fromObject = _members.InstanceMethods.InvokeVirtualObjectMethod ("getPayload.()[B", this, null).Handle;
			return (byte[]) global::Android.Runtime.JNIEnv.GetArray (fromObject, JniHandleOwnership.TransferLocalRef, typeof (byte));
		}

		static IntPtr n_GetServer_host_key_algorithms (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Trilead.Ssh2.Packets.PacketKexInit __this = global::Java.Lang.Object.GetObject<global::Com.Trilead.Ssh2.Packets.PacketKexInit> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.NewArray (__this.GetServer_host_key_algorithms ());
		}

		static Delegate GetGetServer_host_key_algorithmsHandler ()
		{
			if (cb_getServer_host_key_algorithms == null)
				cb_getServer_host_key_algorithms = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetServer_host_key_algorithms);
			return cb_getServer_host_key_algorithms;
		}

		/// <summary>
		/// Last string[] getter, following the same invoke-then-convert steps as the others.
		/// </summary>
		[Register ("getServer_host_key_algorithms", "()[Ljava/lang/String;", "GetGetServer_host_key_algorithmsHandler")]
		public virtual unsafe string[] GetServer_host_key_algorithms ()
		{
			global::System.IntPtr fromObject = _members.InstanceMethods.InvokeVirtualObjectMethod ("getServer_host_key_algorithms.()[Ljava/lang/String;", this, null).Handle;
			return (string[]) global::Android.Runtime.JNIEnv.GetArray (fromObject, JniHandleOwnership.TransferLocalRef, typeof (string));
		}

	}
}
