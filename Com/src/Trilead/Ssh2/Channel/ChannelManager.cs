/*
 * Lets managed code drive a Java SSH channel-manager object, and lets managed subclasses override
 * its methods. Each public method packs its arguments into a stack array of JNI values, looks up
 * the Java method by name and signature through the shared _members table, and invokes it on the
 * wrapped Java instance. Strings and byte arrays become local Java references that are released in
 * a finally block, and arrays are copied back so Java-side writes reach the caller's buffer. For
 * calls from Java into managed code, each method has a static n_ entry point and a lazily cached
 * delegate, both named by the Register attribute, so a Java call on a managed subclass reaches the
 * managed override. An instance needs a Java peer before any method is called: the public
 * constructor creates one, and the protected constructor adopts an existing reference.
 */
using System;
using System.Text;

using System.Net.Sockets;

using Android.Runtime;
using Java.Interop;
using Com.Trilead.Ssh2.Packets;
using Com.Trilead.Ssh2.Crypto;
using Java.IO;
using Java.Lang;
using Java.Net;
using Java.Util;
using Com.Trilead.Ssh2;
using Com.Trilead.Ssh2.Channel;
using Com.Trilead.Ssh2.Verifier;
using Com.Trilead.Ssh2.Log;

namespace Com.Trilead.Ssh2.Channel
{
	/// <summary>
	/// Binds this type to the Java class named in the first argument. DoNotGenerateAcw=true means
	/// no Java wrapper class is emitted for this type, because the Java class already exists in the
	/// referenced library. Implementing IMessageHandler lets an instance be passed wherever
	/// transport code expects that interface, with HandleMessage as the entry point.
	/// </summary>
	[Register ("com/trilead/ssh2/channel/ChannelManager", DoNotGenerateAcw=true)]
	public class ChannelManager : global::Java.Lang.Object, global::Com.Trilead.Ssh2.Transport.IMessageHandler
	{
		/// <summary>
		/// Per-type table shared by every method below. Each __id string is resolved here into a
		/// Java method ID, which is then reused. Renaming a Java method means changing both its
		/// Register attribute and the matching __id constant.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/trilead/ssh2/channel/ChannelManager", typeof (ChannelManager));

		/// <summary>
		/// Raw jclass handle for the Java class, read from the shared table. Reading it creates no
		/// new reference, so callers must not delete it.
		/// </summary>
		internal static IntPtr class_ref {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		/// <summary>
		/// Returns the per-type table so that the base object machinery uses this class's member
		/// lookups when it invokes or registers methods for an instance.
		/// </summary>
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// Lets the runtime tell whether an instance is exactly this bound type or a managed
		/// subclass of it, which decides how calls on Java methods are dispatched.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		/// <summary>
		/// Returns the managed type recorded in the member table. A subclass therefore inherits
		/// this value rather than reporting its own type.
		/// </summary>
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Adopts a Java object that already exists, for example a ChannelManager reference handed
		/// back from Java. transfer tells the base class whether it now owns javaReference and must
		/// release it, or must leave it to the caller.
		/// </summary>
		protected ChannelManager (IntPtr javaReference, JniHandleOwnership transfer)
			: base (javaReference, transfer)
		{
		}

		/// <summary>
		/// Creates a new Java ChannelManager for the given TransportManager. A null p0 reaches the
		/// Java constructor as a null argument.
		/// </summary>
		[Register(".ctor", "(Lcom/trilead/ssh2/transport/TransportManager;)V", "")]
		public unsafe ChannelManager (global::Com.Trilead.Ssh2.Transport.TransportManager p0)
			: base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A subclass instance created from the Java side already has its handle set before
			// this body runs. Creating another Java object here would replace that handle, so the
			// constructor returns early.
			if (Handle != IntPtr.Zero)
				return;

			try {
				// One slot, matching the single TransportManager parameter in the constructor
				// signature. The stack memory is released automatically when the constructor
				// returns.
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// Passes the existing handle of p0 without creating or deleting a reference. null
				// maps to IntPtr.Zero.
				__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				// StartCreateInstance allocates the Java object and is given the runtime type, so
				// a managed subclass gets an instance of its own Java class rather than plain
				// ChannelManager. TransferLocalRef lets SetHandle take over the returned local
				// reference.
				SetHandle (
						_members.InstanceMethods.StartCreateInstance ("(Lcom/trilead/ssh2/transport/TransportManager;)V", ((object) this).GetType (), __args).Handle,
						JniHandleOwnership.TransferLocalRef);
				// The Java constructor body runs only here, after SetHandle. Any callback into
				// managed code during construction therefore already finds this wrapper attached
				// to the Java object.
				_members.InstanceMethods.FinishCreateInstance ("(Lcom/trilead/ssh2/transport/TransportManager;)V", this, __args);
			} finally {
			}
		}

		/// <summary>
		/// Cached delegate for Java-to-managed calls of checkX11Cookie. It stays null until the
		/// runtime first asks for the handler.
		/// </summary>
		static Delegate cb_checkX11Cookie_Ljava_lang_String_;
#pragma warning disable 0169
		/// <summary>
		/// Named by the third argument of the Register attribute on CheckX11Cookie. The runtime
		/// calls it by that name when registering native methods for a managed subclass, so
		/// renaming it without updating the attribute breaks the override.
		/// </summary>
		static Delegate GetCheckX11Cookie_Ljava_lang_String_Handler ()
		{
			// JNINativeWrapper.CreateDelegate wraps n_CheckX11Cookie so that a managed exception
			// thrown by an override is passed back to Java instead of crossing the native boundary
			// unhandled. The Func type lists JNIEnv, this, the string argument and the returned
			// object, all as IntPtr.
			if (cb_checkX11Cookie_Ljava_lang_String_ == null)
				cb_checkX11Cookie_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_CheckX11Cookie_Ljava_lang_String_);
			return cb_checkX11Cookie_Ljava_lang_String_;
		}

		/// <summary>
		/// Entry point Java reaches when checkX11Cookie is called on a managed subclass. It turns
		/// the raw handles into managed values, calls the virtual method so the override runs, and
		/// converts the result back.
		/// </summary>
		static IntPtr n_CheckX11Cookie_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			// DoNotTransfer is used because the references belong to the Java caller's frame, and
			// Java releases them when the call returns.
			global::Com.Trilead.Ssh2.Channel.ChannelManager __this = global::Java.Lang.Object.GetObject<global::Com.Trilead.Ssh2.Channel.ChannelManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Copies the Java string into a managed string. A null reference yields null.
			string p0 = Android.Runtime.JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			// ToLocalJniHandle gives Java a fresh local reference to the returned X11ServerData. A
			// null result becomes IntPtr.Zero, which Java sees as null.
			return JNIEnv.ToLocalJniHandle (__this.CheckX11Cookie (p0));
		}
#pragma warning restore 0169

		/// <summary>
		/// Asks the Java side for the X11ServerData tied to the string p0. The result can be null,
		/// since a zero handle maps to null.
		/// </summary>
		[Register ("checkX11Cookie", "(Ljava/lang/String;)Lcom/trilead/ssh2/channel/X11ServerData;", "GetCheckX11Cookie_Ljava_lang_String_Handler")]
		public virtual unsafe global::Com.Trilead.Ssh2.Channel.X11ServerData CheckX11Cookie (string p0)
		{
			// The key has the form name.signature. Here checkX11Cookie is the Java method name,
			// and (Ljava/lang/String;)Lcom/trilead/ssh2/channel/X11ServerData; reads as one String
			// parameter returning an X11ServerData. It must match the Java method exactly or the
			// lookup fails when the method is called.
			const string __id = "checkX11Cookie.(Ljava/lang/String;)Lcom/trilead/ssh2/channel/X11ServerData;";
			// The local string reference is created before the try block, so the finally below
			// always has a value to release.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_p0);
				// InvokeVirtualObjectMethod returns the Java result as a local object reference
				// that this method now owns.
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
				// TransferLocalRef hands that local reference to the wrapper, which releases it,
				// so the result needs no separate DeleteLocalRef.
				return global::Java.Lang.Object.GetObject<global::Com.Trilead.Ssh2.Channel.X11ServerData> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// This runs even when the Java method throws, so every call releases its string
				// reference. Without it, repeated calls would fill the JNI local reference table.
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		/// <summary>
		/// Cached delegate for closeAllChannels. The Action type holds only JNIEnv and this,
		/// because the Java method takes no arguments and returns void.
		/// </summary>
		static Delegate cb_closeAllChannels;
#pragma warning disable 0169
		/// <summary>
		/// Creates the delegate once and returns the same instance on every later request.
		/// </summary>
		static Delegate GetCloseAllChannelsHandler ()
		{
			if (cb_closeAllChannels == null)
				cb_closeAllChannels = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_CloseAllChannels);
			return cb_closeAllChannels;
		}

		/// <summary>
		/// Finds the managed peer for the Java object and runs its CloseAllChannels, which is the
		/// override when a subclass provides one.
		/// </summary>
		static void n_CloseAllChannels (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Trilead.Ssh2.Channel.ChannelManager __this = global::Java.Lang.Object.GetObject<global::Com.Trilead.Ssh2.Channel.ChannelManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.CloseAllChannels ();
		}
#pragma warning restore 0169

		/// <summary>
		/// Calls the Java closeAllChannels. It takes no arguments, so null is passed in place of an
		/// argument array and nothing needs releasing.
		/// </summary>
		[Register ("closeAllChannels", "()V", "GetCloseAllChannelsHandler")]
		public virtual unsafe void CloseAllChannels ()
		{
			const string __id = "closeAllChannels.()V";
			try {
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, null);
			} finally {
			}
		}

		/// <summary>
		/// Cached delegate for closeChannel. The bool in the Action type is the Java boolean third
		/// parameter, passed by value with no handle to release.
		/// </summary>
		static Delegate cb_closeChannel_Lcom_trilead_ssh2_channel_Channel_Ljava_lang_String_Z;
#pragma warning disable 0169
		static Delegate GetCloseChannel_Lcom_trilead_ssh2_channel_Channel_Ljava_lang_String_ZHandler ()
		{
			if (cb_closeChannel_Lcom_trilead_ssh2_channel_Channel_Ljava_lang_String_Z == null)
				cb_closeChannel_Lcom_trilead_ssh2_channel_Channel_Ljava_lang_String_Z = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, IntPtr, bool>) n_CloseChannel_Lcom_trilead_ssh2_channel_Channel_Ljava_lang_String_Z);
			return cb_closeChannel_Lcom_trilead_ssh2_channel_Channel_Ljava_lang_String_Z;
		}

		/// <summary>
		/// Converts the Channel and the string from Java handles, passes the bool through
		/// unchanged, then calls the virtual CloseChannel.
		/// </summary>
		static void n_CloseChannel_Lcom_trilead_ssh2_channel_Channel_Ljava_lang_String_Z (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1, bool p2)
		{
			global::Com.Trilead.Ssh2.Channel.ChannelManager __this = global::Java.Lang.Object.GetObject<global::Com.Trilead.Ssh2.Channel.ChannelManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Gets the Channel wrapper without taking ownership. If the Java argument was null, p0
			// is null.
			global::Com.Trilead.Ssh2.Channel.Channel p0 = global::Java.Lang.Object.GetObject<global::Com.Trilead.Ssh2.Channel.Channel> (native_p0, JniHandleOwnership.DoNotTransfer);
			string p1 = Android.Runtime.JNIEnv.GetString (native_p1, JniHandleOwnership.DoNotTransfer);
			__this.CloseChannel (p0, p1, p2);
		}
