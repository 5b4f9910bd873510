/*
 * Wraps a Java compression stream object as a managed peer. Each property and method forwards
 * through JNI to the Java instance bound to Handle, looking members up in the shared _members
 * table by "name.signature" strings. Calls go two ways. Managed callers use the public members,
 * which invoke the Java method. When Java calls a method that a managed subclass overrides, it
 * comes back through a static n_ callback, whose delegate a Get...Handler method builds once and
 * caches in a cb_ field. Byte arrays passed to methods travel as separate Java arrays, and their
 * contents are copied back afterwards; temporary references are released in finally blocks.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Jcraft.Jzlib {

	[global::System.Obsolete ("This class is obsoleted in this android platform")]
	[global::Android.Runtime.Register ("com/jcraft/jzlib/ZStream", DoNotGenerateAcw=true)]
	public partial class ZStream : global::Java.Lang.Object {
		/// <summary>
		/// Binds the Java class com/jcraft/jzlib/ZStream to this managed type and caches lookups of
		/// its fields and methods. Every member below names its target by a "name.signature" string
		/// such as "getAdler.()J", so a mistyped string fails only at runtime, when that member is
		/// first used.
		/// </summary>
		static readonly JniPeerMembers _members =             new XAPeerMembers ("com/jcraft/jzlib/ZStream", typeof (ZStream));

		/// <summary>
		/// JNI class handle of the bound Java class, read from the shared _members table so all
		/// callers in this assembly see the same reference.
		/// </summary>
		internal static IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Gives the base Java.Lang.Object the same cached member table that every call in this
		/// class uses.
		/// </summary>
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// Reported to the base type together with ThresholdType. Both describe the class declaring
		/// these bindings rather than the runtime class, so a managed subclass that does not
		/// override them still reports ZStream here.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		/// <summary>
		/// Managed counterpart of ThresholdClass: the type registered with _members, which is
		/// ZStream itself.
		/// </summary>
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Wraps an existing Java object instead of creating one. transfer tells the base whether
		/// this peer takes over javaReference and must release it, or only borrows it.
		/// </summary>
		protected ZStream (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		/// <summary>
		/// Msg reads and writes the Java field msg directly through JNI, bypassing any Java getter
		/// or setter, so no Java method runs when it is accessed.
		/// </summary>
		[Register ("msg")]
		public string Msg {
			get {
				// The field read yields a local reference; TransferLocalRef lets GetString release
				// it after building the managed string, so repeated reads do not fill the JNI
				// local reference table.
				return JNIEnv.GetString (_members.InstanceFields.GetObjectValue ("msg.Ljava/lang/String;", this).Handle, JniHandleOwnership.TransferLocalRef);
			}
			set {
				// NewString builds a Java string from value. The finally below deletes this
				// temporary reference once SetValue has stored it in the field, and also when
				// SetValue throws.
				IntPtr native_value = JNIEnv.NewString (value);
				try {
					_members.InstanceFields.SetValue ("msg.Ljava/lang/String;", this, new JniObjectReference (native_value));
				} finally {
					JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		/// <summary>
		/// NextIn maps straight onto the Java byte-array field next_in. Reading returns the array
		/// the Java object currently holds there; assigning replaces the field with the Java array
		/// handle obtained from value.
		/// </summary>
		[Register ("next_in")]
		public System.Collections.Generic.IList<byte> NextIn {
			get {
				// FromJniHandle takes over the local reference from the field read, as
				// TransferLocalRef requests, and presents the Java byte array as an IList<byte>.
				return JavaArray<byte>.FromJniHandle (_members.InstanceFields.GetObjectValue ("next_in.[B", this).Handle, JniHandleOwnership.TransferLocalRef);
			}
			set {
				// The local handle from ToLocalJniHandle is needed only long enough for SetValue
				// to store it. The finally releases it, while the Java field keeps the array alive
				// on the Java side.
				IntPtr native_value = JavaArray<byte>.ToLocalJniHandle (value);
				try {
					_members.InstanceFields.SetValue ("next_in.[B", this, new JniObjectReference (native_value));
				} finally {
					JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		/// <summary>
		/// Mirrors NextIn for the Java field next_out, with the same ownership rule on read and the
		/// same release of the local handle on write.
		/// </summary>
		[Register ("next_out")]
		public System.Collections.Generic.IList<byte> NextOut {
			get {
				return JavaArray<byte>.FromJniHandle (_members.InstanceFields.GetObjectValue ("next_out.[B", this).Handle, JniHandleOwnership.TransferLocalRef);
			}
			set {
				IntPtr native_value = JavaArray<byte>.ToLocalJniHandle (value);
				try {
					_members.InstanceFields.SetValue ("next_out.[B", this, new JniObjectReference (native_value));
				} finally {
					JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.jcraft.jzlib']/class[@name='ZStream'][@visibility='public']/constructor[@name='ZStream' and count(parameter)=0]"
		[Register (".ctor", "()V", "")]
		public unsafe ZStream () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A non-zero Handle here means this peer was already bound to a Java object before
			// this body ran. Creating a Java instance now would give one peer two Java objects, so
			// the constructor returns.
			if (Handle != IntPtr.Zero)
				return;

			try {
				// Construction is split into StartCreateInstance and FinishCreateInstance, with
				// SetHandle between them, so the peer is bound before construction completes.
				// Passing GetType() instead of ZStream lets a managed subclass get an instance of
				// its own Java class.
				JniObjectReference o = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
				// SetHandle takes over the new local reference (TransferLocalRef) and binds it to
				// this peer. After this, Handle is non-zero, the same condition tested at the top
				// of the constructor.
				SetHandle (o.Handle, JniHandleOwnership.TransferLocalRef);
				// Completes creation with the same no-argument signature "()V" that was given to
				// StartCreateInstance.
				_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
			} finally {
			}
		}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.jcraft.jzlib']/class[@name='ZStream'][@visibility='public']/constructor[@name='ZStream' and count(parameter)=1 and parameter[1][@type='com.jcraft.jzlib.Checksum']]"
		[Register (".ctor", "(Lcom/jcraft/jzlib/Checksum;)V", "")]
		public unsafe ZStream (global::Com.Jcraft.Jzlib.IChecksum p0) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// Same early return as the parameterless constructor: a peer already bound to a Java
			// object must not create a second one.
			if (Handle != IntPtr.Zero)
				return;

			try {
				// One JNI argument slot on the stack for the checksum object. stackalloc memory
				// lives only for this method call, and both creation steps run inside it.
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// A null p0 is sent as a Java null. Otherwise p0 must be a Java.Lang.Object,
				// because the cast throws InvalidCastException for any other IChecksum
				// implementation.
				__args [0] = new JniArgumentValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				// Both creation steps receive the same __args, so the checksum reaches the Java
				// constructor (Lcom/jcraft/jzlib/Checksum;)V.
				JniObjectReference o = _members.InstanceMethods.StartCreateInstance ("(Lcom/jcraft/jzlib/Checksum;)V", GetType (), __args);
				SetHandle (o.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("(Lcom/jcraft/jzlib/Checksum;)V", this, __args);
			} finally {
			}
		}

		/// <summary>
		/// Cached callback delegate for getAdler. It is null until GetGetAdlerHandler first runs,
		/// and the same delegate is reused after that.
		/// </summary>
		static Delegate cb_getAdler;
#pragma warning disable 0169
		/// <summary>
		/// Named as the third argument of the Register attribute on Adler. When a managed subclass
		/// overrides Adler, this supplies the delegate bound to the Java getAdler, so Java calls
		/// land in n_GetAdler.
		/// </summary>
		static Delegate GetGetAdlerHandler ()
		{
			// CreateDelegate wraps n_GetAdler so managed exceptions are handled by the wrapper
			// instead of being thrown straight across the JNI boundary.
			if (cb_getAdler == null)
				cb_getAdler = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, long>) n_GetAdler);
			return cb_getAdler;
		}

		/// <summary>
		/// Entry point from Java. jnienv is the calling thread's JNI environment, and native__this
		/// is the Java object whose getAdler was invoked.
		/// </summary>
		static long n_GetAdler (IntPtr jnienv, IntPtr native__this)
		{
			// Finds or creates the managed peer for native__this. DoNotTransfer is used because
			// that reference belongs to the JNI call frame and must not be released here.
			global::Com.Jcraft.Jzlib.ZStream __this = global::Java.Lang.Object.GetObject<global::Com.Jcraft.Jzlib.ZStream> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Reads the virtual Adler property, so a subclass override supplies the value Java
			// receives.
			return __this.Adler;
		}
#pragma warning restore 0169

		/// <summary>
		/// Adler returns the Java long from getAdler as a C# long. Both are 64-bit, so the value
		/// passes through unchanged.
		/// </summary>
		public virtual unsafe long Adler {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.jcraft.jzlib']/class[@name='ZStream']/method[@name='getAdler' and count(parameter)=0]"
			[Register ("getAdler", "()J", "GetGetAdlerHandler")]
			get {
				const string __id = "getAdler.()J";
				try {
					// InvokeVirtualInt64Method runs getAdler on this object's Java instance. A
					// managed subclass calling base.Adler reaches the Java implementation this way
					// instead of re-entering its own override.
					var __rm = _members.InstanceMethods.InvokeVirtualInt64Method (__id, this, null);
					return __rm;
				} finally {
				}
			}
		}

		/// <summary>
		/// Delegate cache for the Java getAvailIn callback, filled on first request by
		/// GetGetAvailInHandler.
		/// </summary>
		static Delegate cb_getAvailIn;
#pragma warning disable 0169
		static Delegate GetGetAvailInHandler ()
		{
			if (cb_getAvailIn == null)
				cb_getAvailIn = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_GetAvailIn);
			return cb_getAvailIn;
		}

		/// <summary>
		/// Called from Java for getAvailIn on an object backed by a managed subclass; returns the
		/// managed AvailIn value as a Java int.
		/// </summary>
		static int n_GetAvailIn (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Jcraft.Jzlib.ZStream __this = global::Java.Lang.Object.GetObject<global::Com.Jcraft.Jzlib.ZStream> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.AvailIn;
		}
#pragma warning restore 0169

		/// <summary>
		/// Separate cache for the setter. A property getter and setter are two Java methods,
		/// getAvailIn and setAvailIn, and each has its own callback.
		/// </summary>
		static Delegate cb_setAvailIn_I;
#pragma warning disable 0169
		static Delegate GetSetAvailIn_IHandler ()
		{
			if (cb_setAvailIn_I == null)
				cb_setAvailIn_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int>) n_SetAvailIn_I);
			return cb_setAvailIn_I;
		}

		/// <summary>
		/// Java-to-managed path for setAvailIn: p0 is the Java int argument, assigned through the
		/// virtual setter so an override sees it.
		/// </summary>
		static void n_SetAvailIn_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			global::Com.Jcraft.Jzlib.ZStream __this = global::Java.Lang.Object.GetObject<global::Com.Jcraft.Jzlib.ZStream> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.AvailIn = p0;
		}
#pragma warning restore 0169

		/// <summary>
		/// AvailIn reads and writes through the Java methods getAvailIn and setAvailIn rather than
		/// a field, so any logic in those Java methods runs on each access, unlike Msg, NextIn and
		/// NextOut.
		/// </summary>
		public virtual unsafe int AvailIn {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.jcraft.jzlib']/class[@name='ZStream']/method[@name='getAvailIn' and count(parameter)=0]"
			[Register ("getAvailIn", "()I", "GetGetAvailInHandler")]
			get {
				const string __id = "getAvailIn.()I";
				try {
					var __rm = _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
					return __rm;
				} finally {
				}
			}
			// Metadata.xml XPath method reference: path="/api/package[@name='com.jcraft.jzlib']/class[@name='ZStream']/method[@name='setAvailIn' and count(parameter)=1 and parameter[1][@type='int']]"
			[Register ("setAvailIn", "(I)V", "GetSetAvailIn_IHandler")]
			set {
				const string __id = "setAvailIn.(I)V";
				try {
					// A single stack slot holds value, because the Java setter signature (I)V
					// takes exactly one int.
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (value);
					// Void invoke: setAvailIn returns nothing, so there is no result to convert.
					_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
				} finally {
				}
			}
		}

		/// <summary>
		/// Callback cache for getAvailOut, filled lazily in the same way as cb_getAvailIn.
		/// </summary>
		static Delegate cb_getAvailOut;
#pragma warning disable 0169
		static Delegate GetGetAvailOutHandler ()
		{
			if (cb_getAvailOut == null)
				cb_getAvailOut = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_GetAvailOut);
			return cb_getAvailOut;
		}

		/// <summary>
		/// Return path for a Java caller of getAvailOut when a managed override exists; the int
		/// goes back to Java unchanged.
		/// </summary>
		static int n_GetAvailOut (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Jcraft.Jzlib.ZStream __this = global::Java.Lang.Object.GetObject<global::Com.Jcraft.Jzlib.ZStream> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.AvailOut;
		}
#pragma warning restore 0169

		/// <summary>
		/// Holds the setAvailOut callback, paired with cb_getAvailOut as the two halves of
		/// AvailOut.
		/// </summary>
		static Delegate cb_setAvailOut_I;
#pragma warning disable 0169
		static Delegate GetSetAvailOut_IHandler ()
		{
			if (cb_setAvailOut_I == null)
				cb_setAvailOut_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int>) n_SetAvailOut_I);
			return cb_setAvailOut_I;
		}

		/// <summary>
		/// Routes Java's setAvailOut(int) into the managed AvailOut setter; nothing is returned,
		/// matching the Java signature (I)V.
		/// </summary>
		static void n_SetAvailOut_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			global::Com.Jcraft.Jzlib.ZStream __this = global::Java.Lang.Object.GetObject<global::Com.Jcraft.Jzlib.ZStream> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.AvailOut = p0;
		}
#pragma warning restore 0169

		/// <summary>
		/// AvailOut is the output-side counterpart of AvailIn. It uses getAvailOut and setAvailOut
		/// with the same int signatures and does no checks on the managed side.
		/// </summary>
		public virtual unsafe int AvailOut {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.jcraft.jzlib']/class[@name='ZStream']/method[@name='getAvailOut' and count(parameter)=0]"
			[Register ("getAvailOut", "()I", "GetGetAvailOutHandler")]
			get {
				const string __id = "getAvailOut.()I";
				try {
					var __rm = _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
					return __rm;
				} finally {
				}
			}
			// Metadata.xml XPath method reference: path="/api/package[@name='com.jcraft.jzlib']/class[@name='ZStream']/method[@name='setAvailOut' and count(parameter)=1 and parameter[1][@type='int']]"
			[Register ("setAvailOut", "(I)V", "GetSetAvailOut_IHandler")]
			set {
				const string __id = "setAvailOut.(I)V";
				try {
					// Packs value as the single int argument of setAvailOut.(I)V.
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (value);
					_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
				} finally {
				}
			}
		}

		/// <summary>
		/// Callback cache for getMessage.
		/// </summary>
		static Delegate cb_getMessage;
#pragma warning disable 0169
		static Delegate GetGetMessageHandler ()
		{
			if (cb_getMessage == null)
				cb_getMessage = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetMessage);
			return cb_getMessage;
		}

		/// <summary>
		/// Java expects a string reference back, so NewString builds a Java string from the managed
		/// Message, and that reference becomes the call's result.
		/// </summary>
		static IntPtr n_GetMessage (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Jcraft.Jzlib.ZStream __this = global::Java.Lang.Object.GetObject<global::Com.Jcraft.Jzlib.ZStream> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.NewString (__this.Message);
		}
#pragma warning restore 0169

		/// <summary>
		/// Message is read-only and goes through the Java method getMessage, while Msg reads the
		/// field msg directly. The two return different things whenever getMessage does more than
		/// return that field.
		/// </summary>
		public virtual unsafe string Message {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.jcraft.jzlib']/class[@name='ZStream']/method[@name='getMessage' and count(parameter)=0]"
			[Register ("getMessage", "()Ljava/lang/String;", "GetGetMessageHandler")]
			get {
				const string __id = "getMessage.()Ljava/lang/String;";
				try {
					// InvokeVirtualObjectMethod returns a JniObjectReference; only its Handle is
					// passed on, for GetString to read.
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
					// TransferLocalRef hands the call's local reference to GetString, which
					// releases it after building the managed string.
					return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}

		/// <summary>
		/// Callback cache for getNextInIndex.
		/// </summary>
		static Delegate cb_getNextInIndex;
#pragma warning disable 0169
		static Delegate GetGetNextInIndexHandler ()
		{
			if (cb_getNextInIndex == null)
				cb_getNextInIndex = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_GetNextInIndex);
			return cb_getNextInIndex;
		}

		/// <summary>
		/// Java-side entry for getNextInIndex on a managed subclass; it reads the virtual
		/// NextInIndex.
		/// </summary>
		static int n_GetNextInIndex (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Jcraft.Jzlib.ZStream __this = global::Java.Lang.Object.GetObject<global::Com.Jcraft.Jzlib.ZStream> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.NextInIndex;
		}
#pragma warning restore 0169

		/// <summary>
		/// Callback cache for setNextInIndex, kept separate from the getter's.
		/// </summary>
		static Delegate cb_setNextInIndex_I;
#pragma warning disable 0169
		static Delegate GetSetNextInIndex_IHandler ()
		{
			if (cb_setNextInIndex_I == null)
				cb_setNextInIndex_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int>) n_SetNextInIndex_I);
			return cb_setNextInIndex_I;
		}

		/// <summary>
		/// Forwards the int p0 from Java's setNextInIndex to the managed setter.
		/// </summary>
		static void n_SetNextInIndex_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			global::Com.Jcraft.Jzlib.ZStream __this = global::Java.Lang.Object.GetObject<global::Com.Jcraft.Jzlib.ZStream> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.NextInIndex = p0;
		}
#pragma warning restore 0169

		/// <summary>
		/// NextInIndex goes through the Java getter and setter getNextInIndex and setNextInIndex
		/// and carries a Java int each way. Nothing here limits the value, so any range check
		/// happens in Java.
		/// </summary>
		public virtual unsafe int NextInIndex {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.jcraft.jzlib']/class[@name='ZStream']/method[@name='getNextInIndex' and count(parameter)=0]"
			[Register ("getNextInIndex", "()I", "GetGetNextInIndexHandler")]
			get {
				const string __id = "getNextInIndex.()I";
				try {
					var __rm = _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
					return __rm;
				} finally {
				}
			}
			// Metadata.xml XPath method reference: path="/api/package[@name='com.jcraft.jzlib']/class[@name='ZStream']/method[@name='setNextInIndex' and count(parameter)=1 and parameter[1][@type='int']]"
			[Register ("setNextInIndex", "(I)V", "GetSetNextInIndex_IHandler")]
			set {
				const string __id = "setNextInIndex.(I)V";
				try {
					// Argument array sized for the one int of signature (I)V.
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (value);
					_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
				} finally {
				}
			}
		}

		/// <summary>
		/// Callback cache for getNextOutIndex.
		/// </summary>
		static Delegate cb_getNextOutIndex;
#pragma warning disable 0169
		static Delegate GetGetNextOutIndexHandler ()
		{
			if (cb_getNextOutIndex == null)
				cb_getNextOutIndex = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_GetNextOutIndex);
			return cb_getNextOutIndex;
		}

		/// <summary>
		/// Returns the managed NextOutIndex to a Java caller of getNextOutIndex.
		/// </summary>
		static int n_GetNextOutIndex (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Jcraft.Jzlib.ZStream __this = global::Java.Lang.Object.GetObject<global::Com.Jcraft.Jzlib.ZStream> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.NextOutIndex;
		}
#pragma warning restore 0169

		/// <summary>
		/// Callback cache for setNextOutIndex.
		/// </summary>
		static Delegate cb_setNextOutIndex_I;
#pragma warning disable 0169
		static Delegate GetSetNextOutIndex_IHandler ()
		{
			if (cb_setNextOutIndex_I == null)
				cb_setNextOutIndex_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int>) n_SetNextOutIndex_I);
			return cb_setNextOutIndex_I;
		}

		/// <summary>
		/// Applies a Java setNextOutIndex(int) call to the managed NextOutIndex setter, so an
		/// override observes the write.
		/// </summary>
		static void n_SetNextOutIndex_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			global::Com.Jcraft.Jzlib.ZStream __this = global::Java.Lang.Object.GetObject<global::Com.Jcraft.Jzlib.ZStream> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.NextOutIndex = p0;
		}
#pragma warning restore 0169

		/// <summary>
		/// Same getter/setter pattern as NextInIndex, for getNextOutIndex and setNextOutIndex; no
		/// bounds are checked on the managed side before the value reaches Java.
		/// </summary>
		public virtual unsafe int NextOutIndex {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.jcraft.jzlib']/class[@name='ZStream']/method[@name='getNextOutIndex' and count(parameter)=0]"
			[Register ("getNextOutIndex", "()I", "GetGetNextOutIndexHandler")]
			get {
				const string __id = "getNextOutIndex.()I";
				try {
					var __rm = _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
					return __rm;
				} finally {
				}
			}
			// Metadata.xml XPath method reference: path="/api/package[@name='com.jcraft.jzlib']/class[@name='ZStream']/method[@name='setNextOutIndex' and count(parameter)=1 and parameter[1][@type='int']]"
			[Register ("setNextOutIndex", "(I)V", "GetSetNextOutIndex_IHandler")]
			set {
				const string __id = "setNextOutIndex.(I)V";
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (value);
					_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
				} finally {
				}
			}
		}

		/// <summary>
		/// Callback cache for getTotalIn. TotalIn has no setter, so there is only this one
		/// callback.
		/// </summary>
		static Delegate cb_getTotalIn;
#pragma warning disable 0169
		static Delegate GetGetTotalInHandler ()
		{
			if (cb_getTotalIn == null)
				cb_getTotalIn = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, long>) n_GetTotalIn);
			return cb_getTotalIn;
		}

		/// <summary>
		/// Java-to-managed path for getTotalIn, returning the 64-bit value from the virtual
		/// property.
		/// </summary>
		static long n_GetTotalIn (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Jcraft.Jzlib.ZStream __this = global::Java.Lang.Object.GetObject<global::Com.Jcraft.Jzlib.ZStream> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.TotalIn;
		}
#pragma warning restore 0169

		/// <summary>
		/// TotalIn is read-only here and returns the Java long from getTotalIn. Being 64-bit, it is
		/// not limited to int range as AvailIn is.
		/// </summary>
		public virtual unsafe long TotalIn {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.jcraft.jzlib']/class[@name='ZStream']/method[@name='getTotalIn' and count(parameter)=0]"
			[Register ("getTotalIn", "()J", "GetGetTotalInHandler")]
			get {
				const string __id = "getTotalIn.()J";
				try {
					// getTotalIn takes no arguments, so null is passed instead of an argument
					// array.
					var __rm = _members.InstanceMethods.InvokeVirtualInt64Method (__id, this, null);
					return __rm;
				} finally {
				}
			}
		}

		/// <summary>
		/// Callback cache for getTotalOut.
		/// </summary>
		static Delegate cb_getTotalOut;
#pragma warning disable 0169
		static Delegate GetGetTotalOutHandler ()
		{
			if (cb_getTotalOut == null)
				cb_getTotalOut = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, long>) n_GetTotalOut);
			return cb_getTotalOut;
		}

		/// <summary>
		/// Returns the managed TotalOut to Java callers of getTotalOut.
		/// </summary>
		static long n_GetTotalOut (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Jcraft.Jzlib.ZStream __this = global::Java.Lang.Object.GetObject<global::Com.Jcraft.Jzlib.ZStream> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.TotalOut;
		}
#pragma warning restore 0169

		/// <summary>
		/// Read-only long counterpart of TotalIn, read through getTotalOut with signature ()J.
		/// </summary>
		public virtual unsafe long TotalOut {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.jcraft.jzlib']/class[@name='ZStream']/method[@name='getTotalOut' and count(parameter)=0]"
			[Register ("getTotalOut", "()J", "GetGetTotalOutHandler")]
			get {
				const string __id = "getTotalOut.()J";
				try {
					var __rm = _members.InstanceMethods.InvokeVirtualInt64Method (__id, this, null);
					return __rm;
				} finally {
				}
			}
		}

		/// <summary>
		/// Callback cache for deflate(int). The _I suffix records the Java parameter list, which
		/// keeps each overload's cache apart.
		/// </summary>
		static Delegate cb_deflate_I;
#pragma warning disable 0169
		static Delegate GetDeflate_IHandler ()
		{
			if (cb_deflate_I == null)
				cb_deflate_I = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int, int>) n_Deflate_I);
			return cb_deflate_I;
		}

		/// <summary>
		/// Java calls in here when deflate is overridden in managed code. p0 passes straight
		/// through, and the override's int result is returned to Java.
		/// </summary>
		static int n_Deflate_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			global::Com.Jcraft.Jzlib.ZStream __this = global::Java.Lang.Object.GetObject<global::Com.Jcraft.Jzlib.ZStream> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.Deflate (p0);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.jcraft.jzlib']/class[@name='ZStream']/method[@name='deflate' and count(parameter)=1 and parameter[1][@type='int']]"
		[Register ("deflate", "(I)I", "GetDeflate_IHandler")]
		public virtual unsafe int Deflate (int p0)
		{
			// Deflate passes p0 to the Java method deflate(int) and returns its int result
			// unchanged. Nothing here interprets either value, so their meanings come from the
			// Java implementation.
			const string __id = "deflate.(I)I";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (p0);
				// Slot 0 carries p0, and the call returns only after the Java method does.
				var __rm = _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, __args);
				return __rm;
			} finally {
			}
		}

		/// <summary>
		/// Callback cache for deflateEnd.
		/// </summary>
		static Delegate cb_deflateEnd;
#pragma warning disable 0169
		static Delegate GetDeflateEndHandler ()
		{
			if (cb_deflateEnd == null)
				cb_deflateEnd = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_DeflateEnd);
			return cb_deflateEnd;
		}

		/// <summary>
		/// Routes Java's deflateEnd() to the managed virtual DeflateEnd and returns its int.
		/// </summary>
		static int n_DeflateEnd (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Jcraft.Jzlib.ZStream __this = global::Java.Lang.Object.GetObject<global::Com.Jcraft.Jzlib.ZStream> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.DeflateEnd ();
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.jcraft.jzlib']/class[@name='ZStream']/method[@name='deflateEnd' and count(parameter)=0]"
		[Register ("deflateEnd", "()I", "GetDeflateEndHandler")]
		public virtual unsafe int DeflateEnd ()
		{
			// DeflateEnd calls the Java deflateEnd with no arguments and returns its int status as
			// is.
			const string __id = "deflateEnd.()I";
			try {
				var __rm = _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
				return __rm;
			} finally {
			}
		}

		/// <summary>
		/// Callback cache for deflateInit(int). Each deflateInit overload has its own cache field,
		/// handler and callback, because each Java signature is a distinct method.
		/// </summary>
		static Delegate cb_deflateInit_I;
#pragma warning disable 0169
		static Delegate GetDeflateInit_IHandler ()
		{
			if (cb_deflateInit_I == null)
				cb_deflateInit_I = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int, int>) n_DeflateInit_I);
			return cb_deflateInit_I;
		}

		/// <summary>
		/// Callback for deflateInit(I)I. It calls the one-int overload, so the managed method
		/// matches the Java signature that was invoked.
		/// </summary>
		static int n_DeflateInit_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			global::Com.Jcraft.Jzlib.ZStream __this = global::Java.Lang.Object.GetObject<global::Com.Jcraft.Jzlib.ZStream> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.DeflateInit (p0);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.jcraft.jzlib']/class[@name='ZStream']/method[@name='deflateInit' and count(parameter)=1 and parameter[1][@type='int']]"
		[Register ("deflateInit", "(I)I", "GetDeflateInit_IHandler")]
		public virtual unsafe int DeflateInit (int p0)
		{
			const string __id = "deflateInit.(I)I";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (p0);
				var __rm = _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, __args);
				return __rm;
			} finally {
			}
		}

		/// <summary>
		/// Callback cache for deflateInit(int, boolean), signature (IZ)I.
		/// </summary>
		static Delegate cb_deflateInit_IZ;
#pragma warning disable 0169
		static Delegate GetDeflateInit_IZHandler ()
		{
			if (cb_deflateInit_IZ == null)
				cb_deflateInit_IZ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int, bool, int>) n_DeflateInit_IZ);
			return cb_deflateInit_IZ;
		}

		/// <summary>
		/// p1 arrives as a managed bool, so the call selects DeflateInit(int, bool), the (IZ)
		/// overload, and not (II).
		/// </summary>
		static int n_DeflateInit_IZ (IntPtr jnienv, IntPtr native__this, int p0, bool p1)
		{
			global::Com.Jcraft.Jzlib.ZStream __this = global::Java.Lang.Object.GetObject<global::Com.Jcraft.Jzlib.ZStream> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.DeflateInit (p0, p1);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.jcraft.jzlib']/class[@name='ZStream']/method[@name='deflateInit' and count(parameter)=2 and parameter[1][@type='int'] and parameter[2][@type='boolean']]"
		[Register ("deflateInit", "(IZ)I", "GetDeflateInit_IZHandler")]
		public virtual unsafe int DeflateInit (int p0, bool p1)
		{
			const string __id = "deflateInit.(IZ)I";
			try {
				// Two slots, an int and then a boolean, in the order of the Java signature (IZ)I.
				// Swapping them would make the JNI call read the wrong types.
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (p0);
				__args [1] = new JniArgumentValue (p1);
				var __rm = _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, __args);
				return __rm;
			} finally {
			}
		}

		/// <summary>
		/// Callback cache for deflateInit(int, int).
		/// </summary>
		static Delegate cb_deflateInit_II;
#pragma warning disable 0169
		static Delegate GetDeflateInit_IIHandler ()
		{
			if (cb_deflateInit_II == null)
				cb_deflateInit_II = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int, int, int>) n_DeflateInit_II);
			return cb_deflateInit_II;
		}

		/// <summary>
		/// Two int arguments select the (II) overload, which differs from (IZ) only in the type of
		/// its second parameter.
		/// </summary>
		static int n_DeflateInit_II (IntPtr jnienv, IntPtr native__this, int p0, int p1)
		{
			global::Com.Jcraft.Jzlib.ZStream __this = global::Java.Lang.Object.GetObject<global::Com.Jcraft.Jzlib.ZStream> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.DeflateInit (p0, p1);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.jcraft.jzlib']/class[@name='ZStream']/method[@name='deflateInit' and count(parameter)=2 and parameter[1][@type='int'] and parameter[2][@type='int']]"
		[Register ("deflateInit", "(II)I", "GetDeflateInit_IIHandler")]
		public virtual unsafe int DeflateInit (int p0, int p1)
		{
			const string __id = "deflateInit.(II)I";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (p0);
				__args [1] = new JniArgumentValue (p1);
				var __rm = _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, __args);
				return __rm;
			} finally {
			}
		}

		/// <summary>
		/// Callback cache for deflateInit(int, int, boolean).
		/// </summary>
		static Delegate cb_deflateInit_IIZ;
#pragma warning disable 0169
		static Delegate GetDeflateInit_IIZHandler ()
		{
			if (cb_deflateInit_IIZ == null)
				cb_deflateInit_IIZ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int, int, bool, int>) n_DeflateInit_IIZ);
			return cb_deflateInit_IIZ;
		}

		/// <summary>
		/// Java callback for (IIZ)I, forwarding all three arguments in order.
		/// </summary>
		static int n_DeflateInit_IIZ (IntPtr jnienv, IntPtr native__this, int p0, int p1, bool p2)
		{
			global::Com.Jcraft.Jzlib.ZStream __this = global::Java.Lang.Object.GetObject<global::Com.Jcraft.Jzlib.ZStream> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.DeflateInit (p0, p1, p2);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.jcraft.jzlib']/class[@name='ZStream']/method[@name='deflateInit' and count(parameter)=3 and parameter[1][@type='int'] and parameter[2][@type='int'] and parameter[3][@type='boolean']]"
		[Register ("deflateInit", "(IIZ)I", "GetDeflateInit_IIZHandler")]
		public virtual unsafe int DeflateInit (int p0, int p1, bool p2)
		{
			const string __id = "deflateInit.(IIZ)I";
			try {
				// Three stack slots, typed int, int, boolean.
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue (p0);
				__args [1] = new JniArgumentValue (p1);
				__args [2] = new JniArgumentValue (p2);
				var __rm = _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, __args);
				return __rm;
			} finally {
			}
		}

		/// <summary>
		/// Callback cache for deflateInit(int, int, int).
		/// </summary>
		static Delegate cb_deflateInit_III;
#pragma warning disable 0169
		static Delegate GetDeflateInit_IIIHandler ()
		{
			if (cb_deflateInit_III == null)
				cb_deflateInit_III = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int, int, int, int>) n_DeflateInit_III);
			return cb_deflateInit_III;
		}

		/// <summary>
		/// Java entry for (III)I. Like the other overloads, it dispatches to the matching virtual
		/// method, so overriding one overload affects only that Java signature.
		/// </summary>
		static int n_DeflateInit_III (IntPtr jnienv, IntPtr native__this, int p0, int p1, int p2)
		{
			global::Com.Jcraft.Jzlib.ZStream __this = global::Java.Lang.Object.GetObject<global::Com.Jcraft.Jzlib.ZStream> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.DeflateInit (p0, p1, p2);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.jcraft.jzlib']/class[@name='ZStream']/method[@name='deflateInit' and count(parameter)=3 and parameter[1][@type='int'] and parameter[2][@type='int'] and parameter[3][@type='int']]"
		[Register ("deflateInit", "(III)I", "GetDeflateInit_IIIHandler")]
		public virtual unsafe int DeflateInit (int p0, int p1, int p2)
		{
			// DeflateInit(int, int, int) sends three ints to (III)I; the Java method decides what
			// each value means.
			const string __id = "deflateInit.(III)I";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue (p0);
				__args [1] = new JniArgumentValue (p1);
				__args [2] = new JniArgumentValue (p2);
				var __rm = _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, __args);
				return __rm;
			} finally {
			}
		}

		/// <summary>
		/// Callback cache for deflateInit(int, int, int, WrapperType), the only deflateInit
		/// overload with an object parameter.
		/// </summary>
		static Delegate cb_deflateInit_IIILcom_jcraft_jzlib_JZlib_WrapperType_;
#pragma warning disable 0169
		static Delegate GetDeflateInit_IIILcom_jcraft_jzlib_JZlib_WrapperType_Handler ()
		{
			if (cb_deflateInit_IIILcom_jcraft_jzlib_JZlib_WrapperType_ == null)
				cb_deflateInit_IIILcom_jcraft_jzlib_JZlib_WrapperType_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int, int, int, IntPtr, int>) n_DeflateInit_IIILcom_jcraft_jzlib_JZlib_WrapperType_);
			return cb_deflateInit_IIILcom_jcraft_jzlib_JZlib_WrapperType_;
		}

		/// <summary>
		/// native_p3 is a JNI reference to a JZlib.WrapperType object; it is turned into its
		/// managed peer before the override runs.
		/// </summary>
		static int n_DeflateInit_IIILcom_jcraft_jzlib_JZlib_WrapperType_ (IntPtr jnienv, IntPtr native__this, int p0, int p1, int p2, IntPtr native_p3)
		{
			global::Com.Jcraft.Jzlib.ZStream __this = global::Java.Lang.Object.GetObject<global::Com.Jcraft.Jzlib.ZStream> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// DoNotTransfer: the reference belongs to the Java caller's frame, so the peer lookup
			// must not free it.
			global::Com.Jcraft.Jzlib.JZlib.WrapperType p3 = global::Java.Lang.Object.GetObject<global::Com.Jcraft.Jzlib.JZlib.WrapperType> (native_p3, JniHandleOwnership.DoNotTransfer);
			return __this.DeflateInit (p0, p1, p2, p3);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.jcraft.jzlib']/class[@name='ZStream']/method[@name='deflateInit' and count(parameter)=4 and parameter[1][@type='int'] and parameter[2][@type='int'] and parameter[3][@type='int'] and parameter[4][@type='com.jcraft.jzlib.JZlib.WrapperType']]"
		[Register ("deflateInit", "(IIILcom/jcraft/jzlib/JZlib$WrapperType;)I", "GetDeflateInit_IIILcom_jcraft_jzlib_JZlib_WrapperType_Handler")]
		public virtual unsafe int DeflateInit (int p0, int p1, int p2, global::Com.Jcraft.Jzlib.JZlib.WrapperType p3)
		{
			// DeflateInit with a WrapperType passes three ints and an object reference to the
			// four-parameter Java overload.
			const string __id = "deflateInit.(IIILcom/jcraft/jzlib/JZlib$WrapperType;)I";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [4];
				__args [0] = new JniArgumentValue (p0);
				__args [1] = new JniArgumentValue (p1);
				__args [2] = new JniArgumentValue (p2);
				// A null p3 is sent as a Java null; otherwise its Handle is passed, so the Java
				// method receives the object p3 wraps.
				__args [3] = new JniArgumentValue (p3 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p3).Handle);
				var __rm = _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, __args);
				return __rm;
			} finally {
			}
		}

		/// <summary>
		/// Callback cache for deflateParams(int, int).
		/// </summary>
		static Delegate cb_deflateParams_II;
#pragma warning disable 0169
		static Delegate GetDeflateParams_IIHandler ()
		{
			if (cb_deflateParams_II == null)
				cb_deflateParams_II = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int, int, int>) n_DeflateParams_II);
			return cb_deflateParams_II;
		}

		/// <summary>
		/// Forwards a Java deflateParams(int, int) call to the managed override, with both ints in
		/// order.
		/// </summary>
		static int n_DeflateParams_II (IntPtr jnienv, IntPtr native__this, int p0, int p1)
		{
			global::Com.Jcraft.Jzlib.ZStream __this = global::Java.Lang.Object.GetObject<global::Com.Jcraft.Jzlib.ZStream> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.DeflateParams (p0, p1);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.jcraft.jzlib']/class[@name='ZStream']/method[@name='deflateParams' and count(parameter)=2 and parameter[1][@type='int'] and parameter[2][@type='int']]"
		[Register ("deflateParams", "(II)I", "GetDeflateParams_IIHandler")]
		public virtual unsafe int DeflateParams (int p0, int p1)
		{
			// DeflateParams sends two ints to the Java deflateParams and returns its int. As with
			// DeflateInit, no value is checked on the managed side.
			const string __id = "deflateParams.(II)I";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (p0);
				__args [1] = new JniArgumentValue (p1);
				var __rm = _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, __args);
				return __rm;
			} finally {
			}
		}

		/// <summary>
		/// Callback cache for deflateSetDictionary(byte[], int).
		/// </summary>
		static Delegate cb_deflateSetDictionary_arrayBI;
#pragma warning disable 0169
		static Delegate GetDeflateSetDictionary_arrayBIHandler ()
		{
			if (cb_deflateSetDictionary_arrayBI == null)
				cb_deflateSetDictionary_arrayBI = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, int, int>) n_DeflateSetDictionary_arrayBI);
			return cb_deflateSetDictionary_arrayBI;
		}

		/// <summary>
		/// Callback path for a byte-array argument. The Java array is read into a managed byte[]
		/// for the override, then copied back, so changes the override makes reach the Java
		/// caller's array.
		/// </summary>
		static int n_DeflateSetDictionary_arrayBI (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, int p1)
		{
			global::Com.Jcraft.Jzlib.ZStream __this = global::Java.Lang.Object.GetObject<global::Com.Jcraft.Jzlib.ZStream> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// GetArray with DoNotTransfer reads native_p0 without releasing it, since the Java
			// caller still owns that reference.
			byte[] p0 = (byte[]) JNIEnv.GetArray (native_p0, JniHandleOwnership.DoNotTransfer, typeof (byte));
			int __ret = __this.DeflateSetDictionary (p0, p1);
			// The copy-back runs only when a managed array was produced, and the override's result
			// is returned after it.
			if (p0 != null)
				JNIEnv.CopyArray (p0, native_p0);
			return __ret;
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.jcraft.jzlib']/class[@name='ZStream']/method[@name='deflateSetDictionary' and count(parameter)=2 and parameter[1][@type='byte[]'] and parameter[2][@type='int']]"
		[Register ("deflateSetDictionary", "([BI)I", "GetDeflateSetDictionary_arrayBIHandler")]
		public virtual unsafe int DeflateSetDictionary (byte[] p0, int p1)
		{
			// DeflateSetDictionary sends p0 to Java as a separate Java array, together with the
			// int p1. Afterwards it copies that array's contents back into p0, so p0 ends up
			// matching whatever the Java method left in it.
			const string __id = "deflateSetDictionary.([BI)I";
			// The Java array is created before the try. If NewArray throws, the finally with its
			// CopyArray never runs.
			IntPtr native_p0 = JNIEnv.NewArray (p0);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_p0);
				__args [1] = new JniArgumentValue (p1);
				var __rm = _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, __args);
				return __rm;
			} finally {
				// For a null p0, both the copy-back and the release are skipped; only a non-null
				// array is written back and its local reference deleted.
				if (p0 != null) {
					// This runs in finally, so the copy-back happens even when the Java call
					// throws. The local reference is then freed so repeated calls do not fill the
					// JNI local table.
					JNIEnv.CopyArray (native_p0, p0);
					JNIEnv.DeleteLocalRef (native_p0);
				}
			}
		}

		/// <summary>
		/// Callback cache for end().
		/// </summary>
		static Delegate cb_end;
#pragma warning disable 0169
		static Delegate GetEndHandler ()
		{
			if (cb_end == null)
				cb_end = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_End);
			return cb_end;
		}

		/// <summary>
		/// Java callback for end(), returning the managed End result.
		/// </summary>
		static int n_End (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Jcraft.Jzlib.ZStream __this = global::Java.Lang.Object.GetObject<global::Com.Jcraft.Jzlib.ZStream> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.End ();
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.jcraft.jzlib']/class[@name='ZStream']/method[@name='end' and count(parameter)=0]"
		[Register ("end", "()I", "GetEndHandler")]
		public virtual unsafe int End ()
		{
			// End calls the Java end() with no arguments. Which state it releases is decided by
			// the Java method, and its int result is returned as is.
			const string __id = "end.()I";
			try {
				var __rm = _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
				return __rm;
			} finally {
			}
		}

		/// <summary>
		/// Callback cache for finished().
		/// </summary>
		static Delegate cb_finished;
#pragma warning disable 0169
		static Delegate GetFinishedHandler ()
		{
			if (cb_finished == null)
				cb_finished = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_Finished);
			return cb_finished;
		}

		/// <summary>
		/// Returns the managed Finished value to Java as its boolean result.
		/// </summary>
		static bool n_Finished (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Jcraft.Jzlib.ZStream __this = global::Java.Lang.Object.GetObject<global::Com.Jcraft.Jzlib.ZStream> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.Finished ();
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.jcraft.jzlib']/class[@name='ZStream']/method[@name='finished' and count(parameter)=0]"
		[Register ("finished", "()Z", "GetFinishedHandler")]
		public virtual unsafe bool Finished ()
		{
			// Finished maps the Java boolean from finished() to a C# bool via
			// InvokeVirtualBooleanMethod.
			const string __id = "finished.()Z";
			try {
				var __rm = _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, null);
				return __rm;
			} finally {
			}
		}

		/// <summary>
		/// Callback cache for free(); the delegate is an Action because the Java method returns
		/// void.
		/// </summary>
		static Delegate cb_free;
#pragma warning disable 0169
		static Delegate GetFreeHandler ()
		{
			if (cb_free == null)
				cb_free = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_Free);
			return cb_free;
		}

		/// <summary>
		/// Routes Java's free() to the managed Free; there is no result to return.
		/// </summary>
		static void n_Free (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Jcraft.Jzlib.ZStream __this = global::Java.Lang.Object.GetObject<global::Com.Jcraft.Jzlib.ZStream> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.Free ();
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.jcraft.jzlib']/class[@name='ZStream']/method[@name='free' and count(parameter)=0]"
		[Register ("free", "()V", "GetFreeHandler")]
		public virtual unsafe void Free ()
		{
			// Free calls the Java free() and returns nothing. It is an ordinary Java method call
			// and neither disposes this managed peer nor releases Handle.
			const string __id = "free.()V";
			try {
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, null);
			} finally {
			}
		}

		/// <summary>
		/// Callback cache for getNextIn().
		/// </summary>
		static Delegate cb_getNextIn;
#pragma warning disable 0169
		static Delegate GetGetNextInHandler ()
		{
			if (cb_getNextIn == null)
				cb_getNextIn = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetNextIn);
			return cb_getNextIn;
		}

		/// <summary>
		/// Java expects a byte[] back, so NewArray builds a Java array from the managed result and
		/// returns its reference to the caller.
		/// </summary>
		static IntPtr n_GetNextIn (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Jcraft.Jzlib.ZStream __this = global::Java.Lang.Object.GetObject<global::Com.Jcraft.Jzlib.ZStream> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.NewArray (__this.GetNextIn ());
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.jcraft.jzlib']/class[@name='ZStream']/method[@name='getNextIn' and count(parameter)=0]"
		[Register ("getNextIn", "()[B", "GetGetNextInHandler")]
		public virtual unsafe byte[] GetNextIn ()
		{
			// GetNextIn calls the Java method getNextIn() and converts the returned Java array
			// into a managed byte[] with GetArray. The NextIn property, by contrast, reads the
			// next_in field without calling any Java method.
			const string __id = "getNextIn.()[B";
			try {
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				// TransferLocalRef lets GetArray release the call's local reference once the
				// managed array is built.
				return (byte[]) JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (byte));
			} finally {
			}
		}

		/// <summary>
		/// Callback cache for getNextOut().
		/// </summary>
		static Delegate cb_getNextOut;
#pragma warning disable 0169
		static Delegate GetGetNextOutHandler ()
		{
			if (cb_getNextOut == null)
				cb_getNextOut = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetNextOut);
			return cb_getNextOut;
		}

		/// <summary>
		/// Mirrors n_GetNextIn for getNextOut: the managed array becomes a Java array for the
		/// return value.
		/// </summary>
		static IntPtr n_GetNextOut (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Jcraft.Jzlib.ZStream __this = global::Java.Lang.Object.GetObject<global::Com.Jcraft.Jzlib.ZStream> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.NewArray (__this.GetNextOut ());
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.jcraft.jzlib']/class[@name='ZStream']/method[@name='getNextOut' and count(parameter)=0]"
		[Register ("getNextOut", "()[B", "GetGetNextOutHandler")]
		public virtual unsafe byte[] GetNextOut ()
		{
			// Output-side counterpart of GetNextIn, calling getNextOut() with the same conversion
			// and reference handling.
			const string __id = "getNextOut.()[B";
			try {
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				return (byte[]) JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (byte));
			} finally {
			}
		}

		/// <summary>
		/// Callback cache for inflate(int).
		/// </summary>
		static Delegate cb_inflate_I;
#pragma warning disable 0169
		static Delegate GetInflate_IHandler ()
		{
			if (cb_inflate_I == null)
				cb_inflate_I = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int, int>) n_Inflate_I);
			return cb_inflate_I;
		}

		/// <summary>
		/// Java entry for inflate(int) on a managed subclass; p0 and the int result pass through
		/// unchanged.
		/// </summary>
		static int n_Inflate_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			global::Com.Jcraft.Jzlib.ZStream __this = global::Java.Lang.Object.GetObject<global::Com.Jcraft.Jzlib.ZStream> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.Inflate (p0);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.jcraft.jzlib']/class[@name='ZStream']/method[@name='inflate' and count(parameter)=1 and parameter[1][@type='int']]"
		[Register ("inflate", "(I)I", "GetInflate_IHandler")]
		public virtual unsafe int Inflate (int p0)
		{
			// Inflate hands p0 to the Java inflate(int) and returns the Java int result without
			// interpreting it.
			const string __id = "inflate.(I)I";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (p0);
				var __rm = _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, __args);
				return __rm;
			} finally {
			}
		}

		/// <summary>
		/// Callback cache for inflateEnd().
		/// </summary>
		static Delegate cb_inflateEnd;
#pragma warning disable 0169
		static Delegate GetInflateEndHandler ()
		{
			if (cb_inflateEnd == null)
				cb_inflateEnd = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_InflateEnd);
			return cb_inflateEnd;
		}

		/// <summary>
		/// Routes Java's inflateEnd() to the managed override.
		/// </summary>
		static int n_InflateEnd (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Jcraft.Jzlib.ZStream __this = global::Java.Lang.Object.GetObject<global::Com.Jcraft.Jzlib.ZStream> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.InflateEnd ();
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.jcraft.jzlib']/class[@name='ZStream']/method[@name='inflateEnd' and count(parameter)=0]"
		[Register ("inflateEnd", "()I", "GetInflateEndHandler")]
		public virtual unsafe int InflateEnd ()
		{
			// InflateEnd calls the Java inflateEnd() with no arguments and returns its int.
			const string __id = "inflateEnd.()I";
			try {
				var __rm = _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
				return __rm;
			} finally {
			}
		}

		/// <summary>
		/// Callback cache for inflateFinished().
		/// </summary>
		static Delegate cb_inflateFinished;
#pragma warning disable 0169
		static Delegate GetInflateFinishedHandler ()
		{
			if (cb_inflateFinished == null)
				cb_inflateFinished = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_InflateFinished);
			return cb_inflateFinished;
		}

		/// <summary>
		/// Returns the managed InflateFinished value to a Java caller as a boolean.
		/// </summary>
		static bool n_InflateFinished (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Jcraft.Jzlib.ZStream __this = global::Java.Lang.Object.GetObject<global::Com.Jcraft.Jzlib.ZStream> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.InflateFinished ();
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.jcraft.jzlib']/class[@name='ZStream']/method[@name='inflateFinished' and count(parameter)=0]"
		[Register ("inflateFinished", "()Z", "GetInflateFinishedHandler")]
		public virtual unsafe bool InflateFinished ()
		{
			// InflateFinished is bound to inflateFinished(), a separate Java method from
			// finished(). Overriding one in managed code does not change the other.
			const string __id = "inflateFinished.()Z";
			try {
				var __rm = _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, null);
				return __rm;
			} finally {
			}
		}

		/// <summary>
		/// Callback cache for the parameterless inflateInit(); each of the five other inflateInit
		/// overloads keeps its own.
		/// </summary>
		static Delegate cb_inflateInit;
#pragma warning disable 0169
		static Delegate GetInflateInitHandler ()
		{
			if (cb_inflateInit == null)
				cb_inflateInit = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_InflateInit);
			return cb_inflateInit;
		}

		/// <summary>
		/// Callback for inflateInit(), calling the no-argument overload.
		/// </summary>
		static int n_InflateInit (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Jcraft.Jzlib.ZStream __this = global::Java.Lang.Object.GetObject<global::Com.Jcraft.Jzlib.ZStream> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.InflateInit ();
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.jcraft.jzlib']/class[@name='ZStream']/method[@name='inflateInit' and count(parameter)=0]"
		[Register ("inflateInit", "()I", "GetInflateInitHandler")]
		public virtual unsafe int InflateInit ()
		{
			// InflateInit() calls the Java inflateInit with no arguments and returns its int.
			const string __id = "inflateInit.()I";
			try {
				var __rm = _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
				return __rm;
			} finally {
			}
		}

		/// <summary>
		/// Callback cache for inflateInit(boolean), signature (Z)I.
		/// </summary>
		static Delegate cb_inflateInit_Z;
#pragma warning disable 0169
		static Delegate GetInflateInit_ZHandler ()
		{
			if (cb_inflateInit_Z == null)
				cb_inflateInit_Z = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool, int>) n_InflateInit_Z);
			return cb_inflateInit_Z;
		}

		/// <summary>
		/// Java's boolean arrives as bool p0 and selects InflateInit(bool), which keeps it apart
		/// from InflateInit(int).
		/// </summary>
		static int n_InflateInit_Z (IntPtr jnienv, IntPtr native__this, bool p0)
		{
			global::Com.Jcraft.Jzlib.ZStream __this = global::Java.Lang.Object.GetObject<global::Com.Jcraft.Jzlib.ZStream> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.InflateInit (p0);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.jcraft.jzlib']/class[@name='ZStream']/method[@name='inflateInit' and count(parameter)=1 and parameter[1][@type='boolean']]"
		[Register ("inflateInit", "(Z)I", "GetInflateInit_ZHandler")]
		public virtual unsafe int InflateInit (bool p0)
		{
			const string __id = "inflateInit.(Z)I";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (p0);
				var __rm = _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, __args);
				return __rm;
			} finally {
			}
		}

		/// <summary>
		/// Callback cache for inflateInit(WrapperType).
		/// </summary>
		static Delegate cb_inflateInit_Lcom_jcraft_jzlib_JZlib_WrapperType_;
#pragma warning disable 0169
		static Delegate GetInflateInit_Lcom_jcraft_jzlib_JZlib_WrapperType_Handler ()
		{
			if (cb_inflateInit_Lcom_jcraft_jzlib_JZlib_WrapperType_ == null)
				cb_inflateInit_Lcom_jcraft_jzlib_JZlib_WrapperType_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, int>) n_InflateInit_Lcom_jcraft_jzlib_JZlib_WrapperType_);
			return cb_inflateInit_Lcom_jcraft_jzlib_JZlib_WrapperType_;
		}

		/// <summary>
		/// Converts the incoming WrapperType reference to its managed peer without taking
		/// ownership, then calls InflateInit(WrapperType).
		/// </summary>
		static int n_InflateInit_Lcom_jcraft_jzlib_JZlib_WrapperType_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Jcraft.Jzlib.ZStream __this = global::Java.Lang.Object.GetObject<global::Com.Jcraft.Jzlib.ZStream> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Com.Jcraft.Jzlib.JZlib.WrapperType p0 = global::Java.Lang.Object.GetObject<global::Com.Jcraft.Jzlib.JZlib.WrapperType> (native_p0, JniHandleOwnership.DoNotTransfer);
			return __this.InflateInit (p0);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.jcraft.jzlib']/class[@name='ZStream']/method[@name='inflateInit' and count(parameter)=1 and parameter[1][@type='com.jcraft.jzlib.JZlib.WrapperType']]"
		[Register ("inflateInit", "(Lcom/jcraft/jzlib/JZlib$WrapperType;)I", "GetInflateInit_Lcom_jcraft_jzlib_JZlib_WrapperType_Handler")]
		public virtual unsafe int InflateInit (global::Com.Jcraft.Jzlib.JZlib.WrapperType p0)
		{
			// InflateInit(WrapperType) passes one object reference to the Java overload with that
			// parameter type.
			const string __id = "inflateInit.(Lcom/jcraft/jzlib/JZlib$WrapperType;)I";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// A null p0 goes to Java as null; otherwise its Handle is passed, so the Java
				// method gets the object p0 wraps.
				__args [0] = new JniArgumentValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				var __rm = _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, __args);
				return __rm;
			} finally {
			}
		}

		/// <summary>
		/// Callback cache for inflateInit(int).
		/// </summary>
		static Delegate cb_inflateInit_I;
#pragma warning disable 0169
		static Delegate GetInflateInit_IHandler ()
		{
			if (cb_inflateInit_I == null)
				cb_inflateInit_I = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int, int>) n_InflateInit_I);
			return cb_inflateInit_I;
		}

		/// <summary>
		/// Java entry for inflateInit(I)I, forwarding the int.
		/// </summary>
		static int n_InflateInit_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			global::Com.Jcraft.Jzlib.ZStream __this = global::Java.Lang.Object.GetObject<global::Com.Jcraft.Jzlib.ZStream> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.InflateInit (p0);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.jcraft.jzlib']/class[@name='ZStream']/method[@name='inflateInit' and count(parameter)=1 and parameter[1][@type='int']]"
		[Register ("inflateInit", "(I)I", "GetInflateInit_IHandler")]
		public virtual unsafe int InflateInit (int p0)
		{
			// InflateInit(int) passes p0 to the Java inflateInit(I)I; no range check is made here.
			const string __id = "inflateInit.(I)I";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (p0);
				var __rm = _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, __args);
				return __rm;
			} finally {
			}
		}

		/// <summary>
		/// Callback cache for inflateInit(int, boolean).
		/// </summary>
		static Delegate cb_inflateInit_IZ;
#pragma warning disable 0169
		static Delegate GetInflateInit_IZHandler ()
		{
			if (cb_inflateInit_IZ == null)
				cb_inflateInit_IZ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int, bool, int>) n_InflateInit_IZ);
			return cb_inflateInit_IZ;
		}

		/// <summary>
		/// Forwards both Java arguments, an int and then a boolean, to InflateInit(int, bool).
		/// </summary>
		static int n_InflateInit_IZ (IntPtr jnienv, IntPtr native__this, int p0, bool p1)
		{
			global::Com.Jcraft.Jzlib.ZStream __this = global::Java.Lang.Object.GetObject<global::Com.Jcraft.Jzlib.ZStream> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.InflateInit (p0, p1);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.jcraft.jzlib']/class[@name='ZStream']/method[@name='inflateInit' and count(parameter)=2 and parameter[1][@type='int'] and parameter[2][@type='boolean']]"
		[Register ("inflateInit", "(IZ)I", "GetInflateInit_IZHandler")]
		public virtual unsafe int InflateInit (int p0, bool p1)
		{
			const string __id = "inflateInit.(IZ)I";
			try {
				// Two slots ordered int, boolean, as in (IZ)I.
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (p0);
				__args [1] = new JniArgumentValue (p1);
				var __rm = _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, __args);
				return __rm;
			} finally {
			}
		}

		/// <summary>
		/// Callback cache for inflateInit(int, WrapperType).
		/// </summary>
		static Delegate cb_inflateInit_ILcom_jcraft_jzlib_JZlib_WrapperType_;
#pragma warning disable 0169
		static Delegate GetInflateInit_ILcom_jcraft_jzlib_JZlib_WrapperType_Handler ()
		{
			if (cb_inflateInit_ILcom_jcraft_jzlib_JZlib_WrapperType_ == null)
				cb_inflateInit_ILcom_jcraft_jzlib_JZlib_WrapperType_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int, IntPtr, int>) n_InflateInit_ILcom_jcraft_jzlib_JZlib_WrapperType_);
			return cb_inflateInit_ILcom_jcraft_jzlib_JZlib_WrapperType_;
		}

		/// <summary>
		/// Only the second argument is an object reference that needs a peer lookup; the int p0
		/// passes as is.
		/// </summary>
		static int n_InflateInit_ILcom_jcraft_jzlib_JZlib_WrapperType_ (IntPtr jnienv, IntPtr native__this, int p0, IntPtr native_p1)
		{
			global::Com.Jcraft.Jzlib.ZStream __this = global::Java.Lang.Object.GetObject<global::Com.Jcraft.Jzlib.ZStream> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Com.Jcraft.Jzlib.JZlib.WrapperType p1 = global::Java.Lang.Object.GetObject<global::Com.Jcraft.Jzlib.JZlib.WrapperType> (native_p1, JniHandleOwnership.DoNotTransfer);
			return __this.InflateInit (p0, p1);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.jcraft.jzlib']/class[@name='ZStream']/method[@name='inflateInit' and count(parameter)=2 and parameter[1][@type='int'] and parameter[2][@type='com.jcraft.jzlib.JZlib.WrapperType']]"
		[Register ("inflateInit", "(ILcom/jcraft/jzlib/JZlib$WrapperType;)I", "GetInflateInit_ILcom_jcraft_jzlib_JZlib_WrapperType_Handler")]
		public virtual unsafe int InflateInit (int p0, global::Com.Jcraft.Jzlib.JZlib.WrapperType p1)
		{
			// InflateInit(int, WrapperType) passes an int and an object reference to the matching
			// Java overload.
			const string __id = "inflateInit.(ILcom/jcraft/jzlib/JZlib$WrapperType;)I";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (p0);
				// Slot 1 carries the WrapperType handle, or a Java null when p1 is null.
				__args [1] = new JniArgumentValue (p1 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p1).Handle);
				var __rm = _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, __args);
				return __rm;
			} finally {
			}
		}

		/// <summary>
		/// Callback cache for inflateSetDictionary(byte[], int).
		/// </summary>
		static Delegate cb_inflateSetDictionary_arrayBI;
#pragma warning disable 0169
		static Delegate GetInflateSetDictionary_arrayBIHandler ()
		{
			if (cb_inflateSetDictionary_arrayBI == null)
				cb_inflateSetDictionary_arrayBI = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, int, int>) n_InflateSetDictionary_arrayBI);
			return cb_inflateSetDictionary_arrayBI;
		}

		/// <summary>
		/// Same array round trip as n_DeflateSetDictionary_arrayBI: read the Java array, run the
		/// override, then copy the managed array back into the Java array.
		/// </summary>
		static int n_InflateSetDictionary_arrayBI (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, int p1)
		{
			global::Com.Jcraft.Jzlib.ZStream __this = global::Java.Lang.Object.GetObject<global::Com.Jcraft.Jzlib.ZStream> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			byte[] p0 = (byte[]) JNIEnv.GetArray (native_p0, JniHandleOwnership.DoNotTransfer, typeof (byte));
			int __ret = __this.InflateSetDictionary (p0, p1);
			if (p0 != null)
				JNIEnv.CopyArray (p0, native_p0);
			return __ret;
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.jcraft.jzlib']/class[@name='ZStream']/method[@name='inflateSetDictionary' and count(parameter)=2 and parameter[1][@type='byte[]'] and parameter[2][@type='int']]"
		[Register ("inflateSetDictionary", "([BI)I", "GetInflateSetDictionary_arrayBIHandler")]
		public virtual unsafe int InflateSetDictionary (byte[] p0, int p1)
		{
			// InflateSetDictionary follows the DeflateSetDictionary pattern: p0 goes to Java as
			// its own array with the int p1, and the finally writes that array back into p0.
			const string __id = "inflateSetDictionary.([BI)I";
			IntPtr native_p0 = JNIEnv.NewArray (p0);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_p0);
				__args [1] = new JniArgumentValue (p1);
				var __rm = _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, __args);
				return __rm;
			} finally {
				// A null p0 skips both the write-back and the reference release.
				if (p0 != null) {
					JNIEnv.CopyArray (native_p0, p0);
					JNIEnv.DeleteLocalRef (native_p0);
				}
			}
		}

		/// <summary>
		/// Callback cache for inflateSync().
		/// </summary>
		static Delegate cb_inflateSync;
#pragma warning disable 0169
		static Delegate GetInflateSyncHandler ()
		{
			if (cb_inflateSync == null)
				cb_inflateSync = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_InflateSync);
			return cb_inflateSync;
		}

		/// <summary>
		/// Routes Java's inflateSync() to the managed override.
		/// </summary>
		static int n_InflateSync (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Jcraft.Jzlib.ZStream __this = global::Java.Lang.Object.GetObject<global::Com.Jcraft.Jzlib.ZStream> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.InflateSync ();
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.jcraft.jzlib']/class[@name='ZStream']/method[@name='inflateSync' and count(parameter)=0]"
		[Register ("inflateSync", "()I", "GetInflateSyncHandler")]
		public virtual unsafe int InflateSync ()
		{
			// InflateSync calls the Java inflateSync() with no arguments and returns its int.
			const string __id = "inflateSync.()I";
			try {
				var __rm = _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
				return __rm;
			} finally {
			}
		}

		/// <summary>
		/// Callback cache for inflateSyncPoint().
		/// </summary>
		static Delegate cb_inflateSyncPoint;
#pragma warning disable 0169
		static Delegate GetInflateSyncPointHandler ()
		{
			if (cb_inflateSyncPoint == null)
				cb_inflateSyncPoint = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_InflateSyncPoint);
			return cb_inflateSyncPoint;
		}

		/// <summary>
		/// Routes Java's inflateSyncPoint() to the managed override.
		/// </summary>
		static int n_InflateSyncPoint (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Jcraft.Jzlib.ZStream __this = global::Java.Lang.Object.GetObject<global::Com.Jcraft.Jzlib.ZStream> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.InflateSyncPoint ();
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.jcraft.jzlib']/class[@name='ZStream']/method[@name='inflateSyncPoint' and count(parameter)=0]"
		[Register ("inflateSyncPoint", "()I", "GetInflateSyncPointHandler")]
		public virtual unsafe int InflateSyncPoint ()
		{
			// InflateSyncPoint is bound to inflateSyncPoint(), a different Java method from
			// InflateSync, though both take nothing and return an int.
			const string __id = "inflateSyncPoint.()I";
			try {
				var __rm = _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
				return __rm;
			} finally {
			}
		}

		/// <summary>
		/// Callback cache for setInput(byte[]); an Action, since the Java method is void.
		/// </summary>
		static Delegate cb_setInput_arrayB;
#pragma warning disable 0169
		static Delegate GetSetInput_arrayBHandler ()
		{
			if (cb_setInput_arrayB == null)
				cb_setInput_arrayB = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetInput_arrayB);
			return cb_setInput_arrayB;
		}

		/// <summary>
		/// Java passes its array reference. A managed byte[] is built for the override and then
		/// copied back, so the Java caller's array reflects any changes the override made.
		/// </summary>
		static void n_SetInput_arrayB (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Jcraft.Jzlib.ZStream __this = global::Java.Lang.Object.GetObject<global::Com.Jcraft.Jzlib.ZStream> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			byte[] p0 = (byte[]) JNIEnv.GetArray (native_p0, JniHandleOwnership.DoNotTransfer, typeof (byte));
			__this.SetInput (p0);
			if (p0 != null)
				JNIEnv.CopyArray (p0, native_p0);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.jcraft.jzlib']/class[@name='ZStream']/method[@name='setInput' and count(parameter)=1 and parameter[1][@type='byte[]']]"
		[Register ("setInput", "([B)V", "GetSetInput_arrayBHandler")]
		public virtual unsafe void SetInput (byte[] p0)
		{
			// SetInput(byte[]) gives Java a separate array built from p0, not p0 itself. If the
			// Java method keeps that array, later managed changes to p0 do not reach it; the only
			// sync is the copy-back in this call's finally.
			const string __id = "setInput.([B)V";
			IntPtr native_p0 = JNIEnv.NewArray (p0);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_p0);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				if (p0 != null) {
					// Copies the Java array back into p0 even if the call threw, then frees the
					// local reference. The Java side keeps its own reference if it stored the
					// array.
					JNIEnv.CopyArray (native_p0, p0);
					JNIEnv.DeleteLocalRef (native_p0);
				}
			}
		}

		/// <summary>
		/// Callback cache for setInput(byte[], boolean), signature ([BZ)V.
		/// </summary>
		static Delegate cb_setInput_arrayBZ;
#pragma warning disable 0169
		static Delegate GetSetInput_arrayBZHandler ()
		{
			if (cb_setInput_arrayBZ == null)
				cb_setInput_arrayBZ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, bool>) n_SetInput_arrayBZ);
			return cb_setInput_arrayBZ;
		}

		/// <summary>
		/// Callback for setInput(byte[], boolean): the boolean passes straight through, while the
		/// array makes the usual round trip.
		/// </summary>
		static void n_SetInput_arrayBZ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, bool p1)
		{
			global::Com.Jcraft.Jzlib.ZStream __this = global::Java.Lang.Object.GetObject<global::Com.Jcraft.Jzlib.ZStream> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			byte[] p0 = (byte[]) JNIEnv.GetArray (native_p0, JniHandleOwnership.DoNotTransfer, typeof (byte));
			__this.SetInput (p0, p1);
			if (p0 != null)
				JNIEnv.CopyArray (p0, native_p0);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.jcraft.jzlib']/class[@name='ZStream']/method[@name='setInput' and count(parameter)=2 and parameter[1][@type='byte[]'] and parameter[2][@type='boolean']]"
		[Register ("setInput", "([BZ)V", "GetSetInput_arrayBZHandler")]
		public virtual unsafe void SetInput (byte[] p0, bool p1)
		{
			// Two-argument form, with the array in slot 0 and the boolean p1 in slot 1; the array
			// is handled as in SetInput(byte[]).
			const string __id = "setInput.([BZ)V";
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
		/// Callback cache for setInput(byte[], int, int, boolean).
		/// </summary>
		static Delegate cb_setInput_arrayBIIZ;
#pragma warning disable 0169
		static Delegate GetSetInput_arrayBIIZHandler ()
		{
			if (cb_setInput_arrayBIIZ == null)
				cb_setInput_arrayBIIZ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, int, int, bool>) n_SetInput_arrayBIIZ);
			return cb_setInput_arrayBIIZ;
		}

		/// <summary>
		/// Four-argument callback: p1 and p2 are Java ints and p3 a boolean, forwarded in order;
		/// only the array is converted.
		/// </summary>
		static void n_SetInput_arrayBIIZ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, int p1, int p2, bool p3)
		{
			global::Com.Jcraft.Jzlib.ZStream __this = global::Java.Lang.Object.GetObject<global::Com.Jcraft.Jzlib.ZStream> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			byte[] p0 = (byte[]) JNIEnv.GetArray (native_p0, JniHandleOwnership.DoNotTransfer, typeof (byte));
			__this.SetInput (p0, p1, p2, p3);
			if (p0 != null)
				JNIEnv.CopyArray (p0, native_p0);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.jcraft.jzlib']/class[@name='ZStream']/method[@name='setInput' and count(parameter)=4 and parameter[1][@type='byte[]'] and parameter[2][@type='int'] and parameter[3][@type='int'] and parameter[4][@type='boolean']]"
		[Register ("setInput", "([BIIZ)V", "GetSetInput_arrayBIIZHandler")]
		public virtual unsafe void SetInput (byte[] p0, int p1, int p2, bool p3)
		{
			// Passes the whole p0 array together with p1, p2 and p3. Nothing here checks p1 or p2
			// against p0's length, so any such check is left to the Java method.
			const string __id = "setInput.([BIIZ)V";
			IntPtr native_p0 = JNIEnv.NewArray (p0);
			try {
				// Four slots in signature order: byte array, int, int, boolean.
				JniArgumentValue* __args = stackalloc JniArgumentValue [4];
				__args [0] = new JniArgumentValue (native_p0);
				__args [1] = new JniArgumentValue (p1);
				__args [2] = new JniArgumentValue (p2);
				__args [3] = new JniArgumentValue (p3);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				if (p0 != null) {
					JNIEnv.CopyArray (native_p0, p0);
					JNIEnv.DeleteLocalRef (native_p0);
				}
			}
		}

		/// <summary>
		/// Callback cache for setNextIn(byte[]).
		/// </summary>
		static Delegate cb_setNextIn_arrayB;
#pragma warning disable 0169
		static Delegate GetSetNextIn_arrayBHandler ()
		{
			if (cb_setNextIn_arrayB == null)
				cb_setNextIn_arrayB = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetNextIn_arrayB);
			return cb_setNextIn_arrayB;
		}

		/// <summary>
		/// Routes Java's setNextIn(byte[]) to the managed override, copying the managed array back
		/// into the Java array afterwards.
		/// </summary>
		static void n_SetNextIn_arrayB (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Jcraft.Jzlib.ZStream __this = global::Java.Lang.Object.GetObject<global::Com.Jcraft.Jzlib.ZStream> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			byte[] p0 = (byte[]) JNIEnv.GetArray (native_p0, JniHandleOwnership.DoNotTransfer, typeof (byte));
			__this.SetNextIn (p0);
			if (p0 != null)
				JNIEnv.CopyArray (p0, native_p0);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.jcraft.jzlib']/class[@name='ZStream']/method[@name='setNextIn' and count(parameter)=1 and parameter[1][@type='byte[]']]"
		[Register ("setNextIn", "([B)V", "GetSetNextIn_arrayBHandler")]
		public virtual unsafe void SetNextIn (byte[] p0)
		{
			// SetNextIn calls the Java method setNextIn with a Java array built from p0. Assigning
			// NextIn instead writes the next_in field directly and runs no Java method.
			const string __id = "setNextIn.([B)V";
			IntPtr native_p0 = JNIEnv.NewArray (p0);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_p0);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				if (p0 != null) {
					JNIEnv.CopyArray (native_p0, p0);
					JNIEnv.DeleteLocalRef (native_p0);
				}
			}
		}

		/// <summary>
		/// Callback cache for setNextOut(byte[]).
		/// </summary>
		static Delegate cb_setNextOut_arrayB;
#pragma warning disable 0169
		static Delegate GetSetNextOut_arrayBHandler ()
		{
			if (cb_setNextOut_arrayB == null)
				cb_setNextOut_arrayB = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetNextOut_arrayB);
			return cb_setNextOut_arrayB;
		}

		/// <summary>
		/// Routes Java's setNextOut(byte[]) to the managed override, with the same array copy-back
		/// as n_SetNextIn_arrayB.
		/// </summary>
		static void n_SetNextOut_arrayB (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Jcraft.Jzlib.ZStream __this = global::Java.Lang.Object.GetObject<global::Com.Jcraft.Jzlib.ZStream> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			byte[] p0 = (byte[]) JNIEnv.GetArray (native_p0, JniHandleOwnership.DoNotTransfer, typeof (byte));
			__this.SetNextOut (p0);
			if (p0 != null)
				JNIEnv.CopyArray (p0, native_p0);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.jcraft.jzlib']/class[@name='ZStream']/method[@name='setNextOut' and count(parameter)=1 and parameter[1][@type='byte[]']]"
		[Register ("setNextOut", "([B)V", "GetSetNextOut_arrayBHandler")]
		public virtual unsafe void SetNextOut (byte[] p0)
		{
			// Output-side counterpart of SetNextIn, calling setNextOut with a Java array built
			// from p0 and copying it back afterwards.
			const string __id = "setNextOut.([B)V";
			IntPtr native_p0 = JNIEnv.NewArray (p0);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_p0);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				if (p0 != null) {
					JNIEnv.CopyArray (native_p0, p0);
					JNIEnv.DeleteLocalRef (native_p0);
				}
			}
		}

		/// <summary>
		/// Callback cache for setOutput(byte[]).
		/// </summary>
		static Delegate cb_setOutput_arrayB;
#pragma warning disable 0169
		static Delegate GetSetOutput_arrayBHandler ()
		{
			if (cb_setOutput_arrayB == null)
				cb_setOutput_arrayB = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetOutput_arrayB);
			return cb_setOutput_arrayB;
		}

		/// <summary>
		/// Routes Java's setOutput(byte[]) to the managed override and copies the managed array
		/// back into the Java one.
		/// </summary>
		static void n_SetOutput_arrayB (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Jcraft.Jzlib.ZStream __this = global::Java.Lang.Object.GetObject<global::Com.Jcraft.Jzlib.ZStream> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			byte[] p0 = (byte[]) JNIEnv.GetArray (native_p0, JniHandleOwnership.DoNotTransfer, typeof (byte));
			__this.SetOutput (p0);
			if (p0 != null)
				JNIEnv.CopyArray (p0, native_p0);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.jcraft.jzlib']/class[@name='ZStream']/method[@name='setOutput' and count(parameter)=1 and parameter[1][@type='byte[]']]"
		[Register ("setOutput", "([B)V", "GetSetOutput_arrayBHandler")]
		public virtual unsafe void SetOutput (byte[] p0)
		{
			// SetOutput(byte[]) hands setOutput a separate Java array built from p0. Output that
			// Java later writes into that array reaches p0 only through the copy-back in this
			// call's finally, not after it.
			const string __id = "setOutput.([B)V";
			IntPtr native_p0 = JNIEnv.NewArray (p0);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_p0);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				if (p0 != null) {
					JNIEnv.CopyArray (native_p0, p0);
					JNIEnv.DeleteLocalRef (native_p0);
				}
			}
		}

		/// <summary>
		/// Callback cache for setOutput(byte[], int, int).
		/// </summary>
		static Delegate cb_setOutput_arrayBII;
#pragma warning disable 0169
		static Delegate GetSetOutput_arrayBIIHandler ()
		{
			if (cb_setOutput_arrayBII == null)
				cb_setOutput_arrayBII = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, int, int>) n_SetOutput_arrayBII);
			return cb_setOutput_arrayBII;
		}

		/// <summary>
		/// Three-argument callback: the array is converted, while p1 and p2 pass through as Java
		/// ints.
		/// </summary>
		static void n_SetOutput_arrayBII (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, int p1, int p2)
		{
			global::Com.Jcraft.Jzlib.ZStream __this = global::Java.Lang.Object.GetObject<global::Com.Jcraft.Jzlib.ZStream> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			byte[] p0 = (byte[]) JNIEnv.GetArray (native_p0, JniHandleOwnership.DoNotTransfer, typeof (byte));
			__this.SetOutput (p0, p1, p2);
			if (p0 != null)
				JNIEnv.CopyArray (p0, native_p0);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.jcraft.jzlib']/class[@name='ZStream']/method[@name='setOutput' and count(parameter)=3 and parameter[1][@type='byte[]'] and parameter[2][@type='int'] and parameter[3][@type='int']]"
		[Register ("setOutput", "([BII)V", "GetSetOutput_arrayBIIHandler")]
		public virtual unsafe void SetOutput (byte[] p0, int p1, int p2)
		{
			// Three-argument SetOutput passes the array with the ints p1 and p2. As in SetInput's
			// four-argument form, the ints are not checked against p0 here.
			const string __id = "setOutput.([BII)V";
			IntPtr native_p0 = JNIEnv.NewArray (p0);
			try {
				// Three slots for a byte array, an int and an int.
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue (native_p0);
				__args [1] = new JniArgumentValue (p1);
				__args [2] = new JniArgumentValue (p2);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				if (p0 != null) {
					JNIEnv.CopyArray (native_p0, p0);
					JNIEnv.DeleteLocalRef (native_p0);
				}
			}
		}

	}
}
