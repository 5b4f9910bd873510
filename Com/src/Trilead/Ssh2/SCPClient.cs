/*
 * Wraps the Java class com/trilead/ssh2/SCPClient so that managed code can build one from a
 * Connection and call its get and put overloads through JNI. Each managed Get or Put turns its
 * arguments into JNI local references and calls the Java method matched by name and signature
 * through the shared _members table. It then releases those references in a finally block. Each
 * overload also has a lazily cached delegate and a static n_ callback, which the runtime uses when
 * Java calls an overload that a managed subclass overrides. The callback turns JNI handles back
 * into managed values and dispatches to the virtual method. Array arguments are copied back after
 * the call on both paths, so changes made by the callee reach the caller.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Trilead.Ssh2 {

	/// <java-name>
	/// com/trilead/ssh2/SCPClient
	/// </java-name>
	[global::Android.Runtime.Register ("com/trilead/ssh2/SCPClient", DoNotGenerateAcw=true)]
	public class SCPClient : global::Java.Lang.Object {


		/// <java-name>
		/// (Lcom/trilead/ssh2/Connection;)V
		/// </java-name>
		[global::Android.Runtime.Register (".ctor", "(Lcom/trilead/ssh2/Connection;)V", "")]
		public unsafe SCPClient (global::Com.Trilead.Ssh2.Connection p0)
			: base (global::System.IntPtr.Zero, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)
		{
			// The base constructor is given IntPtr.Zero, so a nonzero handle here means the Java
			// peer was already attached while this object was being created. Returning early
			// avoids creating a second Java instance.
			if (((global::Java.Lang.Object) this).Handle != global::System.IntPtr.Zero)
				return;

			// One slot for the single Connection argument; the slot count must match the parameter
			// count in the JNI signature "(Lcom/trilead/ssh2/Connection;)V".
			global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
			// A null connection is passed to Java as a null reference (IntPtr.Zero). Otherwise the
			// wrapper's existing handle is borrowed without taking ownership.
			__args [0] = new global::Java.Interop.JniArgumentValue ((p0 == null) ? global::System.IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
			// Passing the runtime type rather than typeof(SCPClient) lets a managed subclass get
			// an instance of its own Java-side class instead of the plain Java class.
			var __r = _members.InstanceMethods.StartCreateInstance ("(Lcom/trilead/ssh2/Connection;)V", ((object) this).GetType (), __args);
			// TransferLocalRef makes this wrapper take over the local reference returned above, so
			// it is turned into the object's own handle rather than leaked. This must happen
			// before FinishCreateInstance, which uses this object's handle.
			SetHandle (__r.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
			// Runs the Java constructor on the instance allocated above, with the same signature
			// and arguments; splitting start and finish lets the handle be bound before the
			// constructor body runs.
			_members.InstanceMethods.FinishCreateInstance ("(Lcom/trilead/ssh2/Connection;)V", this, __args);
		}

		/// <summary>
		/// Cached delegate for the (String, OutputStream) get callback; it stays null until the
		/// runtime first asks for the handler.
		/// </summary>
		static Delegate cb_get_Ljava_lang_String_Ljava_io_OutputStream_;
#pragma warning disable 0169
		/// <summary>
		/// The runtime finds this handler through the name in the Register attribute on Get(string,
		/// Stream). It creates the delegate on the first call and returns the same instance
		/// afterwards.
		/// </summary>
		static Delegate GetGet_Ljava_lang_String_Ljava_io_OutputStream_Handler ()
		{
			if (cb_get_Ljava_lang_String_Ljava_io_OutputStream_ == null)
				cb_get_Ljava_lang_String_Ljava_io_OutputStream_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, IntPtr>) n_Get_Ljava_lang_String_Ljava_io_OutputStream_);
			return cb_get_Ljava_lang_String_Ljava_io_OutputStream_;
		}

		/// <summary>
		/// Entry point from Java. The four pointers are the JNI environment, the Java object and
		/// the two Java arguments, in the order given by the signature.
		/// </summary>
		static void n_Get_Ljava_lang_String_Ljava_io_OutputStream_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
		{
			// DoNotTransfer leaves the incoming reference owned by the JNI call frame. The lookup
			// returns the managed peer for that Java object, so the virtual call below reaches any
			// managed override.
			global::Com.Trilead.Ssh2.SCPClient __this = global::Java.Lang.Object.GetObject<global::Com.Trilead.Ssh2.SCPClient> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			// The Java string is copied into a managed string; a null Java reference gives a null
			// string.
			string p0 = JNIEnv.GetString (native_p0, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			// Wraps the Java OutputStream so the managed method sees an ordinary writable
			// System.IO.Stream.
			global::System.IO.Stream p1 = global::Android.Runtime.OutputStreamInvoker.FromJniHandle (native_p1, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			// Virtual dispatch means a managed subclass override runs here, not just the Java
			// method.
			__this.Get (p0, p1);
		}
#pragma warning restore 0169

		/// <summary>
		/// The third Register argument names the handler getter above, which ties this managed
		/// method to the Java method get with a (String, OutputStream) signature.
		/// </summary>
		[global::Android.Runtime.Register ("get", "(Ljava/lang/String;Ljava/io/OutputStream;)V", "GetGet_Ljava_lang_String_Ljava_io_OutputStream_Handler")]
		public unsafe virtual void Get (string p0, global::System.IO.Stream p1)
		{
			// A new Java string is created as a local reference and must be deleted in the finally
			// block below.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			// The managed stream is exposed to Java as an OutputStream local reference. Java
			// writes made during the call go into p1 through this adapter.
			IntPtr native_p1 = global::Android.Runtime.OutputStreamAdapter.ToLocalJniHandle (p1);
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [2];
				__args [0] = new global::Java.Interop.JniArgumentValue (native_p0);
				__args [1] = new global::Java.Interop.JniArgumentValue (native_p1);
				// The string key combines the Java method name and its JNI signature. _members
				// resolves and caches the method ID from this key on the class it represents.
				_members.InstanceMethods.InvokeVirtualVoidMethod ("get.(Ljava/lang/String;Ljava/io/OutputStream;)V", this, __args);
			} finally {
				// Local references are deleted even when the Java call throws. Without this,
				// repeated calls on one thread would fill the JNI local reference table.
				JNIEnv.DeleteLocalRef (native_p0);
				JNIEnv.DeleteLocalRef (native_p1);
			}
		}

		/// <summary>
		/// Cached delegate for the (String, String) get callback, created lazily by the getter
		/// below.
		/// </summary>
		static Delegate cb_get_Ljava_lang_String_Ljava_lang_String_;
#pragma warning disable 0169
		static Delegate GetGet_Ljava_lang_String_Ljava_lang_String_Handler ()
		{
			if (cb_get_Ljava_lang_String_Ljava_lang_String_ == null)
				cb_get_Ljava_lang_String_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, IntPtr>) n_Get_Ljava_lang_String_Ljava_lang_String_);
			return cb_get_Ljava_lang_String_Ljava_lang_String_;
		}

		/// <summary>
		/// Both Java strings are converted to managed strings before the virtual Get runs. No array
		/// is involved, so nothing is copied back afterwards.
		/// </summary>
		static void n_Get_Ljava_lang_String_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
		{
			global::Com.Trilead.Ssh2.SCPClient __this = global::Java.Lang.Object.GetObject<global::Com.Trilead.Ssh2.SCPClient> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			string p0 = JNIEnv.GetString (native_p0, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			string p1 = JNIEnv.GetString (native_p1, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			__this.Get (p0, p1);
		}
#pragma warning restore 0169

		/// <summary>
		/// Maps to the Java get overload taking two strings; the managed method forwards p0 and p1
		/// unchanged in that order.
		/// </summary>
		[global::Android.Runtime.Register ("get", "(Ljava/lang/String;Ljava/lang/String;)V", "GetGet_Ljava_lang_String_Ljava_lang_String_Handler")]
		public unsafe virtual void Get (string p0, string p1)
		{
			IntPtr native_p0 = JNIEnv.NewString (p0);
			// Each argument gets its own local reference. The finally block deletes both of them,
			// so the numbers of creations and deletions always match.
			IntPtr native_p1 = JNIEnv.NewString (p1);
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [2];
				__args [0] = new global::Java.Interop.JniArgumentValue (native_p0);
				__args [1] = new global::Java.Interop.JniArgumentValue (native_p1);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("get.(Ljava/lang/String;Ljava/lang/String;)V", this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
				JNIEnv.DeleteLocalRef (native_p1);
			}
		}

		/// <summary>
		/// Cached delegate for the get callback whose first parameter is a Java String array.
		/// </summary>
		static Delegate cb_get_arrayLjava_lang_String_Ljava_lang_String_;
#pragma warning disable 0169
		static Delegate GetGet_arrayLjava_lang_String_Ljava_lang_String_Handler ()
		{
			if (cb_get_arrayLjava_lang_String_Ljava_lang_String_ == null)
				cb_get_arrayLjava_lang_String_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, IntPtr>) n_Get_arrayLjava_lang_String_Ljava_lang_String_);
			return cb_get_arrayLjava_lang_String_Ljava_lang_String_;
		}

		/// <summary>
		/// Unlike the string-only callbacks, this one passes a managed copy of a Java array. It
		/// writes that copy back after the call.
		/// </summary>
		static void n_Get_arrayLjava_lang_String_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
		{
			global::Com.Trilead.Ssh2.SCPClient __this = global::Java.Lang.Object.GetObject<global::Com.Trilead.Ssh2.SCPClient> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			// GetArray builds a managed string[] holding copies of the Java array's elements.
			// Changes to it do not affect Java until they are copied back.
			string[] p0 = (string[]) JNIEnv.GetArray (native_p0, global::Android.Runtime.JniHandleOwnership.DoNotTransfer, typeof (string));
			string p1 = JNIEnv.GetString (native_p1, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			__this.Get (p0, p1);
			// After the managed Get returns, its copy of the array is written back into the Java
			// array, so element changes made by an override reach the Java caller. A null array
			// has nothing to copy.
			if (p0 != null)
				JNIEnv.CopyArray (p0, native_p0);
		}
#pragma warning restore 0169

		/// <summary>
		/// Maps to the Java get overload taking a String array and a String. The array is
		/// marshalled by copy in both directions around the call.
		/// </summary>
		[global::Android.Runtime.Register ("get", "([Ljava/lang/String;Ljava/lang/String;)V", "GetGet_arrayLjava_lang_String_Ljava_lang_String_Handler")]
		public unsafe virtual void Get (string[] p0, string p1)
		{
			// NewArray builds a new Java String[] from the managed elements. For a three-element
			// p0, Java receives its own three-element array.
			IntPtr native_p0 = JNIEnv.NewArray (p0);
			IntPtr native_p1 = JNIEnv.NewString (p1);
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [2];
				__args [0] = new global::Java.Interop.JniArgumentValue (native_p0);
				__args [1] = new global::Java.Interop.JniArgumentValue (native_p1);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("get.([Ljava/lang/String;Ljava/lang/String;)V", this, __args);
			} finally {
				// Before the Java array reference is released, its current elements are copied
				// into p0. In this way changes Java made to the array during get show up in the
				// caller's array. Both steps are skipped when p0 is null.
				if (p0 != null) {
					JNIEnv.CopyArray (native_p0, p0);
					JNIEnv.DeleteLocalRef (native_p0);
				}
				JNIEnv.DeleteLocalRef (native_p1);
			}
		}

		/// <summary>
		/// Cached delegate for the put callback taking a byte array and two strings.
		/// </summary>
		static Delegate cb_put_arrayBLjava_lang_String_Ljava_lang_String_;
#pragma warning disable 0169
		static Delegate GetPut_arrayBLjava_lang_String_Ljava_lang_String_Handler ()
		{
			if (cb_put_arrayBLjava_lang_String_Ljava_lang_String_ == null)
				cb_put_arrayBLjava_lang_String_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, IntPtr, IntPtr>) n_Put_arrayBLjava_lang_String_Ljava_lang_String_);
			return cb_put_arrayBLjava_lang_String_Ljava_lang_String_;
		}

		/// <summary>
		/// Five pointers: the environment, the Java object, and the byte array plus the two strings
		/// from the signature "([BLjava/lang/String;Ljava/lang/String;)V".
		/// </summary>
		static void n_Put_arrayBLjava_lang_String_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1, IntPtr native_p2)
		{
			global::Com.Trilead.Ssh2.SCPClient __this = global::Java.Lang.Object.GetObject<global::Com.Trilead.Ssh2.SCPClient> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			// The Java byte[] is copied into a new managed byte[] of the same length; a null Java
			// array gives null.
			byte[] p0 = (byte[]) JNIEnv.GetArray (native_p0, global::Android.Runtime.JniHandleOwnership.DoNotTransfer, typeof (byte));
			string p1 = JNIEnv.GetString (native_p1, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			string p2 = JNIEnv.GetString (native_p2, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			__this.Put (p0, p1, p2);
			// Copies the managed bytes back into the Java array after Put, so byte changes made by
			// a managed override are seen by Java.
			if (p0 != null)
				JNIEnv.CopyArray (p0, native_p0);
		}
#pragma warning restore 0169

		/// <summary>
		/// Maps to the Java put overload taking a byte array and two strings. The bytes are
		/// marshalled by copy to Java and copied back after the call.
		/// </summary>
		[global::Android.Runtime.Register ("put", "([BLjava/lang/String;Ljava/lang/String;)V", "GetPut_arrayBLjava_lang_String_Ljava_lang_String_Handler")]
		public unsafe virtual void Put (byte[] p0, string p1, string p2)
		{
			IntPtr native_p0 = JNIEnv.NewArray (p0);
			IntPtr native_p1 = JNIEnv.NewString (p1);
			IntPtr native_p2 = JNIEnv.NewString (p2);
			try {
				// Three slots, one for each parameter in the signature: the byte array and the two
				// strings.
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [3];
				__args [0] = new global::Java.Interop.JniArgumentValue (native_p0);
				__args [1] = new global::Java.Interop.JniArgumentValue (native_p1);
				__args [2] = new global::Java.Interop.JniArgumentValue (native_p2);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("put.([BLjava/lang/String;Ljava/lang/String;)V", this, __args);
			} finally {
				// The Java byte array is copied back into p0 before it is released, so p0 holds
				// whatever the Java method left in it. For null p0 no Java array reference is
				// used, and this step is skipped.
				if (p0 != null) {
					JNIEnv.CopyArray (native_p0, p0);
					JNIEnv.DeleteLocalRef (native_p0);
				}
				JNIEnv.DeleteLocalRef (native_p1);
				JNIEnv.DeleteLocalRef (native_p2);
			}
		}

		/// <summary>
		/// Cached delegate for the put callback taking a byte array and three strings.
		/// </summary>
		static Delegate cb_put_arrayBLjava_lang_String_Ljava_lang_String_Ljava_lang_String_;
#pragma warning disable 0169
		static Delegate GetPut_arrayBLjava_lang_String_Ljava_lang_String_Ljava_lang_String_Handler ()
		{
			if (cb_put_arrayBLjava_lang_String_Ljava_lang_String_Ljava_lang_String_ == null)
				cb_put_arrayBLjava_lang_String_Ljava_lang_String_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, IntPtr, IntPtr, IntPtr>) n_Put_arrayBLjava_lang_String_Ljava_lang_String_Ljava_lang_String_);
			return cb_put_arrayBLjava_lang_String_Ljava_lang_String_Ljava_lang_String_;
		}

		/// <summary>
		/// Same shape as the three-argument byte-array callback, with one more string converted
		/// before the virtual Put call.
		/// </summary>
		static void n_Put_arrayBLjava_lang_String_Ljava_lang_String_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1, IntPtr native_p2, IntPtr native_p3)
		{
			global::Com.Trilead.Ssh2.SCPClient __this = global::Java.Lang.Object.GetObject<global::Com.Trilead.Ssh2.SCPClient> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			byte[] p0 = (byte[]) JNIEnv.GetArray (native_p0, global::Android.Runtime.JniHandleOwnership.DoNotTransfer, typeof (byte));
			string p1 = JNIEnv.GetString (native_p1, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			string p2 = JNIEnv.GetString (native_p2, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			string p3 = JNIEnv.GetString (native_p3, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			__this.Put (p0, p1, p2, p3);
			if (p0 != null)
				JNIEnv.CopyArray (p0, native_p0);
		}
#pragma warning restore 0169

		/// <summary>
		/// Maps to the Java put overload taking a byte array and three strings. The argument order
		/// p0 to p3 must match the JNI signature string exactly.
		/// </summary>
		[global::Android.Runtime.Register ("put", "([BLjava/lang/String;Ljava/lang/String;Ljava/lang/String;)V", "GetPut_arrayBLjava_lang_String_Ljava_lang_String_Ljava_lang_String_Handler")]
		public unsafe virtual void Put (byte[] p0, string p1, string p2, string p3)
		{
			IntPtr native_p0 = JNIEnv.NewArray (p0);
			IntPtr native_p1 = JNIEnv.NewString (p1);
			IntPtr native_p2 = JNIEnv.NewString (p2);
			IntPtr native_p3 = JNIEnv.NewString (p3);
			try {
				// Four slots: slot 0 holds the byte array reference and slots 1 to 3 hold the
				// strings.
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [4];
				__args [0] = new global::Java.Interop.JniArgumentValue (native_p0);
				__args [1] = new global::Java.Interop.JniArgumentValue (native_p1);
				__args [2] = new global::Java.Interop.JniArgumentValue (native_p2);
				__args [3] = new global::Java.Interop.JniArgumentValue (native_p3);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("put.([BLjava/lang/String;Ljava/lang/String;Ljava/lang/String;)V", this, __args);
			} finally {
				// The array copy-back happens before the local reference is deleted, since
				// CopyArray reads through native_p0.
				if (p0 != null) {
					JNIEnv.CopyArray (native_p0, p0);
					JNIEnv.DeleteLocalRef (native_p0);
				}
				JNIEnv.DeleteLocalRef (native_p1);
				JNIEnv.DeleteLocalRef (native_p2);
				JNIEnv.DeleteLocalRef (native_p3);
			}
		}

		/// <summary>
		/// Cached delegate for the put callback taking two strings.
		/// </summary>
		static Delegate cb_put_Ljava_lang_String_Ljava_lang_String_;
#pragma warning disable 0169
		static Delegate GetPut_Ljava_lang_String_Ljava_lang_String_Handler ()
		{
			if (cb_put_Ljava_lang_String_Ljava_lang_String_ == null)
				cb_put_Ljava_lang_String_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, IntPtr>) n_Put_Ljava_lang_String_Ljava_lang_String_);
			return cb_put_Ljava_lang_String_Ljava_lang_String_;
		}

		/// <summary>
		/// Both strings are converted and passed on; there is no array, so the callback has no
		/// copy-back step.
		/// </summary>
		static void n_Put_Ljava_lang_String_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
		{
			global::Com.Trilead.Ssh2.SCPClient __this = global::Java.Lang.Object.GetObject<global::Com.Trilead.Ssh2.SCPClient> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			string p0 = JNIEnv.GetString (native_p0, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			string p1 = JNIEnv.GetString (native_p1, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			__this.Put (p0, p1);
		}
#pragma warning restore 0169

		/// <summary>
		/// Maps to the Java put overload taking two strings and forwards them in order.
		/// </summary>
		[global::Android.Runtime.Register ("put", "(Ljava/lang/String;Ljava/lang/String;)V", "GetPut_Ljava_lang_String_Ljava_lang_String_Handler")]
		public unsafe virtual void Put (string p0, string p1)
		{
			IntPtr native_p0 = JNIEnv.NewString (p0);
			IntPtr native_p1 = JNIEnv.NewString (p1);
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [2];
				__args [0] = new global::Java.Interop.JniArgumentValue (native_p0);
				__args [1] = new global::Java.Interop.JniArgumentValue (native_p1);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("put.(Ljava/lang/String;Ljava/lang/String;)V", this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
				JNIEnv.DeleteLocalRef (native_p1);
			}
		}

		/// <summary>
		/// Cached delegate for the put callback taking three strings.
		/// </summary>
		static Delegate cb_put_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_;
#pragma warning disable 0169
		static Delegate GetPut_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Handler ()
		{
			if (cb_put_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_ == null)
				cb_put_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, IntPtr, IntPtr>) n_Put_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_);
			return cb_put_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_;
		}

		static void n_Put_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1, IntPtr native_p2)
		{
			global::Com.Trilead.Ssh2.SCPClient __this = global::Java.Lang.Object.GetObject<global::Com.Trilead.Ssh2.SCPClient> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			string p0 = JNIEnv.GetString (native_p0, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			string p1 = JNIEnv.GetString (native_p1, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			string p2 = JNIEnv.GetString (native_p2, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			__this.Put (p0, p1, p2);
		}
#pragma warning restore 0169

		/// <summary>
		/// Maps to the Java put overload taking three strings. Each one becomes a local reference
		/// that is released in the finally block.
		/// </summary>
		[global::Android.Runtime.Register ("put", "(Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;)V", "GetPut_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Handler")]
		public unsafe virtual void Put (string p0, string p1, string p2)
		{
			IntPtr native_p0 = JNIEnv.NewString (p0);
			IntPtr native_p1 = JNIEnv.NewString (p1);
			IntPtr native_p2 = JNIEnv.NewString (p2);
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [3];
				__args [0] = new global::Java.Interop.JniArgumentValue (native_p0);
				__args [1] = new global::Java.Interop.JniArgumentValue (native_p1);
				__args [2] = new global::Java.Interop.JniArgumentValue (native_p2);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("put.(Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;)V", this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
				JNIEnv.DeleteLocalRef (native_p1);
				JNIEnv.DeleteLocalRef (native_p2);
			}
		}

		/// <summary>
		/// Cached delegate for the put callback taking four strings; its Action type has six IntPtr
		/// parameters, namely the environment, the object and four arguments.
		/// </summary>
		static Delegate cb_put_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_;
#pragma warning disable 0169
		static Delegate GetPut_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Handler ()
		{
			if (cb_put_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_ == null)
				cb_put_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, IntPtr, IntPtr, IntPtr>) n_Put_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_);
			return cb_put_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_;
		}

		static void n_Put_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1, IntPtr native_p2, IntPtr native_p3)
		{
			global::Com.Trilead.Ssh2.SCPClient __this = global::Java.Lang.Object.GetObject<global::Com.Trilead.Ssh2.SCPClient> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			string p0 = JNIEnv.GetString (native_p0, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			string p1 = JNIEnv.GetString (native_p1, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			string p2 = JNIEnv.GetString (native_p2, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			string p3 = JNIEnv.GetString (native_p3, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			__this.Put (p0, p1, p2, p3);
		}
#pragma warning restore 0169

		/// <summary>
		/// Maps to the Java put overload taking four strings; the stack buffer and the signature
		/// both have four argument slots.
		/// </summary>
		[global::Android.Runtime.Register ("put", "(Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;)V", "GetPut_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Handler")]
		public unsafe virtual void Put (string p0, string p1, string p2, string p3)
		{
			IntPtr native_p0 = JNIEnv.NewString (p0);
			IntPtr native_p1 = JNIEnv.NewString (p1);
			IntPtr native_p2 = JNIEnv.NewString (p2);
			IntPtr native_p3 = JNIEnv.NewString (p3);
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [4];
				__args [0] = new global::Java.Interop.JniArgumentValue (native_p0);
				__args [1] = new global::Java.Interop.JniArgumentValue (native_p1);
				__args [2] = new global::Java.Interop.JniArgumentValue (native_p2);
				__args [3] = new global::Java.Interop.JniArgumentValue (native_p3);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("put.(Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;)V", this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
				JNIEnv.DeleteLocalRef (native_p1);
				JNIEnv.DeleteLocalRef (native_p2);
				JNIEnv.DeleteLocalRef (native_p3);
			}
		}

		/// <summary>
		/// Cached delegate for the put callback taking a String array and a String.
		/// </summary>
		static Delegate cb_put_arrayLjava_lang_String_Ljava_lang_String_;
#pragma warning disable 0169
		static Delegate GetPut_arrayLjava_lang_String_Ljava_lang_String_Handler ()
		{
			if (cb_put_arrayLjava_lang_String_Ljava_lang_String_ == null)
				cb_put_arrayLjava_lang_String_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, IntPtr>) n_Put_arrayLjava_lang_String_Ljava_lang_String_);
			return cb_put_arrayLjava_lang_String_Ljava_lang_String_;
		}

		/// <summary>
		/// Converts the Java String[] into a managed copy, calls the virtual Put and then writes
		/// the copy back.
		/// </summary>
		static void n_Put_arrayLjava_lang_String_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
		{
			global::Com.Trilead.Ssh2.SCPClient __this = global::Java.Lang.Object.GetObject<global::Com.Trilead.Ssh2.SCPClient> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			string[] p0 = (string[]) JNIEnv.GetArray (native_p0, global::Android.Runtime.JniHandleOwnership.DoNotTransfer, typeof (string));
			string p1 = JNIEnv.GetString (native_p1, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			__this.Put (p0, p1);
			// Writes any element changes made by the managed Put back into the Java caller's
			// array.
			if (p0 != null)
				JNIEnv.CopyArray (p0, native_p0);
		}
#pragma warning restore 0169

		/// <summary>
		/// Maps to the Java put overload taking a String array and a String.
		/// </summary>
		[global::Android.Runtime.Register ("put", "([Ljava/lang/String;Ljava/lang/String;)V", "GetPut_arrayLjava_lang_String_Ljava_lang_String_Handler")]
		public unsafe virtual void Put (string[] p0, string p1)
		{
			IntPtr native_p0 = JNIEnv.NewArray (p0);
			IntPtr native_p1 = JNIEnv.NewString (p1);
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [2];
				__args [0] = new global::Java.Interop.JniArgumentValue (native_p0);
				__args [1] = new global::Java.Interop.JniArgumentValue (native_p1);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("put.([Ljava/lang/String;Ljava/lang/String;)V", this, __args);
			} finally {
				// p0 is refreshed from the Java array after the call and the array reference is
				// released. When p0 is null both steps are skipped.
				if (p0 != null) {
					JNIEnv.CopyArray (native_p0, p0);
					JNIEnv.DeleteLocalRef (native_p0);
				}
				JNIEnv.DeleteLocalRef (native_p1);
			}
		}

		/// <summary>
		/// Cached delegate for the put callback taking a String array and two strings.
		/// </summary>
		static Delegate cb_put_arrayLjava_lang_String_Ljava_lang_String_Ljava_lang_String_;
#pragma warning disable 0169
		static Delegate GetPut_arrayLjava_lang_String_Ljava_lang_String_Ljava_lang_String_Handler ()
		{
			if (cb_put_arrayLjava_lang_String_Ljava_lang_String_Ljava_lang_String_ == null)
				cb_put_arrayLjava_lang_String_Ljava_lang_String_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, IntPtr, IntPtr>) n_Put_arrayLjava_lang_String_Ljava_lang_String_Ljava_lang_String_);
			return cb_put_arrayLjava_lang_String_Ljava_lang_String_Ljava_lang_String_;
		}

		static void n_Put_arrayLjava_lang_String_Ljava_lang_String_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1, IntPtr native_p2)
		{
			global::Com.Trilead.Ssh2.SCPClient __this = global::Java.Lang.Object.GetObject<global::Com.Trilead.Ssh2.SCPClient> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			string[] p0 = (string[]) JNIEnv.GetArray (native_p0, global::Android.Runtime.JniHandleOwnership.DoNotTransfer, typeof (string));
			string p1 = JNIEnv.GetString (native_p1, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			string p2 = JNIEnv.GetString (native_p2, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			__this.Put (p0, p1, p2);
			if (p0 != null)
				JNIEnv.CopyArray (p0, native_p0);
		}
#pragma warning restore 0169

		/// <summary>
		/// Maps to the Java put overload taking a String array and two strings. Only the array
		/// argument needs copy-back; the strings are only released.
		/// </summary>
		[global::Android.Runtime.Register ("put", "([Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;)V", "GetPut_arrayLjava_lang_String_Ljava_lang_String_Ljava_lang_String_Handler")]
		public unsafe virtual void Put (string[] p0, string p1, string p2)
		{
			IntPtr native_p0 = JNIEnv.NewArray (p0);
			IntPtr native_p1 = JNIEnv.NewString (p1);
			IntPtr native_p2 = JNIEnv.NewString (p2);
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [3];
				__args [0] = new global::Java.Interop.JniArgumentValue (native_p0);
				__args [1] = new global::Java.Interop.JniArgumentValue (native_p1);
				__args [2] = new global::Java.Interop.JniArgumentValue (native_p2);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("put.([Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;)V", this, __args);
			} finally {
				// Copies the Java array back into p0 and then deletes the reference, in that
				// order, because the copy needs the reference to still be valid.
				if (p0 != null) {
					JNIEnv.CopyArray (native_p0, p0);
					JNIEnv.DeleteLocalRef (native_p0);
				}
				JNIEnv.DeleteLocalRef (native_p1);
				JNIEnv.DeleteLocalRef (native_p2);
			}
		}

		/// <summary>
		/// Cached delegate for the put callback whose first two parameters are String arrays.
		/// </summary>
		static Delegate cb_put_arrayLjava_lang_String_arrayLjava_lang_String_Ljava_lang_String_Ljava_lang_String_;
#pragma warning disable 0169
		static Delegate GetPut_arrayLjava_lang_String_arrayLjava_lang_String_Ljava_lang_String_Ljava_lang_String_Handler ()
		{
			if (cb_put_arrayLjava_lang_String_arrayLjava_lang_String_Ljava_lang_String_Ljava_lang_String_ == null)
				cb_put_arrayLjava_lang_String_arrayLjava_lang_String_Ljava_lang_String_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, IntPtr, IntPtr, IntPtr>) n_Put_arrayLjava_lang_String_arrayLjava_lang_String_Ljava_lang_String_Ljava_lang_String_);
			return cb_put_arrayLjava_lang_String_arrayLjava_lang_String_Ljava_lang_String_Ljava_lang_String_;
		}

		/// <summary>
		/// Both array arguments are handled alike: each is copied into a managed string[] before
		/// the call and written back after it.
		/// </summary>
		static void n_Put_arrayLjava_lang_String_arrayLjava_lang_String_Ljava_lang_String_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1, IntPtr native_p2, IntPtr native_p3)
		{
			global::Com.Trilead.Ssh2.SCPClient __this = global::Java.Lang.Object.GetObject<global::Com.Trilead.Ssh2.SCPClient> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			string[] p0 = (string[]) JNIEnv.GetArray (native_p0, global::Android.Runtime.JniHandleOwnership.DoNotTransfer, typeof (string));
			string[] p1 = (string[]) JNIEnv.GetArray (native_p1, global::Android.Runtime.JniHandleOwnership.DoNotTransfer, typeof (string));
			string p2 = JNIEnv.GetString (native_p2, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			string p3 = JNIEnv.GetString (native_p3, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			__this.Put (p0, p1, p2, p3);
			// Writes back the first array; each array is checked for null on its own.
			if (p0 != null)
				JNIEnv.CopyArray (p0, native_p0);
			// Writes back the second array. If p0 is null and p1 is not, p1 is still copied.
			if (p1 != null)
				JNIEnv.CopyArray (p1, native_p1);
		}
#pragma warning restore 0169

		/// <summary>
		/// Maps to the Java put overload taking two String arrays and two strings. This is the only
		/// overload with two arrays that both need copy-back.
		/// </summary>
		[global::Android.Runtime.Register ("put", "([Ljava/lang/String;[Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;)V", "GetPut_arrayLjava_lang_String_arrayLjava_lang_String_Ljava_lang_String_Ljava_lang_String_Handler")]
		public unsafe virtual void Put (string[] p0, string[] p1, string p2, string p3)
		{
			IntPtr native_p0 = JNIEnv.NewArray (p0);
			IntPtr native_p1 = JNIEnv.NewArray (p1);
			IntPtr native_p2 = JNIEnv.NewString (p2);
			IntPtr native_p3 = JNIEnv.NewString (p3);
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [4];
				__args [0] = new global::Java.Interop.JniArgumentValue (native_p0);
				__args [1] = new global::Java.Interop.JniArgumentValue (native_p1);
				__args [2] = new global::Java.Interop.JniArgumentValue (native_p2);
				__args [3] = new global::Java.Interop.JniArgumentValue (native_p3);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("put.([Ljava/lang/String;[Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;)V", this, __args);
			} finally {
				// The first array is refreshed and released only if the caller passed one.
				if (p0 != null) {
					JNIEnv.CopyArray (native_p0, p0);
					JNIEnv.DeleteLocalRef (native_p0);
				}
				// The second array is checked separately, so a null p0 does not stop p1 from being
				// refreshed and released.
				if (p1 != null) {
					JNIEnv.CopyArray (native_p1, p1);
					JNIEnv.DeleteLocalRef (native_p1);
				}
				// The string references are always released, whether or not either array was null.
				JNIEnv.DeleteLocalRef (native_p2);
				JNIEnv.DeleteLocalRef (native_p3);
			}
		}

		/// <summary>
		/// Shared per-class JNI data for com/trilead/ssh2/SCPClient. Every method call and the
		/// constructor above resolve their Java members through this one object.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/trilead/ssh2/SCPClient", typeof (SCPClient));

		/// <summary>
		/// The JNI class reference for the Java class, taken from the shared member table.
		/// </summary>
		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Returns the shared table, so base-class code resolves members against this class.
		/// </summary>
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// The Java class the runtime compares against when deciding how to dispatch to overridden
		/// methods.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		/// <summary>
		/// The managed type paired with the Java class in the shared table; it is used with
		/// ThresholdClass when deciding how to dispatch.
		/// </summary>
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Wraps an existing Java reference without creating a new Java object. transfer decides
		/// whether this wrapper takes ownership of javaReference.
		/// </summary>
		protected SCPClient (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

	}
}