#pragma warning restore 0169

		/// <summary>
		/// Sends the Channel, the string p1 and the flag p2 to the Java closeChannel. Only the
		/// string needs a reference created and released here.
		/// </summary>
		[Register ("closeChannel", "(Lcom/trilead/ssh2/channel/Channel;Ljava/lang/String;Z)V", "GetCloseChannel_Lcom_trilead_ssh2_channel_Channel_Ljava_lang_String_ZHandler")]
		public virtual unsafe void CloseChannel (global::Com.Trilead.Ssh2.Channel.Channel p0, string p1, bool p2)
		{
			const string __id = "closeChannel.(Lcom/trilead/ssh2/channel/Channel;Ljava/lang/String;Z)V";
			IntPtr native_p1 = JNIEnv.NewString (p1);
			try {
				// Three slots in the order of the signature
				// (Lcom/trilead/ssh2/channel/Channel;Ljava/lang/String;Z): object, string,
				// boolean.
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				// A null Channel becomes a zero handle. A non-null one passes its existing handle,
				// which this method neither creates nor deletes.
				__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				__args [1] = new JniArgumentValue (native_p1);
				__args [2] = new JniArgumentValue (p2);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				// Only the string reference was made in this method, so only it is deleted.
				JNIEnv.DeleteLocalRef (native_p1);
			}
		}

		/// <summary>
		/// Cached delegate for getAvailable. Its Func type ends in int because the Java method
		/// returns an int.
		/// </summary>
		static Delegate cb_getAvailable_Lcom_trilead_ssh2_channel_Channel_Z;
#pragma warning disable 0169
		static Delegate GetGetAvailable_Lcom_trilead_ssh2_channel_Channel_ZHandler ()
		{
			if (cb_getAvailable_Lcom_trilead_ssh2_channel_Channel_Z == null)
				cb_getAvailable_Lcom_trilead_ssh2_channel_Channel_Z = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, bool, int>) n_GetAvailable_Lcom_trilead_ssh2_channel_Channel_Z);
			return cb_getAvailable_Lcom_trilead_ssh2_channel_Channel_Z;
		}

		/// <summary>
		/// Returns the managed override's int straight to Java. Primitive values need no conversion
		/// in either direction.
		/// </summary>
		static int n_GetAvailable_Lcom_trilead_ssh2_channel_Channel_Z (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, bool p1)
		{
			global::Com.Trilead.Ssh2.Channel.ChannelManager __this = global::Java.Lang.Object.GetObject<global::Com.Trilead.Ssh2.Channel.ChannelManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Com.Trilead.Ssh2.Channel.Channel p0 = global::Java.Lang.Object.GetObject<global::Com.Trilead.Ssh2.Channel.Channel> (native_p0, JniHandleOwnership.DoNotTransfer);
			return __this.GetAvailable (p0, p1);
		}
#pragma warning restore 0169

		/// <summary>
		/// Passes a Channel and a flag to the Java getAvailable and returns its int unchanged. No
		/// references are created, so nothing is released.
		/// </summary>
		[Register ("getAvailable", "(Lcom/trilead/ssh2/channel/Channel;Z)I", "GetGetAvailable_Lcom_trilead_ssh2_channel_Channel_ZHandler")]
		public virtual unsafe int GetAvailable (global::Com.Trilead.Ssh2.Channel.Channel p0, bool p1)
		{
			const string __id = "getAvailable.(Lcom/trilead/ssh2/channel/Channel;Z)I";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				__args [1] = new JniArgumentValue (p1);
				return _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, __args);
			} finally {
			}
		}

		/// <summary>
		/// Cached delegate for getChannelData. The byte array appears as IntPtr, followed by two
		/// ints, with an int result.
		/// </summary>
		static Delegate cb_getChannelData_Lcom_trilead_ssh2_channel_Channel_ZarrayBII;
#pragma warning disable 0169
		static Delegate GetGetChannelData_Lcom_trilead_ssh2_channel_Channel_ZarrayBIIHandler ()
		{
			if (cb_getChannelData_Lcom_trilead_ssh2_channel_Channel_ZarrayBII == null)
				cb_getChannelData_Lcom_trilead_ssh2_channel_Channel_ZarrayBII = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, bool, IntPtr, int, int, int>) n_GetChannelData_Lcom_trilead_ssh2_channel_Channel_ZarrayBII);
			return cb_getChannelData_Lcom_trilead_ssh2_channel_Channel_ZarrayBII;
		}

		/// <summary>
		/// Used when Java calls getChannelData on a managed subclass. The Java array is copied into
		/// a managed byte[] for the override and then copied back, so bytes the override writes
		/// into p2 reach the Java caller's array.
		/// </summary>
		static int n_GetChannelData_Lcom_trilead_ssh2_channel_Channel_ZarrayBII (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, bool p1, IntPtr native_p2, int p3, int p4)
		{
			global::Com.Trilead.Ssh2.Channel.ChannelManager __this = global::Java.Lang.Object.GetObject<global::Com.Trilead.Ssh2.Channel.ChannelManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Com.Trilead.Ssh2.Channel.Channel p0 = global::Java.Lang.Object.GetObject<global::Com.Trilead.Ssh2.Channel.Channel> (native_p0, JniHandleOwnership.DoNotTransfer);
			// GetArray produces a managed copy, not a view. Changes made to it are invisible to
			// Java until CopyArray runs below.
			byte[] p2 = (byte[]) JNIEnv.GetArray (native_p2, JniHandleOwnership.DoNotTransfer, typeof (byte));
			// The result is held in __ret so the copy-back can happen before the method returns.
			int __ret = __this.GetChannelData (p0, p1, p2, p3, p4);
			// A null Java array gives a null p2, and then there is nothing to copy back.
			if (p2 != null)
				JNIEnv.CopyArray (p2, native_p2);
			return __ret;
		}
#pragma warning restore 0169

		/// <summary>
		/// Reads or fills the managed buffer p2 through the Java getChannelData, with p3 and p4
		/// passed as ints, and returns the Java int result. The buffer crosses the boundary as a
		/// copy, so the finally block copies the Java array back into p2.
		/// </summary>
		[Register ("getChannelData", "(Lcom/trilead/ssh2/channel/Channel;Z[BII)I", "GetGetChannelData_Lcom_trilead_ssh2_channel_Channel_ZarrayBIIHandler")]
		public virtual unsafe int GetChannelData (global::Com.Trilead.Ssh2.Channel.Channel p0, bool p1, byte[] p2, int p3, int p4)
		{
			const string __id = "getChannelData.(Lcom/trilead/ssh2/channel/Channel;Z[BII)I";
			// NewArray creates a Java array holding a copy of p2's current bytes. For example, a
			// 4096-byte buffer becomes a 4096-element Java byte array that Java reads and writes
			// instead of p2.
			IntPtr native_p2 = JNIEnv.NewArray (p2);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [5];
				__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				__args [1] = new JniArgumentValue (p1);
				__args [2] = new JniArgumentValue (native_p2);
				__args [3] = new JniArgumentValue (p3);
				__args [4] = new JniArgumentValue (p4);
				return _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, __args);
			} finally {
				// The copy-back sits in finally, so bytes written by Java before an exception
				// still reach p2. When p2 is null, NewArray made no Java array, so there is
				// nothing to copy or delete.
				if (p2 != null) {
					// The copy must come before DeleteLocalRef, because the Java array cannot be
					// read once its reference is released.
					JNIEnv.CopyArray (native_p2, p2);
					JNIEnv.DeleteLocalRef (native_p2);
				}
			}
		}

		/// <summary>
		/// Cached delegate for handleMessage, the IMessageHandler entry point, created on the first
		/// handler request.
		/// </summary>
		static Delegate cb_handleMessage_arrayBI;
#pragma warning disable 0169
		static Delegate GetHandleMessage_arrayBIHandler ()
		{
			if (cb_handleMessage_arrayBI == null)
				cb_handleMessage_arrayBI = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, int>) n_HandleMessage_arrayBI);
			return cb_handleMessage_arrayBI;
		}

		/// <summary>
		/// Java-side entry for handleMessage on a managed subclass. The message bytes are copied in
		/// for the override and copied back afterwards, and p1 is passed through as an int.
		/// </summary>
		static void n_HandleMessage_arrayBI (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, int p1)
		{
			global::Com.Trilead.Ssh2.Channel.ChannelManager __this = global::Java.Lang.Object.GetObject<global::Com.Trilead.Ssh2.Channel.ChannelManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			byte[] p0 = (byte[]) JNIEnv.GetArray (native_p0, JniHandleOwnership.DoNotTransfer, typeof (byte));
			__this.HandleMessage (p0, p1);
			if (p0 != null)
				JNIEnv.CopyArray (p0, native_p0);
		}
#pragma warning restore 0169

		/// <summary>
		/// Implements IMessageHandler by forwarding the byte array p0 and the int p1 to the Java
		/// handleMessage. The array goes out as a copy and comes back through CopyArray, so any
		/// change the Java code makes to the bytes shows up in p0.
		/// </summary>
		[Register ("handleMessage", "([BI)V", "GetHandleMessage_arrayBIHandler")]
		public virtual unsafe void HandleMessage (byte[] p0, int p1)
		{
			const string __id = "handleMessage.([BI)V";
			IntPtr native_p0 = JNIEnv.NewArray (p0);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_p0);
				__args [1] = new JniArgumentValue (p1);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				if (p0 != null) {
					JNIEnv.CopyArray (native_p0, p0);
					JNIEnv.DeleteLocalRef (native_p0);
				}
			}
		}

		/// <summary>
		/// Forwards p0 and p1 to the Java msgChannelClose, with the same copy-out and copy-back
		/// handling as HandleMessage. The attribute names GetMsgChannelClose_arrayBIHandler, which
		/// is declared further down. The runtime finds it by name, so its position in the class
		/// does not matter.
		/// </summary>
		[Register ("msgChannelClose", "([BI)V", "GetMsgChannelClose_arrayBIHandler")]
		public virtual unsafe void MsgChannelClose (byte[] p0, int p1)
		{
			const string __id = "msgChannelClose.([BI)V";
			IntPtr native_p0 = JNIEnv.NewArray (p0);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_p0);
				__args [1] = new JniArgumentValue (p1);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				if (p0 != null) {
					JNIEnv.CopyArray (native_p0, p0);
					JNIEnv.DeleteLocalRef (native_p0);
				}
			}
		}

		/// <summary>
		/// Cached delegate for msgChannelClose. It is filled on the first handler request and
		/// reused afterwards.
		/// </summary>
		static Delegate cb_msgChannelClose_arrayBI;
#pragma warning disable 0169
		static Delegate GetMsgChannelClose_arrayBIHandler ()
		{
			if (cb_msgChannelClose_arrayBI == null)
				cb_msgChannelClose_arrayBI = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, int>) n_MsgChannelClose_arrayBI);
			return cb_msgChannelClose_arrayBI;
		}

		/// <summary>
		/// Runs the managed MsgChannelClose for a Java call, round-tripping the byte array like the
		/// other array entry points.
		/// </summary>
		static void n_MsgChannelClose_arrayBI (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, int p1)
		{
			global::Com.Trilead.Ssh2.Channel.ChannelManager __this = global::Java.Lang.Object.GetObject<global::Com.Trilead.Ssh2.Channel.ChannelManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			byte[] p0 = (byte[]) JNIEnv.GetArray (native_p0, JniHandleOwnership.DoNotTransfer, typeof (byte));
			__this.MsgChannelClose (p0, p1);
			if (p0 != null)
				JNIEnv.CopyArray (p0, native_p0);
		}
#pragma warning restore 0169

		/// <summary>
		/// Passes a byte buffer and an int to the Java msgChannelData. When p0 is null, NewArray
		/// gives a zero handle and Java receives null, and the finally block skips both the copy
		/// and the release.
		/// </summary>
		[Register ("msgChannelData", "([BI)V", "GetMsgChannelData_arrayBIHandler")]
		public virtual unsafe void MsgChannelData (byte[] p0, int p1)
		{
			const string __id = "msgChannelData.([BI)V";
			IntPtr native_p0 = JNIEnv.NewArray (p0);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_p0);
				__args [1] = new JniArgumentValue (p1);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				if (p0 != null) {
					JNIEnv.CopyArray (native_p0, p0);
					JNIEnv.DeleteLocalRef (native_p0);
				}
			}
		}

		/// <summary>
		/// Cached delegate for msgChannelData. The Action type is JNIEnv, this, the array handle
		/// and the int.
		/// </summary>
		static Delegate cb_msgChannelData_arrayBI;
