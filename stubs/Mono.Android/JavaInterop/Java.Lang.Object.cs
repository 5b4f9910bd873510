// Stands in for Mono.Android's Java interop: Java.Lang.Object, the base of every Java peer. No Java VM is hosted.
using System;
using Android.Runtime;
using Java.Interop;

namespace Java.Lang {

	[Register ("java/lang/Object", DoNotGenerateAcw=true)]
	public class Object : IJavaObject, IDisposable, IJavaPeerable {

		static readonly JniPeerMembers _members = new XAPeerMembers ("java/lang/Object", typeof (Object));

		IntPtr handle;

		// A plain .NET object: no Java peer, Handle stays IntPtr.Zero.
		public Object ()
		{
		}

		/// <summary>
		/// The transfer argument is ignored and the handle is kept as given. Mono.Android instead
		/// makes it a global reference and, for TransferLocalRef, deletes the local one.
		/// </summary>
		protected Object (IntPtr handle, JniHandleOwnership transfer)
		{
			this.handle = handle;
		}

		public IntPtr Handle {
			get { return handle; }
		}

		public virtual JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		protected virtual IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		protected virtual Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		protected void SetHandle (IntPtr value, JniHandleOwnership transfer)
		{
			handle = value;
		}

		public static T GetObject<T> (IntPtr handle, JniHandleOwnership transfer)
			where T : class, IJavaObject
		{
			if (handle == IntPtr.Zero)
				return null;
			throw new NotSupportedException ("No Java VM is hosted: cannot wrap a Java object as " + typeof (T).FullName + ".");
		}

		public static T GetObject<T> (IntPtr jnienv, IntPtr handle, JniHandleOwnership transfer)
			where T : class, IJavaObject
		{
			return GetObject<T> (handle, transfer);
		}

		public override string ToString ()
		{
			if (handle != IntPtr.Zero)
				throw new NotSupportedException ("No Java VM is hosted: cannot call toString() on a Java object.");
			return base.ToString ();
		}

		public void Dispose ()
		{
			Dispose (true);
			GC.SuppressFinalize (this);
		}

		protected virtual void Dispose (bool disposing)
		{
			handle = IntPtr.Zero;
		}

		public static explicit operator string (Object o)
		{
			return o?.ToString ();
		}

		public static implicit operator Object (string s)
		{
			return s == null ? null : new String (s);
		}
	}
}