#pragma warning disable 0169
		static Delegate GetMsgChannelData_arrayBIHandler ()
		{
			if (cb_msgChannelData_arrayBI == null)
				cb_msgChannelData_arrayBI = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, int>) n_MsgChannelData_arrayBI);
			return cb_msgChannelData_arrayBI;
		}

		/// <summary>
		/// Java-to-managed entry for msgChannelData. A null Java array reaches the override as a
		/// null p0, and no copy-back is attempted.
		/// </summary>
		static void n_MsgChannelData_arrayBI (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, int p1)
		{
			global::Com.Trilead.Ssh2.Channel.ChannelManager __this = global::Java.Lang.Object.GetObject<global::Com.Trilead.Ssh2.Channel.ChannelManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			byte[] p0 = (byte[]) JNIEnv.GetArray (native_p0, JniHandleOwnership.DoNotTransfer, typeof (byte));
			__this.MsgChannelData (p0, p1);
			if (p0 != null)
				JNIEnv.CopyArray (p0, native_p0);
		}
#pragma warning restore 0169

		/// <summary>
		/// Forwards to the Java msgChannelEOF. Every Msg method with the ([BI)V signature shares
		/// this layout and differs only in the __id and handler name, so a change to the array
		/// handling has to be repeated in each.
		/// </summary>
		[Register ("msgChannelEOF", "([BI)V", "GetMsgChannelEOF_arrayBIHandler")]
		public virtual unsafe void MsgChannelEOF (byte[] p0, int p1)
		{
			const string __id = "msgChannelEOF.([BI)V";
			IntPtr native_p0 = JNIEnv.NewArray (p0);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_p0);
				__args [1] = new JniArgumentValue (p1);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				if (p0 != null) {
					JNIEnv.CopyArray (native_p0, p0);
					JNIEnv.DeleteLocalRef (native_p0);
				}
			}
		}

		/// <summary>
		/// Cached delegate for msgChannelEOF, returned by the handler getter below.
		/// </summary>
		static Delegate cb_msgChannelEOF_arrayBI;
#pragma warning disable 0169
		static Delegate GetMsgChannelEOF_arrayBIHandler ()
		{
			if (cb_msgChannelEOF_arrayBI == null)
				cb_msgChannelEOF_arrayBI = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, int>) n_MsgChannelEOF_arrayBI);
			return cb_msgChannelEOF_arrayBI;
		}

		/// <summary>
		/// Entry for msgChannelEOF calls from Java. The managed copy of the array is written back
		/// even if the override does not change it.
		/// </summary>
		static void n_MsgChannelEOF_arrayBI (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, int p1)
		{
			global::Com.Trilead.Ssh2.Channel.ChannelManager __this = global::Java.Lang.Object.GetObject<global::Com.Trilead.Ssh2.Channel.ChannelManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			byte[] p0 = (byte[]) JNIEnv.GetArray (native_p0, JniHandleOwnership.DoNotTransfer, typeof (byte));
			__this.MsgChannelEOF (p0, p1);
			if (p0 != null)
				JNIEnv.CopyArray (p0, native_p0);
		}
#pragma warning restore 0169

		/// <summary>
		/// Forwards p0 and p1 to msgChannelExtendedData. The two-slot argument array follows the
		/// ([BI)V signature: slot 0 holds the array reference and slot 1 the int.
		/// </summary>
		[Register ("msgChannelExtendedData", "([BI)V", "GetMsgChannelExtendedData_arrayBIHandler")]
		public virtual unsafe void MsgChannelExtendedData (byte[] p0, int p1)
		{
			const string __id = "msgChannelExtendedData.([BI)V";
			IntPtr native_p0 = JNIEnv.NewArray (p0);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_p0);
				__args [1] = new JniArgumentValue (p1);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				if (p0 != null) {
					JNIEnv.CopyArray (native_p0, p0);
					JNIEnv.DeleteLocalRef (native_p0);
				}
			}
		}

		/// <summary>
		/// Cached delegate for msgChannelExtendedData.
		/// </summary>
		static Delegate cb_msgChannelExtendedData_arrayBI;
#pragma warning disable 0169
		static Delegate GetMsgChannelExtendedData_arrayBIHandler ()
		{
			if (cb_msgChannelExtendedData_arrayBI == null)
				cb_msgChannelExtendedData_arrayBI = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, int>) n_MsgChannelExtendedData_arrayBI);
			return cb_msgChannelExtendedData_arrayBI;
		}

		/// <summary>
		/// Entry for msgChannelExtendedData from Java. It uses the same copy-in, call, copy-back
		/// sequence as the other array entry points.
		/// </summary>
		static void n_MsgChannelExtendedData_arrayBI (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, int p1)
		{
			global::Com.Trilead.Ssh2.Channel.ChannelManager __this = global::Java.Lang.Object.GetObject<global::Com.Trilead.Ssh2.Channel.ChannelManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			byte[] p0 = (byte[]) JNIEnv.GetArray (native_p0, JniHandleOwnership.DoNotTransfer, typeof (byte));
			__this.MsgChannelExtendedData (p0, p1);
			if (p0 != null)
				JNIEnv.CopyArray (p0, native_p0);
		}
#pragma warning restore 0169

		/// <summary>
		/// Forwards to the Java msgChannelFailure. The Java array reference lives only for this
		/// call and is deleted in finally after its contents are copied back into p0.
		/// </summary>
		[Register ("msgChannelFailure", "([BI)V", "GetMsgChannelFailure_arrayBIHandler")]
		public virtual unsafe void MsgChannelFailure (byte[] p0, int p1)
		{
			const string __id = "msgChannelFailure.([BI)V";
			IntPtr native_p0 = JNIEnv.NewArray (p0);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_p0);
				__args [1] = new JniArgumentValue (p1);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				if (p0 != null) {
					JNIEnv.CopyArray (native_p0, p0);
					JNIEnv.DeleteLocalRef (native_p0);
				}
			}
		}

		/// <summary>
		/// Cached delegate for msgChannelFailure.
		/// </summary>
		static Delegate cb_msgChannelFailure_arrayBI;
#pragma warning disable 0169
		static Delegate GetMsgChannelFailure_arrayBIHandler ()
		{
			if (cb_msgChannelFailure_arrayBI == null)
				cb_msgChannelFailure_arrayBI = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, int>) n_MsgChannelFailure_arrayBI);
			return cb_msgChannelFailure_arrayBI;
		}

		/// <summary>
		/// Entry for msgChannelFailure from Java. The peer lookup uses DoNotTransfer, so the Java
		/// caller keeps ownership of the this reference.
		/// </summary>
		static void n_MsgChannelFailure_arrayBI (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, int p1)
		{
			global::Com.Trilead.Ssh2.Channel.ChannelManager __this = global::Java.Lang.Object.GetObject<global::Com.Trilead.Ssh2.Channel.ChannelManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			byte[] p0 = (byte[]) JNIEnv.GetArray (native_p0, JniHandleOwnership.DoNotTransfer, typeof (byte));
			__this.MsgChannelFailure (p0, p1);
			if (p0 != null)
				JNIEnv.CopyArray (p0, native_p0);
		}
#pragma warning restore 0169

		/// <summary>
		/// Forwards p0 and p1 to the Java msgChannelOpen, using the same array round trip.
		/// </summary>
		[Register ("msgChannelOpen", "([BI)V", "GetMsgChannelOpen_arrayBIHandler")]
		public virtual unsafe void MsgChannelOpen (byte[] p0, int p1)
		{
			const string __id = "msgChannelOpen.([BI)V";
			IntPtr native_p0 = JNIEnv.NewArray (p0);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_p0);
				__args [1] = new JniArgumentValue (p1);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				if (p0 != null) {
					JNIEnv.CopyArray (native_p0, p0);
					JNIEnv.DeleteLocalRef (native_p0);
				}
			}
		}

		/// <summary>
		/// Cached delegate for msgChannelOpen.
		/// </summary>
		static Delegate cb_msgChannelOpen_arrayBI;
#pragma warning disable 0169
		static Delegate GetMsgChannelOpen_arrayBIHandler ()
		{
			if (cb_msgChannelOpen_arrayBI == null)
				cb_msgChannelOpen_arrayBI = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, int>) n_MsgChannelOpen_arrayBI);
			return cb_msgChannelOpen_arrayBI;
		}

		/// <summary>
		/// Entry for msgChannelOpen from Java. The override receives a managed copy of the message
		/// bytes.
		/// </summary>
		static void n_MsgChannelOpen_arrayBI (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, int p1)
		{
			global::Com.Trilead.Ssh2.Channel.ChannelManager __this = global::Java.Lang.Object.GetObject<global::Com.Trilead.Ssh2.Channel.ChannelManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			byte[] p0 = (byte[]) JNIEnv.GetArray (native_p0, JniHandleOwnership.DoNotTransfer, typeof (byte));
			__this.MsgChannelOpen (p0, p1);
			if (p0 != null)
				JNIEnv.CopyArray (p0, native_p0);
		}
#pragma warning restore 0169

		/// <summary>
		/// Forwards to the Java msgChannelOpenConfirmation. p1 crosses as a plain int with no
		/// conversion.
		/// </summary>
		[Register ("msgChannelOpenConfirmation", "([BI)V", "GetMsgChannelOpenConfirmation_arrayBIHandler")]
		public virtual unsafe void MsgChannelOpenConfirmation (byte[] p0, int p1)
		{
			const string __id = "msgChannelOpenConfirmation.([BI)V";
			IntPtr native_p0 = JNIEnv.NewArray (p0);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_p0);
				__args [1] = new JniArgumentValue (p1);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				if (p0 != null) {
					JNIEnv.CopyArray (native_p0, p0);
					JNIEnv.DeleteLocalRef (native_p0);
				}
			}
		}

		/// <summary>
		/// Cached delegate for msgChannelOpenConfirmation.
		/// </summary>
		static Delegate cb_msgChannelOpenConfirmation_arrayBI;
#pragma warning disable 0169
		static Delegate GetMsgChannelOpenConfirmation_arrayBIHandler ()
		{
			if (cb_msgChannelOpenConfirmation_arrayBI == null)
				cb_msgChannelOpenConfirmation_arrayBI = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, int>) n_MsgChannelOpenConfirmation_arrayBI);
			return cb_msgChannelOpenConfirmation_arrayBI;
		}

		/// <summary>
		/// Entry for msgChannelOpenConfirmation from Java, with the array copied back after the
		/// override returns.
		/// </summary>
		static void n_MsgChannelOpenConfirmation_arrayBI (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, int p1)
		{
			global::Com.Trilead.Ssh2.Channel.ChannelManager __this = global::Java.Lang.Object.GetObject<global::Com.Trilead.Ssh2.Channel.ChannelManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			byte[] p0 = (byte[]) JNIEnv.GetArray (native_p0, JniHandleOwnership.DoNotTransfer, typeof (byte));
			__this.MsgChannelOpenConfirmation (p0, p1);
			if (p0 != null)
				JNIEnv.CopyArray (p0, native_p0);
		}
#pragma warning restore 0169

		/// <summary>
		/// Forwards to the Java msgChannelOpenFailure. If the Java method throws, the finally block
		/// still copies the array back and releases it before the exception propagates.
		/// </summary>
		[Register ("msgChannelOpenFailure", "([BI)V", "GetMsgChannelOpenFailure_arrayBIHandler")]
		public virtual unsafe void MsgChannelOpenFailure (byte[] p0, int p1)
		{
			const string __id = "msgChannelOpenFailure.([BI)V";
			IntPtr native_p0 = JNIEnv.NewArray (p0);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_p0);
				__args [1] = new JniArgumentValue (p1);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				if (p0 != null) {
					JNIEnv.CopyArray (native_p0, p0);
					JNIEnv.DeleteLocalRef (native_p0);
				}
			}
		}

		/// <summary>
		/// Cached delegate for msgChannelOpenFailure.
		/// </summary>
		static Delegate cb_msgChannelOpenFailure_arrayBI;
#pragma warning disable 0169
		static Delegate GetMsgChannelOpenFailure_arrayBIHandler ()
		{
			if (cb_msgChannelOpenFailure_arrayBI == null)
				cb_msgChannelOpenFailure_arrayBI = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, int>) n_MsgChannelOpenFailure_arrayBI);
			return cb_msgChannelOpenFailure_arrayBI;
		}

		/// <summary>
		/// Entry for msgChannelOpenFailure from Java.
		/// </summary>
		static void n_MsgChannelOpenFailure_arrayBI (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, int p1)
		{
			global::Com.Trilead.Ssh2.Channel.ChannelManager __this = global::Java.Lang.Object.GetObject<global::Com.Trilead.Ssh2.Channel.ChannelManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			byte[] p0 = (byte[]) JNIEnv.GetArray (native_p0, JniHandleOwnership.DoNotTransfer, typeof (byte));
			__this.MsgChannelOpenFailure (p0, p1);
			if (p0 != null)
				JNIEnv.CopyArray (p0, native_p0);
		}
#pragma warning restore 0169

		/// <summary>
		/// Forwards to the Java msgChannelRequest. As in every array method here, p0 is updated in
		/// place from the Java copy after the call.
		/// </summary>
		[Register ("msgChannelRequest", "([BI)V", "GetMsgChannelRequest_arrayBIHandler")]
		public virtual unsafe void MsgChannelRequest (byte[] p0, int p1)
		{
			const string __id = "msgChannelRequest.([BI)V";
			IntPtr native_p0 = JNIEnv.NewArray (p0);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_p0);
				__args [1] = new JniArgumentValue (p1);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				if (p0 != null) {
					JNIEnv.CopyArray (native_p0, p0);
					JNIEnv.DeleteLocalRef (native_p0);
				}
			}
		}

		/// <summary>
		/// Cached delegate for msgChannelRequest.
		/// </summary>
		static Delegate cb_msgChannelRequest_arrayBI;
#pragma warning disable 0169
		static Delegate GetMsgChannelRequest_arrayBIHandler ()
		{
			if (cb_msgChannelRequest_arrayBI == null)
				cb_msgChannelRequest_arrayBI = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, int>) n_MsgChannelRequest_arrayBI);
			return cb_msgChannelRequest_arrayBI;
		}

		/// <summary>
		/// Entry for msgChannelRequest from Java.
		/// </summary>
		static void n_MsgChannelRequest_arrayBI (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, int p1)
		{
			global::Com.Trilead.Ssh2.Channel.ChannelManager __this = global::Java.Lang.Object.GetObject<global::Com.Trilead.Ssh2.Channel.ChannelManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			byte[] p0 = (byte[]) JNIEnv.GetArray (native_p0, JniHandleOwnership.DoNotTransfer, typeof (byte));
			__this.MsgChannelRequest (p0, p1);
			if (p0 != null)
				JNIEnv.CopyArray (p0, native_p0);
		}
#pragma warning restore 0169

		/// <summary>
		/// Forwards to the Java msgChannelSuccess with the shared ([BI)V handling.
		/// </summary>
		[Register ("msgChannelSuccess", "([BI)V", "GetMsgChannelSuccess_arrayBIHandler")]
		public virtual unsafe void MsgChannelSuccess (byte[] p0, int p1)
		{
			const string __id = "msgChannelSuccess.([BI)V";
			IntPtr native_p0 = JNIEnv.NewArray (p0);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_p0);
				__args [1] = new JniArgumentValue (p1);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				if (p0 != null) {
					JNIEnv.CopyArray (native_p0, p0);
					JNIEnv.DeleteLocalRef (native_p0);
				}
			}
		}

		/// <summary>
		/// Cached delegate for msgChannelSuccess.
		/// </summary>
		static Delegate cb_msgChannelSuccess_arrayBI;
#pragma warning disable 0169
		static Delegate GetMsgChannelSuccess_arrayBIHandler ()
		{
			if (cb_msgChannelSuccess_arrayBI == null)
				cb_msgChannelSuccess_arrayBI = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, int>) n_MsgChannelSuccess_arrayBI);
			return cb_msgChannelSuccess_arrayBI;
		}

		/// <summary>
		/// Entry for msgChannelSuccess from Java.
		/// </summary>
		static void n_MsgChannelSuccess_arrayBI (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, int p1)
		{
			global::Com.Trilead.Ssh2.Channel.ChannelManager __this = global::Java.Lang.Object.GetObject<global::Com.Trilead.Ssh2.Channel.ChannelManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			byte[] p0 = (byte[]) JNIEnv.GetArray (native_p0, JniHandleOwnership.DoNotTransfer, typeof (byte));
			__this.MsgChannelSuccess (p0, p1);
			if (p0 != null)
				JNIEnv.CopyArray (p0, native_p0);
		}
#pragma warning restore 0169

		/// <summary>
		/// Forwards to the Java msgChannelWindowAdjust. The byte array is still copied back
		/// afterwards, whether or not Java changed it.
		/// </summary>
		[Register ("msgChannelWindowAdjust", "([BI)V", "GetMsgChannelWindowAdjust_arrayBIHandler")]
		public virtual unsafe void MsgChannelWindowAdjust (byte[] p0, int p1)
		{
			const string __id = "msgChannelWindowAdjust.([BI)V";
			IntPtr native_p0 = JNIEnv.NewArray (p0);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_p0);
				__args [1] = new JniArgumentValue (p1);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				if (p0 != null) {
					JNIEnv.CopyArray (native_p0, p0);
					JNIEnv.DeleteLocalRef (native_p0);
				}
			}
		}

		/// <summary>
		/// Cached delegate for msgChannelWindowAdjust.
		/// </summary>
		static Delegate cb_msgChannelWindowAdjust_arrayBI;
#pragma warning disable 0169
		static Delegate GetMsgChannelWindowAdjust_arrayBIHandler ()
		{
			if (cb_msgChannelWindowAdjust_arrayBI == null)
				cb_msgChannelWindowAdjust_arrayBI = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, int>) n_MsgChannelWindowAdjust_arrayBI);
			return cb_msgChannelWindowAdjust_arrayBI;
		}

		/// <summary>
		/// Entry for msgChannelWindowAdjust from Java.
		/// </summary>
		static void n_MsgChannelWindowAdjust_arrayBI (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, int p1)
		{
			global::Com.Trilead.Ssh2.Channel.ChannelManager __this = global::Java.Lang.Object.GetObject<global::Com.Trilead.Ssh2.Channel.ChannelManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			byte[] p0 = (byte[]) JNIEnv.GetArray (native_p0, JniHandleOwnership.DoNotTransfer, typeof (byte));
			__this.MsgChannelWindowAdjust (p0, p1);
			if (p0 != null)
				JNIEnv.CopyArray (p0, native_p0);
		}
#pragma warning restore 0169

		/// <summary>
		/// Cached delegate for msgGlobalFailure. Its Action type has just JNIEnv and this, matching
		/// the ()V signature.
		/// </summary>
		static Delegate cb_msgGlobalFailure;
#pragma warning disable 0169
		static Delegate GetMsgGlobalFailureHandler ()
		{
			if (cb_msgGlobalFailure == null)
				cb_msgGlobalFailure = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_MsgGlobalFailure);
			return cb_msgGlobalFailure;
		}

		/// <summary>
		/// Entry for msgGlobalFailure from Java. There are no arguments to convert.
		/// </summary>
		static void n_MsgGlobalFailure (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Trilead.Ssh2.Channel.ChannelManager __this = global::Java.Lang.Object.GetObject<global::Com.Trilead.Ssh2.Channel.ChannelManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.MsgGlobalFailure ();
		}
#pragma warning restore 0169

		/// <summary>
		/// Calls the Java msgGlobalFailure with no arguments, so null stands in for the argument
		/// array.
		/// </summary>
		[Register ("msgGlobalFailure", "()V", "GetMsgGlobalFailureHandler")]
		public virtual unsafe void MsgGlobalFailure ()
		{
			const string __id = "msgGlobalFailure.()V";
			try {
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, null);
			} finally {
			}
		}

		/// <summary>
		/// Cached delegate for msgGlobalRequest.
		/// </summary>
		static Delegate cb_msgGlobalRequest_arrayBI;
#pragma warning disable 0169
		static Delegate GetMsgGlobalRequest_arrayBIHandler ()
		{
			if (cb_msgGlobalRequest_arrayBI == null)
				cb_msgGlobalRequest_arrayBI = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, int>) n_MsgGlobalRequest_arrayBI);
			return cb_msgGlobalRequest_arrayBI;
		}

		/// <summary>
		/// Entry for msgGlobalRequest from Java, with the array round trip.
		/// </summary>
		static void n_MsgGlobalRequest_arrayBI (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, int p1)
		{
			global::Com.Trilead.Ssh2.Channel.ChannelManager __this = global::Java.Lang.Object.GetObject<global::Com.Trilead.Ssh2.Channel.ChannelManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			byte[] p0 = (byte[]) JNIEnv.GetArray (native_p0, JniHandleOwnership.DoNotTransfer, typeof (byte));
			__this.MsgGlobalRequest (p0, p1);
			if (p0 != null)
				JNIEnv.CopyArray (p0, native_p0);
		}
#pragma warning restore 0169

		/// <summary>
		/// Forwards p0 and p1 to the Java msgGlobalRequest. Unlike msgGlobalFailure and
		/// msgGlobalSuccess, this one carries a message buffer.
		/// </summary>
		[Register ("msgGlobalRequest", "([BI)V", "GetMsgGlobalRequest_arrayBIHandler")]
		public virtual unsafe void MsgGlobalRequest (byte[] p0, int p1)
		{
			const string __id = "msgGlobalRequest.([BI)V";
			IntPtr native_p0 = JNIEnv.NewArray (p0);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_p0);
				__args [1] = new JniArgumentValue (p1);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				if (p0 != null) {
					JNIEnv.CopyArray (native_p0, p0);
					JNIEnv.DeleteLocalRef (native_p0);
				}
			}
		}

		/// <summary>
		/// Calls the Java msgGlobalSuccess. It is declared before its delegate field and handler,
		/// which the runtime resolves by name.
		/// </summary>
		[Register ("msgGlobalSuccess", "()V", "GetMsgGlobalSuccessHandler")]
		public virtual unsafe void MsgGlobalSuccess ()
		{
			const string __id = "msgGlobalSuccess.()V";
			try {
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, null);
			} finally {
			}
		}

		/// <summary>
		/// Cached delegate for msgGlobalSuccess.
		/// </summary>
		static Delegate cb_msgGlobalSuccess;
#pragma warning disable 0169
		static Delegate GetMsgGlobalSuccessHandler ()
		{
			if (cb_msgGlobalSuccess == null)
				cb_msgGlobalSuccess = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_MsgGlobalSuccess);
			return cb_msgGlobalSuccess;
		}

		/// <summary>
		/// Entry for msgGlobalSuccess from Java.
		/// </summary>
		static void n_MsgGlobalSuccess (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Trilead.Ssh2.Channel.ChannelManager __this = global::Java.Lang.Object.GetObject<global::Com.Trilead.Ssh2.Channel.ChannelManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.MsgGlobalSuccess ();
		}
#pragma warning restore 0169

		/// <summary>
		/// Cached delegate for openDirectTCPIPChannel. In the Func type, the first two IntPtrs are
		/// JNIEnv and this, then come string, int, string and int, and the last IntPtr is the
		/// returned Channel reference.
		/// </summary>
		static Delegate cb_openDirectTCPIPChannel_Ljava_lang_String_ILjava_lang_String_I;
#pragma warning disable 0169
		static Delegate GetOpenDirectTCPIPChannel_Ljava_lang_String_ILjava_lang_String_IHandler ()
		{
			if (cb_openDirectTCPIPChannel_Ljava_lang_String_ILjava_lang_String_I == null)
				cb_openDirectTCPIPChannel_Ljava_lang_String_ILjava_lang_String_I = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, int, IntPtr, int, IntPtr>) n_OpenDirectTCPIPChannel_Ljava_lang_String_ILjava_lang_String_I);
			return cb_openDirectTCPIPChannel_Ljava_lang_String_ILjava_lang_String_I;
		}

		/// <summary>
		/// Converts both Java strings to managed strings, calls the override, and returns a new
		/// local reference to the Channel it produces.
		/// </summary>
		static IntPtr n_OpenDirectTCPIPChannel_Ljava_lang_String_ILjava_lang_String_I (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, int p1, IntPtr native_p2, int p3)
		{
			global::Com.Trilead.Ssh2.Channel.ChannelManager __this = global::Java.Lang.Object.GetObject<global::Com.Trilead.Ssh2.Channel.ChannelManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string p0 = Android.Runtime.JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			string p2 = Android.Runtime.JNIEnv.GetString (native_p2, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.OpenDirectTCPIPChannel (p0, p1, p2, p3));
		}
#pragma warning restore 0169

		/// <summary>
		/// Opens a channel through the Java openDirectTCPIPChannel, passing two strings and two
		/// ints in signature order (String, int, String, int). It returns the resulting Channel
		/// wrapper, or null when the Java side returns null.
		/// </summary>
		[Register ("openDirectTCPIPChannel", "(Ljava/lang/String;ILjava/lang/String;I)Lcom/trilead/ssh2/channel/Channel;", "GetOpenDirectTCPIPChannel_Ljava_lang_String_ILjava_lang_String_IHandler")]
		public virtual unsafe global::Com.Trilead.Ssh2.Channel.Channel OpenDirectTCPIPChannel (string p0, int p1, string p2, int p3)
		{
			const string __id = "openDirectTCPIPChannel.(Ljava/lang/String;ILjava/lang/String;I)Lcom/trilead/ssh2/channel/Channel;";
			// Both strings are converted before the try block, so the finally can release both
			// references without checking whether each was made.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			IntPtr native_p2 = JNIEnv.NewString (p2);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [4];
				__args [0] = new JniArgumentValue (native_p0);
				__args [1] = new JniArgumentValue (p1);
				__args [2] = new JniArgumentValue (native_p2);
				__args [3] = new JniArgumentValue (p3);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
				// The returned local reference is handed to the wrapper, so only the two string
				// references are deleted below.
				return global::Java.Lang.Object.GetObject<global::Com.Trilead.Ssh2.Channel.Channel> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
				JNIEnv.DeleteLocalRef (native_p2);
			}
		}

		/// <summary>
		/// Cached delegate for openSessionChannel. The Func returns the new Channel as an IntPtr.
		/// </summary>
		static Delegate cb_openSessionChannel;
#pragma warning disable 0169
		static Delegate GetOpenSessionChannelHandler ()
		{
			if (cb_openSessionChannel == null)
				cb_openSessionChannel = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_OpenSessionChannel);
			return cb_openSessionChannel;
		}

		/// <summary>
		/// Entry for openSessionChannel from Java. The managed Channel from the override is
		/// returned as a fresh local reference.
		/// </summary>
		static IntPtr n_OpenSessionChannel (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Trilead.Ssh2.Channel.ChannelManager __this = global::Java.Lang.Object.GetObject<global::Com.Trilead.Ssh2.Channel.ChannelManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.OpenSessionChannel ());
		}
#pragma warning restore 0169

		/// <summary>
		/// Calls the Java openSessionChannel with no arguments and wraps the returned Channel,
		/// taking ownership of its local reference.
		/// </summary>
		[Register ("openSessionChannel", "()Lcom/trilead/ssh2/channel/Channel;", "GetOpenSessionChannelHandler")]
		public virtual unsafe global::Com.Trilead.Ssh2.Channel.Channel OpenSessionChannel ()
		{
			const string __id = "openSessionChannel.()Lcom/trilead/ssh2/channel/Channel;";
			try {
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				return global::Java.Lang.Object.GetObject<global::Com.Trilead.Ssh2.Channel.Channel> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

		/// <summary>
		/// Cached delegate for registerThread.
		/// </summary>
		static Delegate cb_registerThread_Lcom_trilead_ssh2_channel_IChannelWorkerThread_;
#pragma warning disable 0169
		static Delegate GetRegisterThread_Lcom_trilead_ssh2_channel_IChannelWorkerThread_Handler ()
		{
			if (cb_registerThread_Lcom_trilead_ssh2_channel_IChannelWorkerThread_ == null)
				cb_registerThread_Lcom_trilead_ssh2_channel_IChannelWorkerThread_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_RegisterThread_Lcom_trilead_ssh2_channel_IChannelWorkerThread_);
			return cb_registerThread_Lcom_trilead_ssh2_channel_IChannelWorkerThread_;
		}

		/// <summary>
		/// Entry for registerThread from Java. It obtains an IChannelWorkerThread wrapper for the
		/// Java argument and passes it to the override.
		/// </summary>
		static void n_RegisterThread_Lcom_trilead_ssh2_channel_IChannelWorkerThread_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Trilead.Ssh2.Channel.ChannelManager __this = global::Java.Lang.Object.GetObject<global::Com.Trilead.Ssh2.Channel.ChannelManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Com.Trilead.Ssh2.Channel.IChannelWorkerThread p0 = global::Java.Lang.Object.GetObject<global::Com.Trilead.Ssh2.Channel.IChannelWorkerThread> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.RegisterThread (p0);
		}
#pragma warning restore 0169

		/// <summary>
		/// Passes an IChannelWorkerThread to the Java registerThread.
		/// </summary>
		[Register ("registerThread", "(Lcom/trilead/ssh2/channel/IChannelWorkerThread;)V", "GetRegisterThread_Lcom_trilead_ssh2_channel_IChannelWorkerThread_Handler")]
		public virtual unsafe void RegisterThread (global::Com.Trilead.Ssh2.Channel.IChannelWorkerThread p0)
		{
			const string __id = "registerThread.(Lcom/trilead/ssh2/channel/IChannelWorkerThread;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// The cast requires p0 to be a Java.Lang.Object. An implementation that does not
				// derive from it throws InvalidCastException here, before the Java call is made.
				__args [0] = new JniArgumentValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
			}
		}

		/// <summary>
		/// Cached delegate for registerX11Cookie.
		/// </summary>
		static Delegate cb_registerX11Cookie_Ljava_lang_String_Lcom_trilead_ssh2_channel_X11ServerData_;
#pragma warning disable 0169
		static Delegate GetRegisterX11Cookie_Ljava_lang_String_Lcom_trilead_ssh2_channel_X11ServerData_Handler ()
		{
			if (cb_registerX11Cookie_Ljava_lang_String_Lcom_trilead_ssh2_channel_X11ServerData_ == null)
				cb_registerX11Cookie_Ljava_lang_String_Lcom_trilead_ssh2_channel_X11ServerData_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, IntPtr>) n_RegisterX11Cookie_Ljava_lang_String_Lcom_trilead_ssh2_channel_X11ServerData_);
			return cb_registerX11Cookie_Ljava_lang_String_Lcom_trilead_ssh2_channel_X11ServerData_;
		}

		/// <summary>
		/// Entry for registerX11Cookie from Java. It converts the string and the X11ServerData
		/// handle without taking ownership of either.
		/// </summary>
		static void n_RegisterX11Cookie_Ljava_lang_String_Lcom_trilead_ssh2_channel_X11ServerData_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
		{
			global::Com.Trilead.Ssh2.Channel.ChannelManager __this = global::Java.Lang.Object.GetObject<global::Com.Trilead.Ssh2.Channel.ChannelManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string p0 = Android.Runtime.JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			global::Com.Trilead.Ssh2.Channel.X11ServerData p1 = global::Java.Lang.Object.GetObject<global::Com.Trilead.Ssh2.Channel.X11ServerData> (native_p1, JniHandleOwnership.DoNotTransfer);
			__this.RegisterX11Cookie (p0, p1);
		}
#pragma warning restore 0169

		/// <summary>
		/// Passes the string p0 and the X11ServerData p1 to the Java registerX11Cookie.
		/// CheckX11Cookie and UnRegisterX11Cookie take a string first argument in the same way.
		/// </summary>
		[Register ("registerX11Cookie", "(Ljava/lang/String;Lcom/trilead/ssh2/channel/X11ServerData;)V", "GetRegisterX11Cookie_Ljava_lang_String_Lcom_trilead_ssh2_channel_X11ServerData_Handler")]
		public virtual unsafe void RegisterX11Cookie (string p0, global::Com.Trilead.Ssh2.Channel.X11ServerData p1)
		{
			const string __id = "registerX11Cookie.(Ljava/lang/String;Lcom/trilead/ssh2/channel/X11ServerData;)V";
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_p0);
				// A null X11ServerData is sent as a zero handle. Only the string reference is
				// released afterwards.
				__args [1] = new JniArgumentValue ((p1 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p1).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		/// <summary>
		/// Passes a single int to the Java requestCancelGlobalForward. No references are involved,
		/// so nothing is released.
		/// </summary>
		[Register ("requestCancelGlobalForward", "(I)V", "GetRequestCancelGlobalForward_IHandler")]
		public virtual unsafe void RequestCancelGlobalForward (int p0)
		{
			const string __id = "requestCancelGlobalForward.(I)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (p0);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
			}
		}

		/// <summary>
		/// Cached delegate for requestCancelGlobalForward, declared after the method that names its
		/// handler.
		/// </summary>
		static Delegate cb_requestCancelGlobalForward_I;
#pragma warning disable 0169
		static Delegate GetRequestCancelGlobalForward_IHandler ()
		{
			if (cb_requestCancelGlobalForward_I == null)
				cb_requestCancelGlobalForward_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int>) n_RequestCancelGlobalForward_I);
			return cb_requestCancelGlobalForward_I;
		}

		/// <summary>
		/// Entry for requestCancelGlobalForward from Java. The int goes straight to the override.
		/// </summary>
		static void n_RequestCancelGlobalForward_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			global::Com.Trilead.Ssh2.Channel.ChannelManager __this = global::Java.Lang.Object.GetObject<global::Com.Trilead.Ssh2.Channel.ChannelManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.RequestCancelGlobalForward (p0);
		}
#pragma warning restore 0169

		/// <summary>
		/// Cached delegate for requestChannelAgentForwarding. Its Func type ends in bool, carrying
		/// the Java boolean result.
		/// </summary>
		static Delegate cb_requestChannelAgentForwarding_Lcom_trilead_ssh2_channel_Channel_Lcom_trilead_ssh2_AuthAgentCallback_;
#pragma warning disable 0169
		static Delegate GetRequestChannelAgentForwarding_Lcom_trilead_ssh2_channel_Channel_Lcom_trilead_ssh2_AuthAgentCallback_Handler ()
		{
			if (cb_requestChannelAgentForwarding_Lcom_trilead_ssh2_channel_Channel_Lcom_trilead_ssh2_AuthAgentCallback_ == null)
				cb_requestChannelAgentForwarding_Lcom_trilead_ssh2_channel_Channel_Lcom_trilead_ssh2_AuthAgentCallback_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr, bool>) n_RequestChannelAgentForwarding_Lcom_trilead_ssh2_channel_Channel_Lcom_trilead_ssh2_AuthAgentCallback_);
			return cb_requestChannelAgentForwarding_Lcom_trilead_ssh2_channel_Channel_Lcom_trilead_ssh2_AuthAgentCallback_;
		}

		/// <summary>
		/// Converts the Channel and the IAuthAgentCallback handles to managed wrappers and returns
		/// the override's bool directly to Java.
		/// </summary>
		static bool n_RequestChannelAgentForwarding_Lcom_trilead_ssh2_channel_Channel_Lcom_trilead_ssh2_AuthAgentCallback_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
		{
			global::Com.Trilead.Ssh2.Channel.ChannelManager __this = global::Java.Lang.Object.GetObject<global::Com.Trilead.Ssh2.Channel.ChannelManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Com.Trilead.Ssh2.Channel.Channel p0 = global::Java.Lang.Object.GetObject<global::Com.Trilead.Ssh2.Channel.Channel> (native_p0, JniHandleOwnership.DoNotTransfer);
			global::Com.Trilead.Ssh2.IAuthAgentCallback p1 = global::Java.Lang.Object.GetObject<global::Com.Trilead.Ssh2.IAuthAgentCallback> (native_p1, JniHandleOwnership.DoNotTransfer);
			return __this.RequestChannelAgentForwarding (p0, p1);
		}
#pragma warning restore 0169

		/// <summary>
		/// Passes a Channel and an IAuthAgentCallback to the Java requestChannelAgentForwarding and
		/// returns its boolean result.
		/// </summary>
		[Register ("requestChannelAgentForwarding", "(Lcom/trilead/ssh2/channel/Channel;Lcom/trilead/ssh2/AuthAgentCallback;)Z", "GetRequestChannelAgentForwarding_Lcom_trilead_ssh2_channel_Channel_Lcom_trilead_ssh2_AuthAgentCallback_Handler")]
		public virtual unsafe bool RequestChannelAgentForwarding (global::Com.Trilead.Ssh2.Channel.Channel p0, global::Com.Trilead.Ssh2.IAuthAgentCallback p1)
		{
			const string __id = "requestChannelAgentForwarding.(Lcom/trilead/ssh2/channel/Channel;Lcom/trilead/ssh2/AuthAgentCallback;)Z";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				// As with RegisterThread, the callback must be a Java.Lang.Object for the cast to
				// succeed. A null callback is sent as a zero handle.
				__args [1] = new JniArgumentValue (p1 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p1).Handle);
				return _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, __args);
			} finally {
			}
		}

		/// <summary>
		/// Cached delegate for requestChannelTrileadPing.
		/// </summary>
		static Delegate cb_requestChannelTrileadPing_Lcom_trilead_ssh2_channel_Channel_;
#pragma warning disable 0169
		static Delegate GetRequestChannelTrileadPing_Lcom_trilead_ssh2_channel_Channel_Handler ()
		{
			if (cb_requestChannelTrileadPing_Lcom_trilead_ssh2_channel_Channel_ == null)
				cb_requestChannelTrileadPing_Lcom_trilead_ssh2_channel_Channel_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_RequestChannelTrileadPing_Lcom_trilead_ssh2_channel_Channel_);
			return cb_requestChannelTrileadPing_Lcom_trilead_ssh2_channel_Channel_;
		}

		/// <summary>
		/// Entry for requestChannelTrileadPing from Java, with one Channel argument.
		/// </summary>
		static void n_RequestChannelTrileadPing_Lcom_trilead_ssh2_channel_Channel_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Trilead.Ssh2.Channel.ChannelManager __this = global::Java.Lang.Object.GetObject<global::Com.Trilead.Ssh2.Channel.ChannelManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Com.Trilead.Ssh2.Channel.Channel p0 = global::Java.Lang.Object.GetObject<global::Com.Trilead.Ssh2.Channel.Channel> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.RequestChannelTrileadPing (p0);
		}
#pragma warning restore 0169

		/// <summary>
		/// Passes one Channel to the Java requestChannelTrileadPing. Its handle is borrowed and is
		/// not released here.
		/// </summary>
		[Register ("requestChannelTrileadPing", "(Lcom/trilead/ssh2/channel/Channel;)V", "GetRequestChannelTrileadPing_Lcom_trilead_ssh2_channel_Channel_Handler")]
		public virtual unsafe void RequestChannelTrileadPing (global::Com.Trilead.Ssh2.Channel.Channel p0)
		{
			const string __id = "requestChannelTrileadPing.(Lcom/trilead/ssh2/channel/Channel;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
			}
		}

		/// <summary>
		/// Cached delegate for requestExecCommand.
		/// </summary>
		static Delegate cb_requestExecCommand_Lcom_trilead_ssh2_channel_Channel_Ljava_lang_String_;
#pragma warning disable 0169
		static Delegate GetRequestExecCommand_Lcom_trilead_ssh2_channel_Channel_Ljava_lang_String_Handler ()
		{
			if (cb_requestExecCommand_Lcom_trilead_ssh2_channel_Channel_Ljava_lang_String_ == null)
				cb_requestExecCommand_Lcom_trilead_ssh2_channel_Channel_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, IntPtr>) n_RequestExecCommand_Lcom_trilead_ssh2_channel_Channel_Ljava_lang_String_);
			return cb_requestExecCommand_Lcom_trilead_ssh2_channel_Channel_Ljava_lang_String_;
		}

		/// <summary>
		/// Entry for requestExecCommand from Java. It converts the Channel and the string, then
		/// calls the override.
		/// </summary>
		static void n_RequestExecCommand_Lcom_trilead_ssh2_channel_Channel_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
		{
			global::Com.Trilead.Ssh2.Channel.ChannelManager __this = global::Java.Lang.Object.GetObject<global::Com.Trilead.Ssh2.Channel.ChannelManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Com.Trilead.Ssh2.Channel.Channel p0 = global::Java.Lang.Object.GetObject<global::Com.Trilead.Ssh2.Channel.Channel> (native_p0, JniHandleOwnership.DoNotTransfer);
			string p1 = Android.Runtime.JNIEnv.GetString (native_p1, JniHandleOwnership.DoNotTransfer);
			__this.RequestExecCommand (p0, p1);
		}
#pragma warning restore 0169

		/// <summary>
		/// Passes a Channel and the string p1 to the Java requestExecCommand.
		/// </summary>
		[Register ("requestExecCommand", "(Lcom/trilead/ssh2/channel/Channel;Ljava/lang/String;)V", "GetRequestExecCommand_Lcom_trilead_ssh2_channel_Channel_Ljava_lang_String_Handler")]
		public virtual unsafe void RequestExecCommand (global::Com.Trilead.Ssh2.Channel.Channel p0, string p1)
		{
			const string __id = "requestExecCommand.(Lcom/trilead/ssh2/channel/Channel;Ljava/lang/String;)V";
			// Creates a local Java copy of p1, which the finally block deletes after the call.
			IntPtr native_p1 = JNIEnv.NewString (p1);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				__args [1] = new JniArgumentValue (native_p1);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_p1);
			}
		}

		/// <summary>
		/// Cached delegate for requestGlobalForward. The Func type has string, int, string and int
		/// arguments and an int result.
		/// </summary>
		static Delegate cb_requestGlobalForward_Ljava_lang_String_ILjava_lang_String_I;
#pragma warning disable 0169
		static Delegate GetRequestGlobalForward_Ljava_lang_String_ILjava_lang_String_IHandler ()
		{
			if (cb_requestGlobalForward_Ljava_lang_String_ILjava_lang_String_I == null)
				cb_requestGlobalForward_Ljava_lang_String_ILjava_lang_String_I = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, int, IntPtr, int, int>) n_RequestGlobalForward_Ljava_lang_String_ILjava_lang_String_I);
			return cb_requestGlobalForward_Ljava_lang_String_ILjava_lang_String_I;
		}

		/// <summary>
		/// Entry for requestGlobalForward from Java. It converts both strings and returns the
		/// override's int unchanged.
		/// </summary>
		static int n_RequestGlobalForward_Ljava_lang_String_ILjava_lang_String_I (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, int p1, IntPtr native_p2, int p3)
		{
			global::Com.Trilead.Ssh2.Channel.ChannelManager __this = global::Java.Lang.Object.GetObject<global::Com.Trilead.Ssh2.Channel.ChannelManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string p0 = Android.Runtime.JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			string p2 = Android.Runtime.JNIEnv.GetString (native_p2, JniHandleOwnership.DoNotTransfer);
			return __this.RequestGlobalForward (p0, p1, p2, p3);
		}
#pragma warning restore 0169

		/// <summary>
		/// Passes two strings and two ints to the Java requestGlobalForward in signature order and
		/// returns its int result.
		/// </summary>
		[Register ("requestGlobalForward", "(Ljava/lang/String;ILjava/lang/String;I)I", "GetRequestGlobalForward_Ljava_lang_String_ILjava_lang_String_IHandler")]
		public virtual unsafe int RequestGlobalForward (string p0, int p1, string p2, int p3)
		{
			const string __id = "requestGlobalForward.(Ljava/lang/String;ILjava/lang/String;I)I";
			IntPtr native_p0 = JNIEnv.NewString (p0);
			IntPtr native_p2 = JNIEnv.NewString (p2);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [4];
				__args [0] = new JniArgumentValue (native_p0);
				__args [1] = new JniArgumentValue (p1);
				__args [2] = new JniArgumentValue (native_p2);
				__args [3] = new JniArgumentValue (p3);
				return _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, __args);
			} finally {
				// Both string references are deleted even when the Java call throws, so no local
				// reference outlives the method.
				JNIEnv.DeleteLocalRef (native_p0);
				JNIEnv.DeleteLocalRef (native_p2);
			}
		}

		/// <summary>
		/// Cached delegate for requestGlobalTrileadPing. It takes no arguments beyond JNIEnv and
		/// this.
		/// </summary>
		static Delegate cb_requestGlobalTrileadPing;
#pragma warning disable 0169
		static Delegate GetRequestGlobalTrileadPingHandler ()
		{
			if (cb_requestGlobalTrileadPing == null)
				cb_requestGlobalTrileadPing = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_RequestGlobalTrileadPing);
			return cb_requestGlobalTrileadPing;
		}

		/// <summary>
		/// Entry for requestGlobalTrileadPing from Java.
		/// </summary>
		static void n_RequestGlobalTrileadPing (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Trilead.Ssh2.Channel.ChannelManager __this = global::Java.Lang.Object.GetObject<global::Com.Trilead.Ssh2.Channel.ChannelManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.RequestGlobalTrileadPing ();
		}
#pragma warning restore 0169

		/// <summary>
		/// Calls the Java requestGlobalTrileadPing with no arguments.
		/// </summary>
		[Register ("requestGlobalTrileadPing", "()V", "GetRequestGlobalTrileadPingHandler")]
		public virtual unsafe void RequestGlobalTrileadPing ()
		{
			const string __id = "requestGlobalTrileadPing.()V";
			try {
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, null);
			} finally {
			}
		}

		/// <summary>
		/// Cached delegate for requestPTY. The Action type has nine IntPtr or int parameters:
		/// JNIEnv, this, the Channel, the string, four ints and the byte-array handle.
		/// </summary>
		static Delegate cb_requestPTY_Lcom_trilead_ssh2_channel_Channel_Ljava_lang_String_IIIIarrayB;
#pragma warning disable 0169
		static Delegate GetRequestPTY_Lcom_trilead_ssh2_channel_Channel_Ljava_lang_String_IIIIarrayBHandler ()
		{
			if (cb_requestPTY_Lcom_trilead_ssh2_channel_Channel_Ljava_lang_String_IIIIarrayB == null)
				cb_requestPTY_Lcom_trilead_ssh2_channel_Channel_Ljava_lang_String_IIIIarrayB = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, IntPtr, int, int, int, int, IntPtr>) n_RequestPTY_Lcom_trilead_ssh2_channel_Channel_Ljava_lang_String_IIIIarrayB);
			return cb_requestPTY_Lcom_trilead_ssh2_channel_Channel_Ljava_lang_String_IIIIarrayB;
		}

		/// <summary>
		/// Entry for requestPTY from Java. It converts the Channel, the string and the byte array,
		/// calls the override, then copies p6 back to the Java array.
		/// </summary>
		static void n_RequestPTY_Lcom_trilead_ssh2_channel_Channel_Ljava_lang_String_IIIIarrayB (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1, int p2, int p3, int p4, int p5, IntPtr native_p6)
		{
			global::Com.Trilead.Ssh2.Channel.ChannelManager __this = global::Java.Lang.Object.GetObject<global::Com.Trilead.Ssh2.Channel.ChannelManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Com.Trilead.Ssh2.Channel.Channel p0 = global::Java.Lang.Object.GetObject<global::Com.Trilead.Ssh2.Channel.Channel> (native_p0, JniHandleOwnership.DoNotTransfer);
			string p1 = Android.Runtime.JNIEnv.GetString (native_p1, JniHandleOwnership.DoNotTransfer);
			// Like the other array arguments, p6 is a managed copy, so the copy-back below is what
			// makes the override's changes visible to Java.
			byte[] p6 = (byte[]) JNIEnv.GetArray (native_p6, JniHandleOwnership.DoNotTransfer, typeof (byte));
			__this.RequestPTY (p0, p1, p2, p3, p4, p5, p6);
			if (p6 != null)
				JNIEnv.CopyArray (p6, native_p6);
		}
#pragma warning restore 0169

		/// <summary>
		/// Passes a Channel, a string, four ints and a byte array to the Java requestPTY. It
		/// carries the most arguments of any method here and mixes both kinds of released
		/// references.
		/// </summary>
		[Register ("requestPTY", "(Lcom/trilead/ssh2/channel/Channel;Ljava/lang/String;IIII[B)V", "GetRequestPTY_Lcom_trilead_ssh2_channel_Channel_Ljava_lang_String_IIIIarrayBHandler")]
		public virtual unsafe void RequestPTY (global::Com.Trilead.Ssh2.Channel.Channel p0, string p1, int p2, int p3, int p4, int p5, byte[] p6)
		{
			const string __id = "requestPTY.(Lcom/trilead/ssh2/channel/Channel;Ljava/lang/String;IIII[B)V";
			IntPtr native_p1 = JNIEnv.NewString (p1);
			IntPtr native_p6 = JNIEnv.NewArray (p6);
			try {
				// Seven slots in the order (Channel, String, int, int, int, int, byte[]), matching
				// the signature (Lcom/trilead/ssh2/channel/Channel;Ljava/lang/String;IIII[B)V.
				JniArgumentValue* __args = stackalloc JniArgumentValue [7];
				__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				__args [1] = new JniArgumentValue (native_p1);
				__args [2] = new JniArgumentValue (p2);
				__args [3] = new JniArgumentValue (p3);
				__args [4] = new JniArgumentValue (p4);
				__args [5] = new JniArgumentValue (p5);
				__args [6] = new JniArgumentValue (native_p6);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				// The string reference is released unconditionally. The array is copied back and
				// released only when p6 was non-null.
				JNIEnv.DeleteLocalRef (native_p1);
				if (p6 != null) {
					JNIEnv.CopyArray (native_p6, p6);
					JNIEnv.DeleteLocalRef (native_p6);
				}
			}
		}

		/// <summary>
		/// Cached delegate for requestShell.
		/// </summary>
		static Delegate cb_requestShell_Lcom_trilead_ssh2_channel_Channel_;
#pragma warning disable 0169
		static Delegate GetRequestShell_Lcom_trilead_ssh2_channel_Channel_Handler ()
		{
			if (cb_requestShell_Lcom_trilead_ssh2_channel_Channel_ == null)
				cb_requestShell_Lcom_trilead_ssh2_channel_Channel_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_RequestShell_Lcom_trilead_ssh2_channel_Channel_);
			return cb_requestShell_Lcom_trilead_ssh2_channel_Channel_;
		}

		/// <summary>
		/// Entry for requestShell from Java, with one Channel argument.
		/// </summary>
		static void n_RequestShell_Lcom_trilead_ssh2_channel_Channel_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Trilead.Ssh2.Channel.ChannelManager __this = global::Java.Lang.Object.GetObject<global::Com.Trilead.Ssh2.Channel.ChannelManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Com.Trilead.Ssh2.Channel.Channel p0 = global::Java.Lang.Object.GetObject<global::Com.Trilead.Ssh2.Channel.Channel> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.RequestShell (p0);
		}
#pragma warning restore 0169

		/// <summary>
		/// Passes one Channel to the Java requestShell. No references are created.
		/// </summary>
		[Register ("requestShell", "(Lcom/trilead/ssh2/channel/Channel;)V", "GetRequestShell_Lcom_trilead_ssh2_channel_Channel_Handler")]
		public virtual unsafe void RequestShell (global::Com.Trilead.Ssh2.Channel.Channel p0)
		{
			const string __id = "requestShell.(Lcom/trilead/ssh2/channel/Channel;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
			}
		}

		/// <summary>
		/// Cached delegate for requestSubSystem.
		/// </summary>
		static Delegate cb_requestSubSystem_Lcom_trilead_ssh2_channel_Channel_Ljava_lang_String_;
#pragma warning disable 0169
		static Delegate GetRequestSubSystem_Lcom_trilead_ssh2_channel_Channel_Ljava_lang_String_Handler ()
		{
			if (cb_requestSubSystem_Lcom_trilead_ssh2_channel_Channel_Ljava_lang_String_ == null)
				cb_requestSubSystem_Lcom_trilead_ssh2_channel_Channel_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, IntPtr>) n_RequestSubSystem_Lcom_trilead_ssh2_channel_Channel_Ljava_lang_String_);
			return cb_requestSubSystem_Lcom_trilead_ssh2_channel_Channel_Ljava_lang_String_;
		}

		/// <summary>
		/// Entry for requestSubSystem from Java. It converts the Channel and the string before
		/// calling the override.
		/// </summary>
		static void n_RequestSubSystem_Lcom_trilead_ssh2_channel_Channel_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
		{
			global::Com.Trilead.Ssh2.Channel.ChannelManager __this = global::Java.Lang.Object.GetObject<global::Com.Trilead.Ssh2.Channel.ChannelManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Com.Trilead.Ssh2.Channel.Channel p0 = global::Java.Lang.Object.GetObject<global::Com.Trilead.Ssh2.Channel.Channel> (native_p0, JniHandleOwnership.DoNotTransfer);
			string p1 = Android.Runtime.JNIEnv.GetString (native_p1, JniHandleOwnership.DoNotTransfer);
			__this.RequestSubSystem (p0, p1);
		}
#pragma warning restore 0169

		/// <summary>
		/// Passes a Channel and the string p1 to the Java requestSubSystem. It releases the string
		/// as RequestExecCommand does.
		/// </summary>
		[Register ("requestSubSystem", "(Lcom/trilead/ssh2/channel/Channel;Ljava/lang/String;)V", "GetRequestSubSystem_Lcom_trilead_ssh2_channel_Channel_Ljava_lang_String_Handler")]
		public virtual unsafe void RequestSubSystem (global::Com.Trilead.Ssh2.Channel.Channel p0, string p1)
		{
			const string __id = "requestSubSystem.(Lcom/trilead/ssh2/channel/Channel;Ljava/lang/String;)V";
			IntPtr native_p1 = JNIEnv.NewString (p1);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				__args [1] = new JniArgumentValue (native_p1);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_p1);
			}
		}

		/// <summary>
		/// Cached delegate for requestX11. The Action type has the Channel, a bool, two string
		/// handles and an int.
		/// </summary>
		static Delegate cb_requestX11_Lcom_trilead_ssh2_channel_Channel_ZLjava_lang_String_Ljava_lang_String_I;
#pragma warning disable 0169
		static Delegate GetRequestX11_Lcom_trilead_ssh2_channel_Channel_ZLjava_lang_String_Ljava_lang_String_IHandler ()
		{
			if (cb_requestX11_Lcom_trilead_ssh2_channel_Channel_ZLjava_lang_String_Ljava_lang_String_I == null)
				cb_requestX11_Lcom_trilead_ssh2_channel_Channel_ZLjava_lang_String_Ljava_lang_String_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, bool, IntPtr, IntPtr, int>) n_RequestX11_Lcom_trilead_ssh2_channel_Channel_ZLjava_lang_String_Ljava_lang_String_I);
			return cb_requestX11_Lcom_trilead_ssh2_channel_Channel_ZLjava_lang_String_Ljava_lang_String_I;
		}

		/// <summary>
		/// Entry for requestX11 from Java. It converts both strings, passes the bool and the int
		/// unchanged, then calls the override.
		/// </summary>
		static void n_RequestX11_Lcom_trilead_ssh2_channel_Channel_ZLjava_lang_String_Ljava_lang_String_I (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, bool p1, IntPtr native_p2, IntPtr native_p3, int p4)
		{
			global::Com.Trilead.Ssh2.Channel.ChannelManager __this = global::Java.Lang.Object.GetObject<global::Com.Trilead.Ssh2.Channel.ChannelManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Com.Trilead.Ssh2.Channel.Channel p0 = global::Java.Lang.Object.GetObject<global::Com.Trilead.Ssh2.Channel.Channel> (native_p0, JniHandleOwnership.DoNotTransfer);
			string p2 = Android.Runtime.JNIEnv.GetString (native_p2, JniHandleOwnership.DoNotTransfer);
			string p3 = Android.Runtime.JNIEnv.GetString (native_p3, JniHandleOwnership.DoNotTransfer);
			__this.RequestX11 (p0, p1, p2, p3, p4);
		}
#pragma warning restore 0169

		/// <summary>
		/// Passes a Channel, the flag p1, the strings p2 and p3, and the int p4 to the Java
		/// requestX11.
		/// </summary>
		[Register ("requestX11", "(Lcom/trilead/ssh2/channel/Channel;ZLjava/lang/String;Ljava/lang/String;I)V", "GetRequestX11_Lcom_trilead_ssh2_channel_Channel_ZLjava_lang_String_Ljava_lang_String_IHandler")]
		public virtual unsafe void RequestX11 (global::Com.Trilead.Ssh2.Channel.Channel p0, bool p1, string p2, string p3, int p4)
		{
			const string __id = "requestX11.(Lcom/trilead/ssh2/channel/Channel;ZLjava/lang/String;Ljava/lang/String;I)V";
			IntPtr native_p2 = JNIEnv.NewString (p2);
			IntPtr native_p3 = JNIEnv.NewString (p3);
			try {
				// Five slots in signature order (Channel, boolean, String, String, int). Only
				// slots 2 and 3 hold references created here.
				JniArgumentValue* __args = stackalloc JniArgumentValue [5];
				__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				__args [1] = new JniArgumentValue (p1);
				__args [2] = new JniArgumentValue (native_p2);
				__args [3] = new JniArgumentValue (native_p3);
				__args [4] = new JniArgumentValue (p4);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_p2);
				JNIEnv.DeleteLocalRef (native_p3);
			}
		}

		/// <summary>
		/// Cached delegate for resizePTY. It takes the Channel and four ints.
		/// </summary>
		static Delegate cb_resizePTY_Lcom_trilead_ssh2_channel_Channel_IIII;
#pragma warning disable 0169
		static Delegate GetResizePTY_Lcom_trilead_ssh2_channel_Channel_IIIIHandler ()
		{
			if (cb_resizePTY_Lcom_trilead_ssh2_channel_Channel_IIII == null)
				cb_resizePTY_Lcom_trilead_ssh2_channel_Channel_IIII = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, int, int, int, int>) n_ResizePTY_Lcom_trilead_ssh2_channel_Channel_IIII);
			return cb_resizePTY_Lcom_trilead_ssh2_channel_Channel_IIII;
		}

		/// <summary>
		/// Entry for resizePTY from Java. The four ints reach the override unchanged.
		/// </summary>
		static void n_ResizePTY_Lcom_trilead_ssh2_channel_Channel_IIII (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, int p1, int p2, int p3, int p4)
		{
			global::Com.Trilead.Ssh2.Channel.ChannelManager __this = global::Java.Lang.Object.GetObject<global::Com.Trilead.Ssh2.Channel.ChannelManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Com.Trilead.Ssh2.Channel.Channel p0 = global::Java.Lang.Object.GetObject<global::Com.Trilead.Ssh2.Channel.Channel> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.ResizePTY (p0, p1, p2, p3, p4);
		}
#pragma warning restore 0169

		/// <summary>
		/// Passes a Channel and four ints to the Java resizePTY. Only the Channel is a reference,
		/// and it is borrowed.
		/// </summary>
		[Register ("resizePTY", "(Lcom/trilead/ssh2/channel/Channel;IIII)V", "GetResizePTY_Lcom_trilead_ssh2_channel_Channel_IIIIHandler")]
		public virtual unsafe void ResizePTY (global::Com.Trilead.Ssh2.Channel.Channel p0, int p1, int p2, int p3, int p4)
		{
			const string __id = "resizePTY.(Lcom/trilead/ssh2/channel/Channel;IIII)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [5];
				__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				__args [1] = new JniArgumentValue (p1);
				__args [2] = new JniArgumentValue (p2);
				__args [3] = new JniArgumentValue (p3);
				__args [4] = new JniArgumentValue (p4);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
			}
		}

		/// <summary>
		/// Cached delegate for sendData.
		/// </summary>
		static Delegate cb_sendData_Lcom_trilead_ssh2_channel_Channel_arrayBII;
#pragma warning disable 0169
		static Delegate GetSendData_Lcom_trilead_ssh2_channel_Channel_arrayBIIHandler ()
		{
			if (cb_sendData_Lcom_trilead_ssh2_channel_Channel_arrayBII == null)
				cb_sendData_Lcom_trilead_ssh2_channel_Channel_arrayBII = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, IntPtr, int, int>) n_SendData_Lcom_trilead_ssh2_channel_Channel_arrayBII);
			return cb_sendData_Lcom_trilead_ssh2_channel_Channel_arrayBII;
		}

		/// <summary>
		/// Entry for sendData from Java. The buffer is copied in for the override and copied back
		/// afterwards, as in GetChannelData.
		/// </summary>
		static void n_SendData_Lcom_trilead_ssh2_channel_Channel_arrayBII (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1, int p2, int p3)
		{
			global::Com.Trilead.Ssh2.Channel.ChannelManager __this = global::Java.Lang.Object.GetObject<global::Com.Trilead.Ssh2.Channel.ChannelManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Com.Trilead.Ssh2.Channel.Channel p0 = global::Java.Lang.Object.GetObject<global::Com.Trilead.Ssh2.Channel.Channel> (native_p0, JniHandleOwnership.DoNotTransfer);
			byte[] p1 = (byte[]) JNIEnv.GetArray (native_p1, JniHandleOwnership.DoNotTransfer, typeof (byte));
			__this.SendData (p0, p1, p2, p3);
			if (p1 != null)
				JNIEnv.CopyArray (p1, native_p1);
		}
#pragma warning restore 0169

		/// <summary>
		/// Passes a Channel, the buffer p1 and the ints p2 and p3 to the Java sendData. p1 goes out
		/// as a Java copy and is refreshed from it after the call.
		/// </summary>
		[Register ("sendData", "(Lcom/trilead/ssh2/channel/Channel;[BII)V", "GetSendData_Lcom_trilead_ssh2_channel_Channel_arrayBIIHandler")]
		public virtual unsafe void SendData (global::Com.Trilead.Ssh2.Channel.Channel p0, byte[] p1, int p2, int p3)
		{
			const string __id = "sendData.(Lcom/trilead/ssh2/channel/Channel;[BII)V";
			IntPtr native_p1 = JNIEnv.NewArray (p1);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [4];
				__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				__args [1] = new JniArgumentValue (native_p1);
				__args [2] = new JniArgumentValue (p2);
				__args [3] = new JniArgumentValue (p3);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				// When p1 is null, no Java array was made, so both the copy and the delete are
				// skipped.
				if (p1 != null) {
					JNIEnv.CopyArray (native_p1, p1);
					JNIEnv.DeleteLocalRef (native_p1);
				}
			}
		}

		/// <summary>
		/// Cached delegate for sendEOF.
		/// </summary>
		static Delegate cb_sendEOF_Lcom_trilead_ssh2_channel_Channel_;
#pragma warning disable 0169
		static Delegate GetSendEOF_Lcom_trilead_ssh2_channel_Channel_Handler ()
		{
			if (cb_sendEOF_Lcom_trilead_ssh2_channel_Channel_ == null)
				cb_sendEOF_Lcom_trilead_ssh2_channel_Channel_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SendEOF_Lcom_trilead_ssh2_channel_Channel_);
			return cb_sendEOF_Lcom_trilead_ssh2_channel_Channel_;
		}

		/// <summary>
		/// Entry for sendEOF from Java, with one Channel argument.
		/// </summary>
		static void n_SendEOF_Lcom_trilead_ssh2_channel_Channel_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Trilead.Ssh2.Channel.ChannelManager __this = global::Java.Lang.Object.GetObject<global::Com.Trilead.Ssh2.Channel.ChannelManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Com.Trilead.Ssh2.Channel.Channel p0 = global::Java.Lang.Object.GetObject<global::Com.Trilead.Ssh2.Channel.Channel> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.SendEOF (p0);
		}
#pragma warning restore 0169

		/// <summary>
		/// Passes one Channel to the Java sendEOF.
		/// </summary>
		[Register ("sendEOF", "(Lcom/trilead/ssh2/channel/Channel;)V", "GetSendEOF_Lcom_trilead_ssh2_channel_Channel_Handler")]
		public virtual unsafe void SendEOF (global::Com.Trilead.Ssh2.Channel.Channel p0)
		{
			const string __id = "sendEOF.(Lcom/trilead/ssh2/channel/Channel;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
			}
		}

		/// <summary>
		/// Cached delegate for sendOpenConfirmation.
		/// </summary>
		static Delegate cb_sendOpenConfirmation_Lcom_trilead_ssh2_channel_Channel_;
#pragma warning disable 0169
		static Delegate GetSendOpenConfirmation_Lcom_trilead_ssh2_channel_Channel_Handler ()
		{
			if (cb_sendOpenConfirmation_Lcom_trilead_ssh2_channel_Channel_ == null)
				cb_sendOpenConfirmation_Lcom_trilead_ssh2_channel_Channel_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SendOpenConfirmation_Lcom_trilead_ssh2_channel_Channel_);
			return cb_sendOpenConfirmation_Lcom_trilead_ssh2_channel_Channel_;
		}

		/// <summary>
		/// Entry for sendOpenConfirmation from Java.
		/// </summary>
		static void n_SendOpenConfirmation_Lcom_trilead_ssh2_channel_Channel_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Trilead.Ssh2.Channel.ChannelManager __this = global::Java.Lang.Object.GetObject<global::Com.Trilead.Ssh2.Channel.ChannelManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Com.Trilead.Ssh2.Channel.Channel p0 = global::Java.Lang.Object.GetObject<global::Com.Trilead.Ssh2.Channel.Channel> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.SendOpenConfirmation (p0);
		}
#pragma warning restore 0169

		/// <summary>
		/// Passes one Channel to the Java sendOpenConfirmation. A null Channel is sent as a zero
		/// handle.
		/// </summary>
		[Register ("sendOpenConfirmation", "(Lcom/trilead/ssh2/channel/Channel;)V", "GetSendOpenConfirmation_Lcom_trilead_ssh2_channel_Channel_Handler")]
		public virtual unsafe void SendOpenConfirmation (global::Com.Trilead.Ssh2.Channel.Channel p0)
		{
			const string __id = "sendOpenConfirmation.(Lcom/trilead/ssh2/channel/Channel;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
			}
		}

		/// <summary>
		/// Cached delegate for unRegisterX11Cookie. It takes a string handle and a bool.
		/// </summary>
		static Delegate cb_unRegisterX11Cookie_Ljava_lang_String_Z;
#pragma warning disable 0169
		static Delegate GetUnRegisterX11Cookie_Ljava_lang_String_ZHandler ()
		{
			if (cb_unRegisterX11Cookie_Ljava_lang_String_Z == null)
				cb_unRegisterX11Cookie_Ljava_lang_String_Z = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, bool>) n_UnRegisterX11Cookie_Ljava_lang_String_Z);
			return cb_unRegisterX11Cookie_Ljava_lang_String_Z;
		}

		/// <summary>
		/// Entry for unRegisterX11Cookie from Java. It converts the string, passes the bool, then
		/// calls the override.
		/// </summary>
		static void n_UnRegisterX11Cookie_Ljava_lang_String_Z (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, bool p1)
		{
			global::Com.Trilead.Ssh2.Channel.ChannelManager __this = global::Java.Lang.Object.GetObject<global::Com.Trilead.Ssh2.Channel.ChannelManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string p0 = Android.Runtime.JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.UnRegisterX11Cookie (p0, p1);
		}
#pragma warning restore 0169

		/// <summary>
		/// Passes the string p0 and the flag p1 to the Java unRegisterX11Cookie, releasing only the
		/// string reference.
		/// </summary>
		[Register ("unRegisterX11Cookie", "(Ljava/lang/String;Z)V", "GetUnRegisterX11Cookie_Ljava_lang_String_ZHandler")]
		public virtual unsafe void UnRegisterX11Cookie (string p0, bool p1)
		{
			const string __id = "unRegisterX11Cookie.(Ljava/lang/String;Z)V";
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_p0);
				__args [1] = new JniArgumentValue (p1);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		/// <summary>
		/// Cached delegate for waitForCondition. In Func&lt;IntPtr, IntPtr, IntPtr, long, int,
		/// int&gt;, the long is the Java J parameter and the final int is the result.
		/// </summary>
		static Delegate cb_waitForCondition_Lcom_trilead_ssh2_channel_Channel_JI;
#pragma warning disable 0169
		static Delegate GetWaitForCondition_Lcom_trilead_ssh2_channel_Channel_JIHandler ()
		{
			if (cb_waitForCondition_Lcom_trilead_ssh2_channel_Channel_JI == null)
				cb_waitForCondition_Lcom_trilead_ssh2_channel_Channel_JI = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, long, int, int>) n_WaitForCondition_Lcom_trilead_ssh2_channel_Channel_JI);
			return cb_waitForCondition_Lcom_trilead_ssh2_channel_Channel_JI;
		}

		/// <summary>
		/// Entry for waitForCondition from Java. It passes the long and the int through and returns
		/// the override's int.
		/// </summary>
		static int n_WaitForCondition_Lcom_trilead_ssh2_channel_Channel_JI (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, long p1, int p2)
		{
			global::Com.Trilead.Ssh2.Channel.ChannelManager __this = global::Java.Lang.Object.GetObject<global::Com.Trilead.Ssh2.Channel.ChannelManager> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Com.Trilead.Ssh2.Channel.Channel p0 = global::Java.Lang.Object.GetObject<global::Com.Trilead.Ssh2.Channel.Channel> (native_p0, JniHandleOwnership.DoNotTransfer);
			return __this.WaitForCondition (p0, p1, p2);
		}
#pragma warning restore 0169

		[Register ("waitForCondition", "(Lcom/trilead/ssh2/channel/Channel;JI)I", "GetWaitForCondition_Lcom_trilead_ssh2_channel_Channel_JIHandler")]
		public virtual unsafe int WaitForCondition (global::Com.Trilead.Ssh2.Channel.Channel p0, long p1, int p2)
		{
			const string __id = "waitForCondition.(Lcom/trilead/ssh2/channel/Channel;JI)I";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				__args [1] = new JniArgumentValue (p1);
				__args [2] = new JniArgumentValue (p2);
				return _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, __args);
			} finally {
			}
		}

	}
}
